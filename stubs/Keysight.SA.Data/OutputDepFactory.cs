// Stand-in for the host platform's data model: OutputDepFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OutputDepFactory
    {
    }
}
