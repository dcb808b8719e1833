// Stand-in for the host platform's data model: Parameter and Parameter<T> (Keysight.SA.Data).
// A parameter keeps its value and its default; setting a different value remembers the previous
// one and raises ValueChanged. Derived types add a range.
using System;
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public abstract class Parameter : ScpiFactoryObject, IParameter
    {
        private string _formattedValue;
        public virtual string FormattedValue
        {
            get { return _formattedValue ?? Format(Value); }
            set { _formattedValue = value; }
        }

        protected string Format(object value)
        {
            if (value == null) return "";
            if (string.IsNullOrEmpty(FormatString)) return Convert.ToString(value, FormatProvider);
            return string.Format(FormatProvider, FormatString, value);
        }

        public bool SetIfNeeded(object value)
        {
            if (Equals(Value, value)) return false;
            Value = value;
            return true;
        }

        public ParameterArray ParameterArray { get; internal set; }

        // A parameter without a range answers NaN for its limits and ignores new ones.
        private string _suffix;
        double IParameter.MinValue { get { return (this as INumericParameter)?.MinValue ?? double.NaN; } set { if (this is INumericParameter n) n.MinValue = value; } }
        double IParameter.MaxValue { get { return (this as INumericParameter)?.MaxValue ?? double.NaN; } set { if (this is INumericParameter n) n.MaxValue = value; } }
        string IParameter.FormattedValueSuffix
        {
            get { return this is INumericParameter n ? n.FormattedValueSuffix : _suffix; }
            set { if (this is INumericParameter n) n.FormattedValueSuffix = value; else _suffix = value; }
        }

        public TValue GetValue<TValue>() { return ConvertTo<TValue>(Value); }

        public virtual Parameter Clone()
        {
            var copy = (Parameter)MemberwiseClone();
            copy.ParameterArray = null;
            copy.OnCloned();
            return copy;
        }

        internal static T ConvertTo<T>(object value)
        {
            if (value is T t) return t;
            if (value == null) return default(T);
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum) return (T)Enum.ToObject(type, value is string s ? Enum.Parse(type, s) : value);
            if (value is IConvertible) return (T)Convert.ChangeType(value, type);
            return (T)value;
        }
        private DataObjectElement _element;
        ISADataElement IParameter.DataElement { get { return _element ?? (_element = new DataObjectElement(this)); } }
    }

    public class Parameter<T> : Parameter, IParameter<T>
    {
        // Whether the value is one this parameter can take; a numeric parameter checks its range.
        public virtual bool IsValid(T value) { return true; }
        private T _value;
        private T _default;

        public new T Value
        {
            get { return _value; }
            set
            {
                T v = Coerce(value);
                bool changed = !EqualityComparer<T>.Default.Equals(_value, v);
                if (changed) { base.PreviousValue = _value; _value = v; }
                OnTouched(changed);
            }
        }

        public new T DefaultValue
        {
            get { return _default; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_default, value)) return;
                _default = value;
                OnDefaultValueChanged();
            }
        }

        public new T PreviousValue { get { return ConvertTo<T>(base.PreviousValue); } }

        public bool SetIfNeeded(T value) { return SetIfDifferent(value); }

        public bool SetIfDifferent(T value)
        {
            if (EqualityComparer<T>.Default.Equals(_value, Coerce(value))) return false;
            Value = value;
            return true;
        }

        protected virtual T Coerce(T value) { return value; }
        protected override object GetValueObject() { return _value; }
        protected override void SetValueObject(object value) { Value = ConvertTo<T>(value); }
        protected override object GetDefaultObject() { return _default; }
        protected override void SetDefaultObject(object value) { DefaultValue = ConvertTo<T>(value); }
    }
}
