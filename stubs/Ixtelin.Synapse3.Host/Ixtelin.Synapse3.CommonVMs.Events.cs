// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonVMs.Events
{
    public class ZzPlaceholder { }
}
