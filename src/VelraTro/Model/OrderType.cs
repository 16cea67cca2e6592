namespace VelraTro.Model;

/// <summary>
/// 排序方式
/// </summary>
public enum OrderType
{
    /// <summary>
    /// 升序
    /// </summary>
    ASC,

    /// <summary>
    /// 降序
    /// </summary>
    DESC
}
