// Stand-in for the host platform's data model: MacConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MacConstants
    {
    }
}
