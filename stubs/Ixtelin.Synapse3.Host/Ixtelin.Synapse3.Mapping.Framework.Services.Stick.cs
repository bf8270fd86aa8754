// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Mapping.Framework.Services.Stick
{
    public class ZzPlaceholder { }
}
