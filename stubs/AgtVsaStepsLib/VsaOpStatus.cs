// Stand-in for the host platform's VSA engine: VsaOpStatus (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public enum VsaOpStatus
    {
    }
}
