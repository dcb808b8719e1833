/*
 * Keeps related parameters of a frequency-scan measurement consistent with one another whenever
 * one of them changes. Each class reads its parameters from the measurement's data dictionary
 * once, in its constructor. It then rewrites them in FirstChange or Adjust, which the dependency
 * framework calls. The span group takes mid-span and span as given and derives start and stop from
 * them. The start-frequency class works the other way: it derives mid-span and span from start and
 * stop, sets minimum limits by scale type, and maps start and stop onto trace point indices to set
 * the zoom flags. The remaining classes set byte order from the instrument model, mirror center
 * frequency into its UI copy, and decide when abort/restart handling runs on receiver products.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Application;
using Common.DR;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Picks the byte order from the identified instrument model. The model parameter is passed to
	/// the base as the watched object.
	/// </summary>
	public class IdnModelDepInfo: DataObjDepInfo
	{
		IEnumParameter m_idnModel;
		IEnumParameter m_byteOrder;
		public IdnModelDepInfo(IDataDictionary info)
			: base((IEnumParameter)info[Names.IdnModel], info)
		{
			// Both lookups go through _data, the dictionary that the base constructor stored from
			// the info argument.
			m_idnModel = _data.SafeGet<IEnumParameter>(Names.IdnModel);
			m_byteOrder = _data.SafeGet<IEnumParameter>("ByteOrder");
		}
		public override void FirstChange() {
            // An Agilent model gets IEEE byte order; every other model value falls to Natural.
            if ((IdnModel)m_idnModel.Value == IdnModel.Agilent)
              m_byteOrder.Value = ByteOrderType.IEEE;
            else
              m_byteOrder.Value = ByteOrderType.Natural;
		}			
	}

    /// <summary>
    /// Wraps the shared abort/restart dependency so that, on MXE receivers, RF input changes do not
    /// restart a scan that is still running.
    /// </summary>
    public class FreqScanSystemIOPropertiesAbortRestartDepInfo : SystemIOPropertiesAbortRestartDepInfo
    {
        FreqScanMeasurement m_meas;
        IIntParameter m_rangeNumStateOn;
        IEnumParameter m_scanSequence;
        IBooleanParameter m_isScanStopped;

        public FreqScanSystemIOPropertiesAbortRestartDepInfo(BriroDor.Application.IMeasurement meas)
            : base(meas)
        {
            // The cast means this dependency only accepts a FreqScanMeasurement; any other
            // IMeasurement fails here.
            m_meas = (FreqScanMeasurement)meas;
            m_rangeNumStateOn = (IIntParameter)meas.DataDictionary[NameStrings.RangeNumberStateOn];
            m_scanSequence = (IEnumParameter)meas.DataDictionary[NameStrings.ScanSequence];
            m_isScanStopped = (IBooleanParameter)m_meas.DataDictionary[NameStrings.IsScanStopped];
        }

        /// <summary>
        /// Other product families go straight to the base behaviour. On an MXE receiver with no
        /// instigator set, neither inner branch runs, so base.Adjust is skipped.
        /// </summary>
        public override void Adjust()
        {
            if (BriroDor.Utils.LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.MXE_Receiver)
            {
                global::Common.DR.DependencyInfo instigator = _dependencyResolver.Instigator;
                if (instigator != null)
                {
                    // The instigator is matched by its Name string, so only these two RF input
                    // dependencies reach the scan-state check below.
                    if (instigator.Name == "SystemRFSignalInputDepInfo" || instigator.Name == "SystemRFInputPortDepInfo")
                    {
                        // Skips the base restart while the scan is not stopped and either more
                        // than one range is on or continuous mode is off. For example,
                        // RangeNumberStateOn of 3 with IsScanStopped false returns here. Once the
                        // scan is stopped, base.Adjust runs.
                        if ((m_rangeNumStateOn.Value > 1 && !m_isScanStopped.Value) || (!m_meas.ContinuousMode.Value && !m_isScanStopped.Value))
                        {
                            return;
                        }
                        base.Adjust();
                    }
                    else
                    {
                        base.Adjust();
                    }
                }
            }
            else
            {
                base.Adjust();
            }
        }
    }

	/// <summary>
	/// Copies Center Frequency into Center Frequency UI, so the UI value follows the value that is
	/// actually used.
	/// </summary>
	public class DetectorFreqDepInfo: DataObjDepInfo
	{
        IFrequencyParameter m_centerFrequency;
        IFrequencyParameter m_centerFrequencyUI;
        /// <summary>
        /// m_superiors is a static field, so it is already set when this constructor passes it to
        /// the base, before any instance field exists.
        /// </summary>
        public DetectorFreqDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict["Center Frequency"], dict, m_superiors, null)
        {
            m_centerFrequency = dict.SafeGet<IFrequencyParameter>("Center Frequency");
            m_centerFrequencyUI = dict.SafeGet<IFrequencyParameter>("Center Frequency UI");
        }

        public override void  Adjust()
        {
            // Assigns only when the two values differ, so an equal UI value is left untouched.
            if (m_centerFrequency.Value != m_centerFrequencyUI.Value)
            {
                m_centerFrequencyUI.Value = m_centerFrequency.Value;
            }
        }
        /// <summary>
        /// The dependency types handed to the base as superiors of this one.
        /// </summary>
        private static Type[] m_superiors = { typeof(EmiCFStepDepInfo), typeof(EMICenterFrequencyUIDepInfo) };
    }

    /// <summary>
    /// Re-centres start and stop on a new mid-span frequency. The span is cut down when half of it
    /// would reach past the start minimum or the stop maximum.
    /// </summary>
    public class MidScreenFreqDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_midSpan;
        IFrequencyParameter m_span;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency;
        IBooleanParameter m_startFrequencyMode;
        IBooleanParameter m_stopFrequencyMode;

        public MidScreenFreqDepInfo(IDataDictionary dict)
            : base(dict[NameStrings.MidSpanFrequency], dict, new Type[] { }, null)
        {
            m_midSpan = dict.SafeGet<IFrequencyParameter>(NameStrings.MidSpanFrequency);
            m_span = dict.SafeGet<IFrequencyParameter>("Span");
            m_startFrequency = dict.SafeGet<IFrequencyParameter>("Start Frequency");
            m_stopFrequency = dict.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_startFrequencyMode = dict.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFrequencyMode = dict.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
        }

        public override void FirstChange()
        {

            // The first branch handles the start limit. For example, start minimum 10, mid-span
            // 100 and span 200 give a distance of 90, which is less than 100. Span becomes 180,
            // start becomes 10 and stop becomes 190. The else-if means that when this branch runs,
            // the stop limit is not tested.
            if (Math.Abs(m_startFrequency.MinValue - m_midSpan.Value) < m_span.Value / 2)
            {
                m_span.Value = Math.Abs(m_startFrequency.MinValue - m_midSpan.Value) * 2;
                m_startFrequency.Value = m_midSpan.Value - m_span.Value / 2;
                // Each branch sets both mode flags to false after writing an explicit start and
                // stop value.
                m_startFrequencyMode.Value = false;
                m_stopFrequency.Value = m_midSpan.Value + m_span.Value / 2;
                m_stopFrequencyMode.Value = false;
            }
            else if (Math.Abs(m_stopFrequency.MaxValue - m_midSpan.Value) < m_span.Value / 2)
            {
                // Same as the start case, but the stop maximum sets the span. For example, stop
                // maximum 1000, mid-span 950 and span 200 give span 100, start 900 and stop 1000.
                m_span.Value = Math.Abs(m_stopFrequency.MaxValue - m_midSpan.Value) * 2;
                m_startFrequency.Value = m_midSpan.Value - m_span.Value / 2;
                m_startFrequencyMode.Value = false;
                m_stopFrequency.Value = m_midSpan.Value + m_span.Value / 2;
                m_stopFrequencyMode.Value = false;
            }
            else
            {
                // Both limits leave room, so the span is kept and only start and stop move around
                // the mid-span.
                m_startFrequency.Value = m_midSpan.Value - m_span.Value / 2;
                m_startFrequencyMode.Value = false;
                m_stopFrequency.Value = m_midSpan.Value + m_span.Value / 2;
                m_stopFrequencyMode.Value = false;
            }
        }
    }

    /// <summary>
    /// Keeps the mid-span and spreads start and stop around it using the new span.
    /// </summary>
    public class SpanDepInfo: DataObjDepInfo
    {
        IFrequencyParameter m_midSpan;
        IFrequencyParameter m_span;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency;
        IBooleanParameter m_startFrequencyMode;
        IBooleanParameter m_stopFrequencyMode;

        public SpanDepInfo(IDataDictionary dict) 
			:base(dict["Span"], dict, new Type[] { }, null)
		{
            m_midSpan = dict.SafeGet<IFrequencyParameter>(NameStrings.MidSpanFrequency);
            m_span = dict.SafeGet<IFrequencyParameter>("Span");
            m_startFrequency = dict.SafeGet<IFrequencyParameter>("Start Frequency");
            m_stopFrequency = dict.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_startFrequencyMode = dict.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFrequencyMode = dict.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
		}

        public override void FirstChange()
        {
            // For example, mid-span 100 and span 40 give start 80 and stop 120. Unlike
            // MidScreenFreqDepInfo, no frequency limits are checked here.
            m_startFrequency.Value = m_midSpan.Value - m_span.Value / 2;
            m_startFrequencyMode.Value = false;
            m_stopFrequency.Value = m_midSpan.Value + m_span.Value / 2;
            m_stopFrequencyMode.Value = false;
        }
    }

    /// <summary>
    /// Reacts to a Start Frequency change. It updates mid-span and span from start and stop, sets
    /// minimum frequency limits by scale type, and sets the marker and signal full-zoom flags from
    /// how many trace points lie between start and stop.
    /// </summary>
    public class StartFreqDepInfo : DataObjDepInfo
    {        
        IFrequencyParameterArray m_rangeStartFreq;
        IFrequencyParameterArray m_rangeStopFreq;
        IBooleanParameterArray m_rangeState;
        IBooleanParameter m_stopFreqMode;
        IFrequencyParameter m_stopFreq;
        IBooleanParameter m_startFreqMode;
        IFrequencyParameter m_startFreq;
        IFrequencyParameter m_midSpanFreq;
        IFrequencyParameter m_span;
        IEnumParameter m_scaleType;
        System.Collections.Hashtable platformDb;
        SAListParameter<double> m_traceX;        
        ISAResourceManager m_resources;
        IBooleanParameter m_markerFullZoom;
        IBooleanParameter m_signalFullZoom;
        IIntParameter m_signalZoomNum;
        IIntParameter m_markerZoomNum;
        FreqScanMeasurement m_meas;

        /// <summary>
        /// This base overload takes the parameter and dependency types but no dictionary, so _data
        /// is assigned by hand in the body.
        /// </summary>
        public StartFreqDepInfo(IDataDictionary dict, BriroDor.Application.IMeasurement meas)
            : base(dict.SafeGet<IFrequencyParameter>("Start Frequency"), new Type[] { typeof(RangeStartFreqArrayDepInfo), typeof(RangeStateArrayDepInfo), typeof(StartFreqModeDepInfo), typeof(StopFreqDepInfo), typeof(XScaleTypeDepInfo) })
        {
            _data = dict;
            ISAResourceManagerFactory factory = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            m_rangeState = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            m_rangeStartFreq = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStopFreq = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_startFreqMode = dict.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFreqMode = dict.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            m_stopFreq = dict.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_startFreq = dict.SafeGet<IFrequencyParameter>("Start Frequency");
            m_midSpanFreq = dict.SafeGet<IFrequencyParameter>(NameStrings.MidSpanFrequency);
            m_span = dict.SafeGet<IFrequencyParameter>("Span");
            m_scaleType = dict.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);
            // Platform settings table; Adjust reads "FreqMin" from it and casts the value to
            // double.
            platformDb = dict.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            m_traceX = dict.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            m_markerFullZoom = dict.SafeGet<IBooleanParameter>(NameStrings.MarkerAtFullZoom);
            m_signalFullZoom = dict.SafeGet<IBooleanParameter>(NameStrings.SignalAtFullZoom);
            m_signalZoomNum = dict.SafeGet<IIntParameter>(NameStrings.SignalZoomNum);
            m_markerZoomNum = dict.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            // Needed for IsActive and for the per-range layout held in ResultTraceHolder.
            m_meas = (FreqScanMeasurement)meas;
        }                

        public override void FirstChange()
        {          
            // Start mode is cleared because start is now a value the user set.
            m_startFreqMode.Value = false;
            // Keeps stop at least 10 above start. For example, start 1000 and stop 1005 move stop
            // to 1010, giving span 10 and mid-span 1005.
            if (m_startFreq.Value + 10 > m_stopFreq.Value)
            {
                m_stopFreq.Value = m_startFreq.Value + 10;
                m_stopFreqMode.Value = false;
            }
            m_midSpanFreq.Value = (m_stopFreq.Value + m_startFreq.Value) / 2;
            m_span.Value = m_stopFreq.Value - m_startFreq.Value;

            #region Zoomed Out
            // With an empty trace there are no points to map, so the zoom flags keep their old
            // values.
            if (m_traceX.Value.Length != 0)
            {
                int sig_start_pos = 0, sig_stop_pos = 0;
                
                #region Calculating Signal Start pos
                // A start below the first trace frequency maps to index 0. A start above the last
                // trace frequency is marked -1, meaning it lies past the trace.
                if (m_startFreq.Value < (double)m_traceX.Value[0])
                    sig_start_pos = 0;
                else if (m_startFreq.Value > (double)m_traceX.Value[m_traceX.Value.Length - 1])
                    sig_start_pos = -1;
                else
                {
                    //no of signal points per range
                    double[] range1StartFreq = m_meas.ResultTraceHolder.RangeStartFreq;
                    double[] range1StopFreq = m_meas.ResultTraceHolder.RangeStopFreq;
                    int[] range_points = m_meas.ResultTraceHolder.RangePoints;
                    int[] range_acc_points = m_meas.ResultTraceHolder.RangeAccPoints;
                    
                    // Finds the range that contains start and converts the offset into a point
                    // index. The index is the offset divided by the point spacing, rounded half
                    // away from zero, plus the points that come before this range. For example,
                    // range 100 to 200 with 11 points has spacing 10. Start 135 gives 3.5, which
                    // rounds to 4; with 50 earlier points the index is 54. The loop does not
                    // break, so on a shared boundary the last matching range wins. A start inside
                    // a gap between ranges keeps index 0.
                    for (int count = 0; count < range1StartFreq.Length; count++)
                    {
                        if (m_startFreq.Value >= range1StartFreq[count] && m_startFreq.Value <= range1StopFreq[count])
                        {
                            double startposition = ((m_startFreq.Value - range1StartFreq[count]) / ((range1StopFreq[count] - range1StartFreq[count]) / (range_points[count] - 1)));
                            sig_start_pos = (int)Math.Round(startposition, MidpointRounding.AwayFromZero) + range_acc_points[count];
                        }
                    }                    
                }
                #endregion

                #region Calcuting Signal stop pos
                // A stop beyond the last trace point maps to the last index, or to -1 when start
                // is also beyond it; a stop below the first point is marked -1.
                if (m_stopFreq.Value > (double)m_traceX.Value[m_traceX.Value.Length - 1])
                    sig_stop_pos = sig_start_pos == -1 ? -1 : m_traceX.Value.Length - 1;
                else if (m_stopFreq.Value < (double)m_traceX.Value[0])
                    sig_stop_pos = -1;
                else
                {
                    //no of signal points per range
                    double[] range1StartFreq = m_meas.ResultTraceHolder.RangeStartFreq;
                    // Same range layout as in the start calculation; stop is converted into its
                    // index the same way.
                    double[] range1StopFreq = m_meas.ResultTraceHolder.RangeStopFreq;
                    int[] range_points = m_meas.ResultTraceHolder.RangePoints;
                    int[] range_acc_points = m_meas.ResultTraceHolder.RangeAccPoints;

                    for (int count = 0; count < range1StartFreq.Length; count++)
                    {
                        if (m_stopFreq.Value >= range1StartFreq[count] && m_stopFreq.Value <= range1StopFreq[count])
                        {
                            double start = ((m_stopFreq.Value - range1StartFreq[count]) / ((range1StopFreq[count] - range1StartFreq[count]) / (range_points[count] - 1)));
                            sig_stop_pos = (int)Math.Round(start, MidpointRounding.AwayFromZero) + range_acc_points[count];
                        }
                    }                    
                }
                #endregion

                //when a disabled range replaces an active range return early
                if ((sig_start_pos == -1 && sig_stop_pos == -1) || (sig_start_pos == -2 && sig_stop_pos == -2) || (sig_start_pos == -1 && sig_stop_pos == -2) || (sig_start_pos == -2 && sig_stop_pos == -1))
                {
                    // The zoom counters are reset only when both positions carry the same
                    // sentinel. Either way, the flags then depend only on the trace length: fewer
                    // than 10 points means full zoom.
                    if ((sig_start_pos == -1 && sig_stop_pos == -1) || (sig_start_pos == -2 && sig_stop_pos == -2))
                    {
                        m_markerZoomNum.Value = 0;
                        m_signalZoomNum.Value = 0;
                    }
                    if (m_traceX.Value.Length < 10)
                    {
                        m_markerFullZoom.Value = true;
                        m_signalFullZoom.Value = true;
                    }
                    else
                    {
                        m_markerFullZoom.Value = false;
                        m_signalFullZoom.Value = false;
                    }
                    return;
                }

                // Ten or fewer points between stop and start count as full zoom. For example,
                // indices 54 and 60 differ by 6, so both flags become true.
                if (((int)sig_stop_pos - (int)sig_start_pos <= 10))
                {                   
                    m_markerFullZoom.Value = true;
                    m_signalFullZoom.Value = true;
                }
                else
                {                    
                    m_markerFullZoom.Value = false;
                    m_signalFullZoom.Value = false;
                }
            }
            #endregion
        }

        /// <summary>
        /// Does nothing while the measurement is inactive. Otherwise it sets the minimum limits and
        /// the auto start value, recomputes mid-span and span, and repeats the zoom mapping from
        /// FirstChange.
        /// </summary>
        public override void Adjust()
        {
            if (!m_meas.IsActive)
                return;
            // Linear scale uses fixed minimums of 1, 11 and 6. The other scale types use the
            // platform's FreqMin with the same offsets. Stop stays 10 above start and mid-span
            // sits halfway, matching the 10 minimum gap used in FirstChange.
            if ((ScaleTypeEnum)m_scaleType.Value == ScaleTypeEnum.Lin)
            {
                m_startFreq.MinValue = 1;
                m_stopFreq.MinValue = 11;
                m_midSpanFreq.MinValue = 6;
                // Ten range entries get the same minimums here, independent of
                // RangeParameterStateFactory.numberOfRanges, which the auto-start loop below uses.
                for (int i = 0; i < 10; i++)
                {
                    m_rangeStartFreq[i].MinValue = 1;
                    m_rangeStopFreq[i].MinValue = 11;
                }
            }
            else
            {
                m_startFreq.MinValue = (double)platformDb["FreqMin"];
                m_stopFreq.MinValue = (double)platformDb["FreqMin"] + 10;
                m_midSpanFreq.MinValue = (double)platformDb["FreqMin"] + 5;
                for (int i = 0; i < 10; i++)
                {
                    m_rangeStartFreq[i].MinValue = (double)platformDb["FreqMin"];
                    m_rangeStopFreq[i].MinValue = (double)platformDb["FreqMin"] + 10;
                }
            } if (m_startFreqMode.Value)
            {
                // With start mode set, start follows the start frequency of the first enabled
                // range. If no range is enabled, start keeps its value.
                for (int i = 0; i <= RangeParameterStateFactory.numberOfRanges - 1; i++)
                {
                    if (m_rangeState[i].Value)
                    {
                        m_startFreq.Value = m_rangeStartFreq[i].Value;
                        break;
                    }
                }
            }
            // Unlike FirstChange, this does not enforce the 10 gap, so span comes straight from
            // the current stop and start.
            m_midSpanFreq.Value = (m_stopFreq.Value + m_startFreq.Value) / 2;
            m_span.Value = m_stopFreq.Value - m_startFreq.Value;           
            // From here down the code repeats the index mapping and flag rules of FirstChange, now
            // using the possibly auto-set start.
            if (m_traceX.Value.Length != 0)
            {
                int sig_start_pos = 0, sig_stop_pos = 0;
                #region Calculating Signal Start pos
                if (m_startFreq.Value < (double)m_traceX.Value[0])
                    sig_start_pos = 0;
                else if (m_startFreq.Value > (double)m_traceX.Value[m_traceX.Value.Length - 1])
                    sig_start_pos = -1;
                else
                {
                    //no of signal points per range
                    double[] range1StartFreq = m_meas.ResultTraceHolder.RangeStartFreq;
                    double[] range1StopFreq = m_meas.ResultTraceHolder.RangeStopFreq;
                    int[] range_points = m_meas.ResultTraceHolder.RangePoints;
                    int[] range_acc_points = m_meas.ResultTraceHolder.RangeAccPoints;
                    
                    for (int count = 0; count < range1StartFreq.Length; count++)
                    {
                        if (m_startFreq.Value >= range1StartFreq[count] && m_startFreq.Value <= range1StopFreq[count])
                        {
                            double startposition = ((m_startFreq.Value - range1StartFreq[count]) / ((range1StopFreq[count] - range1StartFreq[count]) / (range_points[count] - 1)));
                            sig_start_pos = (int)Math.Round(startposition, MidpointRounding.AwayFromZero) + range_acc_points[count];
                        }
                    }
                }
                #endregion

                #region Calcuting Signal stop pos
                if (m_stopFreq.Value > (double)m_traceX.Value[m_traceX.Value.Length - 1])
                    sig_stop_pos = sig_start_pos == -1 ? -1 : m_traceX.Value.Length - 1;
                else if (m_stopFreq.Value < (double)m_traceX.Value[0])
                    sig_stop_pos = -1;
                else
                {
                    //no of signal points per range
                    double[] range1StartFreq = m_meas.ResultTraceHolder.RangeStartFreq;
                    double[] range1StopFreq = m_meas.ResultTraceHolder.RangeStopFreq;
                    int[] range_points = m_meas.ResultTraceHolder.RangePoints;
                    int[] range_acc_points = m_meas.ResultTraceHolder.RangeAccPoints;

                    for (int count = 0; count < range1StartFreq.Length; count++)
                    {
                        if (m_stopFreq.Value >= range1StartFreq[count] && m_stopFreq.Value <= range1StopFreq[count])
                        {
                            // Offset divided by the range's point spacing, rounded half away from
                            // zero, then shifted by the accumulated points of earlier ranges.
                            double stopposition = ((m_stopFreq.Value - range1StartFreq[count]) / ((range1StopFreq[count] - range1StartFreq[count]) / (range_points[count] - 1)));
                            sig_stop_pos = (int)Math.Round(stopposition, MidpointRounding.AwayFromZero) + range_acc_points[count];
                        }
                    }                    
                }
                #endregion

                //when a disabled range replaces an active range return early
                if ((sig_start_pos == -1 && sig_stop_pos == -1) || (sig_start_pos == -2 && sig_stop_pos == -2) || (sig_start_pos == -1 && sig_stop_pos == -2) || (sig_start_pos == -2 && sig_stop_pos == -1))
                {
                    // The zoom counters are cleared only when both positions carry the same
                    // sentinel; the mixed -1/-2 cases keep their counts.
                    if((sig_start_pos == -1 && sig_stop_pos == -1) || (sig_start_pos == -2 && sig_stop_pos == -2))
                    {
                        m_markerZoomNum.Value = 0;
                        m_signalZoomNum.Value = 0;
                    }
                    if (m_traceX.Value.Length < 10)
                    {
                        m_markerFullZoom.Value = true;
                        m_signalFullZoom.Value = true;
                    }
                    else
                    {
                        m_markerFullZoom.Value = false;
                        m_signalFullZoom.Value = false;
                    }
                    return;
                }

                // The threshold is the same as in FirstChange, so a start change and an adjust
                // pass give the same flags for the same positions.
                if ((sig_stop_pos - sig_start_pos) <= 10)
                {
                    m_markerFullZoom.Value = true;
                    m_signalFullZoom.Value = true;
                }
                else
                {
                    m_markerFullZoom.Value = false;
                    m_signalFullZoom.Value = false;
                }
            }            
        }
    }

    /// <summary>
    /// Registers the start-frequency mode parameter with the framework. The class adds no change or
    /// adjust logic; StartFreqDepInfo lists this type among its dependencies.
    /// </summary>
    public class StartFreqModeDepInfo : DataObjDepInfo
    {
        public StartFreqModeDepInfo(IBooleanParameter startFreqAuto)
            : base(startFreqAuto)
        {
        }
    }   
}
