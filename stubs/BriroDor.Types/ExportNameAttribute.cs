// Stand-in for the host platform's data model: ExportNameAttribute (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExportNameAttribute
    {
        public string Value { get; set; }
        public object AliasValues { get; set; }
    }
}
