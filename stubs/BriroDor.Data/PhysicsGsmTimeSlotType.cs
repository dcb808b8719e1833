// Stand-in for the host platform's data model: PhysicsGsmTimeSlotType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum PhysicsGsmTimeSlotType
    {
        PHYSICS_GSM_ACCESS_BURST_TSLOT,
        PHYSICS_GSM_SYNC_BURST_TSLOT,
    }
}
