// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Views
{
    public class ZzPlaceholder { }
}
