/*
 * The operations on one SQLite table of T. The new() constraint means T needs a public
 * parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Mausam.Mobile.Services.Database
{
    /// <summary>
    /// A SQLite table of T.
    /// </summary>
    public interface IDBService<T> where T : class, new()
    {
        int Count();
        List<T> Get();
        /// <summary>
        /// Both arguments are optional, and TValue is the type of the sort key.
        /// </summary>
        List<T> Get<TValue>(Expression<Func<T, bool>> predicate = null, Expression<Func<T, TValue>> orderBy = null);
        /// <summary>
        /// Finds one row by its string id.
        /// </summary>
        T Get(string id);
        T Get(Expression<Func<T, bool>> predicate);
        int Insert(T entity);
        int InsertOrReplace(T entity);
        int InsertOrReplaceAll(List<T> entities);
        int InsertAll(List<T> entities);
        int Update(T entity);
        int UpdateAll(List<T> entities);
        int Delete(T entity);
        int DeleteAll();
    }
}
