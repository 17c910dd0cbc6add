// Stand-in for Prism.Forms: the event aggregator that pages take in their constructors (no event is published here).
namespace Prism.Events
{
    public interface IEventAggregator
    {
    }

    public class EventAggregator : IEventAggregator
    {
    }
}
