// Stand-in for the configurator host: TODO.
namespace Synapse3.Macros.Common.Objects
{
    public class ZzPlaceholder { }
}
