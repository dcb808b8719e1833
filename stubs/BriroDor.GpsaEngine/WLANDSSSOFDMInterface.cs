// Stand-in for the host platform's measurement engines and signal processing: WLANDSSSOFDMInterface (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class WLANDSSSOFDMInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public Agilent.Vsa.Measurement.Interop.WLANSemInterface SEM { get; set; }
        public Keysight.Dac.SpectrumInterface Spectrum { get; set; }
        public Keysight.Measurement.TxPowerInterface TxPower { get; set; }
        public BriroDor.MAC.WLANEVMInterface WLANEVM { get; set; }
    }
}
