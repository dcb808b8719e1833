// Stand-in for the host platform's data model: ListParameterArray (Keysight.SA.Data), an array of ListParameter elements.
namespace Keysight.SA.Data
{
    public class ListParameterArray : ParameterArray<IListParameter, Keysight.Ccl.Api.UI.ListValue>, IListParameterArray
    {
        protected override IParameter CreateElement() { return new ListParameter(); }
    }
}
