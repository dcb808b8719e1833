// Stand-in for the host platform's command (SCPI) and UI layer: EnumDataElement (Keysight.Ccl.Api.UI).
using System;
using System.Collections.Generic;
using Keysight.Ccl.Api;

namespace Keysight.Ccl.Api.UI
{
    // A choice among the members of an enum; SCPI text is a member's SCPI name, long or short form.
    public class EnumDataElement : TypedDataElement<Enum>, IScpiEnum
    {
        public EnumDataElement(Enum value) : base(value) { EnumType = value?.GetType(); }
        public Type EnumType { get; }
        private readonly Dictionary<Enum, DisableGroup> _disabled = new Dictionary<Enum, DisableGroup>();

        public override Enum Value
        {
            get { return base.Value; }
            set
            {
                if (value != null && _disabled.TryGetValue(value, out var group))
                    throw new InstrumentException(ScpiStatusNumber.EXECUTION_ERROR_SETTINGS_CONFLICT, group.Reason);
                base.Value = value;
            }
        }

        public DisableGroup.Member GetDisableGroupMember(Enum value) { return new DisableGroup.Member(this, value); }
        internal void Disable(Enum value, DisableGroup group) { _disabled[value] = group; }
        internal void Enable(Enum value, DisableGroup group) { if (_disabled.TryGetValue(value, out var g) && g == group) _disabled.Remove(value); }

        public override object ObjectValue
        {
            get { return Value; }
            set { Value = value is Enum e ? e : (Enum)Enum.ToObject(EnumType, value); }
        }
        internal override void SetText(string text) { Value = ScpiNameAttribute.ParseEnum(EnumType, text.Trim()); }
        internal override string GetText() { return ScpiNameAttribute.ShortName(Value); }
    }
}
