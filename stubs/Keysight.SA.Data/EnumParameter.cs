// Stand-in for the host platform's data model: EnumParameter<T> (Keysight.SA.Data). Its members
// table holds one EnumMemberInfo per allowed value.
using System;

namespace Keysight.SA.Data
{
    public class EnumParameter<T> : Parameter<T>, IEnumParameter<T>
    {
        public EnumParameter() { }
        public EnumParameter(bool convert) : this(convert, null) { }
        // With trimComplexMemberNames the members are made from the enum's values.
        public EnumParameter(bool trimComplexMemberNames, EnumDisplayNameDelegate enumDisplayName = null)
        {
            if (trimComplexMemberNames && typeof(T).IsEnum) Members = new EnumMemberInfoHashtable(typeof(T), enumDisplayName);
        }

        public EnumMemberInfoHashtable Members { get; set; } = new EnumMemberInfoHashtable();
        public bool WrapAround { get; set; }
        public Type EnumType { get { return typeof(T); } }
        dynamic IEnumParameter.Value { get { return Value; } set { Value = ConvertTo<T>((object)value); } }
        dynamic IEnumParameter.PreviousValue { get { return PreviousValue; } }
        public Keysight.Ccl.Api.UI.EnumDataElement DataElement
        {
            get
            {
                var e = _dataElement ?? (_dataElement = new Keysight.Ccl.Api.UI.EnumDataElement(Value as Enum));
                if (!Equals(e.Value, Value as Enum)) e.Value = Value as Enum;
                return e;
            }
        }
        private Keysight.Ccl.Api.UI.EnumDataElement _dataElement;
        public EnumMemberInfo GetEnumMemberInfo(object enumValue) { return Members[enumValue]; }
        public TEnum GetSelection<TEnum>() { return ConvertTo<TEnum>(Value); }
    }
}
