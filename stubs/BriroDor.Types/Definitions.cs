// Stand-in for the host platform's data model: Definitions (BriroDor.Types).
namespace BriroDor.Types
{
    public static class Definitions
    {
        public const string DirtyMarker = "DirtyMarker";
    }
}
