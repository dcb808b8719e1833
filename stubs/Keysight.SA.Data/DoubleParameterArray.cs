// Stand-in for the host platform's data model: DoubleParameterArray (Keysight.SA.Data), an array of DoubleParameter elements.
namespace Keysight.SA.Data
{
    public class DoubleParameterArray : BriroDor.Instrument.Shared.NumericParameterArray<double, IDoubleParameter>, IDoubleParameterArray
    {
        protected override IParameter CreateElement() { return new DoubleParameter(); }
    }
}
