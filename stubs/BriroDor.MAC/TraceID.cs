// Stand-in for the host platform's measurement engines and signal processing: TraceID (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TraceID
    {
    }
}
