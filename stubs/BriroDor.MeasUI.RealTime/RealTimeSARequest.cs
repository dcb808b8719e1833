// Stand-in for the host platform's services: RealTimeSARequest (BriroDor.MeasUI.RealTime).
namespace BriroDor.MeasUI.RealTime
{
    public class RealTimeSARequest
    {
    }
}
