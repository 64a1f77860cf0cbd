/*
 * Exception that ExceptionHelper turns into a 409 Conflict response headed Already Exists, with
 * the exception message as its only error.
 */
using System;

namespace TestMaker.Framework.Exceptions;

public class ResourceAlreadyExistsException : Exception
{
    public ResourceAlreadyExistsException()
    {
    }

    public ResourceAlreadyExistsException(string message)
        : base(message)
    {
    }

    public ResourceAlreadyExistsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
