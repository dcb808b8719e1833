// Stand-in for the host platform's data model: FrequencyParameterArray (Keysight.SA.Data), an array of FrequencyParameter elements.
namespace Keysight.SA.Data
{
    /// <summary>
    /// Exposes its frequency elements also as double parameters, casting each one.
    /// </summary>
    public class FrequencyParameterArray : ParameterArray<IFrequencyParameter, double>, IFrequencyParameterArray, INumericParameterArray<double>
    {
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in _items) yield return (IDoubleParameter)e; }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (IFrequencyParameter)value; } }
        protected override IParameter CreateElement() { return new FrequencyParameter(); }
    }
}
