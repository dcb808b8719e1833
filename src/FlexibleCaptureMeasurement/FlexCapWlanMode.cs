// platform includes
using BriroDor.MAC.Sequencer;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    // This class is too small and trivial. We need to have a mode class so sequence can be properly initialized for each mode.
    // Since both FlexCapCommon and mode classes need to deal with mode, individual mode classes have to be seperate classes to avoid recursive problem
    internal class FlexCapWlanMode : FlexCapLeasedModeBase
    {
        public FlexCapWlanMode(WlanInterface wlanInterface)
            :base("WLAN", wlanInterface)
        {

        }
        /// <summary>
        /// The switched-MIMO EVM measurement is registered only when
        /// CheckSwitchMimoAvailable(false) returns true. SEM, OBW and EVM are always added.
        /// </summary>
        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            // The cast yields null for a non-WLAN interface, and the first member access would
            // then throw.
            WlanInterface wlanSequencer = modeInterface as WlanInterface;
            AddMeas(new FlexCapWlanSemMeasurement(wlanSequencer.Sem));
            AddMeas(new FlexCapObwMeasurement(wlanSequencer.Obw));
            AddMeas(new FlexCapWlanEvmMeasurement(wlanSequencer.WlanEvm));
            if (FlexCapCommonFunctions.CheckSwitchMimoAvailable(false))
            {
                AddMeas(new FlexCapWlanSwitchMimoEvmMeasurement(wlanSequencer.EvmMimo));
            }
        }
    }
}
