// Stand-in for the host platform's data model: RadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RadioStandard
    {
    }
}
