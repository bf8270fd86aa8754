// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.DynamicTabHelper
{
    public class ZzPlaceholder { }
}
