// Stand-in for the host platform's data model: EnumParameter<T> (Keysight.SA.Data). Its members
// table holds one EnumMemberInfo per allowed value.
using System;

namespace Keysight.SA.Data
{
    public class EnumParameter<T> : Parameter<T>, IEnumParameter<T>
    {
        public EnumParameter() { }
        public EnumParameter(bool wrapAround, EnumDisplayNameDelegate displayNames = null) { WrapAround = wrapAround; }

        public EnumMemberInfoHashtable Members { get; set; } = new EnumMemberInfoHashtable();
        public bool WrapAround { get; set; }
        public Type EnumType { get { return typeof(T); } }
        dynamic IEnumParameter.Value { get { return Value; } set { Value = ConvertTo<T>((object)value); } }
        public EnumMemberInfo GetEnumMemberInfo(object enumValue) { return Members[enumValue]; }
        public TEnum GetSelection<TEnum>() { return ConvertTo<TEnum>(Value); }
    }
}
