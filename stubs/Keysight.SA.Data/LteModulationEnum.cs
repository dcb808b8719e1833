// Stand-in for the host platform's data model: LteModulationEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LteModulationEnum
    {
        Geran_PI_OVER_2_BPSK = 1003,
        Geran_PI_OVER_4_QPSK = 1004,
    }
}
