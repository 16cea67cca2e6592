/*
 * Holds the configured connection settings and returns itself as its own IOptions value, so one
 * instance can serve wherever IOptions<DataAccessOptions> is expected.
 */
using Microsoft.Extensions.Options;

namespace VelraTro.DataAccess;

/// <summary>
/// 数据访问配置
/// </summary>
public class DataAccessOptions : IOptions<DataAccessOptions>
{
    #region Field

    /// <summary>
    /// 连接设置
    /// </summary>
    private IEnumerable<ConnectionSetting> _connectionSettings;
    #endregion

    #region Property

    /// <summary>
    /// 连接设置
    /// </summary>
    public IEnumerable<ConnectionSetting> ConnectionSettings
    {
        get
        {
            // Only the getter checks: a null or empty list throws ConnectionException on read.
            if (_connectionSettings == null || _connectionSettings.Count() == 0)
            {
                throw new ConnectionException("未配置任何数据库连接设置");
            }

            return _connectionSettings;
        }
        set { _connectionSettings = value; }
    }


    #endregion

    #region 接口实现

    /// <summary>
    /// 配置
    /// </summary>
    public virtual DataAccessOptions Value => this;

    #endregion
}
