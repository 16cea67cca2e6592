namespace VelraTro.DataAccess;

/// <summary>
/// 简化的数据访问配置
/// </summary>
public class DataAccessConfiguration
{
    /// <summary>
    /// 实例化简化的数据访问配置
    /// </summary>
    public DataAccessConfiguration()
    {
    }

    /// <summary>
    /// 连接字符串
    /// </summary>
    public List<ConnectionSetting> ConnectionStrings { get; set; }

    /// <summary>
    /// CAP 数据表名称前缀
    /// </summary>
    public string CapSchema { get; set; }
}
