/*
 * List response that adds a Count, starting at zero, beside Data.
 */
namespace TestMaker.Framework.Web;

public class BasePagedResponse<T> : BaseListResponse<T>
{
    public int Count { get; set; }

    public BasePagedResponse()
    {
        Count = 0;
    }
}
