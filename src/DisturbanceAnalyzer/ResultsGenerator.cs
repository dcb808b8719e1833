/*
 * Turns each batch of detector results from the MAC disturbance analyzer into scrolling display
 * traces, a block-smoothed trace, and click and continuous-disturbance statistics kept in the
 * measurement's DanClickAnalysis object. The constructor reads its parameters from the data
 * dictionary and subscribes to parameter changes that clear traces. Buffers get their capacity
 * only when the array manager observer raises AllocateArraySegments. PrepareResources empties the
 * buffers and resets the segment counters, and GetMacResults is then called once per acquisition.
 * ClearTrace resets one trace's buffers together with the smoothing and MAC accumulation state
 * that all traces share. Display buffers fill from the right end, and -1000 marks points that hold
 * no data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.BackusDsp;
using Agilent.Common.MemoryManager;



using BriroDor.MAC;
using BriroDor.Dsp;
using BriroDor.MacUtilities;
using BriroDor.Instrument.Interfaces;


namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class ResultsGenerator
    {
        #region Members
        /// <summary>
        /// Count of per-trace buffers; loops over m_dataTrace_Copy run to m_traceNum + 1 so they
        /// also reach the smoothed buffer kept after the per-trace ones.
        /// </summary>
        private int m_traceNum = DanMeasurement.TRACE_NUM;
        /// <summary>
        /// Start index of the newest batch inside the MAC result arrays, NumberOfValidBuckets minus
        /// DataLength; e.g. 5000 valid buckets and 200 new points give 4800.
        /// </summary>
        private int m_dataPosition;
        private DanMeasurement m_meas;
        private BriroDor.MAC.DisturbanceAnalyzer m_MacMeas;
        private IDataDictionary m_data;
        private SAListParameterArray<float> m_dataTrace;
        private SAListParameter<float> m_smoothTrace;
        protected IDoubleParameter m_xRefLevel;
        protected ITimeParameter m_xScalePerDiv;
        /// <summary>
        /// Incremented once per GetMacResults call for each enabled trace and set back to 0 by
        /// ClearTrace.
        /// </summary>
        private IIntParameterArray m_dataTraceLength;

        private IIntParameter m_AcqPoints;
        
        private ITimeParameter m_sweepTime;
        /// <summary>
        /// Display buffers are sized to m_totalSegment + 1 points, and a segment counter reaching
        /// that value marks a trace as full.
        /// </summary>
        private IIntParameter m_totalSegment;
        /// <summary>
        /// Per-trace fill counter, one more than the number of points already placed, so 1 means
        /// empty; ResetRawDataTrace, ReleaseResources and ClearTrace set it back to 1.
        /// </summary>
        private IIntParameterArray m_currentSegment;
        /// <summary>
        /// Enabled flag per trace; it decides which traces are cleared on parameter changes and
        /// which ones GetMacResults processes.
        /// </summary>
        private IBooleanParameterArray m_traceStateArray;
        private IBooleanParameterArray m_bargraphUpdateArray;
        private IBooleanParameter m_isPausing;        
        private IFrequencyParameter m_frequency;
        /// <summary>
        /// Truncated to 0 it makes GetMacResults end the run at once; above 2 it selects 4000-point
        /// smoothing blocks instead of 1000.
        /// </summary>
        private IDoubleParameter m_danMaxDuration;
        private IBooleanParameter m_DisturbanceAnalyzerCont;
        private IAmplitudeParameter m_limit;
        private IBooleanParameter m_isStart;
        private IBooleanParameter m_showAnalysisGraph;

        /// <summary>
        /// Display buffers: indices 0 and 1 are the per-trace traces published to m_dataTrace, and
        /// index 2 holds the smoothed trace published to m_smoothTrace.
        /// </summary>
        private ArraySegmentEx<float>[] m_dataTrace_Copy = new ArraySegmentEx<float>[3].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Filler that the constructor fills with -1000 and that GetMacResults copies into a
        /// trace's accumulation buffer when that trace gets no detector data.
        /// </summary>
        private ArraySegmentEx<double> m_zeroValue = new ArraySegmentEx<double>();
        /// <summary>
        /// Local copies of the MAC detector result arrays, indexed by the detector number from the
        /// bargraph detector mapping.
        /// </summary>
        private ArraySegmentEx<float>[] traceResults = new ArraySegmentEx<float>[DanMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Newest batch of each trace, copied to index 0 and rebuilt on every GetMacResults call.
        /// </summary>
        private ArraySegmentEx<double>[] m_rawDataTrace = new ArraySegmentEx<double>[DanMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        /// <summary>
        /// Collects detector 1 samples across calls at offset MacTraceCount until at least one
        /// whole smoothing block of m_numberOfData samples is available.
        /// </summary>
        private ArraySegmentEx<double>[] m_macDataTrace = new ArraySegmentEx<double>[DanMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        /// <summary>
        /// One block taken out of m_macDataTrace, step-quantized and then appended to the smoothed
        /// buffer.
        /// </summary>
        private ArraySegmentEx<double>[] m_partialTraceData = new ArraySegmentEx<double>[DanMeasurement.TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        /// <summary>
        /// Smoothing block size, 4000 or 1000 points depending on m_danMaxDuration.
        /// </summary>
        private int m_numberOfData;
        /// <summary>
        /// Number of valid smoothed points at the right end of buffer 2; it grows one block at a
        /// time and ClearTrace sets it back to 0.
        /// </summary>
        private int m_traceDataNum;        
        /// <summary>
        /// Smoothed points added during the current call; the second disturbance scan covers
        /// exactly these positions.
        /// </summary>
        private int m_numberOfProcessData = 0;
        /// <summary>
        /// Details of the first part of two merged disturbances, saved when the second rise begins
        /// and later passed to RecordFreezerExceptionDist.
        /// </summary>
        private int m_firstDistLocation = 0;
        private int m_firstTraceLength = 0;
        private double m_firstDistPeak = 0;
        private double m_firstDistQpd = 0;
        private int m_firstDistMilisecond = 0;
        /// <summary>
        /// Timestamps of the second rise of a merged disturbance, taken when that rise starts.
        /// </summary>
        private int m_secondDistMilisecond = 0;
        private double m_firstDistTime = 0;
        private double m_secondDistTime = 0;
        private int m_firstDistDate = 0;
        private int m_secondDistDate = 0;
        /// <summary>
        /// Maximum of the latest smoothing block, and in m_firstData the level of the last flat
        /// step; -1000 means no level has been set yet.
        /// </summary>
        private double m_maxData = -1000;
        private double m_firstData = -1000;

        /// <summary>
        /// Raises AllocateArraySegments, the only point where the buffers get their capacity.
        /// </summary>
        private ArrayManagerObserver m_arrManObserver = null;
        /// <summary>
        /// Returns the buffer array itself, not a copy, so callers see later updates and their
        /// writes affect this generator.
        /// </summary>
        public ArraySegmentEx<float>[] RawIQDataTrace_Copy
        {
            get { return m_dataTrace_Copy; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The -1000 fill and the dictionary lookups in Initialize come first; the observer is
        /// created and hooked afterwards, so no buffer has capacity until its allocation event
        /// fires.
        /// </summary>
        public ResultsGenerator(DanMeasurement meas,BriroDor.MAC.DisturbanceAnalyzer macMeas, IDataDictionary data,EventConnectionManager eventsManager)
        {
            m_meas = meas;
            m_MacMeas = macMeas;
            m_data = data;
            m_zeroValue.Fill(-1000);
            Initialize(eventsManager);            
            
            m_arrManObserver = new ArrayManagerObserver();
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
        }
        #endregion

        #region Functions

        /// <summary>
        /// The direct casts throw InvalidCastException when an entry has another type, while the as
        /// casts yield null instead; the handlers registered at the end clear traces when
        /// acquisition points, frequency, maximum duration, sweep time or any trace state change.
        /// </summary>
        private void Initialize(EventConnectionManager eventsManager)
        {
            m_dataTrace = (SAListParameterArray<float>)m_data[NameStrings.DataTrace];
            m_smoothTrace = (SAListParameter<float>)m_data[NameStrings.SmoothTrace];
            m_dataTraceLength =(IIntParameterArray) m_data[NameStrings.DataTraceLength];
            m_AcqPoints =    (IIntParameter)m_data[NameStrings.AcqPoints];
            m_sweepTime =   (ITimeParameter)m_data[NameStrings.MeasTime];
            m_totalSegment = (IIntParameter)m_data[NameStrings.TotalSegment];
            m_currentSegment = (IIntParameterArray)m_data[NameStrings.CurrentSegment];
            m_traceStateArray = m_data.SafeGet<IBooleanParameterArray>(NameStrings.TraceState);
            m_bargraphUpdateArray = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphUpdate);
            m_xRefLevel = m_data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_isPausing = m_data["m_isPausing"] as IBooleanParameter;
            m_frequency = m_data[NameStrings.Frequency] as IFrequencyParameter;
            m_danMaxDuration = m_data[NameStrings.DanMaxDuration] as IDoubleParameter;
            m_DisturbanceAnalyzerCont = m_data[NameStrings.DisturbanceAnalyzerCont] as IBooleanParameter;
            m_limit = m_data.SafeGet<IAmplitudeParameter>(NameStrings.Limit);
            m_isStart = m_data.SafeGet<IBooleanParameter>(NameStrings.m_isStart);
            m_showAnalysisGraph = m_data.SafeGet<IBooleanParameter>(NameStrings.ShowAnalysisGraph);

            // OnTraceRestarted does nothing while RecallFromState is true, so parameter changes
            // made during a recall leave the traces intact; the sweep-time handler clears the
            // enabled traces regardless.
            eventsManager.Add(m_AcqPoints, OnTraceRestarted);
            eventsManager.Add(m_frequency, OnTraceRestarted);
            eventsManager.Add(m_sweepTime, OnSweepTimeValueChanged);
            eventsManager.Add(m_danMaxDuration, OnTraceRestarted);
            // One subscription per trace state element; each fires OnTraceStateChanged, which then
            // scans all traces.
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                eventsManager.Add(m_traceStateArray[i], OnTraceStateChanged);
            }
        }

        /// <summary>
        /// Reserves capacity for every buffer and resizes each to length zero, so no data is
        /// visible until GetMacResults or ResetRawDataTrace resize them; the accumulation buffers
        /// and the filler get 200001 points, the others 10001.
        /// </summary>
        protected void OnAllocateArraySegments(object sender, EventArgs args)
        {

            for (int i = 0; i < m_traceNum; i++)
            {
                AllocSegment(m_rawDataTrace[i], 10001).Resize(0);
                AllocSegment(m_macDataTrace[i], 200001).Resize(0);
                AllocSegment(m_partialTraceData[i], 10001).Resize(0);
                AllocSegment(traceResults[i], 10001).Resize(0);
            }
            for (int i = 0; i < m_traceNum + 1; i++)
            {
                // Includes the smoothed buffer; GetMacResults later resizes each of these to
                // m_totalSegment + 1 points.
                AllocSegment(m_dataTrace_Copy[i], DanMeasurement.MAX_TRACE_POINT).Resize(0);
            }

            AllocSegment(m_zeroValue, 200001).Resize(0);
        }

        /// <summary>
        /// Passes the request to the observer and returns its result so that callers can chain
        /// Resize onto it.
        /// </summary>
        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
        }

        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        /// <summary>
        /// Scans only the first (int)dwellTime elements, so a fractional count is truncated (999.7
        /// scans 999); with a count below 1 the loop never runs and Double.MinValue is returned.
        /// GetMacResults passes the block size.
        /// </summary>
        private double GetMax(ArraySegmentEx<double> input, double dwellTime)
        {
            double temp = Double.MinValue;

            for (int i = 0; i < (int)dwellTime; i++)
            {
                if (input[i] > temp)
                {
                    temp = input[i];
                }
            }
            return temp;
        }

        /// <summary>
        /// Mirror of GetMax over the first (int)dwellTime elements; with a count below 1 it returns
        /// Double.MaxValue.
        /// </summary>
        private double GetMin(ArraySegmentEx<double> input, double dwellTime)
        {
            double temp = Double.MaxValue;

            for (int i = 0; i < (int)dwellTime; i++)
            {
                if (input[i] < temp)
                {
                    temp = input[i];
                }
            }
            return temp;
        }

        /// <summary>
        /// Packs the time of day into one number as HHMMSS with the milliseconds as the fraction:
        /// 14:05:09.250 gives 14*10000 + 5*100 + 9 + 0.25 = 140509.25. Each part reads DateTime.Now
        /// separately.
        /// </summary>
        private double GetTimeNow()
        {
            return ((DateTime.Now.TimeOfDay.Hours) * 10000 + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds + (double)DateTime.Now.TimeOfDay.Milliseconds / 1000.0);
        }

        /// <summary>
        /// Packs the local date into one integer as Year*10000 + Month*100 + Day, an eight-digit
        /// number for a four-digit year.
        /// </summary>
        private int GetDateNow()
        {
            return DateTime.Now.Date.Year * 10000 + DateTime.Now.Date.Month * 100 + DateTime.Now.Date.Day;
        }

        /// <summary>
        /// Millisecond part of the current time, 0 to 999, stored beside the GetTimeNow value.
        /// </summary>
        private int GetMilisecond()
        {
            return DateTime.Now.TimeOfDay.Milliseconds;
        }

        /// <summary>
        /// Clears every enabled trace, even while state is being recalled.
        /// </summary>
        private void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                if (m_traceStateArray[i].Value)
                {
                    ClearTrace(i);
                }
            }
        }

        /// <summary>
        /// Clears every enabled trace unless the measurement is recalling state.
        /// </summary>
        private void OnTraceRestarted(object sender, EventArgs e)
        {
            if (!m_meas.RecallFromState)
            {
                for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
                {
                    if (m_traceStateArray[i].Value)
                    {
                        ClearTrace(i);
                    }
                }
            }
        }

        /// <summary>
        /// Any trace state change clears every trace that is now off; since ClearTrace also resets
        /// the shared smoothing and MAC count, turning one trace off restarts smoothing as well.
        /// </summary>
        private void OnTraceStateChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                if (!m_traceStateArray[i].Value)
                {
                    ClearTrace(i);
                }
            }
        }

        /// <summary>
        /// Empties all buffers and publishes the empty smoothed trace, then ResetRawDataTrace sets
        /// every segment counter back to 1 and the MAC sample count restarts at 0, so the next
        /// GetMacResults starts from empty traces.
        /// </summary>
        public void PrepareResources()
        {
            for (int i = 0; i < m_traceNum; ++i)
            {
                m_rawDataTrace[i].Resize(0);
                m_macDataTrace[i].Resize(0);
                m_partialTraceData[i].Resize(0);
                traceResults[i].Resize(0);
            }
            m_zeroValue.Resize(0);
            for (int i = 0; i < m_traceNum + 1; i++)
            {
                m_dataTrace_Copy[i].Resize(0);
            }
            // Buffer 0 was just resized to zero, so this publishes an empty smoothed trace.
            m_smoothTrace.Value = ListValueUtil.GetSAListValue(m_dataTrace_Copy[0]);
            ResetRawDataTrace();
            m_meas.DanClickAnalysis.MacTraceCount = 0;
            
        }
        /// <summary>
        /// Raw buffers are resized and cleared only when the measurement reports IsPrepared; the
        /// segment counters are set back to 1 in every case.
        /// </summary>
        public void ResetRawDataTrace()
        {
            for (int i = 0; i < m_traceNum; ++i)
            {
                if (m_meas.IsPrepared)
                {
                    m_rawDataTrace[i].Resize(10001);
                    m_rawDataTrace[i].Clear();
                }
                m_currentSegment[i].Value = 1;
                
                
            }
        }
        /// <summary>
        /// Only resets the segment counters; the buffers keep their contents and capacity.
        /// </summary>
        public void ReleaseResources()
        {
            for (int i = 0; i < m_traceNum; ++i)
            {
                m_currentSegment[i].Value = 1;
            }
        }

        /// <summary>
        /// Processes one batch from the MAC measurement: copies the newest points of each mapped
        /// detector into the raw buffers, accumulates detector 1 data for block smoothing, scrolls
        /// the display traces, runs the click and disturbance state machines and publishes the
        /// traces.
        /// </summary>
        public void GetMacResults(ref double maxObservedCurrPwr)
        {
            // A maximum duration below 1 after truncation, e.g. 0.5, ends the run: the analysis
            // graph is shown, the run is marked paused and not started, and no data is processed.
            if ((int)m_danMaxDuration.Value == 0)
            {
                m_showAnalysisGraph.Value = true;
                m_isPausing.Value = true;
                m_isStart.Value = false;
                return;
            }

            int dataLengthRead = 0;
            int dwtRead = 0;
            // AcqPoints is forced to 1 on each call; Initialize subscribes OnTraceRestarted to
            // this parameter, so any change event it raises clears the enabled traces unless state
            // is being recalled.
            m_AcqPoints.Value = 1;
            IIntParameterArray bargraphDetectorMappings = (IIntParameterArray)m_data[Names.BargraphDetectorMapping];
            m_dataPosition = (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).NumberOfValidBuckets - (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength;
            // Running total of points received from the MAC measurement across calls.
            m_meas.DanClickAnalysis.TotalDataLength += (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength;
            // Only the first two detector result arrays are taken from the MAC object.
            traceResults[0].CopyFrom((m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).TraceResults[0]);
            traceResults[1].CopyFrom((m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).TraceResults[1]);
            

            // Durations above 2 use 4000-point smoothing blocks and all others 1000, so a duration
            // of exactly 2 gives 1000.
            if (m_danMaxDuration.Value > 2)
            {
                m_numberOfData = 4000;
            }
            else
            {
                m_numberOfData = 1000;
            }
            // Working lengths are restored on each call, since PrepareResources and allocation
            // leave the buffers at length zero.
            for (int i = 0; i < m_traceNum; ++i)
            {
                m_rawDataTrace[i].Resize(10001);
                m_macDataTrace[i].Resize(200001);
                m_partialTraceData[i].Resize(10001);
                traceResults[i].Resize(10001);
            }
            // For each trace the raw buffer is cleared; when the trace is enabled, its bargraph
            // update flag is set and a detector is mapped, the newest DataLength points starting
            // at m_dataPosition go to index 0. With DataLength 0 nothing is copied.
            for (int i = 0; i < m_traceNum; i++)
            {
                m_rawDataTrace[i].Clear();
                if ((m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength > 0)
                {
                    if (m_traceStateArray[i].Value && m_bargraphUpdateArray[i].Value && traceResults[bargraphDetectorMappings[i].Value] != null)
                    {
                        if (bargraphDetectorMappings[i].Value == 0)
                        {
                            traceResults[bargraphDetectorMappings[i].Value].CopyTo(m_rawDataTrace[i], m_dataPosition, 0, (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                        }
                        if (bargraphDetectorMappings[i].Value == 1)
                        {
                            traceResults[bargraphDetectorMappings[i].Value].CopyTo(m_rawDataTrace[i], m_dataPosition, 0, (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                            // Detector 1 data is also appended to the accumulation buffer at
                            // MacTraceCount so that the smoothing step can take whole blocks from
                            // it.
                            traceResults[bargraphDetectorMappings[i].Value].CopyTo(m_macDataTrace[i], m_dataPosition, m_meas.DanClickAnalysis.MacTraceCount, (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                        }
                        if (bargraphDetectorMappings[i].Value == 2)
                        {
                            traceResults[bargraphDetectorMappings[i].Value].CopyTo(m_rawDataTrace[i], m_dataPosition, 0, (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                        }
                    }
                    else
                    {
                        // Writes DataLength points of -1000 filler at the start of this trace's
                        // accumulation buffer.
                        m_zeroValue.CopyTo(m_macDataTrace[i], 0, 0, (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                    }
                }
            }
            // The count grows by DataLength on every call, whether or not detector 1 data was
            // appended, and the smoothing loop below consumes it in whole blocks.
            m_meas.DanClickAnalysis.MacTraceCount += (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength;

            for (int i = 0; i < m_traceNum; i++)
            {
                if (m_traceStateArray[i].Value)
                {
                    m_dataTraceLength[i].Value++;
                }
            }
            // Display buffers are kept at m_totalSegment + 1 points, e.g. 10001 points for a total
            // of 10000 segments.
            for (int i = 0; i < m_traceNum + 1; i++)
            {
                m_dataTrace_Copy[i].Resize(m_totalSegment.Value + 1);
            }

            for (int i = 0; i < m_traceNum; i++)
            {
                if (m_traceStateArray[i].Value && traceResults[bargraphDetectorMappings[i].Value] != null)
                {
                    // Smoothing runs only in the trace 0 pass, on that trace's accumulation
                    // buffer, and regardless of EMIDetInitialSettlingMode; it leaves
                    // m_numberOfProcessData for the trace 1 pass.
                    if (i == 0)
                    {
                        m_numberOfProcessData = 0;
                        if (m_meas.DanClickAnalysis.MacTraceCount >= m_numberOfData && m_meas.DanClickAnalysis.MacTraceCount != 0)
                        {
                            // Each pass consumes one whole block: the first m_numberOfData samples
                            // move into m_partialTraceData and the leftover samples slide down to
                            // index 0. With 1000-point blocks and 2300 accumulated samples, two
                            // blocks are taken and 300 samples stay at the front.
                            while (m_meas.DanClickAnalysis.MacTraceCount >= m_numberOfData)
                            {
                                m_meas.DanClickAnalysis.MacTraceCount -= m_numberOfData;
                                m_partialTraceData[i].Clear();
                                m_macDataTrace[i].CopyTo(m_partialTraceData[i], 0, 0, m_numberOfData);
                                m_macDataTrace[i].CopyTo(m_macDataTrace[i], m_numberOfData, 0, m_meas.DanClickAnalysis.MacTraceCount);
                                m_maxData = GetMax(m_partialTraceData[i], m_numberOfData);

                                // Shifts the m_traceDataNum smoothed points at the right end of
                                // buffer 2 one block to the left. E.g. length 10001, 1000 points
                                // held, block 1000: points 9001..10000 move to 8001..9000. No
                                // shift happens when toIndex is negative.
                                int fromIndex = m_dataTrace_Copy[2].Length - m_traceDataNum;
                                int toIndex = m_dataTrace_Copy[2].Length - m_traceDataNum - m_numberOfData;
                                if (toIndex >= 0)
                                {
                                    m_dataTrace_Copy[2].CopyTo(m_dataTrace_Copy[2], fromIndex, toIndex, m_traceDataNum);
                                }

                                // Step quantization against the last level m_firstData: within 1.5
                                // the whole block becomes flat at its maximum, which becomes the
                                // new level; level 40 and maximum 40.8 give a block of 40.8
                                // values.
                                if (Math.Abs(m_maxData - m_firstData) < 1.5)
                                {
                                    m_partialTraceData[i].Fill(m_maxData);
                                    m_firstData = m_maxData;
                                }
                                else if ((m_maxData - m_firstData) >= 1.5 && m_firstData != -1000)
                                {
                                    // A rise of 1.5 or more above a set level splits the block in
                                    // two values: with level 40 and maximum 45, a sample of 42
                                    // becomes 45 and one of 40.3 becomes 40. The level itself is
                                    // kept.
                                    for (int j = 0; j < m_numberOfData; j++)
                                    {
                                        if ((m_partialTraceData[i][j] - m_firstData) > 0.5)
                                        {
                                            m_partialTraceData[i][j] = m_maxData;
                                        }
                                        else
                                        {
                                            m_partialTraceData[i][j] = m_firstData;
                                        }
                                    }
                                }
                                else
                                {
                                    // A fall of 1.5 or more, or any maximum while the level is
                                    // still -1000, leaves the block unchanged and only takes its
                                    // maximum as the new level.
                                    m_firstData = m_maxData;
                                }
                                // The block is written at the right end of buffer 2, so the newest
                                // smoothed data is always the last m_numberOfData points.
                                m_partialTraceData[i].CopyTo(m_dataTrace_Copy[2], 0, m_dataTrace_Copy[2].Length - m_numberOfData, m_numberOfData);
                                // The counters grow only while one more block fits beside those
                                // held: with 10001 points and 1000-point blocks m_traceDataNum
                                // stops at 10000, after which the shift above is skipped, each
                                // block only overwrites the last 1000 points and
                                // m_numberOfProcessData stays 0.
                                if (m_dataTrace_Copy[2].Length > (m_traceDataNum + m_numberOfData))
                                {
                                    m_traceDataNum += m_numberOfData;
                                    m_numberOfProcessData += m_numberOfData;
                                }
                            }
                        }
                    }

                    // Scrolling and disturbance analysis run only in EMIDetInitialSettlingMode;
                    // otherwise this trace is neither updated nor republished in this call.
                    if (m_meas.EMIDetInitialSettlingMode && m_traceStateArray[i].Value)
                    {
                        // Once the counter reaches m_totalSegment + 1 the trace is full and later
                        // batches are ignored for it.
                        if (m_currentSegment[i].Value < m_totalSegment.Value + 1)
                        {
                            // Moves the filled tail left by DataLength: with length 10001, segment
                            // 101 and DataLength 50, fromIndex is 9900, toIndex 9850 and length
                            // 101, so positions 9900..10000 move to 9850..9950. Negative values
                            // are clamped to 0.
                            if (m_currentSegment[i].Value != 1)
                            {
                                int fromIndex = (m_dataTrace_Copy[i].Length) - m_currentSegment[i].Value;
                                int toIndex = (m_dataTrace_Copy[i].Length) - (m_currentSegment[i].Value + (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                                int length = (m_dataTrace_Copy[i].Length) - fromIndex;
                                if (toIndex < 0)
                                {
                                    toIndex = 0;
                                }
                                if (fromIndex < 0)
                                {
                                    fromIndex = 0;
                                }
                                if (length < 0)
                                {
                                    length = 0;
                                }

                                if (fromIndex < m_dataTrace_Copy[i].Length)
                                    m_dataTrace_Copy[i].CopyTo(m_dataTrace_Copy[i], fromIndex, toIndex, length);
                            }
                            // New points go at the right end: dwtRead is length minus DataLength,
                            // 9951 in the example above, so the batch fills 9951..10000. A batch
                            // at least as long as the buffer overwrites it from index 0.
                            dwtRead = m_dataTrace_Copy[i].Length - (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength;
                            if (dwtRead <= 0)
                            {
                                dwtRead = 0;
                                m_rawDataTrace[i].CopyTo(m_dataTrace_Copy[i], 0, dwtRead, m_dataTrace_Copy[i].Length);
                            }
                            else
                            {
                                if ((m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength > 0)
                                {
                                    // When the batch would pass the end of the trace, Length minus
                                    // m_currentSegment points are copied starting at index
                                    // m_currentSegment.
                                    if (m_currentSegment[i].Value + ((m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength) > (m_totalSegment.Value + 1))
                                    {
                                        m_rawDataTrace[i].CopyTo(m_dataTrace_Copy[i], 0, m_currentSegment[i].Value, ((m_dataTrace_Copy[i].Length) - m_currentSegment[i].Value));
                                    }
                                    else
                                    {

                                        m_rawDataTrace[i].CopyTo(m_dataTrace_Copy[i], 0, dwtRead, (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength);
                                    }
                                }
                            }
                            // The counter advances by DataLength, capped at m_totalSegment + 1,
                            // and dataLengthRead keeps the number counted: total 10000, segment
                            // 9990 and DataLength 50 give dataLengthRead 11 and segment 10001.
                            if (m_currentSegment[i].Value + ((m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength) > (m_totalSegment.Value + 1))
                            {
                                dataLengthRead = (m_totalSegment.Value + 1) - m_currentSegment[i].Value;
                                m_currentSegment[i].Value = (m_totalSegment.Value + 1);
                            }
                            else
                            {
                                m_currentSegment[i].Value += (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength;
                                dataLengthRead = (m_MacMeas as BriroDor.MAC.DisturbanceAnalyzer).DataLength;

                            }

                            // A full trace without continuous mode ends the run: paused, not
                            // started, analysis graph shown and the disturbance list selection
                            // reset to its first item.
                            if ((m_currentSegment[i].Value == m_totalSegment.Value + 1) && !m_DisturbanceAnalyzerCont.Value)
                            {
                                m_isPausing.Value = true;
                                m_isStart.Value = false;
                                m_showAnalysisGraph.Value = true;
                                m_meas.DistListDataHandler.ResetSelectedDistListToFirstItem();
                            }
                        }
                        // Runs in the trace 1 pass once more than 500 points are held. j visits
                        // the 1-based positions of the newest dataLengthRead points; trace 0 is
                        // read 500 points behind at j - 500, trace 1 at the current point j - 1. A
                        // full trace leaves dataLengthRead at 0, so nothing is scanned.
                        if ((m_currentSegment[1].Value > 500) && i == 1)
                        {
                            for (int j = m_dataTrace_Copy[1].Length - dataLengthRead + 1; j <= m_dataTrace_Copy[1].Length; j++)
                            {
                                // A pending disturbance is closed when it has above-limit points,
                                // has stayed below the limit for at least 400 points, and
                                // DetectQpkDisturbance was set as its peak ended. Durations are
                                // counted in points.
                                if (m_meas.DanClickAnalysis.OffPeakDuration > 1 && m_meas.DanClickAnalysis.PeakDuration != 0 && m_meas.DanClickAnalysis.OffPeakDuration >= 400 && m_meas.DanClickAnalysis.DetectQpkDisturbance)
                                {
                                    // Merged disturbances over 400 points: the first one under
                                    // 1200 points while IsSixHundredMiliSecondRuleUsed is false
                                    // uses that rule; otherwise, when both parts last 400 points
                                    // or less, the freezer rule applies and each part is also
                                    // recorded alone; anything else counts as one continuous
                                    // disturbance.
                                    if (m_meas.DanClickAnalysis.IsTwoDisturbances && m_meas.DanClickAnalysis.PeakDuration > 400)
                                    {
                                        if (!m_meas.DanClickAnalysis.IsSixHundredMiliSecondRuleUsed && m_meas.DanClickAnalysis.PeakDuration < 1200)
                                        {
                                            m_meas.DanClickAnalysis.IsSixHundredMiliSecondRuleUsed = true;
                                            m_meas.DanClickAnalysis.SixHundredMiliSecondRuleTotalTime += m_meas.DanClickAnalysis.PeakDuration / 2000;
                                            m_meas.DanClickAnalysis.IsClick = false;

                                            // Post-increment: the disturbance takes the current
                                            // Key600msRule value and the counter moves on for the
                                            // next one.
                                            m_meas.DanClickAnalysis.ExceptionKey = m_meas.DanClickAnalysis.Key600msRule++;
                                            
                                            m_meas.DistListDataHandler.AddDistToList();

                                            m_meas.DanClickAnalysis.ContDistTotalTime += (m_meas.DanClickAnalysis.PeakDuration / 2000);
                                            m_meas.DanClickAnalysis.ContDistCounted++;
                                        }
                                        else if (m_meas.DanClickAnalysis.FirstDisturbancePeakDuration <= 400 && m_meas.DanClickAnalysis.SecondDisturbancePeakDuration <= 400)
                                        {
                                            // Freezer rule: the whole merged duration divided by
                                            // 2000 is added both to the continuous total and to
                                            // the freezer total.
                                            m_meas.DanClickAnalysis.NumOfFreezerRuleUsedCases++;
                                            m_meas.DanClickAnalysis.ContDistTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration / 2000;
                                            m_meas.DanClickAnalysis.ContDistCounted++;
                                            m_meas.DanClickAnalysis.FreezeRuleTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration / 2000;

                                            m_meas.DanClickAnalysis.IsClick = false;

                                            // Post-increment: the disturbance takes the current
                                            // FreezeRuleKey value and the counter moves on.
                                            m_meas.DanClickAnalysis.ExceptionKey = m_meas.DanClickAnalysis.FreezeRuleKey++;
                                            

                                            m_meas.DistListDataHandler.AddDistToList();

                                            // The first part uses the snapshot taken when the
                                            // second rise began, the second part the live
                                            // second-disturbance values.
                                            m_meas.DistListDataHandler.RecordFreezerExceptionDist(m_meas.DanClickAnalysis.FirstDisturbancePeakDuration, m_firstDistPeak, m_firstDistQpd, m_firstDistLocation, m_firstTraceLength, m_firstDistDate, m_firstDistTime, m_firstDistMilisecond);
                                            m_meas.DistListDataHandler.RecordFreezerExceptionDist(m_meas.DanClickAnalysis.SecondDisturbancePeakDuration, m_meas.DanClickAnalysis.SecondDistPeak, m_meas.DanClickAnalysis.DistQpd, m_meas.DanClickAnalysis.SecondDistLocation, m_meas.DanClickAnalysis.SecondTraceLength, m_secondDistDate, m_secondDistTime, m_secondDistMilisecond);

                                        }
                                        else
                                        {
                                            // Merged disturbance that fits neither rule: listed
                                            // and counted as one continuous disturbance.
                                            m_meas.DanClickAnalysis.IsClick = false;
                                            m_meas.DanClickAnalysis.ContDistTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration / 2000;
                                            m_meas.DanClickAnalysis.ContDistCounted++;
                                            m_meas.DistListDataHandler.AddDistToList();
                                        }
                                    }
                                    // Disturbances of 400 points or less are clicks; the merged
                                    // branch above needs more than 400, so no disturbance reaches
                                    // both.
                                    if (m_meas.DanClickAnalysis.PeakDuration <= 400)
                                    {
                                        m_meas.DanClickAnalysis.IsClick = true;

                                        // Post-increment: the click takes the current ClickKey
                                        // value and the counter moves on.
                                        m_meas.DanClickAnalysis.ExceptionKey = m_meas.DanClickAnalysis.ClickKey++;
                                        
                                        m_meas.DistListDataHandler.AddDistToList();

                                        // The two histograms split at different edges: 20 points
                                        // falls in the middle bin of the first and the lowest bin
                                        // of the second, and 40 points is counted in both the
                                        // middle and top bins of the second.
                                        if (m_meas.DanClickAnalysis.PeakDuration < 20)
                                        {
                                            m_meas.DanClickAnalysis.ClickLessThanTenMiliSecond++;
                                        }
                                        else if (m_meas.DanClickAnalysis.PeakDuration >= 20 && m_meas.DanClickAnalysis.PeakDuration <= 40)
                                        {
                                            m_meas.DanClickAnalysis.ClickInTenToTwentyMiliSecond++;
                                        }
                                        else
                                        {
                                            m_meas.DanClickAnalysis.ClickMoveThanTwentyMiliSecond++;
                                        }

                                        if (m_meas.DanClickAnalysis.PeakDuration <= 20)
                                        {
                                            m_meas.DanClickAnalysis.ClickLessThanOrEqualToTenMiliSecond++;
                                        }
                                        else if (m_meas.DanClickAnalysis.PeakDuration > 20 && m_meas.DanClickAnalysis.PeakDuration <= 40)
                                        {
                                            m_meas.DanClickAnalysis.ClickMoreThanTenToTwentyMiliSecond++;
                                        }
                                        if (m_meas.DanClickAnalysis.PeakDuration >= 40)
                                        {
                                            m_meas.DanClickAnalysis.ClickMoreThanOrEqualToTwentyMiliSecond++;
                                        }
                                        m_meas.DanClickAnalysis.ClickCounted++;
                                    }
                                    else if (!m_meas.DanClickAnalysis.IsTwoDisturbances)
                                    {
                                        // A single disturbance over 400 points is continuous; its
                                        // duration divided by 2000 is added to the continuous
                                        // total.
                                        m_meas.DanClickAnalysis.IsClick = false;
                                        m_meas.DanClickAnalysis.ContDistTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration / 2000;
                                        m_meas.DanClickAnalysis.ContDistCounted++;
                                        m_meas.DistListDataHandler.AddDistToList();
                                    }
                                    // Clears the disturbance so that the next above-limit point
                                    // starts a new one; OffPeakDuration keeps counting.
                                    m_meas.DanClickAnalysis.PeakDuration = 0;
                                    m_meas.DanClickAnalysis.DistPeak = -1000;
                                    m_meas.DanClickAnalysis.DistQpd = -1000;
                                    m_meas.DanClickAnalysis.FirstDistPeak = -1000;
                                    m_meas.DanClickAnalysis.SecondDistPeak = -1000;
                                    m_meas.DanClickAnalysis.FirstDistQpd = -1000;
                                    m_meas.DanClickAnalysis.SecondDistQpd = -1000;
                                    m_meas.DanClickAnalysis.IsTwoDisturbances = false;
                                    m_meas.DanClickAnalysis.FirstDisturbancePeakDuration = m_meas.DanClickAnalysis.SecondDisturbancePeakDuration = 0;
                                }
                                else if (m_meas.DanClickAnalysis.OffPeakDuration > 1 && m_meas.DanClickAnalysis.PeakDuration != 0 && m_meas.DanClickAnalysis.OffPeakDuration >= 400)
                                {
                                    // Same closing conditions without DetectQpkDisturbance: the
                                    // disturbance is dropped without being counted or listed.
                                    m_meas.DanClickAnalysis.PeakDuration = 0;
                                    m_meas.DanClickAnalysis.DistPeak = -1000;
                                    m_meas.DanClickAnalysis.DistQpd = -1000;
                                    m_meas.DanClickAnalysis.FirstDistPeak = -1000;
                                    m_meas.DanClickAnalysis.SecondDistPeak = -1000;
                                    m_meas.DanClickAnalysis.FirstDistPeak = -1000;
                                    m_meas.DanClickAnalysis.SecondDistQpd = -1000;
                                    m_meas.DanClickAnalysis.IsTwoDisturbances = false;
                                    m_meas.DanClickAnalysis.FirstDisturbancePeakDuration = m_meas.DanClickAnalysis.SecondDisturbancePeakDuration = 0;
                                }
                                // A trace 0 point at or above the limit, other than the -1000
                                // marker, starts a peak when none is active. With nothing pending
                                // it is a new disturbance and its time, date, milliseconds and
                                // first peak are taken; otherwise it is a second rise and only the
                                // second timestamps are taken.
                                if (m_dataTrace_Copy[0][j - 500] >= m_limit.Value && m_dataTrace_Copy[0][j - 500] != -1000 && !m_meas.DanClickAnalysis.DetectPeakDisturbance)
                                {
                                    m_meas.DanClickAnalysis.DetectPeakDisturbance = true;
                                    m_meas.DanClickAnalysis.DetectQpkDisturbance = false;
                                    m_meas.DanClickAnalysis.DistLocation = j-500;
                                    m_meas.DanClickAnalysis.TraceLength = m_currentSegment[1].Value;
                                    if (m_meas.DanClickAnalysis.PeakDuration == 0)
                                    {
                                        m_meas.DanClickAnalysis.TimeNow = GetTimeNow();
                                        m_meas.DanClickAnalysis.DateNow = GetDateNow();
                                        m_meas.DanClickAnalysis.Milisecond = GetMilisecond();
                                        m_meas.DanClickAnalysis.DistPeak = m_dataTrace_Copy[0][j - 500];
                                    }
                                    else
                                    {
                                        m_secondDistDate = GetDateNow();
                                        m_secondDistTime = GetTimeNow();
                                        m_secondDistMilisecond = GetMilisecond();
                                    }
                                }
                                // A rise while a disturbance is still pending merges into it: the
                                // first part's duration and details are saved and the gap is
                                // added. OffPeakDuration is 1 after the last high point, hence the
                                // - 1: 30 high and 100 low points give 30 + 101 - 1 = 130, and
                                // this point then makes 131.
                                if (m_meas.DanClickAnalysis.OffPeakDuration > 1 && m_meas.DanClickAnalysis.PeakDuration != 0 && m_meas.DanClickAnalysis.DetectPeakDisturbance)
                                {
                                    m_meas.DanClickAnalysis.IsTwoDisturbances = true;
                                    m_meas.DanClickAnalysis.FirstDisturbancePeakDuration = (int)m_meas.DanClickAnalysis.PeakDuration;
                                    m_meas.DanClickAnalysis.PeakDuration = m_meas.DanClickAnalysis.PeakDuration + m_meas.DanClickAnalysis.OffPeakDuration - 1;
                                    m_meas.DanClickAnalysis.FirstDistQpd = m_meas.DanClickAnalysis.DistQpd;
                                    m_firstDistLocation = m_meas.DanClickAnalysis.FirstDistLocation;
                                    m_firstTraceLength = m_meas.DanClickAnalysis.FirstTraceLength;
                                    m_firstDistPeak = m_meas.DanClickAnalysis.FirstDistPeak;
                                    m_firstDistQpd = m_meas.DanClickAnalysis.DistQpd;
                                    m_firstDistDate = m_meas.DanClickAnalysis.DateNow;
                                    m_firstDistTime = m_meas.DanClickAnalysis.TimeNow;
                                    m_firstDistMilisecond = m_meas.DanClickAnalysis.Milisecond;
                                }
                                // Each high point tracks the highest value, counts one more point
                                // and sets the low counter back to 1; after a merge the second
                                // part's duration, location and peak are tracked too.
                                if (m_meas.DanClickAnalysis.DetectPeakDisturbance && m_dataTrace_Copy[0][j - 500] >= m_limit.Value)
                                {
                                    if (m_meas.DanClickAnalysis.DistPeak < m_dataTrace_Copy[0][j - 500])
                                    {
                                        m_meas.DanClickAnalysis.DistPeak = m_dataTrace_Copy[0][j - 500];
                                    }
                                    m_meas.DanClickAnalysis.PeakDuration += 1;
                                    m_meas.DanClickAnalysis.OffPeakDuration = 1;
                                    if (m_meas.DanClickAnalysis.IsTwoDisturbances)
                                    {
                                        m_meas.DanClickAnalysis.SecondDisturbancePeakDuration += 1;
                                        m_meas.DanClickAnalysis.SecondDistLocation = m_meas.DanClickAnalysis.DistLocation;
                                        m_meas.DanClickAnalysis.SecondTraceLength = m_meas.DanClickAnalysis.TraceLength;
                                        if (m_meas.DanClickAnalysis.SecondDistPeak < m_dataTrace_Copy[0][j - 500])
                                        {
                                            m_meas.DanClickAnalysis.SecondDistPeak = m_dataTrace_Copy[0][j - 500];
                                        }
                                    }
                                }
                                // A low point. DetectPeakDisturbance is cleared below, so only the
                                // first low point after a peak checks trace 1 against the limit to
                                // raise DistQpd and set DetectQpkDisturbance.
                                if (m_dataTrace_Copy[0][j - 500] < m_limit.Value)
                                {
                                    if (m_dataTrace_Copy[1][j - 1] >= m_limit.Value && m_meas.DanClickAnalysis.DetectPeakDisturbance)
                                    {
                                        if (m_meas.DanClickAnalysis.DistQpd < m_dataTrace_Copy[1][j - 1])
                                        {
                                            m_meas.DanClickAnalysis.DistQpd = m_dataTrace_Copy[1][j - 1];
                                        }
                                        if (m_meas.DanClickAnalysis.IsTwoDisturbances && m_meas.DanClickAnalysis.SecondDistQpd < m_dataTrace_Copy[1][j - 1])
                                        {
                                            m_meas.DanClickAnalysis.SecondDistQpd = m_dataTrace_Copy[1][j - 1];
                                        }
                                        m_meas.DanClickAnalysis.DetectQpkDisturbance = true;
                                    }
                                    // On the first low point of a single disturbance its location,
                                    // trace length and timestamps are copied to the First fields.
                                    if (m_meas.DanClickAnalysis.OffPeakDuration == 1 && !m_meas.DanClickAnalysis.IsTwoDisturbances)
                                    {
                                        m_meas.DanClickAnalysis.FirstDistLocation = m_meas.DanClickAnalysis.DistLocation;
                                        m_meas.DanClickAnalysis.FirstTraceLength = m_meas.DanClickAnalysis.TraceLength;
                                        m_meas.DanClickAnalysis.FirstDistDate = m_meas.DanClickAnalysis.DateNow;
                                        m_meas.DanClickAnalysis.FirstDistTime = m_meas.DanClickAnalysis.TimeNow;
                                        m_meas.DanClickAnalysis.FirstDistMilisecond = m_meas.DanClickAnalysis.Milisecond;
                                    }
                                    m_meas.DanClickAnalysis.OffPeakDuration += 1;
                                    m_meas.DanClickAnalysis.DetectPeakDisturbance = false;
                                    m_meas.DanClickAnalysis.FirstDistPeak = m_meas.DanClickAnalysis.DistPeak;
                                }
                            }
                            // Second state machine over the smoothed buffer, covering the points
                            // added by this call's smoothing. It uses the fields ending in 2, and
                            // a peak needs the smoothed value to jump by more than 3, not just
                            // cross the limit.
                            if (m_numberOfProcessData != 0)
                            {
                                for (int k = m_dataTrace_Copy[1].Length - m_numberOfProcessData + 1; k <= m_dataTrace_Copy[1].Length; k++)
                                {
                                    // Closing works as in the first machine, but first the
                                    // suffix-2 values overwrite the primary disturbance fields.
                                    if (m_meas.DanClickAnalysis.OffPeakDuration2 > 1 && m_meas.DanClickAnalysis.PeakDuration2 != 0 && m_meas.DanClickAnalysis.OffPeakDuration2 >= 400 && m_meas.DanClickAnalysis.DetectQpkDisturbance2)
                                    {
                                        m_meas.DanClickAnalysis.PeakDuration = m_meas.DanClickAnalysis.PeakDuration2;
                                        m_meas.DanClickAnalysis.DistPeak = m_meas.DanClickAnalysis.DistPeak2;
                                        m_meas.DanClickAnalysis.DistQpd = m_meas.DanClickAnalysis.DistQpd2;
                                        m_meas.DanClickAnalysis.DistLocation = m_meas.DanClickAnalysis.DistLocation2;
                                        m_meas.DanClickAnalysis.TraceLength = m_meas.DanClickAnalysis.TraceLength2;
                                        m_meas.DanClickAnalysis.TimeNow = m_meas.DanClickAnalysis.TimeNow2;
                                        m_meas.DanClickAnalysis.DateNow = m_meas.DanClickAnalysis.DateNow2;
                                        // Freezer-rule case: counted and timed here without a list
                                        // entry.
                                        if (m_meas.DanClickAnalysis.IsTwoDisturbances2 && m_meas.DanClickAnalysis.PeakDuration2 > 400 && m_meas.DanClickAnalysis.FirstDisturbancePeakDuration2 <= 400 && m_meas.DanClickAnalysis.SecondDisturbancePeakDuration2 <= 400)
                                        {
                                            m_meas.DanClickAnalysis.NumOfFreezerRuleUsedCases++;
                                            m_meas.DanClickAnalysis.ContDistTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration2 / 2000;
                                            m_meas.DanClickAnalysis.ContDistCounted++;
                                            m_meas.DanClickAnalysis.FreezeRuleTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration2 / 2000;
                                        }
                                        // Clicks use the same two histograms as the first machine.
                                        if (m_meas.DanClickAnalysis.PeakDuration2 <= 400)
                                        {
                                            m_meas.DanClickAnalysis.IsClick = true;
                                            m_meas.DistListDataHandler.AddDistToList();
                                            if (m_meas.DanClickAnalysis.PeakDuration2 < 20)
                                            {
                                                m_meas.DanClickAnalysis.ClickLessThanTenMiliSecond++;
                                            }
                                            else if (m_meas.DanClickAnalysis.PeakDuration2 >= 20 && m_meas.DanClickAnalysis.PeakDuration2 <= 40)
                                            {
                                                m_meas.DanClickAnalysis.ClickInTenToTwentyMiliSecond++;
                                            }
                                            else
                                            {
                                                m_meas.DanClickAnalysis.ClickMoveThanTwentyMiliSecond++;
                                            }

                                            if (m_meas.DanClickAnalysis.PeakDuration2 <= 20)
                                            {
                                                m_meas.DanClickAnalysis.ClickLessThanOrEqualToTenMiliSecond++;
                                            }
                                            else if (m_meas.DanClickAnalysis.PeakDuration2 > 20 && m_meas.DanClickAnalysis.PeakDuration2 <= 40)
                                            {
                                                m_meas.DanClickAnalysis.ClickMoreThanTenToTwentyMiliSecond++;
                                            }
                                            if (m_meas.DanClickAnalysis.PeakDuration2 >= 40)
                                            {
                                                m_meas.DanClickAnalysis.ClickMoreThanOrEqualToTwentyMiliSecond++;
                                            }
                                            m_meas.DanClickAnalysis.ClickCounted++;
                                        }
                                        else if (m_meas.DanClickAnalysis.IsTwoDisturbances2 && !m_meas.DanClickAnalysis.IsSixHundredMiliSecondRuleUsed2 && m_meas.DanClickAnalysis.PeakDuration2 < 1200)
                                        {
                                            // Six-hundred rule for merged disturbances under 1200
                                            // points; when the freezer conditions also hold,
                                            // IsBothRuleApplied is set with the duration divided
                                            // by 2000.
                                            m_meas.DanClickAnalysis.IsSixHundredMiliSecondRuleUsed2 = true;
                                            m_meas.DanClickAnalysis.SixHundredMiliSecondRuleTotalTime += m_meas.DanClickAnalysis.PeakDuration2 / 2000;
                                            if (m_meas.DanClickAnalysis.IsTwoDisturbances2 && m_meas.DanClickAnalysis.PeakDuration2 > 400 && m_meas.DanClickAnalysis.FirstDisturbancePeakDuration2 <= 400 && m_meas.DanClickAnalysis.SecondDisturbancePeakDuration2 <= 400)
                                            {
                                                m_meas.DanClickAnalysis.IsBothRuleApplied = true;
                                                m_meas.DanClickAnalysis.BothRulePeaDurationTime = (double)m_meas.DanClickAnalysis.PeakDuration2 / 2000;
                                            }
                                        }
                                        else if (!m_meas.DanClickAnalysis.IsTwoDisturbances2 || !(m_meas.DanClickAnalysis.PeakDuration2 > 400) || (m_meas.DanClickAnalysis.FirstDisturbancePeakDuration2 > 400) || (m_meas.DanClickAnalysis.SecondDisturbancePeakDuration2 > 400))
                                        {
                                            // Continuous disturbance whenever the freezer-rule
                                            // conditions do not all hold.
                                            m_meas.DanClickAnalysis.IsClick = false;
                                            m_meas.DanClickAnalysis.ContDistTotalTime += (double)m_meas.DanClickAnalysis.PeakDuration2 / 2000;
                                            m_meas.DistListDataHandler.AddDistToList();
                                            m_meas.DanClickAnalysis.ContDistCounted++;
                                        }
                                        m_meas.DanClickAnalysis.PeakDuration2 = 0;
                                        m_meas.DanClickAnalysis.DistPeak2 = -1000;
                                        m_meas.DanClickAnalysis.DistQpd2 = -1000;
                                        m_meas.DanClickAnalysis.Peak = -1000;
                                        m_meas.DanClickAnalysis.OffPeak = -1000;
                                    }
                                    else if (m_meas.DanClickAnalysis.OffPeakDuration2 > 1 && m_meas.DanClickAnalysis.PeakDuration2 != 0 && m_meas.DanClickAnalysis.OffPeakDuration2 >= 400 )
                                    {
                                        // Closing conditions without DetectQpkDisturbance2: the
                                        // smoothed disturbance is dropped.
                                        m_meas.DanClickAnalysis.PeakDuration2 = 0;
                                        m_meas.DanClickAnalysis.DistPeak2 = -1000;
                                        m_meas.DanClickAnalysis.DistQpd2 = -1000;
                                        m_meas.DanClickAnalysis.Peak = -1000;
                                        m_meas.DanClickAnalysis.OffPeak = -1000;
                                        m_meas.DanClickAnalysis.IsTwoDisturbances2 = false;
                                        m_meas.DanClickAnalysis.FirstDisturbancePeakDuration2 = m_meas.DanClickAnalysis.SecondDisturbancePeakDuration2 = 0;
                                    }
                                    // While a peak is active after low points, the gap count is
                                    // added to PeakDuration2.
                                    if (m_meas.DanClickAnalysis.OffPeakDuration2 > 1 && m_meas.DanClickAnalysis.PeakDuration2 != 0 && m_meas.DanClickAnalysis.DetectPeakDisturbance2)
                                    {
                                        m_meas.DanClickAnalysis.PeakDuration2 += m_meas.DanClickAnalysis.OffPeakDuration2;
                                    }
                                    // A start needs the point at k - 500 at or above the limit and
                                    // not -1000, no active peak, and the next point k - 499 also
                                    // above the limit and more than 3 higher; the location is that
                                    // next point.
                                    if (m_dataTrace_Copy[2][k - 500] >= m_limit.Value && m_dataTrace_Copy[2][k - 500] != -1000 && !m_meas.DanClickAnalysis.DetectPeakDisturbance2 && (m_dataTrace_Copy[2][k - 499] - m_dataTrace_Copy[2][k - 500]) > 3 && m_dataTrace_Copy[2][k - 499] >= m_limit.Value)
                                    {
                                        m_meas.DanClickAnalysis.DetectPeakDisturbance2 = true;
                                        m_meas.DanClickAnalysis.DetectQpkDisturbance2 = false;
                                        m_meas.DanClickAnalysis.DistLocation2 = k - 499;
                                        m_meas.DanClickAnalysis.TraceLength2 = m_currentSegment[1].Value;
                                        if (m_meas.DanClickAnalysis.PeakDuration2 == 0)
                                        {
                                            m_meas.DanClickAnalysis.TimeNow2 = GetTimeNow();
                                            m_meas.DanClickAnalysis.DateNow2 = GetDateNow();
                                            m_meas.DanClickAnalysis.DistPeak2 = m_dataTrace_Copy[2][k - 499];
                                        }
                                    }
                                    // Marks two disturbances, keeps the first part's duration and
                                    // adds the gap count to PeakDuration2.
                                    if (m_meas.DanClickAnalysis.OffPeakDuration2 > 1 && m_meas.DanClickAnalysis.PeakDuration2 != 0 && m_meas.DanClickAnalysis.DetectPeakDisturbance2)
                                    {
                                        m_meas.DanClickAnalysis.IsTwoDisturbances2 = true;
                                        m_meas.DanClickAnalysis.FirstDisturbancePeakDuration2 = (int)m_meas.DanClickAnalysis.PeakDuration2;
                                        m_meas.DanClickAnalysis.PeakDuration2 = m_meas.DanClickAnalysis.PeakDuration2 + m_meas.DanClickAnalysis.OffPeakDuration2;
                                    }
                                    // A point above the limit and more than 3 above OffPeak
                                    // extends the peak and becomes the new Peak reference.
                                    if (m_meas.DanClickAnalysis.DetectPeakDisturbance2 && m_dataTrace_Copy[2][k - 500] >= m_limit.Value && (m_dataTrace_Copy[2][k - 500] - m_meas.DanClickAnalysis.OffPeak) > 3)
                                    {
                                        if (m_meas.DanClickAnalysis.DistPeak2 < m_dataTrace_Copy[2][k - 500])
                                        {
                                            m_meas.DanClickAnalysis.DistPeak2 = m_dataTrace_Copy[2][k - 500];
                                        }
                                        m_meas.DanClickAnalysis.PeakDuration2 += 1;
                                        m_meas.DanClickAnalysis.OffPeakDuration2 = 1;
                                        if (m_meas.DanClickAnalysis.IsTwoDisturbances2)
                                        {
                                            m_meas.DanClickAnalysis.SecondDisturbancePeakDuration2 += 1;
                                        }
                                        m_meas.DanClickAnalysis.Peak = m_dataTrace_Copy[2][k - 500];
                                    }
                                    // A point still above the limit but more than 3 below Peak
                                    // ends the peak; trace 1 is read at k - MacTraceCount - 1 to
                                    // check for a limit crossing.
                                    if (m_dataTrace_Copy[2][k - 500] >= m_limit.Value && (m_meas.DanClickAnalysis.Peak - m_dataTrace_Copy[2][k - 500]) > 3)
                                    {
                                        if (m_dataTrace_Copy[1][k - m_meas.DanClickAnalysis.MacTraceCount - 1] >= m_limit.Value && m_meas.DanClickAnalysis.DetectPeakDisturbance2)
                                        {
                                            if (m_meas.DanClickAnalysis.DistQpd2 < m_dataTrace_Copy[1][k - m_meas.DanClickAnalysis.MacTraceCount - 1])
                                            {
                                                m_meas.DanClickAnalysis.DistQpd2 = m_dataTrace_Copy[1][k - m_meas.DanClickAnalysis.MacTraceCount - 1];
                                            }
                                            m_meas.DanClickAnalysis.DetectQpkDisturbance2 = true;
                                        }
                                        m_meas.DanClickAnalysis.OffPeakDuration2 += 1;
                                        m_meas.DanClickAnalysis.DetectPeakDisturbance2 = false;
                                    }
                                }
                            }
                        }

                        // Publishes the display buffer, and in the trace 1 pass the smoothed
                        // buffer too.
                        m_dataTrace[i].Value = ListValueUtil.GetSAListValue(m_dataTrace_Copy[i]);
                        if (i == 1)
                        {
                            m_smoothTrace.Value = ListValueUtil.GetSAListValue(m_dataTrace_Copy[2]);
                        }
                    }
                }
            }
        }
       


        /// <summary>
        /// Resets one trace. Besides that trace's counters it resets state shared by all traces,
        /// the MAC sample count, the smoothing level and the smoothed point count, so clearing any
        /// trace restarts smoothing.
        /// </summary>
        public void ClearTrace(int i)
        {
            if (m_meas.IsPrepared)
            {
                // When prepared, the trace and the smoothed buffer are filled with -1000 and
                // published, so the display shows no data instead of stale points.
                m_dataTrace_Copy[i].Fill(-1000);
                m_dataTrace[i].Value = ListValueUtil.GetSAListValue(m_dataTrace_Copy[i]);
                m_dataTrace_Copy[2].Fill(-1000);
                m_smoothTrace.Value = ListValueUtil.GetSAListValue(m_dataTrace_Copy[2]);
                // The smoothed buffer is emptied after publishing; GetMacResults resizes it to
                // m_totalSegment + 1 on its next call.
                m_dataTrace_Copy[2].Resize(0);
                m_dataTrace_Copy[2].Clear();
                
            }
            // These counters are reset even when the measurement is not prepared; only the buffer
            // contents depend on IsPrepared.
            m_dataTraceLength[i].Value = 0;
            if (m_meas.IsPrepared)
            {
                m_macDataTrace[i].Clear();
            }
            m_meas.DanClickAnalysis.MacTraceCount = 0;
            m_maxData = -1000;
            m_firstData = -1000;
            m_traceDataNum = 0;
            m_currentSegment[i].Value = 1;
        }
        /// <summary>
        /// Public form of OnTraceRestarted: clears the enabled traces unless the measurement is
        /// recalling state.
        /// </summary>
        public void ClearTraces()
        {
            if (!m_meas.RecallFromState)
            {
                for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
                {
                    if (m_traceStateArray[i].Value)
                    {
                        ClearTrace(i);
                    }
                }
            }
        }
        private delegate void UpdateScalarArrayListyDel(ArrayList val);
        #endregion
    }
}
