// Stand-in for the host platform's VSA engine: TraceItem (Agilent.Vsa.Trace.Interop.TraceItems).
namespace Agilent.Vsa.Trace.Interop.TraceItems
{
    public class TraceItem
    {
    }
}
