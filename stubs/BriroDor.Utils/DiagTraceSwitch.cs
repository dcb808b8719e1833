// Stand-in for the host platform's services: DiagTraceSwitch (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DiagTraceSwitch
    {
    }
}
