using System;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTro.DataAccess;

public partial interface IDBHelper
{
    /// <summary>
    /// Open the database connection
    /// </summary>
    void Open();

    /// <summary>
    /// Open the database connection asynchronously
    /// </summary>
    Task OpenAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Starts a transaction on the current connection.
    /// </summary>
    void BeginTransaction();

    /// <summary>
    /// Starts an asynchronous transaction.
    /// </summary>
    Task BeginTransactionAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the current transaction if active.
    /// </summary>
    object Transaction { get; }

    /// <summary>
    /// Gets a value indicating whether a transaction is currently active.
    /// </summary>
    bool IsOpenedTransaction { get; }

    /// <summary>
    /// Commits the current transaction and execute an action.
    /// </summary>
    /// <param name="action">Action to execute after commit (optional)</param>
    void Commit(Action action = default);

    /// <summary>
    /// Commits the current asynchronous transaction and execute an action asynchronously.
    /// </summary>
    /// <param name="action">Action to execute after commit (optional)</param>
    /// <param name="cancellationToken">Allows the task to be canceled</param>
    Task CommitAsync(Action action = default, CancellationToken cancellationToken = default);

    /// <summary>
    /// Rolls back the current transaction.
    /// </summary>
    void RollBack();

    /// <summary>
    /// Rolls back the current asynchronous transaction.
    /// </summary>
    Task RollBackAsync(CancellationToken cancellationToken = default);

}
