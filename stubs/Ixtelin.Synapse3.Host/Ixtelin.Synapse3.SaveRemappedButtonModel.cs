// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.SaveRemappedButtonModel
{
    public class ZzPlaceholder { }
}
