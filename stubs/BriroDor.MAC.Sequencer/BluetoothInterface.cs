// Stand-in for the host platform's measurement engines and signal processing: BluetoothInterface (BriroDor.MAC.Sequencer).
// The list sequencer engine's Bluetooth mode interface: one interface a measurement, which the leased Bluetooth measurements set up.
namespace BriroDor.MAC.Sequencer
{
    public class BluetoothInterface : ModeInterfaceBase
    {
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BluetoothEvm { get; set; } = new BriroDor.MAC.BluetoothEvmInterface();
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BtAcp { get; set; } = new BriroDor.Types.BtAcpInterface();
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BtIbem { get; set; } = new BriroDor.MAC.Sequencer.BtIbemInterface();
        public BriroDor.MAC.Sequencer.MeasInterfaceBase BtIbsp { get; set; } = new BriroDor.MAC.BtIbspInterface();
        public BriroDor.MAC.Sequencer.ObwInterface BtObw { get; set; } = new BriroDor.MAC.Sequencer.ObwInterface();
        public BluetoothInterface() { }
    }
}
