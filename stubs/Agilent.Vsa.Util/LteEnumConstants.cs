// Stand-in for the host platform's VSA engine: LteEnumConstants (Agilent.Vsa.Util).
namespace Agilent.Vsa.Util
{
    public class LteEnumConstants
    {
        public static object LteSubCarriersTypeMatlab { get; set; }
    }
}
