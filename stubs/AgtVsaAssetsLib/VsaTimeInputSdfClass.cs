// Stand-in for the host platform's VSA engine: VsaTimeInputSdfClass (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public class VsaTimeInputSdfClass
    {
    }
}
