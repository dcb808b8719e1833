/*
 * Answers marker queries and runs marker actions for the PFER measurement by mapping marker x
 * positions onto the result traces stored in the data dictionary. The constructor registers the
 * all-off, maximum and minimum SCPI actions. InitializeLocal fetches ResultTraceArray, which every
 * trace lookup indexes, so it must run before any read. GetMarkerXIndex turns a marker position
 * into a point index, using time for the RF envelope and symbols otherwise; the Y readers then
 * index the trace and return NaN when the marker is off or the point falls outside the data. Delta
 * markers subtract the reference marker's value, but only between identical traces or between the
 * two phase error traces.
 */
using System;
using System.Linq;
using BriroDor.Common;
using BriroDor.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.MAC;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Dsp;


namespace BriroDor.Measurements.GmskPfer
{
	/// <summary>
	/// Functional interface from the Marker CCL to the Measurement Application.
	/// This interface lets the Manager know what to read or write.
	/// </summary>
	public class PferMarkerDataHandler : MarkerDataHandlerBase
	{
	    #region Constructors

		/// <summary>
		/// Registers three SCPI actions under the measurement's SCPI name. Max and min are array
		/// actions on a MARKer&lt;12&gt; path, and their delegates take a 1-based marker number;
		/// all off uses an unnumbered &lt;&gt; path.
		/// </summary>
		public PferMarkerDataHandler(int markerCount, PferMeas theMeas ): base(markerCount, theMeas.DataDictionary)
		{
			m_theMeas = theMeas;

			string measName = m_theMeas.ScpiName;

			m_markerAllOff = new ImmediateAction();
			m_markerAllOff.CallbackDelegate = new MarkerAllOffDel( MarkerAllOff );
			theMeas.ScpiExtender.SetImmediateActionCommand(
				m_markerAllOff, ":CALCulate:"+ measName + ":MARKer<>:AOFF");

			m_markerMax = new ImmediateAction();
			m_markerMax.CallbackDelegate = new PeakSearchDelegate(OnMarkerMax);
			m_markerMax.IsArray = true;

			m_markerMin = new ImmediateAction();
			m_markerMin.CallbackDelegate = new PeakSearchDelegate(OnMarkerMin);
			m_markerMin.IsArray = true;

			theMeas.ScpiExtender.SetImmediateActionCommand(
				m_markerMax, ":CALCulate:"+ measName + ":MARKer<12>:MAXimum" );

			theMeas.ScpiExtender.SetImmediateActionCommand(
				m_markerMin, ":CALCulate:"+ measName + ":MARKer<12>:MINimum" );
		}

		/// <summary>
		/// Publishes the three actions under fixed keys and skips any key already present, so
		/// repeated calls add no duplicates.
		/// </summary>
		public void AddImmediateActionsToDictionary(IDataDictionary dictionary)
		{
			if (!dictionary.Contains("PeakSearchAction"))
			{
				dictionary.Add("PeakSearchAction",m_markerMax);
			}
			if (!dictionary.Contains("MinSearchAction"))
			{
				dictionary.Add("MinSearchAction",m_markerMin);
			}
			if(!dictionary.Contains("AllOffAction"))
			{
				dictionary.Add("AllOffAction",m_markerAllOff);
			}
		}
		#endregion

        #region Scpi Commands
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            // This cache stays null until this call; every lookup below indexes it by MarkerTrace
            // value.
            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
        }

        /// <summary>
        /// Returns the raw marker x position, or NaN when the marker is off; unlike
        /// GetMarkerXIndex, it does no range check against the trace.
        /// </summary>
        public double GetMarkerSymbolIndex(int index)
        {                        
            if (GetMarkerState(index))
            {
                // I Q marker display x by symbol                                          
                double loc = GetMarkerAbsXPosition(index);                

                return loc;
            }            

            return double.NaN;
        }

