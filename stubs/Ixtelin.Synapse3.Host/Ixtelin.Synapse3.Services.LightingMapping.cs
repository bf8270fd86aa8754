// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Services.LightingMapping
{
    public class ZzPlaceholder { }
}
