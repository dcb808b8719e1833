/*
 * Moves a digital-demodulation marker onto a peak of the trace it sits on. ExecutePeakSearch
 * resolves the marker and converts its absolute X position to a sample index with
 * ConvertMarkerXAbsValueToIndex. FindPeakIndex then picks the peak position,
 * ConvertIndexToMarkerXAbsValue maps it back onto the X axis, and the result is written through
 * the marker data handler. Marker state (types, selected marker, traces, reference markers) and
 * the axis settings are read from the shared data dictionary, while the searched samples come from
 * the trace table passed in. The helpers read the trace of the currently selected marker, so that
 * marker must be the one being searched; SearchPeakToPeak selects it before each of its two
 * searches.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using ListValue = Keysight.Ccl.Api.UI.ListValue;

namespace BriroDor.Measurements.DDemod
{
	public class PeakSearchHandlerDDemod : PeakSearchHandlerBase
	{
        /// <summary>
        /// Reads and writes marker absolute X positions; in this class the search result is written
        /// back only through it.
        /// </summary>
        private readonly DDemodMarkerDataHandler _markerDataHandler;
        private readonly BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        /// <summary>
        /// Trace samples keyed by MarkerTrace value; an entry that is missing or is not a float
        /// list makes the search post a warning instead of moving the marker.
        /// </summary>
        private readonly Hashtable _tracesCollection;
        public PeakSearchHandlerDDemod(DDemodMarkerDataHandler markerDataHandler, BriroDor.InstInterfaces.IDataDictionary dataDictionary, Hashtable tracesCollection)
        {
            _markerDataHandler = markerDataHandler;
            _dataDictionary = dataDictionary;
            _tracesCollection = tracesCollection;
        }

        /// <summary>
        /// Moves one marker to the peak chosen by type. Polar and constellation traces, and traces
        /// absent from the trace table, leave the marker where it is and post a warning instead.
        /// </summary>
        protected override void ExecutePeakSearch(int markerIndex, MarkerPeakSearchType type)
        {
            IEnumParameterArray mrkSelectedType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            IIntParameter mrkSelected = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            IEnumParameterArray mrkSelectedTrace = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            
            // markerIndex is a 1-based marker number, or -1 for the selected marker; e.g.
            // markerIndex 3 addresses array slot 2, and -1 with SelectedMarker 2 addresses slot 1.
            int mrkIndex = (markerIndex == -1) ? mrkSelected.Value - 1 : markerIndex - 1;
            // Runs before the Off check, so an Off or Fixed marker is switched to Normal and then
            // searched rather than skipped.
            SetMarkerTypeNormalWhenOff(mrkIndex, mrkSelectedType);
            
            if ((MarkerType)mrkSelectedType[mrkIndex].Value != MarkerType.Off)
            {
                // These four IQ polar and constellation traces are refused here and get a warning
                // instead of a search.
                if (!mrkSelectedTrace[mrkIndex].Value.Equals(MarkerTrace.IqMeasPolar)
                    && !mrkSelectedTrace[mrkIndex].Value.Equals(MarkerTrace.IqRefPolar)
                    && !mrkSelectedTrace[mrkIndex].Value.Equals(MarkerTrace.IqMeasConst)
                    && !mrkSelectedTrace[mrkIndex].Value.Equals(MarkerTrace.IqRefConst))
                {
                    // The cast yields null both when the trace has no entry and when the entry is
                    // not a float list; both cases fall to the warning below.
                    SAListParameter<float> inputData = _tracesCollection[(MarkerTrace)mrkSelectedTrace[mrkIndex].Value] as SAListParameter<float>;
                    if (inputData != null)
                    {
                        // The marker's current X becomes a fractional sample index and is rounded
                        // to the nearest sample. FindPeakIndex clamps it into the trace and uses
                        // it only as the start point of the Next searches.
                        double currentIndexRequested = ConvertMarkerXAbsValueToIndex(_markerDataHandler.GetMarkerAbsXPosition(mrkIndex));
                        // The result is in symbols for symbol-based traces and in samples for time
                        // and frequency traces, not a raw array index.
                        double markerIndexFound = FindPeakIndex(inputData.Value, type, (int)System.Math.Round(currentIndexRequested));

                        // The length comes from the searched trace. The position is scaled onto
                        // the frequency or time axis, or passed through unchanged for symbol-based
                        // traces.
                        double foundMkrXAbs = ConvertIndexToMarkerXAbsValue(markerIndexFound, ((ListValue)inputData.Value).Length);
                        _markerDataHandler.SetMarkerAbsXPosition(mrkIndex, foundMkrXAbs);
                    }
                    else
                    {
                        // Reports through the instrument message service; the marker position is
                        // left unchanged.
                        BriroDor.InstInterfaces.IMessageService messageService =
                            BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                        messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.cExecut221Settings, "Current Window Data is not a trace!");
 
                    }
                }
                else
                {
                    BriroDor.InstInterfaces.IMessageService messageService =
                        BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                    messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.cExecut221Settings, "Current trace doesn't support peak search!");
                }
            }
        }

        /// <summary>
        /// Puts marker index, a 1-based marker number, on the trace maximum as a delta marker, and
        /// its reference marker on the trace minimum. The selection ends on marker index again.
        /// </summary>
        public override void SearchPeakToPeak(int index)
        {
            IEnumParameterArray mrkMode = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            IIntParameter mrkSelected = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            IIntParameterArray mrkReferenceTo = _dataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
            // Selecting first matters because the conversions and FindPeakIndex read the trace of
            // the selected marker, not of the marker number passed in.
            mrkSelected.Value = index;
            // Set before the search; SetMarkerTypeNormalWhenOff only rewrites Off and Fixed, so
            // the Delta type survives ExecutePeakSearch.
            mrkMode[mrkSelected.Value - 1].Value = MarkerType.Delta;
            ExecutePeakSearch(index, MarkerPeakSearchType.Max);
            // ReferenceTo holds 1-based marker numbers and is indexed 0-based, hence index - 1.
            // That number is passed on as a marker number, so it is never -1 here.
            // The reference marker is selected for its own search for the same reason.
            mrkSelected.Value = mrkReferenceTo[index - 1].Value;
            ExecutePeakSearch(mrkReferenceTo[index - 1].Value, MarkerPeakSearchType.Min);
            // Restores the selection to the delta marker after the reference marker was selected
            // for its minimum search.
            mrkSelected.Value = index;
        }

        /// <summary>
        /// Turns an Off or Fixed marker into a Normal one so it can be moved; any other type is
        /// left as is. index is a 0-based array slot.
        /// </summary>
        public override void SetMarkerTypeNormalWhenOff(int index, IEnumParameterArray markerTypeArray)
        {
            if ((MarkerType)markerTypeArray[index].Value == MarkerType.Off || (MarkerType)markerTypeArray[index].Value == MarkerType.Fixed)
            {
                markerTypeArray[index].Value = MarkerType.Normal;
            }
        }

        /// <summary>
        /// Returns (sample index - indexOffset) / pointsPerSym rather than a raw index, so the
        /// value is in the same units that ConvertMarkerXAbsValueToIndex takes in. Both the
        /// settings and the trace kind come from the selected marker.
        /// </summary>
        private double FindPeakIndex(SAListValue<float> input, MarkerPeakSearchType type, int currentIndexRequested)
        {
            IIntParameter mrkSelected = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            IEnumParameterArray mrkSelectedTrace = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            int listCount = ((ListValue)input).Length;
            // An empty trace yields position 0 without reading any trace settings or searching.
            if (listCount <= 0)
            {
                return 0;
            }
            // fromIndex is the requested index clamped into 0..listCount-1; e.g. -3 becomes 0, and
            // 250 on a 201-point trace becomes 200.
            int fromIndex = 0;
            if (currentIndexRequested < 0)
            {
                fromIndex = 0;
            }
            else if (currentIndexRequested > listCount - 1)
            {
                fromIndex = listCount - 1;
            }
            else
            {
                fromIndex = currentIndexRequested;
            }
            //  if condition is true, peak search to the absolute value of input
            //  other condition to indicate the value of sample per symbol
            double maxMin = 0;
            double indexFound = 0;
            bool absFlag = false;
            // These defaults give a raw sample index: one point per symbol, no offset and signed
            // comparison.
            double pointsPerSym = (double)1;
            double indexOffset = 0;

            IIntParameter pointsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol");
            // Keyed on the selected marker's trace, which must be the trace whose samples were
            // passed in for the units to match.
            switch ((MarkerTrace)mrkSelectedTrace[mrkSelected.Value - 1].Value)
            {
                // Error traces compare magnitudes, so a large negative error counts as the
                // maximum; their positions are reported in symbols.
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError://  goes trough
                    pointsPerSym = (double)pointsPerSymbol.Value;
                    absFlag = true;
                    break;
                // EVM is compared signed and reported in symbols.
                case MarkerTrace.EVM:
                    pointsPerSym = (double)pointsPerSymbol.Value;
                    absFlag = false;
                    break;
                // Time and frequency traces stay in sample units, so ConvertIndexToMarkerXAbsValue
                // can scale the result onto their axis.
                case MarkerTrace.RfEnvelope:
                case MarkerTrace.RfSpectrum://  goes trough
                case MarkerTrace.SearchTime:
                case MarkerTrace.Time://  goes trough
                case MarkerTrace.IqMeasSpectrum://  goes trough
                case MarkerTrace.IqRefSpectrum://  goes trough
                case MarkerTrace.EvmSpectrum://  goes trough
                case MarkerTrace.ChFreqRespAmptd://  goes trough
                case MarkerTrace.ChFreqRespPhase://  goes trough
                case MarkerTrace.ChFreqRespGroupDelay:  //  goes trough
                    pointsPerSym = 1;
                    absFlag = false;
                    break;
                // The impulse response is centred, so its middle sample maps to position 0; e.g.
                // 21 samples give an offset of 10.
                case MarkerTrace.EqImpulse:
                    pointsPerSym = (double)pointsPerSymbol.Value;
                    indexOffset = (listCount - 1) / 2.0;
                    absFlag = false;
                    break;
                case MarkerTrace.IqMeasPolar:
                case MarkerTrace.IqMeasConst://  goes trough
                case MarkerTrace.IqRefPolar:
                case MarkerTrace.IqRefConst://  goes trough
                case MarkerTrace.IMeasEyeDiagram:
                case MarkerTrace.QMeasEyeDiagram:
                case MarkerTrace.IRefEyeDiagram:
                case MarkerTrace.QRefEyeDiagram:
                case MarkerTrace.IMeasTime:
                case MarkerTrace.QMeasTime:
                case MarkerTrace.IRefTime:
                case MarkerTrace.QRefTime:
                // Any other trace, including the IQ, eye-diagram and I/Q time traces listed here,
                // compares magnitudes and reports symbols.
                default:
                    pointsPerSym = (double)pointsPerSymbol.Value;
                    absFlag = true;
                    break;
            }

            // Max and Min scan the whole trace and ignore fromIndex; only the Next searches start
            // from it.
            switch (type)
            {
                case MarkerPeakSearchType.Max:               
                    // double.MinValue is the most negative finite double, so the first finite
                    // sample replaces it. With strict >, the first of several equal peaks wins.
                    maxMin = double.MinValue; //  initial as the smallest
                    for (int i = 0; i < listCount; i++)
                    {                                                
                        // In magnitude mode a sample of -5 beats one of 4.
                        if (absFlag)
                        {
                            if (System.Math.Abs((double)input[i]) > maxMin)
                            {
                                maxMin = System.Math.Abs((double)input[i]);
                                indexFound = i;
                            }
                        }
                        else
                        {
                            if (input[i] > maxMin)
                            {
                                maxMin = input[i];
                                indexFound = i;
                            }
                        }
                    }
                    break;
                case MarkerPeakSearchType.Min:              
                    // double.MaxValue is replaced by the first finite sample. With strict <, the
                    // first of several equal minima wins, and in magnitude mode the sample closest
                    // to zero is chosen.
                    maxMin = double.MaxValue;       //  initial as the biggest
                    for (int i = 0; i < listCount; i++)
                    {                        
                        if (absFlag)
                        {
                            if (System.Math.Abs((double)input[i]) < maxMin)
                            {
                                maxMin = System.Math.Abs((double)input[i]);
                                indexFound = i;
                            }
                        }
                        else
                        {
                            if (input[i] < maxMin)
                            {
                                maxMin = input[i];
                                indexFound = i;
                            }
                        }
                    }
                    break;
                // For all four Next searches, a negative result from MarkerUtil is treated as no
                // further peak, and the position stays at the clamped start index.
                case MarkerPeakSearchType.NextLow:
                    int nextLowPeakIndex = MarkerUtil.disp_find_next_peak_down(_dataDictionary, input, fromIndex);
                    indexFound = (nextLowPeakIndex < 0) ? fromIndex : nextLowPeakIndex;
                    break;
                case MarkerPeakSearchType.NextHigh:
                    int nextHighPeakIndex = MarkerUtil.disp_find_next_peak_up(_dataDictionary, input, fromIndex);
                    indexFound = (nextHighPeakIndex < 0) ? fromIndex : nextHighPeakIndex;
                    break;
                case MarkerPeakSearchType.NextLeft:
                    int nextLeftPeakIndex = MarkerUtil.disp_find_next_peak_left(_dataDictionary, input, fromIndex);
                    indexFound = (nextLeftPeakIndex < 0) ? fromIndex : nextLeftPeakIndex;
                    break;
                case MarkerPeakSearchType.NextRight:
                    int nextRightPeakIndex = MarkerUtil.disp_find_next_peak_right(_dataDictionary, input, fromIndex);
                    indexFound = (nextRightPeakIndex < 0) ? fromIndex : nextRightPeakIndex;
                    break;
                // Any other search type throws.
                default:
                    throw new Exception("type argument must be MAX or MIN");
            }
            // Example: EqImpulse with 21 samples and 4 points per symbol, with the peak at sample
            // 14, gives (14 - 10) / 4 = 1.0 symbol. A time trace with its peak at sample 37 gives
            // 37.
            return (indexFound - indexOffset) / pointsPerSym;
        }

        /// <summary>
        /// Maps a position from FindPeakIndex onto the marker's X axis as start + index * span /
        /// (traceLength - 1). Example: RfSpectrum with center 1 GHz, InfoBandwidth 10 MHz and 101
        /// points gives a 100 kHz step, so index 70 maps to 995 MHz + 7 MHz = 1.002 GHz.
        /// </summary>
        private double ConvertIndexToMarkerXAbsValue(double index, int traceLength)
        {
            double resultInMarkerXAbs;
            IIntParameter mrkSelected = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            IEnumParameterArray mrkSelectedTrace = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            
            switch ((MarkerTrace)mrkSelectedTrace[mrkSelected.Value - 1].Value)
            {
                case MarkerTrace.RfSpectrum:
                    // The RF spectrum centres InfoBandwidth on Center Frequency. The IQ and EVM
                    // spectra use the demod bandwidth and demod centre, and the channel responses
                    // use the demod bandwidth with Center Frequency. ConvertMarkerXAbsValueToIndex
                    // uses the same pairings, so the round trip lands on the same point.
                    double bwInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").Value;
                    double centerInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    double startFreqInputMkrAbsVal = centerInputMkrAbsVal - bwInputMkrAbsVal / 2;
                    resultInMarkerXAbs = (startFreqInputMkrAbsVal + index * (bwInputMkrAbsVal / (traceLength - 1)));
                    break;
                case MarkerTrace.IqMeasSpectrum:
                case MarkerTrace.IqRefSpectrum:
                case MarkerTrace.EvmSpectrum:
                    bwInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startFreqInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - bwInputMkrAbsVal / 2;
                    resultInMarkerXAbs = (startFreqInputMkrAbsVal + index * (bwInputMkrAbsVal / (traceLength - 1)));
                    break;
                case MarkerTrace.ChFreqRespAmptd:
                case MarkerTrace.ChFreqRespPhase:
                case MarkerTrace.ChFreqRespGroupDelay:
                    bwInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startFreqInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - bwInputMkrAbsVal / 2;
                    resultInMarkerXAbs = (startFreqInputMkrAbsVal + index * (bwInputMkrAbsVal / (traceLength - 1)));
                    break;
                case MarkerTrace.RfEnvelope:
                    // Time traces start at their trace offset and span their trace length, e.g.
                    // offset 0 and length 1 ms over 1001 points give 1 µs per sample.
                    double rangeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength").Value;
                    double startTimeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset").Value;
                    resultInMarkerXAbs = (startTimeInputMkrAbsVal + index * (rangeInputMkrAbsVal / (traceLength - 1)));
                    break;
                case MarkerTrace.SearchTime:
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceLength").Value;
                    startTimeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset").Value;
                    resultInMarkerXAbs = (startTimeInputMkrAbsVal + index * (rangeInputMkrAbsVal / (traceLength - 1)));
                    break;
                case MarkerTrace.Time:
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceLength").Value;
                    startTimeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceOffset").Value;
                    resultInMarkerXAbs = (startTimeInputMkrAbsVal + index * (rangeInputMkrAbsVal / (traceLength - 1)));
                    break;
                default:
                    // Symbol-based traces keep the value from FindPeakIndex as the marker X, since
                    // it is already in symbols.
                    resultInMarkerXAbs = index;
                    break;
            }
            return resultInMarkerXAbs;
        }

        /// <summary>
        /// Inverse of ConvertIndexToMarkerXAbsValue: index = (mkrXAbs * pointPerSymbol - start) /
        /// (range / (samples - 1)). Here samples is the length of the result vector read below for
        /// the selected marker's trace.
        /// </summary>
        private double ConvertMarkerXAbsValueToIndex(double mkrXAbs)
        {
            double mkrIndex;           
            double centerInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            // The dictionary value applies to symbol-based traces; the cases below overwrite it
            // with 1 where the axis is time, frequency or decision symbols.
            int pointPerSymbol = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
            bool interpolation = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation").Value;
            bool isIqNormState = _dataDictionary.SafeGet<IBooleanParameter>("IqNormalizeState").Value;
            IIntParameter mrkSelectedParam = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            IEnumParameterArray mrkSelectedTraceEnumArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            MarkerTrace mrkSelectedTrace = (MarkerTrace)mrkSelectedTraceEnumArray[mrkSelectedParam.Value - 1].Value;
            SAListValue<float> sampledData;
            // These stay NaN until a case below sets them.
            double rangeInputMkrAbsVal = double.NaN;
            double startTimeInputMkrAbsVal = double.NaN;
            double sampleInterval;
            bool iqTraceFlag = false;

            switch (mrkSelectedTrace)
            {
                case MarkerTrace.IqMeasPolar:
                case MarkerTrace.IqMeasConst:    //  goes trough
                    // With interpolation, the measured vector is used at the dictionary's points
                    // per symbol; without it, the decision vector is used at one point per symbol.
                    if (interpolation)
                    {
                        sampledData = (isIqNormState == true) ?
                            _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalizedMeasDataV").Value
                           : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value;
                    }
                    else
                    {
                        sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                        pointPerSymbol = 1;
                    }

                    // Symbol-indexed traces set range to samples - 1 and start to 0, so
                    // sampleInterval is 1 and the index becomes mkrXAbs scaled by points per
                    // symbol.
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    iqTraceFlag = true;
                    break;
                case MarkerTrace.IqRefPolar:
                case MarkerTrace.IqRefConst:    //  goes trough
                    if (interpolation)
                    {
                        sampledData = (isIqNormState == true) ?
                            _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalziedRefDataV").Value
                            : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataV").Value;
                    }
                    else
                    {
                        sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                        pointPerSymbol = 1;
                    }

                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    iqTraceFlag = true;
                    break;
                case MarkerTrace.RfEnvelope:
                    sampledData = 
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength").Value;
                    startTimeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset").Value;
                    // Time and spectrum traces use one point per symbol, so their marker X is a
                    // time or a frequency rather than a symbol count.
                    pointPerSymbol = 1;
                    break;                               
                case MarkerTrace.SearchTime:
                    sampledData = 
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceLength").Value;
                    startTimeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset").Value;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.Time:
                    sampledData =
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResIqTimeDataEnvelopeV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceLength").Value;
                    startTimeInputMkrAbsVal = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceOffset").Value;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.RfSpectrum:
                    sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataSpectrumV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").Value;
                    // Frequency traces start at the lower band edge, e.g. center 1 GHz and 10 MHz
                    // bandwidth give 995 MHz.
                    startTimeInputMkrAbsVal = (centerInputMkrAbsVal - rangeInputMkrAbsVal / 2);
                    pointPerSymbol = 1;
                    break;
                // EVM, magnitude error and phase error keep the dictionary's points per symbol,
                // matching FindPeakIndex; e.g. symbol 2.5 at 4 points per symbol gives index 10.
                case MarkerTrace.EVM:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResSymbolErrorV").Value;

                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;
                case MarkerTrace.MagError:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResMagErrV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResMagErrAbsV").Value;

                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;
                case MarkerTrace.PhaseError:
                    sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResPhaseErrV").Value;
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;                    
                case MarkerTrace.IMeasEyeDiagram:   //  goes trough
                case MarkerTrace.IMeasTime:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedMeasDataV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResIMeasDataV").Value;
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;
                case MarkerTrace.QMeasEyeDiagram:   //  goes trough
                case MarkerTrace.QMeasTime:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedMeasDataV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResQMeasDataV").Value;
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;
                case MarkerTrace.IRefEyeDiagram://  goes trough
                case MarkerTrace.IRefTime:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedRefDataV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResIRefDataV").Value;
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;
                case MarkerTrace.QRefEyeDiagram://  goes trough
                case MarkerTrace.QRefTime:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedRefDataV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResQRefDataV").Value;
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;
                    break;
                case MarkerTrace.IqMeasSpectrum:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startTimeInputMkrAbsVal = 
                        _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - rangeInputMkrAbsVal / 2;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.IqRefSpectrum:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataSpectrumV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startTimeInputMkrAbsVal = 
                        _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - rangeInputMkrAbsVal / 2;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.EvmSpectrum:
                    sampledData = (isIqNormState == true) ?
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedEvmSpectrumV").Value
                        : _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmSpectrumV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startTimeInputMkrAbsVal = 
                        _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - rangeInputMkrAbsVal / 2;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.ChFreqRespAmptd:                    
                    sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResAmptdVsFreqV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startTimeInputMkrAbsVal = centerInputMkrAbsVal - rangeInputMkrAbsVal / 2;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.ChFreqRespPhase:
                    sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startTimeInputMkrAbsVal = centerInputMkrAbsVal - rangeInputMkrAbsVal / 2;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.ChFreqRespGroupDelay:
                    sampledData = _dataDictionary.SafeGet<SAListParameter<float>>("ResGroupDelayVsFreqV").Value;
                    rangeInputMkrAbsVal = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    startTimeInputMkrAbsVal = centerInputMkrAbsVal - rangeInputMkrAbsVal / 2;
                    pointPerSymbol = 1;
                    break;
                case MarkerTrace.EqImpulse:
                    sampledData = 
                        _dataDictionary.SafeGet<SAListParameter<float>>("ResEqImpulseResponseV").Value;
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    // A start of minus half the span undoes FindPeakIndex's centre offset. With 21
                    // samples and 4 points per symbol, symbol 1.0 gives (4 + 10) / 1 = 14.
                    startTimeInputMkrAbsVal = -(((ListValue)sampledData).Length - 1) / 2.0;
                    break;
                default:
                    // An unknown trace gets a one-point NaN vector. Its range and its sample count
                    // minus one are both 0, so the interval is 0/0 and the index comes out NaN.
                    sampledData = new SAListValue<float>(new float[] { float.NaN });
                    rangeInputMkrAbsVal = ((ListValue)sampledData).Length - 1;
                    startTimeInputMkrAbsVal = 0.0;                    
                    break;
            }

            if (iqTraceFlag)
            {
                // A NaN marker position is passed straight back as NaN.
                if (double.IsNaN(mkrXAbs))
                    return double.NaN;
                sampleInterval = rangeInputMkrAbsVal / (((ListValue)sampledData).Length - 1);
                // Only the IQ polar and constellation traces take this branch, and the product is
                // doubled; e.g. symbol 3 at 4 points per symbol with start 0 gives index 24.
                mkrIndex = (mkrXAbs * pointPerSymbol/*sample per symbol*/ * 2 - startTimeInputMkrAbsVal) / sampleInterval;
            }
            else
            {
                if (double.IsNaN(mkrXAbs))
                    return double.NaN;
                sampleInterval = rangeInputMkrAbsVal / (((ListValue)sampledData).Length - 1);
                // Example: RfSpectrum at 1.002 GHz, with a 995 MHz start and 10 MHz over 101
                // points, gives (1.002 GHz - 995 MHz) / 100 kHz = 70.
                mkrIndex = (mkrXAbs * pointPerSymbol/*sample per symbol*/ - startTimeInputMkrAbsVal) / sampleInterval;
            }
            return mkrIndex;
        }
	}
}
