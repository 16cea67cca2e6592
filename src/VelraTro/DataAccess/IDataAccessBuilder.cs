using Microsoft.Extensions.DependencyInjection;

namespace VelraTro.DataAccess;

/// <summary>
/// Builder interface for configuring DataAccess-related services
/// </summary>
public interface IDataAccessBuilder
{
    /// <summary>
    /// Configures the <see cref="IServiceCollection"/> of the application.
    /// </summary>
    IServiceCollection Services { get; }
}
