/*
 * Validation exception carrying an optional list of failure messages, which ExceptionHelper
 * returns as the errors of a 422 Not Validated response.
 */
using System;
using System.Collections.Generic;

namespace TestMaker.Framework.Exceptions;

public class RequestNotValidatedException : Exception
{
    /// <summary>
    /// Stays null when a constructor without failures is used; ExceptionHelper then falls back to
    /// the exception's Message as the single error.
    /// </summary>
    public List<string> Failures { get; set; }

    public RequestNotValidatedException()
    {
    }

    public RequestNotValidatedException(List<string> failures)
    {
        Failures = failures;
    }

    public RequestNotValidatedException(string message)
        : base(message)
    {
    }

    public RequestNotValidatedException(string message, List<string> failures)
        : base(message)
    {
        Failures = failures;
    }

    public RequestNotValidatedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public RequestNotValidatedException(string message, List<string> failures, Exception innerException)
        : base(message, innerException)
    {
        Failures = failures;
    }
}
