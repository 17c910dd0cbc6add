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
        /// One connection per DBServices instance; FullMutex serialises access across threads on
        /// this connection.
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
            Init();
        }
       
        /// <summary>
        /// Init this instance.
        /// </summary>
        void Init()
        { 
            // CreateTable also adds missing columns to an existing table, so every construction
            // keeps the schema in step with T.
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
            int count = 0;
            count = _connection.Table<T>().Count();
            return count;
        }
        public List<T> Get()
        {
            var projects = _connection.Table<T>().ToList();
            return projects;
        }


        /// <summary>
        /// Both filters are optional; with neither, this returns all rows like Get().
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
            var list = objects.ToList();
            return list;
        }

        /// <summary>
        /// Find returns null when no row has this primary key.
        /// </summary>
        public T Get(string id)
        {
            var project = _connection.Find<T>(id);
            return project;
        }
        public T Get(Expression<Func<T, bool>> predicate)
        {
            var project = _connection.Find<T>(predicate);
            return project;
        }
        public int Insert(T entity)
        {
            int result = _connection.Insert(entity);
            return result;
        }
        public int InsertOrReplace(T entity)
        {
            int result = _connection.InsertOrReplace(entity);
            return result;
        }
        public int InsertOrReplaceAll(List<T> entity)
        {
            // A null list is treated as nothing to save and returns 0 rows.
            if (entity == null)
            {
                return 0;
            }
            // The last argument wraps all rows in one transaction, so a failure leaves none of
            // them written.
            int result = _connection.InsertAll(entity, "OR REPLACE", true);
            return result;
        }
        public int InsertAll(List<T> entity)
        {
            int result = _connection.InsertAll(entity, true);
            return result;
        }
        public int Update(T entity)
        {
            var result = _connection.Update(entity);
            return result;
        }

        public int UpdateAll(List<T> entity)
        {
            var result = _connection.UpdateAll(entity, true);
            return result;
        }

        public int Delete(T entity)
        {
            var result = _connection.Delete(entity);
            return result;
        }
        public int DeleteAll()
        {
            var result = _connection.DeleteAll<T>();
            return result;
        }
        #endregion

    }
}
