using Microsoft.AspNetCore.Builder;
using System.Configuration;
using VelraTro.Model;

namespace VelraTro.DataAccess;

/// <summary>
/// 数据访问上下文
/// </summary>
public class DataAccessContext : IDataAccessContext
{
    /// <summary>
    /// 数据库锁
    /// </summary>
    private readonly SemaphoreSlim _dbLock;

    /// <summary>
    /// 数据访问上下文
    /// </summary>
    /// <param name="factory">数据库连接产生工厂</param>
    public DataAccessContext(IDbConnectionFactory factory)
    {
        // A null factory is rejected here; the list starts empty and access starts at Auto, which
        // the connection factory treats as Write.
        Factory = factory ?? throw new ArgumentNullException(nameof(factory));
        CurrentConnectionStringSettings = new List<ConnectionStringSettings>();
        Exception = default;
        Access = DatabaseAccess.Auto;
        // A single-slot semaphore, so at most one holder of DbLock works with DB at a time.
        _dbLock = new SemaphoreSlim(1, 1);
    }

    /// <summary>
    /// 数据库访问工厂类
    /// </summary>
    public IDbConnectionFactory Factory { get; private set; }

    /// <summary>
    /// 应用程序接口路由器
    /// </summary>
    public IApplicationBuilder ApplicationBuilder { get; set; }

    /// <summary>
    /// 数据库事物开关
    /// </summary>
    public bool UseTransaction { get; set; }

    /// <summary>
    /// 数据库访问类型
    /// </summary>
    public DatabaseAccess Access { get; set; }

    /// <summary>
    /// DBHelper
    /// </summary>
    public IDBHelper DB { get; set; }

    /// <summary>
    /// 数据库锁
    /// </summary>
    public SemaphoreSlim DbLock
    {
        get { return _dbLock; }
    }

    /// <summary>
    /// 当前用户 ID
    /// </summary>
    public object UserId { get; set; }

    /// <summary>
    /// 异常
    /// </summary>
    public Exception Exception { get; set; }

    /// <summary>
    /// 当前请求数据库链接字符串
    /// </summary>
    public ICollection<ConnectionStringSettings> CurrentConnectionStringSettings { get; set; }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        // DB is assigned from outside after construction, so it may still be null when the context
        // is disposed.
        if (DB != null)
        {
            DB.Dispose();
        }

        // Disposing the lock while another caller waits on it makes that wait throw, so dispose
        // only after all DB work ends.
        if (_dbLock != null)
        {
            _dbLock.Dispose();
        }
    }
}
