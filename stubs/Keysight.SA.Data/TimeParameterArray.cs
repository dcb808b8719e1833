// Stand-in for the host platform's data model: TimeParameterArray (Keysight.SA.Data), an array of TimeParameter elements.
namespace Keysight.SA.Data
{
    public class TimeParameterArray : ParameterArray<ITimeParameter, double>, ITimeParameterArray
    {
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (ITimeParameter)value; } }
        protected override IParameter CreateElement() { return new TimeParameter(); }
    }
}
