/*
 * Checks how the connection factory picks a setting by provider name and access: the first usable
 * write entry, a weighted draw among read entries, the write entry when no read entry exists, and
 * an exception otherwise.
 */
using VelraTro.DataAccess;
using VelraTro.Model;

namespace VelraTro.DataAccess.Tests;

public class DbConnectionFactoryTests
{
    private static IDbConnectionFactory Factory(params ConnectionSetting[] settings) => new Db(settings).Get<IDbConnectionFactory>();

    /// <summary>
    /// The connection string repeats the name, so an assertion shows which entry won; blank gets a
    /// whitespace-only string.
    /// </summary>
    private static ConnectionSetting Setting(string name, DatabaseAccess access, int weight = 1, string provider = "SqlServer") =>
        new() { Name = name, ConnectionString = name == "blank" ? " " : name, ProviderName = provider, Access = access, Weight = weight };

    [Fact]
    public void GetConnection_WriteTakesFirstAutoOrWriteEntryOfTheProvider()
    {
        var factory = Factory(Setting("other", DatabaseAccess.Write, provider: "MySQL"), Setting("read", DatabaseAccess.Read),
            Setting("blank", DatabaseAccess.Write), Setting("auto", DatabaseAccess.Auto), Setting("write", DatabaseAccess.Write));

        // other has another provider, read is Read-only and blank's string is whitespace, so the
        // first eligible entry is auto; the lowercase name shows that provider matching ignores
        // case.
        Assert.Equal("auto", factory.GetConnection("sqlserver").ConnectionString);
        Assert.Equal("auto", factory.GetConnection("SqlServer", DatabaseAccess.Auto).ConnectionString);
    }

    [Fact]
    public void GetConnection_ReadChoosesAmongReadEntriesByWeight()
    {
        var factory = Factory(Setting("write", DatabaseAccess.Write), Setting("r1", DatabaseAccess.Read),
            Setting("never", DatabaseAccess.Read, weight: 0), Setting("r2", DatabaseAccess.Read));

        // Two hundred draws collect the distinct picks; never, with weight 0, and the write entry
        // should not appear.
        var chosen = Enumerable.Range(0, 200).Select(_ => factory.GetConnection("SqlServer", DatabaseAccess.Read).ConnectionString).ToHashSet();

        Assert.Equal(["r1", "r2"], chosen.Order());
    }

    [Fact]
    public void GetConnection_ReadWithoutReadEntryFallsBackToWrite()
    {
        Assert.Equal("write", Factory(Setting("write", DatabaseAccess.Write)).GetConnection("SqlServer", DatabaseAccess.Read).ConnectionString);
    }

    [Fact]
    public void GetConnection_ThrowsForUnknownProviderAndEmptySettings()
    {
        Assert.Throws<ConnectionException>(() => Factory(Setting("write", DatabaseAccess.Write)).GetConnection("MySQL"));
        Assert.Throws<ConnectionException>(() => Factory().GetConnection("SqlServer"));
    }
}
