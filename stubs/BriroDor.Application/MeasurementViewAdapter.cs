// Stand-in for the host platform's services: MeasurementViewAdapter (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementViewAdapter
    {
        public class DisplayTitleScpi
        {
        }
    }
}
