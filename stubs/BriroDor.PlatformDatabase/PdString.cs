// Stand-in for the host platform's services: PdString (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class PdString
    {
        public static object InputPort { get; set; }
        public static string Span { get; set; }
    }
}
