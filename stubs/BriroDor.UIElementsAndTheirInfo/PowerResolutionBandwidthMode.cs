// Stand-in for the host platform's command (SCPI) and UI layer: PowerResolutionBandwidthMode (BriroDor.UIElementsAndTheirInfo).
namespace BriroDor.UIElementsAndTheirInfo
{
    public enum PowerResolutionBandwidthMode
    {
    }
}
