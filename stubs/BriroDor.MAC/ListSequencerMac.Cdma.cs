// Stand-in for the host platform's measurement engines and signal processing: ListSequencerMac (BriroDor.MAC), the
// measurements of a cdma2000 or 1xEV-DO acquisition's step that its mode interface sets up: ACP (bit 0x200) from the
// simulated spectrum over the leased ACP's channels and offsets, as of a W-CDMA step (its SEM, bit 0x400, is made
// with the W-CDMA and WLAN ones); rho (0x1000: cdma2000 RHO, 1xEV-DO TRHO) and the cdma2000 QPSK EVM (0x2000) as an
// ideal signal gives them: rho and EVM from the signal to noise in the channel (1.25 times the chip rate), the
// frequency error against the tuning, the power from the signal, no I/Q origin offset and no code domain error.
namespace BriroDor.MAC
{
    public partial class ListSequencerMac
    {
        void CdmaStep(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            bool evdo = acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.EvDO;
            if (!evdo && acquisition.RadioStandard != BriroDor.Types.ListSequencerRadioStandard.CDMA2K) return;
            if ((step.MeasurementBitmap & 0x200) != 0) StepAcp(acquisition, step, evdo ? Evdo.Acp : Cdma2k.Acp);
            double chipRate = evdo ? Evdo.TRho.EvdoTRhoSignalChipRate : Cdma2k.CdmaRho.CdmaRhoSignalChipRate;
            double band = 1.25 * (chipRate > 0 ? chipRate : 1.2288e6), mer = IdealModulation.MerDb(acquisition.Frequency, band);
            double rho = 1 / (1 + System.Math.Pow(10, -mer / 10)), evm = IdealModulation.EvmPercent(mer), power = IdealModulation.PowerDbm(acquisition.Frequency, band);
            bool inChannel = System.Math.Abs(SimulatedInput.CarrierHz - acquisition.Frequency) <= band / 2;
            double error = inChannel ? IdealModulation.FrequencyErrorHz(acquisition.Frequency) : 0;
            if ((step.MeasurementBitmap & 0x1000) != 0 && !evdo)
            {
                var m = NewMeasurement(step, 0x1000, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy);
                m.ModeName = "CDMA2k Mode";
                foreach (var result in new[] { ListSequencerC2KModAccResults.Rho, ListSequencerC2KModAccResults.SequencerResult_RhoWithPilot, ListSequencerC2KModAccResults.SequencerResult_RhoWithoutPilot })
                    m.Results[(int)result] = rho;
                foreach (var result in new[] { ListSequencerC2KModAccResults.RmsEvm, ListSequencerC2KModAccResults.PeakEvm, ListSequencerC2KModAccResults.SequencerResult_WcdmaRms, ListSequencerC2KModAccResults.SequencerResult_WcdmaPeak })
                    m.Results[(int)result] = evm;
                m.Results[(int)ListSequencerC2KModAccResults.MagnitudeError] = IdealModulation.MagErrorPercent(mer);
                m.Results[(int)ListSequencerC2KModAccResults.PhaseError] = IdealModulation.PhaseErrorDeg(mer);
                foreach (var result in new[] { ListSequencerC2KModAccResults.FreqError, ListSequencerC2KModAccResults.SequencerResult_C2kPrimaryFreqError, ListSequencerC2KModAccResults.SequencerResult_C2kSecondaryFreqError })
                    m.Results[(int)result] = error;
                foreach (var result in new[] { ListSequencerC2KModAccResults.PkCde, ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorDbWithPilot, ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorDbWithoutPilot,
                    ListSequencerC2KModAccResults.IqOffset, ListSequencerC2KModAccResults.SequencerResult_IqOriginOffset })
                    m.Results[(int)result] = IdealModulation.NoOffsetDb;
                if (!inChannel) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
            }
            if ((step.MeasurementBitmap & 0x1000) != 0 && evdo)
            {
                var m = NewMeasurement(step, 0x1000, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy);
                m.ModeName = "EVDO Mode";
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.Rho] = rho;
                foreach (var result in new[] { BriroDor.Dsp.ListSequencer1xEvdoModAccResults.RmsEvm, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.PeakEvm,
                    BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Message_EVM, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Message_MaxavgEVM, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Message_MaxEVM,
                    BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_EVM, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_MaxavgEVM, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_MaxEVM,
                    BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_EVM, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_MaxavgEVM, BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_MaxEVM })
                    m.Results[(int)result] = evm;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.MagError] = IdealModulation.MagErrorPercent(mer);
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.PhaseError] = IdealModulation.PhaseErrorDeg(mer);
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.FreqError] = error;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_FrequencyErr_Hz] = error;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.SequencerResult_FrequencyErr_ppm] = error / acquisition.Frequency * 1e6;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.PeakCde] = IdealModulation.NoOffsetDb;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.IqOffset] = IdealModulation.NoOffsetDb;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.TotalPower] = power;
                m.Results[(int)BriroDor.Dsp.ListSequencer1xEvdoModAccResults.PilotPower] = power;
                if (!inChannel) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
            }
            if ((step.MeasurementBitmap & 0x2000) != 0 && !evdo)
            {
                var m = NewMeasurement(step, 0x2000, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_QPSK_EVM);
                double qpskBand = Cdma2k.EvmQ.QpskEvmSymbolRate > 0 ? 1.25 * Cdma2k.EvmQ.QpskEvmSymbolRate : band, qpskEvm = IdealModulation.EvmPercent(IdealModulation.MerDb(acquisition.Frequency, qpskBand));
                foreach (var result in new[] { ListSequencerQpskEvmResults.SequencerResult_RmsEvmWithoutDelay, ListSequencerQpskEvmResults.SequencerResult_RmsEvmWithDelay,
                    ListSequencerQpskEvmResults.SequencerResult_PeakMevmWithoutDelay, ListSequencerQpskEvmResults.SequencerResult_PeakMevmWithDelay,
                    ListSequencerQpskEvmResults.SequencerResult_RmsMevmWithoutDelay, ListSequencerQpskEvmResults.SequencerResult_RmsMevmWithDelay })
                    m.Results[(int)result] = qpskEvm;
                m.Results[(int)ListSequencerQpskEvmResults.FreqError] = error;
                m.Results[(int)ListSequencerQpskEvmResults.SequencerResult_IqOriginOffset] = IdealModulation.NoOffsetDb;
                if (!inChannel) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
            }
        }
    }
}
