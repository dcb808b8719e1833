// Stand-in for the host platform's physics and hardware layer: ComplexAllocation (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum ComplexAllocation
    {
        Modulation,
    }
}
