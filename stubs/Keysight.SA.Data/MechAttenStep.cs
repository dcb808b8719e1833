// Stand-in for the host platform's data model: MechAttenStep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum MechAttenStep
    {
        STEP_10DB,
        STEP_2DB,
    }
}
