// Stand-in for the host platform's physics and hardware layer: ComplexAllocation (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ComplexAllocation
    {
        public static object Modulation { get; set; }
    }
}
