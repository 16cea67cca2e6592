/*
 * A generic repository base that hands reads, writes, counts and existence checks for entity type
 * T to one IDBHelper, chosen once in the constructor. Most operations come in pairs: the plain
 * overload calls its generic TResult twin with T, and the twin calls DB. Overloads that take an
 * IDictionary sort first turn it into an ORDER BY fragment through GetSort. GetSort checks each
 * key against a property-to-column map that GetColumns builds by reflection and caches in a static
 * ConcurrentDictionary. The async region mirrors the sync one and passes the CancellationToken
 * through to DB.
 */
using VelraTro.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Concurrent;

namespace VelraTro.DataAccess;

/// <summary>
/// 基础仓储
/// </summary>
public abstract class BaseRepository<TKey, T> : IBaseRepository<TKey, T> where T : IDataEntity
{
    /// <summary>
    /// The single data gateway for this repository. It is assigned once in the constructor, read by
    /// every DB call below, and exposed again through DBHelper.
    /// </summary>
    protected readonly IDBHelper DB;
    
    /// <summary>
    /// The factory runs exactly once per repository instance. The database type comes first from a
    /// DatabaseAttribute on the runtime repository class, searching its base classes because
    /// inherit is true. If that class has none, the attribute on T is used. If neither has one, the
    /// factory receives null.
    /// </summary>
    public BaseRepository(Func<DatabaseType?, IDBHelper> factory)
    {
        var dbTypeAttr = GetType().GetCustomAttribute<DatabaseAttribute>(true);

        // 如果仓储类没有，尝试从实体类获取
        dbTypeAttr ??= typeof(T).GetCustomAttribute<DatabaseAttribute>(true);

        // 调用工厂创建 IDBHelper
        DB = dbTypeAttr == null ? factory(null) : factory(dbTypeAttr.Type);
    }

    public virtual T Get(TKey id)
    {
        return Get<T>(id);
    }

