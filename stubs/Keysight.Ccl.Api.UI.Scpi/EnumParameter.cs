// Stand-in for the host platform's command (SCPI) and UI layer: EnumParameter (Keysight.Ccl.Api.UI.Scpi).
using System;

namespace Keysight.Ccl.Api.UI.Scpi
{
    public class EnumParameter : ScpiParameter
    {
        public EnumParameter(EnumDataElement dataElement) : base(dataElement) { }
        public EnumParameter(IScpiEnum dataElement) : base(dataElement) { }
        public EnumParameter(Type enumType) : this(enumType, false) { }
        public EnumParameter(Type enumType, bool isOptional) : base(new EnumDataElement((Enum)Enum.GetValues(enumType).GetValue(0))) { IsOptional = isOptional; }
        public EnumParameter(Type enumType, bool isOptional, object defaultValue)
            : base(new EnumDataElement(defaultValue as Enum ?? (Enum)Enum.GetValues(enumType).GetValue(0))) { IsOptional = isOptional; }
        public new EnumDataElement DataElement { get { return base.DataElement as EnumDataElement; } set { base.DataElement = value; } }
        public Enum Value { get { return base.DataElement?.ObjectValue as Enum; } set { base.DataElement.ObjectValue = value; } }
    }
}
