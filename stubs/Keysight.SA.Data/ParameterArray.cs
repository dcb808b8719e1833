// Stand-in for the host platform's data model: ParameterArray (Keysight.SA.Data), an array of
// parameters made from its element type. Each element's ValueChanged is passed on as the array's,
// with the element as sender, so FindIndex(sender) tells which element changed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public abstract class ParameterArray : ScpiFactoryObject, IParameterArray
    {
        protected readonly List<IParameter> _items = new List<IParameter>();
        private IParameter _elementType;

        public IParameter ElementType
        {
            get
            {
                if (_elementType != null || _creatingElementType) return _elementType;
                _creatingElementType = true;
                try { return _elementType = MakesOwnElements ? CreateElement() : CreateParameter(); }
                finally { _creatingElementType = false; }
            }
            set { _elementType = value; }
        }

        public int Size
        {
            get { return _items.Count; }
            set
            {
                while (_items.Count > value) _items.RemoveAt(_items.Count - 1);
                while (_items.Count < value)
                {
                    var e = !MakesOwnElements && ElementType is Parameter p ? p.Clone() : CreateParameter();
                    e.ValueChanged += Element_ValueChanged;
                    e.DataTouched += Element_DataTouched;
                    if (e is Parameter owned) owned.ParameterArray = this;
                    _items.Add(e);
                }
            }
        }

        // Value lists the element parameters themselves, as its callers index it (a parameter per element); set, it takes plain values.
        public new ArrayList Value { get { return new ArrayList(_items); } set { SetValueObject(value); } }
        public IParameter this[int index] { get { return _items[index]; } }
        public System.Collections.IEnumerator GetEnumerator() { return _items.GetEnumerator(); }

        public double MinimumValue
        {
            get { return (_elementType as INumericParameter)?.MinValue ?? double.MinValue; }
            set { foreach (var e in Elements()) if (e is INumericParameter n) n.MinValue = value; }
        }

        public double MaximumValue
        {
            get { return (_elementType as INumericParameter)?.MaxValue ?? double.MaxValue; }
            set { foreach (var e in Elements()) if (e is INumericParameter n) n.MaxValue = value; }
        }

        private IEnumerable<IParameter> Elements()
        {
            yield return ElementType;
            foreach (var e in _items) yield return e;
        }

        public int FindIndex(object element) { return _items.IndexOf(element as IParameter); }
        protected abstract IParameter CreateElement();
        protected virtual IParameter CreateParameter() { return CreateElement(); }
        // An array of the project's that makes its parameters itself (overrides CreateParameter) makes each element
        // with it; the others' elements are copies of their element type.
        private bool MakesOwnElements => GetType().GetMethod("CreateParameter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).DeclaringType.Assembly != typeof(ParameterArray).Assembly;

        // A new empty array of the same kind, with this one's element type and size.
        protected virtual IParameterArray CreateSimilar() { return (IParameterArray)Activator.CreateInstance(GetType()); }
        public IParameterArray CreateSimilarParameterArray() { return CreateSimilarParameterArray(true, true); }
        public IParameterArray CreateSimilarParameterArray(bool withElementType, bool withSize)
        {
            var similar = CreateSimilar();
            if (withElementType && similar is ParameterArray a && _elementType is Parameter p) a.ElementType = p.Clone();
            if (withSize) similar.Size = Size;
            return similar;
        }

        // The query the SCPI layer builds for an element of this array, chosen by the numeric suffix.
        protected virtual global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(global::Keysight.Ccl.Api.UI.Scpi.ScpiParameterArray parameterArray, CdfExtensions.SANumericSuffixDataElement numericSuffixDataElement) { return null; }

        private void Element_ValueChanged(object sender, EventArgs e) { RaiseValueChanged(sender); }
        // A rule that watches the array's touches hears each element's.
        private void Element_DataTouched(object sender, EventArgs e) { RaiseDataTouched(sender); }

        public override void Preset()
        {
            foreach (var e in _items) e.Preset();
            Enabled = DefaultEnableState;
        }

        protected override object GetValueObject()
        {
            var values = new object[_items.Count];
            for (int i = 0; i < values.Length; i++) values[i] = _items[i].Value;
            return values;
        }

        protected override void SetValueObject(object value)
        {
            if (value is System.Collections.IList list)
                for (int i = 0; i < list.Count && i < _items.Count; i++) _items[i].Value = list[i];
            else
                foreach (var e in _items) e.Value = value;
        }

        // Until its element type is made, the array holds its default itself: an element made from the array reads it.
        private object _defaultValue;
        protected override object GetDefaultObject() { return _elementType != null ? _elementType.DefaultValue : _defaultValue; }
        protected override void SetDefaultObject(object value)
        {
            _defaultValue = value;
            ElementType.DefaultValue = value;
            foreach (var e in _items) e.DefaultValue = value;
        }
        private bool _creatingElementType;
    }

    public abstract class ParameterArray<TElement, T> : ParameterArray, IEnumerable<TElement> where TElement : class, IParameter
    {
        public new IEnumerator<TElement> GetEnumerator() { foreach (var e in _items) yield return (TElement)e; }
        public new TElement ElementType { get { return (TElement)base.ElementType; } set { base.ElementType = value; } }
        public new TElement this[int index] { get { return (TElement)_items[index]; } }
        public new T DefaultValue { get { return Parameter.ConvertTo<T>(base.DefaultValue); } set { base.DefaultValue = value; } }
    }
}
