// Stand-in for Prism.Core's event aggregator: only the two types part 005 registers in its container.
namespace Prism.Events
{
    public interface IEventAggregator
    {
    }

    public class EventAggregator : IEventAggregator
    {
    }
}
