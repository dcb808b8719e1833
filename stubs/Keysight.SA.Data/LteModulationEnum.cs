// Stand-in for the host platform's data model: LteModulationEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LteModulationEnum
    {
        Geran_PI_OVER_2_BPSK,
        Geran_PI_OVER_4_QPSK,
    }
}
