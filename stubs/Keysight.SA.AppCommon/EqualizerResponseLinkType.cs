// Stand-in for the host platform's services: EqualizerResponseLinkType (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public enum EqualizerResponseLinkType
    {
    }
}
