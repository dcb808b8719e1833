/*
 * Turns detector samples from the MAC strip-chart measurement into per-trace strip-chart points
 * and bargraph power readings. PrepareResources sizes and blanks the display buffers before a run,
 * and GetMacResults is then called once per batch of new samples. Each call appends a trace's
 * samples to a carry-over buffer and cuts them into time slots. Each slot is reduced by the
 * selected detector, and the slot values update the bargraph current and maximum power and, in
 * settling mode, scroll into the end of the displayed trace. The buffers keep their capacity
 * through the array-manager observer, while their lengths are changed per run and per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UnitConversions;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// Keeps three parallel buffer sets, indexed by trace, and resolves all its data-dictionary
    /// parameters once at construction, so every public method expects Initialize to have run.
    /// </summary>
    public class ResultsGenerator
    {
        /// <summary>
        /// Start offset of the newest batch inside the MAC result buckets, so only the last
        /// DataLength buckets are read on each call.
        /// </summary>
        private int m_dataPosition = 0;
        private StripChartMeasurement m_meas;
        private BriroDor.MAC.StripChart m_MacMeas;
        private IDataDictionary m_data;
        private SAListParameterArray<float> m_dataTrace;
        protected IDoubleParameter m_xRefLevel;
        protected ITimeParameter m_xScalePerDiv;
        private IIntParameterArray m_dataTraceLength;
        /// <summary>
        /// Per-trace count of samples waiting in m_macDataTrace that have not yet filled a whole
        /// time slot; sized for three traces in Initialize.
        /// </summary>
        private int[] m_macTraceCount;
        private IIntParameter m_AcqPoints;
        private IIntParameter m_totalSegment;
        private IIntParameterArray m_currentSegment;
        private IFrequencyParameter m_centerFreq;
        private IBooleanParameterArray m_traceStateArray;
        private IBooleanParameterArray m_bargraphUpdateArray;
        private IBooleanParameter m_isStop;
        private IAmplitudeParameterArray m_currPower;
        private IAmplitudeParameterArray m_maxPower;
        private IFrequencyParameterArray m_maxPowerFreq;
        private IBooleanParameter m_clearTraces;
        private IBooleanParameter m_stripChartCont;
        private IFrequencyParameter _rbw;
        private IBooleanParameter _perMHzState;
        /// <summary>
        /// Reduced value of the time slot most recently processed.
        /// </summary>
        private float m_processData = 0;
        /// <summary>
        /// One reduced value per time slot completed in the current GetMacResults call, with
        /// m_validDataCount as the number of entries used.
        /// </summary>
        private double[] m_validData;
        private int m_validDataCount;
        private int m_traceNum = StripChartMeasurement.TRACE_NUM;
        /// <summary>
        /// Backing store for the published DataTrace values; its length is the number of
        /// strip-chart points, and -1000 marks points not yet written.
        /// </summary>
        private ArraySegmentEx<float>[] m_dataTrace_Copy = new ArraySegmentEx<float>[StripChartMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Cleared and resized in PrepareResources and GetMacResults, but never read from.
        /// </summary>
        private ArraySegmentEx<float>[] m_rawDataTrace = new ArraySegmentEx<float>[StripChartMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Carry-over buffer for each trace: new MAC samples are appended after the m_macTraceCount
        /// leftover samples, and whole slots are taken from the front.
        /// </summary>
        private ArraySegmentEx<float>[] m_macDataTrace = new ArraySegmentEx<float>[StripChartMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Source of -1000 filler values for traces that are disabled or not updating;
        /// GetMacResults resizes and refills it before each use.
        /// </summary>
        private ArraySegmentEx<float> m_zeroValue = new ArraySegmentEx<float>();
        /// <summary>
        /// Holds a single time slot of samples so the detector reductions can work on exactly
        /// m_numberOfData values.
        /// </summary>
        private ArraySegmentEx<float>[] m_partialTraceData = new ArraySegmentEx<float>[StripChartMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Samples per time slot, derived from the measurement time in GetMacResults.
        /// </summary>
        private int m_numberOfData = 0;
        private ArrayManagerObserver m_arrManObserver;

        public ResultsGenerator(StripChartMeasurement meas, BriroDor.MAC.StripChart macMeas)
        {
            m_meas = meas;
            m_MacMeas = macMeas;
            m_data = meas.DataDictionary;
            m_zeroValue.Fill(-1000);
            // Must run before the observer is created, since the data-dictionary lookups and array
            // sizes are needed by every other method.
            Initialize();

            //creates an observer object
            m_arrManObserver = new ArrayManagerObserver();

            //adds a handler to AllocateArraySegments
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
        }

        /// <summary>
        /// Looks up each parameter by its dictionary name and caches the handle, so later writes go
        /// straight to the shared measurement data.
        /// </summary>
        private void Initialize()
        {
            m_dataTrace = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
            m_dataTraceLength = m_data.SafeGet<IIntParameterArray>(NameStrings.DataTraceLength);
            m_AcqPoints = m_data.SafeGet<IIntParameter>(NameStrings.AcqPoints);
            m_totalSegment = m_data.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            m_currentSegment = m_data.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);
            m_traceStateArray = m_data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphState);
            m_bargraphUpdateArray = m_data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphUpdate);
            m_xRefLevel = m_data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_isStop = m_data.SafeGet<IBooleanParameter>(NameStrings.IsStop);
            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_currPower = m_data.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.CurrDetectorPower);
            m_maxPower = m_data.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.MaxDetectorPower);
            m_maxPowerFreq = m_data.SafeGet<IFrequencyParameterArray>(BriroDor.Names.MaxDetectorPowerFreq);
            m_clearTraces = m_data.SafeGet<IBooleanParameter>(NameStrings.ClearTraces);
            m_stripChartCont = m_data.SafeGet<IBooleanParameter>(NameStrings.StripChartCont);
            _rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState");
            m_macTraceCount = new int[3];
            m_validData = new double[1000];
        }

        /// <summary>
        /// Reserves each buffer's maximum capacity and then sets its logical length to zero.
        /// PrepareResources and GetMacResults later resize within these limits, so
        /// AcqPoints*(totalSegment+1) must stay within 720001 points and per-call sample counts
        /// within 10001.
        /// </summary>
        protected void OnAllocateArraySegments(object sender, EventArgs args)
        {
            for (int i = 0; i < m_traceNum; i++)
            {
                AllocSegment(m_dataTrace_Copy[i], 720001).Resize(0);  
                AllocSegment(m_rawDataTrace[i], 10001).Resize(0);
                AllocSegment(m_macDataTrace[i], 10001).Resize(0);
                AllocSegment(m_partialTraceData[i], 10001).Resize(0);
            }
            AllocSegment(m_zeroValue, 1000).Resize(0);
        }

        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
        }

        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        /// <summary>
        /// Scans the first (int)dwellTime elements; with a count of zero it returns
        /// Single.MinValue.
        /// </summary>
        private float GetMax(ArraySegmentEx<float> input, double dwellTime)
        {
            float maxValue = Single.MinValue;
            for (int i = 0; i < (int)dwellTime; i++)
            {
                if (input[i] > maxValue)
                {
                    maxValue = input[i];
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Double-array version used on the per-slot results; each winning value is narrowed to
        /// float.
        /// </summary>
        private float GetMax(double[] input, int numberOfData)
        {
            float maxValue = Single.MinValue;
            for (int i = 0; i < numberOfData; i++)
            {
                if (input[i] > maxValue)
                {
                    maxValue = (float)input[i];
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Mirror of GetMax; with a count of zero it returns Single.MaxValue.
        /// </summary>
        private float GetMin(ArraySegmentEx<float> input, double dwellTime)
        {
            float maxValue = Single.MaxValue;
            for (int i = 0; i < (int)dwellTime; i++)
            {
                if (input[i] < maxValue)
                {
                    maxValue = input[i];
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Zeroes every buffer length first, then sizes each display trace to
        /// AcqPoints*(totalSegment+1) points of -1000 and publishes it. For example, AcqPoints 1
        /// and totalSegment 100 give a blank 101-point trace. It also resets the slot carry-over
        /// counts and the filled-point counters, so nothing from an earlier run is scrolled into
        /// the new one.
        /// </summary>
        public void PrepareResources()
        {
            for (int i = 0; i < m_traceNum; i++)
            {
                m_dataTrace_Copy[i].Resize(0);
                m_rawDataTrace[i].Resize(0);
                m_macDataTrace[i].Resize(0);
                m_partialTraceData[i].Resize(0);
            }
            m_zeroValue.Resize(0);
            for (int i = 0; i < m_traceNum; i++)
            {
                //Prepare  data trace for viewing results
                m_dataTrace_Copy[i].Resize(m_AcqPoints.Value * (m_totalSegment.Value + 1));
                m_dataTrace_Copy[i].Clear();
                m_dataTrace_Copy[i].Fill(-1000);
                m_dataTrace[i].Value = m_dataTrace_Copy[i].GetSAListValue();
                m_rawDataTrace[i].Resize(1001);
                m_rawDataTrace[i].Clear();
                m_macTraceCount[i] = 0;
                m_currentSegment[i].Value = 0;
            }
        }

        /// <summary>
        /// Shrinks the display and raw buffers and resets the filled-point counters; the carry-over
        /// counts are reset by PrepareResources or ClearTrace.
        /// </summary>
        public void ReleaseResources()
        {
            for (int i = 0; i < m_traceNum; i++)
            {
                m_dataTrace_Copy[i].Resize(0);
                m_rawDataTrace[i].Resize(0);
                m_currentSegment[i].Value = 0;
            }
        }

        /// <summary>
        /// Runs once per batch of MAC data. It appends the batch to each trace's carry-over buffer
        /// and converts the new samples to per-MHz if needed. It then reduces whole time slots and
        /// updates the bargraph and strip-chart values. maxObservedCurrPwr is only ever raised, to
        /// the highest current power written in this call, so the caller supplies the starting
        /// value.
        /// </summary>
        public void GetMacResults(ref double maxObservedCurrPwr)
        {
            float data = 0;
            // Each strip-chart point is one reduced slot value, so one acquisition point per
            // segment is assumed from here on.
            m_AcqPoints.Value = 1;

            IIntParameterArray detectorMapping = m_data.SafeGet<IIntParameterArray>(BriroDor.Names.BargraphDetectorMapping);
            IEnumParameterArray detector = m_data.SafeGet<IEnumParameterArray>(BriroDor.Names.BargraphDetector);
            var measTime = m_data.SafeGetValue<ITimeParameter>(BriroDor.Names.MeasTime).Value;
            // The newest DataLength buckets end at NumberOfValidBuckets, so reading starts that
            // far back.
            m_dataPosition = m_MacMeas.NumberOfValidBuckets - m_MacMeas.DataLength;
            ArraySegmentEx<float>[] macTraceResults = m_MacMeas.TraceResults;
            // Samples per time slot, taking 0.01 as the sample spacing in seconds. A measurement
            // time of 1 gives 100 samples per slot. A time below 0.01 gives one sample per slot.
            m_numberOfData = Math.Max(1, (int)(measTime / 0.01));           
            // Opens each working buffer to its full reserved length so the copies below can write
            // at any offset up to m_macTraceCount plus DataLength.
            for (int i = 0; i < m_traceNum; i++)
            {                
                m_rawDataTrace[i].Resize(10001);
                m_macDataTrace[i].Resize(10001);
                m_partialTraceData[i].Resize(10001);
            }
            m_zeroValue.Resize(1000);
            m_zeroValue.Fill(-1000);

            // For each trace, the new samples go after the leftover samples, starting at
            // m_macTraceCount[i], without overwriting them.
            for (int i = 0; i < m_traceNum; i++)
            {
                m_rawDataTrace[i].Clear();
                if (m_MacMeas.DataLength > 0)
                {
                    // Real data is copied only for a trace that is both enabled and updating and
                    // whose mapped detector has results. The three branches do the same copy for
                    // mapping values 0, 1 and 2, and any other mapping value copies nothing.
                    if (m_traceStateArray[i].Value && m_bargraphUpdateArray[i].Value && macTraceResults[detectorMapping[i].Value] != null)
                    {
                        if (detectorMapping[i].Value == 0)
                        {
                            macTraceResults[detectorMapping[i].Value].CopyTo(m_macDataTrace[i], m_dataPosition, m_macTraceCount[i], m_MacMeas.DataLength);
                        }
                        if (detectorMapping[i].Value == 1)
                        {
                            macTraceResults[detectorMapping[i].Value].CopyTo(m_macDataTrace[i], m_dataPosition, m_macTraceCount[i], m_MacMeas.DataLength);
                        }
                        if (detectorMapping[i].Value == 2)
                        {
                            macTraceResults[detectorMapping[i].Value].CopyTo(m_macDataTrace[i], m_dataPosition, m_macTraceCount[i], m_MacMeas.DataLength);
                        }
                    }
                    else
                    {
                        // Otherwise, DataLength filler values of -1000 are written at the start of
                        // the carry-over buffer.
                        m_zeroValue.CopyTo(m_macDataTrace[i], 0, 0, m_MacMeas.DataLength);
                    }
                    //Per MHz
                    if (_perMHzState.Value)
                    {
                        // Converts only the DataLength samples just appended, starting at
                        // m_macTraceCount[i], so carried-over samples are not converted twice.
                        PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, m_macDataTrace[i], m_MacMeas.DataLength, m_macTraceCount[i]);
                    }
                }
            }
            // The counts advance only for enabled traces. The display buffer of every trace is cut
            // to totalSegment+1 points, so from this call on there is one point per segment.
            for (int i = 0; i < m_traceNum; i++)
            {
                if (m_traceStateArray[i].Value)
                {
                    m_macTraceCount[i] += m_MacMeas.DataLength;
                    m_dataTraceLength[i].Value++;
                }
                m_dataTrace_Copy[i].Resize(m_totalSegment.Value + 1);
                m_dataTrace[i].Value = m_dataTrace_Copy[i].GetSAListValue();
            }

            for (int i = 0; i < m_traceNum; i++)
            {
                // Slots are reduced only for enabled traces whose mapped detector has produced
                // results.
                if (m_traceStateArray[i].Value && macTraceResults[detectorMapping[i].Value] != null)
                {
                    m_validDataCount = 0;
                    // Also needs a nonzero count; the slot size is at least one sample, so the
                    // while loop below ends.
                    if ((m_macTraceCount[i] >= m_numberOfData) && m_macTraceCount[i] != 0)
                    {            
                        // Cuts off as many whole slots as the buffer holds and shifts the
                        // remainder to the front. With m_numberOfData 5 and 12 samples, two slots
                        // are taken (12→7→2), the last 2 samples move to index 0, and
                        // m_validDataCount ends at 2.
                        while (m_macTraceCount[i] >= m_numberOfData)
                        {
                            m_macTraceCount[i] -= m_numberOfData;
                            m_partialTraceData[i].Resize(m_numberOfData);
                            m_macDataTrace[i].CopyTo(m_partialTraceData[i], 0, 0, m_numberOfData);
                            m_macDataTrace[i].CopyTo(m_macDataTrace[i], m_numberOfData, 0, m_macTraceCount[i]);
                            
                            // The Min and Max detectors take the extreme value of the slot.
                            // Average uses the impedance-based voltage average in GetAverage.
                            if ((Detector)detector[i].Value == Detector.Min)
                            {
                                m_processData = GetMin(m_partialTraceData[i], m_numberOfData);
                            }

                            else if ((Detector)detector[i].Value == Detector.Average)
                            {
                                m_processData = GetAverage(m_partialTraceData[i]);
                            }

                            else
                            {
                                m_processData = GetMax(m_partialTraceData[i], m_numberOfData);
                            }
                            
                            m_validData[m_validDataCount++] = m_processData;
                        }
                        // Combines the slot values of this call into one bargraph value: the
                        // Average detector takes their plain mean in dB, and all other detectors,
                        // Min included, take the largest slot value.
                        if ((Detector)detector[i].Value == Detector.Average)
                        {
                            data = GetAverage(m_validData, m_validDataCount);
                        }
                        else
                        {
                            data = GetMax(m_validData, m_validDataCount);
                        }

                        // For an updating trace, the maximum power is a held peak, and its
                        // frequency is the center frequency at the moment the peak was raised. A
                        // trace that is not updating has its readings reset to -1000 and NaN.
                        if (m_bargraphUpdateArray[i].Value)
                        {
                            if (macTraceResults[detectorMapping[i].Value] != null)
                            {
                                if (m_maxPower[i].Value < data)
                                {
                                    //Update the m_maxPower and m_maxPowerFreq
                                    m_maxPower[i].Value = data;
                                    m_maxPowerFreq[i].Value = m_centerFreq.Value;
                                }
                                //Update the m_currPower
                                m_currPower[i].Value = data;

                                if (m_currPower[i].Value > maxObservedCurrPwr)
                                {
                                    maxObservedCurrPwr = m_currPower[i].Value;
                                }
                            }
                        }
                        else
                        {
                            m_maxPower[i].Value = -1000;
                            m_maxPowerFreq[i].Value = Double.NaN;
                            m_currPower[i].Value = -1000;
                        }

                        // In settling mode the new slot values scroll into the strip chart.
                        // m_currentSegment[i] counts filled points and is capped at
                        // totalSegment+1.
                        if (m_meas.EMIDetInitialSettlingMode && m_traceStateArray[i].Value)
                        {
                            // Partly filled trace: the filled tail moves left by m_validDataCount,
                            // and the new values go into the last positions.
                            if (m_currentSegment[i].Value < (m_totalSegment.Value + 1))
                            {
                                if (m_currentSegment[i].Value != 0)
                                {
                                    int firstPointPos, secondPointPos, moveLength;
                                    // For example, with 101 points, 10 filled and 2 new values:
                                    // firstPointPos 91, secondPointPos 89 and moveLength 10, so
                                    // points 91..100 move to 89..98. The new values then land at
                                    // 99..100, giving 12 filled points. The clamps keep every
                                    // position inside the buffer.
                                    firstPointPos = m_dataTrace_Copy[i].Length - m_currentSegment[i].Value;
                                    secondPointPos = m_dataTrace_Copy[i].Length - (m_currentSegment[i].Value + m_validDataCount);
                                    moveLength = m_dataTrace_Copy[i].Length - firstPointPos;
                                    if (secondPointPos < 0)
                                    {
                                        secondPointPos = 0;
                                    }
                                    if (firstPointPos < 0)
                                    {
                                        firstPointPos = 0;
                                    }
                                    if (moveLength < 0)
                                    {
                                        moveLength = 0;
                                    }
                                    if (firstPointPos < m_dataTrace_Copy[i].Length)
                                    {
                                        m_dataTrace_Copy[i].CopyTo(m_dataTrace_Copy[i], firstPointPos, secondPointPos, moveLength);
                                    }
                                }

                                // When there are more new values than points, only the first
                                // Length of them are written, starting at index 0.
                                int index = m_dataTrace_Copy[i].Length - m_validDataCount;
                                if (index <= 0)
                                {
                                    index = 0;
                                    m_dataTrace_Copy[i].CopyFrom(m_validData, 0, index, m_dataTrace_Copy[i].Length);
                                }
                                else
                                {
                                    if (m_MacMeas.DataLength > 0)
                                    {
                                        m_dataTrace_Copy[i].CopyFrom(m_validData, 0, index, m_validDataCount);
                                    }
                                }
                                if ((m_currentSegment[i].Value + m_validDataCount) > m_totalSegment.Value + 1)
                                {
                                    m_currentSegment[i].Value = m_totalSegment.Value + 1;;
                                }
                                else
                                {
                                    m_currentSegment[i].Value += m_validDataCount;
                                }
                                // Reaching the full point count sets IsStop only in single
                                // (non-continuous) mode; in continuous mode the chart keeps
                                // scrolling through the branch below.
                                if (m_currentSegment[i].Value == m_totalSegment.Value + 1 && !m_stripChartCont.Value)
                                {
                                    m_isStop.Value = true;
                                }
                            }
                            else
                            {
                                // Full trace: it scrolls left by m_validDataCount. Since the
                                // length is totalSegment+1 after the resize above, firstPointPos
                                // reduces to m_validDataCount and secondPointPos to 0. With 101
                                // points and 2 new values, points 2..100 move to 0..98 and the new
                                // values are written at 99..100.
                                if (m_currentSegment[i].Value > (m_totalSegment.Value + 1))
                                {
                                    m_currentSegment[i].Value = m_totalSegment.Value + 1;
                                }
                                int firstPointPos = m_dataTrace_Copy[i].Length - (m_totalSegment.Value - m_validDataCount) - 1;
                                int secondPointPos = m_dataTrace_Copy[i].Length - m_totalSegment.Value - 1;
                                int cpLength = m_dataTrace_Copy[i].Length - firstPointPos;
                                if (cpLength > 0)
                                {
                                    m_dataTrace_Copy[i].CopyTo(m_dataTrace_Copy[i], firstPointPos, secondPointPos, cpLength);
                                }

                                int index = m_dataTrace_Copy[i].Length - m_validDataCount;
                                if (index <= 0)
                                {
                                    index = 0;
                                    // if m_dataTrace_Copy is shorter than m_validData we need to avoid m_dataTrace_Copy overflow 
                                    if (m_dataTrace_Copy[i].Length <= m_validDataCount)
                                    {
                                        m_dataTrace_Copy[i].CopyFrom(m_validData, 0, index, m_dataTrace_Copy[i].Length);
                                    }
                                    else
                                    {
                                        m_dataTrace_Copy[i].CopyFrom(m_validData, 0, index, m_validDataCount);
                                    }
                                }
                                else
                                {
                                    m_dataTrace_Copy[i].CopyFrom(m_validData, 0, index, m_validDataCount);
                                }
                            }
                            // Publishes the updated buffer so the display parameter shows the new
                            // points.
                            m_dataTrace[i].Value = m_dataTrace_Copy[i].GetSAListValue();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Averages in the voltage domain. Each dBm sample is converted to Vrms at the current
        /// impedance, the voltages are averaged, and the mean is converted back to dBm. The slot
        /// buffer is resized to m_numberOfData before the call, so Length is the slot size.
        /// </summary>
        private float GetAverage(ArraySegmentEx<float> input)
        {
            IImpedanceParameter imp = m_data.SafeGetValue<IImpedanceParameter>("Impedance");
            double sum = input.Sum(f => ConvertAmplitudeAndPower.DbmToVrms(f, imp.Value));
            sum = sum / input.Length;
            return (float)ConvertAmplitudeAndPower.VrmsToDbm(sum, imp.Value);
        }

        /// <summary>
        /// Plain arithmetic mean of the first dataSize values. LINQ's Average throws on an empty
        /// sequence, but GetMacResults calls this only after at least one slot has been reduced.
        /// </summary>
        private float GetAverage(IEnumerable<double> input, int dataSize)
        {
            return (float)(input.Take(dataSize).Average());
        }

        /// <summary>
        /// Acts only while the ClearTraces setting is on. The displayed points are blanked only
        /// once the measurement is prepared and the buffers are sized, but the counters are reset
        /// in either case, so the next data starts a fresh chart and a fresh slot.
        /// </summary>
        public void ClearTrace(int i)
        {
            if (m_clearTraces.Value)
            {
                if (m_meas.IsPrepared)
                {
                    m_dataTrace_Copy[i].Fill(-1000);
                    m_dataTrace[i].Value = m_dataTrace_Copy[i].GetSAListValue();
                }
                m_dataTraceLength[i].Value = 0;
                m_macTraceCount[i] = 0;
                m_currentSegment[i].Value = 0;
            }
        }

        /// <summary>
        /// Clears traces 0 to 2, skipping any that are disabled.
        /// </summary>
        public void ClearTraces()
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_traceStateArray[i].Value)
                {
                    ClearTrace(i);
                }
            }
        }
        
        /// <summary>
        /// Handler for a change of the per-MHz setting. It converts every point of each enabled
        /// displayed trace to or from per-MHz at the current RBW, following the new state, and
        /// republishes the trace so the chart's existing history matches the new units.
        /// </summary>
        public void PerMHzStateChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_traceStateArray[i].Value)
                {
                    PerMHzUtilities.ConvertToOrFromPerMHzValue(_rbw.Value, m_dataTrace_Copy[i], m_dataTrace_Copy[i].Length,0, _perMHzState.Value);
                    m_dataTrace[i].Value = m_dataTrace_Copy[i].GetSAListValue();
                }
            }
        }

    }
}
