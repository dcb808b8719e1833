// Stand-in for the host platform's measurement engines and signal processing: EventHandlerFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EventHandlerFactory
    {
        // The handler itself: the host's engines raise their events on the measurement's own thread here.
        // A method handed as an object comes as a delegate of its own natural type: it is made an event handler.
        public static System.EventHandler Create(object handlerMethod, bool p1)
        {
            if (handlerMethod is System.EventHandler handler || !(handlerMethod is System.Delegate method)) return handlerMethod as System.EventHandler;
            return (System.EventHandler)System.Delegate.CreateDelegate(typeof(System.EventHandler), method.Target, method.Method);
        }
    }
}
