// Stand-in for the host platform's services: MsgSeverity (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class MsgSeverity
    {
    }
}
