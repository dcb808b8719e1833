// Stand-in for the host platform's data model: StateChange (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StateChange
    {
    }
}
