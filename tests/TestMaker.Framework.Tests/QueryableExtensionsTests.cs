/*
 * Checks the IQueryable extensions used by the list endpoint. Paginate returns one page and
 * reports the count before paging. Sort orders by a dotted property path whose letter case is
 * ignored, sorting descending for "desc" in any case and ascending otherwise. An empty sort
 * returns the query unchanged.
 */
using TestMaker.Framework.Constants;
using TestMaker.Framework.Extensions;
using TestMaker.Framework.Web;
using Xunit;

namespace TestMaker.Framework.Tests;

public class QueryableExtensionsTests
{
    public record Author(string Name);

    public record Book(string Title, Author Author);

    private static readonly IQueryable<Book> Books = new[]
    {
        new Book("Dune", new Author("Herbert")),
        new Book("Emma", new Author("Austen")),
        new Book("Ubik", new Author("Dick"))
    }.AsQueryable();

    [Fact]
    public void Paginate_ReturnsPage_AndTotalCountBeforePaging()
    {
        var response = new BasePagedResponse<int>();
        // A new paged response starts with an empty Data list, not null.
        Assert.Empty(response.Data!);

        // Skip 3 and Take 4 over 1 to 10 give 4, 5, 6 and 7, while count stays 10, the total
        // before skipping.
        response.Data = Enumerable.Range(1, 10).AsQueryable().Paginate(3, 4, out var count).ToList();
        response.Count = count;

        Assert.Equal(new[] { 4, 5, 6, 7 }, response.Data);
        Assert.Equal(10, response.Count);
    }

    [Fact]
    public void Sort_OrdersByDottedCaseInsensitivePath_DescInAnyCase_EmptySortLeavesQuery()
    {
        // author.NAME resolves to Author.Name. Descending order gives Herbert, Dick, Austen, that
        // is Dune, Ubik, Emma.
        Assert.Equal(new[] { "Dune", "Ubik", "Emma" },
            Books.Sort("author.NAME", "DESC").Select(b => b.Title));
        // Any order other than descending sorts ascending: Austen, Dick, Herbert.
        Assert.Equal(new[] { "Emma", "Ubik", "Dune" },
            Books.Sort("Author.name", "anything").Select(b => b.Title));
        // Same checks reference identity, so an empty sort returns the very query passed in.
        Assert.Same(Books, Books.Sort("", OrderConstants.Descending));
    }
}
