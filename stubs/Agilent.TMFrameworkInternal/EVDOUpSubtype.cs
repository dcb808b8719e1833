// Stand-in for the host platform's services: EVDOUpSubtype (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class EVDOUpSubtype
    {
        public static int UplinkChannel4m { get; set; }
        public static int UplinkChannel8m { get; set; }
        public static int UplinkChannelNormal { get; set; }
    }
}
