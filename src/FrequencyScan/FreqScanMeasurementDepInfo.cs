/*
 * Dependency objects here react to changes of frequency-scan parameters held in an
 * IDataDictionary, either through Adjust or through FirstChange and OnChanged on single elements
 * of the per-range parameter arrays. Range settings live in parallel arrays indexed by range
 * number, and RangeUtilities works across them: it pushes enabled neighbours aside so each range
 * keeps at least MINIMUM_SPAN between start and stop, totals the scan points and lists the enabled
 * ranges. The FirstChange handlers wrap their writes between StoreAndEnableRangeSettingsEnabled
 * and RestoreRangeSettingsEnabled, which share one set of static flags. RangeStepDepInfo turns a
 * step into a point count, limits it by the trace points left after the other ranges, and in Swept
 * or Adc scan types writes back a step that fits that count.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using Common.DR;
using InstConfiguration;
using BriroDor.Graph.DrawEngine;
using BriroDor.MacUtilities;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Wraps the IsFMStopped boolean from the dictionary and adds no behaviour beyond the base
    /// class.
    /// </summary>
    public class FMStoppedDepInfo : DataObjDepInfo
    {
        public FMStoppedDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped))
        { }
    }

    public class RemeasStoppedDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Type list handed to the base constructor; it names ScanStoppedDepInfo, whose static
        /// GrayoutKeys is also reused in Adjust.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(ScanStoppedDepInfo) };

        public RemeasStoppedDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped), dict, m_superiors)
        {
        }

        public override void Adjust()
        {
            // Reuses the grey-out routine of ScanStoppedDepInfo on the same dictionary, so a
            // change to the remeasure-stopped flag refreshes the keys through that one routine.
            ScanStoppedDepInfo.GrayoutKeys(_data);
        }
    }

    /// <summary>
    /// Drives the running measurement from the IsScanPaused flag: each Adjust pauses or resumes the
    /// scan to match the flag's current value.
    /// </summary>
    public class PauseResumeDepInfo : SADepInfo
    {
        private FreqScanMeasurement _fscMeas;
        private IBooleanParameter _isScanPaused;

        /// <summary>
        /// The measurement must be a FreqScanMeasurement; any other IMeasurement makes this cast
        /// throw InvalidCastException.
        /// </summary>
        public PauseResumeDepInfo(IMeasurement meas) : base(_sup)
        {
            _fscMeas = (FreqScanMeasurement)meas;
            _isScanPaused = meas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanPaused);
        }
		
        public override void Adjust()
        {
            if (_isScanPaused.Value == true)
                _fscMeas.PauseScan();
            else
            {
                _fscMeas.ResumeScan();
            }
        }

        /// <summary>
        /// As a static field this is initialised before any instance constructor runs, so passing
        /// it to the base call above works even though it is declared later.
        /// </summary>
        static string[] _sup = { NameStrings.IsScanPaused };
    }

    /// <summary>
    /// Wraps NumberOfScans with an empty superior list; AverageNumberDepInfo names this type as its
    /// superior.
    /// </summary>
    public class ScanNumberDepInfo : DataObjDepInfo
    {
        private static string[] m_sups = new string[] { };

        public ScanNumberDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>(NameStrings.NumberOfScans), m_sups) { }
    }

    /// <summary>
    /// Keeps the Average Number parameter tied to Number of Scans.
    /// </summary>
    public class AverageNumberDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = new Type[] { typeof(ScanNumberDepInfo) };
        private IIntParameter m_numberOfScans;
        private IIntParameter m_scanCounter;
        private FreqScanMeasurement m_meas;

        public AverageNumberDepInfo(IMeasurement meas, IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Average Number"), m_sups)
        {
            m_numberOfScans = dict.SafeGet<IIntParameter>(NameStrings.NumberOfScans);
            m_scanCounter = dict.SafeGet<IIntParameter>("Average Counter");
            m_meas = (FreqScanMeasurement)meas;
        }

        public override void Adjust()
        {
            // Average Number mirrors Number of Scans; for example, setting 5 scans writes 5 here.
            _externalObj.Value = m_numberOfScans.Value;
            // The counter is cleared only while the single scan has not completed; after
            // completion the count reached is kept.
            if (!m_meas.SingleScanCompleted)
            {
                m_scanCounter.Value = 0;
            }
        }
    }

    public static class RangeUtilities
    {
        /// <summary>
        /// Smallest allowed distance between a range's start and stop, used by every span check
        /// below, in the frequency parameters' own units.
        /// </summary>
        public const int MINIMUM_SPAN = 10;

        /// <summary>
        /// These flags hold the Enabled states saved by StoreAndEnableRangeSettingsEnabled for one
        /// range at a time; being static, they are shared by every caller, so each Store must be
        /// matched by its Restore on the same index before another Store runs.
        /// </summary>
        static bool _rangeStepModeEnabled;
        static bool _rangeScanPointsEnabled;
        static bool _rangeScanPointsModeEnabled;
        static bool _rangeMeasTimeEnabled;
        static bool _rangeMeasTimeModeEnabled;
        static bool _rangeScanTimeEnabled;
        static bool _rangeScanTimeModeEnabled;

        /// <summary>
        /// Checks to make sure a range is below  set frequency, ad changes if neccesary.
        /// </summary>
        /// <param name="data">THe data isntance.</param>
        /// <param name="index">Index of parameter that was changed.</param>
        public static void CheckSpanBelowSetFreq(IDataDictionary data, int index)
        {
            var rangeStartFreq= data.SafeGet<IFrequencyParameterArray>  (NameStrings.RangeStartFreq);
            var rangeStopFreq=  data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            var rangeState=     data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);

            // The edited range's start is the ceiling for every enabled range below it.
            var setFreq = rangeStartFreq[index].Value;

            // Walks downward from the range just below the edited one; disabled ranges are skipped
            // and leave setFreq unchanged.
            for (int i = index-1; i >= 0; i--)
            {
                if (rangeState[i].Value) { 
                    if (rangeStopFreq[i].Value > setFreq)
                    {
                        // If the lower range cannot end at setFreq while keeping MINIMUM_SPAN
                        // above its start's minimum, it is turned off and the next lower range is
                        // compared against the same setFreq.
                        if (setFreq - MINIMUM_SPAN < rangeStartFreq[i].MinValue)
                        {
                            rangeState[i].Value = false;
                            continue;
                        }
                        // Pulls the stop down to meet the edited range; for example, setFreq 500
                        // and range 400 to 600 becomes 400 to 500.
                        rangeStopFreq[i].Value = setFreq;
                    }
                    // Passing the stop's dep-info name makes a too-short span be repaired by
                    // lowering the start, so the stop just set stays at setFreq.
                    RangeUtilities.SetMinSpanIfNeeded(data, i, typeof(RangeStopFreqArrayDepInfo).Name);
                    // The next lower enabled range must end at or below this range's start, which
                    // the call above may have moved.
                    setFreq = rangeStartFreq[i].Value;
                }
            }
        }
        /// <summary>
        /// Checks to make sure a range is above  set frequency, ad changes if neccesary.
        /// </summary>
        /// <param name="data">THe data isntance.</param>
        /// <param name="index">Index of parameter that was changed.</param>
        public static void CheckSpanAboveSetFreq (IDataDictionary data, int index)
        {
            var rangeStartFreq = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            var rangeStopFreq = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            var rangeState = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            // Mirror of CheckSpanBelowSetFreq: the edited range's stop is the floor for every
            // enabled range above it.
            var setFreq = rangeStopFreq[index].Value;

            for (int i = index + 1; i < RangeParameterStateFactory.numberOfRanges; i++) {
                     if (rangeState[i].Value)
                    {
                        if (rangeStartFreq[i].Value < setFreq)
                        {
                            // A higher range whose start cannot be raised to setFreq with
                            // MINIMUM_SPAN still under the start's maximum is turned off, and
                            // setFreq stays the same for the next one.
                            if (setFreq + MINIMUM_SPAN > rangeStartFreq[i].MaxValue)
                            {
                                rangeState[i].Value = false;
                                continue;
                            }
                            // For example, setFreq 500 and range 450 to 800 becomes 500 to 800.
                            rangeStartFreq[i].Value = setFreq;
                        }
                        // Naming the start's dep info makes SetMinSpanIfNeeded raise the stop,
                        // keeping the start at setFreq.
                        RangeUtilities.SetMinSpanIfNeeded(data, i, typeof(RangeStartFreqArrayDepInfo).Name);
                        setFreq = rangeStopFreq[i].Value;
                    }
                }
            }

        /// <summary>
        /// Sets a range's span to atleast 10 Hz if it is less than this
        /// </summary>
        /// <param name="data">The data dictionary containing the range's info</param>
        /// <param name="index">The index of the range to check</param>
        /// <param name="instigatingDepInfo"> That which called this function</param>
        public static void SetMinSpanIfNeeded (IDataDictionary data, int index, string instigatingDepInfo) //that which called this method 
        {
            var start = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq)[index];
            var stop = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq)[index];

            // Acts only when the span is under MINIMUM_SPAN; for example, start 100 and stop 105
            // fail this test.
            if (start.Value + MINIMUM_SPAN > stop.Value)
            {
                // The side that was just set is kept and the other side moves: with start 100 and
                // stop 105, a start change moves the stop to 110 and a stop change moves the start
                // to 95. Any other instigator string leaves both values as they are.
                if (instigatingDepInfo == typeof(RangeStartFreqArrayDepInfo).Name)
                {
                    stop.Value = start.Value + MINIMUM_SPAN;
                }
                else if (instigatingDepInfo == typeof(RangeStopFreqArrayDepInfo).Name)
                {
                    start.Value = stop.Value - MINIMUM_SPAN;
                }
            }
        }

        /// <summary>
        /// Counts the points of all enabled ranges, comparing each enabled range by frequency with
        /// the previous enabled one: plus 2 where a gap separates them, minus 1 where one starts
        /// exactly where the other stopped, nothing where they overlap. Example: 100 to 200 and 200
        /// to 300 with 11 points each give 21; if the second starts at 250 the total is 24. Returns
        /// 0 when no range is enabled.
        /// </summary>
        public static int GetScanTableTotalPoints(IDataDictionary data)
        {
            var rangeStartFreq = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            var rangeStopFreq = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            var rangeState = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            var rangePoints = data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);

            // -1 marks that no enabled range has been seen yet, so the first enabled range gets no
            // adjustment.
            var prevIndex = -1;
            var sum = 0;
            for(int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (rangeState[i].Value)
                {
                    sum += rangePoints[i].Value;

                    //check if previous range exists and if so if there is a gap
                    if (prevIndex!= -1 && rangeStartFreq[i].Value > rangeStopFreq[prevIndex].Value)
                    {
                        sum += 2;
                    }
                    //check if previous range exists and this one starts when it stopps to manage conveined frequencies
                    else if (prevIndex != -1 && rangeStartFreq[i].Value == rangeStopFreq[prevIndex].Value)
                    {
                        sum--;
                    }
                    prevIndex = i;
                }
            }
            return sum;
        }

        /// <summary>
        /// Saves the Enabled flag of the seven per-range settings for this index into the static
        /// fields and then enables each of them, so the writes that follow in the FirstChange
        /// handlers are made with those settings enabled.
        /// </summary>
        static public void StoreAndEnableRangeSettingsEnabled(IDataDictionary data, int index)
        {
            var rangeStepMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode)[index];
            _rangeStepModeEnabled = rangeStepMode.Enabled;
            rangeStepMode.Enabled = true;

            var rangeScanPoints = data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[index];
            _rangeScanPointsEnabled = rangeScanPoints.Enabled;
            rangeScanPoints.Enabled = true;
            
            var rangeScanPointsMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode)[index];
            _rangeScanPointsModeEnabled = rangeScanPointsMode.Enabled;
            rangeScanPointsMode.Enabled = true;
            
            var rangeMeasTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime)[index];
            _rangeMeasTimeEnabled = rangeMeasTime.Enabled;
            rangeMeasTime.Enabled = true;

            var rangeMeasTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode)[index];
            _rangeMeasTimeModeEnabled = rangeMeasTimeMode.Enabled;
            rangeMeasTimeMode.Enabled = true;

            var rangeScanTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime)[index];
            _rangeScanTimeEnabled = rangeScanTime.Enabled;
            rangeScanTime.Enabled = true;

            var rangeScanTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode)[index];
            _rangeScanTimeModeEnabled = rangeScanTimeMode.Enabled;
            rangeScanTimeMode.Enabled = true;
        }
        /// <summary>
        /// Puts back the flags saved by the last StoreAndEnableRangeSettingsEnabled call; it must
        /// receive the same index, because the static fields do not record which range they came
        /// from.
        /// </summary>
        static public void RestoreRangeSettingsEnabled(IDataDictionary data, int index)
        {
            var rangeStepMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode)[index];
            rangeStepMode.Enabled = _rangeStepModeEnabled;

            var rangeScanPoints = data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[index];
            rangeScanPoints.Enabled = _rangeScanPointsEnabled;

            var rangeScanPointsMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode)[index];
            rangeScanPointsMode.Enabled = _rangeScanPointsModeEnabled;

            var rangeMeasTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime)[index];
            rangeMeasTime.Enabled = _rangeMeasTimeEnabled;

            var rangeMeasTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode)[index];
            rangeMeasTimeMode.Enabled = _rangeMeasTimeModeEnabled;

            var rangeScanTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime)[index];
            rangeScanTime.Enabled = _rangeScanTimeEnabled;

            var rangeScanTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode)[index];
            rangeScanTimeMode.Enabled = _rangeScanTimeModeEnabled;
        }
        /// <summary>
        /// Returns enabled range indices in ascending order; the list is empty when every range is
        /// off.
        /// </summary>
        public static List<int> GetTurnedOnRanges( IDataDictionary data)
        {
            var state = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            List<int> turnedOn = new List<int>();
            for(int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
                {
                    if (state[i].Value)
                    {
                        turnedOn.Add(i);
                    }
                }
                return turnedOn;
       }
        /// <summary>
        /// Step values of the enabled ranges, in the same ascending index order as
        /// GetTurnedOnRanges, so position k here matches position k there.
        /// </summary>
        public static List<double> GetStepSizes(IDataDictionary data)
        {
            var step = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            List<double> stepSize = new List<double>();
            foreach(int i in GetTurnedOnRanges(data))
            {
                    stepSize.Add(step[i].Value);
                }
                return stepSize;
            }
        }

    /// <summary>
    /// Per-element dependency object for one range's start; the base gets the array element and a
    /// name of the form RangeStartFreq[index].
    /// </summary>
    public class RangeStartFreqDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_rangeStartFreq;
        private IFrequencyParameter m_rangeStopFreq;
        private IFrequencyParameter m_rangeCentFreq;
        private IFrequencyParameter m_rangeSpan;
       

        /// <summary>
        /// Each instance is bound to one index, and the cached elements below all belong to that
        /// same range.
        /// </summary>
        public RangeStartFreqDepInfo(IDataDictionary info, int index)
            : base(((IFrequencyParameterArray)info[NameStrings.RangeStartFreq])[index], new string[0], NameStrings.RangeStartFreq + "[" + index.ToString() + "]") 
        {
            _data = info;
            m_rangeStartFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq)[index];
            m_rangeStopFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq)[index];
            m_rangeCentFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeCentFreq)[index];
            m_rangeSpan = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[index];
        }

        public override void OnChanged(object sender, EventArgs e)
        {
            // Span and centre are recomputed from the current start and stop whenever the start
            // changes; for example, start 100 and stop 300 give span 200 and centre 200.
            m_rangeSpan.Value = m_rangeStopFreq.Value - m_rangeStartFreq.Value;
            // The centre uses the span as read back from its parameter, not a local difference.
            m_rangeCentFreq.Value = m_rangeStartFreq.Value + m_rangeSpan.Value / 2;
        }
    }

    /// <summary>
    /// Same recalculation as RangeStartFreqDepInfo, triggered by the stop element instead.
    /// </summary>
    public class RangeStopFreqDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_rangeStartFreq;
        private IFrequencyParameter m_rangeStopFreq;
        private IFrequencyParameter m_rangeCentFreq;
        private IFrequencyParameter m_rangeSpan;

        public RangeStopFreqDepInfo(IDataDictionary info, int index)
            : base(((IFrequencyParameterArray)info[NameStrings.RangeStopFreq])[index], new string[0], NameStrings.RangeStopFreq + "[" + index.ToString() + "]") 
        {
            _data = info;
            m_rangeStartFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStartFreq])[index];
            m_rangeStopFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStopFreq])[index];
            m_rangeCentFreq = ((IFrequencyParameterArray)info[NameStrings.RangeCentFreq])[index];
            m_rangeSpan = ((IFrequencyParameterArray)info[NameStrings.RangeSpan])[index];
        }

        public override void OnChanged(object sender, EventArgs e)
        {
            m_rangeSpan.Value = m_rangeStopFreq.Value - m_rangeStartFreq.Value;
            m_rangeCentFreq.Value = m_rangeStartFreq.Value + m_rangeSpan.Value / 2;
        }
    }

    /// <summary>
    /// Registers the centre element under RangeCentFreq[index] with no superiors; its value is
    /// written by the start and stop handlers, not derived here.
    /// </summary>
    public class RangeCentFreqDepInfo : DataObjDepInfo
    {
        public RangeCentFreqDepInfo(IDataDictionary info, int index)
            : base(((IFrequencyParameterArray)info[NameStrings.RangeCentFreq])[index], new string[0], NameStrings.RangeCentFreq + "[" + index.ToString() + "]") { }
    }

    /// <summary>
    /// Same registration for the span element, which is also kept up to date by the start and stop
    /// handlers.
    /// </summary>
    public class RangeSpanDepInfo : DataObjDepInfo
    {
        public RangeSpanDepInfo(IDataDictionary info, int index)
            : base(((IFrequencyParameterArray)info[NameStrings.RangeSpan])[index], new string[0], NameStrings.RangeSpan + "[" + index.ToString() + "]") { }
    }

    /// <summary>
    /// When scan points are edited, step mode and points mode are both cleared and the time per
    /// point is derived so the range's scan time stays as it was.
    /// </summary>
    public class RangeScanPointsDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_rangeScanPointsMode;
        private IBooleanParameter m_rangeStepMode;
        private ITimeParameter m_rangeMeasTime;
        private ITimeParameter m_rangeScanTime;
        private IIntParameter m_rangeScanPoints;
        private int _index;

        public RangeScanPointsDepInfo(IDataDictionary info, int index)
            : base(((IIntParameterArray)info[NameStrings.RangeScanPoints])[index], new string[0], NameStrings.RangeScanPoints + "[" + index.ToString() + "]") 
        { 
            _data = info; 
            _index = index;
            m_rangeScanPointsMode =     ((IBooleanParameterArray)info[NameStrings.RangeScanPointsMode])[index];
            m_rangeStepMode =           ((IBooleanParameterArray)info[NameStrings.RangeStepMode])[index];
            m_rangeMeasTime =           ((ITimeParameterArray)info[NameStrings.RangeMeasTime])[index];
            m_rangeScanTime =           ((ITimeParameterArray)info[NameStrings.RangeScanTime])[index];
            m_rangeScanPoints =         ((IIntParameterArray)info[NameStrings.RangeScanPoints])[index];
        }

        public override void FirstChange()
        {
            RangeUtilities.StoreAndEnableRangeSettingsEnabled(_data, _index);

            m_rangeScanPointsMode.Value = false;
            m_rangeStepMode.Value = false;
            // Scan time is spread over points minus one intervals; for example, 1 s with 101
            // points gives 10 ms per point.
            m_rangeMeasTime.Value = m_rangeScanTime.Value / (m_rangeScanPoints.Value - 1);

            RangeUtilities.RestoreRangeSettingsEnabled(_data, _index);
        }
    }

    public class RangeScanPointsModeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_rangeScanPointsMode;
        private IBooleanParameter m_rangeStepMode;
        private int _index;

        public RangeScanPointsModeDepInfo(IDataDictionary info, int index)
            : base(((IBooleanParameterArray)info[NameStrings.RangeScanPointsMode])[index], new string[0], NameStrings.RangeScanPointsMode + "[" + index.ToString() + "]") 
        { 
            _data = info;
            _index = index;
            m_rangeScanPointsMode = ((IBooleanParameterArray)info[NameStrings.RangeScanPointsMode])[index];
            m_rangeStepMode = ((IBooleanParameterArray)info[NameStrings.RangeStepMode])[index];
        }

        public override void FirstChange()
        {
            RangeUtilities.StoreAndEnableRangeSettingsEnabled(_data, _index);

            // Turning points mode on turns step mode on for the same range, and turning it off
            // turns step mode off.
            m_rangeStepMode.Value = m_rangeScanPointsMode.Value;

            RangeUtilities.RestoreRangeSettingsEnabled(_data, _index);
        }
    }

    /// <summary>
    /// Handles an edit of one range's step: derives the point count from span and step, limits it
    /// so the scan table fits MAX_TRACE_POINT, may rewrite the step to fit, then updates points and
    /// scan time.
    /// </summary>
    public class RangeStepDepInfo : DataObjDepInfo
    {
        private IBooleanParameterArray m_rangeState;
        private IIntParameterArray m_rangePoints;
        private IBooleanParameter m_rangeScanPointsMode;
        private IFrequencyParameter m_rangeStartFreq;
        private IFrequencyParameter m_rangeStopFreq;
        private IIntParameter m_rangeScanPoints;
        private IFrequencyParameter m_rangeStep;
        private IBooleanParameter m_rangeStepMode;
        private IFrequencyParameter m_rangeStepSweptEMC;
        private ITimeParameter m_rangeMeasTime;
        private ITimeParameter m_rangeScanTime;
        private IMessageService m_messageService;
        private IEnumParameter m_scanType;
        private int _index;
        private ISAResourceManagerFactory factory;
        private ISAResourceManager m_resources;
        private FreqScanMeasurement m_meas;

        public RangeStepDepInfo(IDataDictionary info, int index, IMeasurement meas)
            : base(((IFrequencyParameterArray)info[NameStrings.RangeStep])[index], new string[0], NameStrings.RangeStep + "[" + index.ToString() + "]")
        {
            _data = info; _index = index;
            m_rangeState = (IBooleanParameterArray)info[NameStrings.RangeState];
            m_rangeStepSweptEMC = ((IFrequencyParameterArray)info[NameStrings.RangeStepSweptEMC])[index];
            m_rangePoints = (IIntParameterArray)info[NameStrings.RangeScanPoints];
            m_rangeScanPointsMode = ((IBooleanParameterArray)info[NameStrings.RangeScanPointsMode])[index];
            m_rangeStartFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStartFreq])[index];
            m_rangeStopFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStopFreq])[index];
            m_rangeStep = ((IFrequencyParameterArray)info[NameStrings.RangeStep])[index];
            m_rangeStepMode = ((IBooleanParameterArray)info[NameStrings.RangeStepMode])[index];
            m_rangeScanPoints = ((IIntParameterArray)info[NameStrings.RangeScanPoints])[index];
            m_rangeMeasTime = ((ITimeParameterArray)info[NameStrings.RangeMeasTime])[index];
            m_rangeScanTime = ((ITimeParameterArray)info[NameStrings.RangeScanTime])[index];
            m_scanType = (IEnumParameter)info[NameStrings.ScanType];
            // Services and the EMIReceiver resource manager are resolved once here; the resources
            // supply the step-clipped message posted in FirstChange.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            m_meas = (FreqScanMeasurement)meas;
         }
              
        public override void FirstChange()
        {
            RangeUtilities.StoreAndEnableRangeSettingsEnabled(_data, _index);

            // Keeps a copy of the step as entered, taken before the Swept or Adc branches below
            // may rewrite the step.
            m_rangeStepSweptEMC.Value = m_rangeStep.Value; 
            
            m_rangeStepMode.Value = false;
            m_rangeScanPointsMode.Value = false;
            var span = m_rangeStopFreq.Value - m_rangeStartFreq.Value;
            // Points are span divided by step plus one, rounded half away from zero, and at least
            // 2. Example: span 1000 with step 10 gives 101; with step 15 it gives 67.67, rounded
            // to 68.
            var scanPoints = Math.Max(2, (int)Math.Round(span / m_rangeStep.Value + 1, MidpointRounding.AwayFromZero));

            // The trace-point limit applies only while this range is enabled.
            if (m_rangeState[_index].Value)
            {
                int totalScanPoints = 0;
                // Sums the points of the other enabled ranges among indices 0 to 9, subtracting
                // one for each whose index neighbour just below is also enabled; adjacency here is
                // by index, not by frequency as in GetScanTableTotalPoints. The edited range is
                // left out of the sum but still counts as a lower neighbour.
                for (int i = 0; i < 10; i++)
                {
                    if (m_rangeState[i].Value && i != _index)
                    {
                        totalScanPoints += m_rangePoints[i].Value;
                        if (i != 0 && m_rangeState[i - 1].Value)
                            totalScanPoints--;


                    }
                }

                // Example: if MAX_TRACE_POINT were 1001 and the other ranges used 901, a request
                // for 200 points would be cut to 100.
                if (totalScanPoints + scanPoints > FreqScanMeasurement.MAX_TRACE_POINT)
                {
                    scanPoints = FreqScanMeasurement.MAX_TRACE_POINT - totalScanPoints;
                }
            }

            if ((ScanType)m_scanType.Value == ScanType.Swept)
            {
                //simply change m_rangeStep.Value to the ratio of span/ scan points - 1.
                //that way step size is accepted by the scpi command. 
                var old = m_rangeStep.Value;
                // In Swept mode the step is always rewritten to span/(points - 1), so it lands on
                // a whole number of points. Example: span 1000 Hz with 101 points gives a step of
                // 10 Hz. A step over twice the span still gives the minimum of 2 points.
                m_rangeStep.Value = span / (scanPoints - 1);
                // The message is posted only on the N9038A model and only when the rewrite
                // actually changed the step.
                if ((IdnModel)_data.SafeGet<IEnumParameter>(BriroDor.Names.IdnModel).Value == IdnModel.N9038A && old != m_rangeStep.Value)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.ScpiConfilictingSetting, m_resources.GetMessage("EMIReceiver.StepSizeClipped"));
                }
            }
            else if ((ScanType)m_scanType.Value == ScanType.Adc && span/m_rangeStep.Value > scanPoints) //this message is only applicable for the scpi command command, which only accepts integer steps
            {
                // Reached only after trace-point clipping, because an unclipped count is at least
                // span/step plus one half, so span/step cannot exceed it. The step is widened to
                // cover the span with the reduced count, and on N9038A the message is posted
                // without comparing old and new steps.
                m_rangeStep.Value = span / (scanPoints - 1);
                if ((IdnModel)_data.SafeGet<IEnumParameter>(BriroDor.Names.IdnModel).Value == IdnModel.N9038A)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.ScpiConfilictingSetting, m_resources.GetMessage("EMIReceiver.StepSizeClipped"));
                }
            }

            // The count is written whether or not it was clipped, and scan time follows from it;
            // for example, 10 ms per point with 101 points gives 1 s.
            m_rangeScanPoints.Value = scanPoints;
            m_rangeScanTime.Value = m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1);

            // Asks the measurement to re-evaluate its uncal and sweep-rate status after points,
            // step and scan time have changed.
            m_meas.CheckIfMeasUncalOrSweepRateUnavailable();

            // Restores the Enabled flags after all writes; an exception before this line leaves
            // the settings enabled and the static flags still holding this range's saved values.
            RangeUtilities.RestoreRangeSettingsEnabled(_data, _index);
        }
    }
}
