// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.SwitchProfile
{
    public class ZzPlaceholder { }
}
