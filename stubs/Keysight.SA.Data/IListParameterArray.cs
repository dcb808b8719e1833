// Stand-in for the host platform's data model: IListParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IListParameterArray : IParameterArray<Keysight.Ccl.Api.UI.ListValue>
    {
        new IListParameter this[int index] { get; }
        new IListParameter ElementType { get; set; }
    }
}