        /// <summary>
        /// Reads the marker's own trace at the point index from GetMarkerXIndex, rounded to the
        /// nearest point, so point 29.6 reads element 30. It returns NaN for an off marker, an
        /// empty trace or an index outside the data.
        /// </summary>
        public override double GetMarkerAbsYPosition( int index )
        {
            SAListValue<double> traceValue = m_resultTraceArray[GetMarkerTrace(index)].Value;
            if (GetMarkerState(index) == false
                || traceValue.Length == 0)
            {
                return double.NaN;
            }
            int idx = (int)System.Math.Round(GetMarkerXIndex(index));
            if (idx < 0 || idx >= traceValue.Length)
            {
                return double.NaN;
            }
            else
            {
                return traceValue[idx];
            }
        }

        /// <summary>
        /// A delta marker on a compatible trace shows its y minus the reference marker's y; any
        /// other marker shows its own y. GetMarkerReference is 1-based, which is why 1 is
        /// subtracted.
        /// </summary>
        public double GetAnnotationYValue(int index)
        {
            int ref_index = GetMarkerReference(index) - 1;
            if (!IsDeltaMaker(index) || !IsDeltaMarkerValid(index, ref_index)) return GetMarkerAbsYPosition(index);
            else return this.GetMarkerAbsYPosition(index) - this.GetMarkerAbsYPosition(ref_index);
        }

        private bool IsDeltaMaker( int index )
        {
            return GetMarkerType(index).Equals( MarkerType.Delta );
        }

