/*
 * Turns the frequency-scan range table held in a data dictionary into MAC.FreqScan.RangeParameters
 * records through one shared singleton instance. ConfigureMacDataObjects must run first, to cache
 * the dictionary, the owning measurement and the parameters the helpers read often.
 * SetupMacSweptParameters then clears the previous results and picks the enabled ranges inside the
 * overall start and stop. It clips the two edge ranges, derives each range's points and time, and
 * rebuilds the trace-to-detector slot map for every range. Each range yields one record, or one
 * per amp-cor group chunk when group break is on; totals of points and time add up across ranges,
 * and the chunk list goes to the measurement at the end.
 */
using System;
using BriroDor.InstInterfaces;
using MeasComplex = Agilent.TMFrameworkInternal.Complex;
using BriroDor.Types;
using System.Collections;
using BriroDor.GPSA.Rules;
using BriroDor.Utils;
using Keysight.SA.Data;
using System.Collections.Specialized;
using Agilent.SAPhysics;
using BriroDor.Dsp;
using BriroDor.Physics;
using MAC = BriroDor.MAC;
using Agilent.Physics;
using BriroDor.GPSA;
namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Holds the results of one setup pass in fields. The only instance is the static singleton, so
    /// every caller shares and overwrites the same lists, totals and detector slots.
    /// </summary>
    public sealed class SetupMacParam
    {
        /// <summary>
        /// Data dictionary cached by ConfigureMacDataObjects. Every SafeGet in the setup and helper
        /// methods goes through it, so that call must come before any of them.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Measurement that receives the amp-cor chunk list at the end of SetupMacSweptParameters.
        /// When it is null, that hand-off is skipped.
        /// </summary>
        private FreqScanMeasurement m_fscMeas;
        /// <summary>
        /// Point count and per-point measurement time of the range being processed under Sweep
        /// step-time control. They are recomputed for each range and reduced by one when a range
        /// starts where the previous one stopped.
        /// </summary>
        private int m_userSweepPoints;
        private double m_userMeasTime;
        /// <summary>
        /// Point count and whole scan time of the range being processed under the other step-time
        /// control. CalcAmpcorGroupParams also receives them and uses them when control is not
        /// Sweep.
        /// </summary>
        private int m_userScanPoints;
        private double m_userScanTime;
        /// <summary>
        /// Start and stop of the current range after the first and last enabled ranges are clipped
        /// to the overall start and stop frequencies.
        /// </summary>
        private double m_uiStartFreq;
        private double m_uiStopFreq;
        /// <summary>
        /// Computes auto sweep times for each updating trace's detector when a range's measurement
        /// time or scan time is in auto mode.
        /// </summary>
        private SweepTimeRule sweepTimeRule;
        /// <summary>
        /// One record per range, or one per amp-cor chunk; cleared at the start of every setup.
        /// </summary>
        private ArrayList m_rangeParametersArray;
        /// <summary>
        /// AmpcorGroupParams chunks built for all ranges of the current setup, in the order they
        /// were created. The list object itself is handed to the measurement.
        /// </summary>
        private ArrayList _acgParams;
        /// <summary>
        /// Points in the combined trace across all ranges. One point is removed for each pair of
        /// ranges that share a boundary frequency, and two are added where ranges do not meet.
        /// </summary>
        private int m_totalPoints;
        private double m_totalRangeTime;
        /// <summary>
        /// Count of records added to m_rangeParametersArray in this setup.
        /// </summary>
        private int m_rangeNumber;
        /// <summary>
        /// Number of distinct detectors on updating traces, possibly raised to 3. m_detectors holds
        /// them in slot order; slots past this count keep whatever an earlier call left there.
        /// </summary>
        private int m_numDetectors;
        private Detector[] m_detectors;
        /// <summary>
        /// Parameters cached once per configure call, so the helpers can read them without a
        /// dictionary lookup each time.
        /// </summary>
        private IEnumParameter m_scanType;
        private IEnumParameter m_stepTimeControl;
        private IEnumParameterArray m_traceDetector;
        private IBooleanParameterArray m_traceUpdate;
        private IFrequencyParameterArray m_rangeStepSize;
        private IBooleanParameterArray m_rangeStepSizeMode;
        private IEnumParameterArray m_rangeStepAutoRules;
        /// <summary>
        /// Count of _acgParams after the latest append. It is used to find the newest chunk when a
        /// new chunk must start where that one ended.
        /// </summary>
        private int _acgParamsLength;

        /// <summary>
        /// Private, so the static field below holds the only instance. The physics request factory
        /// from the service provider is cast to the concrete factory type that the sweep-time rule
        /// takes. A different service type makes the cast throw, and because this runs from the
        /// static initializer the error surfaces as a TypeInitializationException on first use of
        /// the class.
        /// </summary>
        private SetupMacParam()
        {
            IPhysicsRequestFactories factories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            Agilent.Physics.PhysicsRequestFactory physFactory = (Agilent.Physics.PhysicsRequestFactory)factories.SAPhysicsRequestFactory;
            sweepTimeRule = new BriroDor.GPSA.Rules.SweepTimeRule(physFactory, Utils.DataSource.LocationType.Main, false);

            m_rangeParametersArray = new ArrayList();
            _acgParams = new ArrayList();
            // One detector slot per trace. CalculateDetectorMap fills the slots, and nothing
            // clears them between calls.
            m_detectors = new Detector[FreqScanMeasurement.TRACE_NUM];
        }

        /// <summary>
        /// Built by the static field initializer, so the constructor runs once.
        /// </summary>
        private static SetupMacParam m_theMacParamObject = new SetupMacParam();

        /// <summary>
        /// The single shared instance. ConfigureMacDataObjects must be called on it before
        /// SetupMacSweptParameters or GetSubrangeCount.
        /// </summary>
        public static SetupMacParam Instance
        {
            get { return m_theMacParamObject; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so its contents change on the next setup.
        /// </summary>
        public ArrayList RangeParameterArray
        {
            get { return m_rangeParametersArray; }
        }

        /// <summary>
        /// Returns the live chunk list, the same object later assigned to the measurement.
        /// </summary>
        public ArrayList AmpCorGroupRangeParamsArray
        {
            get { return _acgParams; }
        }

        /// <summary>
        /// Sum of the sweep times of every record added in the last setup.
        /// </summary>
        public double TotalRangeTime
        {
            get { return m_totalRangeTime; }
        }

        public int TotalPoints
        {
            get { return m_totalPoints; }
        }

        /// <summary>
        /// Equals the number of records added to RangeParameterArray in the last setup.
        /// </summary>
        public int RangeNumber
        {
            get { return m_rangeNumber; }
        }

        /// <summary>
        /// Set by CalculateDetectorMap for the range processed last.
        /// </summary>
        public int NumberOfDetectors
        {
            get { return m_numDetectors; }
        }

        public BriroDor.Types.Detector[] Detectors
        {
            get { return m_detectors; }
        }

        /// <summary>
        /// Empties both output lists and zeroes the totals and the record count. The detector count
        /// and slots are left as they are, because CalculateDetectorMap overwrites them for each
        /// range.
        /// </summary>
        private void ResetSweptParamOnSetup()
        {
            m_rangeParametersArray.Clear();
            _acgParams.Clear();
            // The count is now 0, which keeps the cached length in step with the emptied list.
            _acgParamsLength = _acgParams.Count;
            m_totalPoints = 0;
            m_totalRangeTime = 0;
            m_rangeNumber = 0;
        }

        /// <summary>
        /// Maps a trace detector to a hardware detector mode. Plain Average and Sample switch to
        /// their SA variants when any quasi-peak type is among the first NumberOfDetectors slots.
        /// For example, slots PeakQP and Average give totalDet 1, so Average becomes SAAverage,
        /// while Average on its own stays Average. Quasi-peak types map to their QP modes, Peak
        /// maps to Max, and any other value maps to Average.
        /// </summary>
        private MAC.PhysicsEnums.DetectorMode ToDetectorMode(Detector det)
        {
            int hasPeak = 0;
            int hasNaR = 0;
            int hasAvg = 0;
            int totalDet;

            // Only the filled slots are checked, so leftover values past NumberOfDetectors do not
            // count.
            for (int i = 0; i < NumberOfDetectors; i++)
            {
                if (Detectors[i] == Detector.PeakQP)
                {
                    hasPeak = 1;
                }
                if (Detectors[i] == Detector.NormalQP)
                {
                    hasNaR = 1;
                }
                if (Detectors[i] == Detector.AverageQP)
                {
                    hasAvg = 1;
                }
            }

            // Counts distinct quasi-peak types present; below, only zero versus non-zero matters.
            totalDet = hasPeak + hasNaR + hasAvg;

            switch (det)
            {
                case Detector.Average:
                    if (totalDet == 0)
                        return MAC.PhysicsEnums.DetectorMode.Average;
                    else
                        return MAC.PhysicsEnums.DetectorMode.SAAverage;
                case Detector.Sample:
                    if (totalDet == 0)
                        return MAC.PhysicsEnums.DetectorMode.Sample;
                    else
                        return MAC.PhysicsEnums.DetectorMode.SASample;
                case Detector.NormalQP:
                    return MAC.PhysicsEnums.DetectorMode.QPNormal;
                case Detector.AverageQP:
                    return MAC.PhysicsEnums.DetectorMode.QPAverage;
                case Detector.PeakQP:
                    return MAC.PhysicsEnums.DetectorMode.QPPeak;
                case Detector.Peak:
                    return MAC.PhysicsEnums.DetectorMode.Max;
                default:
                    return MAC.PhysicsEnums.DetectorMode.Average;
            }

        }

        /// <summary>
        /// Gathers the distinct detectors of updating traces and orders them into hardware slots
        /// with quasi-peak types first. It stores that order in m_detectors and writes each trace's
        /// slot index into the trace-detector mapping parameter. It runs once per range, because
        /// the forced third detector depends on that range's RBWX.
        /// </summary>
        private void CalculateDetectorMap(double rbwx)
        {
            IEnumParameterArray detectors = m_data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray activeTraces = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            IBooleanParameterArray traceDisplays = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
            IIntParameterArray traceMappings = m_data.SafeGet<IIntParameterArray>(NameStrings.TraceDetectorMapping);


            // ListDictionary keeps keys in the order they were first added, and setting an
            // existing key leaves its position unchanged; the slot order below relies on both.
            ListDictionary detectorList = new ListDictionary();

            // First create a Dictionary listing the unique detector types desired
            for (int i = 0; i < detectors.Size; i++)
            {
                // Traces with update off add no detector, and two traces on the same detector
                // share one entry.
                if (activeTraces[i].Value)
                {
                    Detector value = (Detector)detectors[i].Value;
                    detectorList[value] = true;
                }
            }

            m_numDetectors = detectorList.Count;

            IDictionaryEnumerator enumerator = detectorList.GetEnumerator();
            ListDictionary orderedMap = new ListDictionary();

            // Flags for the detector types that decide slot order.
            bool gotPeakQp = false;
            bool gotAverageQp = false;
            bool gotNormalQp = false;
            bool gotAverage = false;

            while (enumerator.MoveNext())
            {
                if ((Detector)enumerator.Key == Detector.PeakQP)
                    gotPeakQp = true;
                if ((Detector)enumerator.Key == Detector.NormalQP)
                    gotNormalQp = true;
                if ((Detector)enumerator.Key == Detector.AverageQP)
                    gotAverageQp = true;
                if ((Detector)enumerator.Key == Detector.Average)
                    gotAverage = true;
            }

            // With two detectors at an RBWX of 75 kHz a third detector is forced
            if (m_numDetectors == 2 && gotAverage &&
                (gotAverageQp ||
                 gotPeakQp) &&
                rbwx == 75000.0)
            {
                // Example: updating traces on Average and PeakQP with RBWX exactly 75000 Hz make
                // NormalQP a third slot, giving the order PeakQP, NormalQP, Average. No trace uses
                // NormalQP, so no trace maps to that slot. The comparison is exact, so 75000.1 Hz
                // does not trigger it.
                gotNormalQp = true;
                m_numDetectors = 3;
            }


            // When PeakQP is present it always takes slot 0.
            if (gotPeakQp)
            {
                Detector peakDet = Detector.PeakQP;
                orderedMap[peakDet] = true;

                // NormalQP and AverageQP follow PeakQP when NormalQP is one of three detectors or
                // when AverageQP is present.
                if ((m_numDetectors == 3 && (gotNormalQp)) || gotAverageQp)
                {
                    if (gotNormalQp)
                        orderedMap[Detector.NormalQP] = true;
                    if (gotAverageQp)
                        orderedMap[Detector.AverageQP] = true;
                }

                // The remaining detectors are added in first-seen order. When the quasi-peak types
                // were already placed they are skipped; otherwise only PeakQP is skipped, so
                // NormalQP keeps its first-seen place. Example: traces PeakQP, Average, AverageQP
                // give slots PeakQP, AverageQP, Average.
                enumerator = detectorList.GetEnumerator();
                while (enumerator.MoveNext())
                {


                    if ((m_numDetectors == 3 && gotNormalQp) || gotAverageQp)
                    {
                        if ((Detector)enumerator.Key != Detector.PeakQP &&
                            (Detector)enumerator.Key != Detector.NormalQP &&
                            (Detector)enumerator.Key != Detector.AverageQP)
                        {
                            Detector details1 = (Detector)enumerator.Key;
                            orderedMap[details1] = true;
                        }
                    }
                    else
                    {
                        if ((Detector)enumerator.Key != Detector.PeakQP)
                        {
                            Detector details2 = (Detector)enumerator.Key;
                            orderedMap[details2] = true;
                        }
                    }
                }

                // Writes slot j to every trace whose detector matches, including traces with
                // update off. Traces whose detector got no slot keep their earlier mapping. In the
                // example above, trace 1 (Average) maps to 2 and trace 2 (AverageQP) maps to 1.
                IDictionaryEnumerator enumer = orderedMap.GetEnumerator();
                int j = 0;
                while (enumer.MoveNext())
                {

                    Detector det = (Detector)enumer.Key;
                    m_detectors[j] = det;
                    for (int i = 0; i < detectors.Size; i++)
                    {
                        Detector value = (Detector)detectors[i].Value;
                        if (value == det)
                            traceMappings[i].Value = j;
                    }
                    j++;
                }

            }

            else
            {
                // Without PeakQP, NormalQP needs two or more detectors to lead, while AverageQP
                // always leads. Example: NormalQP and Sample give slots NormalQP, Sample.
                if ((m_numDetectors >= 2 && gotNormalQp) || gotAverageQp)
                {
                    if (gotNormalQp)
                        orderedMap[Detector.NormalQP] = true;
                    if (gotAverageQp)
                        orderedMap[Detector.AverageQP] = true;
                }

                enumerator = detectorList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // With two detectors, NormalQP and no AverageQP, the else path adds NormalQP
                    // again, and it keeps slot 0.
                    if ((m_numDetectors == 3 && gotNormalQp) || gotAverageQp)
                    {
                        if ((Detector)enumerator.Key != Detector.NormalQP &&
                            (Detector)enumerator.Key != Detector.AverageQP)
                        {
                            Detector details3 = (Detector)enumerator.Key;
                            orderedMap[details3] = true;
                        }
                    }
                    else
                    {
                        Detector details4 = (Detector)enumerator.Key;
                        orderedMap[details4] = true;
                    }
                }

                // Same slot and mapping write as in the PeakQP branch.
                IDictionaryEnumerator enumer = orderedMap.GetEnumerator();
                int j = 0;
                while (enumer.MoveNext())
                {
                    Detector det = (Detector)enumer.Key;
                    m_detectors[j] = det;
                    for (int i = 0; i < detectors.Size; i++)
                    {
                        Detector value = (Detector)detectors[i].Value;
                        if (value == det)
                            traceMappings[i].Value = j;
                    }


                    j++;
                }
            }

        }

        /// <summary>
        /// Returns Power whatever detector is passed.
        /// </summary>
        private AverageType GetAverageType(Detector obj)
        {
            AverageType ret;

            ret = AverageType.Power;
            return (ret);

        }

        /// <summary>
        /// True only when the range's step size is in auto mode and its auto rule is Log.
        /// </summary>
        private Boolean IsLogStepped(int range)
        {
            Boolean ret = false;

            if ((((RangeAutoStepMode)(m_rangeStepAutoRules[range].Value)).Equals(RangeAutoStepMode.Log)) &&
                (m_rangeStepSizeMode[range].Value) == true)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Picks the scan engine for a range in a fixed order. Log auto stepping gives Stepped,
        /// even when the time-domain FPGA is loaded. Otherwise a loaded time-domain FPGA gives
        /// TimeDomainScan. Failing both, any updating trace with an EMI detector, or a step of 1
        /// GHz or more, gives Stepped, and every other case is Swept.
        /// </summary>
        private ScanEngineType GetSteppedType(int range)
        {
            bool TDSisTrue = Utils.FpgaUtil.TimeDomainScanFpgaIsLoaded;

            if (IsLogStepped(range))
                return ScanEngineType.Stepped;
            else if (TDSisTrue)
                return ScanEngineType.TimeDomainScan;
            else
            {
                if (IsAnyTraceEmi())
                    return ScanEngineType.Stepped;
                else if (m_rangeStepSize[range].Value >= 1e9)
                    return ScanEngineType.Stepped;
                else
                    return ScanEngineType.Swept;
            }
        }

        /// <summary>
        /// Checks only the first three traces, and only those with update on.
        /// </summary>
        private bool IsAnyTraceEmi()
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_traceUpdate[i].Value && DetectorRule.IsEmi((Detector)m_traceDetector[i].Value))
                    return true;
            }

            return false;
        }

        #region AmpCorChunk code in FreqScan measurement

        /// <summary>
        /// Converts one chunk's frequency limits into a point count on the range's point grid and
        /// snaps the chunk stop down onto that grid. It then appends an AmpcorGroupParams whose
        /// sweep time is the chunk's share of the range time. Chunks with one point or none are not
        /// appended.
        /// </summary>
        private void UpdateAmpCorChunkParam(double rangeStartFreq, double rangeStopFreq, double chunkStartFreq, double chunkStopFreq,
                                            bool isAmpCorOn, int ampcorRangeNum, double sweepPoint, double sweepTime,
                                            bool isLogStepped, double[] freq)
        {
            int chunkPoints = 0;

            if (isLogStepped)
            {
                int startPoint = 0;
                int stopPoint = 0;

                // freq is ascending, so the loop stops at the first point above the chunk start,
                // and startPoint ends as the last grid point at or below it.
                for (int i = 0; i < freq.Length; i++)
                {
                    if (chunkStartFreq >= freq[i])
                    {
                        startPoint = i;
                    }
                    else
                    {
                        break;
                    }
                }

                // Same search for the stop. When a grid point above the stop is found, the stop
                // moves to the grid point just before it; if every point is at or below the stop,
                // the stop stays as given.
                for (int i = 0; i < freq.Length; i++)
                {
                    if (chunkStopFreq >= freq[i])
                    {
                        stopPoint = i;
                    }
                    else
                    {
                        chunkStopFreq = freq[i - 1];
                        break;
                    }
                }

                chunkPoints = stopPoint - startPoint + 1;

            }
            else
            {
                // Linear grid of sweepPoint points. Example: a range of 10 to 110 MHz at 101
                // points has 1 MHz steps, and a chunk from 30 to 55.5 MHz gets numCounts 45. Its
                // stop snaps to 55 MHz and it gets Ceiling(25 + 1) = 26 points. The chunk start is
                // not snapped.
                double rangeSpan = rangeStopFreq - rangeStartFreq;
                double stepSize = rangeSpan / (sweepPoint - 1);

                int numCounts = (int)Math.Floor((chunkStopFreq - rangeStartFreq) / stepSize);
                chunkStopFreq = rangeStartFreq + (numCounts * stepSize);

                chunkPoints = (int)Math.Ceiling(((chunkStopFreq - chunkStartFreq) / stepSize) + 1);
            }

            // A chunk of one point or fewer adds nothing, so the next chunk's start still reads
            // the previous chunk's stop.
            if (chunkPoints <= 1)
                return;


            AmpcorGroupParams aCGParam = new AmpcorGroupParams();
            aCGParam.StartFreq = chunkStartFreq;
            aCGParam.StopFreq = chunkStopFreq;
            aCGParam.Points = chunkPoints;
            // Time scales with the share of points: 26 of 101 points in a 0.1 s range give about
            // 25.7 ms.
            aCGParam.SweepTime = ((double)chunkPoints) / sweepPoint * sweepTime;
            aCGParam.IsAmpCorOn = isAmpCorOn;
            aCGParam.AmpcorGroupRangeNum = ampcorRangeNum;

            _acgParams.Add(aCGParam);
            // Keeps the cached length equal to the list count, so callers can read the newest
            // chunk.
            _acgParamsLength = _acgParams.Count;
        }

        /// <summary>
        /// Splits one scan range from startFreq to stopFreq into chunks along the amp-cor group
        /// ranges and appends them through UpdateAmpCorChunkParam. A group range that overlaps
        /// gives a chunk tagged with that group's index and usually flagged on. Scan frequencies
        /// before the first overlapping group or above the last group's stop give chunks flagged
        /// off with group 0. At least one group range must exist, which GetAmpcorGroupOverlap
        /// checks before the only call.
        /// </summary>
        private void CalcAmpcorGroupParams(double startFreq, double stopFreq, int points, double time,
                                            int scanPoint, double scanTime, StepTimeControl stepTimeControl,
                                            double logPercent, bool isLogStepped, bool isFirstRange, bool contiguousToPrevRange)
        {
            IFrequencyParameterArray acgRangeStart = m_data.SafeGet<IFrequencyParameterArray>("AmpcorGroupRangeStart");
            IFrequencyParameterArray acgRangeStop = m_data.SafeGet<IFrequencyParameterArray>("AmpcorGroupRangeStop");
            IIntParameter numOfAcgRanges = m_data.SafeGet<IIntParameter>("AmpCorGroupNumOfRanges");

            // Sweep control uses the passed points and time, and any other control uses the scan
            // values. For non-sweep control the caller passes the same pair in both places, so the
            // two branches agree there.
            double usePoints;
            double useTime;
            switch (stepTimeControl)
            {
                case StepTimeControl.Sweep:
                    usePoints = points;
                    useTime = time;
                    break;
                default:
                    usePoints = scanPoint;
                    useTime = scanTime;
                    break;
            }

            // The grid has one entry per range point. With log stepping each point is the previous
            // one times (1 + logPercent/100), so 30 MHz at 1% gives 30, 30.3, 30.603 MHz, and the
            // last entry is forced to stopFreq. With linear stepping the array stays zero and is
            // not read.
            double[] freq = new double[points];
            if (isLogStepped)
            {
                freq[0] = startFreq;
                for (int i = 1; i < points - 1; i++)
                    freq[i] = freq[i - 1] + (freq[i - 1] * (logPercent / 100));
                freq[points - 1] = stopFreq;
            }

            int ampcorGroupArraySize = numOfAcgRanges.Value;
            // Stop of the last group range, taken as the upper edge of group coverage for the tail
            // chunk below.
            double latestStopFreq = acgRangeStop[ampcorGroupArraySize - 1].Value;

            bool insertFromStart = false;
            for (int i = 0; i < ampcorGroupArraySize; i++)
            {
                // Strict overlap test: a group range that only touches the scan range at one edge
                // is skipped.
                if (startFreq < acgRangeStop[i].Value && acgRangeStart[i].Value < stopFreq)
                {
                    // The group already covers the scan start, so the chunk runs from the scan
                    // start to the lower of the two stops.
                    if (acgRangeStart[i].Value <= startFreq)
                    {
                        double chunkStartFreq = startFreq;
                        double chunkStopFreq = Math.Min(stopFreq, acgRangeStop[i].Value);

                        bool IsAmpCorOn = true;
                        // The chunk is not flagged on when the group began below this scan range,
                        // this is not the first range, and the range starts exactly where the
                        // previous one stopped. In that case the group carries on across the
                        // boundary.
                        if (acgRangeStart[i].Value < startFreq && !isFirstRange && contiguousToPrevRange)
                            IsAmpCorOn = false;

                        UpdateAmpCorChunkParam(startFreq, stopFreq, chunkStartFreq, chunkStopFreq, IsAmpCorOn, i,
                                                usePoints, useTime, isLogStepped, freq);
                        insertFromStart = true;
                    }
                    else
                    {
                        // The first group that starts inside the scan range leaves a lead-in span
                        // from the scan start to the group start. That span is emitted once, as an
                        // off chunk.
                        if (insertFromStart == false)
                        {
                            double chunkStartFreq = startFreq;
                            double chunkStopFreq = (double)acgRangeStart[i].Value;

                            UpdateAmpCorChunkParam(startFreq, stopFreq, chunkStartFreq, chunkStopFreq, false, 0,
                                                    usePoints, useTime, isLogStepped, freq);
                            insertFromStart = true;
                        }

                        // Starts at the newest chunk's stop, so any gap between two group ranges
                        // is folded into the later group's chunk. Example: a 100 to 200 MHz scan
                        // at 101 points, as the first range, with groups 50 to 120 and 150 to 300
                        // MHz, gives chunks 100 to 120 (group 0) and 120 to 200 (group 1).
                        double chunkStartFreq2 = ((AmpcorGroupParams)_acgParams[_acgParamsLength - 1]).StopFreq;
                        double chunkStopFreq2 = Math.Min(stopFreq, acgRangeStop[i].Value);

                        UpdateAmpCorChunkParam(startFreq, stopFreq, chunkStartFreq2, chunkStopFreq2, true, i,
                                                usePoints, useTime, isLogStepped, freq);
                    }
                }
            }

            // Frequencies above the last group's stop become an off chunk with group 0. Example: a
            // single group from 50 to 120 MHz over that same scan gives 100 to 120 flagged on and
            // 120 to 200 flagged off.
            if (latestStopFreq < stopFreq)
            {
                double chunkStartFreq = ((AmpcorGroupParams)_acgParams[_acgParamsLength - 1]).StopFreq;
                double chunkStopFreq = stopFreq;

                UpdateAmpCorChunkParam(startFreq, stopFreq, chunkStartFreq, chunkStopFreq, false, 0, usePoints, useTime,
                                        isLogStepped, freq);
            }
        }

        #endregion

        /// <summary>
        /// Splits a range's points into buckets of OPTIMUM_BUCKET_SIZE for swept and time-domain
        /// scans, and for stepped scans that run on a non-stepped engine. Such a range needs
        /// Ceiling(points / bucket) subranges, so 2.5 buckets' worth of points gives 3. Stepped
        /// engines, and ranges of one bucket or less, get 1. It reads cached parameters, so
        /// ConfigureMacDataObjects must run first.
        /// </summary>
        public int GetSubrangeCount(int range, int sweepPoint)
        {
            if (((ScanType)m_scanType.Value == ScanType.Stepped && GetSteppedType(range) != ScanEngineType.Stepped) ||
                ((ScanType)m_scanType.Value == ScanType.Swept || (ScanType)m_scanType.Value == ScanType.TimeDomain))
            {
                if (sweepPoint > FreqScanMeasurement.OPTIMUM_BUCKET_SIZE)
                {
                    return (int)Math.Ceiling(((double)sweepPoint / (double)FreqScanMeasurement.OPTIMUM_BUCKET_SIZE));
                }
            }
            return 1;
        }

        /// <summary>
        /// Caches the data dictionary, the owning measurement and the parameters the helpers read
        /// repeatedly. Because this is on the singleton, each call replaces what the previous
        /// caller set.
        /// </summary>
        public void ConfigureMacDataObjects(IDataDictionary data, FreqScanMeasurement fscMeas)
        {
            //Data parameters needed, so parameters can be used without getting safeget every time.
            m_data = data;
            m_fscMeas = fscMeas;
            m_scanType = m_data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_stepTimeControl = m_data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            m_traceDetector = m_data.SafeGet<IEnumParameterArray>("Detector");
            m_traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_rangeStepSize = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            m_rangeStepSizeMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            m_rangeStepAutoRules = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
        }

        /// <summary>
        /// True only when the amp-cor group state and its break state are both on, at least one
        /// group range exists, and the scan range strictly overlaps the span from the first group's
        /// start to the last group's stop. That span is treated as one block, so a range lying
        /// between two groups still counts.
        /// </summary>
        private bool GetAmpcorGroupOverlap(double startFreq, double stopFreq)
        {
            IBooleanParameter acgState = m_data.SafeGet<IBooleanParameter>("AmpcorGroupState");
            IBooleanParameter acgStateBreak = m_data.SafeGet<IBooleanParameter>("AmpcorGroupBreakState");
            IFrequencyParameterArray acgRangeStart = m_data.SafeGet<IFrequencyParameterArray>("AmpcorGroupRangeStart");
            IFrequencyParameterArray acgRangeStop = m_data.SafeGet<IFrequencyParameterArray>("AmpcorGroupRangeStop");
            IIntParameter numOfAcgRanges = m_data.SafeGet<IIntParameter>("AmpCorGroupNumOfRanges");

            if (!(acgState.Value && acgStateBreak.Value))
            {
                return (false);
            }

            int ampcorGroupArraySize = numOfAcgRanges.Value;
            // With zero ranges the stop index below would be -1, so this return also guards those
            // lookups.
            if (ampcorGroupArraySize == 0)
            {
                return (false);
            }

            double ampCorStartFreq = (double)acgRangeStart[0].Value;
            double ampCorStopFreq = (double)acgRangeStop[ampcorGroupArraySize - 1].Value;

            if (!(startFreq < ampCorStopFreq && ampCorStartFreq < stopFreq))
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Rebuilds the range records from the range table. It finds the first and last enabled
        /// ranges that reach into the overall start and stop, clips those two to the overall
        /// limits, and derives points and time for every enabled range between them. For each range
        /// it refreshes the detector map and adds one record, or one per amp-cor chunk, then
        /// corrects total points for shared or separate range boundaries.
        /// </summary>
        public void SetupMacSweptParameters()
        {
            IEnumParameterArray rangeInput = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>(NameStrings.RangeInput);
            IFrequencyParameter startFreq = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter stopFreq = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
            IBooleanParameter startFreqState = m_data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            IBooleanParameter stopFreqState = m_data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            IFrequencyParameterArray rangeStart = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            IFrequencyParameterArray rangeStop = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            IBooleanParameterArray rangeState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);

            IBooleanParameterArray rangeSweepMeasTimeMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode);
            ITimeParameterArray rangeSweepTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            IBooleanParameterArray rangeSweepTimeMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            IBooleanParameterArray rangeSweepPointsMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            ITimeParameterArray rangeMeasTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);

            IFrequencyParameterArray rangeRBW = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            IBooleanParameterArray rangeRBWMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);

            IFrequencyParameterArray rangeRBWX = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBWX);


            IBooleanParameterArray rangeAtnMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            IBooleanParameterArray rangeAmpMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);
            IIntParameterArray rangeSweepPoints = m_data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            IRelativeAmplitudeParameterArray rangeAtn = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            IBooleanParameter atnProtect = m_data.SafeGet<IBooleanParameter>(Names.AutoRangeAttenProtection);
            IBooleanParameterArray rangePreAmpState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray rangePreAmpBand = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            IDoubleParameterArray rangeLogPercent = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            // Preselector, band-lock, signal-input and input-port settings apply to all ranges and
            // feed only the auto sweep-time calculations.
            IBooleanParameter rangePreSelectState = m_data.SafeGet<IBooleanParameter>("EMIPreselectorState");
            IEnumParameter preSelBandLock = m_data.SafeGet<IEnumParameter>("RF Presel Band Lock");
            IEnumParameter rfSignalInput = m_data.SafeGet<IEnumParameter>("RF Signal Input");
            IEnumParameter rfInputPort = m_data.SafeGet<IEnumParameter>("RF Input Port");
            // The indexer value is cast directly, so any other type stored under this entry throws
            // InvalidCastException.
            Agilent.SAPhysics.ExternalMixing.MixerSetup mixerSetup = (Agilent.SAPhysics.ExternalMixing.MixerSetup)m_data["MixerSetup"];

            // Reset all array not matter if it's sweptsa setup or changing freq to time
            ResetSweptParamOnSetup();

            // Indexes of the first and last enabled ranges that reach into the overall span; -1
            // means none was found.
            int stateStart = -1;
            int stateStop = -1;
            // Set when the overall start or stop cuts into the edge range instead of matching its
            // limit.
            Boolean adjustmentOnStart = false;
            Boolean adjustmentOnStop = false;

            // find the first state active range
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
                if (((IParameter<bool>)rangeState[i]).Value == true && startFreq.Value < rangeStop[i].Value)
                {
                    // A range qualifies here when it is enabled and its stop lies above the
                    // overall start.
                    stateStart = i;
                    break;
                }

            // find the last state active range
            for (int i = 9; i >= 0; --i)
                if (((IParameter<bool>)rangeState[i]).Value == true && stopFreq.Value > rangeStart[i].Value)
                {
                    // Searching down from index 9, a range qualifies when it is enabled and its
                    // start lies below the overall stop.
                    stateStop = i;
                    break;
                }


            // no active range lies within the user specified frequencies
            if (stateStart == -1 || stateStop == -1)
            {
                // Reached when no enabled range meets the overall span. If any range is enabled,
                // the overall stop and start are moved to the last enabled range's stop and the
                // first enabled range's start, their state flags are set, and both searches run
                // again. With no enabled range at all, the method returns and leaves the lists
                // empty.
                Boolean isAnyRangeIsWithinTheUserSpecifiedFrequency = false;


                for (int i = 9; i >= 0; --i)
                    if (((IParameter<bool>)rangeState[i]).Value == true)
                    {
                        isAnyRangeIsWithinTheUserSpecifiedFrequency = true;
                        break;
                    }

                if (isAnyRangeIsWithinTheUserSpecifiedFrequency)
                {
                    ((IParameter<bool>)stopFreqState).Value = true;

                    for (int i = RangeParameterStateFactory.numberOfRanges - 1; i >= 0; --i)
                        if (((IParameter<bool>)rangeState[i]).Value == true)
                        {
                            ((IParameter<double>)stopFreq).Value = ((IParameter<double>)rangeStop[i]).Value;
                            break;
                        }


                    ((IParameter<bool>)startFreqState).Value = true;

                    for (int i = 0; i <= RangeParameterStateFactory.numberOfRanges - 1; ++i)
                        if (((IParameter<bool>)rangeState[i]).Value == true)
                        {
                            ((IParameter<double>)startFreq).Value = ((IParameter<double>)rangeStart[i]).Value;
                            break;
                        }

                    for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
                        if (((IParameter<bool>)rangeState[i]).Value == true && startFreq.Value < rangeStop[i].Value)
                        {
                            stateStart = i;
                            break;
                        }

                    // find the last state active range
                    for (int i = 9; i >= 0; --i)
                        if (((IParameter<bool>)rangeState[i]).Value == true && stopFreq.Value > rangeStart[i].Value)
                        {
                            stateStop = i;
                            break;
                        }

                }
                else
                    return;

            }

            // Guard before stateStart is used as an index.
            if (stateStart == -1)
                return;

            // Example: range 0 spans 9 to 150 kHz and the overall start is 100 kHz, so the first
            // range must be clipped.
            if (((IParameter<double>)startFreq).Value != ((IParameter<double>)rangeStart[stateStart]).Value
                && ((IParameter<double>)startFreq).Value > ((IParameter<double>)rangeStart[stateStart]).Value)
                adjustmentOnStart = true;

            if (((IParameter<double>)stopFreq).Value != ((IParameter<double>)rangeStop[stateStop]).Value
                && ((IParameter<double>)stopFreq).Value < ((IParameter<double>)rangeStop[stateStop]).Value)
                adjustmentOnStop = true;


            // prevRangeState is the index of the last enabled range handled, used for the boundary
            // correction. prevRangeStopFreq is the stop of the last range that took the amp-cor
            // path, used to tell whether a range starts exactly where that one stopped.
            int prevRangeState = 0;
            double prevRangeStopFreq = 0;
            for (int i = stateStart; i <= stateStop; i++)
            {

                // Disabled ranges between stateStart and stateStop add no record and leave
                // prevRangeState unchanged.
                if (((IParameter<bool>)rangeState[i]).Value == true && stateStart <= i && i <= stateStop)
                {

                    // Adjust accordingly depending on the state and range boundaries selected by the user
                    // user could exclude partially one range but also the entire range
                    // Also if only one range is active, the changes should be made on the same range both on start and stop
                    if ((stateStart == i && adjustmentOnStart) || (stateStop == i && adjustmentOnStop))
                    {
                        // Clipped limits: the overall start applies only to the first range and
                        // only when it lies above that range's start, and the overall stop applies
                        // the same way to the last range. When one range is both first and last,
                        // both limits apply.
                        m_uiStartFreq = (stateStart == i && ((IParameter<double>)startFreq).Value > ((IParameter<double>)rangeStart[i]).Value) ? ((IParameter<double>)startFreq).Value : ((IParameter<double>)rangeStart[i]).Value;
                        m_uiStopFreq = (stateStop == i && ((IParameter<double>)stopFreq).Value < ((IParameter<double>)rangeStop[i]).Value) ? ((IParameter<double>)stopFreq).Value : ((IParameter<double>)rangeStop[i]).Value;
                        if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Sweep)
                        {
                            // Log auto stepping counts multiplicative steps until the clipped stop
                            // is reached. Example: 100 to 110 MHz at 1% takes ten steps, since
                            // 1.01 to the ninth power is about 1.094 and to the tenth about 1.105.
                            // A clipped range then gets 10 points, while an unclipped range below
                            // adds one and gets 11.
                            if (((IParameter<bool>)m_rangeStepSizeMode[i]).Value == true &&
                                ((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log))
                            {
                                double dPoints = m_uiStartFreq;
                                int loopCount = 0;
                                while (dPoints < m_uiStopFreq)
                                {
                                    dPoints = dPoints + (dPoints * (((IParameter<double>)rangeLogPercent[i]).Value / 100));
                                    loopCount = loopCount + 1;
                                }
                                m_userSweepPoints = loopCount;
                            }
                            else
                                if ((ScanType)m_scanType.Value == ScanType.Stepped)
                                {
                                    // Stepped scans round the point count up: a 50 kHz span at 4
                                    // kHz steps gives Ceiling(12.5 + 1) = 14.
                                    m_userSweepPoints = (int)Math.Ceiling((m_uiStopFreq - m_uiStartFreq) / (double)(((IParameter<double>)m_rangeStepSize[i]).Value) + 1);
                                }
                                else
                                {
                                    // Other scan types round to nearest with Convert.ToInt32,
                                    // which sends ties to even, so the same 50 kHz span at 4 kHz
                                    // gives 12 + 1 = 13.
                                    m_userSweepPoints = Convert.ToInt32(((m_uiStopFreq - m_uiStartFreq) / (double)(((IParameter<double>)m_rangeStepSize[i]).Value))) + 1;
                                    m_userMeasTime = ((IParameter<double>)rangeMeasTime[i]).Value;
                                }
                            m_userMeasTime = ((IParameter<double>)rangeMeasTime[i]).Value;


                            // Calculate the sweep time

                            double sweepTimeMaxValue = 0.1;

                            // In measurement-time auto mode for a non-stepped scan, a sweep time
                            // is computed for each updating trace's detector over the clipped
                            // span, with VBW set to ten times RBWX, and the largest one wins. The
                            // running maximum starts at 0.1 s, so the result is never below that.
                            if (((IParameter<bool>)rangeSweepMeasTimeMode[i]).Value && (ScanType)m_scanType.Value != ScanType.Stepped)
                            {
                                for (int j = 0; j < m_traceDetector.Size; j++)
                                {
                                    if (((IParameter<bool>)m_traceUpdate[j]).Value)
                                    {
                                        double tempSweepTime = sweepTimeRule.CalcSweptAcqSweepTime(m_uiStartFreq,
                                                                                                m_uiStopFreq,
                                                                                                ((IParameter<double>)rangeRBWX[i]).Value,
                                                                                                10 * ((IParameter<double>)rangeRBWX[i]).Value,
                                                                                                m_userSweepPoints, (Detector)m_traceDetector[j].Value,
                                                                                                SwpTimeAutoRule.Accuracy, GateMethod.Span,
                                                                                                false, 0, GateControl.Off,
                                                                                                LOMode.Sweep, ((IParameter<bool>)rangePreSelectState).Value,
                                                                                                (RFPreselBandLock)preSelBandLock.Value, (RFSignalInput)rfSignalInput.Value, (RfInputPort)rfInputPort.Value,mixerSetup, true);


                                        sweepTimeMaxValue = Math.Max(sweepTimeMaxValue, tempSweepTime);
                                    }
                                }

                                // The sweep time is spread over the point intervals: 0.2 s across
                                // 101 points gives 2 ms per point, and scanTime below multiplies
                                // it back to 0.2 s. A single point takes the whole time.
                                m_userMeasTime = m_userSweepPoints == 1 ? sweepTimeMaxValue : (sweepTimeMaxValue) /
                                                    (m_userSweepPoints - 1);
                            }

                        }
                        else
                        {
                            // Calculate the number of points from the start to the input truncated stop freq
                            // when ScanControl Time 

                            if (((IParameter<bool>)rangeSweepPointsMode[i]).Value &&
                                ((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log))
                            {
                                // Under the other control, the log test uses the scan-points auto
                                // mode rather than the step-size mode used under Sweep control.
                                double dPointsTime = m_uiStartFreq;
                                int loopCount = 0;
                                while (dPointsTime < m_uiStopFreq)
                                {
                                    dPointsTime = dPointsTime + (dPointsTime * (((IParameter<double>)rangeLogPercent[i]).Value / 100));
                                    loopCount = loopCount + 1;
                                }
                                m_userScanPoints = loopCount;

                            }
                            else
                            {
                                // The clipped point count keeps the full range's point spacing.
                                // Example: 30 to 1000 MHz at 971 points is 1 MHz per point, so a
                                // clip to 30 to 500 MHz gives 470 + 1 = 471 points.
                                double dPointSize = (((IParameter<double>)rangeStop[i]).Value - ((IParameter<double>)rangeStart[i]).Value) / (((IParameter<int>)rangeSweepPoints[i]).Value - 1);
                                m_userScanPoints = Convert.ToInt32(((m_uiStopFreq - m_uiStartFreq) / dPointSize)) + 1;
                            }

                            // Calculate the sweep time

                            double sweepTimeMaxValue = 0.1;

                            // Scan time is the range's setting unless scan-time auto mode is on.
                            // In that case the largest detector sweep time, at least 0.1 s, is
                            // used as the whole scan time, not divided per point.
                            m_userScanTime = ((IParameter<double>)rangeSweepTime[i]).Value;
                            if (((IParameter<bool>)rangeSweepTimeMode[i]).Value)
                            {
                                for (int j = 0; j < m_traceDetector.Size; j++)
                                {
                                    if (((IParameter<bool>)m_traceUpdate[j]).Value)
                                    {
                                        double tempSweepTime = sweepTimeRule.CalcSweptAcqSweepTime(m_uiStartFreq,
                                                                                                    m_uiStopFreq,
                                                                                                    ((IParameter<double>)rangeRBWX[i]).Value,
                                                                                                    10 * ((IParameter<double>)rangeRBWX[i]).Value,
                                                                                                    m_userScanPoints,
                                                                                                    (Detector)m_traceDetector[j].Value,
                                                                                                    SwpTimeAutoRule.Accuracy, GateMethod.Span,
                                                                                                    false, 0, GateControl.Off,
                                                                                                    LOMode.Sweep, ((IParameter<bool>)rangePreSelectState).Value,
                                                                                                    (RFPreselBandLock)preSelBandLock.Value, (RFSignalInput)rfSignalInput.Value, (RfInputPort)rfInputPort.Value, mixerSetup,true);

                                        sweepTimeMaxValue = Math.Max(sweepTimeMaxValue, tempSweepTime);

                                    }
                                }

                                m_userScanTime = m_userScanPoints == 1 ? sweepTimeMaxValue : (sweepTimeMaxValue);
                            }
                        }
                    }
                    else // Process the remainder of the ranges
                    {


                        // Ranges that are not clipped keep their configured limits, point counts
                        // and times. Log auto stepping counts steps as above and adds one for the
                        // closing point.
                        m_uiStartFreq = ((IParameter<double>)rangeStart[i]).Value;
                        m_uiStopFreq = ((IParameter<double>)rangeStop[i]).Value;
                        if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Sweep)
                        {
                            if (((IParameter<bool>)m_rangeStepSizeMode[i]).Value == true &&
                                ((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log))
                            {
                                double dPoints = m_uiStartFreq;
                                int loopCount = 0;
                                while (dPoints < m_uiStopFreq)
                                {
                                    dPoints = dPoints + (dPoints * (((IParameter<double>)rangeLogPercent[i]).Value / 100));
                                    loopCount = loopCount + 1;
                                }
                                m_userSweepPoints = loopCount + 1;

                            }
                            else
                            {
                                m_userSweepPoints = ((IParameter<int>)rangeSweepPoints[i]).Value;
                            }
                            m_userMeasTime = ((IParameter<double>)rangeMeasTime[i]).Value;
                        }
                        else
                        {

                            if (((IParameter<bool>)rangeSweepPointsMode[i]).Value &&
                                ((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log))
                            {
                                double dPointsTime = m_uiStartFreq;
                                int loopCount = 0;
                                while (dPointsTime < m_uiStopFreq)
                                {
                                    dPointsTime = dPointsTime + (dPointsTime * (((IParameter<double>)rangeLogPercent[i]).Value / 100));
                                    loopCount = loopCount + 1;
                                }
                                m_userScanPoints = loopCount + 1;

                            }
                            else
                            {
                                m_userScanPoints = ((IParameter<int>)rangeSweepPoints[i]).Value;
                            }
                            m_userScanTime = ((IParameter<double>)rangeSweepTime[i]).Value;
                        }
                    }


                    // The non-amp-cor path fills the record created here. The amp-cor path
                    // replaces it for each chunk, so after that loop it holds the last chunk's
                    // record.
                    MAC.FreqScan.RangeParameters rangeParam = new MAC.FreqScan.RangeParameters();
                    // Recomputed per range because the forced third detector depends on this
                    // range's RBWX. This also rewrites the shared trace mapping that the records
                    // read below.
                    CalculateDetectorMap(((IParameter<double>)rangeRBWX[i]).Value);

                    int scanPoint;
                    double scanTime;

                    // Under Sweep control the time is stored per point, so the range time is the
                    // per-point time times the number of point intervals.
                    if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Sweep)
                    {
                        scanPoint = m_userSweepPoints;
                        scanTime = m_userSweepPoints == 1 ? m_userMeasTime : m_userMeasTime * (m_userSweepPoints - 1);
                    }
                    else
                    {
                        scanPoint = m_userScanPoints;
                        scanTime = m_userScanTime;
                    }

                    // With amp-cor group break on and the range meeting the group span, the range
                    // is split into chunks and gets one record per new chunk.
                    if (GetAmpcorGroupOverlap(m_uiStartFreq, m_uiStopFreq))
                    {
                        // Chunks already in the list belong to earlier ranges; only the ones the
                        // call below appends are turned into records.
                        int numOfAmpCorChunk = Math.Max(_acgParams.Count, 0);

                        // The log chunk grid is used only for stepped scans with log auto
                        // stepping; every other case uses the linear grid.
                        bool isLogStepped = false;
                        if ((ScanType)m_scanType.Value == ScanType.Stepped)
                        {
                            if (((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log) &&
                                ((IParameter<bool>)m_rangeStepSizeMode[i]).Value)
                            {
                                isLogStepped = true;
                            }
                        }

                        // The contiguity test is an exact comparison with prevRangeStopFreq, which
                        // starts at 0 and changes only on this path.
                        CalcAmpcorGroupParams(m_uiStartFreq, m_uiStopFreq, scanPoint, scanTime,
                                                m_userScanPoints, m_userScanTime, (StepTimeControl)m_stepTimeControl.Value,
                                                ((IParameter<double>)rangeLogPercent[i]).Value, isLogStepped, i == stateStart,
                                                m_uiStartFreq.Equals(prevRangeStopFreq));

                        prevRangeStopFreq = m_uiStopFreq;

                        for (int j = numOfAmpCorChunk; j < _acgParams.Count; j++)
                        {
                            AmpcorGroupParams param = (AmpcorGroupParams)_acgParams[j];

                            rangeParam = new MAC.FreqScan.RangeParameters();
                            m_rangeNumber += 1;

                            // j indexes the whole chunk list, not just this range's chunks.
                            // Example: range index 1 whose chunks sit at list positions 2 and 3
                            // gets records 22 and 23.
                            rangeParam.RangeNumber = ((i + 1) * 10) + j;

                            rangeParam.StartFrequency = param.StartFreq;
                            rangeParam.StopFrequency = param.StopFreq;
                            rangeParam.ResolutionBW = ((IParameter<double>)rangeRBW[i]).Value;
                            rangeParam.ResolutionBWX = ((IParameter<double>)rangeRBWX[i]).Value;
                            rangeParam.VideoBandwidth = 10 * ((IParameter<double>)rangeRBWX[i]).Value;
                            rangeParam.Points = param.Points;
                            rangeParam.SweepTime = param.SweepTime;
                            // This range's chunks are the tail of the list, so the chunk skipped
                            // here is this range's last one.
                            if (j < _acgParams.Count - 1)
                                m_totalRangeTime += param.SweepTime;
                            rangeParam.StepSize = ((IParameter<double>)m_rangeStepSize[i]).Value;
                            rangeParam.StepMeasTime = ((IParameter<double>)rangeMeasTime[i]).Value;
                            rangeParam.StepSizeMode = ((IParameter<bool>)m_rangeStepSizeMode[i]).Value;
                            rangeParam.MeasTimeMode = ((IParameter<bool>)rangeSweepMeasTimeMode[i]).Value;
                            rangeParam.ScanPointsMode = ((IParameter<bool>)rangeSweepPointsMode[i]).Value;
                            rangeParam.AutoAttenuationMode = ((IParameter<bool>)rangeAtnMode[i]).Value;

                            // Auto attenuation sends 10 dB with attenuator protection on and 0 dB
                            // with it off; manual mode sends the range's own value.
                            if (((IParameter<bool>)rangeAtnMode[i]).Value)
                            {
                                if (((IParameter<bool>)atnProtect).Value)
                                {
                                    rangeParam.MechAttenuation = 10.0;
                                }
                                else
                                {
                                    rangeParam.MechAttenuation = 0.0;
                                }
                            }
                            else
                            {
                                rangeParam.MechAttenuation = ((IParameter<double>)rangeAtn[i]).Value;
                            }

                            rangeParam.AutoPreampMode = ((IParameter<bool>)rangeAmpMode[i]).Value;
                            rangeParam.ScanTimeMode = ((IParameter<bool>)rangeSweepTimeMode[i]).Value;
                            rangeParam.ResolutionBWMode = ((IParameter<bool>)rangeRBWMode[i]).Value;
                            rangeParam.RangeLogPercent = ((IParameter<double>)rangeLogPercent[i]).Value;
                            rangeParam.SteppedType = GetSteppedType(i);
                            // Uses the chunk's point count, so each chunk record is bucketed on
                            // its own points.
                            rangeParam.SubrangeCount = GetSubrangeCount(i, rangeParam.Points);

                            // The flag is false for Log and true for any other auto rule.
                            if (((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log))
                                rangeParam.StepAutoRules = false;
                            else
                                rangeParam.StepAutoRules = true;

                            // Calculate Pre-Amp States
                            if (((IParameter<bool>)rangePreAmpState[i]).Value == true)
                            {
                                // An enabled preamp is Low for the low band and Full for any other
                                // band.
                                if ((PreampBand)(rangePreAmpBand[i].Value) == PreampBand.Low)
                                {
                                    rangeParam.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Low;
                                }
                                else
                                {
                                    rangeParam.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Full;
                                }
                            }
                            else
                            {
                                rangeParam.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Off;
                            }


                            // Any input other than RF is sent as Mixer.
                            if ((RfInputPort)rangeInput[i].Value == RfInputPort.RF)
                            {
                                rangeParam.SignalInput = RfInputPort.RF;
                            }
                            else
                            {
                                rangeParam.SignalInput = RfInputPort.Mixer;
                            }

                            // Reads the mapping CalculateDetectorMap just wrote; only the first
                            // three traces are copied into the record.
                            IIntParameterArray traceMappings = m_data.SafeGet<IIntParameterArray>(NameStrings.TraceDetectorMapping);

                            rangeParam.TraceMap = traceMappings[0].Value;
                            rangeParam.TraceMap2 = traceMappings[1].Value;
                            rangeParam.TraceMap3 = traceMappings[2].Value;
                            // At least one trace is reported even when no trace is updating.
                            rangeParam.SimultaneousTraces = (NumberOfDetectors < 1) ? 1 : NumberOfDetectors;
                            // All three slots are converted whatever NumberOfDetectors is, and
                            // slots past it hold values from an earlier map or the enum's zero
                            // value.
                            rangeParam.DetectorMode = ToDetectorMode(m_detectors[0]);
                            rangeParam.Detector2Mode = ToDetectorMode(m_detectors[1]);
                            rangeParam.Detector3Mode = ToDetectorMode(m_detectors[2]);
                            rangeParam.VbwAvgType = GetAverageType(m_detectors[0]);
                            rangeParam.VbwAvgType2 = GetAverageType(m_detectors[1]);
                            rangeParam.VbwAvgType3 = GetAverageType(m_detectors[2]);
                            m_totalPoints += rangeParam.Points;

                            // The chunk's flag becomes the group-break marker, and its group index
                            // goes with it.
                            rangeParam.IsAmpCorGroupBreak = param.IsAmpCorOn;
                            rangeParam.AmpCorRangeNum = param.AmpcorGroupRangeNum;

                            m_rangeParametersArray.Add(rangeParam);
                        }

                    }
                    else
                    {
                        // A single record covers the whole range, numbered in steps of ten: range
                        // index 0 is 10 and index 1 is 20.
                        m_rangeNumber += 1;

                        rangeParam.RangeNumber = ((i + 1) * 10);
                        rangeParam.StartFrequency = m_uiStartFreq;
                        rangeParam.StopFrequency = m_uiStopFreq;
                        rangeParam.ResolutionBW = ((IParameter<double>)rangeRBW[i]).Value;
                        rangeParam.ResolutionBWX = ((IParameter<double>)rangeRBWX[i]).Value;
                        rangeParam.VideoBandwidth = 10 * ((IParameter<double>)rangeRBWX[i]).Value;
                        // Points and time come from the scanPoint and scanTime derived above for
                        // the active step-time control.
                        rangeParam.Points = scanPoint;
                        rangeParam.SweepTime = scanTime;
                        rangeParam.StepSize = ((IParameter<double>)m_rangeStepSize[i]).Value;
                        rangeParam.StepMeasTime = ((IParameter<double>)rangeMeasTime[i]).Value;
                        rangeParam.StepSizeMode = ((IParameter<bool>)m_rangeStepSizeMode[i]).Value;
                        rangeParam.MeasTimeMode = ((IParameter<bool>)rangeSweepMeasTimeMode[i]).Value;
                        rangeParam.ScanPointsMode = ((IParameter<bool>)rangeSweepPointsMode[i]).Value;
                        rangeParam.AutoAttenuationMode = ((IParameter<bool>)rangeAtnMode[i]).Value;

                        // Same attenuation rule as the chunk records.
                        if (((IParameter<bool>)rangeAtnMode[i]).Value)
                        {
                            if (((IParameter<bool>)atnProtect).Value)
                            {
                                rangeParam.MechAttenuation = 10.0;
                            }
                            else
                            {
                                rangeParam.MechAttenuation = 0.0;
                            }
                        }
                        else
                        {
                            rangeParam.MechAttenuation = ((IParameter<double>)rangeAtn[i]).Value;
                        }

                        rangeParam.AutoPreampMode = ((IParameter<bool>)rangeAmpMode[i]).Value;
                        rangeParam.ScanTimeMode = ((IParameter<bool>)rangeSweepTimeMode[i]).Value;
                        rangeParam.ResolutionBWMode = ((IParameter<bool>)rangeRBWMode[i]).Value;
                        rangeParam.RangeLogPercent = ((IParameter<double>)rangeLogPercent[i]).Value;
                        rangeParam.SteppedType = GetSteppedType(i);
                        rangeParam.SubrangeCount = GetSubrangeCount(i, rangeParam.Points);

                        if (((RangeAutoStepMode)(m_rangeStepAutoRules[i].Value)).Equals(RangeAutoStepMode.Log))
                            rangeParam.StepAutoRules = false;
                        else
                            rangeParam.StepAutoRules = true;

                        // Calculate Pre-Amp States
                        if (((IParameter<bool>)rangePreAmpState[i]).Value == true)
                        {
                            // Same preamp rule as the chunk records.
                            if ((PreampBand)(rangePreAmpBand[i].Value) == PreampBand.Low)
                            {
                                rangeParam.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Low;
                            }
                            else
                            {
                                rangeParam.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Full;
                            }
                        }
                        else
                        {
                            rangeParam.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Off;
                        }


                        if ((RfInputPort)rangeInput[i].Value == RfInputPort.RF)
                        {
                            rangeParam.SignalInput = RfInputPort.RF;
                        }
                        else
                        {
                            rangeParam.SignalInput = RfInputPort.Mixer;
                        }

                        IIntParameterArray traceMappings = m_data.SafeGet<IIntParameterArray>(NameStrings.TraceDetectorMapping);

                        // Copies the mapping for this range, as the chunk records do.
                        rangeParam.TraceMap = traceMappings[0].Value;
                        rangeParam.TraceMap2 = traceMappings[1].Value;
                        rangeParam.TraceMap3 = traceMappings[2].Value;
                        rangeParam.SimultaneousTraces = (NumberOfDetectors < 1) ? 1 : NumberOfDetectors;
                        rangeParam.DetectorMode = ToDetectorMode(m_detectors[0]);
                        rangeParam.Detector2Mode = ToDetectorMode(m_detectors[1]);
                        rangeParam.Detector3Mode = ToDetectorMode(m_detectors[2]);
                        rangeParam.VbwAvgType = GetAverageType(m_detectors[0]);
                        rangeParam.VbwAvgType2 = GetAverageType(m_detectors[1]);
                        rangeParam.VbwAvgType3 = GetAverageType(m_detectors[2]);
                        m_totalPoints += rangeParam.Points;

                        m_rangeParametersArray.Add(rangeParam);
                    }

                    // Need to calculate transition points and stop parameter
                    if (stateStart <= (i - 1) && (i - 1) <= stateStop && ((IParameter<bool>)rangeState[prevRangeState]).Value == true)
                    {
                        // Boundary correction against the last enabled range handled, applied only
                        // when index i - 1 lies inside the window. Ranges of 9 to 150 kHz and 150
                        // kHz to 30 MHz share 150 kHz, so one point is removed; if they do not
                        // meet, two are added. The test uses the configured limits, not the
                        // clipped ones.
                        if (((IParameter<double>)rangeStart[i]).Value == ((IParameter<double>)rangeStop[prevRangeState]).Value)
                        {
                            m_totalPoints -= 1;
                            m_userSweepPoints -= 1;
                            m_userScanPoints -= 1;
                        }
                        else
                        {
                            m_totalPoints += 2;
                        }
                    }

                    // RangeEndPointIndex is the zero-based index of the last point of this range
                    // in the combined trace, so it has to be set after the boundary adjustment
                    // above. Example: ranges of 101 and 201 points that meet at a shared frequency
                    // give 101 + 201 - 1 = 301 points in total, and the second range ends at index
                    // 300. When the range was split into amp-cor chunks, only the last chunk built
                    // receives this index and adds its sweep time here; earlier chunks add theirs
                    // in the chunk loop.
                    rangeParam.RangeEndPointIndex = m_totalPoints - 1;
                    // Remembers this range for the next boundary test.
                    prevRangeState = i;
                    m_totalRangeTime += rangeParam.SweepTime;
                }
            }

            // The measurement receives the list object itself, so it also sees the next setup's
            // Clear and refill.
            if (m_fscMeas != null)
            {
                m_fscMeas.AmpcorGroupRangeParamsArray = _acgParams;
            }
        }

    }
}
