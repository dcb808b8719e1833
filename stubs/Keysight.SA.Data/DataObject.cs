// Stand-in for the host platform's data model: DataObject (Keysight.SA.Data), the base of every
// stored setting: a key, a display name, a save/recall type, and the events raised when the
// value is touched or changed.
using System;

namespace Keysight.SA.Data
{
    public abstract class DataObject : IDataObject, global::Keysight.SAPhysics.Interfaces30.Setting
    {
        object global::Keysight.SAPhysics.Interfaces30.Setting.SaveRecallType { get { return SaveRecallType; } set { SaveRecallType = (System.Enum)value; } }
        private bool _enabled = true;
        public static object SyncRoot { get; } = new object();
        public string Key { get; set; }
        private string _displayName;
        public string DisplayName { get { return DisplayNameGetMethod != null ? DisplayNameGetMethod() : _displayName; } set { _displayName = value; } }
        public SaveRecallType SaveRecallType { get; set; }
        public virtual string FormatString { get; set; }
        public IFormatProvider FormatProvider { get; set; }
        public bool AllowReentrantCalls { get; set; }
        public bool DefaultEnableState { get; set; } = true;
        public bool CustomerVisible { get; set; } = true;
        public string DisabledErrorMessage { get; set; }
        public global::BriroDor.Application.ResourceCatalog.DisplayNameDelegate DisplayNameGetMethod { get; set; }
        public object PreviousValue { get; protected set; }
        public bool Enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; EnabledChanged?.Invoke(this, EventArgs.Empty); }
        }
        public object Value { get { return ValueAsObject; } set { ValueAsObject = value; } }
        protected virtual object ValueAsObject { get { return GetValueObject(); } set { SetValueObject(value); } }
        protected bool DataEventInProgress { get; private set; }
        public object DefaultValue { get { return GetDefaultObject(); } set { SetDefaultObject(value); } }
        public event EventHandler ValueChanged;
        public event EventHandler AfterValueChanged;
        public event EventHandler DataTouched;
        public event EventHandler EnabledChanged;
        public event EventHandler DefaultValueChanged;
        public event EventHandler FormattedValueChanged;
        public Keysight.Ccl.Api.ScpiStatusNumber DisabledErrorNumber { get; set; }
        public int IntegerValue { get { return Convert.ToInt32(Value); } }

        public enum PersistType
        {
            StateFile,
        }

        // A data object that keeps no typed value of its own holds it as a plain object.
        private object _valueObject, _defaultObject;
        protected virtual object GetValueObject() { return _valueObject; }
        protected virtual void SetValueObject(object value) { _valueObject = value; }
        protected virtual object GetDefaultObject() { return _defaultObject; }
        protected virtual void SetDefaultObject(object value) { _defaultObject = value; }

        public virtual void Preset()
        {
            Value = DefaultValue;
            Enabled = DefaultEnableState;
        }

        protected void OnTouched(bool changed)
        {
            bool outer = !DataEventInProgress;
            DataEventInProgress = true;
            try
            {
                DataTouched?.Invoke(this, EventArgs.Empty);
                if (!changed) return;
                ValueChanged?.Invoke(this, EventArgs.Empty);
                AfterValueChanged?.Invoke(this, EventArgs.Empty);
                FormattedValueChanged?.Invoke(this, EventArgs.Empty);
            }
            finally { if (outer) DataEventInProgress = false; }
        }

        protected void RaiseDataTouched(object sender) { DataTouched?.Invoke(sender, EventArgs.Empty); }

        protected void RaiseValueChanged(object sender)
        {
            ValueChanged?.Invoke(sender, EventArgs.Empty);
            AfterValueChanged?.Invoke(sender, EventArgs.Empty);
        }

        // A copy made from this object (an array element from its element type) starts with no
        // handlers and none of the helpers this object made for itself.
        protected virtual void OnCloned()
        {
            ValueChanged = null; AfterValueChanged = null; DataTouched = null;
            EnabledChanged = null; DefaultValueChanged = null; FormattedValueChanged = null;
        }

        protected void OnDefaultValueChanged() { DefaultValueChanged?.Invoke(this, EventArgs.Empty); }

        public override string ToString() { return Key ?? base.ToString(); }
    }
}
