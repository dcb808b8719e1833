// Stand-in for the host platform's data model: ExtLOMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ExtLOMode
    {
    }
}
