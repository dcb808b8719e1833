// Stand-in for the host platform's command (SCPI) and UI layer: EnumDataElement (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // A choice among the members of an enum; SCPI text is a member's SCPI name, long or short form.
    public class EnumDataElement : TypedDataElement<Enum>, IScpiEnum
    {
        public EnumDataElement(Enum value) : base(value) { EnumType = value?.GetType(); }
        public Type EnumType { get; }

        public override object ObjectValue
        {
            get { return Value; }
            set { Value = value is Enum e ? e : (Enum)Enum.ToObject(EnumType, value); }
        }
        internal override void SetText(string text) { Value = ScpiNameAttribute.ParseEnum(EnumType, text.Trim()); }
        internal override string GetText() { return ScpiNameAttribute.ShortName(Value); }
    }
}
