// Stand-in for the host platform's data model: FmtTriggerMask (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FmtTriggerMask
    {
    }
}
