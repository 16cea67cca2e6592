using VelraTro.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;

namespace VelraTro.DataAccess;

/// <summary>
/// Database helper interface for performing query and command operations.
/// Provides synchronous and asynchronous methods for CRUD, paging, and transaction handling.
/// </summary>
public partial interface IDBHelper : IDependency, IDisposable
{
    /// <summary>
    /// Gets the table name for the specified entity type.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <returns>The table name.</returns>
    string GetTableName<T>();

    // Queries

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="conditions">Optional SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results.</returns>
    IEnumerable<TResult> GetList<TEntity, TResult>(string conditions = "", object parameters = null);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="whereConditions">Optional SQL WHERE conditions.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results.</returns>
    IEnumerable<TResult> GetList<TEntity, TResult>(object whereConditions, int? commandTimeout = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="size">The number of records to retrieve.</param>
    /// <param name="orderBy">The ORDER BY clause.</param>
    /// <param name="conditions">Optional SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results.</returns>
    IEnumerable<TResult> GetList<TEntity, TResult>(int size, string orderBy, string conditions = "", object parameters = null);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="size">The number of records to retrieve.</param>
    /// <param name="orderBy">The ORDER BY clause.</param>
    /// <param name="whereConditions">Optional SQL WHERE conditions.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results.</returns>
    IEnumerable<TResult> GetList<TEntity, TResult>(int size, string orderBy, object whereConditions, int? commandTimeout = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results.</returns>
    IEnumerable<TResult> GetList<TEntity, TResult>(Expression<Func<TEntity, bool>> predicate, string orderby = "");

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="size">The number of records to retrieve.</param>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results.</returns>
    IEnumerable<TResult> GetList<TEntity, TResult>(int size, Expression<Func<TEntity, bool>> predicate, string orderby = "");

    /// <summary>
    /// Gets a paginated view model for the specified SQL and parameters.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="pageIndex">The page index (starting from 1).</param>
    /// <param name="pageSize">The number of records per page.</param>
    /// <param name="conditions">The SQL WHERE conditions.</param>
    /// <param name="orderby">The ORDER BY clause.</param>
    /// <param name="paramters">Optional parameters for the SQL query.</param>
    /// <returns>A <see cref="PagedList{TResult}"/> containing the results and paging information for the specified SQL query.</returns>
    PagedList<TResult> GetPaged<TEntity, TResult>(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null);

    /// <summary>
    /// Gets a paginated view model for the specified SQL and parameters.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="pageIndex">The page index (starting from 1).</param>
    /// <param name="pageSize">The number of records per page.</param>
    /// <param name="whereConditions">The WHERE conditions.</param>
    /// <param name="orderby">The ORDER BY clause.</param>
    /// <returns>A <see cref="PagedList{TResult}"/> containing the results and paging information for the specified SQL query.</returns>
    PagedList<TResult> GetPaged<TEntity, TResult>(int pageIndex, int pageSize, object whereConditions, string orderby);

    /// <summary>
    /// Gets a paginated view model for the specified SQL and parameters.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="pageIndex">The page index (starting from 1).</param>
    /// <param name="pageSize">The number of records per page.</param>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>A <see cref="PagedList{TResult}"/> containing the results and paging information for the specified SQL query.</returns>
    PagedList<TResult> GetPaged<TEntity, TResult>(int pageIndex, int pageSize, Expression<Func<TEntity, bool>> predicate, string orderby);

    // Executions

    /// <summary>
    /// Executes the SQL statement.
    /// </summary>
    /// <param name="sql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <param name="commandType">Optional command type.</param>
    /// <returns>The number of rows affected.</returns>
    int Execute(string sql, object param = null, int? commandTimeout = default, CommandType? commandType = default);

    /// <summary>
    /// Executes a SQL query and returns an IDataReader.
    /// </summary>
    /// <param name="strSql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <returns>The data reader with the query results.</returns>
    IDataReader QueryDataSet(string strSql, object param = null);

    /// <summary>
    /// Executes a SQL query and returns query result list.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="sql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <param name="buffered">Whether to buffer the results.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <param name="commandType">Optional command type.</param>
    /// <returns>An enumerable collection of query results.</returns>
    IEnumerable<T> Query<T>(string sql, object param = null, bool buffered = false, int? commandTimeout = default, CommandType? commandType = default);

    /// <summary>
    /// Inserts a single entity into the database and returns the primary key.
    /// </summary>
    /// <typeparam name="TKey">The type of the primary key generated by the database.</typeparam>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <param name="cby">Custom field name (by default is "CreatedBy")</param>
    TKey Insert<TKey, T>(T entity, object cby = null) where T : IDataEntity;

    /// <summary>
    /// Inserts multiple entities into the database in a single transaction.
    /// </summary>
    /// <typeparam name="TKey">The type of the primary key generated by the database.</typeparam>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entities">Array of <typeparamref name="T"/> instances.</param>
    /// <param name="cby">Custom field name (by default is "CreatedBy")</param>
    void Insert<TKey, T>(T[] entities, object cby = null) where T : IDataEntity;

    /// <summary>
    /// Updates an existing entity in the database using its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <param name="mby">Custom field name (by default is "ModifiedBy")</param>
    bool Update<T>(T entity, object mby = null);

    /// <summary>
    /// Updates records in the database based on update and where conditions.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="updateParameters">The update fields and values (can be anonymous object or IDictionary).</param>
    /// <param name="whereConditions">The where conditions (can be anonymous object or IDictionary).</param>
    bool Update<T>(object updateParameters, object whereConditions);

    /// <summary>
    /// Updates records in the database based on update parameters and a predicate expression.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="updateParameters">The update fields and values (can be anonymous object or IDictionary).</param>
    /// <param name="predicate">The predicate expression for filtering.</param>
    bool Update<T>(object updateParameters, Expression<Func<T, bool>> predicate);

    /// <summary>
    /// Permanently deletes a single entity from the database.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    bool Delete<T>(T entity);

    /// <summary>
    /// Permanently deletes a record by primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="id">The primary key value.</param>
    bool Delete<T>(object id);

    /// <summary>
    /// Deletes records matching a predicate.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    bool Delete<T>(Expression<Func<T, bool>> predicate);

    /// <summary>
    /// Marks an entity as deleted (logical delete) using its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <param name="userId">The user performing the operation.</param>
    /// <returns>True if successful; otherwise, false.</returns>
    bool LogicDelete<T>(T entity, object userId = null);

    /// <summary>
    /// Marks a record as deleted (logical delete) by its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="id">The primary key value.</param>
    /// <param name="userId">The user performing the operation.</param>
    bool LogicDelete<T>(object id, object userId = null);

    /// <summary>
    /// Gets a single <typeparamref name="TResult"/> result by primary key.
    /// </summary>
    /// <typeparam name="TKey">The type of the id.</typeparam>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="id">The primary key value.</param>
    TResult Get<TKey, TEntity, TResult>(TKey id);

    /// <summary>
    /// Gets a single <typeparamref name="TResult"/> result by specified conditions.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="whereConditions">The where conditions (can be anonymous object or IDictionary).</param>
    /// <param name="orderBy">The ORDER BY clause.</param>
    /// <param name="commandTimeout">The command timeout (in seconds).</param>
    TResult Get<TEntity, TResult>(object whereConditions, string orderBy, int? commandTimeout = default);

    /// <summary>
    /// Executes a query that maps one row to a <typeparamref name="T"/> instance.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    /// <param name="sql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <param name="commandType">Optional command type.</param>
    T Get<T>(string sql, object param = null, int? commandTimeout = default, CommandType? commandType = default);

    /// <summary>
    /// Gets a single <typeparamref name="TResult"/> result that matches the given predicate.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    TResult Get<TEntity, TResult>(Expression<Func<TEntity, bool>> predicate, string orderby = "");

    /// <summary>
    /// Counts records matching the specified conditions.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="conditions">SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    int Count<T>(string conditions, object parameters = null);

    /// <summary>
    /// Counts records matching the given where conditions.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="whereConditions">The WHERE conditions.</param>
    int Count<T>(object whereConditions);

    /// <summary>
    /// Count records type of <typeparamref name="T"/> which matching the predicate.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    int Count<T>(Expression<Func<T, bool>> predicate);

    /// <summary>
    /// Checks if any records exist matching the specified conditions.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="conditions">SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>True if any records exist; otherwise, false.</returns>
    bool Exists<T>(string conditions, object parameters = null);

    /// <summary>
    /// Checks if any records exist matching the specified conditions.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="whereConditions">The WHERE conditions.</param>
    bool Exists<T>(object whereConditions);

    /// <summary>
    /// Checks if any records exist matching the specified predicate.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    bool Exists<T>(Expression<Func<T, bool>> predicate);
}
