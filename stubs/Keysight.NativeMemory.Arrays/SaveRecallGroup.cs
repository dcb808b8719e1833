// Stand-in for the host platform's services: SaveRecallGroup (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public enum SaveRecallGroup
    {
        ApplicationState,
        ILC_MeasurementSetup,
        None,
    }
}
