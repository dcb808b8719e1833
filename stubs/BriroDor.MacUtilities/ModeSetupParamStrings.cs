// Stand-in for the host platform's measurement engines and signal processing: ModeSetupParamStrings (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class ModeSetupParamStrings
    {
    }
}
