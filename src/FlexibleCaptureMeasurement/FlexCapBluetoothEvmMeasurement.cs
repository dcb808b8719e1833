/*
 * Copies Bluetooth EVM settings from the parameter dictionary m_Dict into the
 * BluetoothEvmInterface that the constructor casts from the MAC interface. Initialize caches
 * nothing, so SetupToMac reads every value from m_Dict on each call. SetupToMac first maps the
 * averaging type. It then takes one of two branches on RadioMode: EDR or anything else. The
 * branches set different power-window markers, filtering and iteration settings. After either
 * branch, the same block of upper and lower limit values is copied across unchanged.
 */
using Keysight.SA.Data;

using BriroDor.Interop;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.MAC.Sequencer;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class FlexCapBluetoothEvmMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// The same object the constructor received, held with its Bluetooth-specific type so
        /// SetupToMac can set the EVM properties.
        /// </summary>
        BluetoothEvmInterface m_BluetoothInterface;

        public FlexCapBluetoothEvmMeasurement(MeasInterfaceBase macInterface)
            : base("TX", macInterface)
        {
            // The cast throws InvalidCastException if the MAC interface passed in is not a
            // BluetoothEvmInterface.
            m_BluetoothInterface = (BluetoothEvmInterface)macInterface;
        }

        /// <summary>
        /// Left empty because SetupToMac fetches each value from m_Dict directly and keeps no
        /// parameter handles.
        /// </summary>
        protected override void Initialize() { }

        public override void SetupToMac()
        {
            // RadioMode only chooses between the EDR branch and the other branch below.
            BtModeStateFactory.RadioStd RadioMode = (BtModeStateFactory.RadioStd)DDUtil.ExtractEnumVal(m_Dict, "RadioMode");
            Averaging.AverageType AverageType_ = (Averaging.AverageType)DDUtil.ExtractEnumVal(m_Dict, "AverageType");

            // A value of 0, Maximum, Minimum or anything else is handled here, and every value
            // except Maximum and Minimum ends up as LinearRms.
            if ((int)AverageType_ == 0)
                m_BluetoothInterface.AverageMethod = AveragingMethod.LinearRms;
            else if (AverageType_ == Averaging.AverageType.Maximum)
                m_BluetoothInterface.AverageMethod = AveragingMethod.Maximum;
            else if (AverageType_ == Averaging.AverageType.Minimum)
                m_BluetoothInterface.AverageMethod = AveragingMethod.Minimum;
            else
                m_BluetoothInterface.AverageMethod = AveragingMethod.LinearRms;

            // Both output-power markers are read for every mode but used only in the non-EDR
            // branch. The "stop" value is kept as a position, and the interval is derived from it
            // later as stop minus start.
            double GfskPowerMeasurementOffset_ = DDUtil.ExtractDoubleVal(m_Dict, "OutputPowerStartMarker");
            double GfskPowerMeasurementInterval_ = DDUtil.ExtractDoubleVal(m_Dict, "OutputPowerStopMarker");
            // The GFSK and DPSK marker pairs are read for every mode but used only in the EDR
            // branch.
            double gfskStartMarker_ = DDUtil.ExtractDoubleVal(m_Dict, "GFSKStartMarker");
            double gfskStopMarker_ = DDUtil.ExtractDoubleVal(m_Dict, "GFSKStopMarker");
            double dpskStartMarker_ = DDUtil.ExtractDoubleVal(m_Dict, "DPSKStartMarker");
            double dpskStopMarker_ = DDUtil.ExtractDoubleVal(m_Dict, "DPSKStopMarker");

            if (RadioMode == BtModeStateFactory.RadioStd.EDR)
            {
                m_BluetoothInterface.FlexModulationFormat = "PI_OVER4_DQPSK";
                m_BluetoothInterface.CodeWordLength = 2;
                m_BluetoothInterface.BlueToothPacketType = 1;
                m_BluetoothInterface.BlueToothMeasurementType = 31;
                // Measurement filtering is off in this branch and on in the other. Format, code
                // word length, packet type and measurement type are the same in both branches.
                m_BluetoothInterface.BlueToothMeasurementFilteringOn = false;
                m_BluetoothInterface.BlueToothPowerMeasurementFilteringOn = true;
                // I/Q offset compensation is set only for EDR. The other branch leaves whatever
                // value the interface already holds.
                m_BluetoothInterface.CompensateIQOffset = DDUtil.ExtractBoolVal(m_Dict, "IQCompensation");
                // The iteration count comes from the dictionary only for EDR. The other branch
                // fixes it at 1.
                m_BluetoothInterface.IterationNumber = DDUtil.ExtractIntVal(m_Dict, "Iterationnumber");
                m_BluetoothInterface.BlueToothPNSequenceLength = DDUtil.ExtractIntVal(m_Dict, "BlueToothPNSequenceLength");
                // Markers are divided by 100 to give an offset and a length. For example, start 10
                // and stop 60 give offset 0.1 and interval (60 - 10) / 100 = 0.5.
                m_BluetoothInterface.GfskPowerMeasurementOffset = (double)gfskStartMarker_ / 100;
                m_BluetoothInterface.GfskPowerMeasurementInterval = (double)(gfskStopMarker_ - gfskStartMarker_) / 100;
                // The DPSK window uses the same start/stop-to-offset/length conversion. It is
                // written only in the EDR branch.
                m_BluetoothInterface.DpskPowerMeasurementOffset = (double)dpskStartMarker_ / 100;
                m_BluetoothInterface.DpskPowerMeasurementInterval = (double)(dpskStopMarker_ - dpskStartMarker_) / 100;
                m_BluetoothInterface.BlueToothSearchDesiredPattern = DDUtil.ExtractBoolVal(m_Dict, "BlueToothSearchDesiredPattern");
            }
            else
            {
                m_BluetoothInterface.FlexModulationFormat = "PI_OVER4_DQPSK";
                m_BluetoothInterface.CodeWordLength = 2;
                m_BluetoothInterface.BlueToothPacketType = 1;
                m_BluetoothInterface.BlueToothMeasurementType = 31;
                m_BluetoothInterface.BlueToothMeasurementFilteringOn = true;
                m_BluetoothInterface.BlueToothPowerMeasurementFilteringOn = true;
                m_BluetoothInterface.IterationNumber = 1;
                m_BluetoothInterface.BlueToothPNSequenceLength = DDUtil.ExtractIntVal(m_Dict, "BlueToothPNSequenceLength");
                // The non-EDR GFSK window comes from the output-power markers rather than the GFSK
                // markers. For example, start 20 and stop 80 give offset 0.2 and interval 0.6. The
                // DPSK window is not written here.
                m_BluetoothInterface.GfskPowerMeasurementOffset = GfskPowerMeasurementOffset_ / 100; ;
                m_BluetoothInterface.GfskPowerMeasurementInterval = (GfskPowerMeasurementInterval_ - GfskPowerMeasurementOffset_) / 100;
                m_BluetoothInterface.BlueToothSearchDesiredPattern = DDUtil.ExtractBoolVal(m_Dict, "BlueToothSearchDesiredPattern");
                // The resample ratio is set only outside EDR. The EDR branch leaves the
                // interface's current value in place.
                m_BluetoothInterface.BlueToothULPResampleRatio = 10;
            }

            // From here on the limit settings are copied for every radio mode, each value passed
            // through exactly as stored in m_Dict.
            m_BluetoothInterface.LimitTestState = DDUtil.ExtractBoolVal(m_Dict, "LimitTestState");
            m_BluetoothInterface.AvgPowerUpper = DDUtil.ExtractDoubleVal(m_Dict, "AvgPowerUpper");
            m_BluetoothInterface.AvgPowerLower = DDUtil.ExtractDoubleVal(m_Dict, "AvgPowerLower");
            m_BluetoothInterface.PeakPowerUpper = DDUtil.ExtractDoubleVal(m_Dict, "PeakPowerUpper");
            m_BluetoothInterface.ICFTUpper = DDUtil.ExtractDoubleVal(m_Dict, "ICFTUpper");
            m_BluetoothInterface.ICFTLower = DDUtil.ExtractDoubleVal(m_Dict, "ICFTLower");
            m_BluetoothInterface.DF1AvgUpper = DDUtil.ExtractDoubleVal(m_Dict, "DF1AvgUpper");
            m_BluetoothInterface.DF1AvgLower = DDUtil.ExtractDoubleVal(m_Dict, "DF1AvgLower");
            m_BluetoothInterface.DF2MaxLower = DDUtil.ExtractDoubleVal(m_Dict, "DF2MaxLower");
            m_BluetoothInterface.DF2DF1RatioLower = DDUtil.ExtractDoubleVal(m_Dict, "DF2DF1RatioLower");
            m_BluetoothInterface.DH1DriftUpper = DDUtil.ExtractDoubleVal(m_Dict, "DH1DriftUpper");
            m_BluetoothInterface.DH1DriftLower = DDUtil.ExtractDoubleVal(m_Dict, "DH1DriftLower");
            m_BluetoothInterface.DH1DriftRateUpper = DDUtil.ExtractDoubleVal(m_Dict, "DH1DriftRateUpper");
            m_BluetoothInterface.DH1DriftRateLower = DDUtil.ExtractDoubleVal(m_Dict, "DH1DriftRateLower");
            m_BluetoothInterface.DH3DriftUpper = DDUtil.ExtractDoubleVal(m_Dict, "DH3DriftUpper");
            m_BluetoothInterface.DH3DriftLower = DDUtil.ExtractDoubleVal(m_Dict, "DH3DriftLower");
            m_BluetoothInterface.DH3DriftRateUpper = DDUtil.ExtractDoubleVal(m_Dict, "DH3DriftRateUpper");
            m_BluetoothInterface.DH3DriftRateLower = DDUtil.ExtractDoubleVal(m_Dict, "DH3DriftRateLower");
            m_BluetoothInterface.DH5DriftUpper = DDUtil.ExtractDoubleVal(m_Dict, "DH5DriftUpper");
            m_BluetoothInterface.DH5DriftLower = DDUtil.ExtractDoubleVal(m_Dict, "DH5DriftLower");
            m_BluetoothInterface.DH5DriftRateUpper = DDUtil.ExtractDoubleVal(m_Dict, "DH5DriftRateUpper");
            m_BluetoothInterface.DH5DriftRateLower = DDUtil.ExtractDoubleVal(m_Dict, "DH5DriftRateLower");
            m_BluetoothInterface.LEDriftUpper = DDUtil.ExtractDoubleVal(m_Dict, "LEDriftUpper");
            m_BluetoothInterface.LEDriftLower = DDUtil.ExtractDoubleVal(m_Dict, "LEDriftLower");
            m_BluetoothInterface.LEDriftRateUpper = DDUtil.ExtractDoubleVal(m_Dict, "LEDriftRateUpper");
            m_BluetoothInterface.LEDriftRateLower = DDUtil.ExtractDoubleVal(m_Dict, "LEDriftRateLower");
            m_BluetoothInterface.RelPowerUpper = DDUtil.ExtractDoubleVal(m_Dict, "RelPowerUpper");
            m_BluetoothInterface.RelPowerLower = DDUtil.ExtractDoubleVal(m_Dict, "RelPowerLower");
            m_BluetoothInterface.FreqOffsetWIUpper = DDUtil.ExtractDoubleVal(m_Dict, "FreqOffsetWIUpper");
            m_BluetoothInterface.FreqOffsetWILower = DDUtil.ExtractDoubleVal(m_Dict, "FreqOffsetWILower");
            m_BluetoothInterface.FreqOffsetWOUpper = DDUtil.ExtractDoubleVal(m_Dict, "FreqOffsetWOUpper");
            m_BluetoothInterface.FreqOffsetWOLower = DDUtil.ExtractDoubleVal(m_Dict, "FreqOffsetWOLower");
            m_BluetoothInterface.TotalFreqOffsetUpper = DDUtil.ExtractDoubleVal(m_Dict, "TotalFreqOffsetUpper");
            m_BluetoothInterface.TotalFreqOffsetLower = DDUtil.ExtractDoubleVal(m_Dict, "TotalFreqOffsetLower");
            m_BluetoothInterface.RmsDevmDQPSKUpper = DDUtil.ExtractDoubleVal(m_Dict, "RmsDevmDQPSKUpper");
            m_BluetoothInterface.RmsDevmD8PSKUpper = DDUtil.ExtractDoubleVal(m_Dict, "RmsDevmD8PSKUpper");
            m_BluetoothInterface.PeakDevmDQPSKUpper = DDUtil.ExtractDoubleVal(m_Dict, "PeakDevmDQPSKUpper");
            m_BluetoothInterface.PeakDevmD8PSKUpper = DDUtil.ExtractDoubleVal(m_Dict, "PeakDevmD8PSKUpper");
            m_BluetoothInterface.Pcnt99DevmDQPSKUpper = DDUtil.ExtractDoubleVal(m_Dict, "Pcnt99DevmDQPSKUpper");
            m_BluetoothInterface.Pcnt99DevmD8PSKUpper = DDUtil.ExtractDoubleVal(m_Dict, "Pcnt99DevmD8PSKUpper");
        }
    }
}
