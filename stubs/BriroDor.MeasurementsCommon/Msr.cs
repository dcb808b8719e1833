// Stand-in for the host platform's services: Msr (BriroDor.MeasurementsCommon).
namespace BriroDor.MeasurementsCommon
{
    public class Msr
    {
        public static object Constants { get; set; }
    }
}
