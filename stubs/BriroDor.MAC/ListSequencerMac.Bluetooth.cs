// Stand-in for the host platform's measurement engines and signal processing: ListSequencerMac (BriroDor.MAC), its
// Bluetooth steps. The spectrum measurements (ACP, in-band emission, in-band spurious) take the powers of the simulated
// spectrum in the 1 MHz channels around the acquisition that the leased measurement sets up; the transmit analysis
// (modulation) is a plain stand-in: the carrier's power and frequency offset, no drift, and the nominal deviation of an
// ideal basic-rate signal (modulation index 0.32 at 1 Msymbol/s).
namespace BriroDor.MAC
{
    public partial class ListSequencerMac
    {
        const double BtChannelHz = 1e6, BtIdealDeviationHz = 160e3;

        // ACP of a Bluetooth step (bit 0x200), read under its mode.
        void MakeBluetoothAcp(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (acquisition.RadioStandard != BriroDor.Types.ListSequencerRadioStandard.BLUETOOTH || (step.MeasurementBitmap & 0x200) == 0) return;
            var m = NewMeasurement(step, 0x200, BriroDor.Types.ListSequencerMeasBitMap.Optr);
            m.MeasurementName = BriroDor.Types.ListSequencerMeasBitMap.BluetoothAcp.ToString();
            m.ModeName = BriroDor.Types.FlexCapConstants.BT_MODE_NAME;
            BluetoothChannelPowers(m, acquisition, (BriroDor.Types.BtAcpInterface)Bluetooth.BtAcp, false);
        }

        // In-band emission of a Bluetooth step (bit 0x40000).
        void MakeBluetoothIbem(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (acquisition.RadioStandard != BriroDor.Types.ListSequencerRadioStandard.BLUETOOTH || (step.MeasurementBitmap & 0x40000) == 0) return;
            var m = NewMeasurement(step, 0x40000, BriroDor.Types.ListSequencerMeasBitMap.BtIbem);
            BluetoothChannelPowers(m, acquisition, (BriroDor.Types.BtAcpInterface)Bluetooth.BtIbem, false);
        }

