using VelraTro.Model;
using System.Configuration;

namespace VelraTro.DataAccess;

/// <summary>
/// Interface for creating database connections by provider name.
/// Provides methods to get a connection string settings by provider name, with optional access type filtering.
/// </summary>
public interface IDbConnectionFactory
{
    /// <summary>
    /// Gets the <see cref="ConnectionStringSettings"/> for the specified provider name.
    /// </summary>
    /// <param name="providerName">The name of the data access provider.</param>
    /// <returns>The connection string settings for the specified provider.</returns>
    ConnectionStringSettings GetConnection(string providerName);

    /// <summary>
    /// Gets the <see cref="ConnectionStringSettings"/> for the specified provider name and access type.
    /// If a matching connection string with the specified access type exists, it is returned; otherwise, falls back to the default connection string for the provider.
    /// </summary>
    /// <param name="providerName">The name of the data access provider.</param>
    /// <param name="access">The desired database access type (e.g., ReadOnly, ReadWrite).</param>
    /// <returns>The connection string settings for the specified provider and access type, or the default if not found.</returns>
    ConnectionStringSettings GetConnection(string providerName, DatabaseAccess access);
}
