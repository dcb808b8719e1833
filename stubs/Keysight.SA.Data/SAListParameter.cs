// Stand-in for the host platform's data model: SAListParameter<T> (Keysight.SA.Data), a parameter
// whose value is a typed list.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SAListParameter<T> : Parameter<SAListValue<T>>, IListParameter
    {
        // A new list parameter holds an empty list.
        public SAListParameter() { DefaultValue = Value = new SAListValue<T>(new T[0]); }
        public IParameter ElementType { get; set; }
        public int MaxLength { get; set; } = int.MaxValue;
        public string MaxLengthErrorMessage { get; set; }
        ListValue IParameter<ListValue>.Value { get { return Value; } set { Value = (SAListValue<T>)value; } }
        bool IParameter<ListValue>.SetIfNeeded(ListValue value) { return SetIfNeeded((SAListValue<T>)value); }
        bool IParameter<ListValue>.IsValid(ListValue value) { return value is SAListValue<T> v && IsValid(v); }
        ListValue IParameter<ListValue>.DefaultValue { get { return DefaultValue; } set { DefaultValue = (SAListValue<T>)value; } }
        ListValue IParameter<ListValue>.PreviousValue { get { return PreviousValue; } }
    }
}
