// Stand-in for the configurator host: TODO.
namespace Contract.LightingEffects
{
    public class ZzPlaceholder { }
}
