// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Data.DAO
{
    public class ZzPlaceholder { }
}