        // In-band spurious of a Bluetooth step (bit 0x20000): the channels next to the transmit channel against its power
        // and the relative limit, the others against the near and far limits; no roll-off measured.
        void MakeBluetoothIbsp(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (acquisition.RadioStandard != BriroDor.Types.ListSequencerRadioStandard.BLUETOOTH || (step.MeasurementBitmap & 0x20000) == 0) return;
            var m = NewMeasurement(step, 0x20000, BriroDor.Types.ListSequencerMeasBitMap.BtIbsp);
            BluetoothChannelPowers(m, acquisition, (BriroDor.Types.BtAcpInterface)Bluetooth.BtIbsp, true);
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.AveragePowerAverage] = m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.AveragePowerBurst];
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.RollRate] = 0;
        }

        // The powers of the interface's channels (its span in 1 MHz channels, the transmit channel in the middle), the
        // transmit channel's power, the first lower channel's, the carrier's frequency offset and the limit test.
        void BluetoothChannelPowers(BriroDor.MAC.MeasurementDescriptorBase m, BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.Types.BtAcpInterface settings, bool relativeNext)
        {
            int channels = settings.TotalChannel > 0 ? settings.TotalChannel : 7, half = channels / 2;
            double span = channels * BtChannelHz, rbw = 100e3;
            double[] spectrum = SimulatedInput.SpectrumDbm(acquisition.Frequency, span, rbw, 100 * channels + 1);
            var powers = new float[channels];
            for (int i = 0; i < channels; i++)
                powers[i] = (float)SimulatedInput.BandPowerDbm(spectrum, acquisition.Frequency, span, rbw, 1.0, BtChannelHz, acquisition.Frequency + (i - half) * BtChannelHz);
            double reference = powers[half];
            bool fail = false;
            for (int i = 0; i < channels && settings.LimitTestState; i++)
            {
                int offset = System.Math.Abs(i - half);
                if (offset == 1 && relativeNext) fail |= powers[i] > reference + ((BriroDor.MAC.BtIbspInterface)settings).RelativeLimit;
                else if (offset == 2) fail |= powers[i] > settings.NearLimit;
                else if (offset >= 3) fail |= powers[i] > settings.FarLimit;
            }
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.Failed] = fail ? 1 : 0;
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.Passed] = fail ? 0 : 1;
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.AveragePowerBurst] = reference;
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.AveragePowerDwell] = reference;
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.FrequencyOffset] = BluetoothFrequencyOffset(acquisition);
            m.Results[(int)Keysight.SA.Data.ListSequencerBtPowerResults.AcpLo1] = half > 0 ? powers[half - 1] : reference;
            m.ResultArrays[(int)Keysight.SA.Data.ListSequencerBtPowerResults.AcpUp1] = powers;
            if (fail) m.AnalysisStep.AnalysisStepPassFail = acquisition.AcquisitionPassFail = Sequence.SequencePassFail = BriroDor.MAC.MeasurementResult.Fail;
        }

        // The transmit analysis of a Bluetooth step (bit 0x1000), read under its mode.
        void MakeBluetoothEvm(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (acquisition.RadioStandard != BriroDor.Types.ListSequencerRadioStandard.BLUETOOTH || (step.MeasurementBitmap & 0x1000) == 0) return;
            var m = NewMeasurement(step, 0x1000, BriroDor.Types.ListSequencerMeasBitMap.Optr);
            m.MeasurementName = BriroDor.Types.ListSequencerMeasBitMap.BluetoothEvm.ToString();
            m.ModeName = BriroDor.Types.FlexCapConstants.BT_MODE_NAME;
            double[] spectrum = SimulatedInput.SpectrumDbm(acquisition.Frequency, 3 * BtChannelHz, 100e3, 301);
            double Channel(int k) => SimulatedInput.BandPowerDbm(spectrum, acquisition.Frequency, 3 * BtChannelHz, 100e3, 1.0, BtChannelHz, acquisition.Frequency + k * BtChannelHz);
            double power = Channel(0), offset = BluetoothFrequencyOffset(acquisition);
            m.Results[(int)ListSequencerBluetoothEVMResults.FrequencyOffset] = offset;
            m.Results[(int)ListSequencerBluetoothEVMResults.TxPower] = power;
            m.Results[(int)ListSequencerBluetoothEVMResults.TxAcp] = System.Math.Max(Channel(-1), Channel(1));
            m.Results[(int)ListSequencerBluetoothEVMResults.TxAcpU] = Channel(1);
            m.Results[(int)ListSequencerBluetoothEVMResults.TxAcpL] = Channel(-1);
            m.Results[(int)ListSequencerBluetoothEVMResults.TxMaxPeakFrequencyDeviation] = BtIdealDeviationHz;
            m.Results[(int)ListSequencerBluetoothEVMResults.TxMinPeakFrequencyDeviation] = BtIdealDeviationHz;
            m.Results[(int)ListSequencerBluetoothEVMResults.TxAverageFrequencyDeviation] = BtIdealDeviationHz;
            m.Results[(int)ListSequencerBluetoothEVMResults.TxInitialFrequencyDeviation] = offset;
            m.Results[(int)ListSequencerBluetoothEVMResults.FrequencyRate] = 0;
            m.Results[(int)ListSequencerBluetoothEVMResults.EdrTxPower] = power;
            m.Results[(int)ListSequencerBluetoothEVMResults.EdrTxAcpU] = Channel(1);
            m.Results[(int)ListSequencerBluetoothEVMResults.EdrTxAcpL] = Channel(-1);
            foreach (var result in new[] { ListSequencerBluetoothEVMResults.EdrBased1MbpsFrequencyOffset, ListSequencerBluetoothEVMResults.EdrBased2MbpsFrequencyOffset,
                ListSequencerBluetoothEVMResults.EdrBased3MbpsFrequencyOffset, ListSequencerBluetoothEVMResults.EdrBasedWorstFrequencyOffset })
                m.Results[(int)result] = offset;
            m.Results[(int)ListSequencerBluetoothEVMResults.EdrBasedBestFrequency] = acquisition.Frequency + offset;
            if (System.Math.Abs(SimulatedInput.CarrierHz - acquisition.Frequency) > BtChannelHz / 2) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
        }

        // The carrier's offset from the tuning, where it lies in the transmit channel.
        static double BluetoothFrequencyOffset(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition) =>
            System.Math.Abs(SimulatedInput.CarrierHz - acquisition.Frequency) <= BtChannelHz / 2 ? SimulatedInput.CarrierHz - acquisition.Frequency : 0;
    }
}
