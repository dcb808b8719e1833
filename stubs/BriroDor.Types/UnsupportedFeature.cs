// Stand-in for the host platform's data model: UnsupportedFeature (BriroDor.Types), the switch for features
// that the platform keeps off unless they are turned on; none is turned on here.
namespace BriroDor.Types
{
    public static class UnsupportedFeature
    {
        static readonly System.Collections.Generic.HashSet<string> enabled = new System.Collections.Generic.HashSet<string>();
        public static bool Enabled(string feature) => feature != null && enabled.Contains(feature);
    }
}
