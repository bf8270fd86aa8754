// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Data
{
    public class ZzPlaceholder { }
}
