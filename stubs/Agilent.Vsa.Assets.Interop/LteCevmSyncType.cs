// Stand-in for the host platform's VSA engine: LteCevmSyncType (Agilent.Vsa.Assets.Interop). The
// engine's sync type codes: the MSR carrier setup reads code 5 as PRACH, and the others follow the
// measurement's own sync type numbers.
namespace Agilent.Vsa.Assets.Interop
{
    public enum LteCevmSyncType
    {
        Pss = 1,
        Rs = 2,
        Pucch = 3,
        Srs = 4,
        Prach = 5,
    }
}
