// Stand-in for the host platform's VSA engine: PowerResolutionBandwidthMode (BriroDor.Vsa.UI).
namespace BriroDor.Vsa.UI
{
    public enum PowerResolutionBandwidthMode
    {
        ResBwHw,
        Explicit,
    }
}
