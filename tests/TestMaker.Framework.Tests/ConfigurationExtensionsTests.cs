/*
 * Checks that GetOptions binds a named configuration section when called on a service collection
 * holding an IConfiguration. Called on the configuration itself without a section, it binds the
 * root keys instead.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TestMaker.Framework.Configuration;
using Xunit;

namespace TestMaker.Framework.Tests;

public class ConfigurationExtensionsTests
{
    /// <summary>
    /// A local type, distinct from the example's PagingOptions, with an extra Name field so the
    /// section and the root can be told apart.
    /// </summary>
    public class PagingOptions
    {
        public string? Name { get; set; }
        public int MaxTake { get; set; }
    }

    [Fact]
    public void GetOptions_BindsNamedSection_OrWholeRootWithNoSection()
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["Paging:Name"] = "section", ["Paging:MaxTake"] = "50", ["Name"] = "root"
            })
            .Build();
        var services = new ServiceCollection();
        services.AddSingleton<IConfiguration>(configuration);

        var section = services.GetOptions<PagingOptions>("Paging");
        var root = configuration.GetOptions<PagingOptions>();

        Assert.Equal(("section", 50), (section.Name, section.MaxTake));
        // Only the top-level Name key matches at the root, since Paging:MaxTake sits under the
        // section, so MaxTake stays 0.
        Assert.Equal(("root", 0), (root.Name, root.MaxTake));
    }
}
