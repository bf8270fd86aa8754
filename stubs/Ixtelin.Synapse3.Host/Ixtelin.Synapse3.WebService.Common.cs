// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.WebService.Common
{
    public class ZzPlaceholder { }
}
