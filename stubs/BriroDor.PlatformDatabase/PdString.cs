// Stand-in for the host platform's services: PdString (BriroDor.PlatformDatabase).
// Each key is the key of the setting in the data dictionaries.
namespace BriroDor.PlatformDatabase
{
    public class PdString
    {
        public static string InputPort => "Input Port";
        public static string Span => nameof(Span);
    }
}
