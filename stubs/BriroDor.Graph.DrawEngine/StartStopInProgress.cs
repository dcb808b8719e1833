// Stand-in for the host platform's graphs and drawing engine: StartStopInProgress (BriroDor.Graph.DrawEngine),
// the signal that a start or stop of the drawing is under way: set when none is.
namespace BriroDor.Graph.DrawEngine
{
    public class StartStopInProgress
    {
        private static readonly System.Threading.ManualResetEvent _done = new System.Threading.ManualResetEvent(true);
        public static void Reset() { _done.Reset(); }
        public static void Set() { _done.Set(); }
        public static void WaitOne() { _done.WaitOne(); }
    }
}
