// Stand-in for the host platform's data model: WLAN11BGInterface (BriroDor.Data).
namespace BriroDor.Data
{
    public class WLAN11BGInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::Keysight.Measurement.TxPowerInterface TxPower { get; set; }
        public global::Keysight.Dac.SpectrumInterface Spectrum { get; set; }
        public global::BriroDor.MAC.WLANEVMInterface WLANEVM { get; set; }
        public global::Agilent.Vsa.Measurement.Interop.WLANSemInterface SEM { get; set; }
    }
}
