/*
 * Static helpers that turn peak table state in the data dictionary into display headers and cell
 * strings, and that reorder peak and delta lists together. X formatting takes a domain flag from
 * IsFreqDomain and a scale from GetXSuffix as arguments; the scale is chosen from the stop
 * frequency or the sweep time. A Y cell reuses the parameter's own formatted text when its unit
 * matches the column header, and otherwise is rescaled through ConvertY and ScaleTable. Deltas are
 * held in dB and become linear ratios for linear units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UnitConversions;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public class PeakTableStateHelpers
    {
        /// <summary>
        /// Multiplier from a base-unit value to the unit named in a column header; for example,
        /// 0.0025 W shown under an mW header becomes 2.5. Headers not listed use 1.
        /// </summary>
        static readonly Dictionary<string /*header*/, double /*scaling*/> ScaleTable =
            new Dictionary<string, double>
                {
                    {"V", 1},
                    {"W", 1},
                    {"A", 1},
                    {"mV", 1e3},
                    {"mW", 1e3},
                    {"mA", 1e3},
                    {"µV", 1e6},
                    {"µW", 1e6},
                    {"µA", 1e6},
                    {"nV", 1e9},
                    {"nW", 1e9},
                    {"nA", 1e9}
                };

        /// <summary>
        /// The selected trace (1-based) counts as frequency domain when its span is positive, and
        /// as time domain when the span is zero.
        /// </summary>
        public static bool IsFreqDomain(IDataDictionary data)
        {
            IIntParameter traceParam = data.SafeGet<IIntParameter>("SelectedTrace");
            IDoubleParameterArray traceSpanParam = data.SafeGet<IDoubleParameterArray>("TraceSpan");
            double traceSpan = traceSpanParam[traceParam.Value - 1].Value;

            return traceSpan > 0;
        }

        /// <summary>
        /// Picks the largest unit whose threshold the stop frequency reaches, or in time domain a
        /// unit from the sweep time, along with the multiplier that turns raw Hz or seconds into
        /// that unit. For example, 3.6e9 Hz gives (GHz) and 1e-9, and a 0.5 s sweep gives (ms) and
        /// 1e3. Values on a boundary go to the upper range, so exactly 1e6 Hz is MHz and exactly 1
        /// ms is ms.
        /// </summary>
        public static void GetXSuffix(IDataDictionary data, out double scaler, out string xSuffix, bool isFreqDomain)
        {
            if (isFreqDomain)
            {
                IFrequencyParameter stopFreq = data.SafeGet<IFrequencyParameter>("Stop Frequency UI");
                if (stopFreq.Value >= 1e9)
                {
                    xSuffix = "(GHz)";
                    scaler = 1e-9;
                }
                else if (stopFreq.Value >= 1e6)
                {
                    xSuffix = "(MHz)";
                    scaler = 1e-6;
                }
                else if (stopFreq.Value >= 1e3)
                {
                    xSuffix = "(kHz)";
                    scaler = 1e-3;
                }
                else
                {
                    xSuffix = "(Hz)";
                    scaler = 1;
                }
            }
            else
            {
                ITimeParameter sweepTime = data.SafeGet<ITimeParameter>("Sweep Time");
                if (sweepTime.Value < .001)
                {
                    xSuffix = "(us)";
                    scaler = 1e6;
                }
                else if (sweepTime.Value < 1)
                {
                    xSuffix = "(ms)";
                    scaler = 1e3;
                }
                else if (sweepTime.Value < 1000)
                {
                    xSuffix = "(s)";
                    scaler = 1;
                }
                else
                {
                    xSuffix = "(ks)";
                    scaler = 1e-3;
                }
            }
        }

        /// <summary>
        /// Returns the unit text of whichever is larger, the YRefValue or the highest PeakListY
        /// value, taken after the first space of its formatted value, so "-12.3 dBm" gives "dBm".
        /// As a side effect, maxY is overwritten with that highest value; with an empty list it
        /// stays at double.MinValue and the reference value is used.
        /// </summary>
        public static string GetYUnit(IDataDictionary data, IAmplitudeParameter maxY)
        {
            IAmplitudeParameterArray peakListY = data.SafeGet<IAmplitudeParameterArray>("PeakListY");
            IAmplitudeParameter yRef = data.SafeGet<IAmplitudeParameter>("YRefValue");
            maxY.Value = double.MinValue;

            for (int i = 0; i < peakListY.Size; i++)
            {
                if (maxY.Value < peakListY[i].Value)
                {
                    maxY.Value = peakListY[i].Value;
                }
            }

            string yunitStr;
            if (yRef.Value > maxY.Value)
                yunitStr = yRef.FormattedValue;
            else
                yunitStr = maxY.FormattedValue;

            int space = yunitStr.IndexOf(' ');
            if (space < yunitStr.Length && space > 0)
                yunitStr = yunitStr.Remove(0, space + 1);
            else
                yunitStr = " "; //need to return an empty space to not break Peak list when no Ymax;

            return yunitStr;
        }

        /// <summary>
        /// Chooses the number of decimals so that one step in the shown unit is about a thousandth
        /// of the span. For a 1e6 Hz span in MHz (scaler 1e-6), span/1000 is 1000, tenPow is 1000,
        /// and 1/(1e-6 × 1000) is 1000, whose log10 is 3. That gives "F3", which shows steps of
        /// 0.001 MHz. Spans that are not positive use "F2".
        /// </summary>
        public static string GetXFormatString(IDataDictionary data, double scaler, double span)
        {
            string formatString;
            if (span > 0)
            {
                // Maintain constant resolution
                var tenPow = Math.Pow(10, Math.Floor(Math.Log10(span / 1000.0)));
                var decPlaces = (int)Math.Log10(1.0 / (scaler * tenPow));
                formatString = "F" + decPlaces;
            }
            else
            {
                formatString = "F2";

            }
            return formatString;
        }

        /// <summary>
        /// Formats a PeakListX row as (X + offset) × scaler with the given format under the current
        /// culture, and a NaN row gives an empty string. The offset applies only in frequency
        /// domain. For example, 1.5e9 Hz with zero offset, scaler 1e-9 and "F3" gives 1.500 with a
        /// dot separator.
        /// </summary>
        public static string GetFinalXString(IDataDictionary data, int row, double scaler, string formatString, bool isFreqDomain)
        {
            string finalX = "";
            ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");

            double contNum = 0;
            // Time Domain: use zero
            if (isFreqDomain)
            {
                IFrequencyParameter freqOffsetParam = data.SafeGet<IFrequencyParameter>("Frequency Offset");
                contNum = freqOffsetParam.Value;
            }

            if (Double.IsNaN(peakListX[row].Value))
            {
                finalX = "";
            }
            else
            {
                finalX = ((peakListX[row].Value + contNum) * scaler).ToString(formatString);
            }
            return finalX;
        }

        /// <summary>
        /// When the row's unit text equals the header text (an ordinal, case-sensitive comparison),
        /// returns only the number part of the formatted value; a value with no unit text counts as
        /// matching. Otherwise the raw value is passed through ConvertY, multiplied by the header's
        /// ScaleTable factor, and written with three decimals in the invariant culture. A NaN row
        /// gives an empty string.
        /// </summary>
        public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
        {
            IAmplitudeParameterArray peakListY = data.SafeGet<IAmplitudeParameterArray>("PeakListY");
            if (double.IsNaN(peakListY[row].Value))
            {
                return string.Empty;
            }

            string[] items = peakListY[row].FormattedValue.Split(' ');
            string unitText = items.Length > 1 ? items[1] : pkTableHeaderText;
            if (0 == string.Compare(pkTableHeaderText, unitText, StringComparison.Ordinal))
            {
                return items[0];
            }

            double scaler = 1.0;
            if (ScaleTable.ContainsKey(pkTableHeaderText))
            {
                scaler = ScaleTable[pkTableHeaderText];
            }

            return (ConvertY(data, peakListY[row].Value) * scaler).ToString("F3", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Header for the delta column: "(dB)" for logarithmic units, " (V/V)" for Amps and VRMS,
        /// and " (W/W)" for Watts. These are the same unit groups ConvertDeltaValue uses. Unlisted
        /// units raise a debug assertion and fall back to "(dB)".
        /// </summary>
        public static string GetDeltaUnitString(IDataDictionary data)
        {
            IDoubleParameterArray delta = data.SafeGet<IDoubleParameterArray>("PeakListDeltaLimit");
            string deltaHeader;
            AntennaAmplitudeUnit yUnit = (AntennaAmplitudeUnit)data.SafeGet<IEnumParameter>("Y Axis Unit").Value;
            IImpedanceParameter impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            switch (yUnit)
            {
                case AntennaAmplitudeUnit.DBmA:
                case AntennaAmplitudeUnit.DBuA:
                case AntennaAmplitudeUnit.DBuV:
                case AntennaAmplitudeUnit.DBuV_m:
                case AntennaAmplitudeUnit.DBuVdc:
                case AntennaAmplitudeUnit.DBuVpk:
                case AntennaAmplitudeUnit.DBuVpk_m:
                case AntennaAmplitudeUnit.DBmV:
                case AntennaAmplitudeUnit.DBpW:
                case AntennaAmplitudeUnit.DBm:
                case AntennaAmplitudeUnit.Dbm_m:
                case AntennaAmplitudeUnit.badAmplitudeUnit:
                    deltaHeader = "(dB)";
                    break;
                case AntennaAmplitudeUnit.Amps:
                case AntennaAmplitudeUnit.VRMS:
                    deltaHeader = " (V/V)";
                    break;
                case AntennaAmplitudeUnit.Watts:
                    deltaHeader = " (W/W)";
                    break;
                default:
                    AssertUtil.DebugAssert("" + yUnit + " is not supported", false);
                    deltaHeader = "(dB)";
                    break;
            }
            return deltaHeader;
        }

        /// <summary>
        /// Reads a row of PeakListDeltaLimit, which is held in dB, and converts it for the current
        /// Y Axis Unit.
        /// </summary>
        public static double ConvertDeltaValue(IDataDictionary data, int row)
        {
            IDoubleParameterArray delta = data.SafeGet<IDoubleParameterArray>("PeakListDeltaLimit");
            AntennaAmplitudeUnit yUnit = (AntennaAmplitudeUnit)data.SafeGet<IEnumParameter>("Y Axis Unit").Value;
            double dbValue = delta[row].Value;
            return ConvertDeltaValue(dbValue, yUnit);
        }

        /// <summary>
        /// Converts a dB difference into a linear ratio for linear units. Amps and VRMS use
        /// 10^(dB/20) and Watts uses 10^(dB/10), so -20 dB becomes 0.1 for Amps or VRMS and 0.01
        /// for Watts. Logarithmic units keep the dB value, and unlisted units raise a debug
        /// assertion and pass through unchanged.
        /// </summary>
        public static double ConvertDeltaValue(double dbValue, AntennaAmplitudeUnit unit)
        {
            double returnValue = dbValue;

            switch (unit)
            {
                case AntennaAmplitudeUnit.Amps:
                case AntennaAmplitudeUnit.VRMS:
                    returnValue = Math.Pow(10, returnValue / 20.0);
                    break;
                case AntennaAmplitudeUnit.Watts:
                    returnValue = Math.Pow(10, returnValue / 10.0);
                    break;
                case AntennaAmplitudeUnit.DBm:
                case AntennaAmplitudeUnit.Dbm_m:
                case AntennaAmplitudeUnit.DBmA:
                case AntennaAmplitudeUnit.DBuA:
                case AntennaAmplitudeUnit.DBuV:
                case AntennaAmplitudeUnit.DBuV_m:
                case AntennaAmplitudeUnit.DBuVdc:
                case AntennaAmplitudeUnit.DBuVpk:
                case AntennaAmplitudeUnit.DBuVpk_m:
                case AntennaAmplitudeUnit.DBmV:
                case AntennaAmplitudeUnit.DBpW:
                case AntennaAmplitudeUnit.badAmplitudeUnit:
                    break;
                default:
                    AssertUtil.DebugAssert(unit + " is not supported", false);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// The parameter's FormatString is used as a composite format string, so it must place the
        /// value through its {0} item. NaN rows give an empty string.
        /// </summary>
        public static string GetFormattedDeltaString(IDataDictionary data, int row, string pkTableHeaderText)
        {
            IDoubleParameterArray delta = data.SafeGet<IDoubleParameterArray>("PeakListDeltaLimit");
            if (double.IsNaN(delta[row].Value))
            {
                return string.Empty;
            }

            string formatString = delta[row].FormatString;
            return string.Format(formatString, ConvertDeltaValue(data, row));
        }

        /// <summary>
        /// Only Amps, VRMS and Watts are converted, using the ConvertAmplitudeAndPower routines;
        /// every other unit returns rawY unchanged.
        /// </summary>
        public static double ConvertY(IDataDictionary data, double rawY)
        {
            double dTemp;
            AntennaAmplitudeUnit yUnit = (AntennaAmplitudeUnit)data.SafeGet<IEnumParameter>("Y Axis Unit").Value;
            IImpedanceParameter impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            switch (yUnit)
            {
                case AntennaAmplitudeUnit.Amps:
                    dTemp = ConvertAmplitudeAndPower.DbmToAmpere(rawY, impedance.Value);
                    break;
                case AntennaAmplitudeUnit.VRMS:
                    dTemp = ConvertAmplitudeAndPower.DbmToVrms(rawY, impedance.Value);
                    break;
                case AntennaAmplitudeUnit.Watts:
                    dTemp = ConvertAmplitudeAndPower.DbmToWatt(rawY);
                    break;
                default:
                    dTemp = rawY;
                    break;
            }
            return dTemp;
        }

        /// <summary>
        /// Joins the localized Freq or Time label with the unit suffix. Under the Wct presentation
        /// the suffix goes on a new line; otherwise it follows a space, which is also what happens
        /// when no presentation service exists.
        /// </summary>
        public static string GetXHeader(string xSuffix, bool isFreqDomain)
        {
            string xHeader;
            if (isFreqDomain)
            {
                xHeader = BriroDor.Application.ResourceCatalog.SoftpanelResources.Freq;
            }
            else
            {
                xHeader = BriroDor.Application.ResourceCatalog.SoftpanelResources.Time;
            }
            IPresentation presService = InstrumentServiceProvider.GetService<IPresentation>();
            if (presService != null && presService.CurrentPresentation == UiType.Wct)
            {
                xHeader += Environment.NewLine;
            }
            else
            {
                xHeader += " ";
            }
            return (xHeader + xSuffix);
        }

        /// <summary>
        /// For each element of sorted, in order, returns the first toSort element whose X is
        /// exactly equal, so the result follows sorted's order and length. First throws
        /// InvalidOperationException when an X has no match, and repeated X values in toSort map to
        /// the same element.
        /// </summary>
        public static List<XYPair> LinkSortedLists(List<XYPair> sorted, List<XYPair> toSort)
        {
            var result = sorted.Select(i => toSort.First(d => (i.X == d.X))).ToList();
            return result;
        }

        /// <summary>
        /// Freq sorts the peaks by ascending X and Amplitude sorts them by descending Y, after
        /// which the deltas are reordered to follow the peaks. Delta sorts the deltas by descending
        /// Y and reorders the peaks to follow them; without deltas it leaves both lists untouched.
        /// Linking builds new lists, so the ref parameters hand the replacements back to the
        /// caller.
        /// </summary>
        public static void Sort(ref List<XYPair> pkList, ref List<XYPair> deltaList, PkSortType sortBy, bool deltaOn)
        {
            switch (sortBy)
            {
                case PkSortType.Freq:
                    pkList.Sort(new XYPair.SortByX());
                    if (deltaOn)
                    {
                        deltaList = LinkSortedLists(pkList, deltaList);
                    }
                    break;
                case PkSortType.Amplitude:
                    pkList.Sort(new XYPair.SortByY());
                    pkList.Reverse();
                    if (deltaOn)
                    {
                        deltaList = LinkSortedLists(pkList, deltaList);
                    }
                    break;
                case PkSortType.Delta:
                    if (deltaOn)
                    {
                        deltaList.Sort(new XYPair.SortByY());
                        deltaList.Reverse();
                        pkList = LinkSortedLists(deltaList, pkList);
                    }
                    break;
            }
        }
    }
}
