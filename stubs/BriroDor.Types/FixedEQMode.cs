// Stand-in for the host platform's data model: FixedEQMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FixedEQMode
    {
    }
}
