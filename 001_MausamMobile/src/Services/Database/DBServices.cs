/*
 * Gives typed access to one SQLite table whose rows are T, through a SQLiteConnection opened on
 * the file path that the platform's IDBFilePath returns. The constructor opens the connection and
 * then creates the table for T, so every other method can assume both exist. Each instance opens
 * its own connection. The reads and writes are thin wrappers that return rows, or the changed-row
 * counts that sqlite-net reports.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using SQLite;
using Xamarin.Forms;

namespace Mausam.Mobile.Services.Database
{
    /// <summary>
    /// Database services.
    /// </summary>
    public class DBServices<T> : IDBService<T> where T : class, new()
    {
        #region Veriables

        /// <summary>
        /// Set once in the constructor and used by every method. FullMutex opens the connection in
        /// serialized mode, so calls from several threads are run one at a time.
        /// </summary>
        private SQLiteConnection _connection;

        #endregion

        #region DBServices

        /// <summary>
        /// Initializes a new instance of the <see cref="DBServices{T}" /> class.
        /// </summary>
        public DBServices()
        {
            try
            {
                // If getting the path or opening the file fails, the error is logged and thrown on
                // to the caller.
                var dbFilePath = DependencyService.Get<IDBFilePath>().GetDBFilePath(GlobalConstants.DbName);

                if (_connection == null)
                {
                    _connection = new SQLiteConnection(dbFilePath, SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, true);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.Write(ex);
                throw;
            }
            // This call runs outside the try block, so a failure while creating the table is not
            // logged here but still reaches the caller.
            Init();
        }
       
        /// <summary>
        /// Init this instance.
        /// </summary>
        void Init()
        { 
            // CreateTable leaves an existing table and its rows in place, so calling it on every
            // construction keeps stored data.
            _connection.CreateTable<T>();

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Counts the rows of the table.
        /// </summary>
        /// <returns>The row count.</returns>
        public int Count()
        {
            return _connection.Table<T>().Count();
        }
        public List<T> Get()
        {
            return _connection.Table<T>().ToList();
        }


        /// <summary>
        /// Filters first, then sorts, and sqlite-net turns both expressions into SQL. With both
        /// arguments null it returns the whole table, the same as Get(). TValue must be given
        /// explicitly when orderBy is null, because it cannot be inferred.
        /// </summary>
        public List<T> Get<TValue>(Expression<Func<T, bool>> predicate = null, Expression<Func<T, TValue>> orderBy = null)
        {
            var objects = _connection.Table<T>();
            if (predicate != null)
            {
                objects = objects.Where(predicate);
            }
            if (orderBy != null)
            {
                objects = objects.OrderBy(orderBy);
            }
            return objects.ToList();
        }

        /// <summary>
        /// Looks the row up by primary key and returns null when no row matches. The string key
        /// suits tables keyed by text, such as FavouriteLocationsUI.
        /// </summary>
        public T Get(string id)
        {
            return _connection.Find<T>(id);
        }
        public T Get(Expression<Func<T, bool>> predicate)
        {
            return _connection.Find<T>(predicate);
        }
        public int Insert(T entity)
        {
            return _connection.Insert(entity);
        }
        public int InsertOrReplace(T entity)
        {
            return _connection.InsertOrReplace(entity);
        }
        /// <summary>
        /// A null list returns 0 without touching the database. Otherwise all rows are written in
        /// one transaction with OR REPLACE, so any row whose primary key already exists is
        /// overwritten.
        /// </summary>
        public int InsertOrReplaceAll(List<T> entities)
        {
            if (entities == null)
            {
                return 0;
            }
            return _connection.InsertAll(entities, "OR REPLACE", true);
        }
        public int InsertAll(List<T> entities)
        {
            return _connection.InsertAll(entities, true);
        }
        public int Update(T entity)
        {
            return _connection.Update(entity);
        }

        public int UpdateAll(List<T> entities)
        {
            return _connection.UpdateAll(entities, true);
        }

        public int Delete(T entity)
        {
            return _connection.Delete(entity);
        }
        public int DeleteAll()
        {
            return _connection.DeleteAll<T>();
        }
        #endregion

    }
}
