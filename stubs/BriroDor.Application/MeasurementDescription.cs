// Stand-in for the host platform's services: MeasurementDescription (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementDescription
    {
    }
}
