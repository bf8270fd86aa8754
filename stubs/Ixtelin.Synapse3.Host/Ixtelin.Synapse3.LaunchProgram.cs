// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.LaunchProgram
{
    public class ZzPlaceholder { }
}
