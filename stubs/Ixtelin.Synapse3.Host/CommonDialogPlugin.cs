// Stand-in for the configurator host: TODO.
namespace CommonDialogPlugin
{
    public class ZzPlaceholder { }
}
