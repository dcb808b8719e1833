// Stand-in for the host platform's services: SCPI (Agilent.CommonUtilities).
namespace Agilent.CommonUtilities
{
    public class SCPI
    {
        public static object Recall { get; set; }
        public static object Status { get; set; }
    }
}