        /// <summary>
        /// For I/Q polar markers the SCPI y is the imaginary component. Delta markers subtract the
        /// reference's value only when both are on the same trace or on the two phase error traces,
        /// and return NaN otherwise. Any type other than normal or delta, such as fixed, also gives
        /// NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                if (GetMarkerTrace(index) == (int)MarkerTrace.IQPolar)
                {
                    return GetMarkerComplexImag(index);
                }
                else
                {
                    return GetMarkerAbsYPosition(index);
                }
            }
            else if (IsDeltaMaker(index))
            {
                int mkrReferenceIdx = GetMarkerReference(index) - 1;
                if (GetMarkerTrace(index) == GetMarkerTrace(mkrReferenceIdx))
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.IQPolar)
                    {
                        return GetMarkerComplexImag(index) - GetMarkerComplexImag(mkrReferenceIdx);
                    }
                    else
                    {
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(mkrReferenceIdx);
                    }
                }
                else if (((GetMarkerTrace(index) == (int)MarkerTrace.PhaseErrorWithFreq)
                        && (GetMarkerTrace(mkrReferenceIdx) == (int)MarkerTrace.PhaseError))
                    || ((GetMarkerTrace(index) == (int)MarkerTrace.PhaseError)
                        && (GetMarkerTrace(mkrReferenceIdx) == (int)MarkerTrace.PhaseErrorWithFreq)))
                {
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(mkrReferenceIdx);
                }
                else
                {
                    return double.NaN;
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Delta x is a plain difference of positions; unlike the y side, it does not check whether
        /// the two traces are compatible.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
				return GetMarkerAbsXPosition(index);
            }
            else if (IsDeltaMaker(index))
            {
                int mkrReferenceIdx = GetMarkerReference(index) - 1;
                return (GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(mkrReferenceIdx));
            }
            else
            {
                return double.NaN;
            }            
        }        

        /// <summary>
        /// Converts a marker position into a fractional point index on its trace. For the RF
        /// envelope the index is (x - TraceDelayTime) * Pfer.DEFAULT_SAMPLING_RATE; for other
        /// traces it is (x - 0.5) * 10, so symbol 12.5 gives point 120. Results below 0 or past the
        /// last point return NaN, which callers treat as out of range.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (GetMarkerState(index) == false)
            {
                return double.NaN;
            }

            double totalPoints = m_resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double loc = GetMarkerAbsXPosition(index);
            if (double.IsNaN(loc))
            {
                return double.NaN;
            }
			if (GetMarkerTrace(index)== (int)MarkerTrace.RfEnvelope)
			{
				double traceDelayTime = ((IDoubleParameter)_dataDictionary.SafeGet(NameStringResult.TraceDelayTime)).Value;
				loc -= traceDelayTime;
				loc *= Pfer.DEFAULT_SAMPLING_RATE;
			}
			else
			{
				loc -= PferConstant.IQ_TRACE_OFFSET;
				loc *= PferConstant.IQ_POINTS_PER_SYMBOL;
			}						
            if (loc > totalPoints - 1 || loc < 0)
            {
                return double.NaN;
            }
            return loc;
        }

        /// <summary>
        /// For a normal marker this returns the raw position, provided it maps into the trace.
        /// Every other type takes the delta path and returns the position minus the reference
        /// marker's position. Both point indices are checked against the length of this marker's
        /// trace, not the reference's trace.
        /// </summary>
        public double GetMarkerScpiXSymbol(int index)
        {
            if (GetMarkerState(index) == false)
            {
                return double.NaN;
            }

            double totalPoints = m_resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double loc = GetMarkerAbsXPosition(index);
            double locPoint = GetMarkerXIndex(index);
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                if (double.IsNaN(locPoint) || locPoint > totalPoints - 1 || locPoint < 0)
                {
                    return double.NaN;
                }
                return loc;
            }
            int mkrReferenceIdx = GetMarkerReference(index) - 1;
            double locRef = GetMarkerAbsXPosition(mkrReferenceIdx);
            double locRefPoint = GetMarkerXIndex(mkrReferenceIdx);
            if (double.IsNaN(locPoint) || double.IsNaN(locRefPoint)
                    || locPoint > totalPoints - 1 || locPoint < 0
                    || locRefPoint > totalPoints - 1 || locRefPoint < 0)
            {
                return double.NaN;
            }
            return loc - locRef;
        }

        /// <summary>
        /// Normal markers return their absolute value list and delta markers return an element-wise
        /// difference; any other type gets a two-element NaN list.
        /// </summary>
        public ListValue GetMarkerYList(int index)
	    {
            MarkerType mkrType = GetMarkerType(index);    

            if( mkrType.Equals( MarkerType.Normal ))
            {
			    return GetMarkerAbsYPosList( index );
            }

            else if (IsDeltaMaker(index))
            {                
                return GetMarkerDeltaYPosList(index);
            }

            else
            {
                double[] array = { double.NaN, double.NaN };
                return new ListValue(array);
            }
	    }

        public override ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// Phase error and RF envelope markers yield one value, I/Q polar markers yield real and
        /// imaginary parts, and any other trace yields a single NaN.
        /// </summary>
        public ListValue GetMarkerAbsYPosList(int index)
        {
            int selectedTrace = (int)MarkerTraceDataArray[index].Value;
            double[] yArray;
            switch (selectedTrace)
            {
                case (int)MarkerTrace.PhaseError:                                    
                case (int)MarkerTrace.PhaseErrorWithFreq:
                case (int)MarkerTrace.RfEnvelope:
                {
                    yArray = new double[1];
                    yArray[0] = GetTraceValue(index);
                    break;
                }
                case (int)MarkerTrace.IQPolar:
                {
                    yArray = new double[2];
                    yArray[0] = GetMarkerComplexReal(index);
                    yArray[1] = GetMarkerComplexImag(index);
                    break;
                }
                default:
                {
                    yArray = new double[1];
                    yArray[0] = double.NaN;
                    break;
                }
            }
            return new ListValue(yArray);
        }

        /// <summary>
        /// The subtraction loops over this marker's list length. IsDeltaMarkerValid ensures both
        /// lists have the same length, because compatible traces always land in the same case of
        /// GetMarkerAbsYPosList: one value for either phase error trace, two for I/Q polar.
        /// </summary>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            int refIndex = GetMarkerReference(index) - 1;
            if (IsDeltaMarkerValid(index, refIndex))
            {
                ListValue posY;
                ListValue refY;
                double[] deltaY;

                posY = this.GetMarkerAbsYPosList(index);
                refY = this.GetMarkerAbsYPosList(refIndex);
                deltaY = new double[posY.Length];

                for (int i = 0; i < deltaY.Length; i++)
                {
                    deltaY[i] = (double)posY[i] - (double)refY[i];
                }
                return new ListValue(deltaY);
            }
            else
            {
                double[] yArr = { double.NaN };
                return new ListValue(yArr);            
            }            
        }

        /// <summary>
        /// Traces are compatible when they are the same, or when one is each kind of phase error
        /// trace; so I/Q polar and RF envelope markers pair only with markers on the same trace.
        /// </summary>
        public bool IsDeltaMarkerValid( int index, int refIndex )
        {
            MarkerTrace mkrTrace = (MarkerTrace)MarkerTraceDataArray[index].Value;
            MarkerTrace mkrTraceRef = (MarkerTrace)MarkerTraceDataArray[refIndex].Value;
            if( mkrTrace == mkrTraceRef)
            {
                return true;
            }
            else if ((mkrTrace == MarkerTrace.PhaseError
                      && mkrTraceRef == MarkerTrace.PhaseErrorWithFreq)
                     || (mkrTrace == MarkerTrace.PhaseErrorWithFreq
                         && mkrTraceRef == MarkerTrace.PhaseError))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Takes a marker index and reads the trace selected for it in MarkerTraceDataArray at the
        /// rounded point index, returning NaN outside the trace.
        /// </summary>
        private double GetTraceValue(int traceIndex)
        {
            MarkerTrace selectedTrace = (MarkerTrace)MarkerTraceDataArray[traceIndex].Value;
            SAListValue<double> traceValue = m_resultTraceArray[(int)selectedTrace].Value;

            int idx = (int)System.Math.Round(GetMarkerXIndex(traceIndex));
            if (idx < 0 || idx >= traceValue.Length)
            {
                return double.NaN;
            }
            else
            {
                return traceValue[idx];
            }
        }

        /// <summary>
        /// Looks up a value by trace and raw point index with bounds checking; no marker state is
        /// involved.
        /// </summary>
        public double GetTraceValue( MarkerTrace mkrTrace, int dataIndex )
        {
            int traceIndex = (int)(mkrTrace);
            SAListValue<double> traceValue = m_resultTraceArray[traceIndex].Value;

            if ( dataIndex < 0 || dataIndex >= traceValue.Length)
            {
                return double.NaN;
            }
            else
            {
                return traceValue[dataIndex];
            }
        }

        /// <summary>
        /// The I/Q polar trace stores real and imaginary values in interleaved pairs, real at even
        /// elements and imaginary at the following odd element. So symbol 3.5 maps to point 30 and
        /// reads element 60 here and element 61 in GetMarkerComplexImag. This always reads the I/Q
        /// polar trace, whichever trace the marker is on, and does not check marker state.
        /// </summary>
        public double GetMarkerComplexReal( int traceIndex )
        {
            double loc = GetMarkerAbsXPosition(traceIndex);
            int idx = ((int)Math.Round((loc - PferConstant.IQ_TRACE_OFFSET) * PferConstant.IQ_POINTS_PER_SYMBOL)) * 2;
            SAListValue<double> traceValue = m_resultTraceArray[(int)MarkerTrace.IQPolar].Value;
            if (idx < 0 || idx >= traceValue.Length)
            {
                return double.NaN;
            }
            else
            {
                return traceValue[idx];
            }
        }

        public double GetMarkerComplexImag(int traceIndex)
        {
            double loc = GetMarkerAbsXPosition(traceIndex);
            int idx = (((int)Math.Round((loc - PferConstant.IQ_TRACE_OFFSET) * PferConstant.IQ_POINTS_PER_SYMBOL)) * 2)+1;
            SAListValue<double> traceValue = m_resultTraceArray[(int)MarkerTrace.IQPolar].Value;
            if (idx < 0 || idx >= traceValue.Length)
            {
                return double.NaN;
            }
            else
            {
                return traceValue[idx];
            }
        }

        public int GetTraceLength(MarkerTrace mkrTrace)
        {
            int traceIndex = (int)(mkrTrace);

            int size = m_resultTraceArray[traceIndex].Value.Length;
            return size;
        }        

        private MarkerTrace GetTraceSelected()
        {
            MarkerTrace selectedTrace = (MarkerTrace)MarkerTraceDataArray[SelectedMarker.Value - 1].Value;            
            return selectedTrace;
        }

        /// <summary>
        /// Moves a marker to the maximum or minimum of its own trace; fixed markers and I/Q polar
        /// markers are left where they are. The found point index is converted back to x units by
        /// inverting GetMarkerXIndex. For the RF envelope that is idx / sampling rate +
        /// TraceDelayTime; otherwise it is idx / 10 + 0.5, so point 30 becomes symbol 3.5.
        /// </summary>
        private void JumpMarkerToPeak(int markerIndex, MarkerPeakSearchType type)
        {
            if ((MarkerType)MarkerTypeDataArray[markerIndex - 1].Value != MarkerType.Fixed
                && !MarkerTraceDataArray[markerIndex - 1].Value.Equals(MarkerTrace.IQPolar))
            {
                int searchStartPoint = (int)GetMarkerAbsXPosition(markerIndex - 1);
                // The trace searched is the one belonging to the marker being moved.
                int traceIdx = (int)GetMarkerTrace(markerIndex - 1);

                // The trace is copied into m_peakSearchTrace, passed by ref, and the search runs
                // on that copy.
                WcdmaCommonUtil.CopyToArray(m_resultTraceArray[traceIdx].Value, ref m_peakSearchTrace);

                int idx;
                double loc;
                if (GetMarkerTrace(markerIndex - 1) == (int)MarkerTrace.RfEnvelope)
                {
                    idx = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, searchStartPoint, true);
                    double traceDelayTime = ((IDoubleParameter)_dataDictionary.SafeGet(NameStringResult.TraceDelayTime)).Value;
                    loc = ((double)idx) / Pfer.DEFAULT_SAMPLING_RATE;
                    loc += traceDelayTime;
                }
                else
                {
                    idx = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, searchStartPoint, false);
                    loc = ((double)idx) / PferConstant.IQ_POINTS_PER_SYMBOL;
                    loc += PferConstant.IQ_TRACE_OFFSET;
                }
                this.SetMarkerAbsXPosition(markerIndex - 1, loc);
            }
        }

        /// <summary>
        /// markerIndex is 1-based. A fixed marker is first switched to normal so that the type
        /// check in JumpMarkerToPeak lets it move.
        /// </summary>
        public void OnMarkerMax(int markerIndex)
        {
            if ((MarkerType)MarkerTypeDataArray[markerIndex - 1].Value == MarkerType.Fixed)
            {
                MarkerTypeDataArray[markerIndex - 1].Value = MarkerType.Normal;
            }

            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Max);
        }

        public void OnMarkerMin(int markerIndex)
        {
            if ((MarkerType)MarkerTypeDataArray[markerIndex - 1].Value == MarkerType.Fixed)
            {
                MarkerTypeDataArray[markerIndex - 1].Value = MarkerType.Normal;
            }

            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Min);
        }

		/// <summary>
		/// Target of the all-off SCPI action registered in the constructor; it only defers to the
		/// base behaviour.
		/// </summary>
		public override void MarkerAllOff()
		{
			base.MarkerAllOff();
		}
        #endregion

        #region Implementation
		internal delegate void MarkerAllOffDel();        

        PferMeas m_theMeas; //  measurement

        SAListParameterArray<double> m_resultTraceArray;

        /// <summary>
        /// Scratch copy of a trace, shared by the max and min searches.
        /// </summary>
        double[] m_peakSearchTrace;

        #region Action handlers
        internal delegate void PeakSearchDelegate(int markerNum);
        ImmediateAction m_markerMax , m_markerMin;
		ImmediateAction m_markerAllOff;
        #endregion
        #endregion //Implementation
    }
}
