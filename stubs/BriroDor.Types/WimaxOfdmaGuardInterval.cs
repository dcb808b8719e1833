// Stand-in for the host platform's data model: WimaxOfdmaGuardInterval (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WimaxOfdmaGuardInterval
    {
        Percent12_5,
        Percent3_125,
        Percent6_25,
        Percent25,
    }
}
