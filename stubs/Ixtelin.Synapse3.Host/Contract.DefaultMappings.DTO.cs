// Stand-in for the configurator host: TODO.
namespace Contract.DefaultMappings.DTO
{
    public class ZzPlaceholder { }
}
