// Stand-in for the host platform's data model: IParameterArray and IParameterArray<T> (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IParameterArray : IScpiFactoryObject, System.Collections.IEnumerable
    {
        int Size { get; set; }
        IParameter ElementType { get; set; }
        IParameter this[int index] { get; }
        int FindIndex(object element);
        IParameterArray CreateSimilarParameterArray();
        IParameterArray CreateSimilarParameterArray(bool withElementType, bool withSize);
        new System.Collections.ArrayList Value { get; set; }
    }

    public interface IParameterArray<T> : IParameterArray
    {
        new T DefaultValue { get; set; }
    }
}
