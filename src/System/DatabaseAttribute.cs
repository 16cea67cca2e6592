using VelraTro.DataAccess;

namespace System;

/// <summary>
/// 数据库类型注解
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public class DatabaseAttribute : Attribute
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public DatabaseType Type { get; private set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="type">数据库类型</param>
    public DatabaseAttribute(DatabaseType type)
    {
        // The attribute allows one per class and is inherited, so a subclass without its own keeps
        // its base class's database type.
        Type = type;
    }
}
