/*
 * Default messages used by BaseResponse.Success and BaseResponse.Fail.
 */
namespace TestMaker.Framework.Web;

public class ResponseConstants
{
    public const string Succeeded = "Succeeded";
    public const string Failed = "Failed";
}
