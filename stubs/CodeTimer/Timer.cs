// Stand-in for the host platform's services: Timer (CodeTimer).
namespace CodeTimer
{
    public class Timer
    {
    }
}
