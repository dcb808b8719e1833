// Stand-in for the host platform's data model: _averageMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum _averageMode
    {
    }
}
