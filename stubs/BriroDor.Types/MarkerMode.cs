// Stand-in for the host platform's data model: MarkerMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MarkerMode
    {
    }
}
