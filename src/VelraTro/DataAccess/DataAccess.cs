using VelraTro.Model;
using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;

namespace VelraTro.DataAccess;

/// <summary>
/// 数据库类型
/// </summary>
public enum DatabaseType
{
    /// <summary>
    /// SQL Server
    /// </summary>
    [Description("SQL Server")]
    SQLServer = 1,

    /// <summary>
    /// PostgreSQL
    /// </summary>
    [Description("PostgreSQL")]
    PostgreSQL = 2,

    /// <summary>
    /// SQLite
    /// </summary>
    [Description("SQLite")]
    SQLite = 3,

    /// <summary>
    /// MySQL
    /// </summary>
    [Description("MySQL")]
    MySQL = 4,

    /// <summary>
    /// MongoDB
    /// </summary>
    [Description("MongoDB")]
    MongoDB = 5
}

/// <summary>
/// Repositories
/// </summary>
public interface IBaseRepository : IDependency
{
    /// <summary>
    /// Current DBHelper
    /// </summary>
    IDBHelper DBHelper { get; }
}

/// <summary>
/// Base Repository
/// </summary>
/// <typeparam name="TKey">Key</typeparam>
/// <typeparam name="T">Entity</typeparam>
public interface IBaseRepository<TKey, T> : IBaseRepository
{
    #region 查询单一对象

    /// <summary>
    /// 根据 ID 查询一个对象
    /// </summary>
    /// <param name="id">ID</param>
    /// <returns></returns>
    T Get(TKey id);

    /// <summary>
    /// 根据 ID 进行查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="id">Entity ID</param>
    /// <returns></returns>
    TResult Get<TResult>(TKey id);

    /// <summary>
    /// 根据 where 条件进行查询
    /// </summary>
    /// <param name="whereConditions">where 条件</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    T Get(object whereConditions, string orderBy = null);

    /// <summary>
    /// 根据where条件进行查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="whereConditions">where条件</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    TResult Get<TResult>(object whereConditions, string orderBy = null);

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    T Get(string conditions, object paramters = null, string orderBy = null);

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    TResult Get<TResult>(string conditions, object paramters = null, string orderBy = null);

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    T Get(Expression<Func<T, bool>> predicate, string orderby = "");

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <typeparam name="TResult">返回值类型</typeparam>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    TResult Get<TResult>(Expression<Func<T, bool>> predicate, string orderby = "");

    /// <summary>
    /// 根据 SQL 查询
    /// </summary>
    /// <param name="sql">执行 SQL</param>
    /// <param name="param">参数</param>
    /// <param name="commandTimeout">执行超时时间</param>
    /// <param name="commandType">执行类型</param>
    /// <returns></returns>
    T Get(string sql, object param = null, int? commandTimeout = default, CommandType? commandType = default);

    /// <summary>
    /// 根据 SQL 查询
    /// </summary>
    /// <typeparam name="TResult">返回值类型</typeparam>
    /// <param name="sql">执行 SQL</param>
    /// <param name="param">参数</param>
    /// <param name="commandTimeout">执行超时时间</param>
    /// <param name="commandType">执行类型</param>
    /// <returns></returns>
    TResult Get<TResult>(string sql, object param = null, int? commandTimeout = default, CommandType? commandType = default);

    #endregion

