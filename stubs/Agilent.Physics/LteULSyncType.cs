// Stand-in for the host platform's physics and hardware layer: LteULSyncType (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LteULSyncType
    {
        PUSCH,
        PRACH,
        PUCCH,
        SRS,
    }
}