    /// <summary>
    /// A primary-key lookup that returns whatever DB.Get produces. It is mapped to TResult, so a
    /// caller can project T into a lighter shape.
    /// </summary>
    public virtual TResult Get<TResult>(TKey id)
    {
        try
        {
            return DB.Get<TKey, T, TResult>(id);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Reuses the list path with size 1 rather than a dedicated single-row call. When nothing
    /// matches, HasVal is false and the result is default, which is null for a reference T.
    /// </summary>
    public virtual T Get(object whereConditions, string orderBy = null)
    {
        var list = GetList(1, whereConditions, orderBy);
        if (!list.HasVal()) return default;
        return list.FirstOrDefault();
    }

    public virtual TResult Get<TResult>(object whereConditions, string orderBy = null)
    {
        var list = GetList<TResult>(1, whereConditions, orderBy);
        if (!list.HasVal()) return default;
        return list.FirstOrDefault();
    }

    /// <summary>
    /// This conditions-string overload differs from the raw-SQL Get below by its third parameter.
    /// Here the third parameter is an orderBy string; there it is an int? commandTimeout.
    /// </summary>
    public virtual T Get(string conditions, object paramters = null, string orderBy = null)
    {
        return Get<T>(conditions, paramters, orderBy);
    }

    /// <summary>
    /// Like the whereConditions version, this fetches at most one row through GetList and falls
    /// back to default when the list has no value.
    /// </summary>
    public virtual TResult Get<TResult>(string conditions, object paramters = null, string orderBy = null)
    {
        var result = GetList<TResult>(1, conditions, paramters, orderBy);
        if (!result.HasVal()) return default;
        return result.FirstOrDefault();
    }

    public virtual T Get(Expression<Func<T, bool>> predicate, string orderby = "")
    {
        return Get<T>(predicate, orderby);
    }

    /// <summary>
    /// Unlike the conditions overloads, a predicate goes straight to DB.Get&lt;T, TResult&gt; with
    /// no size-1 list step.
    /// </summary>
    public virtual TResult Get<TResult>(Expression<Func<T, bool>> predicate, string orderby = "")
    {
        return DB.Get<T, TResult>(predicate, orderby);
    }

    public virtual T Get(string sql, object param = null, int? commandTimeout = null, CommandType? commandType = null)
    {
        return Get<T>(sql, param ,commandTimeout, commandType);
    }

    /// <summary>
    /// The SQL text, parameters, timeout and command type reach DB.Get&lt;TResult&gt; unchanged.
    /// That call carries no T, so the query alone decides what is read.
    /// </summary>
    public virtual TResult Get<TResult>(string sql, object param = null, int? commandTimeout = null, CommandType? commandType = null)
    {
        try
        {
            return DB.Get<TResult>(sql, param, commandTimeout, commandType);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetList(int size, string orderBy = null)
    {
        return GetList<T>(size, orderBy);
    }

    /// <summary>
    /// The where object is an anonymous object with no properties, so DB.GetList receives an object
    /// that supplies no filter values.
    /// </summary>
    public virtual IEnumerable<TResult> GetList<TResult>(int size, string orderBy = null)
    {
        try
        {
            return DB.GetList<T, TResult>(size, orderBy, new { });
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// GetSort runs before any query. An unknown sort key therefore throws without reaching the
    /// database.
    /// </summary>
    public virtual IEnumerable<T> GetList(int size, IDictionary<string, OrderType> sort)
    {
        return GetList(size, GetSort<T>(sort));
    }

    public virtual IEnumerable<TResult> GetList<TResult>(int size, IDictionary<string, OrderType> sort)
    {
        return GetList<TResult>(size, GetSort<T>(sort));
    }

    public virtual IEnumerable<T> GetList(int size, string conditions, object paramters = null, string orderBy = null)
    {
        return GetList<T>(size, conditions, paramters, orderBy);
    }

    public virtual IEnumerable<TResult> GetList<TResult>(int size, string conditions, object paramters = null, string orderBy = null)
    {
        try
        {
            // DB.GetList expects orderBy before the conditions string and its parameters, the
            // reverse of this method's own parameter order.
            return DB.GetList<T, TResult>(size, orderBy, conditions, paramters);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetList(int size, string conditions, IDictionary<string, OrderType> sort, object paramters = null)
    {
        return GetList(size, conditions, paramters, GetSort<T>(sort));
    }

    public virtual IEnumerable<TResult> GetList<TResult>(int size, string conditions, IDictionary<string, OrderType> sort, object paramters = null)
    {
        return GetList<TResult>(size, conditions, paramters, GetSort<T>(sort));
    }

    public virtual IEnumerable<T> GetList(int size, object whereConditions, string orderBy = null)
    {
        return GetList<T>(size, whereConditions, orderBy);
    }

    public virtual IEnumerable<TResult> GetList<TResult>(int size, object whereConditions, string orderBy = null)
    {
        try
        {
            // This is the object-conditions path: orderBy again comes before the where object in
            // the DB call.
            return DB.GetList<T, TResult>(size, orderBy, whereConditions);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetList(int size, object whereConditions, IDictionary<string, OrderType> sort)
    {
        return GetList(size, whereConditions, GetSort<T>(sort));
    }

    public virtual IEnumerable<TResult> GetList<TResult>(int size, object whereConditions, IDictionary<string, OrderType> sort)
    {
        return GetList<TResult>(size, whereConditions, GetSort<T>(sort));
    }

    public virtual IEnumerable<T> GetList(Expression<Func<T, bool>> predicate, string orderby = "")
    {
        return GetList<T>(predicate, orderby);
    }

    /// <summary>
    /// This predicate overload has no size argument, so DB.GetList gets only the expression and the
    /// ordering.
    /// </summary>
    public virtual IEnumerable<TResult> GetList<TResult>(Expression<Func<T, bool>> predicate, string orderby = "")
    {
        try
        {
            return DB.GetList<T, TResult>(predicate, orderby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetList(int size, Expression<Func<T, bool>> predicate, string orderby = "")
    {
        return GetList<T>(size, predicate, orderby);
    }

    /// <summary>
    /// Same as the predicate overload above, with size passed as the first argument to DB.GetList.
    /// </summary>
    public virtual IEnumerable<TResult> GetList<TResult>(int size, Expression<Func<T, bool>> predicate, string orderby = "")
    {
        try
        {
            return DB.GetList<T, TResult>(size, predicate, orderby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetAll()
    {
        return GetAll<T>();
    }

    /// <summary>
    /// Calls the conditions-string overload of DB.GetList with no size and no parameters.
    /// </summary>
    public virtual IEnumerable<TResult> GetAll<TResult>()
    {
        try
        {
            return DB.GetList<T, TResult>("");
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetAll(string conditions, object paramters = null)
    {
        return GetAll<T>(conditions, paramters);
    }

    /// <summary>
    /// Conditions and their parameters are forwarded as given, with no size limit and no ordering.
    /// </summary>
    public virtual IEnumerable<TResult> GetAll<TResult>(string conditions, object paramters = null)
    {
        try
        {
            return DB.GetList<T, TResult>(conditions, paramters);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual IEnumerable<T> GetAll(object whereConditions)
    {
        return GetAll<T>(whereConditions);
    }

    /// <summary>
    /// The where object is forwarded on its own, so no size or ordering reaches DB.GetList.
    /// </summary>
    public virtual IEnumerable<TResult> GetAll<TResult>(object whereConditions)
    {
        try
        {
            return DB.GetList<T, TResult>(whereConditions);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Returns the key that DB.Insert yields for the new row. cby is passed through untouched.
    /// </summary>
    public virtual TKey Add(T entity, object cby = null)
    {
        try
        {
            return DB.Insert<TKey, T>(entity, cby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// The batch overload returns nothing, so keys for the inserted entities are not reported back
    /// here.
    /// </summary>
    public virtual void Add(T[] entities, object cby = null)
    {
        try
        {
            DB.Insert<TKey, T>(entities, cby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Saves the whole entity. mby is passed through untouched, and the bool comes straight from
    /// DB.Update.
    /// </summary>
    public virtual bool Update(T entity, object mby = null)
    {
        try
        {
            return DB.Update<T>(entity, mby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Both objects go to DB.Update&lt;T&gt; as given, so which columns change and which rows match
    /// is decided there.
    /// </summary>
    public virtual bool Update(object updateParameters, object whereConditions)
    {
        return DB.Update<T>(updateParameters, whereConditions);
    }

    public virtual bool Update(object updateParameters, Expression<Func<T, bool>> predicate)
    {
        return DB.Update<T>(updateParameters, predicate);
    }

    /// <summary>
    /// A physical delete by key. LogicDelete below is the separate path that takes a userId.
    /// </summary>
    public virtual bool Delete(TKey id)
    {
        try
        {
            return DB.Delete<T>(id);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual bool Delete(T entity)
    {
        try
        {
            return DB.Delete<T>(entity);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual bool Delete(Expression<Func<T, bool>> predicate)
    {
        try
        {
            return DB.Delete<T>(predicate);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Passes the key and userId straight to DB.LogicDelete. The async key overload instead loads
    /// the entity first.
    /// </summary>
    public virtual bool LogicDelete(TKey id, object userId = null)
    {
        try
        {
            return DB.LogicDelete<T>(id, userId);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual bool LogicDelete(T entity, object userId = null)
    {
        try
        {
            return DB.LogicDelete<T>(entity, userId);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual PagedList<T> GetPaged(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null)
    {
        return GetPaged<T>(pageIndex, pageSize, conditions, orderby, paramters);
    }

    /// <summary>
    /// pageIndex and pageSize are not checked here. Their range and base are whatever DB.GetPaged
    /// accepts.
    /// </summary>
    public virtual PagedList<TResult> GetPaged<TResult>(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null)
    {
        try
        {
            return DB.GetPaged<T, TResult>(pageIndex, pageSize, conditions, orderby, paramters);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// The sort map is turned into an ORDER BY string first, then handled like the string-orderby
    /// overload above.
    /// </summary>
    public virtual PagedList<T> GetPaged(int pageIndex, int pageSize, string conditions,
        IDictionary<string, OrderType> sort, object paramters = null)
    {
        return GetPaged(pageIndex, pageSize, conditions, GetSort<T>(sort), paramters);
    }

    public virtual PagedList<TResult> GetPaged<TResult>(int pageIndex, int pageSize, string conditions,
        IDictionary<string, OrderType> sort, object paramters = null)
    {
        return GetPaged<TResult>(pageIndex, pageSize, conditions, GetSort<T>(sort), paramters);
    }

    public virtual PagedList<T> GetPaged(int pageIndex, int pageSize, object whereConditions, string orderby)
    {
        return GetPaged<T>(pageIndex, pageSize, whereConditions, orderby);
    }

    public virtual PagedList<TResult> GetPaged<TResult>(int pageIndex, int pageSize, 
        object whereConditions, string orderby)
    {
        try
        {
            return DB.GetPaged<T, TResult>(pageIndex, pageSize, whereConditions, orderby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual PagedList<T> GetPaged(int pageIndex, int pageSize, object whereConditions,
        IDictionary<string, OrderType> sort)
    {
        return GetPaged(pageIndex, pageSize, whereConditions, GetSort<T>(sort));
    }

    public virtual PagedList<TResult> GetPaged<TResult>(int pageIndex, int pageSize, object whereConditions,
        IDictionary<string, OrderType> sort)
    {
        return GetPaged<TResult>(pageIndex, pageSize, whereConditions, GetSort<T>(sort));
    }

    public virtual PagedList<T> GetPaged(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby)
    {
        return GetPaged<T>(pageIndex, pageSize, predicate, orderby);
    }

    /// <summary>
    /// A predicate page query. The expression is translated by DB.GetPaged, not here.
    /// </summary>
    public virtual PagedList<TResult> GetPaged<TResult>(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby)
    {
        try
        {
            return DB.GetPaged<T, TResult>(pageIndex, pageSize, predicate, orderby);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Counts rows of T matching a conditions string, with parameters forwarded unchanged.
    /// </summary>
    public virtual int Count(string conditions, object parameters = null)
    {
        try
        {
            return DB.Count<T>(conditions, parameters);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual int Count(object whereConditions)
    {
        try
        {
            return DB.Count<T>(whereConditions);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual int Count(Expression<Func<T, bool>> predicate)
    {
        try
        {
            return DB.Count<T>(predicate);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Unlike the other Exists overloads, this loads the whole entity through the virtual Get(id)
    /// and tests it against null. An override of Get therefore changes this result too.
    /// </summary>
    public virtual bool Exists(TKey id)
    {
        try
        {
            return Get(id) != null;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// This and the next two Exists overloads ask DB.Exists directly instead of loading a row.
    /// </summary>
    public virtual bool Exists(object whereConditions)
    {
        try
        {
            return DB.Exists<T>(whereConditions);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual bool Exists(string conditions, object parameters = null)
    {
        try
        {
            return DB.Exists<T>(conditions, parameters);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual bool Exists(Expression<Func<T, bool>> predicate)
    {
        try
        {
            return DB.Exists<T>(predicate);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// A static field of a generic class, so each closed BaseRepository&lt;TKey, T&gt; keeps its
    /// own cache. Inside one cache, maps are keyed by the model type passed to GetColumns.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, IDictionary<string, string>> _typeColumns = new();
    /// <summary>
    /// Builds a case-insensitive map from the name callers use, the JsonPropertyName value or else
    /// the property name, to a bracketed column name. For example, property UserName with
    /// Column("user_name") and JsonPropertyName("name") maps "name" to "[user_name]".
    /// </summary>
    protected virtual IDictionary<string, string> GetColumns<TDataModel>()
    {
        var type = typeof(TDataModel);

        // On a cache miss, TryGetValue leaves columns at its default null, and the map is built
        // below.
        _typeColumns.TryGetValue(type, out var columns);

        // Empty maps are never stored (see below), so a type with no mapped properties is rebuilt
        // on every call.
        if (columns.HasVal())
            return columns;


        columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // The first filter drops properties marked with an Editable attribute whose AllowEdit is
        // false. The second keeps simple types, plus complex types only when AllowEdit is true.
        // For example, List<Item> Items with no attribute is dropped, and int Age marked
        // Editable(false) is dropped.
        var properties = type.GetProperties()
        .Where(p => !p.GetCustomAttributes(true).Any(attr => attr.GetType().Name == nameof(EditableAttribute) && !IsEditable(p)))
        .Where(p => p.PropertyType.IsSimpleType() || IsEditable(p));

        string columnName = string.Empty;

        // 遍历每个属性，获取列名
        foreach (var property in properties)
        {
            // Reset on every pass, so a column name from the previous property cannot carry over.
            columnName = string.Empty;
            var attributes = property.GetCustomAttributes(true);

            // 查找 ColumnAttribute，获取自定义列名
            dynamic columnAttr = attributes.FirstOrDefault(x => x.GetType().Name == nameof(ColumnAttribute));
            // Attributes are matched by type name and read through dynamic. Any attribute class
            // named ColumnAttribute with a Name member is accepted, whatever its namespace. One
            // that leaves Name null, setting only TypeName or Order, falls back to the property.
            if (columnAttr != null && columnAttr.Name != null)
            {
                // Trims spaces, strips outer brackets, collapses "]." + ".[" runs between parts to
                // a dot, then splits on dots into bracketed parts. For example, " [dbo].[Users] "
                // becomes "dbo].[Users", then "dbo.Users", then "[dbo].[Users]". "a.b" becomes
                // "[a].[b]".
                columnName = $"[{Regex.Replace(columnAttr.Name.Trim().Trim('[', ']').Trim(), "(\\]+)\\.(\\[+)", ".").Replace(".", "].[")}]";
            }

            // 如果没有提供 ColumnAttribute 或者属性没有该特性，使用属性名作为列名
            if (string.IsNullOrWhiteSpace(columnName))
            {
                // Without a usable Column name, the property name in brackets is the column, for
                // example Id becomes "[Id]".
                columnName = $"[{property.Name}]";
            }

            // 如果有列名
            if (!string.IsNullOrWhiteSpace(columnName))
            {
                // The key is the JSON name when one is present. This is the name sort dictionaries
                // must use, compared ignoring case.
                dynamic jsonPropAttr = attributes.FirstOrDefault(x => x.GetType().Name == nameof(JsonPropertyNameAttribute));
                var jsonProp = jsonPropAttr != null ? jsonPropAttr.Name : property.Name;
                // Dictionary.Add throws ArgumentException when two properties yield the same key
                // ignoring case, such as JSON name "id" next to a property named Id. In that case
                // nothing is cached.
                columns.Add(jsonProp, columnName);
            }
        }

        // Only non-empty maps are cached. If another thread cached this type first, TryAdd keeps
        // that entry, but this call still returns the map it built.
        if (columns.HasVal())
            _typeColumns.TryAdd(type, columns);

        return columns;
    }
    /// <summary>
    /// The column map for the repository's own entity type T.
    /// </summary>
    protected virtual IDictionary<string, string> GetColumns()
    {
        return GetColumns<T>();
    }

    /// <summary>
    /// 组装排序语句
    /// </summary>
    public string GetSort<TDataModel>(IDictionary<string, OrderType> sort)
    {
        // With nothing to sort, the empty string is returned and callers pass it on as the
        // orderBy.
        if (sort.IsEmpty()) return string.Empty;

        var columns = GetColumns<TDataModel>();

        var orderby = new StringBuilder();

        foreach (var o in sort)
        {
            // Only keys present in the column map can appear in the output. Any other key throws
            // here, before a query is built.
            if (!columns.ContainsKey(o.Key))
            {
                throw new Exception($"排序字段：{o.Key} 不存在");
            }

            orderby.Append($"{columns[o.Key]} {o.Value.ToString()},");
        }

        return orderby.ToString().Trim(',');
    }
    protected string GetSort(IDictionary<string, OrderType> sort)
    {
        return GetSort<T>(sort);
    }

    /// <summary>
    /// Reads AllowEdit from an attribute whose class name is EditableAttribute, through dynamic
    /// binding. Such an attribute without an AllowEdit member fails at run time with a binder
    /// exception.
    /// </summary>
    private bool IsEditable(PropertyInfo pi)
    {
        // 获取属性的所有特性
        object[] attributes = pi.GetCustomAttributes(false);

        // 判断是否存在
        if (attributes.Count() > 0)
        {
            // 获取Editable特性
            dynamic write = attributes.FirstOrDefault(x => x.GetType().Name == nameof(EditableAttribute));

            if (write != null) return write.AllowEdit;
        }
        // 没有该特性默认为false
        return false;
    }

    #region 异步方法

    public virtual Task<T> GetAsync(TKey id, CancellationToken cancellationToken = default)
    {
        return GetAsync<T>(id, cancellationToken);
    }

    /// <summary>
    /// The task is returned without await. So only exceptions thrown while DB.GetAsync starts are
    /// wrapped with the message above; a failure inside the task reaches the awaiting caller
    /// unwrapped.
    /// </summary>
    public virtual Task<TResult> GetAsync<TResult>(TKey id, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetAsync<TKey, T, TResult>(id, cancellationToken);
        }
        catch (Exception ex)
        {
            throw new Exception("主键查询失败", ex);
        }
    }

    public virtual Task<T> GetAsync(object whereConditions, string orderBy = null, CancellationToken cancellationToken = default)
    {
        return GetAsync<T>(whereConditions, orderBy, cancellationToken);
    }

    /// <summary>
    /// Awaits a one-row list and returns its first item, or default when the list has no value.
    /// </summary>
    public virtual async Task<TResult> GetAsync<TResult>(object whereConditions, string orderBy = null, CancellationToken cancellationToken = default)
    {
        var list = await GetListAsync<TResult>(1, whereConditions, orderBy, cancellationToken).ConfigureAwait(false);
        if (!list.HasVal())
            return default;
        return list.FirstOrDefault();
    }

    public virtual Task<T> GetAsync(string conditions, object parameters = null, string orderBy = null, CancellationToken cancellationToken = default)
    {
        return GetAsync<T>(conditions, parameters, orderBy, cancellationToken);
    }

    /// <summary>
    /// This is the conditions-string twin of the method above, going through GetListAsync with size
    /// 1.
    /// </summary>
    public virtual async Task<TResult> GetAsync<TResult>(string conditions, object parameters = null, string orderBy = null, CancellationToken cancellationToken = default)
    {
        var result = await GetListAsync<TResult>(1, conditions, parameters, orderBy, cancellationToken).ConfigureAwait(false);
        if (!result.HasVal())
            return default;
        return result.FirstOrDefault();
    }

    public virtual Task<T> GetAsync(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default)
    {
        return GetAsync<T>(predicate, orderby, cancellationToken);
    }

    /// <summary>
    /// The predicate goes straight to DB.GetAsync with no size-1 list step, matching the sync
    /// predicate Get.
    /// </summary>
    public virtual Task<TResult> GetAsync<TResult>(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default)
    {
        return DB.GetAsync<T, TResult>(predicate, orderby, cancellationToken);

    }

    /// <summary>
    /// This plain overload calls DB.GetAsync&lt;T&gt; itself instead of GetAsync&lt;TResult&gt;, so
    /// overriding the generic method does not change it.
    /// </summary>
    public virtual Task<T> GetAsync(string sql, object param = null, int? commandTimeout = null, CommandType? commandType = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetAsync<T>(sql, param, commandTimeout, commandType, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<TResult> GetAsync<TResult>(string sql, object param = null, int? commandTimeout = null, CommandType? commandType = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetAsync<TResult>(sql, param, commandTimeout, commandType, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetListAsync(int size, string orderBy = null, CancellationToken cancellationToken = default)
    {
        return GetListAsync<T>(size, orderBy, cancellationToken);
    }

    /// <summary>
    /// As in the other non-async methods here, the catch sees only exceptions raised before DB
    /// returns a task. The cast fixes the null argument's type so the compiler picks the
    /// object-parameters overload. The sync GetList(size, orderBy) uses the where-object path
    /// instead.
    /// </summary>
    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, string orderBy = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetListAsync<T, TResult>(size, orderBy, "", (object)null, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetListAsync(int size, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default)
    {
        return GetListAsync(size, GetSort<T>(sort), cancellationToken);
    }

    /// <summary>
    /// The sort map becomes an orderBy string first. Unknown keys throw synchronously, before any
    /// task exists.
    /// </summary>
    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default)
    {
        return GetListAsync<TResult>(size, GetSort<T>(sort), cancellationToken);
    }

    public virtual Task<IEnumerable<T>> GetListAsync(int size, string conditions, object parameters = null, string orderBy = null, CancellationToken cancellationToken = default)
    {
        return GetListAsync<T>(size, conditions, parameters, orderBy, cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, string conditions, object parameters = null, string orderBy = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // Argument order matches the sync call: size, orderBy, conditions, parameters, then
            // the token.
            return DB.GetListAsync<T, TResult>(size, orderBy, conditions, parameters, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetListAsync(int size, string conditions, IDictionary<string, OrderType> sort, object parameters = null, CancellationToken cancellationToken = default)
    {
        return GetListAsync(size, conditions, parameters, GetSort<T>(sort), cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, string conditions, IDictionary<string, OrderType> sort, object parameters = null, CancellationToken cancellationToken = default)
    {
        return GetListAsync<TResult>(size, conditions, parameters, GetSort<T>(sort), cancellationToken);
    }

    public virtual Task<IEnumerable<T>> GetListAsync(int size, object whereConditions, string orderBy, CancellationToken cancellationToken = default)
    {
        return GetListAsync<T>(size, whereConditions, orderBy, cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, object whereConditions, string orderBy, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetListAsync<T, TResult>(size, orderBy, whereConditions, null, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// A two-argument call with an object condition resolves here, because the string-orderBy
    /// overload above requires its third argument. A null sort then goes through GetSort.
    /// </summary>
    public virtual Task<IEnumerable<T>> GetListAsync(int size, object whereConditions, IDictionary<string, OrderType> sort = null, CancellationToken cancellationToken = default)
    {
        return GetListAsync(size, whereConditions, GetSort<T>(sort), cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, object whereConditions, IDictionary<string, OrderType> sort = null, CancellationToken cancellationToken = default)
    {
        return GetListAsync<TResult>(size, whereConditions, GetSort<T>(sort), cancellationToken);
    }

    public virtual Task<IEnumerable<T>> GetListAsync(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default)
    {
        return GetListAsync<T>(predicate, orderby, cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default)
    {
        try
        {
            // A predicate list with no size, passed straight to DB.GetListAsync.
            return DB.GetListAsync<T, TResult>(predicate, orderby, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetListAsync(int size, Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default)
    {
        return GetListAsync<T>(size, predicate, orderby, cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetListAsync<TResult>(int size, Expression<Func<T, bool>> predicate, string orderby = "", CancellationToken cancellationToken = default)
    {
        try
        {
            // The same predicate list, with size forwarded first.
            return DB.GetListAsync<T, TResult>(size, predicate, orderby, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetAllAsync(CancellationToken cancellationToken = default)
    {
        return GetAllAsync<T>(cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetAllAsync<TResult>(CancellationToken cancellationToken = default)
    {
        try
        {
            // Uses the conditions-string overload with no parameters; the (object) cast selects it
            // over other two-argument overloads.
            return DB.GetListAsync<T, TResult>("", (object)null, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetAllAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default)
    {
        return GetAllAsync<T>(conditions, parameters, cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetAllAsync<TResult>(string conditions, object parameters = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetListAsync<T, TResult>(conditions, parameters, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<IEnumerable<T>> GetAllAsync(object whereConditions, CancellationToken cancellationToken = default)
    {
        return GetAllAsync<T>(whereConditions, cancellationToken);
    }

    public virtual Task<IEnumerable<TResult>> GetAllAsync<TResult>(object whereConditions, CancellationToken cancellationToken = default)
    {
        try
        {
            // The where object goes in the first slot with null parameters, the same layout as the
            // sized where-object call.
            return DB.GetListAsync<T, TResult>(whereConditions, null, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null, CancellationToken cancellationToken = default)
    {
        return GetPagedAsync<T>(pageIndex, pageSize, conditions, orderby, paramters, cancellationToken);
    }

    public virtual Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, string conditions, string orderby, object paramters = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // Paging values and the orderby string are forwarded unchanged to DB.GetPagedAsync.
            return DB.GetPagedAsync<T, TResult>(pageIndex, pageSize, conditions, orderby, paramters, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, string conditions, IDictionary<string, OrderType> sort, object paramters = null, CancellationToken cancellationToken = default)
    {
        return GetPagedAsync(pageIndex, pageSize, conditions, GetSort<T>(sort), paramters, cancellationToken);
    }

    public virtual Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, string conditions, IDictionary<string, OrderType> sort, object paramters = null, CancellationToken cancellationToken = default)
    {
        return GetPagedAsync<TResult>(pageIndex, pageSize, conditions, GetSort<T>(sort), paramters, cancellationToken);
    }

    public virtual Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, object whereConditions, string orderby, CancellationToken cancellationToken = default)
    {
        return GetPagedAsync<T>(pageIndex, pageSize, whereConditions, orderby, cancellationToken);
    }

    public virtual Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, object whereConditions, string orderby, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.GetPagedAsync<T, TResult>(pageIndex, pageSize, whereConditions, orderby, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, object whereConditions, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default)
    {
        return GetPagedAsync(pageIndex, pageSize, whereConditions, GetSort<T>(sort), cancellationToken);
    }

    public virtual Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, object whereConditions, IDictionary<string, OrderType> sort, CancellationToken cancellationToken = default)
    {
        return GetPagedAsync<TResult>(pageIndex, pageSize, whereConditions, GetSort<T>(sort), cancellationToken);
    }

    /// <summary>
    /// Calls DB directly with T as both type arguments, unlike sync GetPaged, which goes through
    /// its generic twin. An override of GetPagedAsync&lt;TResult&gt; does not affect this one.
    /// </summary>
    public virtual Task<PagedList<T>> GetPagedAsync(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby, CancellationToken cancellationToken = default)
    {
        return DB.GetPagedAsync<T, T>(pageIndex, pageSize, predicate, orderby, cancellationToken);
    }

    public virtual Task<PagedList<TResult>> GetPagedAsync<TResult>(int pageIndex, int pageSize, Expression<Func<T, bool>> predicate, string orderby, CancellationToken cancellationToken = default)
    {
        return DB.GetPagedAsync<T, TResult>(pageIndex, pageSize, predicate, orderby, cancellationToken);
    }
    
    public virtual Task<TKey> AddAsync(T entity, object cby = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // Resolves to the key DB.InsertAsync yields for the new row.
            return DB.InsertAsync<TKey, T>(entity, cby, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// The returned Task carries no keys for the inserted entities.
    /// </summary>
    public virtual Task AddAsync(T[] entities, object cby = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.InsertAsync<TKey, T>(entities, cby, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<bool> UpdateAsync(T entity, object mby = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.UpdateAsync<T>(entity, mby, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<bool> UpdateAsync(object updateParameters, object whereConditions, CancellationToken cancellationToken = default)
    {
        // Both objects are forwarded unchanged, and the bool comes from DB.UpdateAsync.
        return DB.UpdateAsync<T>(updateParameters, whereConditions, cancellationToken);
    }

    public virtual Task<bool> UpdateAsync(object updateParameters, Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default)
    {
        return DB.UpdateAsync<T>(updateParameters, predicate, cancellationToken);
    }

    public virtual Task<bool> DeleteAsync(TKey id, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.DeleteAsync<T>(id, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<bool> DeleteAsync(T entity, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.DeleteAsync<T>(entity, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// This is not virtual, so derived repositories cannot override conditions-based async deletes.
    /// </summary>
    public Task<bool> DeleteAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default)
    {
        return DB.DeleteAsync<T>(conditions, parameters, cancellationToken);
    }

    public virtual Task<bool> DeleteAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default)
    {
        return DB.DeleteAsync<T>(predicate, cancellationToken);
    }

    public virtual Task<bool> LogicDeleteAsync(TKey id, object userId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // Unlike sync LogicDelete(id), this first loads the entity with the synchronous
            // Get(id), blocking the calling thread without the token. It then passes whatever Get
            // returned, even for a key with no row.
            return DB.LogicDeleteAsync<T>(Get(id), userId, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<bool> LogicDeleteAsync(T entity, object userId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.LogicDeleteAsync<T>(entity, userId, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<int> CountAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // Counts rows of T matching the conditions string, forwarding parameters and the token
            // unchanged.
            return DB.CountAsync<T>(conditions, parameters, cancellationToken);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<int> CountAsync(object whereConditions, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.CountAsync<T>(whereConditions, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<int> CountAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default)
    {
        return DB.CountAsync<T>(predicate, cancellationToken);
    }

    /// <summary>
    /// Goes through the virtual GetAsync(id), so a DB failure that throws before the task is
    /// returned arrives wrapped by GetAsync&lt;TResult&gt;. The loaded row is then compared with
    /// null.
    /// </summary>
    public virtual async Task<bool> ExistsAsync(TKey id, CancellationToken cancellationToken = default)
    {
        try
        {
            return await GetAsync(id, cancellationToken).ConfigureAwait(false) != null;
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Asks DB.ExistsAsync directly instead of loading a row.
    /// </summary>
    public virtual Task<bool> ExistsAsync(object whereConditions, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.ExistsAsync<T>(whereConditions, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<bool> ExistsAsync(string conditions, object parameters = null, CancellationToken cancellationToken = default)
    {
        try
        {
            return DB.ExistsAsync<T>(conditions, parameters, cancellationToken);
        }
        catch(Exception ex)
        {
            throw ex;
        }
    }

    public virtual Task<bool> ExistsAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default)
    {
        return DB.ExistsAsync<T>(predicate, cancellationToken);
    }

    /// <summary>
    /// Returns the same IDBHelper instance the repository's own methods use, for calls this class
    /// does not wrap.
    /// </summary>
    public IDBHelper DBHelper { 
        get { return DB; } 
    }

    #endregion
}
