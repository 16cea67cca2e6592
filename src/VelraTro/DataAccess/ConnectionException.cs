namespace VelraTro.DataAccess;

/// <summary>
/// 数据库连接异常
/// </summary>
public class ConnectionException : Exception
{
    /// <summary>
    /// 数据库连接异常
    /// </summary>
    public ConnectionException()
    {
    }

    /// <summary>
    /// 数据库连接异常
    /// </summary>
    /// <param name="message">异常消息</param>
    public ConnectionException(string message) : base(message)
    {
    }

    /// <summary>
    /// 数据库连接异常
    /// </summary>
    /// <param name="message">异常消息</param>
    /// <param name="innerException">内部异常</param>
    public ConnectionException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
