/*
 * Answers peak queries on a user trace. The engine's peak search fills two reusable lists, which
 * are filtered and ordered, flattened into a double array, converted to the state's Y Axis Unit
 * and returned as a list value. CalcResult returns a peak count followed by amplitude/frequency
 * pairs, filtered against the display line. PeakTableQuery returns X/Y or X/Y/delta groups ordered
 * by a peak search adapter. GetQuery builds a SCPI query whose action reaches CalcResult through
 * QueryCallback, and each query clears the lists first and holds the engine lock only while
 * reading the trace and searching.
 */
using System;
using System.Collections.Generic;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UnitConversions;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using SCPI = Keysight.Ccl.Api.UI.Scpi;
using System.Linq;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using Limit = BriroDor.Visuals.LimitHandler.Limit;
using ListParameter = Keysight.SA.Data.ListParameter;


namespace BriroDor.GPSA
{
    public class PeakQuery
    {       
        public PeakQuery(GpsaEngine engine, IDataDictionary state)
        {
            _engine = engine;
            _state = state;
            _peakList = new List<XYPair>();
            _deltaList = new List<XYPair>();
                
        }

        /// <summary>
        /// Filters _peakList in place against DisplayLineValue. Above keeps peaks strictly above
        /// the line, Below keeps peaks strictly below it, and other options change nothing. With
        /// the line at -50, peaks -40, -50 and -60 leave -40 for Above and -60 for Below. The loop
        /// runs backward so that removals do not shift entries it has yet to visit.
        /// </summary>
        private void SortAgainstDL(CalcDataPeakLineType option)
        {
            IDoubleParameter value = _state.SafeGet<IDoubleParameter>("DisplayLineValue");
            switch (option)
            {
                case CalcDataPeakLineType.Above:
                    for (int i = _peakList.Count - 1; i >= 0; i--)
                    {
                        XYPair each = _peakList[i];
                        if (each.Y <= value.Value)
                            _peakList.Remove(each);
                    }
                    break;
                case CalcDataPeakLineType.Below:
                    for (int i = _peakList.Count - 1; i >= 0; i--)
                    {
                        XYPair each = _peakList[i];
                        if (each.Y >= value.Value)
                            _peakList.Remove(each);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the Amplitude type reorders, by sorting ascending on Y and then reversing, so -60,
        /// -20, -40 becomes -20, -40, -60. Other types keep the order the search produced.
        /// </summary>
        private void SortAgainstXY(CalcDataPeakType stype)
        {
            if (stype == CalcDataPeakType.Amplitude)
            {
                _peakList.Sort(new XYPair.SortByY());
                _peakList.Reverse();
            }
        }

        /// <summary>
        /// Converts amplitude entries of a flattened array in place, starting at startIndex and
        /// stepping by the group size: 2 for pairs, 1 otherwise, and 3 when deltaOn is set, which
        /// overrides isPairData. Nothing happens when normalization is on or when there is no
        /// element at startIndex, as with the one-element empty table. Units without a case, such
        /// as DBm, leave the values unchanged.
        /// </summary>
        public void YUnitTransform(double[] origData, bool isPairData, int startIndex, bool deltaOn = false)
        {
            IBooleanParameter normParam = _state.SafeGet<IBooleanParameter>("NormalizeState");
            if (normParam.Value || origData.Length <= startIndex)
                return;
            int numberOfPeaks = isPairData ? 2 : 1;

            if (deltaOn)
                numberOfPeaks = 3;

            IAmplitudeUnitParameter yUnit = _state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            AntennaAmplitudeUnit value = yUnit.Value;
            IImpedanceParameter impedance = _state.SafeGet<IImpedanceParameter>("Impedance");
            switch (value)
            {
                case AntennaAmplitudeUnit.Amps:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToAmpere(origData[i], impedance.Value);
                    }
                    break;
                
                case AntennaAmplitudeUnit.DBuA:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToDbua(origData[i], impedance.Value);
                    }
                    break;
                case AntennaAmplitudeUnit.DBmA:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToDbma(origData[i], impedance.Value);
                    }
                    break;
                case AntennaAmplitudeUnit.DBpW:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToDbpw(origData[i]);
                    }
                    break;
                // All five dBuV variants go through the same dBuV conversion; the switch does not
                // tell them apart.
                case AntennaAmplitudeUnit.DBuV:
                case AntennaAmplitudeUnit.DBuV_m:
                case AntennaAmplitudeUnit.DBuVdc:
                case AntennaAmplitudeUnit.DBuVpk:
                case AntennaAmplitudeUnit.DBuVpk_m:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToDbuv(origData[i], impedance.Value);
                    }
                    break;
                case AntennaAmplitudeUnit.DBmV:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToDbmv(origData[i], impedance.Value);
                    }
                    break;
                
