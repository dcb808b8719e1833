// Stand-in for the host platform's data model: TimeQualifiedCriteria (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeQualifiedCriteria
    {
    }
}
