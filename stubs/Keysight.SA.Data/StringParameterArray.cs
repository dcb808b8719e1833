// Stand-in for the host platform's data model: StringParameterArray (Keysight.SA.Data), an array of StringParameter elements.
namespace Keysight.SA.Data
{
    public class StringParameterArray : ParameterArray<IStringParameter, string>, IStringParameterArray
    {
        protected override IParameter CreateElement() { return new StringParameter(); }
    }
}
