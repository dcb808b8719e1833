// Stand-in for the host platform's data model: ExportNameAttribute (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExportNameAttribute : System.Attribute
    {
        public string Value { get; set; }
        public string[] AliasValues { get; set; }
    }
}
