using Microsoft.Extensions.DependencyInjection;

namespace VelraTro.DataAccess;

/// <summary>
/// 数据访问构造器
/// </summary>
public class DataAccessBuilder : IDataAccessBuilder
{
    /// <summary>
    /// 数据访问构造器
    /// </summary>
    /// <param name="services">服务集合</param>
    public DataAccessBuilder(IServiceCollection services)
    {
        // Fails at construction so a null service collection never reaches later registration
        // calls through Services.
        Services = services ?? throw new ArgumentNullException(nameof(services));
    }

    /// <summary>
    /// 服务集合
    /// </summary>
    public IServiceCollection Services { get; private set; }
}
