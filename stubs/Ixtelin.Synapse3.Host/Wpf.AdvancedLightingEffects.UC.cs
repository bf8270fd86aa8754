// Stand-in for the configurator host: TODO.
namespace Wpf.AdvancedLightingEffects.UC
{
    public class ZzPlaceholder { }
}