    #region 查询集合

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, string orderBy = null);

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, string orderBy = null);

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, IDictionary<string, OrderType> sort);

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, IDictionary<string, OrderType> sort);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, string conditions, object paramters = null, string orderBy = null);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">条件参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, string conditions, object paramters = null, string orderBy = null);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, string conditions, IDictionary<string, OrderType> sort, object paramters = null);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, string conditions, IDictionary<string, OrderType> sort, object paramters = null);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, object whereConditions, string orderBy = null);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">用户定义数据模型</param>
    /// <param name="orderBy">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, object whereConditions, string orderBy = null);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, object whereConditions, IDictionary<string, OrderType> sort);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, object whereConditions, IDictionary<string, OrderType> sort);

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(Expression<Func<T, bool>> predicate, string orderby = "");

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(Expression<Func<T, bool>> predicate, string orderby = "");

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    IEnumerable<T> GetList(int size, Expression<Func<T, bool>> predicate, string orderby = "");

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetList<TResult>(int size, Expression<Func<T, bool>> predicate, string orderby = "");

    /// <summary>
    /// 获取所有数据
    /// </summary>
    /// <returns></returns>
    IEnumerable<T> GetAll();

    /// <summary>
    /// 获取所有数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <returns></returns>
    IEnumerable<TResult> GetAll<TResult>();

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">条件参数</param>
    /// <returns></returns>
    IEnumerable<T> GetAll(string conditions, object paramters = null);

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">条件参数</param>
    /// <returns></returns>
    IEnumerable<TResult> GetAll<TResult>(string conditions, object paramters = null);

    /// <summary>
    /// 根据条件查询数据
    /// </summary>
    /// <param name="whereConditions">查询条件</param>
    /// <returns></returns>
    IEnumerable<T> GetAll(object whereConditions);

    /// <summary>
    /// 根据条件查询数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="whereConditions">查询条件</param>
    /// <returns></returns>
    IEnumerable<TResult> GetAll<TResult>(object whereConditions);
    #endregion

    #region 新增

    /// <summary>
    /// 根据 BasicEntity 添加数据
    /// </summary>
    /// <param name="entity">BasicEntity</param>
    /// <param name="cby">当前登录用户 ID</param>
    /// <returns></returns>
    TKey Add(T entity, object cby = null);

    /// <summary>
    /// 批量添加数据
    /// </summary>
    /// <param name="entities">实体类集合</param>
    /// <param name="cby">当前登录用户 ID</param>
    void Add(T[] entities, object cby = null);

    #endregion

    #region 更新

    /// <summary>
    /// 更新entity
    /// </summary>
    /// <param name="entity">BasicEntity</param>
    /// <param name="mby">当前登录用户 ID</param>
    /// <returns></returns>
    bool Update(T entity, object mby = null);

    /// <summary>
    /// 更新表
    /// </summary>
    /// <param name="updateParameters">更新参数(字段=@字段)</param>
    /// <param name="whereConditions">查询条件(字段=@字段)</param>
    /// <returns>true/false</returns>
    bool Update(object updateParameters, object whereConditions);

    /// <summary>
    /// 更新表, 根据表达式
    /// </summary>
    /// <param name="updateParameters">更新参数(字段=@字段)</param>
    /// <param name="predicate">查询条件</param>
    /// <returns>true/false</returns>
    bool Update(object updateParameters, Expression<Func<T, bool>> predicate);

    #endregion

    #region 删除

    /// <summary>
    /// 根据ID硬删除指定数据
    /// </summary>
    /// <param name="id">Id ID</param>
    /// <returns></returns>
    bool Delete(TKey id);

    /// <summary>
    /// 删除指定Id对象
    /// </summary>
    /// <param name="entity">数据实体</param>
    /// <returns></returns>
    bool Delete(T entity);

    /// <summary>
    /// 根据lambda表达式删除数据
    /// </summary>
    /// <param name="predicate">删除条件</param>
    /// <returns></returns>
    bool Delete(Expression<Func<T, bool>> predicate);

    #endregion

    #region 删除(逻辑)

    /// <summary>
    /// 根据ID逻辑删除数据
    /// </summary>
    /// <param name="entity">数据实体</param>
    /// <param name="userId">登录用户</param>
    /// <returns></returns>
    bool LogicDelete(T entity, object userId = null);

    /// <summary>
    /// 根据ID逻辑删除数据
    /// </summary>
    /// <param name="id">Id ID</param>
    /// <param name="userId">登录用户</param>
    /// <returns></returns>
    bool LogicDelete(TKey id, object userId = null);

    #endregion

    #region 分页

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="paramters">条件参数</param>
    /// <returns></returns>
    PagedList<T> GetPaged(int pageSize, int pageIndex, string conditions, string orderby, object paramters = null);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="paramters">条件参数</param>
    /// <returns></returns>
    PagedList<TResult> GetPaged<TResult>(int pageSize, int pageIndex, string conditions, string orderby, object paramters = null);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <returns></returns>
    PagedList<T> GetPaged(int pageSize, int pageIndex, string conditions, IDictionary<string, OrderType> sort, object paramters = null);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <returns></returns>
    PagedList<TResult> GetPaged<TResult>(int pageSize, int pageIndex, string conditions, IDictionary<string, OrderType> sort, object paramters = null);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    PagedList<T> GetPaged(int pageSize, int pageIndex, object whereConditions, string orderby);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    PagedList<TResult> GetPaged<TResult>(int pageSize, int pageIndex, object whereConditions, string orderby);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">用户定义数据模型</param>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    PagedList<T> GetPaged(int pageSize, int pageIndex, object whereConditions, IDictionary<string, OrderType> sort);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">用户定义数据模型</param>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    PagedList<TResult> GetPaged<TResult>(int pageSize, int pageIndex, object whereConditions, IDictionary<string, OrderType> sort);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="predicate">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    PagedList<T> GetPaged(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby);

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="predicate">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <returns></returns>
    PagedList<TResult> GetPaged<TResult>(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby);

    #endregion

    #region 其他

    /// <summary>
    /// 计算行数
    /// </summary>
    /// <param name="conditions">条件</param>
    /// <param name="parameters">参数</param>
    int Count(string conditions, object parameters = null);

    /// <summary>
    /// 计算行数
    /// </summary>
    /// <param name="whereConditions">查询条件</param>
    int Count(object whereConditions);

    /// <summary>
    /// 计算行数
    /// </summary>
    /// <param name="predicate">Lambda表达式</param>
    int Count(Expression<Func<T, bool>> predicate);

    /// <summary>
    /// 是否存在相关值, 真逻辑删除 
    /// </summary>
    /// <param name="id">实体ID</param>
    /// <returns></returns>
    bool Exists(TKey id);

    /// <summary>
    /// 是否存在相关值
    /// </summary>
    /// <param name="whereConditions">查询条件</param>
    /// <returns></returns>
    bool Exists(object whereConditions);

    /// <summary>
    /// 是否存在相关值
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="parameters">条件参数</param>
    /// <returns></returns>
    bool Exists(string conditions, object parameters = null);

    /// <summary>
    /// 是否存在相关值,假逻辑删除
    /// </summary>
    /// <param name="predicate">Lambda表达式</param>
    /// <returns></returns>
    bool Exists(Expression<Func<T, bool>> predicate);

    /// <summary>
    /// 转换排序条件
    /// </summary>
    /// <typeparam name="TDataModel">数据实体对象</typeparam>
    /// <param name="sort">排序条件</param>
    /// <returns></returns>
    string GetSort<TDataModel>(IDictionary<string, OrderType> sort);

    #endregion

    #region 异步方法

    #region 查询单一对象

    /// <summary>
    /// 根据 ID 查询一个对象
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<T> GetAsync(TKey id, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据 ID 进行查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="id">Entity ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<TResult> GetAsync<TResult>(TKey id, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据 where 条件进行查询
    /// </summary>
    /// <param name="whereConditions">where 条件</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<T> GetAsync(object whereConditions, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据where条件进行查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="whereConditions">where条件</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<TResult> GetAsync<TResult>(object whereConditions, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<T> GetAsync(string conditions, object paramters = null, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<T> GetAsync(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据 SQL 查询
    /// </summary>
    /// <param name="sql">执行 SQL</param>
    /// <param name="param">参数</param>
    /// <param name="commandTimeout">执行超时时间</param>
    /// <param name="commandType">执行类型</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<T> GetAsync(string sql, object param = null, int? commandTimeout = default(int?), CommandType? commandType = default(CommandType?), CancellationToken cancellationToken = default(CancellationToken));

    #endregion

    #region 查询集合

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询出指定 Size 数量的数据
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="sort">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="parameters">参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, string conditions, object parameters = null, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="parameters">条件参数</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, string conditions, object parameters = null, string orderBy = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, string conditions, IDictionary<string, OrderType> sort, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, string conditions, IDictionary<string, OrderType> sort, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, object whereConditions, string orderBy, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">用户定义数据模型</param>
    /// <param name="orderBy">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, object whereConditions, string orderBy, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, object whereConditions, IDictionary<string, OrderType> sort = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, object whereConditions, IDictionary<string, OrderType> sort = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询  size=0 时查询全部数据 
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetListAsync(int size, Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="size">查询出的数据集合长度限制, size = -1 表示不限制</param>
    /// <param name="predicate">条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 获取所有数据
    /// </summary>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetAllAsync(CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 获取所有数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetAllAsync<TResult>(CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetAllAsync(string conditions, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="conditions">查询条件</param>
    /// <param name="paramters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetAllAsync<TResult>(string conditions, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询数据
    /// </summary>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<T>> GetAllAsync(object whereConditions, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据条件查询数据
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合</typeparam>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<IEnumerable<TResult>> GetAllAsync<TResult>(object whereConditions, CancellationToken cancellationToken = default(CancellationToken));
    #endregion

    #region 查询分页

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="paramters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="paramters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="conditions">查询条件</param>
    /// <param name="sort">排序条件</param>
    /// <param name="paramters">参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, string conditions, IDictionary<string, OrderType> sort, object paramters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, object whereConditions, string orderby, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, object whereConditions, string orderby, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">用户定义数据模型</param>
    /// <param name="sort">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, object whereConditions, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="whereConditions">用户定义数据模型</param>
    /// <param name="sort">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, object whereConditions, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="predicate">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询分页
    /// </summary>
    /// <typeparam name="TResult">返回的数据类型集合/typeparam>
    /// <param name="pageIndex">当前页数</param>
    /// <param name="pageSize">每页条数据</param>
    /// <param name="predicate">查询条件</param>
    /// <param name="orderby">排序条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby, CancellationToken cancellationToken = default(CancellationToken));
    #endregion

    #region 写入数据

    /// <summary>
    /// 根据 BasicEntity 添加数据
    /// </summary>
    /// <param name="entity">BasicEntity</param>
    /// <param name="cby">当前登录用户 ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<TKey> AddAsync(T entity, object cby = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 批量添加数据
    /// </summary>
    /// <param name="entities">实体类集合</param>
    /// <param name="cby">当前登录用户 ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    Task AddAsync(T[] entities, object cby = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 更新entity
    /// </summary>
    /// <param name="entity">BasicEntity</param>
    /// <param name="mby">当前登录用户 ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> UpdateAsync(T entity, object mby = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 更新表
    /// </summary>
    /// <param name="updateParameters">更新参数(字段=@字段)</param>
    /// <param name="whereConditions">查询条件(字段=@字段)</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns>true/false</returns>
    Task<bool> UpdateAsync(object updateParameters, object whereConditions, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 更新表, 根据表达式
    /// </summary>
    /// <param name="updateParameters">更新参数(字段=@字段)</param>
    /// <param name="predicate">查询条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns>true/false</returns>
    Task<bool> UpdateAsync(object updateParameters, Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据ID硬删除指定数据
    /// </summary>
    /// <param name="id">Id ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(TKey id, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 删除指定Id对象
    /// </summary>
    /// <param name="entity">数据实体</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(T entity, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 批量删除数据库中的数据
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="parameters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据lambda表达式删除数据
    /// </summary>
    /// <param name="predicate">删除条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据ID逻辑删除数据
    /// </summary>
    /// <param name="entity">数据实体</param>
    /// <param name="userId">登录用户</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> LogicDeleteAsync(T entity, object userId = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 根据ID逻辑删除数据
    /// </summary>
    /// <param name="id">Id ID</param>
    /// <param name="userId">登录用户</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> LogicDeleteAsync(TKey id, object userId = null, CancellationToken cancellationToken = default(CancellationToken));
    #endregion

    #region 其他

    /// <summary>
    /// 查询数据库中的数据数量
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="parameters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<int> CountAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询数据库中的数据数量
    /// </summary>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<int> CountAsync(object whereConditions, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 查询数据库中的数据数量, 根据Lambda表达式
    /// </summary>
    /// <param name="predicate">Lambda表达式</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<int> CountAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 是否存在相关值 , 真逻辑删除
    /// </summary>
    /// <param name="id">实体ID</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> ExistsAsync(TKey id, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 是否存在相关值
    /// </summary>
    /// <param name="whereConditions">查询条件</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> ExistsAsync(object whereConditions, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 是否存在相关值
    /// </summary>
    /// <param name="conditions">查询条件</param>
    /// <param name="parameters">条件参数</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> ExistsAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// 是否存在相关值, 假逻辑删除
    /// </summary>
    /// <param name="predicate">Lambda表达式</param>
    /// <param name="cancellationToken">异步撤销</param>
    /// <returns></returns>
    Task<bool> ExistsAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default(CancellationToken));
    #endregion
    #endregion

}

/// <summary>
/// Base Repository, keyed by Guid
/// </summary>
/// <typeparam name="T">Entity</typeparam>
public interface IBaseRepository<T> : IBaseRepository<Guid, T>
{
}
