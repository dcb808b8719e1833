// Stand-in for the host platform's physics and hardware layer: TVTriggerStandard (Agilent.Physics).
namespace Agilent.Physics
{
    public enum TVTriggerStandard
    {
        NTSCM,
        NTSCJapan,
        PALM,
        PALN,
        PALNCombination,
        Pal,
    }
}
