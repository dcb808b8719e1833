// Stand-in for the host platform's data model: ShellParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ShellParameter
    {
        public ShellParameter(object p0, object p1) { }
        public object CreateScpiNode(string p0, bool p1, bool p2, object p3, bool p4) { return default(object); }
        public string Key { get; set; }
    }
}
