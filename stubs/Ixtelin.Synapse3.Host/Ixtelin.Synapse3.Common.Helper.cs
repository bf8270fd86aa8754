// Stand-in for the configurator host: its helper utilities handed to view models.
namespace Ixtelin.Synapse3.Common.Helper
{
    public class Utility
    {
    }
}
