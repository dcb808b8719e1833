// Stand-in for the host platform's command (SCPI) and UI layer: WLAN11N20MInterface (Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis).
namespace Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis
{
    public class WLAN11N20MInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::Agilent.Vsa.Measurement.Interop.WLANSemInterface SEM { get; set; }
        public global::Keysight.Dac.SpectrumInterface Spectrum { get; set; }
        public global::Keysight.Measurement.TxPowerInterface TxPower { get; set; }
        public global::BriroDor.MAC.WLANEVMInterface WLANEVM { get; set; }
    }
}
