/*
 * Response whose Data starts as an empty list rather than null.
 */
namespace TestMaker.Framework.Web;

public class BaseListResponse<T> : BaseResponse<IEnumerable<T>>
{
    public BaseListResponse()
    {
        Data = new List<T>();
    }
}
