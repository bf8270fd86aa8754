// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Windows8CharmsModel
{
    public class ZzPlaceholder { }
}
