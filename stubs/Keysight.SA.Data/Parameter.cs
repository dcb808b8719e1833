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
            return FormatHost(FormatProvider, FormatString, value);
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
        // The host's own "A<n>" format writes a number with n significant digits and an SI prefix: "{0:A5}Hz" gives
        // "3.6 GHz" for 3.6e9.
        internal static string FormatHost(IFormatProvider provider, string format, object value)
        {
            format = System.Text.RegularExpressions.Regex.Replace(format, @"\{0:A(\d+)\}", m => WithSiPrefix(value, int.Parse(m.Groups[1].Value), provider).Replace("{", "{{").Replace("}", "}}"));
            return string.Format(provider, format, value);
        }
        static string WithSiPrefix(object value, int digits, IFormatProvider provider)
        {
            double v;
            try { v = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { return Convert.ToString(value, provider); }
            if (v == 0 || double.IsNaN(v) || double.IsInfinity(v)) return v.ToString(provider) + " ";
            const string prefixes = "afpnum kMGTPE";
            int exp = (int)Math.Floor(Math.Log10(Math.Abs(v)) / 3);
            exp = Math.Max(-6, Math.Min(6, exp));
            double mantissa = v / Math.Pow(1000, exp);
            char prefix = prefixes[exp + 6];
            return mantissa.ToString("G" + Math.Max(1, digits), provider) + " " + (prefix == ' ' ? "" : (prefix == 'u' ? "\u00b5" : prefix.ToString()));
        }
    }

    public class Parameter<T> : Parameter, IParameter<T>
    {
        // Whether the value is one this parameter can take; a numeric parameter checks its range.
        public virtual bool IsValid(T value) { return true; }
        private T _value;
        private T _default;
        // Whether the value was ever set; until it is, the parameter holds its default (the host issues the defaults).
        private bool _valueSet;

        public new T Value
        {
            get { return _value; }
            set
            {
                T v = Coerce(value);
                _valueSet = true;
                bool changed = !EqualityComparer<T>.Default.Equals(_value, v);
                // A parameter's first value is also its previous one (a list is never without a value).
                if (changed) { base.PreviousValue = (object)_value == null ? v : _value; _value = v; }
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
                if (!_valueSet) { _value = value; base.PreviousValue = value; }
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
