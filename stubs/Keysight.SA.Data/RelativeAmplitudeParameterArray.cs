// Stand-in for the host platform's data model: RelativeAmplitudeParameterArray (Keysight.SA.Data), an array of RelativeAmplitudeParameter elements.
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeParameterArray : ParameterArray<IRelativeAmplitudeParameter, double>, IRelativeAmplitudeParameterArray, INumericParameterArray<double>
    {
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in _items) yield return (IDoubleParameter)e; }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (IRelativeAmplitudeParameter)value; } }
        protected override IParameter CreateElement() { return new RelativeAmplitudeParameter(); }
    }
}
