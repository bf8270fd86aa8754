// Stand-in for the configurator host: TODO.
namespace Ixtelin.Guards
{
    public class ZzPlaceholder { }
}
