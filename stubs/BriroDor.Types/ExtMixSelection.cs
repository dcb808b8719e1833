// Stand-in for the host platform's data model: ExtMixSelection (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ExtMixSelection
    {
    }
}
