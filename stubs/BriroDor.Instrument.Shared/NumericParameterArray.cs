// Stand-in for the host platform's physics and hardware layer: NumericParameterArray (BriroDor.Instrument.Shared),
// the base of the arrays of numeric parameters.
namespace BriroDor.Instrument.Shared
{
    public abstract class NumericParameterArray<T1, T2> : Keysight.SA.Data.ParameterArray<T2, T1>, Keysight.SA.Data.INumericParameterArray<T1> where T2 : class, Keysight.SA.Data.IParameter
    {
    }
}
