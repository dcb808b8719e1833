// Stand-in for the host platform's VSA engine: StackHelpers (BriroDor.Vsa.FrameworkSupport).
namespace BriroDor.Vsa.FrameworkSupport
{
    public class StackHelpers
    {
    }
}
