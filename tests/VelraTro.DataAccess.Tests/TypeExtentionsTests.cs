/*
 * Checks that CacheKey joins each property as its declaring type's full name, a dot and its name,
 * with commas, in array order.
 */
namespace VelraTro.DataAccess.Tests;

public class TypeExtentionsTests
{
    [Fact]
    public void CacheKey_JoinsDeclaringTypeAndNameWithCommas()
    {
        var type = typeof(Item);

        Assert.Equal($"{type.FullName}.Rank,{type.FullName}.Id", new[] { type.GetProperty("Rank"), type.GetProperty("Id") }.CacheKey());
    }
}
