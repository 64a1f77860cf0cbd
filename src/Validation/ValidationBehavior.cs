/*
 * MediatR pipeline step that runs each registered validator for the request synchronously and
 * gathers their failures, throwing a ValidationException if any exist and otherwise calling the
 * next handler.
 */
using FluentValidation;
using FluentValidation.Results;
using MediatR;

namespace TestMaker.Framework.Validation;

public class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
    where TRequest : notnull
{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators)
    {
        _validators = validators;
    }

    public Task<TResponse> Handle(TRequest request,
        RequestHandlerDelegate<TResponse> next,
        CancellationToken cancellationToken)
    {
        // Every validator runs even after one fails, so the exception lists all failures at once;
        // with no validators the request passes through.
        var failures = _validators
            .Select(v => v.Validate(request))
            .SelectMany(result => result.Errors)
            .Where(f => f != null)
            .ToList();

        if (failures.Any()) throw new ValidationException(failures);

        return next();
    }
}
