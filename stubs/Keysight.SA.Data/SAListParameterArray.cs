// Stand-in for the host platform's data model: SAListParameterArray<T> (Keysight.SA.Data), an array
// of typed list parameters.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SAListParameterArray<T> : ParameterArray<SAListParameter<T>, SAListValue<T>>, IListParameterArray
    {
        protected override IParameter CreateElement() { return new SAListParameter<T>(); }
        IListParameter IListParameterArray.this[int index] { get { return this[index]; } }
        IListParameter IListParameterArray.ElementType { get { return ElementType; } set { ElementType = (SAListParameter<T>)value; } }
        ListValue IParameterArray<ListValue>.DefaultValue { get { return DefaultValue; } set { DefaultValue = (SAListValue<T>)value; } }
    }
}
