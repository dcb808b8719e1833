// Stand-in for the host platform's services: FundamentalUtilities (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class FundamentalUtilities
    {
    }
}
