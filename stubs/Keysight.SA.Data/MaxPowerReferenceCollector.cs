// Stand-in for the host platform's data model: MaxPowerReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MaxPowerReferenceCollector
    {
    }
}
