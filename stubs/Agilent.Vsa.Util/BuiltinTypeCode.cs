// Stand-in for the host platform's VSA engine: BuiltinTypeCode (Agilent.Vsa.Util).
namespace Agilent.Vsa.Util
{
    public class BuiltinTypeCode
    {
    }
}
