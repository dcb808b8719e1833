// Stand-in for the host platform's services: RtsaTrace (BriroDor.MeasUI.RealTime).
namespace BriroDor.MeasUI.RealTime
{
    public class RtsaTrace
    {
    }
}
