// Stand-in for the host platform's data model: SimpleEnumParameterArray (BriroDor.InstInterfaces).
// An array of enum parameters of one enum type whose elements all start at the given value.
namespace BriroDor.InstInterfaces
{
    public class SimpleEnumParameterArray<T> : global::Keysight.SA.Data.EnumParameterArray<T>
    {
        public SimpleEnumParameterArray(T defaultValue)
            : base(new global::Keysight.SA.Data.EnumMemberInfoHashtable(typeof(T)), true)
        {
            ElementType.DefaultValue = defaultValue;
            ElementType.Value = defaultValue;
        }
    }
}
