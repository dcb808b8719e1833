// Stand-in for the host platform's LTE power vs time engine (BriroDor.MAC): it captures the envelope of the
// simulated input in the IF bandwidth over a frame of 20 slots (0.5 ms each, with the heading and trailing
// capture times), as squared volts into 50 ohms at the points of the result trace, and raises Completed. The simulated carrier is
// on all the time: every slot is found at its power, the off power is the same power and there are no ramps.
namespace BriroDor.MAC
{
    public partial class PvTTddLte
    {
        private const double SlotTime = 0.5e-3;
        private const int SlotsInFrame = 20;
        private const double ImpedanceOhm = 50.0;

        public override void Execute()
        {
            int slots = SlotsInFrame;
            double capture = ExtraHeadingCaptureTime + slots * SlotTime + ExtraTrailingCaptureTime;
            int points = PointsInResultTrace > 0 ? PointsInResultTrace : 1001;
            double dt = capture / points;
            double watts = SimulatedEnvelope.InBandWatts(CenterFrequency, IFBW, -ExternalAtten);
            double dbm = 10 * System.Math.Log10(watts * 1e3), voltsSquared = watts * ImpedanceOhm;
            RawData = Filled(RawData, points, voltsSquared);
            IqDataMagSqr = Filled(IqDataMagSqr, points, voltsSquared);
            IqDataMagSqrRaw = Filled(IqDataMagSqrRaw, points, voltsSquared);
            EntireMagSqrAvg = Filled(EntireMagSqrAvg, points, voltsSquared);
            EntireRf70usRmsDbm = Filled(EntireRf70usRmsDbm, points, dbm);
            OffPowerLimitLine = Filled(OffPowerLimitLine, points, LinkType == BriroDor.Types.RadioDevice.BTS ? BTSOffPowerLimit : UEOffPowerLimit);
            DecimatedUpperLimitLine = Filled(DecimatedUpperLimitLine, points, dbm);
            ActualSampleInterval = DecimatedSampleInterval = dt;
            ActualAcquisitionPoints = DecimatedAcquisitionPoints = points;
            ActualAcqTime = DecimatedAcquisitionTime = AcquisitionTime = points * dt;
            ActualIFBw = IFBW;
            LatestDisplayStartTime = 0;
            TracePointsToPickup = points;
            TriggerDiffTime = double.NaN;
            SlotFound = watts > 0;
            NumOfSlotsFound = slots;
            SlotActiveState = new bool[slots];
            SlotStartTime = new double[slots];
            SlotWidthTime = new double[slots];
            SlotPower = new double[slots];
            for (int i = 0; i < slots; i++)
            {
                SlotActiveState[i] = true;
                SlotStartTime[i] = ExtraHeadingCaptureTime + i * SlotTime;
                SlotWidthTime[i] = SlotTime;
                SlotPower[i] = dbm;
            }
            int subframes = (slots + 1) / 2;
            SubframePower = new double[subframes];
            SubframeWidthTime = new double[subframes];
            for (int i = 0; i < subframes; i++) { SubframePower[i] = dbm; SubframeWidthTime[i] = System.Math.Min(2, slots - 2 * i) * SlotTime; }
            MeanPower = MeanPowerSecond = MaxPower = MinPower = dbm;
            OffPower = MinOffPower = OffPowerAfter = dbm;
            OffPowerTime = ExtraHeadingCaptureTime + slots * SlotTime;
            RampUpStartTime = RampUpStopTime = ExtraHeadingCaptureTime;
            RampDownStartTime = RampDownStopTime = ExtraHeadingCaptureTime + slots * SlotTime;
            RampUpTime = RampDownTime = 0;
            OnCompleted();
        }

        static Agilent.Common.MemoryManager.ArraySegmentEx<float> Filled(Agilent.Common.MemoryManager.ArraySegmentEx<float> segment, int points, double value)
        {
            segment = segment ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            segment.Resize(points);
            for (int i = 0; i < points; i++) segment[i] = (float)value;
            return segment;
        }
    }
}
