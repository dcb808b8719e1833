// Stand-in for the host platform's data model: WimaxOfdmaRadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WimaxOfdmaRadioStandard
    {
    }
}
