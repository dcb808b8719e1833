// Stand-in for the host platform's data model: CHPConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class CHPConstants
    {
    }
}
