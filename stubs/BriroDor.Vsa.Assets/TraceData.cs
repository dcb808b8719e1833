// Stand-in for the host platform's VSA engine: TraceData (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public class TraceData
    {
    }
}
