// Stand-in for the configurator host: TODO.
namespace Microsoft.Synapse.Common.Resources
{
    public class ZzPlaceholder { }
}
