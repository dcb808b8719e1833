// Stand-in for the host platform's services: DecibelDataElement (BriroDor.InstrumentGui.Shared), a setting in dB.
namespace BriroDor.InstrumentGui.Shared
{
    public class DecibelDataElement : global::Keysight.Ccl.Api.UI.DoubleDataElement
    {
        public DecibelDataElement(double value) : base(value, null) { }
        public DecibelDataElement() { }
    }
}
