// Stand-in for the host platform's graphs and drawing engine: StartStopInProgress (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class StartStopInProgress
    {
        public static void Reset() { }
        public static void Set() { }
        public static void WaitOne() { }
    }
}
