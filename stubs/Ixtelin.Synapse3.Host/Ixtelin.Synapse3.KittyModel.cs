// Stand-in for the configurator host: the Kitty plug-in's model namespace, which part 011 imports.
namespace Ixtelin.Synapse3.KittyModel
{
    public class KittyModel
    {
    }
}
