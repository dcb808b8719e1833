// Stand-in for the host platform's physics and hardware layer: DecibelDataElement (BriroDor.InstrumentGui.Shared).
namespace BriroDor.InstrumentGui.Shared
{
    public class DecibelDataElement
    {
    }
}
