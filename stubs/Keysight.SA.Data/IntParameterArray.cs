// Stand-in for the host platform's data model: IntParameterArray (Keysight.SA.Data), an array of IntParameter elements.
namespace Keysight.SA.Data
{
    public class IntParameterArray : ParameterArray<IIntParameter, int>, IIntParameterArray
    {
        protected override IParameter CreateElement() { return new IntParameter(); }
    }
}
