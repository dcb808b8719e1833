// Stand-in for the host platform's VSA engine: LteEnumConstants (Agilent.Vsa.Util), the engine's own
// LTE code tables; the stand-in engine numbers its subcarrier types itself.
namespace Agilent.Vsa.Util
{
    public class LteEnumConstants
    {
        public enum LteSubCarriersTypeMatlab
        {
            Null,
        }
    }
}
