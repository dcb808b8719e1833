// Stand-in for the host platform's data model: AmplitudeParameterArray (Keysight.SA.Data), an array of AmplitudeParameter elements.
namespace Keysight.SA.Data
{
    public class AmplitudeParameterArray : ParameterArray<IAmplitudeParameter, double>, IAmplitudeParameterArray, INumericParameterArray<double>
    {
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in _items) yield return (IDoubleParameter)e; }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (IAmplitudeParameter)value; } }
        protected override IParameter CreateElement() { return new AmplitudeParameter(); }
    }
}
