namespace TestMaker.Framework.Constants;

/// <summary>
/// The short messages that ExceptionHelper puts in failed responses.
/// </summary>
public static class ExceptionConstants
{
    public const string NotFound = "Not Found";
    public const string NotValidated = "Not Validated";
    public const string UnhandledException = "Unhandled Exception";
    public const string AlreadyExists = "Already Exists";
    public const string InvalidRefreshToken = "Invalid Refresh Token";
}
