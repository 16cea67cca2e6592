/*
 * Builds a test container where the Default substitute is the plain IDBHelper registration.
 * SqlHelper and PgHelper go to AddDataAccess as helper types and are registered as themselves,
 * returning the Sql and Pg substitutes.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using NSubstitute;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using VelraTro.DataAccess;
using VelraTro.Model;

namespace VelraTro.DataAccess.Tests;

[Database(DatabaseType.SQLServer)] public class SqlHelper { }
[Database(DatabaseType.PostgreSQL)] public class PgBaseHelper { }
/// <summary>
/// PgHelper has no attribute of its own; the tests expect it to serve PostgreSQL through its base
/// type's attribute.
/// </summary>
public class PgHelper : PgBaseHelper { }

[Database(DatabaseType.SQLServer)] public class SqlItem : IDataEntity { }
public class SqlItemRepository(Func<DatabaseType?, IDBHelper> f) : BaseRepository<SqlItem>(f);
[Database(DatabaseType.PostgreSQL)] public class PgItemRepository(Func<DatabaseType?, IDBHelper> f) : BaseRepository<SqlItem>(f);
[Database(DatabaseType.SQLServer)] public class SqlRepository(Func<DatabaseType?, IDBHelper> f) : BaseRepository(f);
public class ItemRepository(Func<DatabaseType?, IDBHelper> f) : BaseRepository<Item>(f);

public class Item : IDataEntity
{
    public Guid Id { get; set; }
    /// <summary>
    /// The dotted Column name becomes the order-by text [dbo].[item_name], and only the JSON name
    /// itemName is accepted as its sort key.
    /// </summary>
    [Column("dbo.item_name"), JsonPropertyName("itemName")] public string Name { get; set; }
    [Column(Order = 1)] public int Rank { get; set; }
    [Editable(false)] public string Secret { get; set; }
    public Item Parent { get; set; }
    /// <summary>
    /// Editable(true) lets this class-typed property be a sort column; Parent, without it, and
    /// Secret, marked Editable(false), are rejected.
    /// </summary>
    [Editable(true)] public Item Child { get; set; }
}

/// <summary>
/// Joins the library as an app does; the helpers are substitutes, the SQL Server and PostgreSQL
/// ones reached through helper types registered as themselves.
/// </summary>
public class Db
{
    public readonly IDBHelper Default = Substitute.For<IDBHelper>(), Sql = Substitute.For<IDBHelper>(), Pg = Substitute.For<IDBHelper>();
    public readonly IServiceCollection Services = new ServiceCollection().AddLogging();
    public readonly IDataAccessBuilder Builder;

    public Db(params ConnectionSetting[] settings)
    {
        Services.AddScoped(_ => Default);
        Builder = Services.AddDataAccess(o => o.ConnectionSettings = settings, typeof(SqlHelper), typeof(PgHelper));
        Services.AddScoped(typeof(SqlHelper), _ => Sql);
        Services.AddScoped(typeof(PgHelper), _ => Pg);
    }

    /// <summary>
    /// Each call builds a fresh provider, so registrations that Get added since the last call are
    /// included.
    /// </summary>
    public IServiceScope Scope() => Services.BuildServiceProvider().CreateScope();

    public T Get<T>() where T : class
    {
        // Adds T as its own scoped type only when nothing is registered for it, leaving the
        // library's registrations as they are.
        Services.TryAddScoped<T>();
        return Scope().ServiceProvider.GetRequiredService<T>();
    }
}
