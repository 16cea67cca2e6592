/*
 * Registers data-access services: options built from the setup delegate, a singleton connection
 * factory and a scoped context, keeping any earlier registrations of those service types. When
 * helper types are passed, it also registers the first of them as IDBHelper and adds a scoped
 * delegate that returns a helper for a requested database type. The delegate, together with the
 * constructed provider, is what BaseRepository receives to choose its helper. The non-generic
 * overload supplies DbConnectionFactory and DataAccessContext as defaults.
 */
using System;
using System.Linq;
using System.Reflection;
using VelraTro.DataAccess;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;

namespace Microsoft.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IDataAccessBuilder AddDataAccess(this IServiceCollection services, Action<DataAccessOptions> setupAction, params Type[]? helperTypes)
    {
        return services.AddDataAccess<DbConnectionFactory, DataAccessContext>(setupAction, helperTypes);
    }

    public static IDataAccessBuilder AddDataAccess<TFactory, TContext>(this IServiceCollection services, Action<DataAccessOptions> setupAction, params Type[]? helperTypes) where TFactory : IDbConnectionFactory where TContext : IDataAccessContext
    {
        if (services == null)
        {
            throw new ArgumentNullException(nameof(services));
        }

        if (setupAction == null)
        {
            throw new ArgumentNullException(nameof(setupAction));
        }

        //添加参数配置
        services.AddOptions();
        services.Configure(setupAction);
        //添加默认的数据库工厂
        services.TryAddSingleton(typeof(IDbConnectionFactory), typeof(TFactory));
        //添加数据库上下文
        services.TryAddScoped(typeof(IDataAccessContext), typeof(TContext));
        //注入辅助操作类
        if (helperTypes != null)
        {
            // All helpers share the IDBHelper service type, so TryAddScoped keeps only the first
            // type, and a plain IDBHelper resolves to that one.
            foreach (var item in helperTypes)
            {
                services.TryAddScoped(typeof(IDBHelper), item);
            }
            //辅助访问工厂方法
            services.TryAddScoped(provider =>
            {
                // The delegate captures the helperTypes array and the scoped provider, so lookups
                // run against this scope's services.
                return new Func<DatabaseType?, IDBHelper>(type =>
                {
                    IDBHelper? helper = null;
                    if (type.HasVal())
                    {
                        // The first helper type whose DatabaseAttribute, including inherited ones,
                        // matches wins; with no match, helper stays null and the exception below
                        // is thrown.
                        var helperType = helperTypes.FirstOrDefault(t =>
                        {
                            var dbAttr = t.GetCustomAttribute<DatabaseAttribute>(true);
                            return dbAttr?.Type == type!.Value;
                        });
                        if (helperType != null)
                        {
                            //注入了的，直接取
                            helper = (IDBHelper?)provider.GetService(helperType);
                            // Helpers are registered under IDBHelper rather than their own type,
                            // so this lookup can miss; the context's DB is tried next.
                            if (helper == null)
                            {
                                var context = provider.GetService<IDataAccessContext>();
                                if (context != null)
                                {
                                    helper = context.DB;
                                }
                            }
                            //没注入的，使用指定类型构造
                            if (helper == null)
                            {
                                // Builds the helper through its constructor, filling the
                                // parameters from the provider.
                                helper = (IDBHelper)ActivatorUtilities.GetServiceOrCreateInstance(provider, helperType);
                            }
                        }
                    }
                    else
                    {
                        //无法确定数据库类型，优先注入的
                        helper = provider.GetService<IDBHelper>();
                    }
                    if(helper != null)
                    {
                        return helper;
                    }
                    // Thrown when no helper could be found or built for the requested type.
                    throw new Exception($"暂未注入当前数据库类型{type}的访问辅助类");
                });
            });
        }
        //构建返回对象
        return new DataAccessBuilder(services);
    }
}
