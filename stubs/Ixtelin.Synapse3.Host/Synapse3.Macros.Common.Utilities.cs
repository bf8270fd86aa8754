// Stand-in for the configurator host: TODO.
namespace Synapse3.Macros.Common.Utilities
{
    public class ZzPlaceholder { }
}
