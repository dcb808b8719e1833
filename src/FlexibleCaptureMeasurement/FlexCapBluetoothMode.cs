// platform includes
using BriroDor.MAC.Sequencer;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    // This class is too small and trivial. We need to have a mode class so sequence can be properly initialized for each mode.
    // Since both FlexCapCommon and mode classes need to deal with mode, individual mode classes have to be seperate classes to avoid recursive problem
   internal class FlexCapBluetoothMode : FlexCapLeasedModeBase
    {
        public FlexCapBluetoothMode(BluetoothInterface BluetoothInterface)
            :base("Bluetooth", BluetoothInterface)
        {
        }
        /// <summary>
        /// Registers the five Bluetooth measurements with no licence check and no mode-specific
        /// setup override.
        /// </summary>
        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            // The cast yields null for a non-Bluetooth interface, and the first member access
            // would then throw.
            BluetoothInterface BluetoothSequencer = modeInterface as BluetoothInterface;

            AddMeas(new FlexCapBtAcpMeasurement(BluetoothSequencer.BtAcp));
            AddMeas(new FlexCapBluetoothEvmMeasurement(BluetoothSequencer.BluetoothEvm));
            // OBW reuses the shared class, fed by the Bluetooth-specific BtObw interface.
            AddMeas(new FlexCapObwMeasurement(BluetoothSequencer.BtObw));
            AddMeas(new FlexCapBtIbemMeasurement(BluetoothSequencer.BtIbem));
            AddMeas(new FlexCapBtIbspMeasurement(BluetoothSequencer.BtIbsp));
        }
    }
}
