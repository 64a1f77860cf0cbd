/*
 * Registers ValidationBehavior as an open generic MediatR pipeline behavior and the
 * FluentValidation validators found in the given assemblies, both with the same lifetime,
 * transient by default.
 */
using System.Reflection;
using FluentValidation;
using FluentValidation.Validators;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using TestMaker.Framework.Validation;

namespace TestMaker.Framework;

public static class ServiceCollectionExtensions
{
    public static void AddFluentValidation(this IServiceCollection services,
        IEnumerable<Assembly> assemblies,
        ServiceLifetime lifetime = ServiceLifetime.Transient)
    {
        services.Add(new ServiceDescriptor(typeof(IPipelineBehavior<,>), typeof(ValidationBehavior<,>), lifetime));
        services.AddValidatorsFromAssemblies(assemblies, lifetime);
    }
}
