// Stand-in for the host platform's services: MeasurementApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementApplication
    {
    }
}
