namespace VelraTro.DataAccess;

/// <summary>
/// 数据访问配置
/// </summary>
public class DbOptions
{
    /// <summary>
    /// 是否使用数据库
    /// </summary>
    public bool UseDatabase { get; set; }

    /// <summary>
    /// 是否开启数据库事务
    /// </summary>
    public bool UserTrans { get; set; }
}
