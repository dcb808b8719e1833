// Stand-in for the host platform's data model: TimeParameterArray (Keysight.SA.Data), an array of TimeParameter elements.
namespace Keysight.SA.Data
{
    public class TimeParameterArray : ParameterArray<ITimeParameter, double>, ITimeParameterArray
    {
        protected override IParameter CreateElement() { return new TimeParameter(); }
    }
}
