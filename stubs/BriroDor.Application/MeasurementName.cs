// Stand-in for the host platform's services: MeasurementName (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementName
    {
    }
}
