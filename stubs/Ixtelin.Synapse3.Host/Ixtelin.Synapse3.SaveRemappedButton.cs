// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.SaveRemappedButton
{
    public class ZzPlaceholder { }
}
