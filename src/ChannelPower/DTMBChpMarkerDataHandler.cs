/*
 * Maps chart markers onto the four DTMB channel-power trace kinds (full RF spectrum, left and
 * right shoulder-attenuation views, spectrum with mask) and turns between absolute frequency,
 * sweep-point index and trace amplitude for each. Every frequency-to-index calculation reads
 * center frequency, span, sweep-point count and useful-signal bandwidth from the shared data
 * dictionary, so results follow the current settings. Marker X position lives in MarkerXDataArray
 * and the point index in MarkerXIndexDataArray. The change handlers and GetMarkerXIndex refresh
 * the index from the absolute X before the Y readers and the SCPI getters use it. Peak searches
 * write their result straight into the index array.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Marker handler for DTMB channel power in which each marker's trace enum selects both the
    /// frequency origin of its X axis and the result trace its Y value is read from.
    /// </summary>
    public class DTMBChpMarkerDataHandler : MarkerDataHandlerBase
    {
        public static readonly int MARKER_NUM = 12;
        /// <summary>
        /// Offset in Hz that is subtracted from the upper edge of the useful signal (center +
        /// bandwidth/2) to give the first frequency of the right shoulder view, and that widens the
        /// shoulder coarse step.
        /// </summary>
        private const double REDUNDANCY_DTMB_SHOULDERATTEN = 500000; //Hz
        private MeasMode m_measMode;

        /// <summary>
        /// Marker number and data dictionary go to the base class. The measurement mode is only
        /// stored here.
        /// </summary>
        public DTMBChpMarkerDataHandler(MeasMode measMode,
            int markerCount,
            IDataDictionary dic)
            : base(markerCount, dic)
        {
            m_measMode = measMode;
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Hooks trace changes so that a marker moved to another trace jumps to that trace's
            // default frequency; see MarkerTraceValueChanged.
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
        }

        /// <summary>
        /// Gives the start frequency for the selected marker from its trace kind. With center 600
        /// MHz, span 10 MHz and useful bandwidth 8 MHz, spectrum and mask markers start at 600 MHz,
        /// left shoulder at 595 MHz (left span edge) and right shoulder at 600 + 4 - 0.5 = 603.5
        /// MHz.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IIntParameter sweepPointCount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            IFrequencyParameter usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            double shouAttenRedundancy = REDUNDANCY_DTMB_SHOULDERATTEN;
            // SelectedMarker is 1-based while the trace lookup takes a 0-based index.
            int trace = GetMarkerTrace(SelectedMarker.Value - 1);
            ChpMarkerTrace4 traceType = (ChpMarkerTrace4)trace;
            double retVal = double.NaN;
            switch (traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    retVal = centerFreq.Value;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    retVal = centerFreq.Value - (span.Value / 2);
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    retVal = (centerFreq.Value + (usefulSignalBW.Value / 2)) - shouAttenRedundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    retVal = centerFreq.Value;
                    break;
                // A trace value outside the four known kinds yields NaN rather than a frequency.
                default:
                    retVal = Double.NaN;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Normal markers report absolute X. Delta markers report X minus their reference's X, but
        /// only when both sit on the same trace kind, because each kind has its own frequency
        /// origin. Any other marker type, or mixed traces, gives NaN.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if(GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPosition(index);
            }
            else if(GetMarkerType(index) == MarkerType.Delta)
            {
                // The reference is stored as a 1-based marker number, so one is subtracted to
                // index the arrays.
                int ref_index = GetMarkerReference(index) - 1;
                IEnumParameter traceMkr = MarkerTraceDataArray[index];
                IEnumParameter traceRef = MarkerTraceDataArray[ref_index];
                ChpMarkerTrace4 traceMkrValue = (ChpMarkerTrace4)traceMkr.Value;
                ChpMarkerTrace4 traceRefValue = (ChpMarkerTrace4)traceRef.Value;

                if (CheckXDiffMarkerValid(traceMkrValue,traceRefValue))
                {
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(ref_index);
                }
                else
                {
                    return double.NaN;
                }
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Band-power markers have no single point index and return NaN. For others the index is
        /// recomputed from the current absolute X before it is returned, so the value reflects any
        /// setting change since the last update.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if(GetMarkerType(index) == MarkerType.BandPower)
            {
                return double.NaN;
            }

            UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);

            return MarkerXIndexDataArray[index].Value;
        }

        /// <summary>
        /// Inverse of UpdateMarkerXIndexDataArrayFromMarkerAbsXArray: origin of the marker's trace
        /// plus index times bin width. With span 10 MHz and 1001 points the bin is 10 kHz, so index
        /// 100 on the right shoulder (origin 603.5 MHz) gives 604.5 MHz.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IIntParameter sweepPointCount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            IFrequencyParameter usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            double shouAttenRedundancy = REDUNDANCY_DTMB_SHOULDERATTEN;
            double minX = double.NaN;
            // Bin width is span over (points - 1) for every trace kind, including the shoulder
            // views.
            double xStep = span.Value / (sweepPointCount.Value - 1);
            IEnumParameter traceType = MarkerTraceDataArray[markerIndex];
            ChpMarkerTrace4 selectedTraceType = (ChpMarkerTrace4)traceType.Value;
            double markerAbsX = double.NaN;

            switch (selectedTraceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    minX = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    minX = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    // Right shoulder counts from just inside the upper signal edge, not from the
                    // span edge like the other three kinds.
                    minX = centerFreq.Value + usefulSignalBW.Value / 2 - shouAttenRedundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    minX = centerFreq.Value - span.Value / 2;
                    break;
                default:
                    break;
            }
            // For an unknown trace kind minX stays NaN, so the result is NaN.
            markerAbsX = minX + xStep * xIndex;
            return markerAbsX;
        }

        /// <summary>
        /// Moves the marker's X to the default frequency of its current trace, using the same
        /// per-kind values as MarkerDefaultPosition. Unknown kinds leave X unchanged. Called when
        /// the marker's trace changes.
        /// </summary>
        public void UpdateXArrayFromMarkerTrace(int index)
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            double shouAttenRedundancy = REDUNDANCY_DTMB_SHOULDERATTEN;

            IEnumParameter traceType = MarkerTraceDataArray[index];
            switch ((ChpMarkerTrace4)traceType.Value)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    MarkerXDataArray[index].Value = centerFreq.Value;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    MarkerXDataArray[index].Value = (centerFreq.Value + usefulSignalBW.Value / 2) - shouAttenRedundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    MarkerXDataArray[index].Value = centerFreq.Value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same placement as UpdateXArrayFromMarkerTrace. It is used when a marker is switched on
        /// so it starts from its trace's default frequency rather than a stale position.
        /// </summary>
        public void InitializeXArrayFromMarkerTrace(int index)
        {
            IEnumParameter traceType = MarkerTraceDataArray[index];
            ChpMarkerTrace4 eMarkerTrace = (ChpMarkerTrace4)traceType.Value;
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            double shouAttenRedundancy = REDUNDANCY_DTMB_SHOULDERATTEN;
            switch (eMarkerTrace)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    MarkerXDataArray[index].Value = centerFreq.Value;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value + usefulSignalBW.Value / 2 - shouAttenRedundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    MarkerXDataArray[index].Value = centerFreq.Value;
                    break;
                default:
                    break;
            }
        }

        private  double TraceIndexFromAbsX(ChpMarkerTrace4 trace, double absX)
        {
            double index = 0;
            return index;
        }

        /// <summary>
        /// Coarse X step for the selected marker, one tenth of the visible width of its trace. With
        /// span 10 MHz and useful bandwidth 8 MHz, spectrum and mask give 1 MHz, and the shoulders
        /// give ((10 - 8)/2 + 0.5)/10 = 150 kHz.
        /// </summary>
        public double GetMarkerXStep()
        {
            int index = SelectedMarker.Value - 1;
            IEnumParameter traceType = MarkerTraceDataArray[index];
            ChpMarkerTrace4 eMarkerTrace = (ChpMarkerTrace4)traceType.Value;

            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            double shouAttenRedundancy = REDUNDANCY_DTMB_SHOULDERATTEN;
            // Fallback step of 1000 for a trace kind not listed below.
            double retVal = 1000;
            switch (eMarkerTrace)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    retVal = span.Value / 10;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    retVal = ((span.Value - usefulSignalBW.Value) / 2 + shouAttenRedundancy) / 10;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    retVal = ((span.Value - usefulSignalBW.Value) / 2 + shouAttenRedundancy) / 10;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    retVal = span.Value / 10;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Fine (knob) step of exactly one sweep bin, span/(points - 1), independent of trace kind;
        /// with 10 MHz and 1001 points it is 10 kHz.
        /// </summary>
        public double GetMarkerXRpgStep()
        {
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IIntParameter sweepPointCount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");

            double rpgStep = span.Value / (sweepPointCount.Value - 1);
            return rpgStep;
        }

        /// <summary>
        /// Reads the amplitude at the marker's stored point index from the result trace matching
        /// its trace kind. It does not recompute the index from absolute X, so callers depend on
        /// the index array being current.
        /// </summary>
        public double GetMarkerAbsYValue(int index)
        {
            IListParameterArray resArray = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
            IListParameterArray leftShouRes = _dataDictionary.SafeGet<IListParameterArray>("DTMBLeftViewShoulderTrace");
            IListParameterArray rightShouRes = _dataDictionary.SafeGet<IListParameterArray>("DTMBRightViewShoulderTrace");
            // Spectrum and mask markers read the same result trace array; only the first list of
            // each array is used.
            IListParameterArray maskResArray = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");

            IListParameter resTrace = resArray[0];
            IListParameter leftTrace = leftShouRes[0];
            IListParameter rightTrace = rightShouRes[0];
            IListParameter maskTrace = maskResArray[0];

            IEnumParameter traceType = MarkerTraceDataArray[index];

            ChpMarkerTrace4 xTrace = (ChpMarkerTrace4)traceType.Value;
            // The stored index is a double and is truncated to int here.
            int xIndex = (int)MarkerXIndexDataArray[index].Value;

            switch (xTrace)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    return CheckTraceLengthAndGetData(resTrace.Value, xIndex);

                case ChpMarkerTrace4.LeftShouAtten:
                    return CheckTraceLengthAndGetData(leftTrace.Value, xIndex);

                case ChpMarkerTrace4.RightShouAtten:
                    return CheckTraceLengthAndGetData(rightTrace.Value, xIndex);

                case ChpMarkerTrace4.SpecWithMask:
                    return CheckTraceLengthAndGetData(maskTrace.Value, xIndex);

                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// Bounds-checked element read: an index below zero or at or past the trace length gives
        /// NaN instead of throwing.
        /// </summary>
        private double CheckTraceLengthAndGetData(ListValue trace, int index)
        {
            double retVal = double.NaN;
            if ((index < trace.Length) && (index >= 0))
            {
                retVal = Convert.ToDouble(trace[index]);
            }
            else
            {
                retVal = Double.NaN;
            }
            return retVal;
        }

        /// <summary>
        /// Y difference between a delta marker and its reference, each read through
        /// GetMarkerAbsYValue. Both must be on the same trace kind per CheckYDiffMarkerValid,
        /// otherwise NaN.
        /// </summary>
        public double GetMarkerDeltaYValue(int index)
        {
            
            int ref_index = GetMarkerReference(index) - 1;
            IEnumParameter traceMkr = MarkerTraceDataArray[index];
            IEnumParameter traceRef = MarkerTraceDataArray[ref_index];
            ChpMarkerTrace4 traceMkrValue = (ChpMarkerTrace4)traceMkr.Value;
            ChpMarkerTrace4 traceRefValue = (ChpMarkerTrace4)traceRef.Value;

            if (CheckYDiffMarkerValid(traceMkrValue, traceRefValue))
            {
                double markAbsY = double.NaN;
                double refAbsY = double.NaN;
                double diff = double.NaN;
                markAbsY = GetMarkerAbsYValue(index);
                refAbsY = GetMarkerAbsYValue(ref_index);
                diff = markAbsY - refAbsY;

                return diff;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Normal markers give absolute Y, delta markers give the difference to their reference,
        /// and every other type gives NaN.
        /// </summary>
        public double GetMarkerYList(int index)
        {
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                return GetMarkerAbsYValue(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                return GetMarkerDeltaYValue(index);
            }
            else
            {
                return double.NaN;
            }
        }

        public override double GetMarkerScpiY(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// Wraps the single Y value through ListValue's explicit conversion from double.
        /// </summary>
        public override ListValue GetMarkerScpiYList(int index)
        {
            return (ListValue)GetMarkerYList(index);
        }

        /// <summary>
        /// True only when marker and reference share the same trace kind, so the X difference is
        /// measured on one frequency axis. All four kinds qualify.
        /// </summary>
        private bool CheckXDiffMarkerValid(ChpMarkerTrace4 traceType, ChpMarkerTrace4 refTraceType)
        {
            bool retVal = false;
            switch (traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    if (refTraceType == ChpMarkerTrace4.RFSpectrum)
                    {
                        retVal = true;
                    }
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    if (refTraceType == ChpMarkerTrace4.LeftShouAtten)
                    {
                        retVal = true;
                    }
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    if (refTraceType == ChpMarkerTrace4.RightShouAtten)
                    {
                        retVal = true;
                    }
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    if (refTraceType == ChpMarkerTrace4.SpecWithMask)
                    {
                        retVal = true;
                    }
                    break;
                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Same-trace rule as the X check, but only spectrum and the two shoulder kinds are
        /// accepted. A spectrum-with-mask pair gets false, so its delta Y is NaN even though its
        /// delta X is reported.
        /// </summary>
        private bool CheckYDiffMarkerValid(ChpMarkerTrace4 traceType, ChpMarkerTrace4 refTraceType)
        {
            bool retVal = false;
            switch (traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    if (refTraceType == ChpMarkerTrace4.RFSpectrum)
                    {
                        retVal = true;
                    }
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    if (refTraceType == ChpMarkerTrace4.LeftShouAtten)
                    {
                        retVal = true;
                    }
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    if (refTraceType == ChpMarkerTrace4.RightShouAtten)
                    {
                        retVal = true;
                    }
                    break;
                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }
    
        /// <summary>
        /// Search modes for GetPeakIndex: global max, global min, next lower peak over the whole
        /// trace, or the highest point below the current one on the right or left side only.
        /// </summary>
        public enum MarkerNextPeakSearchMode { AllMax, AllMin, NextAll, NextRight, NextLeft };


        /// <summary>
        /// Turns the marker on if needed, then searches its whole trace for the maximum. The start
        /// index 0 is ignored by AllMax except for validation.
        /// </summary>
        public void PeakSearchMax(int selectedMkr)
        {
            if (!GetMarkerState(selectedMkr - 1))
            {
                MarkerStateDataArray[selectedMkr - 1].Value = true;
            }

            double markPos = 0;
            PeakSearch(selectedMkr, (int)markPos, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// Turns the marker on, then searches the whole trace for the highest point lower than the
        /// one at the start index. If the marker's absolute X is NaN nothing happens.
        /// </summary>
        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double markAbsx = GetMarkerAbsXPosition(markNum - 1);
            if (Double.IsNaN(markAbsx))
            {
                return;
            }
            ChpMarkerTrace4 trace = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            // The start point for the search is the value from TraceIndexFromAbsX, rounded to int.
            double markPos = TraceIndexFromAbsX(trace, markAbsx);
            PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextAll);
        }

        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double markAbsx = GetMarkerAbsXPosition(markNum - 1);
            if (Double.IsNaN(markAbsx))
            {
                return;
            }
            ChpMarkerTrace4 trace = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            double markPos = TraceIndexFromAbsX(trace, markAbsx);
            PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextRight);
        }

        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double markAbsx = GetMarkerAbsXPosition(markNum - 1);
            if (Double.IsNaN(markAbsx))
            {
                return;
            }
            ChpMarkerTrace4 trace = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            double markPos = TraceIndexFromAbsX(trace, markAbsx);
            PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextLeft);
        }

        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double markPos = 0;
            PeakSearch(markNum, (int)markPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// Peak-to-peak: the marker becomes a delta marker and its reference is moved to the same
        /// trace kind. The reference then takes the maximum and this marker the minimum, so delta Y
        /// is min minus max on one trace.
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            int markRef = GetMarkerReference(markNum - 1);
            // Set before the searches because PeakSearch picks the trace array from each marker's
            // own trace kind, and CheckYDiffMarkerValid needs matching kinds.
            MarkerTraceDataArray[markRef - 1].Value = (ChpMarkerTrace4)GetMarkerTrace(markNum - 1);
            PeakSearchMax(markRef);
            PeakSearchMin(markNum);
        }
         
        /// <summary>
        /// Selects the result trace array by the marker's trace kind, finds the peak in the list
        /// chosen by GetResultTraceIndex, and stores the found point index. Absolute X is not
        /// written here.
        /// </summary>
        private void PeakSearch(int selectedMkr, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            IListParameterArray trace = null;
            int traceIndex =  GetMarkerTrace(selectedMkr - 1);
            ChpMarkerTrace4 TraceValue = (ChpMarkerTrace4)traceIndex;           
            switch (TraceValue)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    trace = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    trace = _dataDictionary.SafeGet<IListParameterArray>("DTMBLeftViewShoulderTrace");
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    trace = _dataDictionary.SafeGet<IListParameterArray>("DTMBRightViewShoulderTrace");
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    trace = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
                    break;
                default:
                    break;
            }

            int resultTraceIndex = GetResultTraceIndex(selectedMkr - 1);
            ListValue resultTraceValue = trace[resultTraceIndex].Value;
            double index = GetPeakIndex(markPos, searchMode, resultTraceValue);
            // Only the index array is updated. GetMarkerAbsYValue reads this index directly, so Y
            // follows at once.
            MarkerXIndexDataArray[selectedMkr - 1].Value = index;
        }

        private int GetResultTraceIndex(int index)
        {
            int retVal = 0;
            return retVal;
        }

        /// <summary>
        /// Returns a point index into trace. Empty or null input gives 0, a start at or past the
        /// end gives trace.Length (an index that Y reads turn into NaN), and a negative start gives
        /// 0. When no point qualifies, the start index is returned unchanged.
        /// </summary>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            // validation
            if (trace == null || trace.Length == 0)
            {
                return 0;
            }
            if (index >= trace.Length)
            {
                return trace.Length;
            }
            if (index < 0)
            {
                return 0;
            }

            int fromIndex = 0;
            int toIndex = 0;
            double compValue = 0;
            double compBase = 0;
            bool bSearchMin = false;

            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    fromIndex = 0; toIndex = trace.Length;
                    // MaxValue as the upper bound makes the strict-below test pass for any
                    // ordinary sample, so AllMax is a plain maximum search.
                    compBase = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.AllMin:
                    bSearchMin = true;
                    fromIndex = 0; toIndex = trace.Length;
                    compBase = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.NextAll:
                    fromIndex = 0; toIndex = trace.Length;
                    // The next modes look for the largest value strictly lower than the current
                    // sample. For [1,5,3,5,2] starting at index 1 (value 5), NextAll returns index
                    // 2 (value 3). NextRight from index 2 scans indices 3 and 4 and returns 4
                    // (value 2). NextLeft from index 2 scans indices 0 and 1 and returns 0 (value
                    // 1).
                    compBase = (double)Convert.ToDouble(trace[index]);
                    break;
                case MarkerNextPeakSearchMode.NextRight:
                    fromIndex = index + 1; toIndex = trace.Length;
                    compBase = (double)Convert.ToDouble(trace[index]);
                    break;
                case MarkerNextPeakSearchMode.NextLeft:
                    fromIndex = 0; toIndex = index;
                    compBase = (double)Convert.ToDouble(trace[index]);
                    break;
            }

            // Strict comparisons keep the first occurrence of equal extremes: AllMax on
            // [1,5,3,5,2] returns 1, not 3.
            int retIndex = index;
            if (bSearchMin)
            {
                compValue = Double.MaxValue;
                for (int ii = fromIndex; ii < toIndex; ii++)
                {
                    if (Convert.ToDouble(trace[ii]) < compValue)
                    {
                        retIndex = ii;
                        compValue = Convert.ToDouble(trace[ii]);
                    }
                }
            }
            else
            {
                compValue = Double.MinValue;
                for (int ii = fromIndex; ii < toIndex; ii++)
                {
                    // compBase caps the candidates, so samples equal to or above the current value
                    // are skipped. This lets repeated NextAll calls walk down the peaks.
                    if ((Convert.ToDouble(trace[ii]) > compValue) &&
                        (Convert.ToDouble(trace[ii]) < compBase))
                    {
                        retIndex = ii;
                        compValue = Convert.ToDouble(trace[ii]);
                    }
                }
            }
            return retIndex;
        }

        /// <summary>
        /// PreviousValue false means the marker is being switched on, so it is placed at its
        /// trace's default frequency before the base class handles the state change.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = MarkerStateDataArray.FindIndex(sender);
            if (MarkerStateDataArray[index].PreviousValue == false)
            {
                //send back to default position
                InitializeXArrayFromMarkerTrace(index);
            }
            base.MarkerStateValueChanged(sender, args);
        }

        /// <summary>
        /// After the base handling, the point index is refreshed from absolute X. For a delta
        /// marker the reference's index is refreshed too, since the delta Y reads both indices.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXDataTouchedOrChanged(sender, args);

            int index = MarkerXDataArray.FindIndex(sender);

            //update Index Array if MarkerX is changed
            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int ref_index = GetMarkerReference(index) - 1;
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(ref_index);
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            }
            else
            {
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            }
        }

        /// <summary>
        /// Converts the marker's absolute X to a point index as (absX - origin) / bin, truncated
        /// toward zero. With origin 603.5 MHz and a 10 kHz bin, 604.505 MHz gives 100.5 and stores
        /// 100. Positions below the origin truncate toward zero, so half a bin below stores 0.
        /// </summary>
        private void UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(int index)
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IIntParameter sweepPointCount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            IFrequencyParameter usefulSignalBW = _dataDictionary.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            double shouAttenRedundancy = REDUNDANCY_DTMB_SHOULDERATTEN;

            double minX = double.NaN;
            double xStep = span.Value / (sweepPointCount.Value - 1);
            double absXValue = MarkerAbsXArray[index].Value;
            int traceIndex = GetMarkerTrace(index);
            ChpMarkerTrace4 traceValue = (ChpMarkerTrace4)traceIndex;

            switch ((ChpMarkerTrace4)traceIndex)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    minX = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.LeftShouAtten:
                    minX = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace4.RightShouAtten:
                    minX = centerFreq.Value + usefulSignalBW.Value / 2- shouAttenRedundancy;
                    break;
                case ChpMarkerTrace4.SpecWithMask:
                    minX = centerFreq.Value - span.Value / 2;
                    break;
            }
            double subX = absXValue - minX;
            // The int cast truncates rather than rounds, so a marker up to one bin past a point
            // still reads that point.
            int trace1Index = (int)(subX / xStep);
            int xIndex = (int)trace1Index;

            MarkerXIndexDataArray[index].Value = xIndex;
            if ((MarkerCoupling != null) && MarkerCoupling.Value)
            {
                for (int ii = 0; ii < _numOfMarkers; ii++)
                {
                    if (ii != index)
                    {
                        traceIndex = GetMarkerTrace(ii);
                        traceValue = (ChpMarkerTrace4)traceIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Fires when a marker's trace kind changes. Only the X array is moved; the index follows
        /// through the X change handling.
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            int index = MarkerTraceDataArray.FindIndex(sender);
            UpdateXArrayFromMarkerTrace(index);
        }

        /// <summary>
        /// Returns the stored X value as is, without the type-dependent logic of GetMarkerScpiX.
        /// </summary>
        public double GetMarkerXData(int index)
        {
            return MarkerXDataArray[index].Value;
        }
    }
}
