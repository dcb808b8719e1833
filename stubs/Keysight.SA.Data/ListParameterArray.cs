// Stand-in for the host platform's data model: ListParameterArray (Keysight.SA.Data), an array of ListParameter elements.
// Its Value lists the element list parameters themselves, as its callers index it (a list parameter per element).
namespace Keysight.SA.Data
{
    public class ListParameterArray : ParameterArray<IListParameter, Keysight.Ccl.Api.UI.ListValue>, IListParameterArray
    {
        protected override IParameter CreateElement() { return new ListParameter(); }
        public new System.Collections.ArrayList Value { get { return new System.Collections.ArrayList(_items); } set { base.Value = value; } }
    }
}
