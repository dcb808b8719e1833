// Stand-in for the host platform's data model: ScpiFactoryObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ScpiFactoryObject
    {
    }
}
