/*
 * Picks a connection string for a provider name from DataAccessOptions. Write and Auto requests
 * take the first usable setting marked Auto or Write. Read requests choose among settings whose
 * Access equals the request, at random by weight through WeightFilter; weights 1 and 3 give a key
 * from 1 to 4, where 1 selects the first and 2–4 the second. With no matching read setting, the
 * request falls back to the write default. Each result is a new ConnectionStringSettings built
 * from name, string and provider.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Configuration;
using VelraTro.Model;

namespace VelraTro.DataAccess;

/// <summary>
/// 数据库连接工厂
/// </summary>
public class DbConnectionFactory : IDbConnectionFactory
{
    #region 私有字段

    /// <summary>
    /// 数据库访问设置
    /// </summary>
    private readonly DataAccessOptions _options;

    /// <summary>
    /// 日志工厂
    /// </summary>
    private readonly ILoggerFactory _loggerFactory;

    /// <summary>
    /// 日志实例
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// 权重过滤器
    /// </summary>
    private readonly WeightFilter<ConnectionStringSettings> _weightFilter = new WeightFilter<ConnectionStringSettings>();

    #endregion

    #region 构造函数

    /// <summary>
    /// 数据库连接工厂
    /// </summary>
    /// <param name="optionsAccessor">数据库访问设置</param>
    /// <param name="loggerFactory">日志工厂</param>
    public DbConnectionFactory(IOptions<DataAccessOptions> optionsAccessor, ILoggerFactory loggerFactory)
    {
        // The options value is taken once; the ConnectionSettings getter throws
        // ConnectionException when nothing is configured, so every lookup fails that way.
        _options = optionsAccessor?.Value;
        _loggerFactory = loggerFactory;
        _logger = _loggerFactory.CreateLogger<DbConnectionFactory>();
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// 获取写入数据源
    /// </summary>
    /// <param name="providerName">数据库类型</param>
    /// <returns></returns>
    public ConnectionStringSettings GetConnection(string providerName)
    {
        // This overload always targets the write source.
        return GetDefaultConnection(providerName, DatabaseAccess.Write);
    }

    /// <summary>
    /// 检查数据访问类型
    /// </summary>
    /// <param name="providerName">数据库类型</param>
    /// <param name="access">读写类型</param>
    /// <returns></returns>
    public ConnectionStringSettings GetConnection(string providerName, DatabaseAccess access)
    {
        // 检查数据访问类型
        if (access == DatabaseAccess.Auto)
        {
            // Auto is treated as Write, so it never reaches weighted read selection.
            access = DatabaseAccess.Write;
        }

        // 默认写入
        if (access == DatabaseAccess.Write)
        {
            return GetDefaultConnection(providerName, access);
        }

        // 读取过滤数据源
        var sources = _options.ConnectionSettings.Where(cs => cs != null && !String.IsNullOrWhiteSpace(cs.ConnectionString) && cs.ProviderName.Equals(providerName, StringComparison.OrdinalIgnoreCase) && cs.Access == access);
        // Where is lazy, so this Count and the later weighted selection each run the filter over
        // the settings again.
        if (sources == null || sources.Count() == 0)
        {
            // A read request with no dedicated read setting uses the write or Auto default
            // instead.
            return GetDefaultConnection(providerName, access);
        }

        // 读取权重
        var weightSources = sources?.Select(cs => new WeightFilter<ConnectionStringSettings>.WeightSource
        {
            Source = new ConnectionStringSettings(cs.Name, cs.ConnectionString, cs.ProviderName),
            Weight = cs.Weight
        });

        // 从读取列表中随机读取一个数据库
        var result = _weightFilter.Elect(weightSources);

        // 返回
        return result.Source;
    }

    /// <summary>
    /// 获取默认数据源
    /// </summary>
    /// <param name="providerName">数据库类型</param>
    /// <param name="access">读写类型</param>
    /// <returns></returns>
    private ConnectionStringSettings GetDefaultConnection(string providerName, DatabaseAccess access)
    {
        // 检查数据访问类型
        if (access == DatabaseAccess.Auto)
        {
            access = DatabaseAccess.Write;
        }

        // The access argument does not filter here: only Auto or Write settings qualify, skipping
        // null entries and blank strings, with the provider matched case-insensitively and the
        // first in configuration order winning.
        var result = _options?.ConnectionSettings?.FirstOrDefault(cs => cs != null && !String.IsNullOrWhiteSpace(cs.ConnectionString) && cs.ProviderName.Equals(providerName, StringComparison.OrdinalIgnoreCase) && (cs.Access == DatabaseAccess.Auto || cs.Access == DatabaseAccess.Write));
        if (result == null || String.IsNullOrWhiteSpace(result.ConnectionString))
        {
            // The message names the read or write side from access, so a failed read fallback
            // reports a missing read string.
            throw new ConnectionException(String.Format("未设置 {0} 的{1}连接字符串", providerName, access == DatabaseAccess.Write ? "写" : "读"));
        }

        // Only name, string and provider are copied; Access and Weight are not carried over.
        return new ConnectionStringSettings(result.Name, result.ConnectionString, result.ProviderName);
    }

    #endregion
}
