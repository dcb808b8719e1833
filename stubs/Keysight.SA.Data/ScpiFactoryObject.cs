// Stand-in for the host platform's data model: ScpiFactoryObject (Keysight.SA.Data), a data object
// that the SCPI and UI layers reach.
namespace Keysight.SA.Data
{
    public abstract class ScpiFactoryObject : DataObject, IScpiFactoryObject
    {
    }
}
