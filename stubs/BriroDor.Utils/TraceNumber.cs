// Stand-in for the host platform's services: TraceNumber (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class TraceNumber
    {
    }
}
