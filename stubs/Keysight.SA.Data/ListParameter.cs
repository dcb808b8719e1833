// Stand-in for the host platform's data model: ListParameter (Keysight.SA.Data), a parameter whose
// value is a list of numbers. The code also uses it as a SCPI list argument or reply: built on a
// data element (and the SCPI parameter of one element), it stands where a ScpiParameter is taken,
// reading into and replying from that data element.
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace Keysight.SA.Data
{
    public class ListParameter : Parameter<ListValue>, IListParameter
    {
        private ScpiParameter _scpi;

        // A list parameter that its factory gives no value holds an empty list.
        public ListParameter() { DefaultValue = new ListValue(new double[0]); }
        public ListParameter(IParameter elementType) : this() { ElementType = elementType; }
        public ListParameter(IScpiSetting dataElement) { _element = dataElement; }
        public ListParameter(IScpiSetting dataElement, ScpiParameter elementParameter)
        {
            _element = dataElement;
            InputParameter = elementParameter;
            OutputParameter = elementParameter;
        }

        // The value this parameter holds itself, apart from its data element's.
        protected ListValue InternalCachedValue { get { return Value; } }
        public IParameter ElementType { get; set; }
        public int MaxLength { get; set; } = int.MaxValue;
        public string MaxLengthErrorMessage { get; set; }

        private IScpiSetting _element;
        public ListDataElement DataElement { get { return _element as ListDataElement; } set { _element = value; } }
        public bool IsOptional { get; set; }
        public ScpiParameter InputParameter { get; set; }
        public ScpiParameter OutputParameter { get; set; }
        public ListResponseFormat OutputFormat { get; set; } = ListResponseFormat.Ascii;
        public bool EnableAsciiListInput { get; set; } = true;
        public bool EnableBlockInput { get; set; }
        public Type BlockElementType { get; set; } = typeof(double);
        public bool DoLittleEndian { get; set; }
        public bool EmptyListResponseEnabled { get; set; }
        public bool UseSadSingleDoublePatch { get; set; }

        protected override void OnCloned() { base.OnCloned(); _scpi = null; }
        // Checks that the value and its data element agree; derived lists add their own checks.
        protected virtual void AssertValueIsConsistent() { }

        public ScpiParameter AsScpiParameter()
        {
            if (_scpi == null || _scpi.DataElement != _element) _scpi = new ScpiParameter(_element);
            _scpi.IsOptional = IsOptional;
            return _scpi;
        }

        public static implicit operator ScpiParameter(ListParameter parameter) { return parameter?.AsScpiParameter(); }
        public static implicit operator ScpiParameter[](ListParameter parameter) { return parameter == null ? null : new[] { parameter.AsScpiParameter() }; }
    }
}
