/*
 * Fills a new TModel with values bound from configuration, either from the root or from a named
 * section. The IServiceCollection overload first builds a temporary service provider to get
 * IConfiguration, disposes it afterwards, and hands off to the IConfiguration overload.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace TestMaker.Framework.Configuration;

public static class ConfigurationExtensions
{
    public static TModel GetOptions<TModel>(this IServiceCollection services, string? section = null)
        where TModel : class, new()
    {
        using var serviceProvider = services.BuildServiceProvider();
        var configuration = serviceProvider.GetService<IConfiguration>();
        return configuration.GetOptions<TModel>(section);
    }

    public static TModel GetOptions<TModel>(this IConfiguration configuration, string? section = null)
        where TModel : new()
    {
        var options = new TModel();
        // A null or empty section binds against the whole configuration root instead of a child
        // section.
        if (string.IsNullOrEmpty(section))
            configuration.Bind(options);
        else
            configuration.GetSection(section).Bind(options);

        return options;
    }
}
