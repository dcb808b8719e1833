// Stand-in for the host platform's data model: GsmTimeSlotLength (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class GsmTimeSlotLength
    {
        public static object NORMal { get; set; }
    }
}
