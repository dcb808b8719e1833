// Stand-in for the host platform's data model: EnumParameterArray and EnumParameterArray<T>
// (Keysight.SA.Data), arrays of enum parameters.
namespace Keysight.SA.Data
{
    public abstract class EnumParameterArray : ParameterArray<IEnumParameter, object>, IEnumParameterArray
    {
        public abstract System.Type EnumType { get; }
    }

    public class EnumParameterArray<T> : EnumParameterArray, IEnumParameterArray<T>
    {
        public EnumParameterArray() { }

        public EnumParameterArray(EnumMemberInfoHashtable members, bool wrapAround = false)
        {
            var element = new EnumParameter<T>(wrapAround);
            if (members != null) element.Members = members;
            ElementType = element;
        }

        public override System.Type EnumType { get { return typeof(T); } }
        protected override IParameter CreateElement() { return new EnumParameter<T>(); }
        T IEnumParameterArray<T>.DefaultValue { get { return Parameter.ConvertTo<T>(DefaultValue); } set { DefaultValue = value; } }

        public static EnumParameterArray<T> EasyCreateEnumParameterArray(T defaultValue, bool wrapAround)
        {
            var array = new EnumParameterArray<T>();
            var element = new EnumParameter<T>(wrapAround, null) { DefaultValue = defaultValue, Value = defaultValue };
            foreach (T v in System.Enum.GetValues(typeof(T)))
                element.Members.Add(new EnumMemberInfo(v, v.ToString(), v.ToString(), System.Convert.ToInt32(v)));
            array.ElementType = element;
            return array;
        }
    }
}
