// Stand-in for the host platform's data model: ErrCode (BriroDor.Types).
namespace BriroDor.Types
{
    public class ErrCode
    {
    }
}
