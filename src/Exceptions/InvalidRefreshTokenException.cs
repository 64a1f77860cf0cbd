/*
 * Exception that ExceptionHelper turns into a 422 response headed Invalid Refresh Token; its
 * constructors only pass arguments to Exception.
 */
using System;

namespace TestMaker.Framework.Exceptions;

public class InvalidRefreshTokenException : Exception
{
    public InvalidRefreshTokenException()
    {
    }

    public InvalidRefreshTokenException(string message)
        : base(message)
    {
    }

    public InvalidRefreshTokenException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
