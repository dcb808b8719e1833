/*
 * Keeps each marker's position for an OFDMA modulation-analysis display in two synchronized forms:
 * the absolute X position held by the base marker handler, and a subcarrier/symbol pair stored in
 * per-marker integer parameters. A change of absolute X is split into subcarrier and symbol, and
 * an edit of either is folded back into absolute X on a grid whose row length is the subcarrier
 * count. Handlers are detached around internal writes so the two sides do not re-trigger each
 * other with half-updated pairs. The same absolute X is mapped, per trace type, to an index into
 * the fetched result traces, which drives Y readout, delta differences and peak searches. Changing
 * the subcarrier count or either offset resets the markers to the start of the grid.
 */
using Agilent.Physics;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// A derived class of MarkerDataHandlerBase that ONLY WimaxOfdmaModAnalysis Measurement should utilize for
    /// overriding the functionality in the base.
    /// Use this file to centralize handling of marker behavior in WimaxOfdmaModAnalysis mode.
    /// 
    /// マーカ位置はSubcarrier/Symbolの組と絶対X位置の間で相互に変換して同期する。
    /// </summary>
    public class WimaxOfdmaModAnalysisMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Search modes for GetPeakIndex. AllMax and AllMin scan the whole trace. NextAll finds the
        /// highest value strictly below the marker's current value anywhere on the trace. NextRight
        /// and NextLeft do the same, but only to the right or left of the marker.
        /// </summary>
        public enum MarkerNextPeakSearchMode
        {
            AllMax,
            AllMin,
            NextAll,
            NextRight,
            NextLeft
        }

        /// <summary>
        /// マーカ数
        /// </summary>
        public static readonly int MARKER_NUM = 12;


        // 各マーカ毎のX（Sub Carrier）X（Symbol）値.
        private IIntParameterArray m_markerXSubCarrierArray;

        /// <summary>
        /// Per-marker subcarrier and symbol parameters. For an Absolute marker they hold grid
        /// coordinates. For a Delta marker they hold offsets from the reference marker, as written
        /// in MarkerXDataTouchedOrChanged and added back in updateAbsXPosFromSubCarrier.
        /// </summary>
        private IIntParameterArray m_markerXSymbolArray;

        // 変調書式
        private IIntParameter m_numOfSubCarriers;

        /// <summary>
        /// The zone offset and symbol offset parameters are used in this class only to subscribe
        /// ResetSubcarrierSymbol to their changes. The symbol offset used in the conversions comes
        /// from Utilities.getCurrentSymbolOffset.
        /// </summary>
        private IIntParameter m_zoneOffset;

        private IIntParameter m_symbolOffset;

        // Subcarrier/Symbol変更時のEventHandler
        private EventHandler m_eventHanderSubcarrierChanged;

        /// <summary>
        /// The handler delegates are kept in fields so that the same instances are removed and
        /// re-added around every internal write to the subcarrier/symbol arrays.
        /// </summary>
        private EventHandler m_eventHanderSymbolChanged;

        /// <summary>
        /// コンストラクタ
        /// Call Super with an initialized App Dictionary
        /// </summary>
        /// <param name="markerCount"></param>
        /// <param name="dic"></param>
        public WimaxOfdmaModAnalysisMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }
        
        #region Initialization and Events

        /// <summary>
        /// Add DataItems needed to File, below are examples
        /// </summary>
        protected override void InitializeLocal()
        {
            // Base initialization runs first. The lookups below fill the fields that
            // InitializeEvents and every conversion dereference, so they must be set before events
            // are connected.
            base.InitializeLocal();
            m_markerXSubCarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("MarkerXSubCarrier");
            m_markerXSymbolArray = _dataDictionary.SafeGet<IIntParameterArray>("MarkerXSymbol");
            m_numOfSubCarriers = _dataDictionary.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers");
            m_zoneOffset = _dataDictionary.SafeGet<IIntParameter>("SetupZoneOffset");
            m_symbolOffset = _dataDictionary.SafeGet<IIntParameter>("SymbolOffset");
        }

        /// <summary>
        /// Add event connections to the event manager
        /// Subcarrier数、ZoneOffset、SymbolOffsetの変更時にマーカのSubcarrier/Symbolをリセットし、
        /// 各マーカのSubcarrier/Symbol変更を監視する。
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Make sure we keep track of the Subcarrier Marker X Value Changed
            m_eventHanderSubcarrierChanged = MarkerXSubCarrierChanged;

            // Make sure we keep track of the Symbol Marker X Value Changed
            m_eventHanderSymbolChanged = MarkerXSymbolChanged;


            // A change of subcarrier count, zone offset or symbol offset invalidates the stored
            // subcarrier/symbol pairs, so all markers are reset rather than converted to the new
            // layout.
            _eventConnectionManager.Add(m_numOfSubCarriers, ResetSubcarrierSymbol);
            _eventConnectionManager.Add(m_zoneOffset, ResetSubcarrierSymbol);
            _eventConnectionManager.Add(m_symbolOffset, ResetSubcarrierSymbol);

            // One handler pair is attached per marker, so both arrays need at least _numOfMarkers
            // entries. MarkerXDataTouchedOrChanged and ResetSubcarrierSymbol detach and reattach
            // these same subscriptions.
            for (int i = 0; i < _numOfMarkers; i++)
            {
                m_markerXSubCarrierArray[i].ValueChanged += m_eventHanderSubcarrierChanged;
                m_markerXSymbolArray[i].ValueChanged += m_eventHanderSymbolChanged;
            }
        }

        #endregion Initialization and Events


        #region MarkerXX related functions
        /// <summary>
        /// Subcarrier, Symbol to MarkerXPos
        /// </summary>
        /// <param name="subcarrier"></param>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private int ConvMarkerAbsXPos(int subcarrier, int symbol)
        {
            // Maps a subcarrier/symbol pair to absolute X on a row-major grid. Each symbol, after
            // the current symbol offset is removed, is one row of N subcarriers, and subcarriers
            // are centred so that subcarrier -N/2 is column 0. Example: N=1024, offset 2, symbol
            // 3, subcarrier -10 gives 1024*1 - 10 + 512 = 1526. No range check is made here,
            // unlike in the reverse conversions.
            var subCarrierNum = m_numOfSubCarriers.Value;
            var symOffset = Utilities.getCurrentSymbolOffset(_dataDictionary);
            var ret = subCarrierNum * (symbol - symOffset) + subcarrier + subCarrierNum / 2;
            return ret;
        }

        /// <summary>
        /// MakerXPos to Symbol
        /// </summary>
        /// <param name="markerPos"></param>
        /// <returns></returns>
        private int ConvMarkerXSymbol(int markerPos) {
            // Row part of the inverse of ConvMarkerAbsXPos: integer division by N gives the row,
            // then the offset is added back. With N=1024 and offset 2, position 1526 gives 1 + 2 =
            // 3. A count outside 1..2048 yields 0, which also keeps the division away from zero.
            var subCarrierNum = m_numOfSubCarriers.Value;
            if (0 < subCarrierNum && subCarrierNum <= 2048)
            {
                var ret = markerPos / subCarrierNum;
                return ret + Utilities.getCurrentSymbolOffset(_dataDictionary);
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// MakerXPos to SubCarrier
        /// </summary>
        /// <param name="markerPos"></param>
        /// <returns></returns>
        private int ConvMarkerXSubCarrier(int markerPos) {
            // Column part of the inverse: the remainder by N is shifted so the grid centre becomes
            // subcarrier 0. For example, 1526 % 1024 = 502, and 502 - 512 = -10, which restores
            // the pair from ConvMarkerAbsXPos. Counts outside 1..2048 give 0.
            var subCarrierNum = m_numOfSubCarriers.Value;
            if (0 < subCarrierNum && subCarrierNum <= 2048)
            {
                var subcarrier = markerPos % subCarrierNum;
                return subcarrier - (subCarrierNum / 2);
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// マーカ位置のSubcarrierを返却する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetMarkerXSubCarrier(int index)
        {
            // Absolute X is truncated to an int before conversion, so these two getters report
            // absolute grid coordinates even for a Delta marker. GetMarkerSubCarr and
            // GetMarkerSymbol instead return the stored values, which are relative for Delta
            // markers.
            var markerPos = (int)GetMarkerAbsXPosition(index);
            return ConvMarkerXSubCarrier(markerPos);
        }

        /// <summary>
        /// マーカ位置のSymbolを返却する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetMarkerXSymbol(int index)
        {
            var markerPos = (int)GetMarkerAbsXPosition(index);
            return ConvMarkerXSymbol(markerPos);
        }

        /// <summary>
        /// SCPI用のマーカX値を返却する
        /// Normalマーカなら絶対X位置、Deltaマーカならリファレンスマーカとの差分を返す。
        /// 差分が意味を持たないTraceの組み合わせではNaNを返す。
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override double GetMarkerScpiX(int index)
        {
            // Absolute markers report their raw absolute X. Delta markers subtract the reference's
            // absolute X. The reference number is 1-based, hence the -1. Pairs rejected by
            // CheckXDiffMarkerValid get NaN, because their X axes are in different units.
            if (GetMarkerType(index) == MarkerType.Absolute)
            {
                return GetMarkerAbsXPosition(index);
            }

            else
            {
                var refMkIndex = GetMarkerReference(index) - 1;
                var traceType = MarkerTraceDataArray[index];
                var refTraceType = MarkerTraceDataArray[refMkIndex];
                if (CheckXDiffMarkerValid((MarkerTrace)traceType.Value, (MarkerTrace)refTraceType.Value))
                {
                    // The difference stays in absolute-X units: grid positions for the grid
                    // traces, the sampling interval's time unit for PvT, and frequency for
                    // Spectrum.
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refMkIndex);
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Return the index of the markerX position.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override double GetMarkerXIndex(int index)
        {
            // Unlike GetMarkerScpiX, the delta here is taken between trace indices, each converted
            // with its own marker's trace. Markers on different traces are therefore compared in
            // index terms, with no compatibility check.
            MarkerTrace trace = (MarkerTrace)GetMarkerTrace(index);

            if (GetMarkerType(index) == MarkerType.Absolute)
            {
                // Mk Type: Normal (same as base)
                return TraceIndexFromAbsX(trace, GetMarkerAbsXPosition(index));
            }

            else
            {
                var refMkIndex = GetMarkerReference(index) - 1;
                MarkerTrace refTrace = (MarkerTrace)GetMarkerTrace(refMkIndex);
                return TraceIndexFromAbsX(trace, GetMarkerAbsXPosition(index)) - TraceIndexFromAbsX(refTrace, GetMarkerAbsXPosition(refMkIndex));
            }
        }

        /// <summary>
        /// Get the MarkerX absolute position from the index.
        /// </summary>
        /// <param name="markerIndex"></param>
        /// <param name="xIndex"></param>
        /// <returns></returns>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            // Inverse of TraceIndexFromAbsX for the marker's current trace. The ten grid traces
            // use the index as absolute X directly. Flatness traces are centred on subcarrier
            // zero, e.g. N=1024 and index 600 give 600 - 512 = 88. PvT maps to time and Spectrum
            // to frequency. Unknown traces give 0.
            var traceType = MarkerTraceDataArray[markerIndex];
            MarkerTrace trace = (MarkerTrace)traceType.Value;
            double ret = 0;
            switch (trace)
            {
                case MarkerTrace.Symbol:
                case MarkerTrace.Polar:
                case MarkerTrace.ErrVsCarr:
                case MarkerTrace.RmsErrVsCarr:
                case MarkerTrace.ErrVsSym:
                case MarkerTrace.RmsErrVsSym:
                case MarkerTrace.PowerVsCarr:
                case MarkerTrace.RmsPowerVsCarr:
                case MarkerTrace.PowerVsSym:
                case MarkerTrace.RmsPowerVsSym:
                    ret = (double)xIndex;
                    break;
                case MarkerTrace.AbsFlatness:
                    ret = xIndex - m_numOfSubCarriers.Value / 2;
                    break;
                case MarkerTrace.DiffFlatness:
                    // The differential flatness trace starts one subcarrier later than absolute
                    // flatness. TraceIndexFromAbsX removes the +1 again for this trace.
                    ret = xIndex - m_numOfSubCarriers.Value / 2 + 1;
                    break;
                case MarkerTrace.PvT:
                    // Index times the sampling interval. For example, index 100 with a 50 ns
                    // interval gives 5 µs. TraceIndexFromAbsX divides by the same interval.
                    var SetupSamplingIntervalParam = _dataDictionary.SafeGet<ITimeParameter>("SetupSamplingInterval");
                    ret = xIndex * SetupSamplingIntervalParam.Value;
                    break;
                case MarkerTrace.Spectrum:
                    var centerPramEx = _dataDictionary["Center Frequency"] as IFrequencyParameter;
                    var spanParmEx = _dataDictionary["Span"] as IFrequencyParameter;

                    // The frequency step is span/(points - 1), so index 0 sits at center - span/2
                    // and the last index at center + span/2. For example, a 10 MHz span with 1001
                    // points gives 10 kHz per index, and index 500 lands on the center. The point
                    // count comes from the fetched slot that GetResultTraceIndex assigns to
                    // Spectrum.
                    var traceEx = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
                    var specEx = traceEx[19];
                    var dfEx = spanParmEx.Value / (specEx.Value.Length - 1);
                    ret = centerPramEx.Value - spanParmEx.Value / 2d + (dfEx * xIndex);
                    break;
                default:
                    ret = 0;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 絶対X位置から各Traceのインデックスを求める
        /// </summary>
        /// <param name="trace"></param>
        /// <param name="absX"></param>
        /// <returns></returns>
        private double TraceIndexFromAbsX(MarkerTrace trace, double absX)
        {
            // Maps absolute X to a possibly fractional index on the given trace. Each case mirrors
            // MarkerAbsXFromXIndex so that the two round-trip; callers round the result where they
            // need an array position.
            double ret = 0;
            switch (trace)
            {
                case MarkerTrace.Symbol:
                case MarkerTrace.Polar:
                case MarkerTrace.ErrVsCarr:
                case MarkerTrace.RmsErrVsCarr:
                case MarkerTrace.ErrVsSym:
                case MarkerTrace.RmsErrVsSym:
                case MarkerTrace.PowerVsCarr:
                case MarkerTrace.RmsPowerVsCarr:
                case MarkerTrace.PowerVsSym:
                case MarkerTrace.RmsPowerVsSym:
                    ret = absX;
                    break;
                case MarkerTrace.AbsFlatness:
                case MarkerTrace.DiffFlatness:
                    // Round trip for DiffFlatness with N=1024: absolute 89 gives 89 + 512 - 1 =
                    // 600.
                    ret = absX + (m_numOfSubCarriers.Value / 2) - (trace == MarkerTrace.DiffFlatness ? 1 : 0);
                    break;
                case MarkerTrace.PvT:
                    var SetupSamplingIntervalParam = _dataDictionary.SafeGet<ITimeParameter>("SetupSamplingInterval");
                    ret = absX / SetupSamplingIntervalParam.Value;
                    break;
                case MarkerTrace.Spectrum:
                    var centerPram = _dataDictionary["Center Frequency"] as IFrequencyParameter;
                    var spanParm = _dataDictionary["Span"] as IFrequencyParameter;

                    var traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
                    var spec = traceArray[19];
                    var df = spanParm.Value / (spec.Value.Length - 1);
                    // Offset from the left span edge divided by the point spacing. With the 10 MHz
                    // / 1001-point example, the center frequency gives 5 MHz / 10 kHz = 500.
                    ret = (absX - (centerPram.Value - spanParm.Value / 2.0)) / df;
                    break;
                default:
                    ret = 0;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// マーカーを移動する際のステップ（Subcarrier数）を返却する
        /// </summary>
        /// <returns></returns>
        public double GetMarkerXStep()
        {
            // One step equals N absolute positions, which on the row-major grid moves the marker
            // by one symbol while keeping its subcarrier.
            var val = DDUtil.ExtractIntVal(_dataDictionary, "ResBebopZoneNumSubcarriers");
            return val;
        }

        public double GetMarkerXRpgStep()
        {
            // A step of 1 moves one absolute position, that is, one subcarrier within the same
            // symbol except at a row edge.
            return 1;
        }

        /// <summary>
        /// マーカ位置における各TraceのY値を返却する
        /// Symbolの場合はI、Q、EVM[%]、EVM[dB]、Powerを返す。
        /// Polarの場合はI、Qを返す。
        /// EVM系は%とdBの2値、それ以外は1値を返す。
        /// 範囲外ならNaNを返す。
        /// </summary>
        /// <returns></returns>
        public ListValue GetMarkerAbsYPosList(int index)
        {
            // The marker's absolute X is mapped to its trace and rounded to the nearest index.
            // Negative or out-of-range indices give NaN entries instead of exceptions. The fetched
            // result array is read at the same fixed slots that GetResultTraceIndex uses for peak
            // search.
            var markerFreq = MarkerTraceDataArray[index];
            var trace = (MarkerTrace)markerFreq.Value;
            var x = (int)System.Math.Round(TraceIndexFromAbsX(trace, GetMarkerAbsXPosition(index)));

            var trc = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            var errVsCarr = trc[2];
            var rErrVsCarr = trc[3];
            var rErrVsSym = trc[4];
            var powVsCarr = trc[5];
            var rpowVsCarr = trc[6];
            var rpowVsSym = trc[7];
            var polar = trc[8];
            var absFlat = trc[9];
            var diffFlat = trc[12];
            var pvt = trc[20];
            var spec = trc[19];

            float[] ret;

            switch (trace)
            {
                case MarkerTrace.Symbol:
                    ret = new float[5];
                    // Symbol returns five values read from three arrays at the same flat index.
                    // The polar array is interleaved I,Q, so point x lives at 2x and 2x+1. All
                    // three arrays must cover x, or every entry becomes NaN.
                    if (0 <= x && polar.Value.Length/2 > x && errVsCarr.Value.Length > x && powVsCarr.Value.Length > x) {
                        ret[0] = polar.Value[x * 2];
                        ret[1] = polar.Value[x * 2 + 1];
                        // Converts the error from dB to percent as 10^(dB/20)*100, so -40 dB gives
                        // 1 % and -20 dB gives 10 %.
                        ret[2] = Convert.ToSingle((Math.Pow(10.0, Convert.ToDouble(errVsCarr.Value[x]) / 20.0)) * 100);
                        ret[3] = errVsCarr.Value[x];
                        ret[4] = powVsCarr.Value[x];
                    } else {
                        ret[0] = float.NaN;
                        ret[1] = float.NaN;
                        ret[2] = float.NaN;
                        ret[3] = float.NaN;
                        ret[4] = float.NaN;
                    }
                    break;
                case MarkerTrace.Polar:
                    ret = new float[2];
                    // Polar needs only the interleaved pair, so its bound is half the array
                    // length; for example, 200 floats hold 100 points.
                    if (polar.Value.Length/2 > x && 0 <= x)
                    {
                        ret[0] = polar.Value[x * 2];
                        ret[1] = polar.Value[x * 2 + 1];
                    }
                    else {
                        ret[0] = float.NaN;
                        ret[1] = float.NaN;
                    }
                    break;
                case MarkerTrace.ErrVsCarr:
                    ret = CheckTraceLengthAndGetData(errVsCarr.Value, x, true);
                    break;
                case MarkerTrace.RmsErrVsCarr:
                    // RMS-vs-carrier traces have one entry per subcarrier, so the flat index is
                    // reduced to its subcarrier column. A subcarrier count of zero gives NaN.
                    var subcarrier = m_numOfSubCarriers.Value != 0 ? x % m_numOfSubCarriers.Value : -1;
                    ret = CheckTraceLengthAndGetData(rErrVsCarr.Value, subcarrier, true);
                    break;
                case MarkerTrace.ErrVsSym:
                    // ErrVsSym reads the same per-point array as ErrVsCarr at the same flat index.
                    // Only the RMS variants differ between the carrier view and the symbol view.
                    ret = CheckTraceLengthAndGetData(errVsCarr.Value, x, true);
                    break;
                case MarkerTrace.RmsErrVsSym:
                    // RMS-vs-symbol traces have one entry per symbol row, so the flat index is
                    // divided by N; with N=1024, x=1526 falls in row 1. A zero count turns the
                    // index into -1, which yields NaN.
                    var symbol = m_numOfSubCarriers.Value != 0 ? x / m_numOfSubCarriers.Value : -1;
                    ret = CheckTraceLengthAndGetData(rErrVsSym.Value, symbol, true);
                    break;
                case MarkerTrace.PowerVsCarr:
                    // Power traces pass false, so one raw value is returned without the percent
                    // conversion.
                    ret = CheckTraceLengthAndGetData(powVsCarr.Value, x, false);
                    break;
                case MarkerTrace.RmsPowerVsCarr:
                    var subcarrier1 = m_numOfSubCarriers.Value != 0 ? x % m_numOfSubCarriers.Value : -1;
                    ret = CheckTraceLengthAndGetData(rpowVsCarr.Value, subcarrier1, false);
                    break;
                case MarkerTrace.PowerVsSym:
                    ret = CheckTraceLengthAndGetData(powVsCarr.Value, x, false);
                    break;
                case MarkerTrace.RmsPowerVsSym:
                    var symbol1 = m_numOfSubCarriers.Value != 0 ? x / m_numOfSubCarriers.Value : -1;
                    ret = CheckTraceLengthAndGetData(rpowVsSym.Value, symbol1, false);
                    break;
                case MarkerTrace.AbsFlatness:
                    ret = CheckTraceLengthAndGetData(absFlat.Value, x, false);
                    break;
                case MarkerTrace.DiffFlatness:
                    ret = CheckTraceLengthAndGetData(diffFlat.Value, x, false);
                    break;
                case MarkerTrace.PvT:
                    ret = CheckTraceLengthAndGetData(pvt.Value, x, false);
                    break;
                case MarkerTrace.Spectrum:
                    ret = CheckTraceLengthAndGetData(spec.Value, x, false);
                    break;
                default:
                    // Traces not listed above return two NaN entries.
                    ret = new float[2];
                    ret[0] = float.NaN;
                    ret[1] = float.NaN;
                    break;
            }
            return new ListValue(ret);
        }

        /// <summary>
        /// Builds the Y list for a single-array read. With dBValue the list is [percent, dB], using
        /// the same 10^(dB/20)*100 conversion as Symbol; otherwise it is just [value]. The length
        /// depends only on dBValue, so out-of-range indices, including the -1 used for a zero
        /// subcarrier count, give a list of the same shape filled with NaN.
        /// </summary>
        private float[] CheckTraceLengthAndGetData(SAListValue<float> trace, int index, bool dBValue)
        {
            float[] ret;
            if (dBValue)
            {
                ret = new float[2];
            }
            else {
                ret = new float[1];
            }
            if (index < trace.Length && 0 <= index)
            {
                if (dBValue)
                {
                    ret[0] = Convert.ToSingle((Math.Pow(10.0, Convert.ToDouble(trace[index]) / 20.0)) * 100);
                    ret[1] = trace[index];
                }
                else {
                    ret[0] = trace[index];
                }
            }
            else {
                if (dBValue)
                {
                    ret[0] = float.NaN;
                    ret[1] = float.NaN;
                }
                else {
                    ret[0] = float.NaN;
                }
            }
            return ret;
        }

        /// <summary>
        /// リファレンスマーカとのY値の差分を返却する
        /// 自分のTraceとリファレンスマーカのTraceが比較可能な組み合わせでなければNaNを返す。
        /// </summary>
        /// <returns></returns>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            // Both Y lists come from GetMarkerAbsYPosList, which returns 5, 2 or 1 values
            // depending on the trace. CheckYDiffMarkerValid pairs only traces that return the same
            // count (Symbol 5, Polar 2, error traces 2, power-like and flatness traces 1).
            // Indexing refTraceVal by this marker's own length therefore stays in range.
            var refMkIndex = GetMarkerReference(index) - 1;
            var traceType = MarkerTraceDataArray[index];
            var refTraceType = MarkerTraceDataArray[refMkIndex];
            if (CheckYDiffMarkerValid((MarkerTrace)traceType.Value, (MarkerTrace)refTraceType.Value))
            {
                var traceVal = GetMarkerAbsYPosList(index);
                var refTraceVal = GetMarkerAbsYPosList(refMkIndex);
                double[] ret = new double[traceVal.Length];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = Convert.ToDouble(traceVal[i]) - Convert.ToDouble(refTraceVal[i]);
                }
                return new ListValue(ret);
            }
            else
            {
                // An incompatible pair returns two NaN values, however many values either trace
                // would give.
                return new ListValue(new double[] { double.NaN, double.NaN });
            }
        }

        /// <summary>
        /// マーカYを返却する
        /// Normalなら絶対値、Deltaなら差分を返す。
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ListValue GetMarkerYList(int index)
        {
            // Marker types other than Absolute and Delta reach the last branch and get two NaN
            // values.
            var markerMode = GetMarkerType(index);
            if (markerMode.Equals(MarkerType.Absolute))
            {
                return GetMarkerAbsYPosList(index);
            }
            else if (markerMode.Equals(MarkerType.Delta))
            {
                return GetMarkerDeltaYPosList(index);
            }
            else
            {
                return new ListValue(new double[] { double.NaN, double.NaN });
            }
        }

        /// <summary>
        /// SCPI Y readout returns the same list as GetMarkerYList, absolute or delta according to
        /// the marker type.
        /// </summary>
        public override ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// Decides whether an X difference is meaningful. The ten subcarrier/symbol grid traces
        /// share absolute-X units with one another. PvT pairs only with PvT, Spectrum only with
        /// Spectrum, and the two flatness traces pair with each other. Any other trace, or a
        /// mismatch, returns false.
        /// </summary>
        private bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            var ret = false;
            switch (traceType)
            {
                case MarkerTrace.Symbol:
                case MarkerTrace.Polar:
                case MarkerTrace.ErrVsCarr:
                case MarkerTrace.RmsErrVsCarr:
                case MarkerTrace.ErrVsSym:
                case MarkerTrace.RmsErrVsSym:
                case MarkerTrace.PowerVsCarr:
                case MarkerTrace.RmsPowerVsCarr:
                case MarkerTrace.PowerVsSym:
                case MarkerTrace.RmsPowerVsSym:
                    if (refTraceType == MarkerTrace.Symbol ||
                        refTraceType == MarkerTrace.Polar || 
                        refTraceType == MarkerTrace.ErrVsCarr ||
                        refTraceType == MarkerTrace.RmsErrVsCarr ||
                        refTraceType == MarkerTrace.ErrVsSym ||
                        refTraceType == MarkerTrace.RmsErrVsSym ||
                        refTraceType == MarkerTrace.PowerVsCarr ||
                        refTraceType == MarkerTrace.RmsPowerVsCarr ||
                        refTraceType == MarkerTrace.PowerVsSym ||
                        refTraceType == MarkerTrace.RmsPowerVsSym)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.PvT:
                    if (refTraceType == MarkerTrace.PvT)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.Spectrum:
                    if (refTraceType == MarkerTrace.Spectrum)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.AbsFlatness:
                case MarkerTrace.DiffFlatness:
                    if (refTraceType == MarkerTrace.AbsFlatness ||
                        refTraceType == MarkerTrace.DiffFlatness)
                    {
                        ret = true;
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// リファレンスマーカとのY値の差分が比較可能なTraceの組み合わせかを判定する
        /// </summary>
        /// <param name="traceType"></param>
        /// <param name="refTraceType"></param>
        private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            // Groups traces by Y quantity rather than by X axis. Error traces give percent and dB,
            // while power-like traces, including PvT and Spectrum, give a single level. Symbol and
            // Polar match only themselves because they return five and two mixed values. Anything
            // else returns false.
            var ret = false;
            switch (traceType)
            {
                case MarkerTrace.Symbol:
                    if (refTraceType == MarkerTrace.Symbol)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.Polar:
                    if (refTraceType == MarkerTrace.Polar)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.ErrVsCarr:
                case MarkerTrace.RmsErrVsCarr:
                case MarkerTrace.ErrVsSym:
                case MarkerTrace.RmsErrVsSym:
                    if (refTraceType == MarkerTrace.ErrVsCarr ||
                        refTraceType == MarkerTrace.RmsErrVsCarr ||
                        refTraceType == MarkerTrace.ErrVsSym ||
                        refTraceType == MarkerTrace.RmsErrVsSym)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.PowerVsCarr:
                case MarkerTrace.RmsPowerVsCarr:
                case MarkerTrace.PowerVsSym:
                case MarkerTrace.RmsPowerVsSym:
                case MarkerTrace.PvT:
                case MarkerTrace.Spectrum:
                    if (refTraceType == MarkerTrace.PowerVsCarr ||
                        refTraceType == MarkerTrace.RmsPowerVsCarr ||
                        refTraceType == MarkerTrace.PowerVsSym ||
                        refTraceType == MarkerTrace.RmsPowerVsSym ||
                        refTraceType == MarkerTrace.PvT ||
                        refTraceType == MarkerTrace.Spectrum)
                    {
                        ret = true;
                    }
                    break;
                case MarkerTrace.AbsFlatness:
                case MarkerTrace.DiffFlatness:
                    if (refTraceType == MarkerTrace.AbsFlatness ||
                        refTraceType == MarkerTrace.DiffFlatness)
                    {
                        ret = true;
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 今選択されたマーカの現在のトレースにおいて、Max値をサーチする
        /// マーカがOFFならオンにする
        /// </summary>
        /// <param name="markNum">マーカ番号</param>
        public void PeakSearchMax(int markNum)
        {
            // markNum is 1-based. An off marker is switched on first so the result is visible. The
            // 0 passed as the position is only range-checked, because the All modes scan the whole
            // trace.
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }

            int markPos = 0;
            PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// 今選択されたマーカの現在のトレースにおいて、次に大きい山にマーカを移動する
        /// マーカがOFFならオンにする
        /// </summary>
        /// <param name="markNum">マーカ番号</param>
        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }

            // A NaN position leaves nothing to compare against, so the search is skipped.
            // Otherwise absolute X becomes an index on the marker's trace, rounded before the
            // search.
            double mkAbsX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(mkAbsX))
            {
                return;
            }
            var trace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            var markPos = TraceIndexFromAbsX(trace, mkAbsX);
            PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// 今選択されたマーカの現在のトレースにおいて、右側の次にでかい山にマーカを移動する
        /// マーカがOFFならオンにする
        /// </summary>
        /// <param name="markNum">マーカ番号</param>
        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }

            // Same as PeakSearchNext, but only indices to the right of the current point are
            // searched.
            double mkAbsX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(mkAbsX))
            {
                return;
            }
            var trace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            var markPos = TraceIndexFromAbsX(trace, mkAbsX);
            PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextRight);
        }
        /// <summary>
        /// 今選択されたマーカの現在のトレースにおいて、左側の次にでかい山にマーカを移動する
        /// マーカがOFFならオンにする
        /// </summary>
        /// <param name="markNum">マーカ番号</param>
        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }
            // Left variant: the search covers indices from 0 up to, but not including, the current
            // point.
            double mkAbsX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(mkAbsX))
            {
                return;
            }
            var trace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            var markPos = TraceIndexFromAbsX(trace, mkAbsX);
            PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextLeft);
        }
        /// <summary>
        /// 今選択されたマーカの現在のトレースにおいて、Min値をサーチする
        /// マーカがOFFならオンにする
        /// </summary>
        /// <param name="markNum">マーカ番号</param>
        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }

            int markPos = 0;
            PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// 選択されたマーカをMin値に、リファレンスマーカを同じトレースのMax値に移動し、
        /// 選択されたマーカをDeltaにする
        /// </summary>
        /// <param name="markNum">マーカ番号</param>
        public void PeakSearchPkToPk(int markNum)
        {
            // The order matters. The selected marker goes to the minimum first. Then the reference
            // marker (GetMarkerReference is 1-based) is switched to the same trace before
            // PeakSearchMax, because PeakSearch picks its data array from the searched marker's
            // own trace. The selected marker becomes Delta only after both positions are set.
            PeakSearchMin(markNum);
            int refPos = GetMarkerReference(markNum - 1);
            this.MarkerTraceDataArray[refPos - 1].Value = (MarkerTrace)GetMarkerTrace(markNum - 1);
            PeakSearchMax(refPos);
            this.MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
        }

        /// <summary>
        /// Searches for the peak value in the current trace of the selected marker.
        /// </summary>
        /// <param name="markrNum">num of marker</param>
        /// <param name="markPos">nowPos</param>
        /// <param name="searchMode">MarkerNextPeakSearchMode</param>
        private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            // Reads the fetched results, picks the array that matches the marker's trace and
            // searches it. The peak is written back as absolute X through MarkerAbsXFromXIndex
            // with the same trace, so the index maps back consistently.
            var trc = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");

            // マーカのトレースに対応する結果トレースのインデックスを取得
            var resTrcIdx = GetResultTraceIndex(markrNum - 1);
            // 検索対象となるトレースリストを取得
            var refTrace = trc[resTrcIdx].Value;
            // Polarの場合はI/Qの組から振幅の2乗を求めて探索する
            if (resTrcIdx == 8) // Polar
            {
                // Polar data is interleaved I,Q, so the search runs on I²+Q² per point (I=3, Q=4
                // gives 25). The resulting index counts points, not floats, which matches the
                // identity mapping Polar uses in MarkerAbsXFromXIndex.
                var trace = new double[refTrace.Length / 2];
                for (int j = 0; j < trace.Length; j++)
                {
                  var re = Convert.ToDouble(refTrace[j * 2]);
                  var im = Convert.ToDouble(refTrace[j * 2 + 1]);
                  trace[j] = re * re + im * im;
                }
                ListValue trcList = new ListValue(trace);
                var peakIndex = GetPeakIndex(markPos, searchMode, trcList);
                MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromXIndex(markrNum - 1, peakIndex);
            }
            else
            {
                // Other traces are searched directly on the fetched floats, so the index is a
                // plain position in that array.
                var peakIndex = GetPeakIndex(markPos, searchMode, refTrace);
                MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromXIndex(markrNum - 1, peakIndex);
            }
        }

        /// <summary>
        /// マーカのトレースから、検索対象となる結果トレースのインデックスを求める
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int GetResultTraceIndex(int index) {
            // Translates the marker's trace into a slot of the fetched result array; these are the
            // same slots GetMarkerAbsYPosList reads. Carrier and symbol views of the same
            // per-point data share a slot. Symbol and any unlisted trace keep 0.
            var trace1Mode = 0;
            var mkTrace = GetMarkerTrace(index);
            switch ((MarkerTrace)mkTrace)
            {
                case MarkerTrace.Polar:
                    trace1Mode = 8;
                    break;
                case MarkerTrace.ErrVsCarr:
                case MarkerTrace.ErrVsSym:
                    trace1Mode = 2;
                    break;
                case MarkerTrace.RmsErrVsCarr:
                    trace1Mode = 3;
                    break;
                case MarkerTrace.RmsErrVsSym:
                    trace1Mode = 4;
                    break;
                case MarkerTrace.PowerVsCarr:
                case MarkerTrace.PowerVsSym:
                    trace1Mode = 5;
                    break;
                case MarkerTrace.RmsPowerVsCarr:
                    trace1Mode = 6;
                    break;
                case MarkerTrace.RmsPowerVsSym:
                    trace1Mode = 7;
                    break;
                case MarkerTrace.PvT:
                    trace1Mode = 20;
                    break;
                case MarkerTrace.Spectrum:
                    trace1Mode = 19;
                    break;
                case MarkerTrace.AbsFlatness:
                    trace1Mode = 9;
                    break;
                case MarkerTrace.DiffFlatness:
                    trace1Mode = 12;
                    break;
                case MarkerTrace.Symbol:
                    break;
                default:
                    break;
            }
            return trace1Mode;
        }

        /// <summary>
        /// Gets the peak index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="mode"></param>
        /// <param name="trace"></param>
        /// <returns></returns>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            // A missing or empty trace returns 0, and a start index below 0 also returns 0.
            if (trace == null || 0 == trace.Length)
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
            // max works as an exclusive upper bound: double.MaxValue for full scans, and the
            // current point's value for the Next modes, so they find the largest value strictly
            // below the current one. Example: values [5, 9, 7, 9] with the marker at index 1 and
            // NextAll give index 2 (value 7).
            int start = 0;
            int stop = 0;
            var max = 0.0;
            var min = 0.0;
            var minFlg = false;
            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    start = 0;
                    stop = trace.Length;
                    max = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.AllMin:
                    minFlg = true;
                    start = 0;
                    stop = trace.Length;
                    max = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.NextAll:
                    start = 0;
                    stop = trace.Length;
                    max = Convert.ToDouble(trace[index]);
                    break;
                case MarkerNextPeakSearchMode.NextRight:
                    start = index + 1;
                    stop = trace.Length;
                    max = Convert.ToDouble(trace[index]);
                    break;
                case MarkerNextPeakSearchMode.NextLeft:
                    start = 0;
                    stop = index;
                    max = Convert.ToDouble(trace[index]);
                    break;
            }
            // If nothing qualifies, the starting index is returned, so the marker stays where it
            // is. Because the comparisons are strict, ties keep the first index found.
            var peakIndex = index;
            if (minFlg)
            {
                max = double.MaxValue;
                for (int i = start; i < stop; i++)
                {
                    if (Convert.ToDouble(trace[i]) < max)
                    {
                        peakIndex = i;
                        max = Convert.ToDouble(trace[i]);
                    }
                }
            }
            else
            {
                // Here min tracks the best value found so far; a candidate must beat it and still
                // stay below the bound.
                min = double.MinValue;
                for (int i = start; i < stop; i++)
                {
                    if (Convert.ToDouble(trace[i]) > min && Convert.ToDouble(trace[i]) < max)
                    {
                        peakIndex = i;
                        min = Convert.ToDouble(trace[i]);
                    }
                }
            }
            return peakIndex;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// App can do stuff to for this preference.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            // Base handling runs first; this override only adds the subcarrier/symbol sync. The
            // sync is skipped for traces whose X axis is not the subcarrier/symbol grid and for
            // markers that are off.
            base.MarkerXDataTouchedOrChanged(sender, args);

            // Get the marker number of the marker X changed.
            int index = MarkerXDataArray.FindIndex(sender);

            // cannot move marker when the Trace is PvT, Spectrum or Flatness
            int markerTrace = GetMarkerTrace(index);
            if ((MarkerTrace)markerTrace == MarkerTrace.PvT ||
                (MarkerTrace)markerTrace == MarkerTrace.Spectrum ||
                (MarkerTrace)markerTrace == MarkerTrace.AbsFlatness || 
                (MarkerTrace)markerTrace == MarkerTrace.DiffFlatness)
            {
                return;
            }
            if (GetMarkerState(index))
            {
                var markerMode = GetMarkerType(index);
                if (markerMode.Equals(MarkerType.Delta))
                {
                    // delta marker
                    var refMkIndex = this.GetMarkerReference(index) - 1;
                    // For a Delta marker, the reference's stored pair is refreshed from its
                    // absolute X. This marker's pair is then stored as the difference from the
                    // reference: a marker at (-10, 3) with its reference at (-20, 2) stores (10,
                    // 1). The update calls add the reference back, which rebuilds absolute X on
                    // the integer grid.
                    var markerPos = (int)GetMarkerAbsXPosition(index);
                    var refMarkerPos = (int)GetMarkerAbsXPosition(refMkIndex);
                    var refSubCarrier = ConvMarkerXSubCarrier(refMarkerPos);
                    var refSymbol = ConvMarkerXSymbol(refMarkerPos);
                    if (refSubCarrier > int.MaxValue ||
                        refSubCarrier < int.MinValue ||
                        refSymbol > int.MaxValue ||
                        refSymbol < int.MinValue)
                    {
                        return;
                    }
                    // referenceマーカの値を更新する際は、同期を切っておかないと
                    // 移動開始時と移動終了時の座標ズレが起きてしまいます。
                    m_markerXSubCarrierArray[refMkIndex].ValueChanged -= m_eventHanderSubcarrierChanged;
                    m_markerXSymbolArray[refMkIndex].ValueChanged -= m_eventHanderSymbolChanged;
                    m_markerXSubCarrierArray[refMkIndex].Value = refSubCarrier;
                    m_markerXSymbolArray[refMkIndex].Value = refSymbol;
                    m_markerXSubCarrierArray[refMkIndex].ValueChanged += m_eventHanderSubcarrierChanged;
                    m_markerXSymbolArray[refMkIndex].ValueChanged += m_eventHanderSymbolChanged;
                    var subCarrier = ConvMarkerXSubCarrier(markerPos) - ConvMarkerXSubCarrier(refMarkerPos);
                    var symbol = ConvMarkerXSymbol(markerPos) - ConvMarkerXSymbol(refMarkerPos);
                    if (subCarrier > int.MaxValue ||
                        subCarrier < int.MinValue ||
                        symbol > int.MaxValue ||
                        symbol < int.MinValue)
                    {
                        return;
                    }
                    // Both writes happen with handlers detached. Otherwise the first write would
                    // fire MarkerXSubCarrierChanged, which would rebuild absolute X from the new
                    // subcarrier paired with the old symbol.
                    m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;
                    m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;
                    m_markerXSubCarrierArray[index].Value = subCarrier;
                    m_markerXSymbolArray[index].Value = symbol;
                    m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;
                    m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;
                    // Recomputes absolute X from the stored pair, which snaps any fractional
                    // position to the truncated integer grid point.
                    updateAbsXPosFromSubCarrier(index);
                    updateAbsXPosFromSymbol(index);
                }
                else
                {
                    // absolute marker
                    var markerPos = (int)GetMarkerAbsXPosition(index);
                    // For an Absolute marker, the stored pair is simply the grid coordinates of
                    // the truncated absolute X. It is written with handlers detached for the same
                    // reason as in the Delta branch.
                    var subCarrier = ConvMarkerXSubCarrier(markerPos);
                    var symbol = ConvMarkerXSymbol(markerPos);
                    if (subCarrier > int.MaxValue || 
                        subCarrier < int.MinValue || 
                        symbol > int.MaxValue || 
                        symbol < int.MinValue)
                    {
                        return;
                    }
                    m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;
                    m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;
                    m_markerXSubCarrierArray[index].Value = subCarrier;
                    m_markerXSymbolArray[index].Value = symbol;
                    m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;
                    m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;
                    updateAbsXPosFromSubCarrier(index);
                    updateAbsXPosFromSymbol(index);
                }
            }
        }

        /// <summary>
        /// マーカのSubcarrierが変更された時に絶対X位置を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MarkerXSubCarrierChanged(object sender, EventArgs args)
        {
            // FindIndex maps the parameter that raised the event back to its marker number.
            int index = m_markerXSubCarrierArray.FindIndex(sender);
            updateAbsXPosFromSubCarrier(index);
        }

        private void updateAbsXPosFromSubCarrier(int index)
        {
            // Uses both stored values, whichever one changed. For a Delta marker the reference's
            // stored pair is added first: offsets (10, 1) on a reference at (-20, 2) place the
            // marker at (-10, 3). Markers that are off are left unchanged.
            var subcarrier = m_markerXSubCarrierArray[index].Value;
            var symbol = m_markerXSymbolArray[index].Value;
            double pos = 0.0;
            if (GetMarkerState(index))
            {
                var markerMode = GetMarkerType(index);
                if (markerMode.Equals(MarkerType.Delta))
                {
                    var refMkIndex = this.GetMarkerReference(index) - 1;
                    var refSubCarrier = m_markerXSubCarrierArray[refMkIndex].Value;
                    var refSymbol = m_markerXSymbolArray[refMkIndex].Value;
                    pos = ConvMarkerAbsXPos(subcarrier + refSubCarrier, symbol + refSymbol);
                    SetMarkerAbsXPosition(index, pos);
                } else {
                    pos = ConvMarkerAbsXPos(subcarrier, symbol);
                    SetMarkerAbsXPosition(index, pos);
                }
            }
        }
        /// <summary>
        /// マーカのSymbolが変更された時に絶対X位置を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MarkerXSymbolChanged(object sender, EventArgs args)
        {
            int index = m_markerXSymbolArray.FindIndex(sender);
            updateAbsXPosFromSymbol(index);
        }

        private void updateAbsXPosFromSymbol(int index)
        {
            // Same computation as updateAbsXPosFromSubCarrier, so a symbol edit and a subcarrier
            // edit give the same absolute X for the same pair.
            var subcarrier = m_markerXSubCarrierArray[index].Value;
            var symbol = m_markerXSymbolArray[index].Value;
            double pos = 0.0;
            if (GetMarkerState(index))
            {
                var markerMode = GetMarkerType(index);
                if (markerMode.Equals(MarkerType.Delta))
                {
                    var refMkIndex = this.GetMarkerReference(index) - 1;
                    var refSubCarrier = m_markerXSubCarrierArray[refMkIndex].Value;
                    var refSymbol = m_markerXSymbolArray[refMkIndex].Value;
                    pos = ConvMarkerAbsXPos(subcarrier + refSubCarrier, symbol + refSymbol);
                    SetMarkerAbsXPosition(index, pos);
                }
                else
                {
                    pos = ConvMarkerAbsXPos(subcarrier, symbol);
                    SetMarkerAbsXPosition(index, pos);
                }
            }
        }

        /// <summary>
        /// Subcarrier数、ZoneOffset、SymbolOffsetが変更された時に、
        /// 全マーカのSubcarrier/Symbolを先頭位置にリセットし、絶対X位置を0にする。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ResetSubcarrierSymbol(object sender, EventArgs e)
        {
            // Each marker is set to subcarrier -N/2 and the current symbol offset, which
            // ConvMarkerAbsXPos maps to absolute X 0 (N=1024: -512 + 512 = 0), so the stored pair
            // and the absolute position agree. Handlers are detached so these writes do not
            // recompute absolute X from a half-updated pair.
            var pos = -1 * m_numOfSubCarriers.Value / 2;
            var symOffset = Utilities.getCurrentSymbolOffset(_dataDictionary);
            for (int index=0; index < _numOfMarkers; index++)
            {
                m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;
                m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;
                m_markerXSubCarrierArray[index].Value = pos;
                m_markerXSymbolArray[index].Value = symOffset;
                m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;
                m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;
                SetMarkerAbsXPosition(index, 0);
            }
        }

        /// <summary>
        /// return marker subcarrer
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetMarkerSubCarr(int index) {
            // Returns the stored value, which for a Delta marker is the offset from its reference;
            // GetMarkerXSubCarrier gives the absolute subcarrier.
            return m_markerXSubCarrierArray[index].Value;
        }
    
        /// <summary>
        /// return marker Symbol
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetMarkerSymbol(int index) {
            // Returns the stored symbol, which is likewise relative to the reference for a Delta
            // marker; GetMarkerXSymbol gives the absolute one.
            return m_markerXSymbolArray[index].Value;
        }
    
        #endregion Event Handlers
    }
}
