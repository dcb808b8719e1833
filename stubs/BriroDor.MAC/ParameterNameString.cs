// Stand-in for the host platform's measurement engines and signal processing: ParameterNameString (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ParameterNameString
    {
        // The key under which the display state factory keeps the view selection.
        public const string ViewSelect = "ViewSelect";
    }
}
