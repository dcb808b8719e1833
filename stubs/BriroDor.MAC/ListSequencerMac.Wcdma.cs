// Stand-in for the host platform's measurement engines and signal processing: ListSequencerMac (BriroDor.MAC), the
// measurements of a W-CDMA acquisition's step that its W-CDMA mode interface sets up: adjacent channel power (bit
// 0x200) and spectrum emission mask (0x400, and of a WLAN, cdma2000 or 1xEV-DO step) from the simulated spectrum over the leased
// measurements' channels and offsets; code domain power (0x4000), phase discontinuity (0x8000) and loop-back BER (0x100) as an ideal signal gives
// them (one code, no phase step, no bit error).
namespace BriroDor.MAC
{
    public partial class ListSequencerMac
    {
        static readonly string[] OffsetNumbers = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen" };

        static bool IsWcdmaStep(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step, int bit) =>
            acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WCDMA && (step.MeasurementBitmap & bit) != 0;

        // The power (dBm) of a band of the simulated spectrum around a frequency, seen at a resolution bandwidth.
        static double BandDbm(double center, double band, double rbw, double noiseBwRatio)
        {
            if (rbw <= 0) rbw = band / 100;
            int points = (int)System.Math.Min(20001, System.Math.Max(101, 4 * band / rbw + 1));
            return SimulatedInput.BandPowerDbm(SimulatedInput.SpectrumDbm(center, band, rbw, points), center, band, rbw, noiseBwRatio, band);
        }

        static void SetResult<T>(BriroDor.MAC.MeasurementDescriptorBase m, string name, double value) where T : struct
        {
            if (System.Enum.TryParse(name, out T result)) m.Results[System.Convert.ToInt32(result)] = value;
        }

        // ACP: each channel of the leased ACP's table (carriers and the offsets A to F on each side, as set about its own
        // centre frequency) moved to the acquisition's frequency, its power in its integration bandwidth; the total of
        // the carriers, each offset's power absolute and relative to the reference carrier.
        void WcdmaAcp(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (IsWcdmaStep(acquisition, step, 0x200)) StepAcp(acquisition, step, Wcdma.Acp);
        }

        // The same over another standard's leased ACP (cdma2000, 1xEV-DO, LTE).
        void StepAcp(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step, BriroDor.MAC.Sequencer.AcpInterface acp)
        {
            if (acp.ChannelParametersTable == null) return;
            var m = NewMeasurement(step, 0x200, BriroDor.Types.ListSequencerMeasBitMap.ACP);
            double total = 0, reference = double.NaN;
            var offsets = new System.Collections.Generic.List<AcpChannelParameters>();
            foreach (AcpChannelParameters channel in acp.ChannelParametersTable.Values)
            {
                if (!channel.IsCarrier) { if (channel.IsEnable) offsets.Add(channel); continue; }
                double power = BandDbm(acquisition.Frequency + channel.CenterFrequency - acp.OneButtonMeasurementCentreFrequency, channel.IntegBW, acp.ResolutionBW, acp.NoiseBandwidthRatio);
                total += System.Math.Pow(10, power / 10);
                if (channel.IsReference || double.IsNaN(reference)) reference = power;
            }
            m.Results[(int)BriroDor.InternalSource.ListSequencerAcpResults.TotalAvgPower] = 10 * System.Math.Log10(total);
            foreach (var channel in offsets)
            {
                int index = channel.Name.Length > 7 ? channel.Name[7] - 'A' : -1;
                if (index < 0 || index >= OffsetNumbers.Length) continue;
                double power = BandDbm(acquisition.Frequency + channel.CenterFrequency - acp.OneButtonMeasurementCentreFrequency, channel.IntegBW, acp.ResolutionBW, acp.NoiseBandwidthRatio);
                string name = "Chan" + (channel.IsLeftSideOffset ? "Neg" : "Pos") + OffsetNumbers[index];
                SetResult<BriroDor.InternalSource.ListSequencerAcpResults>(m, name + "CarrierRelPwr", power - reference);
                SetResult<BriroDor.InternalSource.ListSequencerAcpResults>(m, name + "LowerAbsPwr", power);
                SetResult<BriroDor.InternalSource.ListSequencerAcpResults>(m, name + "UpperAbsPwr", power);
            }
        }

