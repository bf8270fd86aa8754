// Stand-in for the configurator host: TODO.
namespace SynapseFileTools
{
    public class ZzPlaceholder { }
}
