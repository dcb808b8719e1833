// Stand-in for the host platform's measurement engines and signal processing: BluetoothInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class BluetoothInterface : ModeInterfaceBase
    {
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BluetoothEvm { get; set; }
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BtAcp { get; set; }
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BtIbem { get; set; }
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BtIbsp { get; set; }
        public BriroDor.MAC.Sequencer.ObwInterface BtObw { get; set; }
        public BluetoothInterface() { }
    }
}
