/*
 * Writes one of four pulse result tables, chosen by index, from a data dictionary to a CSV file.
 * The constructor sets the folder, file prefix, filter and extension for the base class. DoExport
 * picks a result array and a column-visibility list for the table, writes a header row of visible
 * metric names after a pulse-number column, then one row per label from GetRowHeaders. Each cell
 * reads the result array at visibility position plus two, and prints "---" for missing or NaN
 * entries. DoImport does no reading and returns false.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BriroDor.Measurements.Pulse
{
    internal class PulseTableSerializer : DataSerializerBase
    {
        /// <summary>
        /// Source of the result arrays, visibility lists and pulse count read during export.
        /// </summary>
        IDataDictionary _data;

        public PulseTableSerializer(IDataDictionary data)
        {
            _data = data;
            this.InitialDirectory = @"Pulse\data";
            this.FilePrefix = "Table";
            this.FileNameFilter = "CSV Files (*.csv)|*.csv";
            this.FileExtension = "csv";
            _importable = true;
        }

        protected override bool DoExport(string path, int index)
        {
            string resultName = null;
            string visibilityName = null;
            switch ((PulseTableSerializerData)index)
            {
                case PulseTableSerializerData.PulseTableData:
                    resultName = "PulseTableResultArray";
                    visibilityName = "PulseTableColumnVisibility";
                    break;
                case PulseTableSerializerData.CurrentPulseStatsData:
                    resultName = "CurrentStatsTableResultArray";
                    visibilityName = "CurrentStatsColumnVisibility";
                    break;
                case PulseTableSerializerData.CumulativeStatsData:
                    resultName = "CumulativeStatsTableResultArray";
                    visibilityName = "CumulativeStatsColumnVisibility";
                    break;
                case PulseTableSerializerData.LongPulseTableData:
                    resultName = "LongPulseTableResultArray";
                    visibilityName = "PulseTableColumnVisibility";
                    break;
                default:
                    return false;
            }
            if (string.IsNullOrEmpty(resultName) || string.IsNullOrEmpty(visibilityName))
            {
                return false;
            }
            // The writer replaces any existing file at path and is disposed, flushing output,
            // before true is returned.
            using (StreamWriter sw = new StreamWriter(path))
            {
                // Visibility entry i stands for metric i + 2, so the list is offset by two from
                // both the metric enum and the result columns.
                bool[] visibility = _data.SafeGet<IListParameter>(visibilityName).Value.ToArray<bool>();
                sw.Write(EnumUtils.GetGuiName(TableMetric.PulseNumber));
                sw.Write(",");
                for (int i = 0; i < visibility.Length; i++)
                {
                    if (visibility[i])
                    {
                        // Adding 2 to the enum gives metric i + 2; for example visibility[0] true
                        // writes the name of metric 2.
                        sw.Write(EnumUtils.GetGuiName((TableMetric)i + 2));
                        sw.Write(",");
                    }
                }
                sw.WriteLine();
                // Column col of the table is read from values[col + 2], matching the header offset
                // above.
                SAListParameterArray<float> values = _data.SafeGet<SAListParameterArray<float>>(resultName);
                string[] rowHeaders = GetRowHeaders(index);
                for (int row = 0; row < rowHeaders.Length; row++)
                {
                    sw.Write(rowHeaders[row]);
                    sw.Write(",");
                    for (int col = 0; col < visibility.Length; col++)
                    {
                        if (visibility[col])
                        {
                            string value;
                            // Columns may be shorter than the row count; for example a column of 3
                            // values on row index 4 gets "---" instead of an index error.
                            if (row < values[col + 2].Value.Length && !float.IsNaN(values[col + 2].Value[row]))
                            {
                                // Invariant culture keeps a dot as the decimal mark, so the comma
                                // separator is never doubled.
                                value = values[col + 2].Value[row].ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                value = @"---";
                            }
                            sw.Write(value);
                            sw.Write(",");
                        }
                    }
                    sw.WriteLine();
                }
            }
            return true;
        }

        string[] GetRowHeaders(int index)
        {
            switch ((PulseTableSerializerData)index)
            {
                case PulseTableSerializerData.PulseTableData:
                    // Rows are numbered from 1 to the detected pulse count; a count of 0 gives a
                    // file with only the header row.
                    return Enumerable.Range(1, _data.SafeGet<IIntParameter>(@"DetectedPulseCount").Value).Select(number => number.ToString(CultureInfo.InvariantCulture)).ToArray();
                case PulseTableSerializerData.CurrentPulseStatsData:
                    return new string[] { "Min", "Max", "RMS", "Avg", "Std Dev", "Count" };
                case PulseTableSerializerData.CumulativeStatsData:
                    return new string[] { "Min", "Max", "RMS", "Avg", "Std Dev", "Count", "Median", "Mode" };
                case PulseTableSerializerData.LongPulseTableData:
                    SAListParameterArray<float> values = _data.SafeGet<SAListParameterArray<float>>("LongPulseTableResultArray");
                    // Long-pulse rows are counted from the length of column 2, the first metric
                    // column, rather than from a stored pulse count.
                    return Enumerable.Range(1, values[2].Value.Length).Select(number => number.ToString(CultureInfo.InvariantCulture)).ToArray();
                default:
                    return new string[] { };
            }
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // Import is not carried out here, so every call reports failure.
            return false;
        }
    }
}
