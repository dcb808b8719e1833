// Stand-in for the host platform's services: WLAN11AC20MInterface (Keysight.Instrument).
namespace Keysight.Instrument
{
    public class WLAN11AC20MInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::Agilent.Vsa.Measurement.Interop.WLANSemInterface SEM { get; set; }
        public global::Keysight.Dac.SpectrumInterface Spectrum { get; set; }
        public global::Keysight.Measurement.TxPowerInterface TxPower { get; set; }
        public global::BriroDor.MAC.WLANEVMInterface WLANEVM { get; set; }
    }
}