        // SEM (of a W-CDMA, WLAN, cdma2000, 1xEV-DO or LTE step): the reference channel's power in its integration bandwidth (or the leased SEM's manual reference), its
        // density and peak; of each offset on, on each side, its integrated and peak power (absolute, and relative to the
        // reference), the peak's frequency and its margin to the limits (the lower of the absolute and relative one,
        // each running from the offset's start to its stop); the step passes where every margin is positive.
        void StepSem(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            var sem = acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WCDMA ? Wcdma.Sem
                : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WLAN20 ? Wlan.Sem
                : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.CDMA2K ? Cdma2k.Sem
                : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.EvDO ? Evdo.Sem
                : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_FDD ? LteFdd.Sem
                : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_TDD ? LteTdd.Sem : null;
            if (sem == null || (step.MeasurementBitmap & 0x400) == 0) return;
            var m = NewMeasurement(step, 0x400, BriroDor.Types.ListSequencerMeasBitMap.SEM);
            double f0 = acquisition.Frequency, integ = sem.SemChanIntegBw > 0 ? sem.SemChanIntegBw : 3.84e6, chanRbw = sem.SemChanResBw > 0 ? sem.SemChanResBw : integ / 100;
            double measured = BandDbm(f0, integ, chanRbw, sem.SemChanNoiseBwRatio);
            double reference = sem.SemChanPwrRefState ? measured : sem.SemChanPwrRef;
            double[] chan = SimulatedInput.SpectrumDbm(f0, integ, chanRbw, 1001);
            int peak = System.Array.IndexOf(chan, System.Linq.Enumerable.Max(chan));
            m.Results[(int)ListSequencerSemResults.TotalPowerRef] = reference;
            m.Results[(int)ListSequencerSemResults.SemPsdRef] = reference - 10 * System.Math.Log10(integ);
            m.Results[(int)ListSequencerSemResults.SemPeakPwrRef] = chan[peak];
            m.Results[(int)ListSequencerSemResults.SemPeakFreqRef] = f0 - integ / 2 + integ * peak / 1000.0;
            bool pass = true;
            for (int k = 0; k < sem.SemOffsetParametersTable.Length && k < 12; k++)
            {
                var op = sem.SemOffsetParametersTable[k];
                if (!op.State) continue;
                double start = System.Math.Min(op.StartFreq, op.StopFreq), stop = System.Math.Max(op.StartFreq, op.StopFreq), span = System.Math.Max(stop - start, 1.0);
                double rbw = op.ResBw > 0 ? op.ResBw : span / 100, measBw = 10 * System.Math.Log10(System.Math.Max(1, op.MeasBw));
                foreach (int side in new[] { -1, 1 })
                {
                    double lower = side < 0 ? f0 - stop : f0 + start;
                    double[] trace = SimulatedInput.SegmentDbm(lower, lower + span, rbw, 1001);
                    double margin = double.PositiveInfinity, peakLevel = double.NegativeInfinity, peakFreq = lower;
                    for (int i = 0; i < trace.Length; i++)
                    {
                        double f = lower + span * i / (trace.Length - 1), frac = (System.Math.Abs(f - f0) - start) / span, level = trace[i] + measBw;
                        double abs = op.LimitAbsStart + (op.LimitAbsStop - op.LimitAbsStart) * frac, rel = reference + op.LimitRelStart + (op.LimitRelStop - op.LimitRelStart) * frac;
                        margin = System.Math.Min(margin, System.Math.Min(abs, rel) - level);
                        if (level > peakLevel) { peakLevel = level; peakFreq = f; }
                    }
                    double integrated = BandDbm(lower + span / 2, span, rbw, op.NoiseBwRatio);
                    string name = (char)('A' + k) + (side < 0 ? "Low" : "Up");
                    SetResult<ListSequencerSemResults>(m, name + "IntPwrAbs", integrated);
                    SetResult<ListSequencerSemResults>(m, name + "IntPwrRel", integrated - reference);
                    SetResult<ListSequencerSemResults>(m, name + "PeakPwrAbs", peakLevel);
                    SetResult<ListSequencerSemResults>(m, name + "PeakPwrRel", peakLevel - reference);
                    SetResult<ListSequencerSemResults>(m, name + "PeakFreq", peakFreq);
                    SetResult<ListSequencerSemResults>(m, name + "Margin", margin);
                    if (margin < 0) pass = false;
                }
            }
            m.Results[(int)ListSequencerSemResults.SummaryPassFail] = pass ? 0 : 1;
            if (!pass) step.AnalysisStepPassFail = acquisition.AcquisitionPassFail = Sequence.SequencePassFail = BriroDor.MAC.MeasurementResult.Fail;
        }

