// Stand-in for the host platform's data model: RecalledEventArgs (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class RecalledEventArgs : System.EventArgs
    {
        public static object CompareVersionType { get; set; }
        public object CompareVersion(string p0) { return default; }
    }
}
