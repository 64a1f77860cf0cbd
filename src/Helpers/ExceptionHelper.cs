/*
 * Maps an exception to the HTTP status code, short message and error list of a failed response,
 * testing types in a fixed order and falling back to 500 Unhandled Exception with the exception
 * message for anything unrecognized.
 */
using System.Linq;
using System.Net;
using FluentValidation;
using TestMaker.Framework.Constants;
using TestMaker.Framework.Exceptions;

namespace TestMaker.Framework.Helpers;

public static class ExceptionHelper
{
    public static (HttpStatusCode, string, IEnumerable<string>) Handle(Exception exception)
    {
        if (exception is RequestNotValidatedException ex)
        {
            // Uses the collected failures when there are any; a null or empty list gives one error
            // made of the exception message.
            var errors = ex.Failures != null && ex.Failures.Any()
                ? ex.Failures.ToArray()
                : new[] { ex.Message };
            return (HttpStatusCode.UnprocessableEntity, ExceptionConstants.NotValidated, errors);
        }

        if (exception is ValidationException validationException)
        {
            // FluentValidation failures, such as those thrown by ValidationBehavior, become their
            // ErrorMessage strings; for example, two failed rules give two entries.
            var errors = validationException.Errors != null && validationException.Errors.Any()
                ? validationException.Errors.Select(x => x.ErrorMessage).ToArray()
                : new[] { validationException.Message };
            return (HttpStatusCode.UnprocessableEntity, ExceptionConstants.NotValidated, errors);
        }

        if (exception is ResourceNotFoundException)
            return (HttpStatusCode.NotFound, ExceptionConstants.NotFound, new[] { exception.Message });

        if (exception is ResourceAlreadyExistsException) return (HttpStatusCode.Conflict, ExceptionConstants.AlreadyExists, new[] { exception.Message });

        // Invalid refresh tokens share the 422 status with validation errors and differ only by
        // message.
        if (exception is InvalidRefreshTokenException)
            return (HttpStatusCode.UnprocessableEntity, ExceptionConstants.InvalidRefreshToken, new[] { exception.Message });

        return (HttpStatusCode.InternalServerError, ExceptionConstants.UnhandledException, new[] { exception.Message });
    }
}
