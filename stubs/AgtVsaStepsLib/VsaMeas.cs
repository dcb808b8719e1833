// Stand-in for the host platform's VSA engine: VsaMeas (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public class VsaMeas
    {
    }
}
