// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.RecordModel
{
    public class ZzPlaceholder { }
}
