// Stand-in for the host platform's measurement engines and signal processing: ParameterNameString (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ParameterNameString
    {
        public const string ViewSelect = "View Select";
    }
}
