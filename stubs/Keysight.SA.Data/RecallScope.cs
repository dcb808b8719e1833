// Stand-in for the host platform's data model: RecallScope (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RecallScope
    {
    }
}
