// Stand-in for the host platform's data model: EdgeCodeWordLen (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EdgeCodeWordLen
    {
    }
}
