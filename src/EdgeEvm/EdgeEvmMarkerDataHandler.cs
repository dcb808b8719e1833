/*
 * Resolves marker positions and readouts against result traces held in a shared data dictionary. X
 * positions are in symbols and become trace point indices by multiplying by the points-per-symbol
 * parameter, with rounding and bounds checks that return NaN instead of throwing. Normal markers
 * read their own trace, delta markers subtract the reading of the marker named by their 1-based
 * reference, and I/Q readouts take real or imaginary parts from interleaved arrays. Marker
 * changes, all-off and peak or min search set a volatile flag that GetStatusForUpdate reads and
 * clears. InitializeLocal fetches every parameter used here, so it must run before any readout.
 */
using System;
using System.Linq;
using BriroDor.Data;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Physics;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EdgeEvm
{
    public class EdgeEvmMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Equals the &lt;12&gt; array bound in the peak and min SCPI commands registered in
        /// InitializeLocal.
        /// </summary>
        public static readonly int MARKER_NUM = 12;

        private EdgeEvmMeasurement m_theMeas;
        /// <summary>
        /// Result traces addressed by source index. Readouts either index it directly by the
        /// marker's trace value or go through MarkerTraceToIndex first.
        /// </summary>
        private Keysight.SA.Data.SAListParameterArray<double> m_resultTraceArray;
        /// <summary>
        /// Scratch buffer reused across peak searches. JumpMarkerToPeak copies the chosen trace
        /// into it before searching.
        /// </summary>
        private double[] _peakSearchTrace = null;

        /// <summary>
        /// Set by every marker change and cleared by GetStatusForUpdate. It is volatile so a write
        /// on one thread is visible to a read on another.
        /// </summary>
        private volatile bool m_statusForUpdate;
        // Marker's own dispaly setting
        private Keysight.SA.Data.IIntParameter m_dispPointsPerSymbol;
        private Keysight.SA.Data.IIntParameter m_dispSymbolOffset;
        private Keysight.SA.Data.IIntParameter m_dispSymbolInterval;

        /// <summary>
        /// Decides whether GetMarkerScpiXSymbol divides positions and lengths by points-per-symbol
        /// (on) or by 1 (off).
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_interpolationOn;
        /// <summary>
        /// When on, I/Q readouts for non-GMSK schemes use the derotated symbol source instead of
        /// the plain one.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_iqSymbolDerotation;
        /// <summary>
        /// Compared against the three GMSK scheme strings to choose I/Q sources, and to decide
        /// whether peak results and trace lengths are scaled.
        /// </summary>
        private Keysight.SA.Data.IStringParameter m_sresModScheme;

        private Keysight.SA.Data.ImmediateAction m_markerAllOff;
        private Keysight.SA.Data.ImmediateAction m_markerMax;
        private Keysight.SA.Data.ImmediateAction m_markerMin;

        public EdgeEvmMarkerDataHandler(int markerCount, EdgeEvmMeasurement theMeas)
            : base(markerCount, theMeas.DataDictionary)
	    {
            // The measurement is kept so that InitializeLocal can register SCPI commands through
            // its ScpiExtender.
            m_theMeas = theMeas;
	    }

        protected override void InitializeLocal()
        {
            // The base part runs first, so its setup is in place before the lookups below.
            base.InitializeLocal();
            // Each field is fetched by name here once. Every readout method below dereferences
            // these fields, so readouts depend on this method having run.
            m_resultTraceArray = _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>("TraceArray");

            m_dispPointsPerSymbol = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("DispPointsPerSymbol");
            m_dispSymbolOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("DispSymbolOffset");
            m_dispSymbolInterval = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("DispSymbolInterval");

            m_interpolationOn = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("InterpolationOn");
            m_iqSymbolDerotation = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IqSymbolDerotation");

            m_sresModScheme = _dataDictionary.SafeGet<Keysight.SA.Data.IStringParameter>("SresModScheme");

            // All-off is a plain action. Max and min are array actions whose callbacks receive the
            // marker number, which is 1-based because the handlers subtract 1 from it.
            m_markerAllOff = new Keysight.SA.Data.ImmediateAction { CallbackDelegate = new Action(MarkerAllOff) };
            m_theMeas.ScpiExtender.SetImmediateActionCommand(m_markerAllOff, ":CALCulate:EEVM:MARKer<>:AOFF");
            m_markerMax = new Keysight.SA.Data.ImmediateAction { IsArray = true, CallbackDelegate = new Action<int>(OnMarkerMax) };
            m_theMeas.ScpiExtender.SetImmediateActionCommand(m_markerMax, ":CALCulate:EEVM:MARKer<12>:MAXimum");
            m_markerMin = new Keysight.SA.Data.ImmediateAction { IsArray = true, CallbackDelegate = new Action<int>(OnMarkerMin) };
            m_theMeas.ScpiExtender.SetImmediateActionCommand(m_markerMin, ":CALCulate:EEVM:MARKer<12>:MINimum");
        }

         /// <summary>
         /// Publishes the three actions under fixed names. Each is added only when its name is
         /// missing, so repeated calls leave earlier entries in place. This must follow
         /// InitializeLocal, which is where the actions are created.
         /// </summary>
         public void AddImmediateActionsToDictionary(BriroDor.InstInterfaces.IDataDictionary dictionary)
        {
            if (!dictionary.Contains("PeakSearchAction"))
                dictionary.Add("PeakSearchAction", m_markerMax);

            if (!dictionary.Contains("MinSearchAction"))
                dictionary.Add("MinSearchAction", m_markerMin);

            if (!dictionary.Contains("AllOffAction"))
                dictionary.Add("AllOffAction", m_markerAllOff);
        }

        /// <summary>
        /// This override and the six below let the base handle the event first and then flag that
        /// readouts need refreshing.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXDataTouchedOrChanged(sender, args);
            SetStatusForUpdate();
        }

        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXIndexDataTouchedOrChanged(sender, args);
            SetStatusForUpdate();
        }

        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            base.MarkerStateValueChanged(sender, args);
            SetStatusForUpdate();
        }

        protected override void MarkerStateDataTouched(object sender, EventArgs args)
        {
            base.MarkerStateDataTouched(sender, args);
            SetStatusForUpdate();
        }

        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            SetStatusForUpdate();
        }

        protected override void MarkerTypeDataTouched(object sender, EventArgs args)
        {
            base.MarkerTypeDataTouched(sender, args);
            SetStatusForUpdate();
        }

        protected override void MarkerRefDataValueChanged(object sender, EventArgs args)
        {
            base.MarkerRefDataValueChanged(sender, args);
            SetStatusForUpdate();
        }

        /// <summary>
        /// Snaps the symbol position to the nearest display point. For example, position 3.37 with
        /// 4 points per symbol gives round(13.48) = 13, so 3.25. A marker that is off gives NaN.
        /// </summary>
        public double GetMarkerSymbolIndex(int index)
        {
            if (GetMarkerState(index))
            {
                double symbolIndex = GetMarkerAbsXPosition(index);
                double dispPointsPerSymbol = m_dispPointsPerSymbol.Value;
                // Math.Round rounds halves to even, so a product of 2.5 becomes 2 and 3.5 becomes
                // 4; the same applies to every Math.Round below.
                symbolIndex = (Math.Round(symbolIndex * dispPointsPerSymbol) / dispPointsPerSymbol);
                return symbolIndex;
            }

            return Double.NaN;
        }

        public override double GetMarkerAbsYPosition(int index)
        {
            // Here the marker's trace value is used directly as the index into the result array,
            // without going through MarkerTraceToIndex.
            SAListValue<double> waveForm = m_resultTraceArray[GetMarkerTrace(index)].Value;
            bool markerState = GetMarkerState(index);
            if (markerState && waveForm.Length != 0)
            {
                double absXPosition = GetMarkerAbsXPosition(index);
                if (Double.IsNaN(absXPosition))
                {
                    return double.NaN;
                }
                // The bound is checked on the rounded index, so a product of 99.6 on a 100-point
                // trace rounds to index 100 and reads NaN.
                if (absXPosition >= 0 && Math.Round(absXPosition * m_dispPointsPerSymbol.Value) < waveForm.Length)
                {
                    // Example: position 2.5 with 4 points per symbol reads waveForm[10].
                    return waveForm[((int)(Math.Round(absXPosition * m_dispPointsPerSymbol.Value)))];
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Normal markers return one value, and for IQPolar that value is the imaginary part only.
        /// Delta markers subtract the reference marker's value when both share a trace or form one
        /// of the listed pairs among the EVM and magnitude-error traces. Other pairs, and marker
        /// types other than Normal and Delta, return NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Normal))
            {
                if (GetMarkerTrace(index) == (int)MarkerTrace.IQPolar)
                    return GetMarkerComplexImagByMarkerIndex(index);
                else
                    return GetMarkerAbsYPosition(index);
            }
            else if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
            {
                // References are 1-based, so reference 1 means marker index 0.
                int refIndex = GetMarkerReference(index) - 1;
                if (GetMarkerTrace(index) == GetMarkerTrace(refIndex))
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.IQPolar)
                        return GetMarkerComplexImagByMarkerIndex(index) - GetMarkerComplexImagByMarkerIndex(refIndex);
                    else
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refIndex);
                }
                else if ((GetMarkerTrace(index) == (int)MarkerTrace.EVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.EVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.EVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.EVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.EVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.EVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.EVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinEVM && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.EVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.EVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MaxMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.EVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MinEVM) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MaxMagError) ||
                         (GetMarkerTrace(index) == (int)MarkerTrace.MinMagError && GetMarkerTrace(refIndex) == (int)MarkerTrace.MagError))
                {
                    // Mixed pairs subtract plain trace values. Phase-error and IQPolar traces
                    // never pair with a different trace.
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refIndex);
                }
                else
                    return Double.NaN;
            }
            return Double.NaN;
        }

        /// <summary>
        /// A Normal marker returns its symbol position. A Delta marker returns its position minus
        /// its reference's position, for example 7.5 - 2.0 = 5.5 symbols. Any other type returns
        /// NaN.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPosition(index);
            }
            else if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
            {
                int refIndex = GetMarkerReference(index) - 1;
                return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
            }
            return Double.NaN;
        }

        /// <summary>
        /// Converts the symbol position to a trace point index without rounding: 2.5 symbols at 4
        /// points per symbol gives 10.0. Values outside 0 through length-1 return NaN. An empty
        /// trace gives an upper bound of -1, so every position reads NaN, and a NaN position fails
        /// both comparisons and is returned as NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
                return Double.NaN;

            double numberOfPoints = m_resultTraceArray[GetMarkerTrace(index)].Value.Length;
            // just convert the symbol index to trace point index
            double traceIndex = GetMarkerAbsXPosition(index) * m_dispPointsPerSymbol.Value;

            if (traceIndex > numberOfPoints - 1 || traceIndex < 0)
                return Double.NaN;

            return traceIndex;
        }

        /// <summary>
        /// Scales both the position and the trace length by points-per-symbol only when
        /// interpolation is on. Example: with interpolation on, 4 points per symbol, position 10
        /// and 400 points, the result is 2.5 against a limit of 99, so 2.5 is returned. Normal
        /// markers return that value directly.
        /// </summary>
        public double GetMarkerScpiXSymbol(int index)
        {
            if (!GetMarkerState(index))
                return Double.NaN;

            double numberOfPoints = m_resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double symbolIndex = GetMarkerAbsXPosition(index);
            double tracePoints = m_interpolationOn.Value ? m_dispPointsPerSymbol.Value : 1.0;

            double modifiedSymb = symbolIndex / tracePoints;
            numberOfPoints = numberOfPoints / tracePoints;

            if (GetMarkerType(index) == MarkerType.Normal)
            {
                if (modifiedSymb > numberOfPoints - 1 || modifiedSymb < 0)
                    return Double.NaN;
                else
                    return modifiedSymb;
            }
            // Every non-Normal type continues here and is reported relative to its 1-based
            // reference. Both positions must be in range before they are subtracted.
            int refIndex = GetMarkerReference(index) - 1;
            double refTrace = GetMarkerAbsXPosition(refIndex);
            double modifiedRef = refTrace / tracePoints;

            if (modifiedSymb > numberOfPoints - 1 || modifiedSymb < 0 ||
                modifiedRef > numberOfPoints - 1 || modifiedRef < 0)
                return Double.NaN;

            return modifiedSymb - modifiedRef;
        }

        /// <summary>
        /// Y is the first list element and Z is the second. A one-element list, which comes from a
        /// single-valued trace or an invalid delta, returns -999 as Z.
        /// </summary>
        public double GetAnnotationYandZValue(int index, bool isZProperties = false)
        {
            var list = GetMarkerYList(index);
            if (isZProperties)
            {
                if (list.Length == 1)
                    return -999d;

                return (double)list[1];
            }

            return (double)list[0];
        }

        /// <summary>
        /// Normal and Delta markers get a list built from the traces. Any other type gets two NaNs,
        /// so its Z reads NaN rather than -999.
        /// </summary>
        public ListValue GetMarkerYList(int index)
        {
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Normal))
            {
                return GetMarkerAbsYPosList(index);
            }
            else if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
            {
                return GetMarkerDeltaYPosList(index);
            }
            return new ListValue(new double[] { Double.NaN, Double.NaN });
        }

        public override ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// Reads the trace straight from MarkerTraceDataArray. IQPolar yields two elements, real
        /// then imaginary. The error and EVM traces yield one element via GetTraceValue, and any
        /// other trace yields a single NaN.
        /// </summary>
        public ListValue GetMarkerAbsYPosList(int index)
        {
            MarkerTrace theMarkerTrace = (MarkerTrace)MarkerTraceDataArray[index].Value;
            double[] midArray;
            switch (theMarkerTrace)
            {
                case MarkerTrace.IQPolar:
                    midArray = new double[2];
                    midArray[0] = GetMarkerComplexRealByMarkerIndex(index);
                    midArray[1] = GetMarkerComplexImagByMarkerIndex(index);
                    break;
                case MarkerTrace.EVM:
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:
                case MarkerTrace.MaxEVM:
                case MarkerTrace.MinEVM:
                case MarkerTrace.MaxMagError:
                case MarkerTrace.MinMagError:
                case MarkerTrace.MaxPhaseError:
                case MarkerTrace.MinPhaseError:
                    {
                        midArray = new double[1];
                        midArray[0] = GetTraceValue(index);
                        break;
                    }
                default:
                    midArray = new double[1];
                    midArray[0] = Double.NaN;
                    break;
            }

            return new ListValue(midArray);
        }

        /// <summary>
        /// Subtracts the two lists element by element. IsDeltaMarkerValid accepts only equal traces
        /// or pairs of single-valued traces, so both lists have the same length. An invalid pair
        /// gives a single NaN.
        /// </summary>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            int refIndex = GetMarkerReference(index) - 1;
            double[] midArray;

            if (IsDeltaMarkerValid(index, refIndex))
            {
                ListValue markerYPos = GetMarkerAbsYPosList(index);
                ListValue refMarkerYPos = GetMarkerAbsYPosList(refIndex);

                midArray = new double[markerYPos.Length];
                for (int i = 0; i < midArray.Length; i++)
                {
                    midArray[i] = (double)markerYPos[i] - (double)refMarkerYPos[i];
                }

                return new ListValue(midArray);
            }

            return new ListValue(new double[] { Double.NaN });
        }

        /// <summary>
        /// Returns true for equal traces. It also returns true when the marker is on EVM or
        /// MagError and the reference is on another of EVM, MagError, or their Max and Min
        /// variants. A marker on a Max or Min trace passes only when its reference uses the same
        /// trace.
        /// </summary>
        public bool IsDeltaMarkerValid(int index, int refIndex)
        {
            MarkerTrace theMarkerTrace = (MarkerTrace)MarkerTraceDataArray[index].Value;
            MarkerTrace theRefMarkerTrace = (MarkerTrace)MarkerTraceDataArray[refIndex].Value;

            if (theMarkerTrace == theRefMarkerTrace)
                return true;
            else if ((theMarkerTrace == MarkerTrace.EVM && theRefMarkerTrace == MarkerTrace.MagError) ||
                     (theMarkerTrace == MarkerTrace.EVM && theRefMarkerTrace == MarkerTrace.MaxMagError) ||
                     (theMarkerTrace == MarkerTrace.EVM && theRefMarkerTrace == MarkerTrace.MinMagError) ||
                     (theMarkerTrace == MarkerTrace.EVM && theRefMarkerTrace == MarkerTrace.MaxEVM) ||
                     (theMarkerTrace == MarkerTrace.EVM && theRefMarkerTrace == MarkerTrace.MinEVM) ||
                     (theMarkerTrace == MarkerTrace.MagError && theRefMarkerTrace == MarkerTrace.EVM) ||
                     (theMarkerTrace == MarkerTrace.MagError && theRefMarkerTrace == MarkerTrace.MaxMagError) ||
                     (theMarkerTrace == MarkerTrace.MagError && theRefMarkerTrace == MarkerTrace.MinMagError) ||
                     (theMarkerTrace == MarkerTrace.MagError && theRefMarkerTrace == MarkerTrace.MaxEVM) ||
                     (theMarkerTrace == MarkerTrace.MagError && theRefMarkerTrace == MarkerTrace.MinEVM))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the marker's trace through MarkerTraceToIndex, then rounds position times
        /// points-per-symbol: 1.6 at 1 point per symbol reads element 2. Positions outside the
        /// trace give NaN.
        /// </summary>
        public double GetTraceValue(int index)
        {
            double pos = GetMarkerAbsXPosition(index);
            MarkerTrace theMarkerTrace = (MarkerTrace)MarkerTraceDataArray[index].Value;
            int sourceIdx = MarkerTraceToIndex(theMarkerTrace);
            SAListValue<double> theTraceArray = m_resultTraceArray[sourceIdx].Value;
            int corPos = (int)Math.Round(pos * m_dispPointsPerSymbol.Value);

            if (corPos < 0 || corPos >= theTraceArray.Length)
                return Double.NaN;

            return theTraceArray[corPos];
        }

        /// <summary>
        /// Uses rawIndex directly as a point index, with no symbol scaling. An index out of range
        /// gives NaN.
        /// </summary>
        public double GetTraceValue(MarkerTrace mkrTrace, int rawIndex)
        {
            int sourceIdx = MarkerTraceToIndex(mkrTrace);
            SAListValue<double> theTraceArray = m_resultTraceArray[sourceIdx].Value;

            if (rawIndex < 0 || rawIndex >= theTraceArray.Length)
                return Double.NaN;

            return theTraceArray[rawIndex];
        }

        public double GetMarkerComplexRealByMarkerIndex(int markerIndex)
        {
            double pos = GetMarkerAbsXPosition(markerIndex);
            return GetMarkerComplexRealBySymbolIndex(pos);
        }

        /// <summary>
        /// Values are read as real and imaginary pairs per display point, so point k's real part is
        /// at element 2k. For example, symbol 3 at 1 point per symbol reads element 6, and its
        /// imaginary part is element 7.
        /// </summary>
        public double GetMarkerComplexRealBySymbolIndex(double symbolIndex)
        {
            int sourceIdx = 0;
            int corPos;

            // The three GMSK scheme strings always read source 5. Other schemes choose their
            // source by the derotation setting. The string comparisons are exact and
            // case-sensitive.
            if (m_sresModScheme.Value == "NB GMSK" || m_sresModScheme.Value == "SYNC GMSK" || m_sresModScheme.Value == "RACH GMSK")
            {
                sourceIdx = 5;
                corPos = (int)Math.Round(symbolIndex * m_dispPointsPerSymbol.Value) * 2;
            }
            else
            {
                // Use Meas result, I Q Symbols after Derotation
                if (m_iqSymbolDerotation.Value)
                    sourceIdx = 9; // ResultData_QPSK_IQ_Symbols
                else
                    sourceIdx = 5; // ResultData_IQ_Symbols

                corPos = (int)Math.Round(symbolIndex * m_dispPointsPerSymbol.Value) * 2;
            }

            SAListValue<double> theTraceArray = m_resultTraceArray[sourceIdx].Value;
            if (corPos < 0 || corPos >= theTraceArray.Length)
                return Double.NaN;

            return theTraceArray[corPos];
        }

        public double GetMarkerComplexImagByMarkerIndex(int markerIndex)
        {
            double pos = GetMarkerAbsXPosition(markerIndex);
            return GetMarkerComplexImagBySymbolIndex(pos);
        }

        /// <summary>
        /// Uses the same source choice and scaling as the real part, plus one, to land on the
        /// imaginary element of the pair.
        /// </summary>
        public double GetMarkerComplexImagBySymbolIndex(double symbolIndex)
        {
            int sourceIdx = 0;
            int corPos;

            if (m_sresModScheme.Value == "NB GMSK" || m_sresModScheme.Value == "SYNC GMSK" || m_sresModScheme.Value == "RACH GMSK")
            {
                sourceIdx = 5;
                corPos = (int)Math.Round(symbolIndex * m_dispPointsPerSymbol.Value) * 2 + 1;
            }
            else
            {
                // Use Meas result, I Q Symbols after Derotation
                if (m_iqSymbolDerotation.Value)
                    sourceIdx = 9; // ResultData_QPSK_IQ_Symbols
                else
                    sourceIdx = 5; // ResultData_IQ_Symbols

                corPos = (int)Math.Round(symbolIndex * m_dispPointsPerSymbol.Value) * 2 + 1;
            }

            SAListValue<double> theTraceArray = m_resultTraceArray[sourceIdx].Value;

            if (corPos < 0 || corPos >= theTraceArray.Length)
                return Double.NaN;

            return theTraceArray[corPos];
        }

        /// <summary>
        /// Returns the length in trace points, converted to symbols and rounded up for GMSK
        /// schemes. For example, 625 points at 4 per symbol gives 157.
        /// </summary>
        public int GetTraceLengthInSymbol(MarkerTrace mkrTrace)
        {
            int traceIdx = MarkerTraceToIndex(mkrTrace);
            int trcLen = m_resultTraceArray[traceIdx].Value.Length;

            if (GsmCommonUtilities.ModSchemeStrIsGMSK(m_sresModScheme))
                trcLen = (int)Math.Ceiling((double)(trcLen) / m_dispPointsPerSymbol.Value);

            return trcLen;
        }

        /// <summary>
        /// IQPolar uses the derotated source only for non-GMSK schemes with derotation on. Any
        /// trace not listed falls back to the same source as EVM.
        /// </summary>
        public int MarkerTraceToIndex(MarkerTrace markerTrace)
        {
            switch (markerTrace)
            {
                case MarkerTrace.IQPolar:
                    if (m_sresModScheme.Value.Equals("NB GMSK") ||
                        m_sresModScheme.Value.Equals("SYNC GMSK") ||
                        m_sresModScheme.Value.Equals("RACH GMSK"))
                        return (int)MarkerSource.Meas_result;
                    else
                    {
                        if (m_iqSymbolDerotation.Value)
                            return (int)MarkerSource.Meas_derot_QPSK_Symbold;
                        else
                            return (int)MarkerSource.Meas_result;
                    }
                case MarkerTrace.MagError:
                    return (int)MarkerSource.Meas_Mag_Error;
                case MarkerTrace.PhaseError:
                    return (int)MarkerSource.Meas_Phase_Error;
                case MarkerTrace.EVM:
                    return (int)MarkerSource.Meas_EX_Ch_Def;
                case MarkerTrace.MaxMagError:
                    return (int)MarkerSource.Meas_Max_Mag_Error;
                case MarkerTrace.MinMagError:
                    return (int)MarkerSource.Meas_Min_Mag_Error;
                case MarkerTrace.MaxPhaseError:
                    return (int)MarkerSource.Meas_Max_Phase_Error;
                case MarkerTrace.MinPhaseError:
                    return (int)MarkerSource.Meas_Min_Phase_Error;
                case MarkerTrace.MaxEVM:
                    return (int)MarkerSource.Meas_Max_EVM;
                case MarkerTrace.MinEVM:
                    return (int)MarkerSource.Meas_Min_EVM;
                default:
                    return (int)MarkerSource.Meas_EX_Ch_Def;
            }
        }

        public MarkerTrace GetTraceSelected()
        {
            // SelectedMarker is 1-based, so it is shifted down by one to index the array.
            MarkerTrace source = (MarkerTrace)MarkerTraceDataArray[SelectedMarker.Value - 1].Value;
            return source;
        }

        public override void MarkerAllOff()
        {
            // The base clears the markers first, and only then is the update flag raised.
            base.MarkerAllOff();
            SetStatusForUpdate();
        }

        /// <summary>
        /// Flag that the markers have changed and an update is needed
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Get the status after some request is made
        /// </summary>
        /// <returns>Status, if true, call the update</returns>
        public bool GetStatusForUpdate()
        {
            // Reads and then clears, so each set is reported once. Later calls return false until
            // another change sets the flag again.
            bool status = m_statusForUpdate;
            m_statusForUpdate = false;
            return status;
        }

        /// <summary>
        /// markerIndex is 1-based and comes from the SCPI array action. A Discrete marker is
        /// switched to Normal first because JumpMarkerToPeak skips Discrete markers; without this
        /// step the search would do nothing.
        /// </summary>
        public void OnMarkerMax(int markerIndex)
        {
            if (((MarkerType)MarkerTypeDataArray[markerIndex - 1].Value) == MarkerType.Discrete)
            {
                MarkerTypeDataArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Max);
            SetStatusForUpdate();
        }

        /// <summary>
        /// Works like OnMarkerMax but searches for the minimum.
        /// </summary>
        private void OnMarkerMin(int markerIndex)
        {
            if (((MarkerType)MarkerTypeDataArray[markerIndex - 1].Value) == MarkerType.Discrete)
            {
                MarkerTypeDataArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Min);
            SetStatusForUpdate();
        }

        /// <summary>
        /// When peak and min search are clicked, move the selected marker to the target
        /// </summary>
        /// <param name="markerIndex"></param>
        /// <param name="type">to search min or max point in the trace</param>
        private void JumpMarkerToPeak(int markerIndex, MarkerPeakSearchType type)
        {
            // Discrete and IQPolar markers are left where they are. Otherwise the current
            // position, truncated to an int, is passed to FindPeakIndex along with the search
            // type.
            if (((MarkerType)(MarkerTypeDataArray[markerIndex - 1].Value)) != MarkerType.Discrete &&
                !(MarkerTraceDataArray[markerIndex - 1].Value).Equals(MarkerTrace.IQPolar))
            {
                // Uses the trace of the marker named by markerIndex.
                int markerPosition = (int)GetMarkerAbsXPosition(markerIndex - 1);
                int traceIndex = MarkerTraceToIndex((MarkerTrace)MarkerTraceDataArray[markerIndex - 1].Value);

                // Stays 0 when the trace is null or empty, so in that case the marker is moved to
                // position 0.
                double peakValue = 0;

                if (m_resultTraceArray[traceIndex].Value != null && m_resultTraceArray[traceIndex].Value.Length > 0)
                {
                    // The trace is copied into the reused buffer before the search runs.
                    ArrayUtil.CopyToArray(m_resultTraceArray[traceIndex].Value, ref _peakSearchTrace);
                    peakValue = MarkerPeakSearch.FindPeakIndex(_peakSearchTrace, type, markerPosition, false);

                    // For GMSK schemes the found index is divided by 10 before being stored, so an
                    // index of 45 becomes position 4.5.
                    if (GsmCommonUtilities.ModSchemeStrIsGMSK(m_sresModScheme))
                        peakValue /= 10.0;
                }

                SetMarkerAbsXPosition(markerIndex - 1, peakValue);
            }
        }
    }
}
