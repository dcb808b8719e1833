// Stand-in for the host platform's services: SaveRecallGroup (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class SaveRecallGroup
    {
        public static object ApplicationState { get; set; }
        public static object ILC_MeasurementSetup { get; set; }
        public static object None { get; set; }
    }
}
