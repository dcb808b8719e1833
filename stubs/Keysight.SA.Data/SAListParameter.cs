// Stand-in for the host platform's data model: SAListParameter<T> (Keysight.SA.Data), a list parameter
// whose value is a typed list (its users read it as a list parameter as well).
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SAListParameter<T> : ListParameter
    {
        // A new list parameter holds an empty list.
        public SAListParameter() { base.DefaultValue = base.Value = new SAListValue<T>(new T[0]); }
        public new SAListValue<T> Value { get { return base.Value as SAListValue<T>; } set { base.Value = value; } }
        public new SAListValue<T> DefaultValue { get { return base.DefaultValue as SAListValue<T>; } set { base.DefaultValue = value; } }
        public new SAListValue<T> PreviousValue { get { return base.PreviousValue as SAListValue<T>; } }
        public bool SetIfNeeded(SAListValue<T> value) { return base.SetIfNeeded(value); }
        public bool SetIfDifferent(SAListValue<T> value) { return base.SetIfDifferent(value); }
        public bool IsValid(SAListValue<T> value) { return base.IsValid(value); }
    }
}
