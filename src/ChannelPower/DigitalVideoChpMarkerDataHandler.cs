using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Marker Data Handler to manage all of the dependency list for digital video channel power
    /// </summary>
    public class DigitalVideoChpMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Offset in Hz (500 kHz). It is subtracted from the right shoulder's start frequency and
        /// added to each shoulder's half-width in GetMarkerXStep, so both must use the same value.
        /// </summary>
        private const double REDUNDANCY_DVBTH_SHOULDERATTEN = 500 * 1e3;
        private MeasMode m_measMode;

        /// <summary>
        /// Number of markers this handler exposes. Marker numbers passed in from outside are
        /// 1-based, so valid values are 1 to 12.
        /// </summary>
        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// Modes for GetPeakIndex. Only AllMin searches for a minimum. The Next* modes look for the
        /// highest point strictly below the current marker's level.
        /// </summary>
        public enum MarkerNextPeakSearchMode : int
        {
            AllMax = 0,
            AllMin = 1,
            NextAll = 2,
            NextRight = 3,
            NextLeft = 4,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="measMode">Measurement mode</param>
        /// <param name="markerCount">#of markers to be supported</param>
        /// <param name="dic">Base data dictionary to pull all dependencies</param>
        public DigitalVideoChpMarkerDataHandler(MeasMode measMode, int markerCount, IDataDictionary dic)
        : base(markerCount, dic)
        {
            m_measMode = measMode;
        }

        /// <summary>
        /// Adds a handler for trace-selection changes on top of the base events, so a marker's X
        /// moves to that trace's default position when its trace is switched.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _eventConnectionManager.Add(MarkerTraceDataArray,
                new EventHandler(MarkerTraceValueChanged));
        }

        /// <summary>
        /// RF Spectrum Trace: Center Frequency
        /// Left Shoulder Attenuation Trace: Center Frequency - Span / 2
        /// Right Shoulder Attenuation Trace: Center Frequency + Shoulder Bandwidth / 2 - Redundancy
        /// </summary>
        /// <returns></returns>
        protected override double MarkerDefaultPosition()
        {
            var cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var sweeppt = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            var usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            var redundancy = REDUNDANCY_DVBTH_SHOULDERATTEN;

            // SelectedMarker is 1-based, while the marker arrays are 0-based.
            int traceType = GetMarkerTrace(SelectedMarker.Value - 1);            
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType;

            double markerDefaultPosition = Double.NaN;
            switch ((ChpMarkerTrace4)traceTypeEnum)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    markerDefaultPosition = cf.Value;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    markerDefaultPosition = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    markerDefaultPosition = cf.Value + usefulSignalBW.Value / 2 - redundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    markerDefaultPosition = cf.Value;
                    break;
                default:
                    markerDefaultPosition = Double.NaN;
                    break;
            }
            return markerDefaultPosition;
        }

        
        /// <summary>
        /// Absolute markers report their frequency. Delta markers report the frequency difference
        /// to their reference marker. Any other marker type gives NaN.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.MeasMarker)
            {
                return GetMarkerAbsXPosition(index);
            }
            else if (GetMarkerType(index) == MarkerType.MeasDeltaMarker)
            {
                // The reference number is 1-based, so it is shifted to index the 0-based arrays.
                int reference = GetMarkerReference(index) - 1;

                IEnumParameter traceType = MarkerTraceDataArray[index];
                IEnumParameter traceRefType = MarkerTraceDataArray[reference];
                ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType.Value;
                ChpMarkerTrace4 traceRefTypeEnum = (ChpMarkerTrace4)traceRefType.Value;

                // Each trace has its own frequency origin, so a delta is only reported when the
                // marker and its reference are on the same trace. Otherwise the result is NaN.
                if (CheckXDiffMarkerValid(traceTypeEnum, traceRefTypeEnum))
                {
                    // displayed Marker + reference Marker positions
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(reference);
                }
                else
                {
                    return Double.NaN;
                }
            }
            else
            {
                return Double.NaN;
            }

        }

        /// <summary>
        /// Peak-to-peak markers have no single point index. For other markers the index is
        /// recomputed from the absolute X first, so it follows the latest frequency settings.
        /// </summary>
        public override double GetMarkerXIndex(int index) 
        {
            if(GetMarkerType(index)  == MarkerType.MeasPeakToPeakMarker)
                return Double.NaN;

            UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);

            return MarkerXIndexDataArray[index].Value;
        }

        /// <summary>
        /// Converts a point index to a frequency on the marker's trace: left edge + xStep * xIndex.
        /// Example: CF 600 MHz, span 8 MHz, 1001 points: xStep = 8 kHz, so index 500 gives 596 + 4
        /// = 600 MHz.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            var cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var sweeppt = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            var usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            var redundancy = REDUNDANCY_DVBTH_SHOULDERATTEN;
            
            double leftViewEdgeFreq = Double.NaN;
            
            // Points are spread over sweep points - 1 intervals. With one sweep point this divides
            // by zero and xStep becomes infinity.
            double xStep = span.Value / (sweeppt.Value - 1);           
            IEnumParameter traceType = MarkerTraceDataArray[markerIndex];
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType.Value;

            double viewEdgeFreq = Double.NaN;

            switch (traceTypeEnum)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    leftViewEdgeFreq = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    leftViewEdgeFreq = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    leftViewEdgeFreq = cf.Value + usefulSignalBW.Value / 2 - redundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    leftViewEdgeFreq = cf.Value - span.Value / 2;
                    break;
                default:
                    break;
            }

            // For an unknown trace the left edge stays NaN, so the result is NaN.
            viewEdgeFreq = leftViewEdgeFreq + xStep * xIndex;

            return viewEdgeFreq;
        }


        /// <summary>
        /// Resets the marker's X to the default position for its current trace. The formulas must
        /// stay the same as those in MarkerDefaultPosition and InitializeXArrayFromMarkerTrace. An
        /// unknown trace leaves X unchanged.
        /// </summary>
        public void UpdateXArrayFromMarkerTrace(int index)
        {
            var cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            var redundancy = REDUNDANCY_DVBTH_SHOULDERATTEN;
            IEnumParameter traceType = MarkerTraceDataArray[index];

            switch ((ChpMarkerTrace4)traceType.Value)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    MarkerXDataArray[index].Value = cf.Value;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    MarkerXDataArray[index].Value = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    MarkerXDataArray[index].Value = cf.Value + usefulSignalBW.Value / 2 - redundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    MarkerXDataArray[index].Value = cf.Value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same placement as UpdateXArrayFromMarkerTrace. It is used when a marker is switched on.
        /// </summary>
        public void InitializeXArrayFromMarkerTrace(int index)
        {
            IEnumParameter traceType = MarkerTraceDataArray[index];
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType.Value;
            var cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            var redundancy = REDUNDANCY_DVBTH_SHOULDERATTEN;

            switch (traceTypeEnum)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    MarkerXDataArray[index].Value = cf.Value;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    MarkerXDataArray[index].Value = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    MarkerXDataArray[index].Value = cf.Value + usefulSignalBW.Value / 2 - redundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    MarkerXDataArray[index].Value = cf.Value;
                    break;
                default:
                    break;
            }
        }
        private double TraceIndexFromAbsX(ChpMarkerTrace4 trace, double absX)
        {
            double traceIndex = 0;
            return traceIndex;
        }

        /// <summary>
        /// Coarse step is one tenth of the visible width of the trace. For the shoulder traces that
        /// width is half of (span - useful BW) plus the 500 kHz offset. Example: span 10 MHz, BW
        /// 7.6 MHz: (1.2 + 0.5) / 10 = 170 kHz.
        /// </summary>
        public double GetMarkerXStep()
        {
            int index = SelectedMarker.Value - 1;
            IEnumParameter traceType = MarkerTraceDataArray[index];
            var trace = (ChpMarkerTrace4)traceType.Value;
            var cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            var redundancy = REDUNDANCY_DVBTH_SHOULDERATTEN;
            // Placeholder only; every switch branch overwrites it.
            double ret = 1.0e3;

            switch (trace)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    ret = span.Value / 10.0;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    ret = ((span.Value - usefulSignalBW.Value) / 2 + redundancy) / 10.0;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    ret = ((span.Value - usefulSignalBW.Value) / 2 + redundancy) / 10.0;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    ret = span.Value / 10.0;
                    break;
                default:
                    ret = span.Value / 10.0;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Fine step equals one trace point: span / (points - 1). Example: 8 MHz over 1001 points
        /// gives 8 kHz.
        /// </summary>
        public double GetMarkerXRpgStep()
        {
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var sweeppt = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            double xStep = span.Value / (sweeppt.Value - 1);
            return xStep;
        }
        
        #region MarkerTable Y Value

        /// <summary>
        /// Reads the Y value at the marker's stored point index from the trace it is on. The stored
        /// index is not refreshed here, so it reflects the last X update.
        /// </summary>
        public double GetMarkerAbsYValue(int index)
        {
            var mainViewTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            var leftViewTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("DVBTHLeftViewShoulderTrace");
            var rightViewTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("DVBTHRightViewShoulderTrace");
            // The spectrum-with-mask view reads the same result trace as the RF spectrum.
            var spectrumMaskTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            var mainViewTraceData = mainViewTrace[0];
            var leftViewTraceData = leftViewTrace[0];
            var rightViewTraceData = rightViewTrace[0];
            var spectrumMaskData = spectrumMaskTrace[0];

            IEnumParameter traceType = MarkerTraceDataArray[index];
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType.Value;

            // The stored index is truncated to int. An index outside the trace is turned into NaN
            // by CheckTraceLengthAndGetData.
            int markerXIndex = (int)MarkerXIndexDataArray[index].Value;

            double ret;
            switch (traceTypeEnum)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    ret = DigitalVideoChpMarkerDataHandler.CheckTraceLengthAndGetData(mainViewTraceData.Value, markerXIndex);
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    ret = DigitalVideoChpMarkerDataHandler.CheckTraceLengthAndGetData(leftViewTraceData.Value, markerXIndex);
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    ret = DigitalVideoChpMarkerDataHandler.CheckTraceLengthAndGetData(rightViewTraceData.Value, markerXIndex);
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    ret = DigitalVideoChpMarkerDataHandler.CheckTraceLengthAndGetData(spectrumMaskData.Value, markerXIndex);
                    break;
                default:
                    ret = Double.NaN;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns NaN instead of throwing when the index is negative or past the end, for example
        /// before the first sweep has filled the trace.
        /// </summary>
        private static double CheckTraceLengthAndGetData(Keysight.Ccl.Api.UI.ListValue trace, int index)
        {
            double ret = Double.NaN;
            
            if (index < trace.Length && index >= 0)
            {
                ret = Convert.ToDouble(trace[index]);
            }
            else
            {
                ret = Double.NaN;
            }
            
            return ret;
        }

        /// <summary>
        /// Y difference between the marker and its reference. It is only defined when both are on
        /// the same trace; otherwise it is NaN.
        /// </summary>
        public double GetMarkerDeltaYValue(int index)
        {
            int reference = GetMarkerReference(index) - 1;

            IEnumParameter traceType = MarkerTraceDataArray[index];
            IEnumParameter traceRefType = MarkerTraceDataArray[reference];
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType.Value;
            ChpMarkerTrace4 traceRefTypeEnum = (ChpMarkerTrace4)traceRefType.Value;

            if (CheckYDiffMarkerValid(traceTypeEnum, traceRefTypeEnum))
            {
                double absY = Double.NaN;
                double absYRef = Double.NaN;
                double diffY = Double.NaN;
                
                absY = GetMarkerAbsYValue(index);
                absYRef = GetMarkerAbsYValue(reference);
                diffY = absY - absYRef;
                return diffY;
            }
            else
            {
                return Double.NaN;
            }
            
        }

        /// <summary>
        /// Absolute markers give their level, delta markers give the level difference, and any
        /// other type gives NaN.
        /// </summary>
        public double GetMarkerYList(int index)
        {
            if (GetMarkerType(index).Equals(MarkerType.MeasMarker))
            {
                return GetMarkerAbsYValue(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.MeasDeltaMarker))
            {
                return GetMarkerDeltaYValue(index);
            }
            else
            {
                return Double.NaN;
            }
        }

        public override double GetMarkerScpiY(int index)
        {
            return GetMarkerYList(index);
        }

        public override Keysight.Ccl.Api.UI.ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }
        #endregion        

        /// <summary>
        /// A delta is valid only when both markers are on the same trace. An unknown trace is never
        /// valid.
        /// </summary>
        private bool CheckXDiffMarkerValid(ChpMarkerTrace4 traceType, ChpMarkerTrace4 refTraceType)
        {
            bool markerValid = false;
            switch (traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    if (refTraceType == ChpMarkerTrace4.RFSpectrum)
                        markerValid = true;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    if (refTraceType == ChpMarkerTrace4.LeftShouAtten)
                        markerValid = true;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    if (refTraceType == ChpMarkerTrace4.RightShouAtten)
                        markerValid = true;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    if (refTraceType == ChpMarkerTrace4.SpecWithMask)
                        markerValid = true;
                    break;
                default:
                    markerValid = false;
                    break;
            }
            return markerValid;
        }


        /// <summary>
        /// Same rule as CheckXDiffMarkerValid, applied to Y values.
        /// </summary>
        private bool CheckYDiffMarkerValid(ChpMarkerTrace4 traceType, ChpMarkerTrace4 refTraceType)
        {
            bool markerValid = false;
            switch (traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    if (refTraceType == ChpMarkerTrace4.RFSpectrum)
                        markerValid = true;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    if (refTraceType == ChpMarkerTrace4.LeftShouAtten)
                        markerValid = true;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    if (refTraceType == ChpMarkerTrace4.RightShouAtten)
                        markerValid = true;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    if (refTraceType == ChpMarkerTrace4.SpecWithMask)
                        markerValid = true;
                    break;
                default:
                    markerValid = false;
                    break;
            }
            return markerValid;
        }

        
        /// <summary>
        /// PeakSearchMax
        /// This method, called by the SL actions, peak searches for the max value on a marker trace.
        /// The trace that was searched is determined by the value of the IterParameter: "selectedTrace"
        /// The results of the peak search are stored in the primitive parameter for the selected marker trace.  
        /// </summary>
        public void PeakSearchMax(int selectedMkr)
        {
            // If the selected marker is not enabled, we must enable it first
            if (GetMarkerState(selectedMkr - 1) == false)
            {
                ((IParameter<bool>)MarkerStateDataArray[selectedMkr - 1]).Value = true;
            }
            // Start position is ignored by AllMax mode, which always scans the whole trace.
            int startSearchPos = 0; // No offset required for the Marker Peak Search
            PeakSearch(selectedMkr, startSearchPos, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// PeakSearchNext
        /// This method, called by the SL action, peak searches the nearest value to the current value of the selected
        /// Marker.  The trace is determined by the value of the IterParameter: "selectedTrace".
        /// The results of the peak search are stored in the primitive parameter of the selected marker trace.  
        /// </summary>
        public void PeakSearchNext(int markNum) 
        {
            // If the selected marker is not enabled, we must enable it first
            if (GetMarkerState(markNum - 1)  == false)
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }

            // A NaN position means the marker has no defined X, so no search is run.
            double curPosAbsX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(curPosAbsX)) return;

            ChpMarkerTrace4 trace = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            // The point index is rounded before searching. Next-peak uses it as the reference
            // level and boundary.
            double traceIndex = TraceIndexFromAbsX(trace, curPosAbsX);

            // Perform a peak search.
            PeakSearch(markNum, (int)Math.Round(traceIndex), MarkerNextPeakSearchMode.NextAll);
        }

        public void PeakSearchNextRight(int markNum)
        {
            // If the selected marker is not enabled, we must enable it first
            if (GetMarkerState(markNum - 1) == false)
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }

            // Same guard as PeakSearchNext.
            double curPosAbsX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(curPosAbsX)) return;

            ChpMarkerTrace4 trace = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            double traceIndex = TraceIndexFromAbsX(trace, curPosAbsX);

            // Perform a peak search.
            PeakSearch(markNum, (int)Math.Round(traceIndex), MarkerNextPeakSearchMode.NextRight);
        }

        public void PeakSearchNextLeft(int markNum)
        {
            // If the selected marker is not enabled, we must enable it first
            if (GetMarkerState(markNum - 1) == false)
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }

            // Same guard as PeakSearchNext.
            double curPosAbsX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(curPosAbsX)) return;

            ChpMarkerTrace4 trace = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            double traceIndex = TraceIndexFromAbsX(trace, curPosAbsX);

            // Perform a peak search.
            PeakSearch(markNum, (int)Math.Round(traceIndex), MarkerNextPeakSearchMode.NextLeft);
        }



        /// <summary>
        /// PeakSearchMin
        /// This method, called by the SL action, peak searches the minimum value in the trace over the entire sweep
        /// range.  The trace is determined by the value of the IterParameter: "selectedTrace".  
        /// The results of the peak search are stored in the primitive parameter of the selected marker trace.  
        /// </summary>     
        public void PeakSearchMin(int markNum)
        {
            // If the selected marker is not enabled, we must enable it first
            if (GetMarkerState(markNum - 1) == false)
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }

            // Start position is ignored by AllMin mode, which always scans the whole trace.
            int startSearchPos = 0; // No offset required for the Marker Peak Search

            // Perform a peak search.
            PeakSearch(markNum, startSearchPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// PeakSearchPkToPk
        /// This method is invoked from SL for PeakToPeak Marker Functionality.
        /// This method, called by the SL actions, peak searches the maximum and minimum values on a marker trace.
        /// The trace that was searched is determined by the value of the IterParameter: "selectedTrace"
        /// The results of the peak search are stored in the primitive parameter for the selected marker trace.  
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            ((IDataObject)MarkerTypeDataArray[markNum - 1]).Value = MarkerDepInfos.MarkerType.MeasDeltaMarker;
            // The reference is moved onto the marker's trace before searching, so the delta checks
            // accept the pair. The type is set to delta first so the marker reads as a difference.
            int refMkr = GetMarkerReference(markNum - 1);
            ((IDataObject)MarkerTraceDataArray[refMkr - 1]).Value = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            // Order matters: the reference takes the maximum and this marker takes the minimum, so
            // the delta reads minimum minus maximum.
            PeakSearchMax(refMkr);
            PeakSearchMin(markNum);
        }

        /// <summary>
        /// PeakSearch 
        /// This method peak searches for the max or min value of a marker trace.  The trace that should be peak
        /// searched is determined by the value of the IterParameter: "selectedTrace".  The value of the marker
        /// can be constrained to be past a given position through the startSearchPos parameter.  The peak search 
        /// result is stored in the associated primitive parameter.  
        /// </summary>
        private void PeakSearch(int selectedMkr, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            // selectedMkr is 1-based. The trace decides which result array is searched; the mask
            // view searches the main result trace.
            int traceType = GetMarkerTrace(selectedMkr-1);
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType;
            SAListParameterArray<float> currentResultTrace = null;
            switch (traceTypeEnum)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    currentResultTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    currentResultTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("DVBTHLeftViewShoulderTrace");
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    currentResultTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("DVBTHRightViewShoulderTrace");
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    currentResultTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
                    break;
                default:
                    break;
            }

            int resultTraceIndex = GetResultTraceIndex(selectedMkr-1);

            Keysight.Ccl.Api.UI.ListValue traceDataVal = currentResultTrace[resultTraceIndex].Value;


            // Call the function to find the peak
            double peakIndex = GetPeakIndex(markPos, searchMode, traceDataVal);

            // Set the position parameter that is associated with the selected marker trace
            // list based marker
            MarkerXIndexDataArray[selectedMkr - 1].Value = peakIndex;
        }

        private int GetResultTraceIndex(int index)
        {
            int resultTraceIndex = 0;
            return resultTraceIndex;
        }

        /// <summary>
        /// Returns a point index. In max modes a point must be strictly above the best so far and
        /// strictly below nextBoundValue, so the first of several equal points wins and points
        /// level with the current marker are skipped. If nothing qualifies, the current index is
        /// kept.
        /// </summary>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, Keysight.Ccl.Api.UI.ListValue trace)
        {
            // An empty or null trace gives point 0.
            if (null == trace || trace.Length == 0) return 0;
            if (index >= trace.Length) return trace.Length;
            // Negative start indices are treated as point 0.
            if (index < 0) return 0;

            int start = 0;
            
            int stop = 0;
            double peakValue = 0;
            double nextBoundValue = 0;
            bool searchForMinValue = false;

            // Set the default values based on the mode
            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    // We start searching for a peak at the beginning of the trace (startSearchPos = 0)
                    start = 0;
                    // We stop searching for a peak at the end of the trace (stopSearchPos = _numberOfPoints)
                    stop = trace.Length;
                    // We are looking for a peak analysis Max or Right so for arry points greater than next bound.
                    nextBoundValue = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.AllMin:
                    // nextBoundValue is not used in the minimum branch.
                    searchForMinValue = true;
                    // We start searching for a peak at the beginning of the trace (startSearchPos = 0)
                    start = 0;
                    // We stop searching for a peak at the end of the trace (stopSearchPos = _numberOfPoints)
                    stop = trace.Length;
                    // We are looking for a peak analysis Min or Left so for arry points less than next bound.
                    nextBoundValue = double.MaxValue;
                    break;

                // Scans the whole trace for the highest point strictly below the current level.
                // This is the next-lower peak, not the nearest in frequency.
                case MarkerNextPeakSearchMode.NextAll:
                    // We start searching for a peak at the beginning of the trace (startSearchPos = 0)
                    start = 0;
                    // We stop searching for a peak at the end of the trace (stopSearchPos = _numberOfPoints)
                    stop = trace.Length;
                    // We are looking for a peak nearest to value of current position
                    nextBoundValue = Convert.ToDouble(trace[index]);
                    break;
                // The current point is excluded; only points to its right are searched.
                case MarkerNextPeakSearchMode.NextRight:
                    // We start searching for a peak next position of current value
                    start = index + 1;
                    // We stop searching for a peak at the end of the trace (stopSearchPos = _numberOfPoints)
                    stop = trace.Length;
                    // We are looking for a peak nearest to value of current position
                    nextBoundValue = Convert.ToDouble(trace[index]);
                    break;
                // stop is exclusive, so the current point and everything to its right are
                // excluded.
                case MarkerNextPeakSearchMode.NextLeft:
                    // We start searching for a peak at the start of the trace
                    start = 0;
                    // We stop searching for a peak at the previous position of current value
                    stop = index;
                    // We are looking for a peak nearest to value of current position
                    nextBoundValue = Convert.ToDouble(trace[index]);
                    break;
            }

            // This tracks where we found the peak value
            int peakIndex = index;

            // We are searching for the minimum Y value
            if (searchForMinValue)
            {
                // Choose a very large value to start off our comparisons
                // This way our minY is garuanteed to be below the first
                // data point we find in the search
                peakValue = double.MaxValue;

                // Loop through all the Y values starting from our default start
                // position and tracking the min value we find
                for (int i = start; i < stop; i++)
                {
                    // Strict less-than keeps the first of several equal minima.
                    if (Convert.ToDouble(trace[i]) < peakValue)
                    {
                        peakIndex = i;
                        peakValue = Convert.ToDouble(trace[i]);
                    }
                }
            }
            // We are searching for the maximum Y value
            else
            {
                // Choose a very smal value to start off our comparisons
                // This way our maxY is garuanteed to be above the first
                // data point we find in the search
                peakValue = double.MinValue;

                for (int i = start; i < stop; i++)
                {
                    if (Convert.ToDouble(trace[i]) > peakValue && Convert.ToDouble(trace[i]) < nextBoundValue)
                    {
                        peakIndex = i;
                        peakValue = Convert.ToDouble(trace[i]);
                    }
                }
            }

            return peakIndex;
        }


        #region override

        /// <summary>
        /// Some parameters like MarkerAbsX has to be updated based on the marker trace selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            // Sender is one element of the state array; its position gives the 0-based marker
            // index.
            int index = MarkerStateDataArray.FindIndex(sender);

            // Only when the user changes the marker state from "OFF" to "ON" we will update
            // the marker X, the same logic that PC/EXP uses.
            if (MarkerStateDataArray[index].PreviousValue == false)
            {
                // X is reset before the base handler runs, so the base sees the trace's default
                // position rather than a stale one. This happens only on an off-to-on change.
                InitializeXArrayFromMarkerTrace(index);
            }

            base.MarkerStateValueChanged(sender, args);
        }

        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            // The base handler runs first so the absolute X is current before it is turned into a
            // point index.
            base.MarkerXDataTouchedOrChanged(sender, args);
            int index = MarkerXDataArray.FindIndex(sender);
            if (GetMarkerType(index).Equals(MarkerType.MeasDeltaMarker))
            {
                int refmkr = GetMarkerReference(index) - 1;
                // The reference's index is refreshed as well, so delta readings compare points
                // taken under the same settings.
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(refmkr);
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            }
            else
            {
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            }
        }

        /// <summary>
        /// Inverse of MarkerAbsXFromXIndex: index = (absX - left edge) / xStep, truncated toward
        /// zero. Example: 600.0123 MHz, edge 596 MHz, step 8 kHz: 501.54 gives 501. Offsets just
        /// left of the edge also truncate to 0.
        /// </summary>
        private void UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(int index)
        {
            var cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            var sweeppt = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            var usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            var redundancy = REDUNDANCY_DVBTH_SHOULDERATTEN;

            double leftViewEdgeFreq = Double.NaN;

            double xStep = span.Value / (sweeppt.Value - 1);
            double markerAbsX = MarkerAbsXArray[index].Value;
            int traceType = GetMarkerTrace(index);
            ChpMarkerTrace4 traceTypeEnum = (ChpMarkerTrace4)traceType;

            switch ((ChpMarkerTrace4)traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    leftViewEdgeFreq = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    leftViewEdgeFreq = cf.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    leftViewEdgeFreq = cf.Value + usefulSignalBW.Value / 2 - redundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    leftViewEdgeFreq = cf.Value - span.Value / 2;
                    break;
                default:
                    break;
            }

            var tempx = (markerAbsX - leftViewEdgeFreq);
            // A NaN or out-of-range result from the int cast is not checked here. Out-of-range
            // indices read as NaN in GetMarkerAbsYValue.
            var index1 = (int)(tempx / xStep);
            var idx = index1;

            MarkerXIndexDataArray[index].Value = idx;

            if (MarkerCoupling != null && MarkerCoupling.Value)
            {
                for (int j = 0; j < _numOfMarkers; j++)
                {
                    if (j != index)
                    {
                        traceType = GetMarkerTrace(j);
                        traceTypeEnum = (ChpMarkerTrace4)traceType;
                   }
                }
            }
        }
        /// <summary>
        /// Some parameters like MarkerAbsX has to be updated based on the marker trace selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            // Sender is the changed trace-selection element; its position gives the marker whose X
            // is reset.
            int index = MarkerTraceDataArray.FindIndex(sender);
            UpdateXArrayFromMarkerTrace(index);
        }

        /// <summary>
        /// Returns the stored X as set, without converting it through the point grid.
        /// </summary>
        public double GetMarkerXData(int index)
        {
            return this.MarkerXDataArray[index].Value;
        }
        #endregion
    }
}
