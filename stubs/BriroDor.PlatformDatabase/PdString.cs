// Stand-in for the host platform's services: PdString (BriroDor.PlatformDatabase).
// Each key reads as its own name.
namespace BriroDor.PlatformDatabase
{
    public class PdString
    {
        public static string InputPort => nameof(InputPort);
        public static string Span => nameof(Span);
    }
}
