// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MultimediaInterface
{
    public class ZzPlaceholder { }
}
