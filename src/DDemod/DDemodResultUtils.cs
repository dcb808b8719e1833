/*
 * Turns the demodulation measurement's parameter dictionary into the lists and mappings its
 * callers consume. These are the trace data types and their formats, the default and accepted
 * format per trace, the marker trace for a trace and format pair, the data list to autoscale on,
 * and flat lists of scalar results, pass/fail flags and vector traces. Almost every method reads
 * the ModulationFormat enum parameter and branches on it, so one format value decides the trace
 * set, the length and order of the scalar and pass/fail lists, and how many vector slots exist.
 * UpdateTraceCollection rebuilds a dictionary the caller owns by clearing it, refilling it through
 * InitTraceCollection and then adjusting it per format. The _ZigBee variants cover OffsetQpsk,
 * Bpsk, Fsk2 and one fallback, while the unsuffixed variants cover the wider format set;
 * FindMaxMinIndex_NoExcursion is a standalone search over one float trace.
 */
using System.Collections.Generic;

using BriroDor.Graph.DrawEngine;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public partial class DDemodResultUtils
    {
        /// <summary>
        ///  Update the traceCollection according to the current measurement settings in the dict
        /// </summary>
        public static void UpdateTraceCollection(BriroDor.InstInterfaces.IDataDictionary dict, Dictionary<TraceDataType, List<TraceFormatType>> traceCollection)
        {
            // Clearing first is required because InitTraceCollection fills the dictionary with
            // Dictionary.Add, which throws ArgumentException on a key that is already present.
            // With this Clear, calling UpdateTraceCollection repeatedly on the same dictionary
            // rebuilds it from scratch each time, and every list from an earlier call is dropped
            // rather than reused.
            traceCollection.Clear();
            // After this call the dictionary holds the 16 base trace types with their format
            // lists. DecodeResults is not among them, so the Add of DecodeResults in each branch
            // below cannot collide with an existing key.
            InitTraceCollection(traceCollection);

            // The enum parameter's Value is cast to ModulationFormat and switched on; any value
            // that matches none of the three named cases takes the default branch, so the trace
            // set is always one of four shapes.
            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            ModulationFormat digitalDemodMeasType = (ModulationFormat)paramMeasType.Value;
            switch (digitalDemodMeasType)
            {
                // OffsetQpsk keeps all 16 base entries and adds DecodeResults with an empty format
                // list, giving 17 keys. GetAvailableFormats reports TraceFormatType.None for
                // DecodeResults, while the list stored here has no entries at all.
                case ModulationFormat.OffsetQpsk:
                    List<TraceFormatType> oqpskFormats = new List<TraceFormatType>();
                    traceCollection.Add(TraceDataType.DecodeResults, oqpskFormats);
                    break;
                // Bpsk adds nothing, so its collection stays at the 16 base entries and has no
                // DecodeResults key. An indexer lookup of that key on this collection throws
                // KeyNotFoundException, while ContainsKey or TryGetValue simply report it as
                // absent.
                case ModulationFormat.Bpsk:
                    break;
                // Fsk2 removes four error traces and then adds DecodeResults, for 16 − 4 + 1 = 13
                // keys. Dictionary.Remove returns false instead of throwing when a key is missing,
                // so these calls do not depend on InitTraceCollection having added each of them.
                case ModulationFormat.Fsk2:
                    // Remove unsupported trace data
                    traceCollection.Remove(TraceDataType.ErrorVectorTime);
                    traceCollection.Remove(TraceDataType.ErrorVectorSpectrum);
                    traceCollection.Remove(TraceDataType.IqMagError);
                    traceCollection.Remove(TraceDataType.IqPhaseError);

                    // Each branch creates its own list, so no two keys share one list object and a
                    // caller adding a format to one entry does not change another.
                    List<TraceFormatType> demodFormats = new List<TraceFormatType>();
                    traceCollection.Add(TraceDataType.DecodeResults, demodFormats);
                    break;
                // Every format other than the three above, QPSK and the QAM orders included, ends
                // with the same shape as OffsetQpsk: the 16 base entries plus an empty
                // DecodeResults list, 17 keys in all.
                default:
                    System.Collections.Generic.List<TraceFormatType> defaultFormats = new System.Collections.Generic.List<TraceFormatType>();
                    traceCollection.Add(TraceDataType.DecodeResults, defaultFormats);
                    break;
            }
        }

        /// <summary>
        /// Initilizes the trace collection according to the current measurement state in the dict.
        /// </summary>
        public static void InitTraceCollection(Dictionary<TraceDataType, System.Collections.Generic.List<TraceFormatType>> traceCollection)
        {
            // Takes no measurement state: there is no dictionary parameter, and every call adds
            // the same 16 keys in the same order, each with a newly created list. The target must
            // not already contain any of these keys, since Add throws on a duplicate, which is why
            // UpdateTraceCollection clears it beforehand. The order of formats inside each list is
            // the order a caller enumerating the collection sees.
            System.Collections.Generic.List<TraceFormatType> spectrumFormats = new System.Collections.Generic.List<TraceFormatType>();
            spectrumFormats.Add(TraceFormatType.LogMag);
            // Add Spectrum trace
            traceCollection.Add(TraceDataType.Spectrum, spectrumFormats);

            // Add RF burst trace result
            System.Collections.Generic.List<TraceFormatType> rawMainTimeFormats = new System.Collections.Generic.List<TraceFormatType>();
            // The RF burst envelope, like the search-time and baseband time envelopes below, lists
            // LogMag first and LinMag second.
            rawMainTimeFormats.Add(TraceFormatType.LogMag);
            rawMainTimeFormats.Add(TraceFormatType.LinMag);
            traceCollection.Add(TraceDataType.RawMainTime, rawMainTimeFormats);

            // Add Rf Search-time burst envelope trace result
            System.Collections.Generic.List<TraceFormatType> searchTimeFormats = new System.Collections.Generic.List<TraceFormatType>();
            // SearchTime gets the same two formats as RawMainTime in the same order, in its own
            // list object.
            searchTimeFormats.Add(TraceFormatType.LogMag);
            searchTimeFormats.Add(TraceFormatType.LinMag);
            traceCollection.Add(TraceDataType.SearchTime, searchTimeFormats);

            // Add baseband burst trace result
            System.Collections.Generic.List<TraceFormatType> timeFormats = new System.Collections.Generic.List<TraceFormatType>();
            // The baseband Time trace repeats the LogMag, LinMag pair, completing the three
            // envelope traces added before the IQ traces.
            timeFormats.Add(TraceFormatType.LogMag);
            timeFormats.Add(TraceFormatType.LinMag);
            traceCollection.Add(TraceDataType.Time, timeFormats);

            // Add IqMeasTime:
            System.Collections.Generic.List<TraceFormatType> iqMeasTimeFormats = new System.Collections.Generic.List<TraceFormatType>();
            // Both IQ time traces carry six formats in the order Const, EyeI, EyeQ, IQ, Real,
            // Imag. GetAvailableFormats lists the same six in the order Const, IQ, Real, Imag,
            // EyeI, EyeQ, so a position in one list does not identify the same format in the
            // other.
            iqMeasTimeFormats.Add(TraceFormatType.Const);
            iqMeasTimeFormats.Add(TraceFormatType.EyeI);
            iqMeasTimeFormats.Add(TraceFormatType.EyeQ);
            iqMeasTimeFormats.Add(TraceFormatType.IQ);
            iqMeasTimeFormats.Add(TraceFormatType.Real);
            iqMeasTimeFormats.Add(TraceFormatType.Imag);
            traceCollection.Add(TraceDataType.IqMeasTime, iqMeasTimeFormats);

            // Add IqRefTime:
            System.Collections.Generic.List<TraceFormatType> iqRefTimeFormats = new System.Collections.Generic.List<TraceFormatType>();
            // The reference IQ time trace gets the identical six-format list, in the same order as
            // the measured one, but as a separate list object.
            iqRefTimeFormats.Add(TraceFormatType.Const);
            iqRefTimeFormats.Add(TraceFormatType.EyeI);
            iqRefTimeFormats.Add(TraceFormatType.EyeQ);
            iqRefTimeFormats.Add(TraceFormatType.IQ);
            iqRefTimeFormats.Add(TraceFormatType.Real);
            iqRefTimeFormats.Add(TraceFormatType.Imag);
            traceCollection.Add(TraceDataType.IqRefTime, iqRefTimeFormats);

            // Add IqMeasSpectrum:
            System.Collections.Generic.List<TraceFormatType> iqMeasSpectrumFormats = new System.Collections.Generic.List<TraceFormatType>();
            // The measured and reference IQ spectra, like the error vector spectrum and equalizer
            // impulse response further down, each get LogMag alone, so a format selector built
            // from these entries has a single choice.
            iqMeasSpectrumFormats.Add(TraceFormatType.LogMag);
            traceCollection.Add(TraceDataType.IqMeasSpectrum, iqMeasSpectrumFormats);

            // Add IqRefSpectrum:
            System.Collections.Generic.List<TraceFormatType> iqRefSpectrumFormats = new System.Collections.Generic.List<TraceFormatType>();
            iqRefSpectrumFormats.Add(TraceFormatType.LogMag);
            traceCollection.Add(TraceDataType.IqRefSpectrum, iqRefSpectrumFormats);

            // Add ErrorVectorTime
            System.Collections.Generic.List<TraceFormatType> errorVectorTimeFormats = new System.Collections.Generic.List<TraceFormatType>();
            // ErrorVectorTime lists LogMag then LinMag; GetDefaultTraceFormat returns LinMag for
            // this trace, so the default is the second entry rather than the first.
            errorVectorTimeFormats.Add(TraceFormatType.LogMag);
            errorVectorTimeFormats.Add(TraceFormatType.LinMag);
            traceCollection.Add(TraceDataType.ErrorVectorTime, errorVectorTimeFormats);

            // Add ErrorVectorSpectrum
            System.Collections.Generic.List<TraceFormatType> errorVectorSpectrumFormats = new System.Collections.Generic.List<TraceFormatType>();
            errorVectorSpectrumFormats.Add(TraceFormatType.LogMag);
            traceCollection.Add(TraceDataType.ErrorVectorSpectrum, errorVectorSpectrumFormats);

            // Add IqMagError
            System.Collections.Generic.List<TraceFormatType> IqMagErrorFormats = new System.Collections.Generic.List<TraceFormatType>();
            // IqMagError follows the ErrorVectorTime pattern with LogMag then LinMag, and
            // GetDefaultTraceFormat likewise returns LinMag for it.
            IqMagErrorFormats.Add(TraceFormatType.LogMag);
            IqMagErrorFormats.Add(TraceFormatType.LinMag);
            traceCollection.Add(TraceDataType.IqMagError, IqMagErrorFormats);

            // Add IqPhaseError
            System.Collections.Generic.List<TraceFormatType> iqPhaseErrorFormats = new System.Collections.Generic.List<TraceFormatType>();
            // IqPhaseError offers only WrapPhase here; IsFormatAvailable, GetAvailableFormats and
            // GetDefaultTraceFormat use WrapPhase as well.
            iqPhaseErrorFormats.Add(TraceFormatType.WrapPhase);
            traceCollection.Add(TraceDataType.IqPhaseError, iqPhaseErrorFormats);

            // Add ChFreqResponse
            System.Collections.Generic.List<TraceFormatType> chFreqResponseFormats = new System.Collections.Generic.List<TraceFormatType>();
            // ChFreqResponse is the only entry with three formats, in the order LogMag, WrapPhase,
            // GroupDelay. GetMarkerTrace and GetTraceDataForYScaleAuto branch on these same three
            // formats and fall back to the amplitude choice for any other.
            chFreqResponseFormats.Add(TraceFormatType.LogMag);
            chFreqResponseFormats.Add(TraceFormatType.WrapPhase);
            chFreqResponseFormats.Add(TraceFormatType.GroupDelay);
            traceCollection.Add(TraceDataType.ChFreqResponse, chFreqResponseFormats);

            // Add EqImpulseResponse
            System.Collections.Generic.List<TraceFormatType> eqImpulseResponseFormats = new System.Collections.Generic.List<TraceFormatType>();
            // The equalizer impulse response is the last plotted trace added here and, like the
            // spectra, offers LogMag only.
            eqImpulseResponseFormats.Add(TraceFormatType.LogMag);
            traceCollection.Add(TraceDataType.EqImpulseResponse, eqImpulseResponseFormats);

            //Add decode Demod Results
            System.Collections.Generic.List<TraceFormatType> demodResultsFormats = new System.Collections.Generic.List<TraceFormatType>();

            // DemodResults is registered with an empty format list, so the key exists in every
            // collection but offers no format to pick from.
            traceCollection.Add(TraceDataType.DemodResults, demodResultsFormats);

            // Add decode Demod bits
            System.Collections.Generic.List<TraceFormatType> demodBitFormats = new System.Collections.Generic.List<TraceFormatType>();

            // DemodBits is the 16th and last key, also with an empty list. DecodeResults is not
            // added here; UpdateTraceCollection adds it for every format except Bpsk.
            traceCollection.Add(TraceDataType.DemodBits, demodBitFormats);

        }

        /// <summary>
        /// Check whether the input trace type and format is supported for the fft measurement. 
        /// </summary>
        /// <param name="traceData">Trace data type</param>
        /// <param name="format">Trace format type</param>
        /// <returns>True, if format is supported for input trace. False, otherwise.</returns>
        public static bool IsFormatAvailable(TraceDataType traceData, TraceFormatType format)
        {
            // A pure lookup with no state and no dictionary access. Each trace type maps to a
            // fixed set of accepted formats, and any trace type without a case, including
            // DemodBits and DecodeResults, returns false for every format. Example: (IqMeasTime,
            // EyeQ) returns true, while (ErrorVectorTime, LogMag) returns false because that case
            // accepts only LinMag.
            switch (traceData)
            {
                case TraceDataType.Spectrum:
                    // Spectrum and the three envelope traces that follow each accept LogMag and
                    // nothing else.
                    return format == TraceFormatType.LogMag;
                case TraceDataType.RawMainTime:
                    return format == TraceFormatType.LogMag;
                case TraceDataType.SearchTime:
                    return format == TraceFormatType.LogMag;
                case TraceDataType.Time:
                    return format == TraceFormatType.LogMag;
                case TraceDataType.IqMeasTime:
                    // Both IQ time traces accept the same six formats; the order of the OR terms
                    // does not affect the result.
                    return format == TraceFormatType.Const || format == TraceFormatType.IQ
                        || format == TraceFormatType.Real || format == TraceFormatType.Imag
                        || format == TraceFormatType.EyeI || format == TraceFormatType.EyeQ;
                case TraceDataType.IqMeasSpectrum:
                    return format == TraceFormatType.LogMag;
                case TraceDataType.IqRefTime:
                    return format == TraceFormatType.Const || format == TraceFormatType.IQ
                        || format == TraceFormatType.Real || format == TraceFormatType.Imag
                        || format == TraceFormatType.EyeI || format == TraceFormatType.EyeQ;
                case TraceDataType.IqRefSpectrum:
                    return format == TraceFormatType.LogMag;
                case TraceDataType.ErrorVectorTime:
                    // ErrorVectorTime and IqMagError accept LinMag only, the single value
                    // GetDefaultTraceFormat also returns for them.
                    return format == TraceFormatType.LinMag;
                case TraceDataType.IqMagError:
                    return format == TraceFormatType.LinMag;
                case TraceDataType.IqPhaseError:
                    return format == TraceFormatType.WrapPhase;
                case TraceDataType.ErrorVectorSpectrum:
                    return format == TraceFormatType.LogMag;
                case TraceDataType.ChFreqResponse:
                    // ChFreqResponse accepts exactly the three formats it is given elsewhere in
                    // this class: LogMag, WrapPhase and GroupDelay.
                    return format == TraceFormatType.LogMag || format == TraceFormatType.WrapPhase || format == TraceFormatType.GroupDelay;
                case TraceDataType.EqImpulseResponse:
                    return format == TraceFormatType.LogMag;
                // DemodResults accepts only LogMag, which is also the value GetDefaultTraceFormat
                // returns for it.
                case TraceDataType.DemodResults:
                    return format == TraceFormatType.LogMag; 
                // Any trace type not listed, including DemodBits and DecodeResults, returns false
                // rather than throwing.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds and returns a new list of 27 fixed integers in the order they are appended,
        /// starting 1, 301, 407 and ending 1301, 1400. Nothing depends on measurement state, and
        /// each call returns a fresh list that the caller may change. The values are not sorted
        /// (403 comes after 601, for example), so anything that relies on position sees exactly
        /// this order.
        /// </summary>
        public static List<int> GetResultList()
        {
            // One local is reused to hold each value before it is appended; no check for
            // duplicates or ordering runs, so a repeated value would occupy two positions.
            List<int> resultList = new List<int>();
            int tmpResult;

            // The list begins with a single value, 1, before the first group of three-digit
            // values.
            tmpResult = 1;
            resultList.Add(tmpResult);

            tmpResult = 301;
            resultList.Add(tmpResult);
            tmpResult = 407;
            resultList.Add(tmpResult);
            tmpResult = 408;
            resultList.Add(tmpResult);
            tmpResult = 507;
            resultList.Add(tmpResult);
            tmpResult = 508;
            resultList.Add(tmpResult);

            // A group of three values follows: 601, then 403 and 404.
            tmpResult = 601;
            resultList.Add(tmpResult);
            tmpResult = 403;
            resultList.Add(tmpResult);
            tmpResult = 404;
            resultList.Add(tmpResult);

            tmpResult = 701;
            resultList.Add(tmpResult);
            tmpResult = 503;
            resultList.Add(tmpResult);
            tmpResult = 504;
            resultList.Add(tmpResult);
            tmpResult = 409;
            resultList.Add(tmpResult);
            tmpResult = 410;
            resultList.Add(tmpResult);
            tmpResult = 509;
            resultList.Add(tmpResult);
            tmpResult = 510;
            resultList.Add(tmpResult);

            // The values 802, 1002, 1105 and 901 are appended in that order, so this part of the
            // list is not ascending.
            tmpResult = 802;
            resultList.Add(tmpResult);
            tmpResult = 1002;
            resultList.Add(tmpResult);
            tmpResult = 1105;
            resultList.Add(tmpResult);
            tmpResult = 901;
            resultList.Add(tmpResult);

            // 1500 and 1600 are appended before 1201, again out of numeric order.
            tmpResult = 1500;
            resultList.Add(tmpResult);
            tmpResult = 1600;
            resultList.Add(tmpResult);

            tmpResult = 1201;
            resultList.Add(tmpResult);
            tmpResult = 1205;
            resultList.Add(tmpResult);
            tmpResult = 1212;
            resultList.Add(tmpResult);

            tmpResult = 1301;
            resultList.Add(tmpResult);
            tmpResult = 1400;
            resultList.Add(tmpResult);

                // The list always has 27 entries when returned.
                return resultList;

        }

        public static List<TraceFormatType> GetAvailableFormats(TraceDataType traceData)
        {
            // Returns a new list on every call. A trace type without a case leaves the list empty
            // instead of throwing, so callers should treat zero entries as no formats. Unlike
            // IsFormatAvailable, which returns false for the decode-type traces, this method gives
            // DemodResults, DemodBits and DecodeResults one TraceFormatType.None entry each.
            List<TraceFormatType> traceFormatTypes = new List<TraceFormatType>();			
            switch (traceData)
            {

                case TraceDataType.Spectrum:
                    // Spectrum, RawMainTime, SearchTime and Time each offer LogMag alone.
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.RawMainTime:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                // Add SearchTime
                case TraceDataType.SearchTime:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.Time:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.IqMeasTime:
                    // The six IQ formats come in the order Const, IQ, Real, Imag, EyeI, EyeQ. A
                    // caller taking element 0 gets Const, while GetDefaultTraceFormat picks IQ for
                    // this trace.
                    traceFormatTypes.Add(TraceFormatType.Const);
                    traceFormatTypes.Add(TraceFormatType.IQ);
                    traceFormatTypes.Add(TraceFormatType.Real);
                    traceFormatTypes.Add(TraceFormatType.Imag);
                    traceFormatTypes.Add(TraceFormatType.EyeI);
                    traceFormatTypes.Add(TraceFormatType.EyeQ);
                    break;
                case TraceDataType.IqMeasSpectrum:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.IqRefTime:
                    // The reference IQ time trace gets the same six formats in the same order as
                    // the measured one.
                    traceFormatTypes.Add(TraceFormatType.Const);
                    traceFormatTypes.Add(TraceFormatType.IQ);
                    traceFormatTypes.Add(TraceFormatType.Real);
                    traceFormatTypes.Add(TraceFormatType.Imag);
                    traceFormatTypes.Add(TraceFormatType.EyeI);
                    traceFormatTypes.Add(TraceFormatType.EyeQ);

                    break;
                case TraceDataType.IqRefSpectrum:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.ErrorVectorTime:
                    // ErrorVectorTime and IqMagError offer LinMag only, the format
                    // IsFormatAvailable accepts and GetDefaultTraceFormat returns for them.
                    traceFormatTypes.Add(TraceFormatType.LinMag);
                    break;
                case TraceDataType.IqMagError:
                    traceFormatTypes.Add(TraceFormatType.LinMag);
                    break;
                // IqPhaseError is offered as WrapPhase here, the only format IsFormatAvailable
                // accepts for this trace.
                case TraceDataType.IqPhaseError:
                    traceFormatTypes.Add(TraceFormatType.WrapPhase);
                    break;
                case TraceDataType.ErrorVectorSpectrum:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.ChFreqResponse:
                    // ChFreqResponse offers its three formats in the same order
                    // InitTraceCollection uses: LogMag, WrapPhase, GroupDelay.
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    traceFormatTypes.Add(TraceFormatType.WrapPhase);
                    traceFormatTypes.Add(TraceFormatType.GroupDelay);
                    break;
                case TraceDataType.EqImpulseResponse:
                    traceFormatTypes.Add(TraceFormatType.LogMag);
                    break;
                case TraceDataType.DemodResults:
                    // The three decode-type traces each get a single None entry, so the returned
                    // list has one element for them rather than none.
                    traceFormatTypes.Add(TraceFormatType.None);
                    break;
                case TraceDataType.DemodBits:
                    traceFormatTypes.Add(TraceFormatType.None);
                    break;
                case TraceDataType.DecodeResults:
                    traceFormatTypes.Add(TraceFormatType.None);
                    break;
				
            }
            // The list is returned even when no case matched, in which case it is empty.
            return traceFormatTypes;
        }

        /// <summary>
        /// Returns the default trace format to show a trace data.
        /// </summary>
        /// <param name="traceData">Trace Data type</param>
        /// <returns>Returns the default format</returns>
        public static TraceFormatType GetDefaultTraceFormat(TraceDataType traceData)
        {
            // Every path returns a value; trace types without a case, such as DemodBits and
            // DecodeResults, fall to LogMag. Only four trace types get something else: the two IQ
            // time traces get IQ, ErrorVectorTime and IqMagError get LinMag, and IqPhaseError gets
            // WrapPhase.
            switch (traceData)
            {
                case TraceDataType.RawMainTime:
                    return TraceFormatType.LogMag;
                case TraceDataType.SearchTime:
                    return TraceFormatType.LogMag;
                case TraceDataType.Time:
                    return TraceFormatType.LogMag;
                case TraceDataType.Spectrum:
                    return TraceFormatType.LogMag;
                // IqMeasTime and IqRefTime default to IQ, which GetMarkerTrace sends through its
                // inner default branch to the polar marker trace, IqMeasPolar or IqRefPolar.
                case TraceDataType.IqMeasTime:
                    return TraceFormatType.IQ;
                case (TraceDataType.IqMeasSpectrum):
                    return TraceFormatType.LogMag;
                case (TraceDataType.IqRefTime):
                    return TraceFormatType.IQ;
                case (TraceDataType.IqRefSpectrum):
                    return TraceFormatType.LogMag;
                // ErrorVectorTime and IqMagError default to LinMag, the single format
                // IsFormatAvailable accepts for them.
                case (TraceDataType.ErrorVectorTime):
                    return TraceFormatType.LinMag;
                case (TraceDataType.IqMagError):
                    return TraceFormatType.LinMag;
                case (TraceDataType.IqPhaseError):
                    return TraceFormatType.WrapPhase;
                case (TraceDataType.ErrorVectorSpectrum):
                    return TraceFormatType.LogMag;
                // ChFreqResponse defaults to LogMag, the first of its three formats, which
                // GetMarkerTrace maps to ChFreqRespAmptd.
                case (TraceDataType.ChFreqResponse):
                    return TraceFormatType.LogMag;
                case (TraceDataType.EqImpulseResponse):
                    return TraceFormatType.LogMag;
                case (TraceDataType.DemodResults):
                    return TraceFormatType.LogMag;
                // The default also yields LogMag, so the explicit LogMag cases above return the
                // same value the fallback would.
                default:
                    return TraceFormatType.LogMag;
            }
        }

		public static MarkerTrace GetMarkerTrace(TraceDataType traceData, TraceFormatType traceFormat)
        {
            // Resolves the marker trace from the trace type alone, except for IqMeasTime,
            // IqRefTime and ChFreqResponse, where the format also matters; for every other type
            // traceFormat is ignored. Example: (IqRefTime, Imag) gives QRefTime, (ChFreqResponse,
            // GroupDelay) gives ChFreqRespGroupDelay, and (Spectrum, any format) gives RfSpectrum.
            switch (traceData)
            {
                // Spectrum and the three envelope traces map one to one onto RfSpectrum,
                // RfEnvelope, SearchTime and Time.
                case (TraceDataType.Spectrum):
                    return MarkerTrace.RfSpectrum;
                case (TraceDataType.RawMainTime):
                    return MarkerTrace.RfEnvelope;
                case (TraceDataType.SearchTime):
                    return MarkerTrace.SearchTime;
                case (TraceDataType.Time):
                    return MarkerTrace.Time;
                case (TraceDataType.IqMeasTime):
                    // IQ has no case of its own, so it and any format not listed here, LogMag for
                    // instance, return the polar marker trace IqMeasPolar.
                    switch (traceFormat)
                    {
                        case (TraceFormatType.Const):
                            return MarkerTrace.IqMeasConst;
                        case (TraceFormatType.Real):
                            return MarkerTrace.IMeasTime;
                        case (TraceFormatType.Imag):
                            return MarkerTrace.QMeasTime;
                        case (TraceFormatType.EyeI):
                            return MarkerTrace.IMeasEyeDiagram;
                        case (TraceFormatType.EyeQ):
                            return MarkerTrace.QMeasEyeDiagram;
                        default:
                            return MarkerTrace.IqMeasPolar;
                    }
                case (TraceDataType.IqMeasSpectrum):
                    return MarkerTrace.IqMeasSpectrum;
                case (TraceDataType.IqRefTime):
                    // Same layout as the measured branch with reference marker traces; IQ and
                    // unlisted formats give IqRefPolar.
                    switch (traceFormat)
                    {
                        case (TraceFormatType.Const):
                            return MarkerTrace.IqRefConst;
                        case (TraceFormatType.Real):
                            return MarkerTrace.IRefTime;
                        case (TraceFormatType.Imag):
                            return MarkerTrace.QRefTime;
                        case (TraceFormatType.EyeI):
                            return MarkerTrace.IRefEyeDiagram;
                        case (TraceFormatType.EyeQ):
                            return MarkerTrace.QRefEyeDiagram;
                        default:
                            return MarkerTrace.IqRefPolar;
                    }
                case (TraceDataType.IqRefSpectrum):
                    return MarkerTrace.IqRefSpectrum;
                // The four error traces each map to one marker trace whatever the format: EVM,
                // MagError, PhaseError and EvmSpectrum.
                case (TraceDataType.ErrorVectorTime):
                    return MarkerTrace.EVM;
                case (TraceDataType.IqMagError):
                    return MarkerTrace.MagError;
                case (TraceDataType.IqPhaseError):
                    return MarkerTrace.PhaseError;
                case (TraceDataType.ErrorVectorSpectrum):
                    return MarkerTrace.EvmSpectrum;
                case (TraceDataType.ChFreqResponse):
                    // A format other than LogMag, WrapPhase or GroupDelay falls back to
                    // ChFreqRespAmptd, the same marker trace as LogMag.
                    switch (traceFormat)
                    {
                        case (TraceFormatType.LogMag):
                            return MarkerTrace.ChFreqRespAmptd;
                        case (TraceFormatType.WrapPhase):
                            return MarkerTrace.ChFreqRespPhase;
                        case (TraceFormatType.GroupDelay):
                            return MarkerTrace.ChFreqRespGroupDelay;
                        default:
                            return MarkerTrace.ChFreqRespAmptd;
                    }
                case (TraceDataType.EqImpulseResponse):
                    return MarkerTrace.EqImpulse;
                // DemodBits has its own marker trace, while DecodeResults shares the default
                // branch with every unlisted type, DemodResults included, and yields NoData.
                case (TraceDataType.DemodBits):
                    return MarkerTrace.DemodBits;
                case (TraceDataType.DecodeResults):
                default:
                    return MarkerTrace.NoData;
            }
        }

        /// <summary>
        /// Returns the selected input data to compute Y-Scale autorange. If the trace is not
        /// supported, NULL returned.
        /// </summary>
        public static Keysight.SA.Data.SAListParameter<float> GetTraceDataForYScaleAuto(BriroDor.InstInterfaces.IDataDictionary dict, TraceDataType traceData, TraceFormatType traceFormat)
        {
            #region Common_Parameters
            bool inter = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Interpolation").Value;
            bool normalizedState = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IqNormalizeState").Value;
            #endregion

            // The method returns the SAListParameter itself rather than its Value, unlike the
            // vector getters below. Null comes back for the decode-type traces, for any trace type
            // without a case, and for unsupported formats of the IQ time traces, so callers must
            // check before autoscaling.
            switch (traceData)
            {
                // Spectrum and the three envelope traces each return one fixed list with no flag
                // involved.
                case (TraceDataType.Spectrum):
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataSpectrumV");
                case (TraceDataType.RawMainTime):
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataEnvelopeV");
                case (TraceDataType.SearchTime):
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV");
                case (TraceDataType.Time):
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqTimeDataEnvelopeV");
                case (TraceDataType.IqMeasTime):
                    switch (traceFormat)
                    {
                        // Const and IQ share one choice. When IsIqModulation is true and
                        // IsBpskFormat is false, the Q-channel measured list is returned,
                        // otherwise the I-channel list, each raw or normalized by
                        // IqNormalizeState. Example: IQ modulation, not BPSK, normalization on
                        // gives ResQNormalizedMeasDataV; a BPSK format with normalization off
                        // gives ResIMeasDataV.
                        case (TraceFormatType.Const):
                        case (TraceFormatType.IQ):
                            if (DDemodMeasUtils.IsIqModulation(dict) && !DDemodMeasUtils.IsBpskFormat(dict))
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQMeasDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQNormalizedMeasDataV");
                            }
                            else
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIMeasDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResINormalizedMeasDataV");
                            }
                        // Real and EyeI use I-channel data. With Interpolation on, the measured
                        // list is chosen by IqNormalizeState; with it off, ResIDecisionDataV is
                        // returned whatever the normalization state.
                        case (TraceFormatType.Real):
                        case (TraceFormatType.EyeI):
                            if (inter)
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIMeasDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResINormalizedMeasDataV");
                            }
                            else
                            {
                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIDecisionDataV");
                            }
                        case (TraceFormatType.Imag):
                        case (TraceFormatType.EyeQ):
                            if (inter)
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQMeasDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQNormalizedMeasDataV");
                            }
                            else
                            {
                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQDecisionDataV");
                            }
                        // Any other format for IqMeasTime, LogMag for example, returns null.
                        default:
                            return null;
                    }

                // The measured IQ spectrum, like the reference IQ spectrum below, switches to its
                // normalized list when IqNormalizeState is on.
                case (TraceDataType.IqMeasSpectrum):
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataSpectrumV");

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV");

                case (TraceDataType.IqRefTime):
                    switch (traceFormat)
                    {
                        case (TraceFormatType.Const):
                        case (TraceFormatType.IQ):
                            // This test checks only IsIqModulation, with no BPSK check, before
                            // picking the Q-channel reference list; otherwise the I-channel
                            // reference list is used.
                            if (DDemodMeasUtils.IsIqModulation(dict))
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQRefDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQNormalizedRefDataV");
                            }
                            else
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIRefDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResINormalizedRefDataV");
                            }
                        case (TraceFormatType.Real):
                        case (TraceFormatType.EyeI):
                            if (inter)
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIRefDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResINormalizedRefDataV");
                            }
                            else
                            {
                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIRefDataV");
                            }
                        case (TraceFormatType.Imag):
                        case (TraceFormatType.EyeQ):
                            if (inter)
                            {
                                if (!normalizedState)
                                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQRefDataV");

                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQNormalizedRefDataV");
                            }
                            else
                            {
                                return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResQRefDataV");
                            }
                        default:
                            return null;
                    }
                // Example: IqRefSpectrum with normalization off returns ResIqRefDataSpectrumV,
                // with it on ResNormalizedIqRefDataSpectrumV.
                case (TraceDataType.IqRefSpectrum):
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataSpectrumV");

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV");

                // For ErrorVectorTime the normalization flag switches between two different lists,
                // ResSymbolErrorV when off and ResEvmV when on, not between raw and normalized
                // forms of one list. GetVectorResultsList makes the same choice for index 10.
                case (TraceDataType.ErrorVectorTime):
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResSymbolErrorV");

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmV");

                // IqMagError likewise switches between ResMagErrAbsV when off and ResMagErrV when
                // on, the same pair GetVectorResultsList uses for index 12.
                case (TraceDataType.IqMagError):
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrAbsV");

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrV");

                // IqPhaseError has a single source with no normalization or interpolation choice.
                case (TraceDataType.IqPhaseError):
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseErrV");

                case (TraceDataType.ErrorVectorSpectrum):
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmSpectrumV");

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResNormalizedEvmSpectrumV");


                // ChFreqResponse picks the list that matches the format; an unlisted format falls
                // back to the amplitude list, as GetMarkerTrace does.
                case (TraceDataType.ChFreqResponse):
                    switch (traceFormat)
                    {
                        case (TraceFormatType.LogMag):
                            return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV");
                        case (TraceFormatType.WrapPhase):
                            return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseVsFreqV");
                        case (TraceFormatType.GroupDelay):
                            return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResGroupDelayVsFreqV");
                        default:
                            return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV");
                    }
                case (TraceDataType.EqImpulseResponse):
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEqImpulseResponseV");
                // The default returns null for DemodResults, DemodBits, DecodeResults and any
                // other trace type without a case.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Find the location of 1st max/min above/below the threshold from the beginning.
        /// There is no excursion requirement after.
        /// </summary>
        public static bool FindMaxMinIndex_NoExcursion(Keysight.SA.Data.SAListValue<float> inputTrace, out int xPos, bool isMax, int startIndex, float threshold)
        {
            // Scans inputTrace from startIndex to the end for the most extreme sample strictly
            // beyond threshold: the smallest value below it when isMax is false, the largest above
            // it when isMax is true. Each sample is compared with the best value so far, so the
            // result is the extreme over the whole range, not the first crossing, and among equal
            // extremes the earliest index wins. Returns true with xPos at that index, or false
            // with xPos 0 when no sample passes.
            bool foundMaxMin = false;
            int pts = inputTrace.Length;

            // The assertion's condition allows startIndex equal to the length; the guard below
            // handles both equal and larger values by returning false with xPos 0 before any
            // element is read.
            AssertUtil.DebugAssert("DDemodResultUtils.FindMaxMinIndex_NoExcursion()", startIndex <= pts, "startIndex needs to be less/equal to array length", "startIndex: " + startIndex + "  length: " + pts);
            if (startIndex >= pts)
            {
                xPos = 0;
                return foundMaxMin;
            }

            // Both running values start at threshold, so only samples strictly past it can replace
            // them and a sample exactly equal to threshold is never chosen. NaN samples never win
            // either, since every comparison with NaN is false.
            float minValue = threshold;
            float maxValue = minValue;
            int minIndex = 0;	//Return 0 to keep xLoc visible
            int maxIndex = 0;	//Return 0 to keep xLoc visible

            // Search for peak
            if (!isMax)
            {
                // In this minimum search the variable named maxValue holds the running minimum.
                // Example: trace [5, 2, 7, 1], threshold 3, startIndex 0: index 1 gives 2 < 3,
                // then index 3 gives 1 < 2, so minIndex ends at 3 and the method returns true with
                // xPos 3.
                for (int i = startIndex; i < pts; ++i)
                {
                    if (inputTrace[i] < maxValue)
                    {
                        maxValue = inputTrace[i];
                        minIndex = i;
                    }
                }
                // minIndex alone cannot signal success, because a hit at index 0 leaves it at 0;
                // the second test catches that case by checking whether the running value dropped
                // below threshold. Example: trace [1, 5], threshold 3: index 0 gives 1 < 3,
                // minIndex stays 0 but maxValue is 1, so the result is true with xPos 0.
                if (minIndex != 0 || maxValue < minValue)
                {
                    foundMaxMin = true;
                }
            }
            else
            {
                // Example for the maximum search: trace [5, 2, 7, 1], threshold 6, startIndex 1:
                // only index 2 holds 7 > 6, so maxIndex is 2 and the method returns true. With
                // threshold 8 nothing exceeds it, maxIndex stays 0 and the result is false.
                for (int i = startIndex; i < pts; ++i)
                {
                    if (inputTrace[i] > maxValue)
                    {
                        maxValue = inputTrace[i];
                        maxIndex = i;
                    }
                }
                // As in the minimum branch, the value test covers a peak at index 0, which leaves
                // maxIndex unchanged at 0.
                if (maxIndex != 0 || maxValue > minValue)
                {
                    foundMaxMin = true;
                }
            }
            // Only the index for the chosen direction is reported. On a miss it is 0, which is
            // also a valid index, so callers must use the return value, not xPos, to know whether
            // a peak was found.
            xPos = (isMax) ? maxIndex : minIndex;

            // foundMaxMin is false unless one of the two success tests above set it.
            return foundMaxMin;
        }


        /// <summary>
        /// Get an array list storing all the scalar measurement results
        /// </summary>
        /// <param name="dict"> The parameter dictionary</param>
        /// <returns>Returns the list</returns>
        public static Keysight.SA.Data.SAListValue<double> GetScalarResultsList_ZigBee(BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Fetches every scalar result parameter up front and builds all four candidate arrays
            // before looking at the format, so every parameter is read on each call whichever
            // array is returned. The two unit parameters decide whether the frequency and clock
            // error slots hold the ppm or the Hz result: a value equal to HertzPpm.PPM selects
            // ppm, anything else Hz.
            Keysight.SA.Data.IEnumParameter freqErrorTestUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("FreqErrorTestUnit");
            Keysight.SA.Data.IEnumParameter clockErrorTestUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ClockErrorTestUnit");

            // EVM, magnitude error and phase error each come as three values, RMS, peak and peak
            // position, and the arrays below always keep them in that order.
            Keysight.SA.Data.IDoubleParameter m_rmsEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsEvm");
            Keysight.SA.Data.IDoubleParameter m_peakEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkEvm");
            Keysight.SA.Data.IDoubleParameter m_peakEvmPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkEvmPos");

            Keysight.SA.Data.IDoubleParameter m_rmsMagErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsMagErr");
            Keysight.SA.Data.IDoubleParameter m_peakMagErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkMagErr");
            Keysight.SA.Data.IDoubleParameter m_peakMagErrorPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkMagErrPos");

            Keysight.SA.Data.IDoubleParameter m_rmsPhaseErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsPhaseErr");
            Keysight.SA.Data.IDoubleParameter m_peakPhaseErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkPhaseErr");
            Keysight.SA.Data.IDoubleParameter m_peakPhaseErrorPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkPhaseErrPos");

            // Frequency error and clock error, below, are each stored in both units; only one of
            // each pair goes into an array.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            Keysight.SA.Data.IDoubleParameter m_quadErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResQuadErr");
            Keysight.SA.Data.IDoubleParameter m_iqOffsetElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResIqOffset");
            Keysight.SA.Data.IDoubleParameter m_gainImbElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResGainImb");

            Keysight.SA.Data.IDoubleParameter m_clkErrInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInHz");
            Keysight.SA.Data.IDoubleParameter m_clkErrInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInPpm");

            Keysight.SA.Data.IDoubleParameter m_txPowerElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTxPower");
            Keysight.SA.Data.IDoubleParameter m_rhoElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRho");

            Keysight.SA.Data.IDoubleParameter m_rmsOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_peakOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_peakOffsetEvmPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkOffsetEvmPos");

            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");
            Keysight.SA.Data.IDoubleParameter m_freqDeviationRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviation");
            Keysight.SA.Data.IDoubleParameter m_deviationAccuracyElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviationAccuracy");

            // The three packet values are appended only to the OffsetQpsk, Bpsk and Fsk2 arrays,
            // never to the fallback array.
            Keysight.SA.Data.IDoubleParameter m_packetErrorRatioElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPacketErrorRatio");
            Keysight.SA.Data.IDoubleParameter m_errorPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResErrorPacketNum");
            Keysight.SA.Data.IDoubleParameter m_totalPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTotalPactketNum");

            // OffsetQpsk list, 22 values: TX power; RMS, peak and peak position for EVM, magnitude
            // error and phase error; frequency error; IQ offset; RMS, peak and peak position of
            // offset EVM; rho, quadrature error and gain imbalance; clock error; then packet error
            // ratio, error packet count and total packet count. Position is the only thing that
            // identifies a value, so inserting or reordering an entry shifts every later slot.
            double[] oqpskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value,
                                        m_rmsOffsetEvmElement.Value, m_peakOffsetEvmElement.Value, m_peakOffsetEvmPosElement.Value,
                                        m_rhoElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value,
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM) ? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value,
                                        m_packetErrorRatioElement.Value, m_errorPacketNumElement.Value, m_totalPacketNumElement.Value};

            // Bpsk list, 16 values: the first 11 match the OffsetQpsk list up to frequency error,
            // then come IQ offset and droop rate, then the three packet values; there is no clock
            // error slot.
            double[] bpskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_droopRateElement.Value,
                                        m_packetErrorRatioElement.Value, m_errorPacketNumElement.Value, m_totalPacketNumElement.Value};

            // Fsk2 list, 14 values: no phase error entries, so frequency error sits at zero-based
            // position 7, followed by frequency deviation, deviation accuracy, clock error and the
            // three packet values.
            double[] fskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_freqDeviationRateElement.Value, m_deviationAccuracyElement.Value, 
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value, 
                                        m_packetErrorRatioElement.Value, m_errorPacketNumElement.Value, m_totalPacketNumElement.Value
            };

            // Fallback list, 16 values, used for every format other than the three above: the same
            // first 12 entries as Bpsk, then rho, quadrature error, gain imbalance and clock
            // error, with no packet values.
            double[] qpskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_rhoElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value,
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value};

            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            // Only the array for the current format is wrapped in an SAListValue and returned; the
            // other three are discarded.
            switch ((ModulationFormat)(paramMeasType.Value))
            {

                case ModulationFormat.OffsetQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(oqpskScalars);
                case ModulationFormat.Bpsk:
                    return new Keysight.SA.Data.SAListValue<double>(bpskScalars);
                case ModulationFormat.Fsk2:
                    return new Keysight.SA.Data.SAListValue<double>(fskScalars);
                default:
                    return new Keysight.SA.Data.SAListValue<double>(qpskScalars);

            }
        }

        /// <summary>
        /// Get an array list storing all the pass/fail results of the enabled antennas
        /// </summary>
        /// <param name="dict"> The parameter dictionary</param>
        /// <returns>Returns the list</returns>
        public static Keysight.SA.Data.SAListValue<double> GetPassFailResultsList_ZigBee(BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Each flag becomes 0.0 when its test passed and 1.0 when it failed, so any nonzero
            // entry marks a failure and the sum of the list counts the failures. All six flags are
            // read on every call even though each array uses only some of them. Example: TX power
            // pass, RMS EVM fail, frequency error pass, clock error pass gives the fallback list
            // {0, 1, 0, 0}.
            Keysight.SA.Data.IBooleanParameter isRmsEvmAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsEvmAvgPass");
            Keysight.SA.Data.IBooleanParameter isFreqErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass");
            Keysight.SA.Data.IBooleanParameter isClockErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsClockErrorAvgPass");
            Keysight.SA.Data.IBooleanParameter isTxPowerAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsTxPowerAvgPass");
            Keysight.SA.Data.IBooleanParameter isRmsOffsetEvmAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsOffsetEvmAvgPass");
            Keysight.SA.Data.IBooleanParameter isDeviationAccuracyPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsDeviationAccuracyPass");

            // OffsetQpsk, 5 entries: TX power, RMS EVM, frequency error, clock error and RMS
            // offset EVM, the only array using the offset EVM flag.
            double[] oqpskPassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value ? 0.0 :1.0, 
                isFreqErrorAvgPassElement.Value? 0.0 :1.0,
                isClockErrorAvgPassElement.Value? 0.0 :1.0, 
                isRmsOffsetEvmAvgPassElement.Value? 0.0 :1.0};

            // Bpsk, 4 entries: TX power, RMS EVM, frequency error and clock error, the same flags
            // in the same order as the fallback array below.
            double[] bpskPassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0:1.0,
                isFreqErrorAvgPassElement.Value  ? 0.0 :1.0,
                isClockErrorAvgPassElement.Value? 0.0 :1.0
                };

            // Fsk2, 5 entries, with deviation accuracy placed between frequency error and clock
            // error.
            double[] fskPassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0 :1.0,
                isFreqErrorAvgPassElement.Value ? 0.0 :1.0,
                isDeviationAccuracyPassElement.Value  ? 0.0 :1.0,
                isClockErrorAvgPassElement.Value ? 0.0 :1.0};

            // Fallback for every other format, 4 entries with no offset EVM or deviation accuracy
            // flag.
            double[] qpskPassArray = new double[]{
                 isTxPowerAvgPassElement.Value  ? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0 :1.0,
                isFreqErrorAvgPassElement.Value  ? 0.0 :1.0,
                 isClockErrorAvgPassElement.Value  ? 0.0 :1.0};

            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            // The switch matches the one in GetScalarResultsList_ZigBee, so the scalar and
            // pass/fail lists for one call always come from the same format branch.
            switch ((ModulationFormat)(paramMeasType.Value))
            {

                case ModulationFormat.OffsetQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(oqpskPassArray);
                case ModulationFormat.Bpsk:
                    return new Keysight.SA.Data.SAListValue<double>(bpskPassArray);
                case ModulationFormat.Fsk2:
                    return new Keysight.SA.Data.SAListValue<double>(fskPassArray);
                default:
                    return new Keysight.SA.Data.SAListValue<double>(qpskPassArray);

            }
        }

        /// <summary>
        /// Fix the max allowed vector results index
        /// Enabled vector trace number = maxVectorResultIndex +1 
        /// </summary> 
        public static int GetMaxVectorResultIndex_ZigBee(BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // OffsetQpsk, Bpsk and Fsk2 allow index 19, giving 20 vector slots (0 to 19), which
            // matches the decode-bits case 19 in their vector getters. Every other format allows
            // 18, giving 19 slots, which matches GetQpskVectorResultsList_ZigBee ending at case
            // 18.
            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            switch ((ModulationFormat)(paramMeasType.Value))
            {

                case ModulationFormat.OffsetQpsk:
                    return 19;
                case ModulationFormat.Bpsk:
                    return 19;
                case ModulationFormat.Fsk2:
                    return 19;
                // The fallback limit 18 applies to any format value not named in the three cases.
                default:
                    return 18;

            }

        }

        /// <summary>
        /// Get the possible vector results list,including the vectors of: raw IQ, IQ ref, IQ meas, Spectrum(raw, IQ ref, IQ meas), MER(time, freq),Magnituden error, phase error, etc 
        /// </summary> 
        public static Keysight.SA.Data.SAListValue<float> GetVectorResultsList_ZigBee(int index, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Dispatches on the same ModulationFormat switch as GetMaxVectorResultIndex_ZigBee, so
            // the format that sets the index limit also picks the getter; the fallback getter is
            // the one without index 19.
            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            switch ((ModulationFormat)(paramMeasType.Value))
            {

                case ModulationFormat.OffsetQpsk:
                    return GetOqpskVectorResultsList_ZigBee(index, dict);
                case ModulationFormat.Bpsk:
                    return GetBpskVectorResultsList_ZigBee(index, dict);
                case ModulationFormat.Fsk2:
                    return GetFsk2VectorResultsList_ZigBee(index, dict);
                default:
                    return GetQpskVectorResultsList_ZigBee(index, dict);

            }
        }

        /// <summary>
        /// Get the possible vector results list,including the vectors of: raw IQ, IQ ref, IQ meas, Spectrum(raw, IQ ref, IQ meas), MER(time, freq),Magnituden error, phase error, etc 
        /// </summary> 
        public static Keysight.SA.Data.SAListValue<float> GetOqpskVectorResultsList_ZigBee(int index, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Returns the Value of the stored list parameter for each known index. Indices 1 and 2
            // have no case and, like 3, 4 and any index outside 0 to 19 (negatives included),
            // yield a new one-element list holding NaN, so the result is never null and an empty
            // slot shows as that single NaN. Unlike GetVectorResultsList, no IqNormalizeState
            // choice is made: index 10 is always ResEvmV and index 12 always ResMagErrV.
            switch (index)
            {
                case 0:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataV").Value;

                // Indices 3 and 4 return the same NaN placeholder as the default branch, so these
                // slots count toward the index limit but carry no data.
                case 3:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 4:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 5:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataSpectrumV").Value;

                case 6:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataV").Value;

                case 7:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataV").Value;

                case 8:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;

                case 9:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataSpectrumV").Value;

                case 10:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmV").Value;

                case 11:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmSpectrumV").Value;

                case 12:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrV").Value;

                case 13:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseErrV").Value;

                case 14:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV").Value;

                case 15:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseVsFreqV").Value;

                case 16:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResGroupDelayVsFreqV").Value;

                case 17:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEqImpulseResponseV").Value;

                case 18:
                    // Index 18 returns the demodulated bits and index 19 the decoded bits, the
                    // last slot GetMaxVectorResultIndex_ZigBee allows for OffsetQpsk.
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDemodBitsV").Value;

                case 19:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDecodeBitsV").Value;

                // Any index outside the table returns a fresh placeholder list, so callers never
                // share one list object between calls.
                default:
                    return new Keysight.SA.Data.SAListValue<float>(new float[]{ float.NaN }); //no vector, return single NaN
            }
        }

        /// <summary>
        /// Get the possible vector results list,including the vectors of: raw IQ, IQ ref, IQ meas, Spectrum(raw, IQ ref, IQ meas), MER(time, freq),Magnituden error, phase error, etc 
        /// </summary> 
        public static Keysight.SA.Data.SAListValue<float> GetBpskVectorResultsList_ZigBee(int index, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Same index-to-key table as the OffsetQpsk getter, entry for entry, including the NaN
            // placeholders at 1 to 4 and decoded bits at 19; only the dispatch in
            // GetVectorResultsList_ZigBee decides which getter runs.
            switch (index)
            {
                case 0:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataV").Value;

                case 3:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 4:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 5:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataSpectrumV").Value;

                case 6:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataV").Value;

                case 7:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataV").Value;

                case 8:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;

                case 9:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataSpectrumV").Value;

                case 10:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmV").Value;

                case 11:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmSpectrumV").Value;

                case 12:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrV").Value;

                case 13:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseErrV").Value;

                case 14:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV").Value;

                case 15:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseVsFreqV").Value;

                case 16:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResGroupDelayVsFreqV").Value;

                case 17:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEqImpulseResponseV").Value;

                case 18:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDemodBitsV").Value;

                case 19:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDecodeBitsV").Value;

                default:
                    return new Keysight.SA.Data.SAListValue<float>(new float[]{ float.NaN }); //no vector, return single NaN
            }
        }

        /// <summary>
        /// Get the possible vector results list,including the vectors of: raw IQ, IQ ref, IQ meas, Spectrum(raw, IQ ref, IQ meas), MER(time, freq),Magnituden error, phase error, etc 
        /// </summary> 
        public static Keysight.SA.Data.SAListValue<float> GetFsk2VectorResultsList_ZigBee(int index, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Also identical to the OffsetQpsk table. It does not consult the trace collection, so
            // indices 10 to 13 still read the error lists that UpdateTraceCollection removes from
            // the Fsk2 trace set.
            switch (index)
            {
                case 0:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataV").Value;

                case 3:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 4:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 5:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataSpectrumV").Value;

                case 6:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataV").Value;

                case 7:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataV").Value;

                case 8:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;

                case 9:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataSpectrumV").Value;

                case 10:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmV").Value;

                case 11:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmSpectrumV").Value;

                case 12:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrV").Value;

                case 13:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseErrV").Value;

                case 14:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV").Value;

                case 15:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseVsFreqV").Value;

                case 16:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResGroupDelayVsFreqV").Value;

                case 17:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEqImpulseResponseV").Value;

                case 18:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDemodBitsV").Value;

                case 19:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDecodeBitsV").Value;

                default:
                    return new Keysight.SA.Data.SAListValue<float>(new float[]{ float.NaN }); //no vector, return single NaN
            }
        }

        /// <summary>
        /// Get the possible vector results list,including the vectors of: raw IQ, IQ ref, IQ meas, Spectrum(raw, IQ ref, IQ meas), MER(time, freq),Magnituden error, phase error, etc 
        /// </summary> 
        public static Keysight.SA.Data.SAListValue<float> GetQpskVectorResultsList_ZigBee(int index, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Same table as the other three ZigBee getters up to index 18, with no case 19: index
            // 19 falls to the NaN default, consistent with GetMaxVectorResultIndex_ZigBee
            // returning 18 for these formats.
            switch (index)
            {
                case 0:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataV").Value;

                case 3:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 4:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] {float.NaN});

                case 5:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataSpectrumV").Value;

                case 6:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataV").Value;

                case 7:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataV").Value;

                case 8:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;

                case 9:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataSpectrumV").Value;

                case 10:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmV").Value;

                case 11:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmSpectrumV").Value;

                case 12:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrV").Value;

                case 13:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseErrV").Value;

                case 14:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV").Value;

                case 15:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseVsFreqV").Value;

                case 16:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResGroupDelayVsFreqV").Value;

                case 17:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEqImpulseResponseV").Value;

                // Index 18, demodulated bits, is the last slot with data in this table.
                case 18:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDemodBitsV").Value;

                // Index 19 and beyond, and 1 to 4 as above, return the single-NaN list.
                default:
                    return new Keysight.SA.Data.SAListValue<float>(new float[]{ float.NaN }); //no vector, return single NaN
            }
        }


        /// <summary>
        /// Get an array list storing all the scalar measurement results
        /// </summary>
        /// <param name="dict"> The parameter dictionary</param>
        /// <returns>Returns the list</returns>
        public static Keysight.SA.Data.SAListValue<double> GetScalarResultsList(BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Reads every scalar parameter, including those used by only a few formats (CPM
            // indices, APSK ring ratios, pilot level, modulation depth, FSK deviation offsets and
            // zero-crossing errors), then builds all 16 candidate arrays and returns the one
            // matching ModulationFormat. As in the ZigBee version, the unit parameters choose ppm
            // or Hz for frequency and clock error, and no packet values appear in any array.
            Keysight.SA.Data.IEnumParameter freqErrorTestUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("FreqErrorTestUnit");
            Keysight.SA.Data.IEnumParameter clockErrorTestUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ClockErrorTestUnit");

            Keysight.SA.Data.IDoubleParameter m_rmsEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsEvm");
            Keysight.SA.Data.IDoubleParameter m_peakEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkEvm");
            Keysight.SA.Data.IDoubleParameter m_peakEvmPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkEvmPos");

            Keysight.SA.Data.IDoubleParameter m_rmsMagErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsMagErr");
            Keysight.SA.Data.IDoubleParameter m_peakMagErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkMagErr");
            Keysight.SA.Data.IDoubleParameter m_peakMagErrorPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkMagErrPos");

            Keysight.SA.Data.IDoubleParameter m_rmsPhaseErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsPhaseErr");
            Keysight.SA.Data.IDoubleParameter m_peakPhaseErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkPhaseErr");
            Keysight.SA.Data.IDoubleParameter m_peakPhaseErrorPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkPhaseErrPos");

            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            Keysight.SA.Data.IDoubleParameter m_quadErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResQuadErr");
            Keysight.SA.Data.IDoubleParameter m_iqOffsetElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResIqOffset");
            Keysight.SA.Data.IDoubleParameter m_gainImbElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResGainImb");

            Keysight.SA.Data.IDoubleParameter m_clkErrInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInHz");
            Keysight.SA.Data.IDoubleParameter m_clkErrInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInPpm");

            Keysight.SA.Data.IDoubleParameter m_txPowerElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTxPower");
            Keysight.SA.Data.IDoubleParameter m_rhoElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRho");

            Keysight.SA.Data.IDoubleParameter m_snrElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSNR");
            Keysight.SA.Data.IDoubleParameter m_rmsOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_peakOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_peakOffsetEvmPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkOffsetEvmPos");

            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");
            Keysight.SA.Data.IDoubleParameter m_freqDeviationRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviation");
            Keysight.SA.Data.IDoubleParameter m_deviationAccuracyElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviationAccuracy");

            // The CPM, APSK, VSB, ASK and FSK-specific results below feed only their own format's
            // array; the common error values feed most arrays.
            Keysight.SA.Data.IDoubleParameter m_cpmH1IndexElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResCpmH1");
            Keysight.SA.Data.IDoubleParameter m_cpmH2IndexElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResCpmH2");
            Keysight.SA.Data.IDoubleParameter m_95PercentEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("Res95PercentEvm");

            Keysight.SA.Data.IDoubleParameter m_r2r1RatioElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResR2R1Ratio");
            Keysight.SA.Data.IDoubleParameter m_r3r1RatioElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResR3R1Ratio");

            Keysight.SA.Data.IDoubleParameter m_pilotLevelElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPilotLevel");
            Keysight.SA.Data.IDoubleParameter m_modulationDepthElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResModulationDepth");
            Keysight.SA.Data.IDoubleParameter m_estimatedCarrierAmpElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResEstimatedCarrierAmplitude");

            Keysight.SA.Data.IDoubleParameter m_fskDevOffsetRmsElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskDevOffsetRms");
            Keysight.SA.Data.IDoubleParameter m_fskDevOffsetPeakElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskDevOffsetPeak");

            Keysight.SA.Data.IDoubleParameter m_fskZeroCrossErrRmsElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskZeroCrossErrRms");
            Keysight.SA.Data.IDoubleParameter m_fskZeroCrossErrPeakElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskZeroCrossErrPeak");

            // Used for Bpsk and DifferentialBpsk, 13 values: TX power, the nine RMS, peak and
            // position values for EVM, magnitude and phase error, frequency error, IQ offset and
            // droop rate.
            double[] bpskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_droopRateElement.Value};

            // Used for Qpsk and for any format without its own case, 17 values: clock error
            // follows frequency error directly at zero-based positions 10 and 11, then IQ offset,
            // rho, quadrature error, gain imbalance and SNR.
            double[] qpsk8pskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM) ? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value,
                                        m_iqOffsetElement.Value, m_rhoElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value, m_snrElement.Value};

            // Used for OffsetQpsk and ShapedOffsetQpsk, 19 values in the same order as the first
            // 19 entries of the ZigBee OffsetQpsk list, with clock error last.
            double[] oqpskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value,
                                        m_rmsOffsetEvmElement.Value, m_peakOffsetEvmElement.Value, m_peakOffsetEvmPosElement.Value,
                                        m_rhoElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value,
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM) ? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value};

            // Shared by DifferentialQpsk, Pi4DifferentialQpsk, DifferentialPsk8 and
            // Pi8DifferentialPsk8, 16 values: as qpsk8psk up to clock error, then IQ offset,
            // quadrature error, gain imbalance and droop rate, with no rho or SNR.
            double[] differentialPskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM) ? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value, m_droopRateElement.Value};

            // Psk8 only, 17 values: like the differential list but with SNR inserted before droop
            // rate.
            double[] psk8ScalarsDemod = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM) ? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value, m_snrElement.Value, m_droopRateElement.Value};

            // Fsk2 only, 15 values: no phase error slots; after clock error come RMS and peak
            // deviation offset, then RMS and peak zero-crossing error.
            double[] fskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_freqDeviationRateElement.Value, m_deviationAccuracyElement.Value, 
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value, 
                                        m_fskDevOffsetRmsElement.Value, m_fskDevOffsetPeakElement.Value,
                                        m_fskZeroCrossErrRmsElement.Value, m_fskZeroCrossErrPeakElement.Value
            };

            // Fsk4, Fsk8 and Fsk16, 11 values: the Fsk2 list cut off after clock error.
            double[] fsk4Scalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_freqDeviationRateElement.Value, m_deviationAccuracyElement.Value, 
                                        clockErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_clkErrInPpmElement.Value : m_clkErrInHzElement.Value};

            // Ask2 and Ask4, 7 values, the shortest list: TX power, the three EVM values,
            // frequency error, modulation depth and estimated carrier amplitude, with no magnitude
            // or phase error.
            double[] ask2Scalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_modulationDepthElement.Value, m_estimatedCarrierAmpElement.Value};

            // All QAM and DVB QAM orders, 15 values with no clock error slot: after frequency
            // error come IQ offset, quadrature error, gain imbalance and SNR.
            double[] qam64ScalarsDemod = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value, m_snrElement.Value};

            // Vsb8 and Vsb16, 13 values: the ten common error values, frequency error, SNR and
            // pilot level.
            double[] vsbScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_snrElement.Value, m_pilotLevelElement.Value};

            // Msk, 14 values ending with IQ offset, quadrature error and gain imbalance.
            double[] mskScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value,m_gainImbElement.Value};

            // Msk2, 15 values: the Msk list with droop rate appended.
            double[] msk2Scalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value,m_gainImbElement.Value,
                                        m_droopRateElement.Value};

            // Apsk16, 16 values ending with SNR and the R2/R1 ratio.
            double[] apsk16Scalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value,
                                        m_snrElement.Value, m_r2r1RatioElement.Value};

            // Apsk32, 17 values: the Apsk16 list with the R3/R1 ratio appended.
            double[] apsk32Scalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value, m_gainImbElement.Value,
                                        m_snrElement.Value, m_r2r1RatioElement.Value, m_r3r1RatioElement.Value};

            // Edge, 16 values ending with droop rate and 95th-percentile EVM.
            double[] edgeScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        m_rmsPhaseErrorElement.Value, m_peakPhaseErrorElement.Value, m_peakPhaseErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_iqOffsetElement.Value, m_quadErrorElement.Value,m_gainImbElement.Value,
                                        m_droopRateElement.Value, m_95PercentEvmElement.Value};

            // CpmFM, 12 values: no phase error slots; after frequency error come deviation,
            // deviation accuracy and the two CPM index results.
            double[] cpmHIndexScalars = new double[]{ m_txPowerElement.Value,
                                        m_rmsEvmElement.Value, m_peakEvmElement.Value, m_peakEvmPosElement.Value,
                                        m_rmsMagErrorElement.Value, m_peakMagErrorElement.Value, m_peakMagErrorPosElement.Value,
                                        freqErrorTestUnit.Value.Equals(HertzPpm.PPM)? m_freqErrorInPpmElement.Value : m_freqErrorInHzElement.Value,
                                        m_freqDeviationRateElement.Value, m_deviationAccuracyElement.Value,
                                        m_cpmH1IndexElement.Value, m_cpmH2IndexElement.Value};

            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            // Formats that share an array return the same contents, so the list does not identify
            // the format: Ask2 and Ask4 both give 7 values in the same order.
            switch ((ModulationFormat)(paramMeasType.Value))
            {

                // Offset and shaped offset QPSK both use the 19-value list.
                case ModulationFormat.OffsetQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(oqpskScalars);
                case ModulationFormat.ShapedOffsetQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(oqpskScalars);

                case ModulationFormat.Bpsk:
                    return new Keysight.SA.Data.SAListValue<double>(bpskScalars);
                case ModulationFormat.DifferentialBpsk:
                    return new Keysight.SA.Data.SAListValue<double>(bpskScalars);

                case ModulationFormat.Qpsk:
                    return new Keysight.SA.Data.SAListValue<double>(qpsk8pskScalars);
                case ModulationFormat.DifferentialQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(differentialPskScalars);
                case ModulationFormat.Pi4DifferentialQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(differentialPskScalars);

                case ModulationFormat.Psk8:
                    return new Keysight.SA.Data.SAListValue<double>(psk8ScalarsDemod);
                case ModulationFormat.DifferentialPsk8:
                    return new Keysight.SA.Data.SAListValue<double>(differentialPskScalars);
                case ModulationFormat.Pi8DifferentialPsk8:
                    return new Keysight.SA.Data.SAListValue<double>(differentialPskScalars);

                // Fourteen QAM and DVB QAM cases fall through to one return, all getting the
                // 15-value list.
                case ModulationFormat.Qam16:
                case ModulationFormat.Qam32:
                case ModulationFormat.Qam64:
                case ModulationFormat.Qam256:
                case ModulationFormat.Qam128:
                case ModulationFormat.Qam512:
                case ModulationFormat.Qam1024:
                case ModulationFormat.Qam2048:
                case ModulationFormat.Qam4096:
                case ModulationFormat.DvbQam16:
                case ModulationFormat.DvbQam32:
                case ModulationFormat.DvbQam64:
                case ModulationFormat.DvbQam128:
                case ModulationFormat.DvbQam256:
                    return new Keysight.SA.Data.SAListValue<double>(qam64ScalarsDemod);

                // Fsk2 alone gets the 15-value list with deviation offset and zero-crossing
                // errors; the higher FSK orders get the 11-value list.
                case ModulationFormat.Fsk2:
                    return new Keysight.SA.Data.SAListValue<double>(fskScalars);
                case ModulationFormat.Fsk4:
                    return new Keysight.SA.Data.SAListValue<double>(fsk4Scalars);
                case ModulationFormat.Fsk8:
                    return new Keysight.SA.Data.SAListValue<double>(fsk4Scalars);
                case ModulationFormat.Fsk16:
                    return new Keysight.SA.Data.SAListValue<double>(fsk4Scalars);

                case ModulationFormat.Ask2:
                    return new Keysight.SA.Data.SAListValue<double>(ask2Scalars);
                case ModulationFormat.Ask4:
                    return new Keysight.SA.Data.SAListValue<double>(ask2Scalars);

                case ModulationFormat.Vsb8:
                    return new Keysight.SA.Data.SAListValue<double>(vsbScalars);
                case ModulationFormat.Vsb16:
                    return new Keysight.SA.Data.SAListValue<double>(vsbScalars);

                case ModulationFormat.Msk:
                    return new Keysight.SA.Data.SAListValue<double>(mskScalars);
                case ModulationFormat.Msk2:
                    return new Keysight.SA.Data.SAListValue<double>(msk2Scalars);

                case ModulationFormat.Apsk16:
                    return new Keysight.SA.Data.SAListValue<double>(apsk16Scalars);
                case ModulationFormat.Apsk32:
                    return new Keysight.SA.Data.SAListValue<double>(apsk32Scalars);

                case ModulationFormat.Edge:
                    return new Keysight.SA.Data.SAListValue<double>(edgeScalars);
                case ModulationFormat.CpmFM:
                    return new Keysight.SA.Data.SAListValue<double>(cpmHIndexScalars);

                // Any format not named above gets the 17-value qpsk8psk list, the same as Qpsk.
                default:
                    return new Keysight.SA.Data.SAListValue<double>(qpsk8pskScalars);
            }
        }

        /// <summary>
        /// Get an array list storing all the pass/fail results of the enabled antennas
        /// </summary>
        /// <param name="dict"> The parameter dictionary</param>
        /// <returns>Returns the list</returns>
        public static Keysight.SA.Data.SAListValue<double> GetPassFailResultsList(BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Same encoding as the ZigBee version, 0.0 for pass and 1.0 for fail, over five
            // candidate arrays; all six flags are read on every call.
            Keysight.SA.Data.IBooleanParameter isRmsEvmAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsEvmAvgPass");
            Keysight.SA.Data.IBooleanParameter isFreqErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass");
            Keysight.SA.Data.IBooleanParameter isClockErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsClockErrorAvgPass");
            Keysight.SA.Data.IBooleanParameter isTxPowerAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsTxPowerAvgPass");
            Keysight.SA.Data.IBooleanParameter isRmsOffsetEvmAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsOffsetEvmAvgPass");
            Keysight.SA.Data.IBooleanParameter isDeviationAccuracyPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsDeviationAccuracyPass");

            // OffsetQpsk and ShapedOffsetQpsk, 5 entries: TX power, RMS EVM, frequency error,
            // clock error and RMS offset EVM.
            double[] oqpskPassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value ? 0.0 :1.0, 
                isFreqErrorAvgPassElement.Value? 0.0 :1.0,
                isClockErrorAvgPassElement.Value? 0.0 :1.0, 
                isRmsOffsetEvmAvgPassElement.Value? 0.0 :1.0};

            // All FSK orders, 5 entries, with deviation accuracy before clock error.
            double[] fskPassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0 :1.0,
                isFreqErrorAvgPassElement.Value ? 0.0 :1.0,
                isDeviationAccuracyPassElement.Value  ? 0.0 :1.0,
                isClockErrorAvgPassElement.Value ? 0.0 :1.0};

            // CpmFM, 4 entries: TX power, RMS EVM, frequency error and deviation accuracy, with no
            // clock error.
            double[] cpmPassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0 :1.0,
                isFreqErrorAvgPassElement.Value ? 0.0 :1.0,
                isDeviationAccuracyPassElement.Value  ? 0.0 :1.0};

            // The 3-entry array, TX power, RMS EVM and frequency error, used by most formats.
            double[] ask4PassArray = new double[]{
                isTxPowerAvgPassElement.Value? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0:1.0,
                isFreqErrorAvgPassElement.Value  ? 0.0 :1.0};

            // QPSK and PSK family, 4 entries ending with clock error.
            double[] qpskPassArray = new double[]{
                isTxPowerAvgPassElement.Value  ? 0.0 :1.0,
                isRmsEvmAvgPassElement.Value  ? 0.0 :1.0,
                isFreqErrorAvgPassElement.Value  ? 0.0 :1.0,
                isClockErrorAvgPassElement.Value  ? 0.0 :1.0};

            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            // Most formats land on the 3-entry ask4 array: Bpsk, DifferentialBpsk, both ASK
            // formats, VSB, MSK, QAM, DVB QAM, APSK, EDGE and the default. Example: Qam64 with
            // only the frequency error test failed gives {0, 0, 1}.
            switch ((ModulationFormat)(paramMeasType.Value))
            {

                case ModulationFormat.OffsetQpsk:
                case ModulationFormat.ShapedOffsetQpsk:
                    return new Keysight.SA.Data.SAListValue<double>(oqpskPassArray);
                // Bpsk and DifferentialBpsk use the 3-entry array with no clock error entry, while
                // GetPassFailResultsList_ZigBee gives Bpsk 4 entries.
                case ModulationFormat.Bpsk:
                case ModulationFormat.DifferentialBpsk:
                    return new Keysight.SA.Data.SAListValue<double>(ask4PassArray);
                // All four FSK orders share one 5-entry list, unlike the scalar lists, where Fsk2
                // differs from the higher orders.
                case ModulationFormat.Fsk2:
                case ModulationFormat.Fsk4:
                case ModulationFormat.Fsk8:
                case ModulationFormat.Fsk16:
                    return new Keysight.SA.Data.SAListValue<double>(fskPassArray);
                // Ask2 and Ask4 each return the 3-entry array through separate cases.
                case ModulationFormat.Ask2:
                    return new Keysight.SA.Data.SAListValue<double>(ask4PassArray);
                case ModulationFormat.Ask4:
                    return new Keysight.SA.Data.SAListValue<double>(ask4PassArray);

                // if the measType is VSB, MSK, QAM, APSK or EDGE
                case ModulationFormat.Vsb8:
                case ModulationFormat.Vsb16:
                case ModulationFormat.Msk:
                case ModulationFormat.Msk2:
                case ModulationFormat.Qam16:
                case ModulationFormat.Qam32:
                case ModulationFormat.Qam64:
                case ModulationFormat.Qam256:
                case ModulationFormat.Qam128:
                case ModulationFormat.Qam512:
                case ModulationFormat.Qam1024:
                case ModulationFormat.Qam2048:
                case ModulationFormat.Qam4096:
                case ModulationFormat.Apsk16:
                case ModulationFormat.Apsk32:
                case ModulationFormat.Edge:
                case ModulationFormat.DvbQam16:
                case ModulationFormat.DvbQam32:
                case ModulationFormat.DvbQam64:
                case ModulationFormat.DvbQam128:
                case ModulationFormat.DvbQam256:
                    return new Keysight.SA.Data.SAListValue<double>(ask4PassArray);

                // QPSK and MPSK modes
                case ModulationFormat.Qpsk:
                case ModulationFormat.DifferentialQpsk:
                case ModulationFormat.Pi4DifferentialQpsk:
                case ModulationFormat.Psk8:
                case ModulationFormat.DifferentialPsk8:
                case ModulationFormat.Pi8DifferentialPsk8:
                    return new Keysight.SA.Data.SAListValue<double>(qpskPassArray);

                // CpmFM is the only format using the 4-entry array with deviation accuracy and no
                // clock error.
                case ModulationFormat.CpmFM:
                    return new Keysight.SA.Data.SAListValue<double>(cpmPassArray);

                // Formats not named above also get the 3-entry array.
                default:

                    return new Keysight.SA.Data.SAListValue<double>(ask4PassArray);
            }
        }

        /// <summary>
        /// Fix the max allowed vector results index
        /// Enabled vector trace number = maxVectorResultIndex +1 
        /// </summary> 
        public static int GetMaxVectorResultIndex(BriroDor.InstInterfaces.IDataDictionary dict)
        {
		            // Returns 18 for every format without reading dict, so 19 slots (0 to 18) are
		            // exposed, matching the last case in GetVectorResultsList.
		            return 18;
        }

        /// <summary>
        /// Get the possible vector results list,including the vectors of: raw IQ, IQ ref, IQ meas, Spectrum(raw, IQ ref, IQ meas), MER(time, freq),Magnituden error, phase error, etc 
        /// </summary> 
        public static Keysight.SA.Data.SAListValue<float> GetVectorResultsList(int index, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // Reads IqNormalizeState once and uses it only for indices 6 to 12, where it picks
            // between two stored lists; indices 0, 3 to 5 and 13 to 18 ignore it. Indices 1 and 2,
            // and any index outside 0 to 18, return a new one-element NaN list, so the result is
            // never null.
            bool normalizedState = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IqNormalizeState").Value;
            switch (index)
            {
                case 0:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataV").Value;

                // Unlike the ZigBee getters, which return NaN placeholders at indices 3 and 4,
                // this table fills them with the search-time and baseband time envelope lists.
                case 3:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV").Value;

                case 4:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqTimeDataEnvelopeV").Value;
               
                case 5:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRawDataSpectrumV").Value;

                // Indices 6 to 9 switch between the raw and normalized forms of measured IQ,
                // reference IQ and their spectra. Example: index 8 with normalization on returns
                // ResNormalizedIqMeasDataSpectrumV, with it off ResIqMeasDataSpectrumV.
                case 6:
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqNormalizedMeasDataV").Value;

                case 7:
                    if (!normalizedState)
                       return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqNormalziedRefDataV").Value;

                case 8:
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV").Value;

                case 9:
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResIqRefDataSpectrumV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV").Value;

                // Index 10 switches between two different lists, ResSymbolErrorV when
                // normalization is off and ResEvmV when on, the same pair
                // GetTraceDataForYScaleAuto uses for ErrorVectorTime.
                case 10:
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResSymbolErrorV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmV").Value;

                case 11:
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEvmSpectrumV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResNormalizedEvmSpectrumV").Value;

                // Index 12 follows the same pattern with ResMagErrAbsV when off and ResMagErrV
                // when on.
                case 12:
                    if (!normalizedState)
                        return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrAbsV").Value;

                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResMagErrV").Value;

                // Indices 13 to 18 each have one source and use the same keys as the ZigBee
                // getters for the same indices.
                case 13:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseErrV").Value;

                case 14:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAmptdVsFreqV").Value;

                case 15:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResPhaseVsFreqV").Value;

                case 16:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResGroupDelayVsFreqV").Value;

                case 17:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResEqImpulseResponseV").Value;

                // Index 18 is the last slot, the limit GetMaxVectorResultIndex returns; there is
                // no decoded-bits entry at 19 here.
                case 18:
                    return dict.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResDemodBitsV").Value;

                // The placeholder is a new single-NaN list on each call, never null, so callers
                // can index element 0 safely.
                default:
                    return new Keysight.SA.Data.SAListValue<float>(new float[] { float.NaN }); //no vector, return single NaN
            }
        }
    }
}
