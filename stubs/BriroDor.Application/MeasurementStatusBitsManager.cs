// Stand-in for the host platform's services: MeasurementStatusBitsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementStatusBitsManager
    {
    }
}
