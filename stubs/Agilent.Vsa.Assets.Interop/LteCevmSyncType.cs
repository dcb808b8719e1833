// Stand-in for the host platform's VSA engine: LteCevmSyncType (Agilent.Vsa.Assets.Interop).
namespace Agilent.Vsa.Assets.Interop
{
    public enum LteCevmSyncType
    {
        Prach,
        Srs,
        Pucch,
        Rs,
        Pss,
    }
}
