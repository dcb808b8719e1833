// Stand-in for the host platform's data model: TimeFreqParameterArray (Keysight.SA.Data), an array of TimeFreqParameter elements.
namespace Keysight.SA.Data
{
    public class TimeFreqParameterArray : ParameterArray<ITimeFreqParameter, double>, ITimeFreqParameterArray
    {
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in _items) yield return (IDoubleParameter)e; }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (ITimeFreqParameter)value; } }
        protected override IParameter CreateElement() { return new TimeFreqParameter(); }

    }
}
