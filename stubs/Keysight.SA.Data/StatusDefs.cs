// Stand-in for the host platform's data model: StatusDefs (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StatusDefs
    {
    }
}
