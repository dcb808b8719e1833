// Stand-in for the host platform's data model: EnumParameterArray and EnumParameterArray<T>
// (Keysight.SA.Data), arrays of enum parameters. The untyped one holds values of any enum.
namespace Keysight.SA.Data
{
    /// <summary>
    /// Builds one element through CreateElement, gives it the wrap-around flag and any supplied
    /// members table, and keeps it as ElementType, whose table Members returns. Typed arrays use
    /// EnumParameter&lt;T&gt; elements, and untyped arrays use EnumParameter&lt;object&gt;.
    /// </summary>
    public class EnumParameterArray : ParameterArray<IEnumParameter, object>, IEnumParameterArray
    {
        public EnumParameterArray() { }

        public EnumParameterArray(EnumMemberInfoHashtable members, bool wrapAround = false)
        {
            var element = (IEnumParameter)CreateElement();
            element.WrapAround = wrapAround;
            if (members != null) element.Members = members;
            base.ElementType = element;
        }

        public EnumParameterArray(System.Type enumType, EnumDisplayNameDelegate displayNames, bool wrapAround)
            : this(new EnumMemberInfoHashtable(enumType, displayNames), wrapAround) { }

        public virtual System.Type EnumType { get { return typeof(object); } }
        public EnumMemberInfoHashtable Members { get { return ElementType.Members; } }

        public static EnumParameterArray EasyCreateEnumParameterArray(System.Enum defaultValue, bool wrapAround)
        {
            var array = new EnumParameterArray(new EnumMemberInfoHashtable(defaultValue.GetType()), wrapAround);
            array.ElementType.DefaultValue = defaultValue;
            array.ElementType.Value = defaultValue;
            return array;
        }
        protected override IParameter CreateElement() { return new EnumParameter<object>(); }
    }

    public class EnumParameterArray<T> : EnumParameterArray, IEnumParameterArray<T>
    {
        public EnumParameterArray() { }
        public EnumParameterArray(EnumMemberInfoHashtable members, bool wrapAround = false) : base(members, wrapAround) { }

        public override System.Type EnumType { get { return typeof(T); } }
        protected override IParameter CreateElement() { return new EnumParameter<T>(); }
        T IEnumParameterArray<T>.DefaultValue { get { return Parameter.ConvertTo<T>(DefaultValue); } set { DefaultValue = value; } }
        public new IEnumParameter<T> this[int index] { get { return (IEnumParameter<T>)base[index]; } }
        public new System.Collections.Generic.IEnumerator<IEnumParameter<T>> GetEnumerator() { for (int i = 0; i < Size; i++) yield return this[i]; }

        public static EnumParameterArray<T> EasyCreateEnumParameterArray(T defaultValue) { return EasyCreateEnumParameterArray(defaultValue, false); }
        public static EnumParameterArray<T> EasyCreateEnumParameterArray(T defaultValue, bool wrapAround)
        {
            var array = new EnumParameterArray<T>(new EnumMemberInfoHashtable(typeof(T)), wrapAround);
            array.ElementType.DefaultValue = defaultValue;
            array.ElementType.Value = defaultValue;
            return array;
        }
    }
}
