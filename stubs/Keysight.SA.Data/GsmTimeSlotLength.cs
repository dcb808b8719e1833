// Stand-in for the host platform's data model: GsmTimeSlotLength (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum GsmTimeSlotLength
    {
        NORMal,
    }
}
