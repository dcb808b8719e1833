// Stand-in for the host platform's data model: WLANRadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLANRadioStandard
    {
    }
}
