// Stand-in for the host platform's data model: PhysicsGsmTimeSlotType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum PhysicsGsmTimeSlotType
    {
    }
}
