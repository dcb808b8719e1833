// Stand-in for the host platform's measurement engines and signal processing: ListSequencerMac (BriroDor.MAC), the
// measurements of an LTE FDD or TDD acquisition's step that its LTE mode interface sets up: ACP (bit 0x200) and SEM
// (0x400) from the simulated spectrum over the leased measurements' channels, offsets and limits (as a W-CDMA step's);
// modulation accuracy (0x1000) as an ideal LTE signal at the simulated carrier gives it (its EVM from the signal to noise
// in the leased ACP's carrier bandwidth, its frequency error against the tuning); of a TDD step its power vs time (0x10)
// over the leased PvT's information bandwidth: the simulated carrier is continuous, so its power is on all the time,
// with no ramps, and its off power is the on power.
namespace BriroDor.MAC
{
    public partial class ListSequencerMac
    {
        static bool IsLte(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition) =>
            acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_FDD || acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_TDD;

        void LteSteps(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (!IsLte(acquisition)) return;
            bool tdd = acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_TDD;
            var acp = tdd ? LteTdd.Acp : LteFdd.Acp;
            if ((step.MeasurementBitmap & 0x200) != 0) StepAcp(acquisition, step, acp);
            // The carrier's bandwidth: the leased ACP's first carrier's integration bandwidth (a 10 MHz carrier's where it has none).
            double band = 9e6;
            if (acp.ChannelParametersTable != null)
                foreach (AcpChannelParameters channel in acp.ChannelParametersTable.Values)
                    if (channel.IsCarrier && channel.IntegBW > 0) { band = channel.IntegBW; break; }
            bool inBand = System.Math.Abs(SimulatedInput.CarrierHz - acquisition.Frequency) <= band / 2;
            if ((step.MeasurementBitmap & 0x1000) != 0)
            {
                var m = new BriroDor.Data.LteEvmMeasDescriptorBase { AnalysisStep = step, NumericMeasurementType = BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy, MeasurementIntegrity = BriroDor.MAC.IntegrityResult.Valid };
                m.MeasurementName = m.NumericMeasurementType.ToString();
                m.ModeName = tdd ? "LTE TDD Mode" : "LTE FDD Mode";
                step.Measurements[0x1000] = m;
                double mer = IdealModulation.MerDb(acquisition.Frequency, band), evm = IdealModulation.EvmPercent(mer);
                foreach (var result in new[] { ListSequencerLteEvmResults.SequencerResult_RmsEvmDmrs, ListSequencerLteEvmResults.SequencerResult_RmsEvmDataWithDecisionOffset,
                    ListSequencerLteEvmResults.SequencerResult_RmsEvmDataWithoutDecisionOffset, ListSequencerLteEvmResults.SequencerResult_PeakEvmDmrs,
                    ListSequencerLteEvmResults.SequencerResult_PeakEvmDataWithDecisionOffset, ListSequencerLteEvmResults.SequencerResult_PeakEvmDataWithoutDecisionOffset,
                    ListSequencerLteEvmResults.MAC_TESTMETRICS_LTE_RMSEVM, ListSequencerLteEvmResults.MAC_TESTMETRICS_LTE_PEAKEVM })
                    m.Results[(int)result] = evm;
                m.Results[(int)ListSequencerLteEvmResults.SequencerResult_RmsMagErr] = m.Results[(int)ListSequencerLteEvmResults.SequencerResult_PeakMagErr] = IdealModulation.MagErrorPercent(mer);
                m.Results[(int)ListSequencerLteEvmResults.SequencerResult_RmsPhaseErr] = m.Results[(int)ListSequencerLteEvmResults.SequencerResult_PeakPhaseErr] = IdealModulation.PhaseErrorDeg(mer);
                double error = inBand ? IdealModulation.FrequencyErrorHz(acquisition.Frequency) : 0;
                m.Results[(int)ListSequencerLteEvmResults.SequencerResult_MaxFreqErr] = m.Results[(int)ListSequencerLteEvmResults.MAC_TESTMETRICS_LTE_FREQERROR] = error;
                m.Results[(int)ListSequencerLteEvmResults.SequencerResult_IqOriginOffset] = m.Results[(int)ListSequencerLteEvmResults.MAC_TESTMETRICS_LTE_IQOFFSET] = IdealModulation.NoOffsetDb;
                m.Results[(int)ListSequencerLteEvmResults.MAC_TESTMETRICS_LTE_OVERALLTXPOWER] = BandDbm(acquisition.Frequency, band, band / 100, 1);
                if (!inBand) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
            }
            if (tdd && (step.MeasurementBitmap & 0x10) != 0)
            {
                var pvt = LteTdd.Pvt;
                var m = new BriroDor.Physics.LteTddPvtMeasDescriptor { AnalysisStep = step, NumericMeasurementType = BriroDor.Types.ListSequencerMeasBitMap.PVT, MeasurementIntegrity = BriroDor.MAC.IntegrityResult.Valid, ModeName = "LTE TDD Mode" };
                m.MeasurementName = m.NumericMeasurementType.ToString();
                step.Measurements[0x10] = m;
                double info = pvt.InfoBW > 0 ? pvt.InfoBW : band, power = BandDbm(acquisition.Frequency, info, info / 100, 1);
                foreach (var result in new[] { BriroDor.Graph.ListSequencerLteTddPvtResults.OnPowerAverage, BriroDor.Graph.ListSequencerLteTddPvtResults.OnPowerMinimum,
                    BriroDor.Graph.ListSequencerLteTddPvtResults.OnPowerMaximum, BriroDor.Graph.ListSequencerLteTddPvtResults.AvgUsefulBurstPower,
                    BriroDor.Graph.ListSequencerLteTddPvtResults.MinUsefulBurstPower, BriroDor.Graph.ListSequencerLteTddPvtResults.MaxUsefulBurstPower,
                    BriroDor.Graph.ListSequencerLteTddPvtResults.OffPowerBeforeAverage, BriroDor.Graph.ListSequencerLteTddPvtResults.OffPowerAfterAverage })
                    m.Results[(int)result] = power;
                // The off power's limit: the base station's or the mobile's, the lower where both are set.
                double limit = System.Math.Min(pvt.BTSOffPowerLimit != 0 ? pvt.BTSOffPowerLimit : double.MaxValue, pvt.UEOffPowerLimit != 0 ? pvt.UEOffPowerLimit : double.MaxValue);
                bool pass = power <= limit;
                m.Results[(int)BriroDor.Graph.ListSequencerLteTddPvtResults.OffPowerBeforeLimitResult] = m.Results[(int)BriroDor.Graph.ListSequencerLteTddPvtResults.OffPowerAfterLimitResult] = pass ? 0 : 1;
                m.Results[(int)BriroDor.Graph.ListSequencerLteTddPvtResults.PassFail] = pass ? 0 : 1;
                m.Results[(int)BriroDor.Graph.ListSequencerLteTddPvtResults.BurstWidthAverage] = step.MeasurementInterval;
                if (!pass) step.AnalysisStepPassFail = acquisition.AcquisitionPassFail = Sequence.SequencePassFail = BriroDor.MAC.MeasurementResult.Fail;
                if (!inBand) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
            }
        }
    }
}
