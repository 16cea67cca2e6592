using VelraTro.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTro.DataAccess;

/// <summary>
/// Database helper interface for performing query and command operations.
/// Provides synchronous and asynchronous methods for CRUD, paging, and transaction handling.
/// </summary>
public partial interface IDBHelper : IAsyncDisposable
{
    // Queries Async

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results asynchronously.</returns>
    Task<IEnumerable<TResult>> GetListAsync<TEntity, TResult>(Expression<Func<TEntity, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="size">The number of records to retrieve.</param>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results asynchronously.</returns>
    Task<IEnumerable<TResult>> GetListAsync<TEntity, TResult>(int size, Expression<Func<TEntity, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> result for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="conditions">Optional SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results asynchronously.</returns>
    Task<IEnumerable<TResult>> GetListAsync<TEntity, TResult>(string conditions = "", object parameters = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> results for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="size">The number of records to retrieve.</param>
    /// <param name="orderBy">The ORDER BY clause.</param>
    /// <param name="conditions">Optional SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results asynchronously.</returns>
    Task<IEnumerable<TResult>> GetListAsync<TEntity, TResult>(int size, string orderBy, string conditions = "", object parameters = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> results for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="whereConditions">Optional SQL WHERE conditions.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results asynchronously.</returns>
    Task<IEnumerable<TResult>> GetListAsync<TEntity, TResult>(object whereConditions, int? commandTimeout = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a list of <typeparamref name="TResult"/> results for the specified <typeparamref name="TEntity"/> entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="size">The number of records to retrieve.</param>
    /// <param name="orderBy">The ORDER BY clause.</param>
    /// <param name="whereConditions">Optional SQL WHERE conditions.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <returns>A list of <typeparamref name="TResult"/> results asynchronously.</returns>
    Task<IEnumerable<TResult>> GetListAsync<TEntity, TResult>(int size, string orderBy, object whereConditions, int? commandTimeout = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a paginated view model for the specified SQL and parameters.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="pageIndex">The page index (starting from 1).</param>
    /// <param name="pageSize">The number of records per page.</param>
    /// <param name="conditions">The SQL WHERE conditions.</param>
    /// <param name="orderby">The ORDER BY clause.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>A <see cref="PagedList{TResult}"/> containing the results and paging information asynchronously.</returns>
    Task<PagedList<TResult>> GetPagedAsync<TEntity, TResult>(int pageIndex, int pageSize, string conditions, string orderby, object parameters = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a paginated view model for the specified SQL and parameters.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="pageIndex">The page index (starting from 1).</param>
    /// <param name="pageSize">The number of records per page.</param>
    /// <param name="whereConditions">The WHERE conditions.</param>
    /// <param name="orderby">The ORDER BY clause.</param>
    /// <returns>A <see cref="PagedList{TResult}"/> containing the results and paging information asynchronously.</returns>
    Task<PagedList<TResult>> GetPagedAsync<TEntity, TResult>(int pageIndex, int pageSize, object whereConditions, string orderby, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a paginated view model for the specified SQL and parameters.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="pageIndex">The page index (starting from 1).</param>
    /// <param name="pageSize">The number of records per page.</param>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>A <see cref="PagedList{TResult}"/> containing the results and paging information asynchronously.</returns>
    Task<PagedList<TResult>> GetPagedAsync<TEntity, TResult>(int pageIndex, int pageSize, Expression<Func<TEntity, bool>> predicate, string orderby, CancellationToken cancellationToken = default);

    // Executions Async
    /// <summary>
    /// Executes a SQL query and returns query result list.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="sql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <param name="commandType">Optional command type.</param>
    /// <returns>An enumerable collection of query results.</returns>
    Task<IEnumerable<T>> QueryAsync<T>(string sql, object param = null, int? commandTimeout = default,
               CommandType? commandType = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Executes the SQL statement asynchronously.
    /// </summary>
    /// <param name="sql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <param name="commandType">Optional command type.</param>
    /// <returns>The number of rows affected asynchronously.</returns>
    Task<int> ExecuteAsync(string sql, object param = null, int? commandTimeout = default,
               CommandType? commandType = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Inserts a single entity into the database asynchronously and returns the primary key.
    /// </summary>
    /// <typeparam name="TKey">The type of the primary key generated by the database.</typeparam>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <param name="cby">Custom field name (by default is "CreatedBy")</param>
    Task<TKey> InsertAsync<TKey, T>(T entity, object cby = null, CancellationToken cancellationToken = default) where T : IDataEntity;

    /// <summary>
    /// Inserts multiple entities into the database in a single transaction.
    /// </summary>
    /// <typeparam name="TKey">The type of the primary key generated by the database.</typeparam>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entities">Array of <typeparamref name="T"/> instances.</param>
    /// <param name="cby">Custom field name (by default is "CreatedBy")</param>
    Task InsertAsync<TKey, T>(T[] entities, object cby = null, CancellationToken cancellationToken = default) where T : IDataEntity;

    /// <summary>
    /// Updates an existing entity in the database using its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <param name="mby">Custom field name (by default is "ModifiedBy")</param>
    Task<bool> UpdateAsync<T>(T entity, object mby = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates records in the database based on update and where conditions.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="updateParameters">The update fields and values (can be anonymous object or IDictionary).</param>
    /// <param name="whereConditions">The where conditions (can be anonymous object or IDictionary).</param>
    Task<bool> UpdateAsync<T>(object updateParameters, object whereConditions, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates records in the database based on update parameters and a predicate expression.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="updateParameters">The update fields and values (can be anonymous object or IDictionary).</param>
    /// <param name="predicate">The predicate expression for filtering.</param>
    Task<bool> UpdateAsync<T>(object updateParameters, Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default);

    /// <summary>
    /// Marks a record as deleted (logical delete) by its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <param name="userId">The user performing the operation.</param>
    /// <returns>True if successful; otherwise, false asynchronously.</returns>
    Task<bool> LogicDeleteAsync<T>(T entity, object userId = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Marks a record as deleted (logical delete) by its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="id">The primary key value.</param>
    /// <param name="userId">The user performing the operation.</param>
    /// <returns>True if successful; otherwise, false asynchronously.</returns>
    Task<bool> LogicDeleteAsync<T>(object id, object userId = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Permanently deletes a single entity from the database.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="entity"><typeparamref name="T"/> instance that implements al least IDataEntity.</param>
    /// <returns>True if successful; otherwise, false asynchronously.</returns>
    Task<bool> DeleteAsync<T>(T entity, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously deletes a record of type <typeparamref name="T"/> by its primary key.
    /// </summary>
    /// <typeparam name="T">The entity type of the record to delete.</typeparam>
    /// <param name="id">The primary key value of the record to be deleted.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the delete operation.</param>
    /// <returns>
    /// A task that represents the asynchronous delete operation. The task result indicates whether
    /// the record was successfully deleted (<see langword="true"/>) or not (<see langword="false"/>).
    /// </returns>
    Task<bool> DeleteAsync<T>(object id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously deletes records of type <typeparamref name="T"/> that match the specified conditions.
    /// </summary>
    /// <typeparam name="T">The type of the entity to delete.</typeparam>
    /// <param name="conditions">A string representing the conditions for deleting the entities.</param>
    /// <param name="parameters">An optional object containing parameters for the conditions string.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
    /// <returns>
    /// A task that represents the asynchronous delete operation. The task result 
    /// contains <see langword="true"/> if the operation successfully deletes at least one record; 
    /// otherwise, <see langword="false"/>.
    /// </returns>
    Task<bool> DeleteAsync<T>(string conditions, object parameters = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes records of the specified entity type <typeparamref name="T"/> 
    /// that match the given <paramref name="predicate"/> expression.
    /// </summary>
    /// <typeparam name="T">
    /// The type of entity to delete. Must correspond to a mapped table in the database.
    /// </typeparam>
    /// <param name="predicate">
    /// A <see cref="Expression{TDelegate}"/> used to filter the records to be deleted.
    /// </param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken"/> to propagate notifications that the operation should be canceled.
    /// </param>
    /// <returns>
    /// A <see cref="Task{TResult}"/> representing the asynchronous operation.  
    /// The result is <c>true</c> if at least one record was successfully deleted; otherwise, <c>false</c>.
    /// </returns>
    Task<bool> DeleteAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a single <typeparamref name="TResult"/> result by primary key asynchronously.
    /// </summary>
    /// <typeparam name="TKey">The type of the id.</typeparam>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="id">The primary key value.</param>
    /// <returns>The <typeparamref name="TResult"/> result asynchronously.</returns>
    Task<TResult> GetAsync<TKey, TEntity, TResult>(TKey id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a single <typeparamref name="TResult"/> result by specified conditions asynchronously.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="whereConditions">The where conditions (can be anonymous object or IDictionary).</param>
    /// <param name="orderBy">The ORDER BY clause.</param>
    /// <param name="commandTimeout">The command timeout (in seconds).</param>
    /// <returns>The <typeparamref name="TResult"/> result asynchronously.</returns>
    Task<TResult> GetAsync<TEntity, TResult>(object whereConditions, string orderBy, int? commandTimeout = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Executes a query that maps one row to a <typeparamref name="T"/> instance asynchronously.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    /// <param name="sql">The SQL statement to execute.</param>
    /// <param name="param">Optional parameters for the SQL statement.</param>
    /// <param name="commandTimeout">Optional command timeout in seconds.</param>
    /// <param name="commandType">Optional command type.</param>
    /// <returns>The <typeparamref name="T"/> instance asynchronously.</returns>
    Task<T> GetAsync<T>(string sql, object param = null, int? commandTimeout = default, CommandType? commandType = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a single <typeparamref name="TResult"/> result that matches the given predicate asynchronously.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    /// <param name="orderby">Optional ORDER BY clause.</param>
    /// <returns>The <typeparamref name="TResult"/> result asynchronously.</returns>
    Task<TResult> GetAsync<TEntity, TResult>(Expression<Func<TEntity, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts records matching the specified conditions asynchronously.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="conditions">SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    Task<int> CountAsync<T>(string conditions, object parameters = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts records matching the given where conditions asynchronously.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="whereConditions">The WHERE conditions.</param>
    Task<int> CountAsync<T>(object whereConditions, CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts records of type <typeparamref name="T"/> which matching the predicate asynchronously.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    Task<int> CountAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if any records exist matching the specified conditions asynchronously.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="conditions">SQL WHERE conditions.</param>
    /// <param name="parameters">Optional parameters for the SQL query.</param>
    /// <returns>True if any records exist; otherwise, false asynchronously.</returns>
    Task<bool> ExistsAsync<T>(string conditions, object parameters = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if any records exist matching the specified conditions asynchronously.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="whereConditions">The WHERE conditions.</param>
    Task<bool> ExistsAsync<T>(object whereConditions, CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if any records exist matching the specified predicate asynchronously.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="predicate">Expression predicate for filtering.</param>
    Task<bool> ExistsAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default);

    /// <summary>
    /// Async counterpart of QueryDataSet. The returned IDataReader is IDisposable and should be
    /// disposed once it has been read.
    /// </summary>
    Task<IDataReader> QueryDataSetAsync(string strSql, object whereConditions = null, CancellationToken cancellationToken = default);
}
