// Stand-in for the host platform's services: RealTimeSARequest (BriroDor.ScpiUI).
namespace BriroDor.ScpiUI
{
    public class RealTimeSARequest
    {
    }
}
