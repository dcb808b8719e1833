// Stand-in for the host platform's services: TdscdmaInterface (BriroDor.UtilsCommon).
namespace BriroDor.UtilsCommon
{
    public class TdscdmaInterface
    {
    }
}
