// Stand-in for the host platform's data model: IObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IObject
    {
    }
}
