// Stand-in for the host platform's physics and hardware layer: DecibelDataElement (BriroDor.InstrumentGui.Shared).
namespace BriroDor.InstrumentGui.Shared
{
    public class DecibelDataElement
    {
        public DecibelDataElement(int a0) { }
        public DecibelDataElement() { }
    }
}
