// Stand-in for the host platform's services: MeasurementHardware (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementHardware
    {
    }
}
