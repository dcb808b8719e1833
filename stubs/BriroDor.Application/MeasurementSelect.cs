// Stand-in for the host platform's services: MeasurementSelect (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementSelect
    {
        public static object CGSM { get; set; }
    }
}