                case AntennaAmplitudeUnit.VRMS:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToVrms(origData[i], impedance.Value);
                    }
                    break;
                case AntennaAmplitudeUnit.Watts:
                    for (int i = startIndex; i < origData.Length; i += numberOfPeaks)
                    {
                        origData[i] = ConvertAmplitudeAndPower.DbmToWatt(origData[i]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Searches a 1-based trace with the given threshold and excursion, then filters and sorts
        /// the peaks. Three peaks give [3, Y0, X0, Y1, X1, Y2, X2], and no peaks give [0].
        /// </summary>
        public ListValue CalcResult(int traceNum, double threshold, double excursion, CalcDataPeakType stype, CalcDataPeakLineType option)
        {
            _peakList.Clear();
            UserTrace ut;
            double[] ansary;
            // The engine lock keeps the trace read and the search from interleaving with other
            // code that locks the same engine.
            lock (_engine)
            {
                ut = _engine.UserTraces[traceNum - 1];
                _engine.PkSearchHandler.GetTracePeaks(_peakList, ut, threshold, excursion);
            }

            SortAgainstDL(option);
            SortAgainstXY(stype);
            ansary = new double[(_peakList.Count * 2) + 1];
            ansary[0] = _peakList.Count;

            IFrequencyParameter freqOffsetParam = _state.SafeGet<IFrequencyParameter>("Frequency Offset");

            for (int i = 1; i < ansary.Length; i += 2)
            {
                XYPair each = _peakList[(i - 1) / 2];
                ansary[i] = each.Y;
                // Frequencies carry the Frequency Offset, while amplitudes are copied unchanged.
                ansary[i + 1] = each.X + freqOffsetParam.Value;
            }

            // Starting at 1 with stride 2 converts indexes 1, 3, 5 and so on, which are the
            // amplitudes, and leaves the count and frequencies alone.
            YUnitTransform(ansary, true, 1);

            // Return a List
            return new SAListValue<double>(ansary);
        }

        /// <summary>
        /// This is the target of the delegate built in GetQuery, so overriding it changes the query
        /// response without rebuilding the query.
        /// </summary>
        protected virtual ListValue QueryCallback(int traceNum, double threshold, double excursion, CalcDataPeakType stype, CalcDataPeakLineType option)
        {
            return CalcResult(traceNum, threshold, excursion, stype, option);
        }

        /// <summary>
        /// Builds the peak table for a 1-based limit and trace. Deltas are included only if they
        /// are requested and the limit is on. The adapter then prunes and sorts both lists and may
        /// replace them through ref. Two peaks with deltas give [X0, Y0, D0, X1, Y1, D1], and an
        /// empty table is the single value 0.
        /// </summary>
        public SAListValue<double> PeakTableQuery(int limitNum, int traceNum, bool deltaOnOff, PkSortType sortBy, PeakSearchAdapter adapter)
        {
            Limit limit = _engine.LimitHandler[limitNum - 1];
            
            _peakList.Clear();
            _deltaList.Clear();

            bool deltaOn = deltaOnOff && _engine.LimitHandler[limitNum - 1].On;

            lock (_engine)
            {
                UserTrace ut = _engine.UserTraces[traceNum - 1];
                if (deltaOn)
                {
                    Limit delim = _engine.LimitHandler[limitNum - 1];
                    _engine.PkSearchHandler.GetTracePeaks(_peakList, ut, _deltaList, delim);
                }
                else
                {
                    _engine.PkSearchHandler.GetTracePeaks(_peakList, ut);
                }
            }

            adapter.PruneAndSortPeakList(ref _peakList, ref _deltaList, deltaOn);

            int numberItemsPerPeak = deltaOn ? 3 : 2;
            int m_length = _peakList.Count > 0 ? _peakList.Count * numberItemsPerPeak : 1;

            double[] ansary = new double[m_length];
            // Each delta is read at its peak's index, so after pruning _deltaList must align with
            // _peakList and be at least as long.
            for (int i = 0; i < _peakList.Count; i++)
            {
                ansary[i * numberItemsPerPeak] = _peakList[i].X;
                ansary[i * numberItemsPerPeak + 1] = _peakList[i].Y;
                if (deltaOn)
                {
                    ansary[i * numberItemsPerPeak + 2] = _deltaList[i].Y;
                }
            }

            // Stepping by 2 or 3 from index 1 reaches each Y. The delta column holds dB
            // differences, so it is converted separately.
            YUnitTransform(ansary, true, 1, deltaOn);

            if (deltaOn)
                DeltaUnitTransform(ansary);

            return new SAListValue<double>(ansary);
        }

        /// <summary>
        /// Turns each delta at indexes 2, 5, 8 and so on into the ratio used by the current Y unit;
        /// for example, -20 dB becomes 0.1 for VRMS. Like YUnitTransform, it is skipped when
        /// normalization is on.
        /// </summary>
        private void DeltaUnitTransform(double[] origData)
        {
            IBooleanParameter normParam = _state.SafeGet<IBooleanParameter>("NormalizeState");
            if (normParam.Value)
                return;
            IAmplitudeUnitParameter yUnit = _state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            AntennaAmplitudeUnit value = yUnit.Value;
            int firstIndex = 2;
            int nextIndex = 3;
            for (int i = firstIndex; i < origData.Length; i += nextIndex)
            {
                origData[i] = PeakTableStateHelpers.ConvertDeltaValue(origData[i], value);
            }
        }

        private delegate ListValue QueryCallbackDelegate(int traceNum, double threshold, double excursion, CalcDataPeakType stype, CalcDataPeakLineType option);

        /// <summary>
        /// The input parameters are threshold and excursion with 6 fixed decimals, sort type
        /// defaulting to Amplitude, and line option defaulting to All. The response is a list with
        /// 3 fixed decimals that may be empty. The argument elements run suffix, threshold,
        /// excursion, sort, option, which is the order of QueryCallback's parameters, so the suffix
        /// supplies traceNum and the two orders must change together.
        /// </summary>
        private ScpiQuery GetQuery(NumericSuffixDataElement numElem)
        {            
            _query = new ListParameter(new ListDataElement(new double[0]),
                                    new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Fixed(3))));
            _query.EmptyListResponseEnabled = true;

            
            _threshold = new DoubleDataElement(0, AccuracyFactory.Fixed(6));
            _excursion = new DoubleDataElement(0, AccuracyFactory.Fixed(6));
            _sort = new EnumDataElement(CalcDataPeakType.Amplitude);
            _option = new EnumDataElement(CalcDataPeakLineType.All);

            _scpiDataBase = new ScpiParameter[]
            {               
                new ScpiNumericParameter(_threshold),
                new ScpiNumericParameter(_excursion),
                new EnumParameter(_sort),
                new EnumParameter(_option),
            };

            _arglist = new DataElement[]
            {
                numElem,
                _threshold,
                _excursion,
                _sort,
                _option,
            };

            QueryCallbackDelegate del = this.QueryCallback;
            return new ScpiQuery(_scpiDataBase, new QueryUIAction(del, _query.DataElement, _arglist), new ScpiParameter[]{_query});
        }

        private GpsaEngine                              _engine;
        private IDataDictionary                         _state;

        /// <summary>
        /// These parser elements are shared between the SCPI parameters and the query action, and
        /// GetQuery replaces them on each call.
        /// </summary>
        ListParameter _query;
        DoubleDataElement _threshold;
        DoubleDataElement _excursion;
        EnumDataElement _sort;
        EnumDataElement _option;
        ScpiParameter[] _scpiDataBase;
        DataElement[] _arglist;

        /// <summary>
        /// Working lists reused across queries; each query clears them at the start so earlier
        /// results do not carry over.
        /// </summary>
        private List<XYPair> _peakList;
        private List<XYPair> _deltaList;
    }
}
