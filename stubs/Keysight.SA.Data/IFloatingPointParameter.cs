// Stand-in for the host platform's data model: IFloatingPointParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IFloatingPointParameter<T>
    {
    }
}
