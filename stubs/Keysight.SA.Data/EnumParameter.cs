// Stand-in for the host platform's data model: EnumParameter and EnumParameter<T> (Keysight.SA.Data).
// Its members table holds one EnumMemberInfo per allowed value; a typed one made without arguments
// has every value of its enum. The untyped one takes the enum's
// type at run time and turns a value it is given into that enum.
using System;

namespace Keysight.SA.Data
{
    public class EnumParameter : Parameter<object>, IEnumParameter, IParameter<int>, IWrapAround
    {
        private readonly Type _enumType;

        public EnumParameter() : this(typeof(object), false, null) { }
        public EnumParameter(Type enumType) : this(enumType, true, null) { }
        // With autoGenerateMembers the members are made from the enum's values.
        public EnumParameter(Type enumType, bool autoGenerateMembers, EnumDisplayNameDelegate displayNameGetMethod = null)
        {
            _enumType = enumType;
            Members = autoGenerateMembers && enumType.IsEnum ? new EnumMemberInfoHashtable(enumType, displayNameGetMethod) : new EnumMemberInfoHashtable();
            // A parameter of an enum type holds a value of it from the start: the enum's default.
            if (enumType.IsEnum) DefaultValue = Activator.CreateInstance(enumType);
        }

        public EnumMemberInfoHashtable Members { get; set; }
        public bool WrapAround { get; set; }
        public virtual Type EnumType { get { return _enumType; } }
        dynamic IEnumParameter.Value { get { return Value; } set { Value = value; } }
        dynamic IEnumParameter.PreviousValue { get { return PreviousValue; } }
        // The code also reads and sets a selection as its enum's number, through the parameter's int interface.
        int IParameter<int>.Value { get { return Convert.ToInt32(Value); } set { Value = value; } }
        int IParameter<int>.DefaultValue { get { return Convert.ToInt32(DefaultValue); } set { DefaultValue = Coerce(value); } }
        int IParameter<int>.PreviousValue { get { return Convert.ToInt32(PreviousValue); } }
        bool IParameter<int>.SetIfNeeded(int value) { return SetIfDifferent(Coerce(value)); }
        bool IParameter<int>.IsValid(int value) { return IsValid(Coerce(value)); }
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

        protected override object Coerce(object value)
        {
            var type = EnumType;
            if (value == null || !type.IsEnum || type.IsInstanceOfType(value)) return value;
            return Enum.ToObject(type, value is string s ? Enum.Parse(type, s) : value);
        }

        // A parameter whose members can't be copied gets them from CreateSimilar when cloned.
        protected virtual bool CanCloneMembers { get { return true; } }
        protected virtual EnumParameter CreateSimilar(bool autoGenerateMembers, EnumDisplayNameDelegate displayNameGetMethod)
        {
            return new EnumParameter(EnumType, autoGenerateMembers, displayNameGetMethod);
        }
        public override Parameter Clone()
        {
            var copy = (EnumParameter)base.Clone();
            copy._dataElement = null;
            if (!CanCloneMembers) copy.Members = CreateSimilar(true, null).Members;
            return copy;
        }
    }

    public class EnumParameter<T> : EnumParameter, IEnumParameter<T>
    {
        public EnumParameter() : base(typeof(T), true, null) { StartAtDefault(); }
        public EnumParameter(bool convert) : this(convert, null) { }
        // With trimComplexMemberNames the members are made from the enum's values.
        public EnumParameter(bool trimComplexMemberNames, EnumDisplayNameDelegate enumDisplayName = null) : base(typeof(T), trimComplexMemberNames, enumDisplayName) { StartAtDefault(); }

        public override Type EnumType { get { return typeof(T); } }
        public new T Value { get { return ConvertTo<T>(base.Value); } set { base.Value = value; } }
        public new T DefaultValue { get { return ConvertTo<T>(base.DefaultValue); } set { base.DefaultValue = value; } }
        public new T PreviousValue { get { return ConvertTo<T>(base.PreviousValue); } }
        public bool SetIfNeeded(T value) { return SetIfDifferent(value); }
        public bool SetIfDifferent(T value) { return base.SetIfDifferent(value); }
        public virtual bool IsValid(T value) { return base.IsValid(value); }
        // A new parameter holds its type's default value, typed or not.
        private void StartAtDefault() { base.DefaultValue = default(T); }
    }
}
