/*
 * Declares a disposable per-operation context holding a connection factory, database helper, user
 * id, transaction flag, access type, an exception slot, a semaphore and connection string
 * settings.
 */
using VelraTro.Model;
using Microsoft.AspNetCore.Builder;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;

namespace VelraTro.DataAccess;

public interface IDataAccessContext
    : IDisposable
{
    /// <summary>
    /// Only this and DbLock are get-only, so neither can be replaced through this interface.
    /// </summary>
    IDbConnectionFactory Factory { get; }

    IApplicationBuilder ApplicationBuilder { get; set; }

    IDBHelper DB { get; set; }

    object UserId { get; set; }

    bool UseTransaction { get; set; }

    DatabaseAccess Access { get; set; }

    Exception Exception { get; set; }

    SemaphoreSlim DbLock { get; }

    ICollection<ConnectionStringSettings> CurrentConnectionStringSettings { get; set; }
}
