/*
 * Builds the exported result tables for a log plot measurement. DoExport stores the export index
 * before handing off to the base export, and both AddResults and CreateHeaderName branch on that
 * stored index. Indexes 0 and 1 add eight result sets taken from the measurement, and index 2
 * builds a twelve-row comma-separated marker table under its own header. Each marker cell reads
 * per-marker arrays from the shared data dictionary at the marker's row position. Several cells
 * are forced to zero or "Off" when that marker's type is Off.
 */
using System;
using BriroDor.Application;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using System.Collections.Generic;
using System.Globalization;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// For serialize measurement result.
    /// </summary>
    public class LogPlotResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Per-marker trace numbers, looked up again in the dictionary under "MarkerTraceEnum" on
        /// every access rather than cached.
        /// </summary>
        protected IEnumParameterArray m_markerTraceDataArray
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"); }
        }

        /// <summary>
        /// LogPlotResultSerializer constructor.
        /// </summary>
        /// <param name="measSyncObject">Synchronize Object.</param>
        /// <param name="keys">Result is retrieved according to these keys.</param>
        /// <param name="dic">Dictionary for result data storage.</param>
        /// <param name="appName">Application Name.</param>
        /// <param name="measName">Measurement Name</param>
        public LogPlotResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, LogPlotMeasurement meas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // The measurement supplies the eight result sets and, for markers with a function on,
            // the absolute Y position.
            m_meas = meas;
            // Starting at 0 means that, before any export sets it, AddResults takes the
            // result-trace branch and CreateHeaderName falls through to the base header.
            _index = 0;
            // Each Add pairs an internal setting name with the label given here in the base
            // class's conversion table.
            NameConversionTable.Add("Center Frequency", "Carrier Frequency");
            NameConversionTable.Add(NameStrings.StartOffset, "Start Offset");
            NameConversionTable.Add(NameStrings.StopOffset, "Stop Offset");
            NameConversionTable.Add(NameStrings.TraceType, "Trace Type");
            NameConversionTable.Add(NameStrings.MeasType, "Meas Type");
            NameConversionTable.Add(NameStrings.RefTrace, "Reference Trace");
            NameConversionTable.Add(NameStrings.EnableAMRejection, "AM Rejection");
            NameConversionTable.Add(NameStrings.Overdrive, "Overdrive(Mech Atten)");
            NameConversionTable.Add("TriggerSource", "Trigger Source");
        }

        /// <summary>
        /// Unit texts written into the last cell of each marker row by FuncUnitCell.
        /// </summary>
        private const string DBC_PER_HZ = "dBc/Hz";
        private const string DEG = "Deg";
        private const string RAD = "rad";
        private const string SEC = "s";
        private const string DBC = "dBc";
        private const string HZ = "Hz";
        private const string RESIDUAL_FM = "Residual FM";
        private const string INTEG_NOISE = "Integ Noise";
        private const string AVERAGE = "Average";

        /// <summary>
        /// Export index last passed to DoExport: 0 and 1 select the result traces, 2 selects the
        /// marker table, and any other value makes AddResults add nothing.
        /// </summary>
        private int _index;

        private LogPlotMeasurement m_meas;

        /// <summary>
        /// Do the template result and keys result pairing
        /// </summary>
        protected override void AddResults()
        {
            //do the translation
            if (_index == 0 || _index == 1)
            {
                // The array is only tested for presence; when "ResultTraceArray" is missing or not
                // an IListParameterArray, no results are added for indexes 0 and 1.
                var resDataArray = _dataDictionary["ResultTraceArray"] as IListParameterArray;

                if (resDataArray != null)
                {
                    // Result numbers 1 to 8 are each filled from the measurement's read/fetch data
                    // of the same number, in ascending order.
                    AddMeasResult(1, m_meas.UpdateMeasReadFetchData(1));
                    AddMeasResult(2, m_meas.UpdateMeasReadFetchData(2));
                    AddMeasResult(3, m_meas.UpdateMeasReadFetchData(3));
                    AddMeasResult(4, m_meas.UpdateMeasReadFetchData(4));
                    AddMeasResult(5, m_meas.UpdateMeasReadFetchData(5));
                    AddMeasResult(6, m_meas.UpdateMeasReadFetchData(6));
                    AddMeasResult(7, m_meas.UpdateMeasReadFetchData(7));
                    AddMeasResult(8, m_meas.UpdateMeasReadFetchData(8));
                }
            }
            else if (_index == 2)
            {
                //create string 
                const string strmkrName = "MKR,MODE,TRC,X,Y,FUNCTION,FUNCTION WIDTH,FUNCTION VALUE";

                // One header row plus twelve marker rows gives 13 strings, so every per-marker
                // array read below must hold at least 12 entries.
                var numberOfMarkers = 12;
                //store marker list name group and the real data
                var results = new string[numberOfMarkers + 1];
                results[0] = strmkrName;

                // A single builder is reused for all rows and cleared after each row is stored.
                var strBuilder = new System.Text.StringBuilder();
                for (var rowIndex = 0; rowIndex < numberOfMarkers; rowIndex++)
                {
                    //index started from 1
                    strBuilder.Append((rowIndex + 1).ToString(CultureInfo.InvariantCulture));
                    strBuilder.Append(",");
                    strBuilder.Append(ModeCell(rowIndex));
                    strBuilder.Append(",");
                    // The trace number is written for every row, including markers whose type is
                    // Off.
                    var trcNum = (int)(object)m_markerTraceDataArray[rowIndex].Value;
                    strBuilder.Append(trcNum.ToString(CultureInfo.InvariantCulture));
                    strBuilder.Append(",");
                    // Written in E4 scientific form, so an X of 10000 becomes 1.0000E+004, with
                    // the decimal mark taken from the current culture.
                    strBuilder.Append(String.Format("{0:E4}", XCell(rowIndex)));
                    strBuilder.Append(",");
                    // YCell returns text, and composite formatting writes that text unchanged.
                    strBuilder.Append(String.Format("{0:E2}", YCell(rowIndex)));
                    strBuilder.Append(",");
                    strBuilder.Append(FuncCell(rowIndex));
                    strBuilder.Append(",");
                    strBuilder.Append(String.Format("{0:E4}", FuncWidthCell(rowIndex)));
                    strBuilder.Append(",");
                    strBuilder.Append(FuncValueCell(rowIndex));
                    strBuilder.Append(",");
                    // The unit follows the function value as one more comma-separated cell.
                    strBuilder.Append(FuncUnitCell(rowIndex));
                    results[rowIndex + 1] = strBuilder.ToString();
                    strBuilder.Clear();
                }

                // The whole table, header included, goes in as result number 1.
                AddMeasResult(1, results);
            }
        }

        /// <summary>
        /// Do real export by inheriting relative interface.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="index">Index of the file that is being exported.</param>
        /// <returns>true if file is exported successfully; otherwise, false.</returns>
        protected override bool DoExport(string path, int index)
        {
            // The index must be stored before the base export runs, since AddResults and
            // CreateHeaderName read it to choose their branch.
            _index = index;

            return base.DoExport(path, index);
        }

        protected override string CreateHeaderName(int i)
        {
            // The marker table uses this fixed header whatever i is.
            if (_index == 2)
                return "Marker Table";

            return base.CreateHeaderName(i);
        }

        private string ModeCell(int mkrIndex)
        {
            string result;
            // A Normal marker gives "Normal", a Delta marker gives "Delta" plus its reference
            // number (reference 3 gives "Delta3"), and any other type gives "Off".
            var mkrType = (MarkerType)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[mkrIndex].Value;
            switch (mkrType)
            {
                case MarkerType.Normal:
                    result = "Normal";
                    break;
                case MarkerType.Delta:
                    var refArray = _dataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
                    var refNo = refArray[mkrIndex].Value;
                    result = "Delta" + refNo.ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    result = "Off";
                    break;
            }

            return result;
        }

        private double XCell(int mkrIndex)
        {
            // The X value is read first and then replaced by 0 when the marker is Off.
            double result = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[mkrIndex].Value;

            var type = (MarkerType)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[mkrIndex].Value;
            if (type == MarkerType.Off)
                result = 0;

            return result;
        }

        private string YCell(int mkrIndex)
        {
            var type = (MarkerType)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[mkrIndex].Value;
            var funcType = (MarkerFunctionType)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType)[mkrIndex].Value;

            // An Off marker yields "0". With no function, the Y cell is the number part of the
            // formatted Y value. With a function, it is the absolute Y position to two decimals,
            // so -85.256 gives "-85.26".
            var result = "0";
            if (type == MarkerType.Off)
                return result;
            if (funcType == MarkerFunctionType.Off)
            {
                result = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue")[mkrIndex].FormattedValue;
                result = ExtractFromFormattedValue(result, false);
            }
            else
            {
                result = m_meas.MarkerDataHandler.GetMarkerAbsYPosition(mkrIndex).ToString("0.00");
            }

            return result;
        }

        private static string ExtractFromFormattedValue(string formattedValue, bool returnUnit)
        {
            var result = "";
            // Expects "number unit" separated by a space, so "-120.5 dBc/Hz" gives "-120.5". With
            // no space, asking for the unit fails because pair has a single element.
            var pair = formattedValue.Split(' ');

            if (returnUnit)
                result = pair[1];
            else
                result = pair[0];
            return result;
        }

        private string FuncCell(int mkrIndex)
        {
            var result = "Off";

            // RMS noise is labelled as integrated noise, and residual FM and average keep their
            // own labels. Every other function type is written as "Off".
            var funcType = (MarkerFunctionType)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType)[mkrIndex].Value;

            switch (funcType)
            {
                case MarkerFunctionType.RMSNoise:
                    result = INTEG_NOISE;
                    break;
                case MarkerFunctionType.ResidualFM:
                    result = RESIDUAL_FM;
                    break;
                case MarkerFunctionType.Average:
                    result = AVERAGE;
                    break;
                default:
                    result = "Off";
                    break;
            }

            return result;
        }

        private double FuncWidthCell(int mkrIndex)
        {
            var funcSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
            // The span is zeroed only when the marker is Off. A marker that is on but has its
            // function off still reports its stored span.
            var funcSpanVal = funcSpanArray[mkrIndex].Value;

            var type = (MarkerType)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[mkrIndex].Value;
            if (type == MarkerType.Off)
                funcSpanVal = 0;
            return funcSpanVal;
        }

        private string FuncValueCell(int mkrIndex)
        {
            var funcType = (MarkerFunctionType)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType)[mkrIndex].Value;
            var type = (MarkerType)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[mkrIndex].Value;

            var result = "0";
            // A real value is written only when both the marker and its function are on. That
            // value is the full formatted Y text, unit included.
            if (type == MarkerType.Off || funcType == MarkerFunctionType.Off)
                return result;

            result = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue")[mkrIndex].FormattedValue;
            return result;
        }

        private string FuncUnitCell(int mkrIndex)
        {
            // "None" remains for function Off, for function types not tested below, and for an RMS
            // noise unit outside the four listed cases.
            var result = "None";

            var funcType = (MarkerFunctionType)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType)[mkrIndex].Value;
            if (funcType == MarkerFunctionType.RMSNoise)
            {
                var noiseFuncUnit = (MarkerRmsNoiseType)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType)[mkrIndex].Value;
                switch (noiseFuncUnit)
                {
                    case MarkerRmsNoiseType.Degree:
                        result = DEG;
                        break;
                    case MarkerRmsNoiseType.Radian:
                        result = RAD;
                        break;
                    case MarkerRmsNoiseType.Jitter:
                        result = SEC;
                        break;
                    case MarkerRmsNoiseType.dBc:
                        result = DBC;
                        break;
                }
            }
            else if (funcType == MarkerFunctionType.ResidualFM)
            {
                // Residual FM is reported in Hz, and Average in dBc/Hz.
                result = HZ;
            }
            else if (funcType == MarkerFunctionType.Average)
            {
                result = DBC_PER_HZ;
            }

            return result;
        }
    }
}
