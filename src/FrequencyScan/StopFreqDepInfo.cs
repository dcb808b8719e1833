/*
 * Reacts to the stop frequency. A direct edit turns stop auto off and pulls start down so it stays
 * at least 10 below stop; Adjust, for an active measurement in auto mode, takes the stop of the
 * highest enabled range. Both then derive mid-span and span and map start and stop to result-trace
 * point indices using the per-range start, stop, point-count and accumulated-point arrays. Those
 * indices decide the marker and signal full-zoom flags and whether the zoom counts reset.
 */
using System;
using C = Common.DR;
using D = Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This class is used to resolve dependencies between parameters.
    /// The specific functionality related to the 'parent' parameter is 
    /// contained within this class. 
    /// </summary>
    public class StopFreqDepInfo : DataObjDepInfo
    {
        #region Fields
        
        #region Dependants
        private IFrequencyParameterArray m_rangeStopFreq;
        private IBooleanParameterArray m_rangeState;
        private IFrequencyParameter m_stopFreq;
        private IBooleanParameter m_stopFreqMode;
        private IFrequencyParameter m_startFreq;
        private IBooleanParameter m_startFreqMode;
        private IFrequencyParameter m_midSpanFreq;
        private IFrequencyParameter m_span;
        private readonly IEnumParameter m_scaleType;
        private readonly Hashtable platformDb;
        /// <summary>
        /// X values of the result trace; its first and last entries bound the index mapping and its
        /// length gives the last index.
        /// </summary>
        private readonly SAListParameter<double> m_traceX;
        private readonly ISAResourceManager m_resources;
        private readonly IBooleanParameter m_markerFullZoom;
        private readonly IBooleanParameter m_signalFullZoom;
        private FreqScanMeasurement m_meas;
        private readonly IIntParameter m_markerZoomNum;
        private readonly IIntParameter m_signalZoomNum;
        #endregion

        #endregion Fields

        #region Constructors
        /// <summary>
        /// Superiors are listed inline: range stop, range state, stop mode and start frequency
        /// depinfos; the dictionary and measurement are kept for both overrides.
        /// </summary>
        public StopFreqDepInfo(IDataDictionary dict, IMeasurement meas)
            : base((IParameter)				 
                dict.SafeGet<IFrequencyParameter>("Stop Frequency"),
                new Type[] {
                typeof(RangeStopFreqArrayDepInfo),
                typeof(RangeStateArrayDepInfo),
		   		typeof(StopFreqModeDepInfo),
                typeof(StartFreqDepInfo) }
            )	
        {
            var rMgrFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            this.m_resources = rMgrFactory.GetResourceManager("EMIReceiver");

            this._data = dict;
            this.m_rangeState = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            this.m_rangeStopFreq = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            this.m_stopFreqMode = dict.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            this.m_stopFreq = dict.SafeGet<IFrequencyParameter>("Stop Frequency");
            this.m_startFreq = dict.SafeGet<IFrequencyParameter>("Start Frequency");
            this.m_startFreqMode = dict.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            this.m_midSpanFreq = dict.SafeGet<IFrequencyParameter>(NameStrings.MidSpanFrequency);
            this.m_span = dict.SafeGet<IFrequencyParameter>("Span");
            this.m_scaleType = dict.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);
            this.platformDb = dict.SafeGet<Hashtable>("PlatformDatabase");
            this.m_traceX = dict.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            this.m_markerFullZoom = dict.SafeGet<IBooleanParameter>(NameStrings.MarkerAtFullZoom);
            this.m_signalFullZoom = dict.SafeGet<IBooleanParameter>(NameStrings.SignalAtFullZoom);
            this.m_signalZoomNum = dict.SafeGet<IIntParameter>(NameStrings.SignalZoomNum);
            this.m_markerZoomNum = dict.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum); 
            this.m_meas = (FreqScanMeasurement)meas;
        }
        #endregion		

        #region Public Member Functions		
        #region DataObjDepInfo Override
        /// <summary>
        /// Runs when stop is edited directly; clearing auto keeps the edited value from being
        /// overwritten by range stops.
        /// </summary>
        public override void FirstChange ()
        {
            this.m_stopFreqMode.Value = false;
            // Start is kept at least 10 below stop; e.g. start 1000 and stop 1005 set start to 995
            // and clear start auto.
            if (m_startFreq.Value + 10.0 > m_stopFreq.Value)
            {
                m_startFreq.Value = m_stopFreq.Value - 10.0; //10Hz
                m_startFreqMode.Value = false;
            }
            this.m_midSpanFreq.Value = (m_stopFreq.Value + m_startFreq.Value) / 2.0;
            this.m_span.Value = m_stopFreq.Value - m_startFreq.Value;
			// The index mapping needs trace data; with an empty trace the zoom flags are left
			// untouched.
			if (m_traceX.Value.Length != 0)
			{
				int startPoint = 0;
				int stopPoint = 0;
				// Here a start below the trace maps to index 0 and one above it to -1, while a
				// stop above maps to the last index and one below to -1, so -2 never arises in
				// FirstChange.
				if (m_startFreq.Value < m_traceX.Value[0]) { startPoint = 0; }
				else if (m_startFreq.Value > m_traceX.Value[m_traceX.Value.Length - 1]) { startPoint = -1; }
				else
				{
                    var startFreqArray = m_meas.ResultTraceHolder.RangeStartFreq;
                    var stopFreqArray = m_meas.ResultTraceHolder.RangeStopFreq;
                    var pointsArray = m_meas.ResultTraceHolder.RangePoints;
                    var accPointsArray = m_meas.ResultTraceHolder.RangeAccPoints;

                    // Every range is checked and the last one containing start wins, so a start on
                    // a shared edge takes the later range; if none contains it the index stays 0.
                    for (int i = 0; i < startFreqArray.Length; i++)
                    {
                        if (m_startFreq.Value >= startFreqArray[i] && m_startFreq.Value <= stopFreqArray[i])
                        {
                            // Offset over point spacing, rounded half away from zero, plus earlier
                            // ranges' points; e.g. range 1000–2000 with 11 points and 50
                            // accumulated points puts 1350 at 3.5, rounded to 4, index 54.
                            double index_startpoint = (this.m_startFreq.Value - startFreqArray[i]) / ((stopFreqArray[i] - startFreqArray[i]) / (pointsArray[i] - 1));
                            startPoint = (int)(Math.Round(index_startpoint, MidpointRounding.AwayFromZero) + accPointsArray[i]);
                        }
                    }
                }
				// Stop uses the same range search as start.
				if (m_stopFreq.Value > m_traceX.Value[m_traceX.Value.Length - 1]) { stopPoint = m_traceX.Value.Length - 1; }
				else if (m_stopFreq.Value < m_traceX.Value[0]) { stopPoint = -1; }
				else
				{
                    var startFreqArray = m_meas.ResultTraceHolder.RangeStartFreq;
                    var stopFreqArray = m_meas.ResultTraceHolder.RangeStopFreq;
                    var pointsArray = m_meas.ResultTraceHolder.RangePoints;
                    var accPointsArray = m_meas.ResultTraceHolder.RangeAccPoints;

                    for (int i = 0; i < startFreqArray.Length; i++)
                    {
                        if (m_stopFreq.Value >= startFreqArray[i] && m_stopFreq.Value <= stopFreqArray[i])
                        {
                            double index_stoppoint = (this.m_stopFreq.Value - startFreqArray[i]) / ((stopFreqArray[i] - startFreqArray[i]) / (pointsArray[i] - 1));
                            stopPoint = (int)(Math.Round(index_stoppoint, MidpointRounding.AwayFromZero) + accPointsArray[i]);
                        }
                    }
				}
				// When both indices are outside codes, the zoom counts reset only if the codes are
				// equal, and full zoom is set only when the trace has fewer than 10 points.
				if ((startPoint == -1 && stopPoint == -1) || (startPoint == -2 && stopPoint == -2) || (startPoint == -1 && stopPoint == -2) || (startPoint == -2 && stopPoint == -1))
				{
					if ((startPoint == -1 && stopPoint == -1) || (startPoint == -2 && stopPoint == -2))
					{
						m_markerZoomNum.Value = 0;
						m_signalZoomNum.Value = 0;
					}

					if (m_traceX.Value.Length < 10) { m_markerFullZoom.Value = true; m_signalFullZoom.Value = true; }
					else { m_markerFullZoom.Value = false; m_signalFullZoom.Value = false; }
				}
				else if ((stopPoint - startPoint) <= 10) { m_markerFullZoom.Value = true; m_signalFullZoom.Value = true; }
				else { m_markerFullZoom.Value = false; m_signalFullZoom.Value = false; }
			}
        }
	   
        /// <summary>
        /// Skipped while the measurement is inactive, so mid-span, span and zoom flags are not
        /// updated then.
        /// </summary>
        public override void Adjust()
        {
            if (!m_meas.IsActive)
            {
                return;
            }

            // In stop auto mode stop follows the highest-indexed range whose state is on; with
            // none on, stop is unchanged.
            if(this.m_stopFreqMode.Value)
            {
                for (int i = RangeParameterStateFactory.numberOfRanges - 1; i>=0;i--)
                {
                    if (this.m_rangeState[i].Value)
                    {
                        this.m_stopFreq.Value = this.m_rangeStopFreq[i].Value;
                        break;
                    }
                }
            }
            // Mid-span and span are recomputed from the possibly updated stop; no minimum gap to
            // start is applied here.
            this.m_midSpanFreq.Value = (m_stopFreq.Value + m_startFreq.Value) / 2.0;
            this.m_span.Value = m_stopFreq.Value - m_startFreq.Value;
            if (m_traceX.Value.Length != 0)
            {
                int startPoint = 0;
                int stopPoint = 0;

                // Here the outside codes are -1 for below the first X value and -2 for above the
                // last, for both start and stop.
                if (m_startFreq.Value < m_traceX.Value[0]) { startPoint = -1; }
                else if (m_startFreq.Value > m_traceX.Value[m_traceX.Value.Length - 1]) { startPoint = -2; }
                else
                {
                    var startFreqArray = m_meas.ResultTraceHolder.RangeStartFreq;
                    var stopFreqArray = m_meas.ResultTraceHolder.RangeStopFreq;
                    var pointsArray = m_meas.ResultTraceHolder.RangePoints;
                    var accPointsArray = m_meas.ResultTraceHolder.RangeAccPoints;

                    for (int i = 0; i < startFreqArray.Length; i++)
                    {
                        if (m_startFreq.Value >= startFreqArray[i] && m_startFreq.Value <= stopFreqArray[i])
                        {
                            double index_startpoint = (this.m_startFreq.Value - startFreqArray[i]) / ((stopFreqArray[i] - startFreqArray[i]) / (pointsArray[i] - 1));
                            // Same range search as in FirstChange, here rounding before the
                            // accumulated points are added.
                            startPoint = (int)Math.Round(index_startpoint, MidpointRounding.AwayFromZero) + accPointsArray[i];

                        }
                    }

                }

                if (m_stopFreq.Value > m_traceX.Value[m_traceX.Value.Length - 1]) { stopPoint = -2; }
                else if (m_stopFreq.Value < m_traceX.Value[0]) { stopPoint = -1; }
                else
                {
                    var startFreqArray = m_meas.ResultTraceHolder.RangeStartFreq;
                    var stopFreqArray = m_meas.ResultTraceHolder.RangeStopFreq;
                    var pointsArray = m_meas.ResultTraceHolder.RangePoints;
                    var accPointsArray = m_meas.ResultTraceHolder.RangeAccPoints;

                    for (int i = 0; i < startFreqArray.Length; i++)
                    {
                        if (this.m_stopFreq.Value >= startFreqArray[i] && this.m_stopFreq.Value <= stopFreqArray[i])
                        {
                            double index_stoppoint = (this.m_stopFreq.Value - startFreqArray[i]) / ((stopFreqArray[i] - startFreqArray[i]) / (pointsArray[i] - 1));
                            stopPoint = (int)Math.Round(index_stoppoint, MidpointRounding.AwayFromZero) + accPointsArray[i];

                        }
                    }
                }


                if ((startPoint == -1 && stopPoint == -1) || (startPoint == -2 && stopPoint == -2) || (startPoint == -1 && stopPoint == -2) || (startPoint == -2 && stopPoint == -1))
				{
					// Equal codes mean both ends lie on the same side outside the trace, which
					// resets the marker and signal zoom counts.
					if ((startPoint == -1 && stopPoint == -1) || (startPoint == -2 && stopPoint == -2))
					{
                        this.m_markerZoomNum.Value = 0;
                        this.m_signalZoomNum.Value = 0;
					}
                    if (m_traceX.Value.Length < 10) { m_markerFullZoom.Value = true; m_signalFullZoom.Value = true; }
                    else { m_markerFullZoom.Value = false; m_signalFullZoom.Value = false; }
				}
				else if ((stopPoint - startPoint) <= 10) { m_markerFullZoom.Value = true; m_signalFullZoom.Value = true; }
				else { m_markerFullZoom.Value = false; m_signalFullZoom.Value = false; }
			}
        
        }
        #endregion DataObjDepInfo Override
        #endregion Public Member Functions
    }
}
