/*
 * Checks what AddDataAccess puts in the container, how the helper factory maps a database type to
 * a helper, and how the data-access context locks and disposes.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using NSubstitute;
using VelraTro.DataAccess;

namespace VelraTro.DataAccess.Tests;

public class RegistrationTests
{
    [Fact]
    public void AddDataAccess_RegistersFactoryContextOptionsAndHelperFactory()
    {
        var setting = new ConnectionSetting { ProviderName = "SqlServer", ConnectionString = "w" };
        var db = new Db(setting);
        var provider = db.Scope().ServiceProvider;

        Assert.Same(db.Services, db.Builder.Services);
        Assert.IsType<DbConnectionFactory>(provider.GetRequiredService<IDbConnectionFactory>());
        Assert.IsType<DataAccessContext>(provider.GetRequiredService<IDataAccessContext>());
        // The options hold the very settings handed to the Db constructor.
        Assert.Equal([setting], provider.GetRequiredService<IOptions<DataAccessOptions>>().Value.ConnectionSettings);
        Assert.NotNull(provider.GetService<Func<DatabaseType?, IDBHelper>>());
    }

    [Fact]
    public void HelperFactory_ChoosesHelperByDatabaseType()
    {
        var db = new Db();
        var factory = db.Get<Func<DatabaseType?, IDBHelper>>();

        Assert.Same(db.Sql, factory(DatabaseType.SQLServer));
        Assert.Same(db.Pg, factory(DatabaseType.PostgreSQL));
        Assert.Same(db.Default, factory(null));
        // MySQL has no helper type registered, so the factory throws a plain Exception whose
        // message names it.
        Assert.Contains("MySQL", Assert.Throws<Exception>(() => factory(DatabaseType.MySQL)).Message);
    }

    [Fact]
    public async Task DataAccessContext_DisposesItsHelperAndLocksOneHolderAtATime()
    {
        var db = new Db();
        var scope = db.Scope();
        var context = scope.ServiceProvider.GetRequiredService<IDataAccessContext>();
        var helper = Substitute.For<IDBHelper>();
        context.DB = helper;

        await context.DbLock.WaitAsync();
        // While the lock is held, a zero-timeout Wait fails, so the lock admits one holder; after
        // Release it can be taken again.
        Assert.False(context.DbLock.Wait(0));
        context.DbLock.Release();
        Assert.True(context.DbLock.Wait(0));

        // Disposing the scope disposes the context, which in turn disposes the helper set on DB.
        scope.Dispose();
        helper.Received().Dispose();
    }
}
