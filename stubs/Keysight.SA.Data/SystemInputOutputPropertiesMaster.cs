// Stand-in for the host platform's data model: SystemInputOutputPropertiesMaster (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SystemInputOutputPropertiesMaster
    {
    }
}
