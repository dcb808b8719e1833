// Stand-in for the host platform's command (SCPI) and UI layer: TypedDataElement (Keysight.Ccl.Api.UI).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Keysight.Ccl.Api.UI
{
    public class TypedDataElement<T> : DataElement
    {
        private T _value;
        public TypedDataElement() { }
        public TypedDataElement(T value) { _value = value; FactoryDefaultValue = value; }

        public virtual T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                OnValueChanged();
            }
        }
        public T FactoryDefaultValue { get; set; }
        public override object ObjectValue
        {
            get { return Value; }
            set { Value = value is T t ? t : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
        }
    }
}
