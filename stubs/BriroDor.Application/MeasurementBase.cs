// Stand-in for the host platform's services: MeasurementBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementBase
    {
        public class IsWpfPresentation
        {
        }
    }
}
