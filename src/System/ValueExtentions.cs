namespace System;

/// <summary>
/// 值扩展
/// </summary>
public static class ValueExtentions
{
    /// <summary>
    /// 可空类型是否有值
    /// </summary>
    /// <param name="value">可空值</param>
    public static bool HasVal<T>(this T? value) where T : struct
    {
        return value.HasValue;
    }

    /// <summary>
    /// 集合不为空且至少有一个元素
    /// </summary>
    /// <param name="source">集合</param>
    public static bool HasVal<T>(this IEnumerable<T> source)
    {
        return source != null && source.Any();
    }

    /// <summary>
    /// 集合为空或没有元素
    /// </summary>
    /// <param name="source">集合</param>
    public static bool IsEmpty<T>(this IEnumerable<T> source)
    {
        return !source.HasVal();
    }
}
