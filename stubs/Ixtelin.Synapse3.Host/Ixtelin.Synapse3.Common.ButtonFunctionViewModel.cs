// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Common.ButtonFunctionViewModel
{
    public class ZzPlaceholder { }
}
