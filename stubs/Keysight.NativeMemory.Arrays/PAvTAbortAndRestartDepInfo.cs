// Stand-in for the host platform's services: PAvTAbortAndRestartDepInfo (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class PAvTAbortAndRestartDepInfo
    {
    }
}
