/*
 * Checks that repository methods forward to the helper chosen for them, wrap helper errors, and
 * turn a sort dictionary into order-by text. Each test gets a fresh Db, whose Default substitute
 * serves ItemRepository, since neither it nor Item has a Database attribute.
 */
using NSubstitute;
using NSubstitute.ExceptionExtensions;
using System.Linq.Expressions;
using VelraTro.DataAccess;
using VelraTro.Model;

namespace VelraTro.DataAccess.Tests;

public class RepositoryTests
{
    private readonly Db _db = new();
    private readonly Guid _id = Guid.NewGuid();
    private readonly ItemRepository Items;

    public RepositoryTests()
    {
        Items = _db.Get<ItemRepository>();
    }

    [Fact]
    public void Repository_PicksItsDatabaseByAttribute()
    {
        // The repository's own attribute wins: PgItemRepository uses the SQL Server entity SqlItem
        // yet gets Pg, and without one the entity's attribute decides.
        Assert.Same(_db.Pg, _db.Get<PgItemRepository>().DBHelper);
        Assert.Same(_db.Sql, _db.Get<SqlItemRepository>().DBHelper);
        Assert.Same(_db.Default, Items.DBHelper);
        Assert.Same(_db.Sql, _db.Get<SqlRepository>().DBHelper);
    }

    [Fact]
    public void Get_ByConditions_ReturnsFirstRowOfAListOfOneOrNull()
    {
        object found = new { Name = "a" }, missing = new { Name = "b" };
        var first = new Item();
        // Get passes 1, no sort and the conditions to the helper's GetList and returns the first
        // element; anonymous objects compare by value, so found and missing get different results.
        _db.Default.GetList<Item, Item>(1, null, found, null).Returns([first, new Item()]);
        _db.Default.GetList<Item, Item>(1, null, missing, null).Returns([]);

        Assert.Same(first, Items.Get(found));
        Assert.Null(Items.Get(missing));
    }

    [Fact]
    public void Exists_IsGetById()
    {
        _db.Default.Get<Guid, Item, Item>(_id).Returns(new Item());

        Assert.True(Items.Exists(_id));
        // An id with no set-up result makes the substitute return null, which Exists reports as
        // false.
        Assert.False(Items.Exists(Guid.NewGuid()));
    }

    [Fact]
    public async Task GetAll_SendsAnEmptyCondition()
    {
        Items.GetAll();
        await Items.GetAllAsync();

        // The (object)null casts choose the helper overloads that take a condition object.
        _db.Default.Received().GetList<Item, Item>("", (object)null);
        await _db.Default.Received().GetListAsync<Item, Item>("", (object)null, default);
    }

    [Fact]
    public async Task GetAsync_ById_WrapsHelperError()
    {
        var error = new InvalidOperationException();
        _db.Default.GetAsync<Guid, Item, Item>(_id).Throws(error);

        var ex = await Assert.ThrowsAsync<Exception>(() => Items.GetAsync(_id));

        // The helper's exception is wrapped in a plain Exception with a fixed message and kept as
        // the inner exception.
        Assert.Equal("主键查询失败", ex.Message);
        Assert.Same(error, ex.InnerException);
    }

    [Fact]
    public async Task Writes_ReachTheHelper()
    {
        var item = new Item();
        object values = new { Rank = 2 };
        Expression<Func<Item, bool>> predicate = i => i.Rank == 1;
        _db.Default.Insert<Guid, Item>(item).Returns(_id);
        _db.Default.UpdateAsync<Item>(values, predicate).Returns(true);

        Assert.Equal(_id, Items.Add(item));
        Items.Delete(_id);
        Assert.True(await Items.UpdateAsync(values, predicate));
        Items.LogicDelete(_id, "user");

        _db.Default.Received().Delete<Item>((object)_id);
        _db.Default.Received().LogicDelete<Item>((object)_id, "user");
    }

    [Fact]
    public void GetSort_MapsKeysToColumnsInOrder()
    {
        // Keys match ignoring case: ITEMNAME is itemName's JSON name, rank is Rank, and Child is
        // allowed by Editable(true); parts keep dictionary order, joined by commas without spaces.
        var sort = new Dictionary<string, OrderType> { ["ITEMNAME"] = OrderType.DESC, ["rank"] = OrderType.ASC, ["Child"] = OrderType.ASC };

        Assert.Equal("[dbo].[item_name] DESC,[Rank] ASC,[Child] ASC", Items.GetSort<Item>(sort));
        Assert.Equal("", Items.GetSort<Item>(null));
        Assert.Equal("", Items.GetSort<Item>(new Dictionary<string, OrderType>()));
    }

    [Theory]
    [InlineData("Name")]
    [InlineData("Secret")]
    [InlineData("Parent")]
    public void GetSort_ThrowsForAKeyThatIsNoColumn(string key)
    {
        // Name has a JSON name that must be used instead, Secret is not editable, and Parent is a
        // class-typed property without Editable(true).
        var ex = Assert.Throws<Exception>(() => Items.GetSort<Item>(new Dictionary<string, OrderType> { [key] = OrderType.ASC }));

        Assert.Equal($"排序字段：{key} 不存在", ex.Message);
    }

    [Fact]
    public void GetList_BySort_HandsTheHelperTheOrderBy()
    {
        Items.GetList(5, new Dictionary<string, OrderType> { ["itemName"] = OrderType.DESC });

        _db.Default.Received().GetList<Item, Item>(5, "[dbo].[item_name] DESC", Arg.Any<object>(), null);
    }
}
