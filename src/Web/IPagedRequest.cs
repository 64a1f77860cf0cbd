/*
 * Paging and sorting inputs that match QueryableExtensions.Paginate and Sort.
 */
using TestMaker.Framework.Constants;

namespace TestMaker.Framework.Web;

public interface IPagedRequest
{
    int Skip { get; set; }
    int Take { get; set; }
    string Sort { get; set; }
    string Order { get; set; }
}
