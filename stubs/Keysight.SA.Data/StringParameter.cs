// Stand-in for the host platform's data model: StringParameter (Keysight.SA.Data). The code also
// uses it as a SCPI string argument: built on a data element, it stands where a ScpiParameter is
// taken, reading into and replying from that data element.
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace Keysight.SA.Data
{
    public class StringParameter : Parameter<string>, IStringParameter
    {
        private ScpiParameter _scpi;

        public StringParameter() { }
        public StringParameter(IScpiSetting dataElement) { _element = dataElement; }

        public int MaximumLength { get; set; } = int.MaxValue;
        public bool TrimWhitespace { get; set; }
        private IScpiSetting _element;
        public StringDataElement DataElement { get { return _element as StringDataElement; } set { _element = value; } }
        public bool IsOptional { get; set; }

        protected override string Coerce(string value)
        {
            if (value != null && TrimWhitespace) value = value.Trim();
            if (value != null && value.Length > MaximumLength) value = value.Substring(0, MaximumLength);
            return value;
        }

        protected override void OnCloned() { base.OnCloned(); _scpi = null; }

        public ScpiParameter AsScpiParameter()
        {
            if (_scpi == null || _scpi.DataElement != _element) _scpi = new ScpiParameter(_element);
            _scpi.IsOptional = IsOptional;
            return _scpi;
        }

        public static implicit operator ScpiParameter(StringParameter parameter) { return parameter?.AsScpiParameter(); }
        public static implicit operator ScpiParameter[](StringParameter parameter) { return parameter == null ? null : new[] { parameter.AsScpiParameter() }; }
    }
}
