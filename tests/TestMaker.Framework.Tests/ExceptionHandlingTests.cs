/*
 * Checks how ExceptionHelper.Handle turns an exception into a status code, a message and a list of
 * errors. It also checks how GlobalExceptionFilter uses that result to build an ObjectResult
 * carrying a failed BaseResponse. The filter also marks the exception handled and logs it at Error
 * level.
 */
using System.Net;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using TestMaker.Framework.Exceptions;
using TestMaker.Framework.Filters;
using TestMaker.Framework.Helpers;
using TestMaker.Framework.Web;
using Xunit;

namespace TestMaker.Framework.Tests;

public class ExceptionHandlingTests
{
    /// <summary>
    /// The expected errors are compared as an ordered array, so their order matters as well as
    /// their content.
    /// </summary>
    private static void AssertMapped(Exception exception, HttpStatusCode status, string message,
        params string[] errors)
    {
        var (actualStatus, actualMessage, actualErrors) = ExceptionHelper.Handle(exception);
        Assert.Equal((status, message), (actualStatus, actualMessage));
        Assert.Equal(errors, actualErrors);
    }

    [Fact]
    public void Handle_GivesValidationFailures422_WithMessageWhenFailuresAreMissing()
    {
        const HttpStatusCode status = HttpStatusCode.UnprocessableEntity;
        // A non-empty error list is passed through as the errors, and the message argument is
        // dropped.
        AssertMapped(new RequestNotValidatedException("bad", new List<string> { "a", "b" }), status,
            "Not Validated", "a", "b");
        // With no list, or an empty one as on the next line, the exception message becomes the
        // single error.
        AssertMapped(new RequestNotValidatedException("bad"), status, "Not Validated", "bad");
        AssertMapped(new RequestNotValidatedException("bad", new List<string>()), status, "Not Validated", "bad");
        // FluentValidation failures also map to 422, with one error for each failure's
        // ErrorMessage.
        AssertMapped(new ValidationException(new[] { new ValidationFailure("Title", "Title is required") }),
            status, "Not Validated", "Title is required");
    }

    [Fact]
    public void Handle_MapsResourceTokenAndOtherExceptions()
    {
        AssertMapped(new ResourceNotFoundException("gone"), HttpStatusCode.NotFound, "Not Found", "gone");
        AssertMapped(new ResourceAlreadyExistsException("twice"), HttpStatusCode.Conflict, "Already Exists", "twice");
        // Shares 422 with validation failures but has its own message, so a client must read the
        // message to tell them apart.
        AssertMapped(new InvalidRefreshTokenException("old"), HttpStatusCode.UnprocessableEntity,
            "Invalid Refresh Token", "old");
        // Any exception without a mapping falls through to 500, with its own message as the only
        // error.
        AssertMapped(new InvalidOperationException("boom"), HttpStatusCode.InternalServerError,
            "Unhandled Exception", "boom");
    }

    [Fact]
    public void OnException_LogsAndAnswersFailedResponseWithMappedStatus()
    {
        var logger = new FakeLogger<GlobalExceptionFilter>();
        var exception = new ResourceNotFoundException("Book 7 not found");
        // Minimal contexts built by hand let the filter run without a server or a real request.
        var actionContext = new ActionContext(new DefaultHttpContext(), new RouteData(), new ActionDescriptor());
        var context = new ExceptionContext(actionContext, new List<IFilterMetadata>()) { Exception = exception };

        new GlobalExceptionFilter(logger).OnException(context);

        var result = Assert.IsType<ObjectResult>(context.Result);
        var response = Assert.IsType<BaseResponse>(result.Value);
        Assert.Equal(404, result.StatusCode);
        Assert.Equal((false, "Not Found"), (response.Succeeded, response.Message));
        Assert.Equal(new[] { "Book 7 not found" }, response.Errors);
        // Setting ExceptionHandled stops MVC from rethrowing once the filter has set the result.
        Assert.True(context.ExceptionHandled);
        Assert.Equal((LogLevel.Error, exception), (logger.LatestRecord.Level, logger.LatestRecord.Exception));
        // Fail with no arguments gives an empty Errors list rather than null.
        Assert.Empty(BaseResponse.Fail().Errors);
    }
}
