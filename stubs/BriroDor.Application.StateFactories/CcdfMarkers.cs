// Stand-in for the host platform's services: CcdfMarkers (BriroDor.Application.StateFactories).
namespace BriroDor.Application.StateFactories
{
    public class CcdfMarkers
    {
        public static int PowerDbm { get; set; }
        public static int PowerDbmTrace { get; set; }
        public static int PowerPercent { get; set; }
        public static int PowerPercentTrace { get; set; }
    }
}
