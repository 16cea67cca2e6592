using VelraTro.Model;

namespace VelraTro.DataAccess;

/// <summary>
/// 仓储基类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class BaseRepository<T> : BaseRepository<Guid, T>, IBaseRepository<T> where T : IDataEntity
{
    #region 构造函数

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="factory">数据访问工厂类</param>
    public BaseRepository(Func<DatabaseType?, IDBHelper> factory) : base(factory)
    {
    }

    #endregion
}
