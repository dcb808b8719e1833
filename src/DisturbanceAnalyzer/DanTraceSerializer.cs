/*
 * Exports and imports the disturbance analyzer's Peak and Quasi Peak strip-chart traces as CSV.
 * Export holds the measurement lock and then the data-object lock. It writes parameter lines, then
 * one row per captured point: elapsed time in 0.5 ms steps and both traces converted from dBm to
 * dBuV. Import backs up the live traces and segment counts, stops and clears the measurement, and
 * scans the file once for version, Y axis unit and line count. It then reads the data rows in
 * parallel tasks, each taking every Nth line and converting dBuV back to dBm into the trace
 * buffers. Length errors restore the backup, and the shared noError flag carries failures back to
 * DoImport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.UI;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UnitConversions;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    using BriroDor.Serialize;

    public class DanTraceSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// No result keys are handed to the base serializer, and AddResults adds nothing either.
        /// </summary>
        static string[] keys = new string[] {};
        private DanMeasurement m_meas = null;

        IImpedanceParameter m_impedance;
        IAmplitudeUnitParameter m_yAxisUnit;
        IFrequencyParameter m_freq;
        IRelativeAmplitudeParameter m_attn;
        SAListParameterArray<float> m_resultTraceArray;
        /// <summary>
        /// theMeas must be a DanMeasurement: the as-cast yields null otherwise, and the loop at the
        /// end dereferences m_meas. Parameters are looked up once here by name; only the trace
        /// array is fetched again on each export.
        /// </summary>
        public DanTraceSerializer(object measSyncRoot, IMeasurement theMeas, DataDictionary dic, string appName,
            string measName, ArrayManager<double> arrayManagerDouble)
            : base(measSyncRoot, keys, dic, appName, measName)
        {
            m_meas = theMeas as DanMeasurement;

            _fileHeader.FileType = "Trace";
            _fileExtension = "csv";
            _fileNameFilter = "Trace(*.csv)|*.csv";
            this.FilePrefix = "Trace";
            // Relative default folder built as appName\data\measName\Traces.
            _initialDirectory = appName + "\\data\\" + measName + "\\Traces";
            _importable = true;

            this.NameConversionTable.Add(NameStrings.Frequency, "Frequency");
            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            m_yAxisUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_freq = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_attn = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_xRefLevel = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_currentSegment = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);

            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
            // Import working buffers, one per trace, taken from the measurement's float segments.
            // They first hold the backup of the live traces and later receive the decoded file
            // data.
            m_storeTraceData = new ArraySegmentEx<float>[DanMeasurement.TRACE_NUM];
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                m_storeTraceData[i] = m_meas.ArraySegmentExFloat[i];
            }
        }

        protected override void AddResults()
        {
            // No results
        }

        protected override bool DoExport(string path, int index)
        {
            // Both locks are held for the whole write, measurement sync root first and
            // DataObject.SyncRoot second, so the arrays and parameters are read under the same
            // locks other holders use.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    // Re-fetched so the export uses the trace parameter object currently in the
                    // dictionary.
                    m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
                    StreamWriter w;
                    w = new StreamWriter(path, false);

                    ConstructJustHeadersAndParams(w);
                    w.WriteLine("Frequency ," + m_freq.Value);
                    w.WriteLine("Attenuation ," + m_attn.Value);
                    w.WriteLine("Y Axis Unit ," + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yAxisUnit));
                    w.WriteLine("");
                    w.WriteLine("DATA");

                    double freqStart = m_xScalePerDiv.Value * 10 + m_xRefLevel.Value;

                    //Save the trace to file
                    w.WriteLine("Detector,Peak,Quasi Peak");
                    int i = 0;
                    double xValue;
                    // Writes the last currentSegment[0] - 1 points of the arrays, indices Length -
                    // segment + 1 through Length - 1. Example: Length 8001 and segment 101 give j
                    // = 7901..8000, 100 rows with times 0 to 0.0495 s. Import sets the segment
                    // back to rows + 1, so the count round-trips.
                    for (int j = (m_resultTraceArray[0].Value.Length -
                                  m_currentSegment[0].Value) + 1;
                         j < m_resultTraceArray[0].Value.Length; j++)
                    {
                        // Trace time
                        xValue = 0.0005 * i; 	
                        // Invariant culture keeps '.' as the decimal mark, so the comma-separated
                        // row stays parseable by the invariant-culture import.
                        string xValueStr = xValue.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        // Trace 1 - Peak
                        double valueDBM0 = m_resultTraceArray[0].Value[j];
                        // Traces are held in dBm and written in dBuV at the current impedance;
                        // ReadAndConvert applies the inverse conversion.
                        double valueDbuv0 = ConvertAmplitudeAndPower.DbmToDbuv(valueDBM0, m_impedance.Value);
                        string yValueStr0 = valueDbuv0.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        // Trace 2 - Quasi Peak 
                        double valueDBM1 = m_resultTraceArray[1].Value[j];
                        double valueDbuv1 = ConvertAmplitudeAndPower.DbmToDbuv(valueDBM1, m_impedance.Value);
                        string yValueStr1 = valueDbuv1.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        w.WriteLine(xValueStr + "," + yValueStr0 + "," + yValueStr1);

                        i++;
                    }
                    w.Close();
                }
                return true;
            }
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // A missing or zero-length file is rejected with an error message before any trace,
            // segment count or measurement state is touched.
            if (!File.Exists(path))
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }
            FileInfo file = new FileInfo(path);
            if (file.Length == 0)
            {
                PostFileEmptyErrorMsg(path);
                return false;
            }

            // Reset before the import. ImportTraceString and every ReadAndConvert task only ever
            // write false to it, so any failure survives to the return value.
            noError = true;
            ImportTraceString(index - 1, path);

            return noError;
        }

        protected override void WriteFileHeaders(TextWriter tw)
        {
            // Five lines: a fixed first line, the three data header lines from _header and a blank
            // separator.
            string header = "AllTrace";

            tw.WriteLine(header);
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
            tw.WriteLine("");
        }

        #region Private Declerations

        /// <summary>
        /// Backed-up segment count per trace, written by ImportTraceString and put back by
        /// RestoreTraces.
        /// </summary>
        private int[] m_storeCurrentSepment = new int[] { 1, 1, 1 };
        private string m_mainVersion = null;
        private double m_subVersion = 0;
        /// <summary>
        /// Import status shared by ImportTraceString and the concurrent ReadAndConvert tasks.
        /// </summary>
        bool noError = true;

        ITimeParameter m_xRefLevel;
        ITimeParameter m_xScalePerDiv;
        IIntParameterArray m_currentSegment;

        // -------------------- Trace Data -----------------------
        private ArraySegmentEx<float>[] m_storeTraceData;

        /// <summary>
        /// The backup must come before DoStop and ClearTraces so RestoreTraces can put the old
        /// traces back on a rejected file. It stays valid only until the buffers are resized and
        /// filled further down.
        /// </summary>
        private void ImportTraceString(int index, string path)
        {
            IBooleanParameter _dirtyMarker = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            IIntParameter m_totalSegment = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            if (_dirtyMarker.Value == false)
                _dirtyMarker.Value = true;
            
            // backup
            for (int k = 0; k < DanMeasurement.TRACE_NUM; k++)
            {
                ListValueUtil.Copy<float, float>(m_resultTraceArray[k].Value, m_storeTraceData[k]);
                m_storeCurrentSepment[k] = m_currentSegment[k].Value;
            }
            Thread.Sleep(100);			// in case of right timing

            m_meas.DoStop();
            m_meas.ClearTraces();
            
            {
                int lineCount = 0;
                string strLine;
                using (StreamReader r = new StreamReader(path, Encoding.ASCII))
                {
                    while ((strLine = r.ReadLine()) != null)
                    {
                        lineCount++;
                        if (lineCount == 3 && strLine.Length >= 7)
                        {
                            m_mainVersion = strLine.Substring(0, 1);
                            m_subVersion = Convert.ToDouble(strLine.Substring(2, 5), System.Globalization.CultureInfo.InvariantCulture);
                        }
                        if (lineCount == 8)
                        {
                            string[] s4 = strLine.Split(',');
                            if (s4.Length > 1)
                                m_yAxisUnit.Value = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(s4[1].Trim()); //"Y Axis Unit"
                        }
                    }
                }

                // Backwards Compatibility Feature
                if ((lineCount - 11) > m_totalSegment.Value + 1)
                {
                    // lineCount - 11 is the number of data rows; more than totalSegment + 1 rows
                    // can't fit the trace. Example: totalSegment 8000 rejects any file longer than
                    // 8012 lines.
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(ScpiStatusNumber.DataOutOfRange, ApplicationResourceHelper.GetResourceManager(CommonResources.cUnsupportedFileFormatDueToIncompatibleVersioning), CommonResources.cUnsupportedFileFormatDueToIncompatibleVersioning);
                    RestoreTraces();
                    noError = false;
                    return;
                }
                else if (lineCount <= 11)
                {
                    // At most 11 lines means header and column line only, with no data row.
                    PostFileEmptyErrorMsg(path);
                    RestoreTraces();
                    noError = false;
                    return;
                }

                for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
                {
                    // Each buffer now holds totalSegment + 1 points preset to -1000 dBm. Points
                    // the file doesn't cover, and every trace other than 0 and 1, keep that value.
                    // The backup is lost from here on.
                    m_storeTraceData[i].Resize(m_totalSegment.Value + 1);
                    ListValueUtil.Fill(m_storeTraceData[i], -1000.0f);
                }

                {
                    int TotalPtsSA = m_totalSegment.Value;
                    int techCout = System.Environment.ProcessorCount;
                    Task<int>[] taskArray = new Task<int>[techCout];

                    for (int i = 0; i < techCout; i++)
                    {
                        taskArray[i] = new Task<int>(ReadAndConvert, new Tuple<string,
                            int, int, int, int, bool, int>(path, 12 + i,
                            techCout,
                             TotalPtsSA - i,
                            TotalPtsSA - lineCount + 11 + TotalPtsSA,
                            (m_mainVersion == "A" && m_subVersion < 16) ?
                            false : true,
                            TotalPtsSA + 1));
                        taskArray[i].Start();
                    }

                    // Every task must finish before the buffers or the task results are read.
                    Task.WaitAll(taskArray);
                    // Each task returns the lines it consumed, which equals the file's total only
                    // for tasks that reached end of file, so the maximum is kept.
                    for (int i = 0; i < techCout; i++)
                    {
                        if (lineCount < taskArray[i].Result)
                            lineCount = taskArray[i].Result;
                    }
        
                    for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
                    {
                        // The segment count becomes rows + 1, the value DoExport uses to decide
                        // how many points to write.
                        m_currentSegment[i].Value = lineCount - 10;// One-older Compatibility
                        // Both result parameters are replaced from the buffers, including the
                        // -1000 dBm fill.
                        m_resultTraceArray[i].Value = ListValueUtil.GetSAListValue(m_storeTraceData[i]);
                    }
                }
            }
            
        }

        /// <summary>
        /// Task body for one stride of rows. Tuple items are path, first line to read, stride,
        /// start index, the lastIndex term, direction flag and trace size.
        /// </summary>
        private int ReadAndConvert(object arg)
        {
            Tuple<string, int, int, int, int, bool, int> param = (Tuple<string,
                            int, int, int, int, bool, int>)arg;
            string path = param.Item1;
            int firstLineToRead = param.Item2;
            int increment = param.Item3;
            int firstIndex = param.Item4;
            int lastIndex = param.Item5;
            bool dir = param.Item6;
            int traceSize = param.Item7;
            // Forward start is lastIndex - firstIndex + 1, which for task i works out to T - D + 1
            // + i. In reverse mode the start stays T - i.
            if (dir)
                firstIndex = lastIndex - firstIndex + 1;
            
            int lineCount = 0;
            using (StreamReader r = new StreamReader(path, Encoding.ASCII))
            {
                bool isfinish = false;

                //read the irrelevant lines
                for (int iPts = 1; iPts <= firstLineToRead - 1; ++iPts)
                {
                    if (r.ReadLine() != null)
                        ++lineCount;
                    else
                    {
                        isfinish = true;
                        break;
                    }
                }
                AssertUtil.DebugAssert("ReadAndConvert", 
                    lineCount ==  firstLineToRead- 1, 
                    string.Format("lineCount({0}) must be equal to firstLineToRead({1}) - 1", lineCount, firstLineToRead));

                //read the file
                char[] charSeparator = new char[] { ',' };
                string strLine;

                while (!isfinish)
                {
                    if ((strLine = r.ReadLine()) != null)
                        ++lineCount;
                    else
                    {
                        isfinish = true;
                        break;
                    }
                    string[] s = strLine.Split(charSeparator);
                    double dbuvPeak;
                    double dbuvQuasiPeak;
                    // A row stops this task when its target index is outside 0..traceSize - 1, it
                    // has fewer than three fields, or either value fails to parse. noError is
                    // cleared, rows already written stay, and other tasks keep going.
                    if (firstIndex < 0 || firstIndex >= traceSize || s.Length < 3 ||
                        !Double.TryParse(s[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.NumberFormatInfo.InvariantInfo, out dbuvPeak) ||
                        !Double.TryParse(s[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.NumberFormatInfo.InvariantInfo, out dbuvQuasiPeak))
                    {
                        noError = false;
                        isfinish = true;
                        break;
                    }

                    // Column 1 goes to trace 0 (Peak) and column 2 to trace 1 (Quasi Peak),
                    // converted from dBuV to dBm at the current impedance.
                    double dbmPeak = ConvertAmplitudeAndPower.DbuvToDbm(dbuvPeak, m_impedance.Value);
                    double dbmQuasiPeak = ConvertAmplitudeAndPower.DbuvToDbm(dbuvQuasiPeak, m_impedance.Value);

                    m_storeTraceData[0][firstIndex] = (float)dbmPeak;
                    m_storeTraceData[1][firstIndex] = (float)dbmQuasiPeak;

                    //read the useless lines
                    for (int iPts = 1; iPts < increment; ++iPts)
                    {
                        if (r.ReadLine() != null)
                            ++lineCount;
                        else
                        {
                            isfinish = true;
                            break;
                        }
                    }
                    if (dir)
                        firstIndex += increment;
                    else
                        firstIndex -= increment;
                }
            }

            // Counts skipped lines too, so a task that reached end of file reports the file's
            // total line count.
            return lineCount;
            
        }

        private void PostFileEmptyErrorMsg(string path)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.MassStorageError, ApplicationResourceHelper.GetResourceManager(CommonResources.cFileIsEmpty), CommonResources.cFileIsEmpty, path);
        }

        /// <summary>
        /// Puts the backed-up segment counts and trace data back into the result parameters.
        /// </summary>
        private void RestoreTraces()
        {
            for (int k = 0; k < DanMeasurement.TRACE_NUM; k++)
            {
                m_currentSegment[k].Value = m_storeCurrentSepment[k];
                m_resultTraceArray[k].Value = ListValueUtil.GetSAListValue(m_storeTraceData[k]);
            }
        }

        #endregion
    }
}
