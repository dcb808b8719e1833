// Stand-in for the host platform's VSA engine: VsaOpStatus (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum VsaOpStatus
    {
        FuncAvgTarget,
        Done,
    }
}
