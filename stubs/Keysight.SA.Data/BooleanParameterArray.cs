// Stand-in for the host platform's data model: BooleanParameterArray (Keysight.SA.Data), an array of BooleanParameter elements.
namespace Keysight.SA.Data
{
    public class BooleanParameterArray : ParameterArray<IBooleanParameter, bool>, IBooleanParameterArray
    {
        protected override IParameter CreateElement() { return new BooleanParameter(); }
    }
}