        // Code domain power of an ideal single-code signal: of its 1024 code channels the first holds all the power of the
        // 3.84 MHz channel (dBm), the others none (at the engines' floor below it); an unchanging power (no output slope).
        void WcdmaCdp(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (!IsWcdmaStep(acquisition, step, 0x4000)) return;
            var m = NewMeasurement(step, 0x4000, BriroDor.Types.ListSequencerMeasBitMap.WCDMA_CDP);
            m.ModeName = "WCDMA Mode";
            double power = BandDbm(acquisition.Frequency, 3.84e6, 30e3, 1);
            var codes = new float[1024];
            for (int i = 0; i < codes.Length; i++) codes[i] = (float)(i == 0 ? power : power + IdealModulation.NoOffsetDb);
            m.ResultArrays[(int)BriroDor.Vsa.Assets.ListSequencerWcdmaCdpResults.Status] = codes;
            m.Results[(int)BriroDor.Vsa.Assets.ListSequencerWcdmaCdpResults.OutputSlope] = 0;
            if (!InWcdmaChannel(acquisition)) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
        }

        // Phase discontinuity of an ideal signal: none, its largest and each of the 90 values of its eight result sets.
        void WcdmaPhaseDiscon(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (!IsWcdmaStep(acquisition, step, 0x8000)) return;
            var m = NewMeasurement(step, 0x8000, BriroDor.Types.ListSequencerMeasBitMap.PHASE_DISC);
            m.Results[(int)ListSequencerPhaseDisconResults.MaxPhaseDiscon] = 0;
            for (var set = ListSequencerPhaseDisconResults.CalcStatusGsmSet1; set <= ListSequencerPhaseDisconResults.CalcStatusEdgeSet5; set++) m.ResultArrays[(int)set] = new float[90];
            if (!InWcdmaChannel(acquisition)) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
        }

        // Loop-back BER of an ideal signal: the reference pattern's bits of each 20 ms transport block in the step's
        // interval tested, none in error; the TFCI as entered.
        void WcdmaLoopbackBer(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (!IsWcdmaStep(acquisition, step, 0x100)) return;
            var lber = Wcdma.WcdmaLBER;
            var m = NewMeasurement(step, 0x100, BriroDor.Types.ListSequencerMeasBitMap.LB_BER);
            double bits = (lber.ReferenceDTCHBitsPattern != null ? lber.ReferenceDTCHBitsPattern.Length : 244) * System.Math.Max(1, System.Math.Floor(step.MeasurementInterval / 0.02));
            m.Results[(int)Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults.OverallTestedBits] = bits;
            m.Results[(int)Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults.TestedBit] = bits;
            m.Results[(int)Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults.TFCI] = lber.TFCIWordInput;
            if (!InWcdmaChannel(acquisition)) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
        }

        static bool InWcdmaChannel(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition) => System.Math.Abs(SimulatedInput.CarrierHz - acquisition.Frequency) <= 3.84e6 / 2;
    }
}
