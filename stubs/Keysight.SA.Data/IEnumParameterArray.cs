// Stand-in for the host platform's data model: IEnumParameterArray and IEnumParameterArray<T> (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IEnumParameterArray : IParameterArray<object>, System.Collections.Generic.IEnumerable<IEnumParameter>
    {
        new IEnumParameter this[int index] { get; }
        new IEnumParameter ElementType { get; set; }
        System.Type EnumType { get; }
        EnumMemberInfoHashtable Members { get; }
    }

    public interface IEnumParameterArray<T> : IEnumParameterArray
    {
        new T DefaultValue { get; set; }
        new IEnumParameter<T> this[int index] { get; }
    }
}
