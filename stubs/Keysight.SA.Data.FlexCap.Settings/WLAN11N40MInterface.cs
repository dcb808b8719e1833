// Stand-in for the host platform's data model: WLAN11N40MInterface (Keysight.SA.Data.FlexCap.Settings).
namespace Keysight.SA.Data.FlexCap.Settings
{
    public class WLAN11N40MInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::Agilent.Vsa.Measurement.Interop.WLANSemInterface SEM { get; set; }
        public global::Keysight.Dac.SpectrumInterface Spectrum { get; set; }
        public global::Keysight.Measurement.TxPowerInterface TxPower { get; set; }
        public global::BriroDor.MAC.WLANEVMInterface WLANEVM { get; set; }
    }
}
