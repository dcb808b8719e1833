// Stand-in for the host platform's data model: IEnumParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IEnumParameter
    {
    }
    public interface IEnumParameter<T>
    {
    }
}
