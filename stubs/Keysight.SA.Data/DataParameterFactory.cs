// Stand-in for the host platform's data model: DataParameterFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataParameterFactory
    {
    }
}
