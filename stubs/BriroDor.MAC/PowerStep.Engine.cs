// Stand-in for the host platform's power step engine (BriroDor.MAC): it captures the envelope of the
// simulated input in the IF bandwidth for the acquisition time, cuts it into slots (2560 chips at the
// signal's chip rate) and gives each slot's mean power, its step from the slot before and its level
// relative to the first slot. Its demodulation side is a plain stand-in: the code channel is taken as found
// (one active channel) and the phase and modulation results are those of an ideal signal (no error).
namespace BriroDor.MAC
{
    public partial class PowerStep
    {
        private const int ChipsPerSlot = 2560;
        private const int SamplesPerChip = 2;
        private double[] _envelopeDbm = new double[0];
        private int _samplesPerSlot = 1;

        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 3.84e6;
            double dt = 1.0 / (chipRate * SamplesPerChip);
            int points = (int)System.Math.Round((AcquisitionTime > 0 ? AcquisitionTime : 0.01) / dt);
            if (MaxAcqPoints > 0) points = System.Math.Min(points, MaxAcqPoints);
            points = System.Math.Max(points, 1);
            _samplesPerSlot = ChipsPerSlot * SamplesPerChip;
            double dbm = SimulatedEnvelope.InBandDbm(CenterFrequency, IFBW, -ExternalAtten);
            _envelopeDbm = new double[points];
            var envelope = RfEnvelopeTrace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var iq = IqRawData ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            envelope.Resize(points); iq.Resize(2 * points);
            double volts = System.Math.Sqrt(System.Math.Pow(10, dbm / 10) * 1e-3);
            for (int i = 0; i < points; i++)
            {
                _envelopeDbm[i] = dbm; envelope[i] = (float)dbm;
                iq[2 * i] = (float)volts; iq[2 * i + 1] = 0f;
            }
            RfEnvelopeTrace = envelope; IqRawData = iq;
            NumActiveChannels = 1;
            FirstSlotNumber = 0;
            SyncSlotFormatUsed = (int)SlotFormat;
            DetectedPreambleSignature = PreambleSignature;
            NumOfPrachPreamble = 0; NumOfPrachMessage = 0;
            PrachPowerResults = new double[0];
            CalcSlotPower();
            OnCompleted();
        }

        // The slots of the last capture and their powers.
        private void CalcSlotPower()
        {
            int slots = _envelopeDbm.Length / _samplesPerSlot;
            if (MaxTotalNumSlots > 0) slots = System.Math.Min(slots, MaxTotalNumSlots);
            var abs = new double[slots]; var delta = new double[slots]; var rel = new double[slots];
            var average = SlotAverageTrace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            average.Resize(_envelopeDbm.Length);
            for (int s = 0; s < slots; s++)
            {
                double sum = 0;
                for (int i = s * _samplesPerSlot; i < (s + 1) * _samplesPerSlot; i++) sum += System.Math.Pow(10, _envelopeDbm[i] / 10);
                abs[s] = 10 * System.Math.Log10(sum / _samplesPerSlot);
                delta[s] = s == 0 ? 0 : abs[s] - abs[s - 1];
                rel[s] = abs[s] - abs[0];
                for (int i = s * _samplesPerSlot; i < (s + 1) * _samplesPerSlot; i++) average[i] = (float)abs[s];
            }
            for (int i = slots * _samplesPerSlot; i < _envelopeDbm.Length; i++) average[i] = float.NaN;
            SlotAverageTrace = average;
            NumOfSlots = slots;
            SlotAbsResults = abs; SlotDeltaResults = delta; SlotRelResults = rel;
            // An ideal signal: no phase step, error or offset in any slot.
            PhaseDisconResults = new double[slots]; AbsPhaseResults = new double[slots];
            RmsEvmResults = new double[slots]; RmsMagErrorResults = new double[slots]; RmsPhaseErrorResults = new double[slots];
            IqOffsetResults = new double[slots]; RmsFreqErrorResults = new double[slots];
            ActiveChannelListResults = new double[0];
            var channels = new double[slots];
            for (int s = 0; s < slots; s++) channels[s] = NumActiveChannels;
            NumOfActiveChannelsInEachSlot = channels;
            var phase = PhaseTrace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var fit = PhaseBestFitTrace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var discon = PhaseDisconTrace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            phase.Resize(_envelopeDbm.Length); fit.Resize(_envelopeDbm.Length); discon.Resize(slots);
            phase.Fill(0f); fit.Fill(0f); discon.Fill(0f);
            PhaseTrace = phase; PhaseBestFitTrace = fit; PhaseDisconTrace = discon;
        }
    }
}
