using VelraTro.Model;

namespace VelraTro.DataAccess;

/// <summary>
/// 表示一个数据库的访问对象
/// </summary>
public class ConnectionSetting
{

    /// <summary>
    /// 数据库名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 连接字符串
    /// </summary>
    public string ConnectionString { get; set; }

    /// <summary>
    /// 数据库类型
    /// </summary>
    public string ProviderName { get; set; }

    /// <summary>
    /// 数据库访问类型
    /// </summary>
    public DatabaseAccess Access { get; set; } = DatabaseAccess.Auto;

    /// <summary>
    /// 访问权重, 默认权重 1
    /// </summary>
    public int Weight { get; set; } = 1;
}
