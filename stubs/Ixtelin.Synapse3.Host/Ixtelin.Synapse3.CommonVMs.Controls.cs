// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonVMs.Controls
{
    public class ZzPlaceholder { }
}
