// Stand-in for the host platform's command (SCPI) and UI layer: ListParameter (Keysight.Ccl.Api.UI.Scpi).
using System;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // A list argument or list reply: the command's remaining arguments fill its list element; the reply lists it.
    public class ListParameter : ScpiParameter
    {
        public ListParameter(ListDataElement dataElement) : base(dataElement) { }
        public ListParameter(BriroDor.Types.IScpiList dataElement) : base(dataElement as IScpiSetting) { }
        public ListParameter(ListDataElement dataElement, ScpiParameter elementParameter) : base(dataElement)
        {
            InputParameter = elementParameter; OutputParameter = elementParameter;
        }
        public new ListDataElement DataElement { get { return base.DataElement as ListDataElement; } set { base.DataElement = value; } }
        public bool EnableAsciiListInput { get; set; } = true;
        public bool EnableBlockInput { get; set; }
        public ScpiParameter InputParameter { get; set; }
        public ScpiParameter OutputParameter { get; set; }
        public ListResponseFormat OutputFormat { get; set; } = ListResponseFormat.Ascii;
        public Type BlockElementType { get; set; }
        public bool DoLittleEndian { get; set; }
        public bool UseSadSingleDoublePatch { get; set; }
    }
}
