/*
 * Response envelope with a success flag, message and error array, plus a generic subclass adding
 * Data. Success and Fail build the plain form, and GlobalExceptionFilter sends Fail results.
 */
namespace TestMaker.Framework.Web;

public class BaseResponse
{
    public bool Succeeded { get; set; }
    public string? Message { get; set; }
    public string[] Errors { get; set; }

    /// <summary>
    /// A newly constructed response counts as succeeded with no errors until its properties are
    /// changed.
    /// </summary>
    public BaseResponse()
    {
        Errors = Array.Empty<string>();
        Succeeded = true;
    }

    public static BaseResponse Success(string message = ResponseConstants.Succeeded)
    {
        return new BaseResponse
        {
            Succeeded = true, Message = message,
            Errors = Array.Empty<string>()
        };
    }

    /// <summary>
    /// Copies the errors into an array, and a null error list becomes an empty array, so Errors is
    /// never null here.
    /// </summary>
    public static BaseResponse Fail(string message = ResponseConstants.Failed,
        IEnumerable<string>? errors = null)
    {
        return new BaseResponse
        {
            Succeeded = false, Message = message,
            Errors = errors?.ToArray() ?? Array.Empty<string>()
        };
    }
}

public class BaseResponse<T> : BaseResponse
{
    public T? Data { get; set; }

    public BaseResponse()
    {
        Data = default;
    }
}
