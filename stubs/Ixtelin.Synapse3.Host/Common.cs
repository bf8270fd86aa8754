// Stand-in for the configurator host: TODO.
namespace Common
{
    public class ZzPlaceholder { }
}
