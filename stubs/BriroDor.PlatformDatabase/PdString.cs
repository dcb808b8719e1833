// Stand-in for the host platform's services: PdString (BriroDor.PlatformDatabase).
// The data dictionary keys of the input port and the span settings, as the project's factories name them.
namespace BriroDor.PlatformDatabase
{
    public class PdString
    {
        public static string InputPort => "Input Port";
        public static string Span => nameof(Span);
    }
}
