/*
 * Reflection helpers that decide whether a type counts as a simple scalar value and that turn a
 * set of properties into a string key.
 */
using System.Reflection;

namespace System;

/// <summary>
/// 类型扩展
/// </summary>
public static class TypeExtentions
{
    /// <summary>
    /// 简单类型
    /// </summary>
    private static readonly IList<Type> _simpleTypes = new List<Type>
    {
        typeof(Byte),
        typeof(SByte),
        typeof(Int16),
        typeof(UInt16),
        typeof(Int32),
        typeof(UInt32),
        typeof(Int64),
        typeof(UInt64),
        typeof(Single),
        typeof(Double),
        typeof(Decimal),
        typeof(Boolean),
        typeof(String),
        typeof(Char),
        typeof(Guid),
        typeof(DateTime),
        typeof(TimeSpan),
        typeof(DateTimeOffset),
        typeof(byte[])
    };

    /// <summary>
    /// 检查类型是否为基本类型
    /// </summary>
    /// <param name="type">数据类型</param>
    internal static bool IsSimpleType(this Type type)
    {
        // Unwraps Nullable<T>, so int? is checked as int; a non-nullable type passes through
        // unchanged.
        type = Nullable.GetUnderlyingType(type) ?? type;
        // Any enum counts as simple even though none is in the list.
        return _simpleTypes.Contains(type) || type.IsEnum;
    }

    /// <summary>
    /// 存储属性值得到缓存 Key 值
    /// </summary>
    /// <param name="props">需要进行缓存的属性对象</param>
    /// <returns></returns>
    public static string CacheKey(this IEnumerable<PropertyInfo> props)
    {
        // Each property becomes "DeclaringTypeFullName.Name", joined by commas in enumeration
        // order, so the same properties in another order give a different key.
        return string.Join(",", props.Select(p => p.DeclaringType.FullName + "." + p.Name).ToArray());
    }
}
