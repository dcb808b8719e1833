// Stand-in for the host platform's data model: MmrPowerDisplayUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MmrPowerDisplayUnit
    {
        dBm,
        Dbm,
        Watts,
        Volts,
        Dbuv,
    }
}
