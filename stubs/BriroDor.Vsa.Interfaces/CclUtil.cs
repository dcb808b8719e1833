// Stand-in for the host platform's VSA engine: CclUtil (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class CclUtil
    {
    }
}
