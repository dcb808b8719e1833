// Stand-in for the host platform's data model: ResultType (Common.DR).
namespace Common.DR
{
    // Column indexes into the pulse table parameter arrays, whose columns come in the project's table metric order.
    public enum ResultType
    {
        BarkerCarrierPhase = 50,
        BarkerChipCount = 47,
        BarkerChipWidth = 49,
        BarkerDetectedBits = 48,
        ModulationType = 45,
        PulseCount = 0,
    }
}
