/*
 * Exception that ExceptionHelper turns into a 404 Not Found response, with the exception message
 * as its only error.
 */
using System;

namespace TestMaker.Framework.Exceptions;

public class ResourceNotFoundException : Exception
{
    public ResourceNotFoundException()
    {
    }

    public ResourceNotFoundException(string message)
        : base(message)
    {
    }

    public ResourceNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
