// Stand-in for the host platform's measurement engines and signal processing: PowRefCarrierType (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum PowRefCarrierType
    {
        Carrier,
        AbsoluteFrequency,
        Automatic,
        Highest,
    }
}
