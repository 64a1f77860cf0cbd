/*
 * MVC exception filter that logs the exception, asks ExceptionHelper for a status code, message
 * and error list, and replaces the action result with a failed BaseResponse sent with that status.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using TestMaker.Framework.Helpers;
using TestMaker.Framework.Web;

namespace TestMaker.Framework.Filters;

public class GlobalExceptionFilter : IExceptionFilter
{
    private readonly ILogger _logger;

    public GlobalExceptionFilter(ILogger<GlobalExceptionFilter> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void OnException(ExceptionContext context)
    {
        // The exception's HResult serves as the log event id.
        _logger.LogError(context.Exception.HResult, context.Exception, context.Exception.Message);

        var (statusCode, message, errors) = ExceptionHelper.Handle(context.Exception);
        var payload = BaseResponse.Fail(message, errors);

        context.Result = new ObjectResult(payload)
        {
            StatusCode = (int)statusCode
        };

        // Marking the exception handled stops it from propagating, so the ObjectResult above
        // becomes the response.
        context.ExceptionHandled = true;
    }
}
