// Stand-in for the host platform's services: RFCalibrator (BriroDor.Application).
namespace BriroDor.Application
{
    public class RFCalibrator
    {
    }
}
