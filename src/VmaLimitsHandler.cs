/*
 * Keeps six limit lines in step with user parameters from a shared data dictionary and works out
 * their pass/fail state. Initialize must run before SubscribeEvents: it fetches every parameter
 * handle the handlers use and builds one VmaLimit per slot, each bound to the window its
 * trace-window number selects. Each change handler finds the affected limit or window from the
 * sender's position in its parameter array. It then refreshes that limit's trace data, units, x
 * range and XY points, or recomputes x-reference offsets from center frequency, trigger delay or
 * sync time, and usually re-runs CheckPassFail. Handlers both read and write dictionary
 * parameters, such as display state and reference offsets, so the _vmaLimits array and those
 * parameters are the shared state. CheckPassFail, CLimit and BuildExtrema give callers the
 * combined outcome.
 */
using System;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GPSA;
using Keysight.SA.Data;
using BriroDor.Measurements.DDemod;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Each limit slot i is described by element i of each per-limit parameter array and mirrored
    /// by _vmaLimits[i]. The window-level arrays (_winTraceData, _winTraceFormat,
    /// _winTraceTimeUnit) are instead indexed by a 0-based window index, which is a limit's
    /// trace-window number minus one.
    /// </summary>
    public class VmaLimitsHandler : IVmaLimitsHandler
    {
        /// <summary>
        /// Every parameter handle below comes from this dictionary, and several methods also read
        /// other entries from it by name each time they run rather than caching them.
        /// </summary>
        private IDataDictionary _dict;
        private IBooleanParameter _isLimitTestOn;
        private IDoubleParameterArray _limitXOffsetArray;
        private IDoubleParameterArray _limitYOffsetArray;
        private IListParameterArray _limitUpperY;
        private IListParameterArray _limitLowerY;
        private IListParameterArray _limitX;
        private IBooleanParameterArray _limitMarginStateArray;
        private IDoubleParameterArray _limitMarginArray;
        private IEnumParameterArray _limitTypeArray;
        private IEnumParameterArray _limitXUnitArray;
        private IBooleanParameterArray _limitTraceDisplayOn;
        private IIntParameterArray _testTraceWindowNumber;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _winTraceTimeUnit;
        private IBooleanParameterArray _limitIsChanged;
        private IEnumParameterArray _limitXReferenceTypeArray;
        private IDoubleParameterArray _limitXReferenceOffsetArray;
        private IFrequencyParameter _centerFreq;
        private IDoubleParameter _syncWordStartTime;
        private IEnumParameter _triggerSource;
        private IBooleanParameter _triggerDelayState;
        private ITimeParameter _triggerDelay;
        private ITimeParameter _hwSettlingTime;

        /// <summary>
        /// Six slots, created in Initialize; until then every element is null, so no handler may
        /// run before Initialize.
        /// </summary>
        private VmaLimit[] _vmaLimits;
        private const double INITIAL_LIMIT_UPPER = double.PositiveInfinity;
        private const double INITIAL_LIMIT_LOWER = double.NegativeInfinity;

        /// <summary>
        /// The constructor only stores the dictionary and allocates the empty array; parameter
        /// lookups and limit construction wait for Initialize.
        /// </summary>
        public VmaLimitsHandler(IDataDictionary dict)
        {
            _dict = dict;
            _vmaLimits = new VmaLimit[6];
        }
        /// <summary>
        /// Fetches all handles first, because the per-limit loop below already reads the window
        /// arrays through GetResultUID and UpdateLimitResultTraceProperties.
        /// </summary>
        public void Initialize()
        {
            _isLimitTestOn = _dict.SafeGet<IBooleanParameter>("IsLimitTestOn");
            _limitXOffsetArray = _dict.SafeGet<IDoubleParameterArray>("LimitXOffset");
            _limitYOffsetArray = _dict.SafeGet<IDoubleParameterArray>("LimitYOffset");
            // _limitUpperY and _limitLowerY are actual ListParameters
            _limitUpperY = _dict.SafeGet<IListParameterArray>("LimitUpper");
            _limitLowerY = _dict.SafeGet<IListParameterArray>("LimitLower");
            _limitMarginStateArray = _dict.SafeGet<IBooleanParameterArray>("LimitMarginState");
            _limitMarginArray = _dict.SafeGet<IDoubleParameterArray>("LimitMarginVal");
            _limitTypeArray = _dict.SafeGet<IEnumParameterArray>("LimitType");
            _limitXUnitArray = _dict.SafeGet<IEnumParameterArray>("LimitXUnits");
            // _limitX is actual ListParameter
            _limitX = _dict.SafeGet<IListParameterArray>("LimitX");
            _limitTraceDisplayOn = _dict.SafeGet<IBooleanParameterArray>("LimitDisplay");
            _testTraceWindowNumber = _dict.SafeGet<IIntParameterArray>("LimitTrace");
            _limitIsChanged = _dict.SafeGet<IBooleanParameterArray>("LimitIsChanged");
            _limitXReferenceTypeArray = _dict.SafeGet<IEnumParameterArray>("LimitXReference");
            _limitXReferenceOffsetArray = _dict.SafeGet<IDoubleParameterArray>("LimitXReferenceOffset");

            _centerFreq = _dict.SafeGet<IFrequencyParameter>("Center Frequency");
            _syncWordStartTime = _dict.SafeGet<IDoubleParameter>("ResSyncWordStartTime");
            _triggerSource = _dict.SafeGet<IEnumParameter>("TriggerSource");
            _triggerDelay = _dict.SafeGet<ITimeParameter>("Trigger Delay");
            _triggerDelayState = _dict.SafeGet<IBooleanParameter>("Trigger Delay State");
            _hwSettlingTime = _dict.SafeGet<ITimeParameter>("ResHwSettlingTime");
            _winTraceData = _dict.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = _dict.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _winTraceTimeUnit = _dict.SafeGet<IEnumParameterArray>("XTraceTimeUnit");

            // Builds the six limits and primes each from the current parameters, so they are
            // consistent before any change event arrives.
            for (int i = 0; i < 6; i++)
            {
                _vmaLimits[i] = new VmaLimit(_dict, i);


                // Trace-window numbers are 1-based, so a value of 2 selects window index 1 in the
                // window arrays.
                int windowIndex0 = _testTraceWindowNumber[i].Value - 1;
                // The UID and trace properties must be set before UpdateLimitXYList, so the limit
                // knows which trace and units its points will be compared against.
                _vmaLimits[i].ResultUID = GetResultUID(windowIndex0);
                UpdateLimitResultTraceProperties(i, windowIndex0);

                UpdateLimitXYList(i);
            }
            InitializeResultTraceDisplayState();

        }
        /// <summary>
        /// Registers one handler per parameter. The trigger source, trigger delay state and trigger
        /// delay all share OnTrigger_ValueChanged, because any of them can change the trigger delay
        /// used for x-reference offsets.
        /// </summary>
        public void SubscribeEvents(EventConnectionManager eventConnectionManager)
        {
            eventConnectionManager.Add(_isLimitTestOn, OnLimitTestOn_ValueChanged);
            eventConnectionManager.Add(_limitXOffsetArray, OnLimitXOffset_ValueChanged);
            eventConnectionManager.Add(_limitYOffsetArray, OnLimitYOffset_ValueChanged);
            eventConnectionManager.Add(_limitUpperY, OnLimitUpper_ValueChanged);
            eventConnectionManager.Add(_limitLowerY, OnLimitLower_ValueChanged);
            eventConnectionManager.Add(_limitX, OnLimitX_ValueChanged);
            eventConnectionManager.Add(_limitMarginStateArray, OnLimitMarginState_ValueChanged);
            eventConnectionManager.Add(_limitMarginArray, OnLimitMarginVal_ValueChanged);
            eventConnectionManager.Add(_limitTypeArray, OnLimitType_ValueChanged);
            eventConnectionManager.Add(_limitXReferenceTypeArray, OnLimitXReferenceType_ValueChanged);
            eventConnectionManager.Add(_limitXReferenceOffsetArray, OnLimitXReferenceOffset_ValueChanged);
            eventConnectionManager.Add(_limitTraceDisplayOn, OnLimitDisplayOn_ValueChanged);
            eventConnectionManager.Add(_testTraceWindowNumber, OnTestTraceWindowNumber_ValueChanged);
            eventConnectionManager.Add(_winTraceData, OnWindowTraceData_ValueChanged);
            eventConnectionManager.Add(_winTraceFormat, OnWindowTraceFormat_ValueChanged);
            eventConnectionManager.Add(_winTraceTimeUnit, OnWindowTraceTimeUnit_ValueChanged);
            eventConnectionManager.Add(_centerFreq, OnCenterFreq_ValueChanged);
            eventConnectionManager.Add(_syncWordStartTime, OnSyncWordStartTime_ValueChanged);
            eventConnectionManager.Add(_triggerSource, OnTrigger_ValueChanged);
            eventConnectionManager.Add(_triggerDelayState, OnTrigger_ValueChanged);
            eventConnectionManager.Add(_triggerDelay, OnTrigger_ValueChanged);
        }

        /// <summary>
        /// Limit test on state changed
        /// </summary>
        private void OnLimitTestOn_ValueChanged(object sender, EventArgs e)
        {

            // The new test state is copied into each limit's IsCheckPassFailOn. The count comes
            // from the display array's size rather than from _vmaLimits.Length.
            bool limitTestOn = _isLimitTestOn.Value;
            int limitNumber = _limitTraceDisplayOn.Size;
            for (int i = 0; i < limitNumber; i++)
            {
                _vmaLimits[i].IsCheckPassFailOn = limitTestOn;
            }
        }
        /// <summary>
        /// window trace data selection changed
        /// </summary>
        private void OnWindowTraceData_ValueChanged(object sender, EventArgs e)
        {
            // The changed element's position in the window array is the 0-based window index;
            // windowIndex is the same value in the 1-based form that the trace-window numbers use.
            int windowIndex0 = _winTraceData.FindIndex(sender);
            int windowIndex = windowIndex0 + 1;
            UpdateLimitXReferenceProperties(windowIndex0);

            //Update the limit information of the limit line which associates to the test trace
            int limitNumber = _testTraceWindowNumber.Size;
            for (int i = 0; i < limitNumber; i++)
            {
                // Only limits tested against this window and currently displayed are refreshed. A
                // hidden limit reloads its trace when its display is turned on, because
                // OnLimitDisplayOn_ValueChanged calls UpdateLimitResultTraceProperties itself.
                if (windowIndex == _testTraceWindowNumber[i].Value && _vmaLimits[i].LimitDisplayOn)
                {
                    _vmaLimits[i].ResultUID = GetResultUID(windowIndex0);
                    UpdateLimitResultTraceProperties(i, windowIndex - 1);
                    // After the trace units are refreshed, this may write the display parameter to
                    // false when the new trace's units no longer match the limit's units.
                    UpdateLimitTraceDisplayState(i, windowIndex - 1);
                }
            }
        }
        /// <summary>
        /// window trace format selection changed
        /// </summary>
        private void OnWindowTraceFormat_ValueChanged(object sender, EventArgs e)
        {
            // Same flow as the data-selection handler: a format change can alter the y unit, for
            // example in channel frequency response, so the units, UID and display state of
            // affected limits are recomputed.
            int windowIndex0 = _winTraceFormat.FindIndex(sender);
            int windowIndex = windowIndex0 + 1;
            UpdateLimitXReferenceProperties(windowIndex0);
            //Update the limit information of the limit line which associates to the test trace
            int limitNumber = _testTraceWindowNumber.Size;
            for (int i = 0; i < limitNumber; i++)
            {
                if (windowIndex == _testTraceWindowNumber[i].Value && _vmaLimits[i].LimitDisplayOn)
                {
                    _vmaLimits[i].ResultUID = GetResultUID(windowIndex0);
                    UpdateLimitResultTraceProperties(i, windowIndex - 1);
                    UpdateLimitTraceDisplayState(i, windowIndex - 1);
                }
            }
        }
        /// <summary>
        /// window trace time unit changed
        /// </summary>
        private void OnWindowTraceTimeUnit_ValueChanged(object sender, EventArgs e)
        {
            // A time-unit change swaps the x unit between Second and Symbol for several data types
            // and changes the x range, so displayed limits on this window are refreshed the same
            // way.
            int windowIndex0 = _winTraceTimeUnit.FindIndex(sender);
            int windowIndex = windowIndex0 + 1;
            //Update the limit information of the limit line which associates to the test trace
            int limitNumber = _testTraceWindowNumber.Size;
            for (int i = 0; i < limitNumber; i++)
            {
                if (windowIndex == _testTraceWindowNumber[i].Value && _vmaLimits[i].LimitDisplayOn)
                {
                    _vmaLimits[i].ResultUID = GetResultUID(windowIndex - 1);
                    UpdateLimitResultTraceProperties(i, windowIndex - 1);
                    UpdateLimitTraceDisplayState(i, windowIndex - 1);
                }
            }
        }
        /// <summary>
        /// testTraceWindowNumber changed
        /// </summary>
        private void OnTestTraceWindowNumber_ValueChanged(object sender, EventArgs e)
        {
            // Here the sender's position is a limit index, not a window index; the limit's new
            // window number then gives the window to bind to.
            int limitIndex = _testTraceWindowNumber.FindIndex(sender);

            int windowIndex0 = _testTraceWindowNumber[limitIndex].Value - 1;
            UpdateLimitXReferenceProperties(limitIndex);
            // Trace properties must be refreshed before UpdateLimitTraceDisplayState, because that
            // method compares the trace units these calls store against the limit's units.
            UpdateLimitResultTraceProperties(limitIndex, windowIndex0);
            _vmaLimits[limitIndex].ResultUID = GetResultUID(windowIndex0);

            UpdateLimitTraceDisplayState(limitIndex, windowIndex0);
            // Unlike the window handlers, this path re-runs pass/fail, since the limit is now
            // judged against a different trace.
            CheckPassFail();
        }
        private void UpdateLimitXReferenceProperties(int index)
        {
        }
        /// <summary>
        /// Packs a window's data selection and format into one integer: a data value of 3 with a
        /// format value of 2 gives 302. Windows with the same selections share a UID, and
        /// BuildExtrema groups limits by it.
        /// </summary>
        private int GetResultUID(int index)
        {
            return ((int)_winTraceData[index].Value) * 100 + (int)_winTraceFormat[index].Value;
        }
        /// <summary>
        /// Copies a window's units, validity, x range, point count and y data into one limit; a
        /// limit must be refreshed this way whenever its window's data, format or time unit
        /// changes.
        /// </summary>
        public void UpdateLimitResultTraceProperties(int limitIndex, int windowIndex0)
        {
            LimitXUnit xUnit = LimitXUnit.Hertz;
            LimitYUnit yUnit = LimitYUnit.dBm;
            // GetTraceUnit leaves the Hertz/dBm defaults in place on its invalid branches, so when
            // the trace is invalid IsTraceValid is the only reliable signal.
            bool traceValid = GetTraceUnit(windowIndex0, ref xUnit, ref yUnit);
            _vmaLimits[limitIndex].TraceXUnit = xUnit;
            _vmaLimits[limitIndex].TraceYUnit = yUnit;
            _vmaLimits[limitIndex].IsTraceValid = traceValid;

            // Data types with no x range leave both values as NaN, because GetTraceStartStop does
            // not assign them on that path.
            double traceStart = double.NaN;
            double traceStop = double.NaN;
            GetTraceStartStop(windowIndex0, ref traceStart, ref traceStop);
            int tracePoints = GetTraceDataPoints(windowIndex0);
            SAListValue<float> yValue = GetTraceData(windowIndex0);

            _vmaLimits[limitIndex].TraceData = yValue;
            _vmaLimits[limitIndex].TraceStart = traceStart;
            _vmaLimits[limitIndex].TraceStop = traceStop;
            _vmaLimits[limitIndex].NumberOfTracePoints = tracePoints;
        }
        /// <summary>
        /// get the trace X axis unit and Yaxis units of current selected window trace
        /// </summary>
        private Boolean GetTraceUnit(int windowIndex, ref LimitXUnit xUnit, ref LimitYUnit yUnit)
        {
            // Maps a window's data type, format and time unit to the x and y units a limit must
            // use. It returns false when that combination has no limit-testable trace.
            bool trace_valid = false;
            TraceDataType traceType = (TraceDataType)_winTraceData[windowIndex].Value;
            TraceFormatType traceFormat = (TraceFormatType)_winTraceFormat[windowIndex].Value;
            TraceTimeUnit traceTimeUnit = (TraceTimeUnit)_winTraceTimeUnit[windowIndex].Value;

            // The normalize state is read from the dictionary on every call. It switches y units,
            // for example from dBm to Normalized or from V to Percent, so a limit set up in one
            // mode fails the unit match in the other.
            bool normalized = _dict.SafeGet<IBooleanParameter>("IqNormalizeState").Value;
            switch (traceType)
            {
                case TraceDataType.RawMainTime:
                case TraceDataType.SearchTime:
                case TraceDataType.Time:
                    xUnit = LimitXUnit.Second;
                    yUnit = LimitYUnit.dBm;
                    trace_valid = true;
                    break;
                // The default label shares this branch, so an unlisted data type is treated as a
                // raw spectrum in Hertz/dBm and reported valid. A C# switch matches by value, so
                // the cases placed after default are still reached.
                case TraceDataType.Spectrum://raw IQ spectrum
                default:
                    xUnit = LimitXUnit.Hertz;
                    yUnit = LimitYUnit.dBm;
                    trace_valid = true;
                    break;
                case TraceDataType.IqMeasSpectrum:
                case TraceDataType.IqRefSpectrum:
                case TraceDataType.ErrorVectorSpectrum:
                    xUnit = LimitXUnit.Hertz;
                    yUnit = normalized ? LimitYUnit.Normalized : LimitYUnit.dBm;
                    trace_valid = true;
                    break;
                // For channel frequency response the y unit follows the format: WrapPhase gives
                // Degree, GroupDelay gives Second, and LogMag or any other format gives dB.
                case TraceDataType.ChFreqResponse:
                    xUnit = LimitXUnit.Hertz;
                    switch (traceFormat)
                    {
                        case TraceFormatType.LogMag: default: yUnit = LimitYUnit.dB; break;
                        case TraceFormatType.WrapPhase: yUnit = LimitYUnit.Degree; break;
                        case TraceFormatType.GroupDelay: yUnit = LimitYUnit.Second; break;
                    }
                    trace_valid = true;
                    break;
                case TraceDataType.IqMeasTime:
                case TraceDataType.IqRefTime:
                    // Only Real and Imag formats are testable for measured or reference IQ time
                    // traces. Other formats return false and leave the units as the caller passed
                    // them.
                    switch (traceFormat)
                    {
                        case TraceFormatType.Real:
                        case TraceFormatType.Imag:
                            xUnit = LimitXUnit.Second;
                            yUnit = normalized ? LimitYUnit.Normalized : LimitYUnit.V;
                            trace_valid = true;
                            break;
                        default:
                            trace_valid = false;
                            break;
                    }
                    break;
                case TraceDataType.ErrorVectorTime:
                    // The x unit is Symbol only when the window's time unit is Symbol; any other
                    // time unit gives Second.
                    xUnit = traceTimeUnit == TraceTimeUnit.Symbol ? LimitXUnit.Symbol : LimitXUnit.Second;
                    yUnit = normalized ? LimitYUnit.Percent : LimitYUnit.V;
                    trace_valid = true;
                    break;
                case TraceDataType.IqMagError:
                    xUnit = traceTimeUnit == TraceTimeUnit.Symbol ? LimitXUnit.Symbol : LimitXUnit.Second;
                    yUnit = normalized ? LimitYUnit.Percent : LimitYUnit.V;
                    trace_valid = true;
                    break;
                case TraceDataType.IqPhaseError:
                    xUnit = traceTimeUnit == TraceTimeUnit.Symbol ? LimitXUnit.Symbol : LimitXUnit.Second;
                    yUnit = LimitYUnit.Degree;
                    trace_valid = true;
                    break;
                case TraceDataType.EqImpulseResponse:
                    xUnit = traceTimeUnit == TraceTimeUnit.Symbol ? LimitXUnit.Symbol : LimitXUnit.Second;
                    yUnit = LimitYUnit.dB;
                    trace_valid = true;
                    break;
                // These data types carry no numeric trace, so they are always invalid and both
                // units keep their incoming values.
                case TraceDataType.DemodResults:
                case TraceDataType.DemodBits:
                case TraceDataType.DecodeResults:
                case TraceDataType.NoData:
                    trace_valid = false;
                    break;
            }
            return trace_valid;
        }
        /// <summary>
        /// Computes a window's x-axis range in the same units GetTraceUnit picks. Time traces use
        /// offset plus length, spectra use center plus or minus half the span, and demodulated
        /// traces use point counts.
        /// </summary>
        private void GetTraceStartStop(int windowIndex0, ref double traceStart, ref double traceStop)
        {
            TraceDataType traceType = (TraceDataType)_winTraceData[windowIndex0].Value;
            TraceTimeUnit traceTimeUnit = (TraceTimeUnit)_winTraceTimeUnit[windowIndex0].Value;
            double cf,span;
            // Symbol rate and points per symbol are read for every data type, even though only the
            // demodulated time and impulse-response cases use them.
            double symbolRate = _dict.SafeGet<IFrequencyParameter>("SymbolRate").Value;
            int pointsPerSymbol = _dict.SafeGet<IIntParameter>("PointsPerSymbol").Value;
            switch (traceType)
            {
                // Pre-demodulation time traces start at their offset and stop one trace length
                // later, for example an offset of 1 ms and a length of 2 ms give 1 ms to 3 ms.
                case TraceDataType.RawMainTime:
                    traceStart = _dict.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset").Value;
                    traceStop = traceStart + _dict.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength").Value;
                    break;
                case TraceDataType.SearchTime:
                    traceStart = _dict.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset").Value;
                    traceStop = traceStart + _dict.SafeGet<ITimeParameter>("ResSearchTimeTraceLength").Value;
                    break;
                case TraceDataType.Time:
                    traceStart = _dict.SafeGet<ITimeParameter>("ResTimeTraceOffset").Value;
                    traceStop = traceStart + _dict.SafeGet<ITimeParameter>("ResTimeTraceLength").Value;
                    break;
                // Example: a center of 1 GHz and a span of 10 MHz give 995 MHz to 1005 MHz.
                // Unlisted data types take this branch as well, matching GetTraceUnit.
                case TraceDataType.Spectrum://raw IQ spectrum
                default:
                    cf = _dict.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    span = _dict.SafeGet<IFrequencyParameter>("InfoBandwidth").Value;
                    traceStart = cf - span / 2.0;
                    traceStop = cf + span / 2.0;
                    break;
                case TraceDataType.IqMeasSpectrum:
                    cf = _dict.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                    span = _dict.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceStart = cf - span / 2.0;
                    traceStop = cf + span / 2.0;
                    break;
                case TraceDataType.IqRefSpectrum:
                    cf = _dict.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                    span = _dict.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceStart = cf - span / 2.0;
                    traceStop = cf + span / 2.0;
                    break;
                case TraceDataType.ErrorVectorSpectrum:
                    cf = _dict.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                    span = _dict.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceStart = cf - span / 2.0;
                    traceStop = cf + span / 2.0;
                    break;
                // Channel frequency response centers on the front-panel center frequency but uses
                // the demodulation bandwidth as its span.
                case TraceDataType.ChFreqResponse:
                    cf = _dict.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    span = _dict.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceStart = cf - span / 2.0;
                    traceStop = cf + span / 2.0;
                    break;
                case TraceDataType.IqMeasTime:
                case TraceDataType.IqRefTime:
                case TraceDataType.ErrorVectorTime:
                case TraceDataType.IqMagError:
                case TraceDataType.IqPhaseError:
                    traceStart = 0.0;
                    // The axis starts at 0. With 801 points and 4 points per symbol, stop is 800/4
                    // = 200 symbols; in seconds at a 1 MHz symbol rate that is 200 µs.
                    // GetTraceDataPoints fetches the trace data again to get the count.
                    traceStop = traceTimeUnit == TraceTimeUnit.Symbol ? (GetTraceDataPoints(windowIndex0) - 1) / (double)pointsPerSymbol :
                        (GetTraceDataPoints(windowIndex0) - 1) / (double)pointsPerSymbol / symbolRate;
                    break;
                case TraceDataType.EqImpulseResponse:

                    // The impulse response is centered on zero. With 33 points and 4 points per
                    // symbol, temp is 32/2/4 = 4, giving -4 to 4 symbols, or each bound divided by
                    // the symbol rate in seconds.
                    double temp = (GetTraceDataPoints(windowIndex0) - 1) / 2.0 / pointsPerSymbol;
                    traceStart = traceTimeUnit == TraceTimeUnit.Symbol ? -temp : -temp / symbolRate;
                    traceStop = traceTimeUnit == TraceTimeUnit.Symbol ? temp : temp / symbolRate;
                    break;
                case TraceDataType.DemodResults:
                case TraceDataType.DemodBits:
                case TraceDataType.DecodeResults:
                case TraceDataType.NoData:
                    // do nothing as trace is invalid
                    break;
            }
        }
        /// <summary>
        /// The starting value is a one-element NaN list, so data types and formats without data
        /// return a list of length 1 rather than null or empty.
        /// </summary>
        private SAListValue<Single> GetTraceData(int windowIndex0)
        {
            SAListValue<Single> yValue = new SAListValue<Single>(new Single[] { Single.NaN });
            TraceDataType traceType = (TraceDataType)_winTraceData[windowIndex0].Value;
            TraceFormatType traceFormat = (TraceFormatType)_winTraceFormat[windowIndex0].Value;
            bool normalized = _dict.SafeGet<IBooleanParameter>("IqNormalizeState").Value;

            switch (traceType)
            {
                case TraceDataType.RawMainTime:
                    yValue = _dict.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV").Value;
                    break;
                case TraceDataType.SearchTime:
                    yValue = _dict.SafeGet<SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV").Value;
                    break;
                case TraceDataType.Time:
                    yValue = _dict.SafeGet<SAListParameter<float>>("ResIqTimeDataEnvelopeV").Value;
                    break;
                // Listing default ahead of Spectrum does not change matching: unlisted data types
                // read the raw IQ spectrum, the same trace GetTraceUnit and GetTraceStartStop
                // assume for them.
                default:
                case TraceDataType.Spectrum://raw IQ spectrum
                    yValue = _dict.SafeGet<SAListParameter<float>>("ResIqRawDataSpectrumV").Value;
                    break;
                case TraceDataType.IqMeasSpectrum:
                    // The normalize state picks between the normalized and the absolute result for
                    // the same trace, which must agree with the y unit GetTraceUnit chose for this
                    // window.
                    yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV").Value :
                        _dict.SafeGet<SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;
                    break;
                case TraceDataType.IqRefSpectrum:
                    yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV").Value :
                        _dict.SafeGet<SAListParameter<float>>("ResIqRefDataSpectrumV").Value;
                    break;
                case TraceDataType.ErrorVectorSpectrum:
                    yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResNormalizedEvmSpectrumV").Value :
                        _dict.SafeGet<SAListParameter<float>>("ResEvmSpectrumV").Value;
                    break;
                case TraceDataType.ChFreqResponse:
                    switch (traceFormat)
                    {
                        case TraceFormatType.LogMag:
                        default:
                            yValue = _dict.SafeGet<SAListParameter<float>>("ResAmptdVsFreqV").Value;
                            break;
                        case TraceFormatType.WrapPhase:
                            yValue = _dict.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV").Value;
                            break;
                        case TraceFormatType.GroupDelay:
                            yValue = _dict.SafeGet<SAListParameter<float>>("ResGroupDelayVsFreqV").Value;
                            break;
                    }
                    break;
                case TraceDataType.IqMeasTime:
                    switch (traceFormat)
                    {
                        // Phase, IQ, constellation and eye formats have no single y trace here, so
                        // the NaN placeholder is returned; GetTraceUnit marks these same formats
                        // invalid.
                        case TraceFormatType.WrapPhase:
                        case TraceFormatType.UnwrapPhase:
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                        case TraceFormatType.EyeI:
                        case TraceFormatType.EyeQ:
                            break;
                        case TraceFormatType.Real:
                            yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResINormalizedMeasDataV").Value :
                                _dict.SafeGet<SAListParameter<float>>("ResIMeasDataV").Value;
                            break;
                        case TraceFormatType.Imag:
                            yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResQNormalizedMeasDataV").Value :
                                _dict.SafeGet<SAListParameter<float>>("ResQMeasDataV").Value;
                            break;
                        default:
                            break;
                    }
                    break;
                case TraceDataType.IqRefTime:
                    switch (traceFormat)
                    {
                        case TraceFormatType.WrapPhase:
                        case TraceFormatType.UnwrapPhase:
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                        case TraceFormatType.EyeI:
                        case TraceFormatType.EyeQ:
                            break;
                        case TraceFormatType.Real:
                            yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResINormalizedRefDataV").Value :
                                _dict.SafeGet<SAListParameter<float>>("ResIRefDataV").Value;
                            break;
                        case TraceFormatType.Imag:
                            yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResQNormalizedRefDataV").Value :
                                _dict.SafeGet<SAListParameter<float>>("ResQRefDataV").Value;
                            break;
                        default:
                            break;
                    }
                    break;
                // Normalized mode reads the EVM result and absolute mode reads the symbol error;
                // this matches GetTraceUnit giving Percent or V.
                case TraceDataType.ErrorVectorTime:
                    yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResEvmV").Value :
                        _dict.SafeGet<SAListParameter<float>>("ResSymbolErrorV").Value;
                    break;
                case TraceDataType.IqMagError:
                    yValue = normalized ? _dict.SafeGet<SAListParameter<float>>("ResMagErrV").Value :
                        _dict.SafeGet<SAListParameter<float>>("ResMagErrAbsV").Value;
                    break;
                case TraceDataType.IqPhaseError:
                    yValue = _dict.SafeGet<SAListParameter<float>>("ResPhaseErrV").Value;
                    break;
                case TraceDataType.EqImpulseResponse:
                    yValue = _dict.SafeGet<SAListParameter<float>>("ResEqImpulseResponseV").Value;
                    break;
                case TraceDataType.DemodResults:
                case TraceDataType.DemodBits:
                case TraceDataType.DecodeResults:
                case TraceDataType.NoData:
                    // do nothing as trace is invalid
                    break;
            }
            return yValue;
        }

        /// <summary>
        /// The point count is the length of the current data list. For invalid combinations it is
        /// 1, because of the NaN placeholder in GetTraceData.
        /// </summary>
        private int GetTraceDataPoints(int windowIndex0)
        {  
            return GetTraceData(windowIndex0).Length;
        }

        /// <summary>
        /// A change to any limit list rebuilds the limit's XY points before re-evaluating, so
        /// CheckPassFail sees the new points. The change flag is raised last.
        /// </summary>
        private void OnLimitUpper_ValueChanged(object sender, System.EventArgs e)
        {
            int limitNumber = _limitUpperY.FindIndex(sender);
            UpdateLimitXYList(limitNumber);
            CheckPassFail();
            _limitIsChanged[limitNumber].Value = true;
        }

        private void OnLimitLower_ValueChanged(object sender, System.EventArgs e)
        {
            int limitNumber = _limitLowerY.FindIndex(sender);
            UpdateLimitXYList(limitNumber);
            CheckPassFail();
            _limitIsChanged[limitNumber].Value = true;
        }

        private void OnLimitX_ValueChanged(object sender, System.EventArgs e)
        {
            int limitNumber = _limitX.FindIndex(sender);
            UpdateLimitXYList(limitNumber);
            CheckPassFail();
            _limitIsChanged[limitNumber].Value = true;
        }
        private void OnLimitMarginState_ValueChanged(object sender, EventArgs e)
        {
            int limitNumber = _limitMarginStateArray.FindIndex(sender);

            // Margin is stored as a magnitude, so a user value of -0.5 becomes 0.5; with the
            // margin state off it is 0 whatever the value.
            _vmaLimits[limitNumber].Margin = _limitMarginStateArray[limitNumber].Value == true ?
                Math.Abs(_limitMarginArray[limitNumber].Value) : .0d;

            CheckPassFail();
            _limitIsChanged[limitNumber].Value = true;
        }

        private void OnLimitMarginVal_ValueChanged(object sender, EventArgs e)
        {
            int limitNumber = _limitMarginArray.FindIndex(sender);

            // The same rule as the margin-state handler, so the stored margin depends on both
            // parameters whichever of them changed.
            _vmaLimits[limitNumber].Margin = _limitMarginStateArray[limitNumber].Value == true ?
                Math.Abs(_limitMarginArray[limitNumber].Value) : .0d;
            CheckPassFail();
            _limitIsChanged[limitNumber].Value = true;
        }

        private void OnLimitType_ValueChanged(object sender, System.EventArgs e)
        {
            int limitNumber = _limitTypeArray.FindIndex(sender);
            //copy the limit value from the previous limit list to the new one
            if ((LimitUpperLower)_limitTypeArray[limitNumber].Value == LimitUpperLower.Lower)
            {
                _limitLowerY[limitNumber].Value
                    = new ListValue(_limitUpperY[limitNumber].Value.ToArray());
            }
            else
            {
                _limitUpperY[limitNumber].Value
                   = new ListValue(_limitLowerY[limitNumber].Value.ToArray());
            }
            // The rebuild reads the list that matches the new type, which now holds the copied
            // points, so switching type keeps the same limit shape.
            UpdateLimitXYList(limitNumber);
            CheckPassFail();
            _limitIsChanged[limitNumber].Value = true;
        }

        void OnLimitXReferenceType_ValueChanged(object sender, EventArgs e)
        {
            int limitIndex = _limitXReferenceTypeArray.FindIndex(sender);
            // The reference type is stored before the offset is recomputed below. Each branch then
            // writes the offset parameter, which OnLimitXReferenceOffset_ValueChanged copies into
            // the limit.
            _vmaLimits[limitIndex].XReferenceType = (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value;
            // Comparing as int works because LimitXUnit values are stored in the enum parameter;
            // the same test is written with an enum cast in the branches below.
            if ((int)_limitXUnitArray[limitIndex].Value == (int)LimitXUnit.Hertz
             && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToCF)
            {//change the x offset to center freq if the limit is on frequency domain.
                // Example: with the center at 2.4 GHz, a Hertz limit relative to CF gets an offset
                // of 2.4 GHz.
                _limitXReferenceOffsetArray[limitIndex].Value = _centerFreq.Value;
            }
            else if ((LimitXUnit)_limitXUnitArray[limitIndex].Value == LimitXUnit.Second
                && IsPreDemodTimeTrace(limitIndex)
                && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToTrigger)
            {//change the x offset to trigger delay if the limit is on pre demod time domain.
                _limitXReferenceOffsetArray[limitIndex].Value = GetTriggerDelayTime();
            }
            else if ((LimitXUnit)_limitXUnitArray[limitIndex].Value == LimitXUnit.Second
                && IsPreDemodTimeTrace(limitIndex)
                && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToSync)
            {
                // Sync-relative offset here is the EVM start index times the acquisition sample
                // interval, plus trigger delay: 1000 samples at 10 ns is 10 µs, and a 1 µs delay
                // gives 11 µs.
                ITimeParameter resActualAcqSampleInterval = _dict.SafeGet<ITimeParameter>("ResActualAcqSampleInterval");
                IIntParameter startIndex = _dict.SafeGet<IIntParameter>("ResEvmCalcStartIndex");
                double syncToTriggerDelay = startIndex.Value * resActualAcqSampleInterval.Value;
                _limitXReferenceOffsetArray[limitIndex].Value = syncToTriggerDelay + GetTriggerDelayTime();
            }
            else//not supported cases, set the x reference offset to zero.
            {
                // Any other combination of unit, trace and reference sets the offset to zero.
                _limitXReferenceOffsetArray[limitIndex].Value = 0.0d;
            }

        }
        /// <summary>
        /// Only the raw main time trace counts as pre-demodulation here, so trigger- and
        /// sync-relative offsets are kept up to date only for limits on that trace.
        /// </summary>
        private bool IsPreDemodTimeTrace(int index)
        {
            int windowIndex0 = _testTraceWindowNumber[index].Value - 1;
            TraceDataType traceType = (TraceDataType)_winTraceData[windowIndex0].Value;
            return traceType == TraceDataType.RawMainTime;
        }
        /// <summary>
        /// A free-run trigger or a disabled delay contributes no delay, so trigger-relative offsets
        /// fall back to 0.
        /// </summary>
        private double GetTriggerDelayTime()
        {
            if ((TriggerSource)_triggerSource.Value == TriggerSource.Free || _triggerDelayState.Value == false)
            {
                return 0.0d;
            }
            else
            {
                return _triggerDelay.Value;
            }
        }
        /// <summary>
        /// Copies the offset into the limit; the handlers that compute offsets write the parameter,
        /// and this handler carries the value into the limit.
        /// </summary>
        void OnLimitXReferenceOffset_ValueChanged(object sender, EventArgs e)
        {
            int limitIndex = _limitXReferenceOffsetArray.FindIndex(sender);
            _vmaLimits[limitIndex].XReferenceOffset = _limitXReferenceOffsetArray[limitIndex].Value;
        }
        private void OnCenterFreq_ValueChanged(object sender, EventArgs e)
        {
            // Every limit relative to the center frequency on a Hertz axis follows the new center;
            // other limits keep their offsets.
            for (int limitIndex = 0; limitIndex < 6; limitIndex++)
            {
                if ((int)_limitXUnitArray[limitIndex].Value == (int)LimitXUnit.Hertz
                    && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToCF)
                {//change the x offset to center freq if the limit is on frequency domain.
                    _limitXReferenceOffsetArray[limitIndex].Value = _centerFreq.Value;
                }
            }
        }

        private void OnSyncWordStartTime_ValueChanged(object sender, EventArgs e)
        {
            for (int limitIndex = 0; limitIndex < 6; limitIndex++)
            {
                if (IsPreDemodTimeTrace(limitIndex)
                     && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToSync)
                {//change the x offset to sync if the limit is on pre demode time domain.
                    // A NaN sync start time is treated as 0, so the offset becomes the trigger
                    // delay alone; otherwise a 5 µs sync start with a 1 µs delay gives 6 µs.
                    _limitXReferenceOffsetArray[limitIndex].Value = double.IsNaN(_syncWordStartTime.Value) ? 0.0d + GetTriggerDelayTime() :
                        _syncWordStartTime.Value + GetTriggerDelayTime();
                }
            }
        }   

        /// <summary>
        /// A limit has only one reference type, so at most one of the two updates below applies to
        /// it. Sync-relative offsets include the trigger delay and must also be rebuilt here.
        /// </summary>
        private void OnTrigger_ValueChanged(object sender, EventArgs e)
        {
            for (int limitIndex = 0; limitIndex < 6; limitIndex++)
            {
                if (IsPreDemodTimeTrace(limitIndex)
                    && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToTrigger)
                {
                    _limitXReferenceOffsetArray[limitIndex].Value = GetTriggerDelayTime();
                }
                if (IsPreDemodTimeTrace(limitIndex)
              && (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value == LimitXReference.RelativeToSync)
                {
                    _limitXReferenceOffsetArray[limitIndex].Value = double.IsNaN(_syncWordStartTime.Value) ? 0.0d + GetTriggerDelayTime() :
                        _syncWordStartTime.Value + GetTriggerDelayTime();
                }
            }
        }


        /// <summary>
        /// Turning a limit's display on reloads its trace and checks units and x reference. If
        /// either check fails, the request is refused, an error is posted and the parameter is
        /// reset to off.
        /// </summary>
        private void OnLimitDisplayOn_ValueChanged(object sender, EventArgs e)
        {
            int limitIndex = _limitTraceDisplayOn.FindIndex(sender);
            bool limitDisplayOn = _limitTraceDisplayOn[limitIndex].Value;
            bool xReferenceValid = false;
            if (limitDisplayOn)
            {
                // The trace is reloaded here because the window handlers skip hidden limits, so
                // the stored trace may be out of date.
                int windowIndex0 = _testTraceWindowNumber[limitIndex].Value - 1;
                _vmaLimits[limitIndex].ResultUID = GetResultUID(windowIndex0);
                UpdateLimitResultTraceProperties(limitIndex, windowIndex0);
                xReferenceValid = CheckLimitXReferenceValid(limitIndex, windowIndex0);
            }
            // This is also computed when display is off, but then it has no effect, because
            // limitDisplayOn is already false.
            bool traceUnitValid = _vmaLimits[limitIndex].TraceXUnit == _vmaLimits[limitIndex].XUnit
                  && _vmaLimits[limitIndex].TraceYUnit == _vmaLimits[limitIndex].YUnit
                  && _vmaLimits[limitIndex].IsTraceValid;
            limitDisplayOn = limitDisplayOn && xReferenceValid && traceUnitValid;
            _vmaLimits[limitIndex].LimitDisplayOn = limitDisplayOn;

            // This branch runs only when the user asked for display on and a check refused it. The
            // unit error takes priority when both checks fail.
            if (!limitDisplayOn && _limitTraceDisplayOn[limitIndex].Value)//turn on limit display failed, but the parameter value is on
            {

                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                if (!traceUnitValid)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.MSB_COMMON_ERROR, "The limit line unit is different from current selected window's trace unit!");
                }
                else if (!xReferenceValid)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.MSB_COMMON_ERROR, "The limit line x reference is not avaiable for current selected window!");
                }
                // Writing false keeps the parameter in step with the limit's LimitDisplayOn, which
                // was set to false above.
                _limitTraceDisplayOn[limitIndex].Value = false;//reset the parameter value to off
            }

            // Runs after LimitDisplayOn is set, so a refused or hidden limit is left out of the
            // overall result.
            CheckPassFail();
        }
        /// <summary>
        /// Center-frequency references are valid only on frequency-domain traces, and trigger or
        /// sync references only on the raw main time trace; any other reference type is valid on
        /// every trace.
        /// </summary>
        private bool CheckLimitXReferenceValid(int limitIndex, int winIndex0)
        {
            TraceDataType windowTraceType = (TraceDataType)_winTraceData[winIndex0].Value;
            var xRef = (LimitXReference)_limitXReferenceTypeArray[limitIndex].Value;
            if (xRef == LimitXReference.RelativeToCF)
            {
                switch (windowTraceType)
                {
                    case TraceDataType.Spectrum:
                    case TraceDataType.IqMeasSpectrum:
                    case TraceDataType.IqRefSpectrum:
                    case TraceDataType.ErrorVectorSpectrum:
                    case TraceDataType.ChFreqResponse:
                        return true;
                    default:
                        return false;
                }
            }
            else if (xRef == LimitXReference.RelativeToTrigger || xRef == LimitXReference.RelativeToSync)
            {
                switch (windowTraceType)
                {
                    case TraceDataType.RawMainTime:
                        return true;
                    default:
                        return false;
                }
            }
            else
                return true;
        }
        private void OnLimitXOffset_ValueChanged(object sender, EventArgs e)
        {
            int limitIndex = _limitXOffsetArray.FindIndex(sender);
            _vmaLimits[limitIndex].XOffset = _limitXOffsetArray[limitIndex].Value;
        }
        private void OnLimitYOffset_ValueChanged(object sender, EventArgs e)
        {
            int limitIndex = _limitYOffsetArray.FindIndex(sender);
            _vmaLimits[limitIndex].YOffset = _limitYOffsetArray[limitIndex].Value;
        }

        /// <summary>
        /// Rebuilds a limit's points from the shared X list and either the upper or the lower Y
        /// list, according to the limit type.
        /// </summary>
        private void UpdateLimitXYList(int limitIndex)
        {
            bool upper = (LimitUpperLower)_limitTypeArray[limitIndex].Value == LimitUpperLower.Upper ? true : false;
            _vmaLimits[limitIndex].Upper = upper;
            double[] x = (double[])_limitX[limitIndex].Value.ToArray();
            double[] y = upper ? (double[])_limitUpperY[limitIndex].Value.ToArray() : (double[])_limitLowerY[limitIndex].Value.ToArray();

            // Surplus points in the longer list are dropped: 5 X values and 3 Y values give 3
            // pairs.
            int count = Math.Min(x.Length, y.Length);
            // The XYList receives positive infinity for an upper limit and negative infinity for a
            // lower one.
            XYList xY = new XYList(upper ? double.PositiveInfinity : double.NegativeInfinity);
            for (int i = 0; i < count; i++)
            {
                XYPair xYPair = new XYPair(x[i], y[i]);
                xY.Add(xYPair);
            }
            _vmaLimits[limitIndex].LimitXYParameters = xY;
        }
        private void InitializeResultTraceDisplayState()
        {
            //do nothing now
        }
        /// <summary>
        /// Writes the display parameter from the unit match: if the parameter was on but the trace
        /// units or validity no longer match, it is forced off; it is never switched on here.
        /// </summary>
        private void UpdateLimitTraceDisplayState(int limitIndex, int winIndex0)
        {
            bool limitDisplayOn = _limitTraceDisplayOn[limitIndex].Value;
            bool traceDisplayOn = false;
            if (limitDisplayOn)
            {
                traceDisplayOn = _vmaLimits[limitIndex].TraceXUnit == _vmaLimits[limitIndex].XUnit
                    && _vmaLimits[limitIndex].TraceYUnit == _vmaLimits[limitIndex].YUnit
                    && _vmaLimits[limitIndex].IsTraceValid;
                
            }
            _limitTraceDisplayOn[limitIndex].Value = traceDisplayOn;

        }

        /// <summary>
        /// Merges all displayed limits that share the target's result UID and direction into
        /// caller-owned arrays. Upper limits keep the lowest value at each point and lower limits
        /// keep the highest: upper limits of 10 and 8 at a point give 8. If nothing matches, dest
        /// is left untouched.
        /// </summary>
        public void BuildExtrema(int targetLimitIndex, double[] dest, double[] margin)
        {
            Boolean first = true;
            VmaLimit targetLimit = _vmaLimits[targetLimitIndex];
            for (int i = 0; i < _vmaLimits.Length; i++)
            {
                VmaLimit limit = _vmaLimits[i];
                // Display is judged by the parameter value here, not by the limit's LimitDisplayOn
                // flag that CheckPassFail and CLimit use.
                if (_limitTraceDisplayOn[i].Value)
                {
                    if (limit.ResultUID == targetLimit.ResultUID && limit.Upper == targetLimit.Upper)
                    {
                        double[] yArray = limit.LimitYArray;
                        double[] marginArray = limit.MarginYArray;
                        // A limit is merged only when its Y array has the same length as dest;
                        // tracePoints elements are then copied or compared, so dest and margin
                        // must hold at least that many.
                        if (yArray.Length == dest.Length)
                        {
                            int tracePoints = limit.NumberOfTracePoints;
                            if (first)
                            {
                                // The first matching limit seeds dest and margin; later ones are
                                // folded in with Min or Max.
                                Array.Copy(yArray, dest, tracePoints);
                                // Limits without margin data leave margin as it is.
                                if (marginArray != null)
                                    Array.Copy(marginArray, margin, tracePoints);
                                first = false;
                            }
                            else
                            {
                                if (limit.Upper == true)
                                {
                                    for (int j = 0; j < tracePoints; j++)
                                    {
                                        dest[j] = Math.Min(dest[j], yArray[j]);
                                    }
                                    if (marginArray != null)
                                        for (int j = 0; j < tracePoints; j++)
                                        {
                                            margin[j] = Math.Min(margin[j], marginArray[j]);
                                        }
                                }
                                else
                                {
                                    for (int j = 0; j < tracePoints; j++)
                                    {
                                        dest[j] = Math.Max(dest[j], yArray[j]);
                                    }
                                    if (marginArray != null)
                                        for (int j = 0; j < tracePoints; j++)
                                        {
                                            margin[j] = Math.Max(margin[j], marginArray[j]);
                                        }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal array itself, so changes to its elements affect this handler.
        /// </summary>
        public VmaLimit[] Items
        {
            get { return _vmaLimits; }
        }
        public VmaLimit this[int i]
        {
            get { return _vmaLimits[i]; }
        }
        /// <summary>
        /// Sets the overall fail flag when any displayed limit reports Fail. Hidden limits are
        /// neither re-evaluated nor counted.
        /// </summary>
        public void CheckPassFail()
        {
            // The flag is cleared first and only set back to true by a displayed failing limit, so
            // with no displayed limits the overall result is not failed.
            IBooleanParameter overall_pass_fail = _dict.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            overall_pass_fail.Value = false;

            foreach (VmaLimit limit in _vmaLimits)
            {
                if (limit.LimitDisplayOn)
                    limit.CheckPassFail();
                if (limit.LimitDisplayOn && limit.PassFail == LimitPassEnum.Fail)
                    overall_pass_fail.Value = true;

            }
        }
        /// <summary>
        /// Returns 0 when no limit is both displayed and has its result trace shown, 1 when all
        /// such limits pass, and 2 as soon as one has any result other than Pass. For example, pass
        /// then fail gives 2.
        /// </summary>
        public int CLimit()
        {
            int status = 0;//not performed or pass
            foreach (VmaLimit limit in _vmaLimits)
            {
                if (limit.LimitDisplayOn && limit.ResultTraceDisplayOn)
                {
                    if (limit.PassFail == LimitPassEnum.Pass)
                    {
                        if (status == 0)
                            status = 1;//pass
                    }
                    else
                    {
                        status = 2;//fail
                        break;
                    }

                }
            }
            return status;
        }
    }
}
