// Stand-in for the host platform's services: TdscdmaInterface (BriroDor.FrameworkCommon).
namespace BriroDor.FrameworkCommon
{
    public class TdscdmaInterface
    {
    }
}
