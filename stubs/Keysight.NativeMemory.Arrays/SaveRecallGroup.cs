// Stand-in for the host platform's services: SaveRecallGroup (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class SaveRecallGroup
    {
    }
}
