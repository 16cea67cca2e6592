/*
 * Registers the data-access library with one write and two weighted read SQL Server connections
 * and a printing proxy as the SQL Server helper. It then shows which connection each access picks
 * and drives a repository whose helper calls are all printed. The final call uses a sort key that
 * maps to no column and prints the resulting error.
 */
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using System.Text.Json.Serialization;
using VelraTro.DataAccess;
using VelraTro.Model;

var services = new ServiceCollection().AddLogging();
services.AddDataAccess(options => options.ConnectionSettings = new List<ConnectionSetting>
{
    new() { Name = "main", ProviderName = "SqlServer", ConnectionString = "Server=db-main;Database=shop", Access = DatabaseAccess.Write },
    new() { Name = "replica1", ProviderName = "SqlServer", ConnectionString = "Server=db-replica1;Database=shop", Access = DatabaseAccess.Read, Weight = 3 },
    new() { Name = "replica2", ProviderName = "SqlServer", ConnectionString = "Server=db-replica2;Database=shop", Access = DatabaseAccess.Read, Weight = 1 },
}, typeof(PrintingHelper));
// The helper factory looks a helper type up as itself before it builds one.
services.AddScoped(typeof(PrintingHelper), _ => DispatchProxy.Create<IDBHelper, PrintingHelper>());
services.AddScoped<UserRepository>();

using var scope = services.BuildServiceProvider().CreateScope();
var factory = scope.ServiceProvider.GetRequiredService<IDbConnectionFactory>();
Console.WriteLine($"write: {factory.GetConnection("SqlServer").ConnectionString}");
// Read picks between replica1 and replica2 by weight, so this line can differ between runs; main
// is not a read entry.
Console.WriteLine($"read:  {factory.GetConnection("SqlServer", DatabaseAccess.Read).ConnectionString}");

var users = scope.ServiceProvider.GetRequiredService<UserRepository>();
// Keys are matched to columns: user_name is UserName's JSON name and createdAt matches CreatedAt
// ignoring case, so the helper should get 10 and the order-by [UserName] DESC,[CreatedAt] ASC.
users.GetList(10, new Dictionary<string, OrderType> { ["user_name"] = OrderType.DESC, ["createdAt"] = OrderType.ASC });
users.Get(new { UserName = "alice" });
users.Exists(Guid.Empty);
// Insert returns a Guid, a value type, so the printing helper hands back Guid.Empty as the new id.
users.Add(new User { UserName = "bob", CreatedAt = new DateTime(2026, 1, 1) });
try
{
    // password names no property of User, so building the sort throws.
    users.GetList(10, new Dictionary<string, OrderType> { ["password"] = OrderType.ASC });
}
catch (Exception ex)
{
    Console.WriteLine($"error: {ex.Message}");
}

/// <summary>
/// 用户
/// </summary>
public record User : IDataEntity
{
    public Guid Id { get; set; }

    /// <summary>
    /// Sorting by this property takes the key user_name, and the Column name gives the order-by
    /// text [UserName].
    /// </summary>
    [Column("UserName"), JsonPropertyName("user_name")]
    public string UserName { get; set; }

    public DateTime CreatedAt { get; set; }
}

/// <summary>
/// 用户仓储
/// </summary>
[Database(DatabaseType.SQLServer)]
public class UserRepository : BaseRepository<User>
{
    public UserRepository(Func<DatabaseType?, IDBHelper> factory) : base(factory)
    {
    }
}

/// <summary>
/// Stands for a real database helper, which the caller writes for each database: it prints each
/// call it receives and returns the default of the call's return type.
/// </summary>
[Database(DatabaseType.SQLServer)]
public class PrintingHelper : DispatchProxy
{
    protected override object Invoke(MethodInfo method, object[] args)
    {
        var typeArgs = method.IsGenericMethod ? $"<{string.Join(", ", method.GetGenericArguments().Select(t => t.Name))}>" : "";
        Console.WriteLine($"helper: {method.Name}{typeArgs}({string.Join(", ", args.Select(a => a is string s ? $"\"{s}\"" : a ?? "null"))})");
        var type = method.ReturnType;
        if (type == typeof(Task))
        {
            return Task.CompletedTask;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
        {
            // Task<T> is built through reflection as Task.FromResult(null); for a value-type T
            // reflection passes the default, so Task<bool> completes with false.
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()).Invoke(null, [null]);
        }
        // Value types get their default, such as false or Guid.Empty; void and reference types get
        // null.
        return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
    }
}
