// Stand-in for the host platform's data model: ResultType (Common.DR).
namespace Common.DR
{
    public enum ResultType
    {
        BarkerCarrierPhase,
        BarkerChipCount,
        BarkerChipWidth,
        BarkerDetectedBits,
        ModulationType,
        PulseCount,
    }
}
