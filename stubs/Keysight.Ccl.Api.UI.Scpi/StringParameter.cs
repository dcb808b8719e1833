// Stand-in for the host platform's command (SCPI) and UI layer: StringParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    // A quoted-text argument or reply, read into and written from its string element.
    public class StringParameter : ScpiParameter
    {
        public StringParameter(DataElement dataElement) : base(dataElement) { }
        public StringParameter(DataElement dataElement, bool isOptional) : base(dataElement) { IsOptional = isOptional; }
        public new StringDataElement DataElement { get { return base.DataElement as StringDataElement; } set { base.DataElement = value; } }
    }
}
