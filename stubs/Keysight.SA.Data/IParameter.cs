// Stand-in for the host platform's data model: IParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IParameter
    {
    }
    public interface IParameter<T>
    {
    }
}
