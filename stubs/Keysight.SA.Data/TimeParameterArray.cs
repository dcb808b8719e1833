// Stand-in for the host platform's data model: TimeParameterArray (Keysight.SA.Data), an array of TimeParameter elements.
namespace Keysight.SA.Data
{
    public class TimeParameterArray : ParameterArray<ITimeParameter, double>, ITimeParameterArray, INumericParameterArray<double>
    {
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in _items) yield return (IDoubleParameter)e; }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (ITimeParameter)value; } }
        protected override IParameter CreateElement() { return new TimeParameter(); }
    }
}
