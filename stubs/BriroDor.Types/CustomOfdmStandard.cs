// Stand-in for the host platform's data model: CustomOfdmStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CustomOfdmStandard
    {
    }
}
