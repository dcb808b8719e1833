// Stand-in for the host platform's VSA engine: TraceNameStrings (Agilent.Vsa.Util).
namespace Agilent.Vsa.Util
{
    public class TraceNameStrings
    {
    }
}
