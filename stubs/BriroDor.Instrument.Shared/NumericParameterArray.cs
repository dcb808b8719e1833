// Stand-in for the host platform's physics and hardware layer: NumericParameterArray (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class NumericParameterArray<T1, T2>
    {
    }
}
