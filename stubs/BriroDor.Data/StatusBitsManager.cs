// Stand-in for the host platform's data model: StatusBitsManager (BriroDor.Data).
namespace BriroDor.Data
{
    public class StatusBitsManager
    {
        public static bool SlotErrorState { get; set; }
        public static bool BurstNotFoundState { get; set; }
        public static void SetStatusBits(object p0) { }
        public static void PublishSlotErrorStatus() { }
        public static void SetStatusBitsWithCustomMessage(object p0) { }
        public static void PublishBurstNotFoundStatus() { }
    }
}
