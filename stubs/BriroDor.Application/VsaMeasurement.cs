// Stand-in for the host platform's services: VsaMeasurement (BriroDor.Application).
namespace BriroDor.Application
{
    public class VsaMeasurement
    {
        public static int MAX_NUM_TRACE_COUNT { get; set; }
    }
}
