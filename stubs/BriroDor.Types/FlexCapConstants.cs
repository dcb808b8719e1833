// Stand-in for the host platform's data model: FlexCapConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class FlexCapConstants
    {
    }
}
