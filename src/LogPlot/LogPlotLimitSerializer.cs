/*
 * Exports and imports a limit line as CSV text, reading and writing the per-limit X list, upper Y
 * list, Y offset and display flag held in the data dictionary. Export writes a header, three tag
 * lines, a DATA line and one "x, y" row per point. Import parses text line by line, turning
 * numeric rows into breakpoints, empty first fields into gaps and tag rows into settings. It then
 * converts infinite Y values to ±1000 and stores the lists. Export and import both lock SyncRoot,
 * which has to be set before either runs.
 */
using System.Collections.Generic;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MeasCore.LogPlot;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.IO;
using System;
using BriroDor.Instrument.Shared.Utils;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BriroDor.Measurements.LogPlot
{
    [Serializable]
    public class LogPlotLimitSerializer : DataSerializerBase
    {
        #region data

        private const int NumOfHeaderLines = 5;
        const string Data = "DATA";
        const string XAxisUnit = "X Axis Unit";
        const string AmplitudeUnit = "Amplitude Unit";
        const string YOffset = "Y Offset";
        /// <summary>
        /// The four parameter arrays are looked up once in the constructor and indexed by
        /// zero-based limit index.
        /// </summary>
        readonly DataDictionary _dataDictionary;
        readonly IBooleanParameterArray _limitTraceDisplayOn;
        readonly IListParameterArray _xArray;
        readonly IListParameterArray _yArray;
        readonly IRelativeAmplitudeParameterArray _yOffset;
        readonly string _xAxisUnitKey;
        readonly string _amplitudeUnitKey;
        readonly string _yOffsetKey;
        readonly string _dataKey;

        public LogPlotLimitSerializer(DataDictionary dic, string appName, string measName)
            : base(DataFileType.Limit)
        {
            LoadData();
            _fileExtension = "csv";
            _fileNameFilter = "Limit(*.csv)|*.csv";
            _filePrefix = "Limit";
            _importable = true;
            _initialDirectory = appName + @"\data\" + measName + @"\limits";
            _dataDictionary = dic;
            // Tag names are lowercased once so they can be compared with the lowercased,
            // space-collapsed tags read from a file.
            _xAxisUnitKey = XAxisUnit.ToLower();
            _amplitudeUnitKey = AmplitudeUnit.ToLower();
            _yOffsetKey = YOffset.ToLower();
            _dataKey = Data.ToLower();
            _limitTraceDisplayOn = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
            _yArray = _dataDictionary.SafeGet<IListParameterArray>("LimitUpper");
            _xArray = _dataDictionary.SafeGet<IListParameterArray>("LimitX");
            _yOffset = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
        }

        /// <summary>
        /// Shared lock object; it must be assigned before DoExport or DoImport, because lock on a
        /// null reference throws ArgumentNullException.
        /// </summary>
        public object SyncRoot
        {
            get; 
            set;
        }

        /// <summary>
        /// The file is overwritten, not appended to; the header goes first and the data section
        /// after it.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            lock (SyncRoot)
            {
                using (var tw = new StreamWriter(path, false))
                {
                    WriteHeader(tw,false);
                    ExportData(tw, index);
                }
            }
            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            lock (SyncRoot)
            {
                using (var sr = new StreamReader(path))
                {
                    ImportData(sr,index);
                }
            }
            return true;
        }

        /// <summary>
        /// The unit tags are written as fixed text, and the Y offset uses the invariant culture
        /// like the data rows. The loop runs over the X list, so the Y list must be at least as
        /// long.
        /// </summary>
        private void ExportData(TextWriter tw, int index)
        {
            tw.WriteLine("X Axis Unit, Hz");
            tw.WriteLine("Amplitude Unit, dBc/Hz");
            tw.WriteLine("Y Offset, " + Convert.ToString(_yOffset[index].Value, CultureInfo.InvariantCulture));
            tw.WriteLine(Data);
            var arrayx = _xArray[index];
            var arrayy = _yArray[index];
            var xData = (double[])arrayx.Value.ToArray();
            var yData = (double[])arrayy.Value.ToArray();
            for (var i = 0; i < xData.Length; i++)
            {
                // Each value is formatted with the invariant culture, as import parses with the
                // invariant culture. The number format must therefore match for a round trip.
                var r = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", xData[i], yData[i]);
                tw.WriteLine(r);
            }
        }

        /// <summary>
        /// Replaces limit limitIndex + 1 with the one described by text; the old limit is deleted
        /// first, so an exception later in parsing leaves it deleted with nothing rebuilt.
        /// </summary>
        public void ImportLimitString(int limitIndex, string text)
        {
            Regex commaTokenRex = new Regex(@"\s*,\s*");
            Regex spaceRex = new Regex(@"\s+");
            Regex freqIntercept = new Regex("freq\\w* int\\w*");
            Regex ampIntercept = new Regex("amp\\w* int\\w*");

            // Splitting on all three line-ending styles lets files from any platform parse alike.
            string[] inputLines = text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            
            var limitFunctionality = _dataDictionary.SafeGet<LimitCommandsCallbacks>("LimitFunctionality");
            limitFunctionality.DeleteLimit(limitIndex + 1);
            double frequencyFromLimitFile = 1.0;
            bool isManualMode = false;
            // Positive infinity serves as the list default, marking X ranges that have no limit.
            XYList limitXYParameters = new XYList(double.PositiveInfinity);
            // Rows 0 to 4 are skipped without being read, so tags or data in them have no effect.
            for (int line = 5; line < inputLines.Length; line++)
            {
                string[] xyPair = commaTokenRex.Split(inputLines[line].Trim());
                // A row whose first field is empty, such as a blank row, opens a gap once at least
                // one point exists; further such rows change nothing.
                if (xyPair[0] == "")
                {
                    if ((limitXYParameters.Length > 0) && (isManualMode == false))
                    {
                        isManualMode = true;
                    }
                }
                else if (xyPair.Length == 2)
                {
                    double doub;
                    // A numeric first field marks a data row; any other row with two fields is
                    // read as a tag and value, and rows with other field counts are ignored.
                    if (double.TryParse(xyPair[0], NumberStyles.Any, CultureInfo.InvariantCulture, out doub))  // Is this line XY data?
                    {
                        // Closing a gap adds two default-valued points, one at the last X and one
                        // at the new X, so the span between them has no limit: (100,-80), a blank
                        // row, then (1000,-90) become (100,-80), (100,+∞), (1000,+∞), (1000,-90).
                        if (isManualMode)
                        {
                            limitXYParameters.Add(new XYPair(limitXYParameters.LastX, limitXYParameters.DefaultValue));
                            limitXYParameters.Add(new XYPair(frequencyFromLimitFile * double.Parse(xyPair[0], CultureInfo.InvariantCulture), limitXYParameters.DefaultValue));
                            isManualMode = false;
                        }
                        double Field0;
                        double Field1;
                        if (double.TryParse(xyPair[0], NumberStyles.Any, CultureInfo.InvariantCulture, out Field0)
                            && double.TryParse(xyPair[1], NumberStyles.Any, CultureInfo.InvariantCulture, out Field1))
                        {
                            // X is scaled by the factor from the most recent X Axis Unit tag, or
                            // by 1.0 if no such tag came before this row.
                            limitXYParameters.Add(new XYPair(frequencyFromLimitFile * Field0,
                                                                Field1));
                        }
                    }
                    else    // It's a tag-value
                    {
                        // Remove excess spaces and convert to lowercase.
                        string _Tag = spaceRex.Replace((xyPair[0].ToLower()), " ");
                        string _Data = xyPair[1].ToLower();

                        limitXYParameters.DefaultValue = double.PositiveInfinity;
                        if (_Tag == _xAxisUnitKey)
                        {
                            // The factor applies only to data rows read after this tag.
                            frequencyFromLimitFile = UnitString.Convert(xyPair[1]);
                        }
                        else if (_Tag == _amplitudeUnitKey) 
                        {
                            //amplitude units are assumed to be dBc/Hz no need to diff with other options
                        }
                        else if (_Tag == _yOffsetKey)
                        {
                            double newOffset;
                            // An offset that fails to parse is skipped, and the current offset
                            // stays in place.
                            if (double.TryParse(_Data, NumberStyles.Any, CultureInfo.InvariantCulture, out newOffset))
                            {
                                _yOffset[limitIndex].Value = newOffset;
                            }
                        }
                        else if (_Tag == _dataKey)
                        {
                            // the data lines follow
                        }
                        else
                        {
                            // An unknown tag aborts the import, with its normalised text in the
                            // message.
                            throw (new Exception("Import limit : Don't understand \"" + _Tag + "\""));
                        }
                    }
                }
            }
            ConvertBuildFromXY(limitIndex + 1, limitXYParameters);
        }

        /// <summary>
        /// Infinite Y values are replaced by ±1000 before storing; the tests read the cloned
        /// original, so each replacement is checked against the untouched value.
        /// </summary>
        private void ConvertBuildFromXY(int limitNum, XYList xy)
        {
            double[] x, y;
            xy.toArray(out x, out y);
            double[] _orig = (double[])y.Clone();
            for (int i = 0; i < y.Length; i++)
            {
                if (_orig[i] == double.PositiveInfinity)
                    y[i] = 1000; // this is currently just a large-signal indicator
                if (_orig[i] == double.NegativeInfinity)
                    y[i] = -1000; // this is currently just a large-signal indicator
            }
            BuildFromXY(limitNum, x, y);
        }

        /// <summary>
        /// Takes a one-based limit number and converts it back to the array index; storing the
        /// lists also turns the limit's display on.
        /// </summary>
        private void BuildFromXY(int limitNum, double[] x, double[] y)
        {
            int index = limitNum - 1;  // Number to index 
            _xArray[index].Value = new ListValue(x);
            _yArray[index].Value = new ListValue(y);
            _limitTraceDisplayOn[index].Value = true;  // Show view if it wasn't already.
        }

        /// <summary>
        /// Reads the whole stream and parses it as one string.
        /// </summary>
        private void ImportData(StreamReader sr, int index)
        {
            ImportLimitString(index, sr.ReadToEnd());
        }
        #endregion
    }
}
