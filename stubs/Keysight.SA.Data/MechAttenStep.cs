// Stand-in for the host platform's data model: MechAttenStep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MechAttenStep
    {
    }
}
