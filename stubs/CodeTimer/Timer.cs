// Stand-in for the host platform's services: Timer (CodeTimer).
namespace CodeTimer
{
    public class Timer
    {
        public void Mark(string entry) { }
    }
}
