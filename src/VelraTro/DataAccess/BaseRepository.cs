/*
 * Each repository picks its helper once, at construction, by passing its class's DatabaseAttribute
 * type, or null without one, to the injected factory delegate.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using VelraTro.Model;

namespace VelraTro.DataAccess
{
    public abstract class BaseRepository : IBaseRepository, IDependency
    {
        /// <summary>
        /// 数据库操作帮助工具
        /// </summary>
        protected readonly IDBHelper DB;

        public BaseRepository(Func<DatabaseType?, IDBHelper> factory)
        {
            var db = GetType().GetCustomAttribute<DatabaseAttribute>();
            if (db == null)
            {
                // With null, the factory returns the registered IDBHelper default.
                DB = factory.Invoke(null);
            }
            else
            {
                DB = factory.Invoke(db.Type);
            }
        }

        public IDBHelper DBHelper
        {
            get
            {
                return DB;
            }
        }
    }
}
