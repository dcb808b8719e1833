// Stand-in for the host platform's data model: IScpiFactoryObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IScpiFactoryObject
    {
    }
}
