// Stand-in for the host platform's measurement engines and signal processing: RadioStandardPvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RadioStandardPvT
    {
        public void SetRadioStdPreset(object p0, object p1, object p2, bool p3) { }
        public void SetRadioStdPresetForWiMAXOFDMA(BriroDor.Types.WimaxOfdmaRadioStandard p0, Keysight.SA.Data.WimaxOfdmaPredefBW05 p1, Keysight.SA.Data.WimaxOfdmaPredefWibro p2, bool p3) { }
        public RadioStandardPvT(object p0) { }
        public RadioStandardPvT(object p0, object p1) { }
        public RadioStandardPvT() { }
        public RadioStandardPvT(object p0, BriroDor.Application.IApplication p1) { }
    }
}
