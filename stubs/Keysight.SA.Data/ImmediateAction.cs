// Stand-in for the host platform's data model: ImmediateAction (Keysight.SA.Data), an action key:
// Execute calls its callback delegate with the given arguments.
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace Keysight.SA.Data
{
    public class ImmediateAction : ScpiFactoryObject, IParameter
    {
        private object _lastResult;
        public Delegate CallbackDelegate { get; set; }
        public bool IsArray { get; set; }
        public DataElement[] MethodParameters { get; set; }
        public ScpiParameter[] ScpiParameters { get; set; }
        public string FormattedValue { get; set; }
        public bool SetIfNeeded(object value) { return false; }
        public ParameterArray ParameterArray { get { return null; } }
        double IParameter.MinValue { get { return double.NaN; } set { } }
        double IParameter.MaxValue { get { return double.NaN; } set { } }
        string IParameter.FormattedValueSuffix { get; set; }
        public TValue GetValue<TValue>() { return Parameter.ConvertTo<TValue>(Value); }

        public object Execute(params object[] args)
        {
            if (CallbackDelegate == null) return null;
            _lastResult = CallbackDelegate.DynamicInvoke(args);
            OnTouched(true);
            return _lastResult;
        }

        protected override object GetValueObject() { return _lastResult; }
        protected override void SetValueObject(object value) { _lastResult = value; }
        protected override object GetDefaultObject() { return null; }
        protected override void SetDefaultObject(object value) { }
        private DataObjectElement _element;
        ISADataElement IParameter.DataElement { get { return _element ?? (_element = new DataObjectElement(this)); } }
    }
}
