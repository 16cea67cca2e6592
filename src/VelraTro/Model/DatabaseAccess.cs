namespace VelraTro.Model;

/// <summary>
/// 数据库访问类型
/// </summary>
public enum DatabaseAccess
{
    /// <summary>
    /// 自动, 按写入处理
    /// </summary>
    Auto,

    /// <summary>
    /// 写入
    /// </summary>
    Write,

    /// <summary>
    /// 读取
    /// </summary>
    Read
}
