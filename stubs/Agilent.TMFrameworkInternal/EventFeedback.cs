// Stand-in for the host platform's services: EventFeedback (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class EventFeedback
    {
        public enum TPErrorHandeling
        {
        }
    }
}
