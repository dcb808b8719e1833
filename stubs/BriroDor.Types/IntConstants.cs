// Stand-in for the host platform's data model: IntConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class IntConstants
    {
    }
}
