// Stand-in for the host platform's measurement engines and signal processing: RadioStandardPvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RadioStandardPvT
    {
        public void SetRadioStdPreset(object radioStandard, object ieee802_16e2005Profile, object wibroProfile, bool p3) { }
        public void SetRadioStdPresetForWiMAXOFDMA(BriroDor.Types.WimaxOfdmaRadioStandard radioStandard, Keysight.SA.Data.WimaxOfdmaPredefBW05 ieee802_16e2005Profile, Keysight.SA.Data.WimaxOfdmaPredefWibro wibroProfile, bool p3) { }
        public RadioStandardPvT(object measurement) { }
        public RadioStandardPvT(object measurement, object parentApplication) { }
        public RadioStandardPvT() { }
        public RadioStandardPvT(object measurement, BriroDor.Application.IApplication parentApplication) { }
    }
}
