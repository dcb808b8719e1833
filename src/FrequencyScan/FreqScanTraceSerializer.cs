/*
 * Writes frequency scan traces to CSV files and reads them back. Export writes the base header
 * block, a block of scan settings, one row per scan range and a DATA section, with values
 * converted from stored dBm into the current Y-axis unit. Import checks the file, takes a version
 * from its third line to locate rows, and requires the point count and first and last frequencies
 * to match the scan table. It then reads the settings and splits the data rows across parallel
 * tasks that convert values to dBm into a shared segment buffer. ImportTraceString must fill
 * m_lines and the import fields before ReadAndConvert or CheckImportParametersChanged use them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using static BriroDor.Application.ApplicationResourceHelper;
using BriroDor.Application.ResourceCatalog.files.Common;



namespace BriroDor.Measurements.FrequencyScan
{
    public class FreqScanTraceSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// An empty key array is passed to the base, so no signal-list keys are attached to trace
        /// files.
        /// </summary>
        static private string[] m_signalListKeys = new string[] { };

        /// <summary>
        /// DoExport sets this flag before it writes anything, and WriteFileHeaders reads it to
        /// choose the first header line.
        /// </summary>
        private bool m_allTrace = false;
        /// <summary>
        /// This holds the outcome of the last ImportTraceString call, and DoImport returns it.
        /// </summary>
        private bool m_noError = true;

        private FreqScanMeasurement m_freqScanMeas;
        private IMessageService m_msgService;

        /// <summary>
        /// Export index 4 selects all three traces; indices 1 to 3 select a single trace.
        /// </summary>
        private const int m_allTracesIndex = 4;

        /// <summary>
        /// These labels form the first CSV column of the settings block, but import locates
        /// settings by fixed line position, not by label.
        /// </summary>
        private const string m_preselectorLbl = "Preselector";
        private const string m_scanTypeLbl = "Scan Type";
        private const string m_numberOfScansLbl = "Number of scans";
        private const string m_yAxisUnitLbl = "Y Axis Unit";
        private const string m_refLevelOffsetLbl = "Ref Level Offset";
        private const string m_couplingLbl = "Coupling";
        private const string m_inputZCorrectionLbl = "Input Z Correction";

        // Import Parameters
        private IListParameterArray m_resultTraceArray = null; //List<double>[3]
        /// <summary>
        /// These are the shared X values (frequencies) for every trace; import requires each data
        /// row's first column to match them as a round-trip string.
        /// </summary>
        private SAListParameter<double> m_traceX = null;
        /// <summary>
        /// This holds one detector per trace, indexed 0 to 2.
        /// </summary>
        private IEnumParameterArray m_traceDet = null;

        // Export Parameters
        private IBooleanParameter m_preselector = null;
        private IEnumParameter m_scanType = null;
        private IIntParameter m_numOfScans = null;
        private IAmplitudeUnitParameter m_yAxisUnit = null;
        private IRelativeAmplitudeParameter m_refLevelOffset = null;
        private IEnumParameter m_coupling = null;
        private IImpedanceParameter m_impedance = null;

        /// <summary>
        /// These values are parsed from the settings block and compared against live parameters;
        /// apart from the detector and the old-format reference offset, they are not written to the
        /// live parameters.
        /// </summary>
        private bool m_importPreselector;
        private ScanType m_importScanType;
        private int m_importNumOfScans;
        private double m_importRefLevelOffset;
        private InputCoupling m_importCoupling;
        /// <summary>
        /// These are standalone parameter objects, so the dBm conversion helpers can take the
        /// file's unit and impedance in the same form as the live parameters.
        /// </summary>
        private IImpedanceParameter m_importImpedance;
        private IAmplitudeUnitParameter m_importYAxisUnit;

        /// <summary>
        /// The main version is the first character of the third file line; the sub-version is the
        /// five characters from position 2, parsed with the invariant culture. For example,
        /// "A,18.00" gives "A" and 18.0.
        /// </summary>
        private string m_mainVersion;
        private double m_subVersion;
        /// <summary>
        /// This regex splits on commas plus any surrounding whitespace, so "1.5 , -20" yields "1.5"
        /// and "-20".
        /// </summary>
        private Regex m_splitter;
        /// <summary>
        /// These are the lines of the file being imported; the ReadAndConvert tasks only read this
        /// array, concurrently.
        /// </summary>
        private string[] m_lines;

        public FreqScanTraceSerializer(object measSyncRoot, DataDictionary data,
            string appName, string measName, IMeasurement theMeas)
            : base(measSyncRoot, m_signalListKeys, data, appName, measName)
        {
            m_freqScanMeas = theMeas as FreqScanMeasurement;
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
            m_splitter = new Regex(@"\s*,\s*");

            _fileHeader.FileType = "Trace";
            _fileExtension = "csv";
            _fileNameFilter = "Trace(*.csv)|*.csv";
            _filePrefix = "Trace";
            // The default folder path is built as appName\data\measName\Traces.
            _initialDirectory = appName + "\\data\\" + measName + "\\Traces";
            _importable = true;

            m_traceX = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            m_resultTraceArray = _dataDictionary.SafeGet<IListParameterArray>(NameStrings.SpectrumTraceArray);
            m_traceDet = _dataDictionary.SafeGet<IEnumParameterArray>("Detector");
            m_preselector = _dataDictionary.SafeGet<IBooleanParameter>("EMIPreselectorState");
            m_scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_numOfScans = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumberOfScans);
            m_yAxisUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>(m_yAxisUnitLbl);
            m_refLevelOffset = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_coupling = _dataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");

            // These are fresh parameter objects, kept separate from the dictionary, that receive
            // unit and impedance values parsed from files.
            m_importImpedance = new ImpedanceParameter();
            m_importYAxisUnit = new AmplitudeUnitParameter((EnumDisplayNameDelegate)null);
        }

        protected override void AddResults()
        {   //no Results Data to save for Frequency Scan meas
            return;
        }

        protected override bool DoExport(string path, int index)
        {
            // Both locks are held for the whole write, so the settings, range table and trace
            // arrays are all read from one consistent state.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    m_allTrace = index == m_allTracesIndex;

                    // Passing false overwrites any existing file at the path.
                    var streamWriter = new StreamWriter(path, false);
                    ConstructJustHeadersAndParams(streamWriter);

                    streamWriter.WriteLine("");

                    streamWriter.WriteLine(m_preselectorLbl + "," + (m_preselector.Value ? "On" : "Off"));
                    // Swept is written as "Smooth" and every other scan type as "Discrete"; import
                    // maps "Smooth" back to Swept and anything else to Stepped.
                    streamWriter.WriteLine(m_scanTypeLbl + "," + ((ScanType)m_scanType.Value == ScanType.Swept ? "Smooth" : "Discrete"));
                    streamWriter.WriteLine(m_numberOfScansLbl + "," + m_numOfScans.Value);
                    streamWriter.WriteLine(m_yAxisUnitLbl + "," + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yAxisUnit));
                    // The " dB" suffix is stripped on import by splitting on the space.
                    streamWriter.WriteLine(m_refLevelOffsetLbl + ',' + m_refLevelOffset.Value + " dB");
                    streamWriter.WriteLine(m_couplingLbl + ',' + m_coupling.Value);
                    streamWriter.WriteLine(m_inputZCorrectionLbl + ',' + m_impedance.Value + " ohm");

                    streamWriter.WriteLine("");

                    // There is one row per scan range; the loop is bounded by RangeRBW's length,
                    // so the start, stop and points arrays must be at least that long.
                    streamWriter.WriteLine("Start Frequency, Stop Frequency, RBW, Scan Points");
                    for (int i = 0; i < m_freqScanMeas.ResultTraceHolder.RangeRBW.Length; i++)
                    {
                        streamWriter.WriteLine(
                            m_freqScanMeas.ResultTraceHolder.RangeStartFreq[i] + ","
                            + m_freqScanMeas.ResultTraceHolder.RangeStopFreq[i] + ","
                            + m_freqScanMeas.ResultTraceHolder.RangeRBW[i] + ","
                            + m_freqScanMeas.ResultTraceHolder.RangePoints[i]
                            );
                    }

                    streamWriter.WriteLine("");
                    streamWriter.WriteLine("DATA");

                    // The all-traces layout has a trace header row, a row of three detectors, then
                    // the X value plus three converted values per point.
                    if (index == m_allTracesIndex)
                    {
                        streamWriter.WriteLine("Trace,1,2,3");
                        streamWriter.WriteLine("Detector," + m_traceDet[0].Value + "," + m_traceDet[1].Value + "," + m_traceDet[2].Value);

                        for (int i = 0; i < m_traceX.Value.Length; i++)
                        {
                            var timeStamp = m_traceX.Value[i].ToString();
                            var value1 = YAxisConversion.ConvertFromDbm(Convert.ToDouble(m_resultTraceArray[0].Value[i]), m_yAxisUnit, m_impedance);
                            var value2 = YAxisConversion.ConvertFromDbm(Convert.ToDouble(m_resultTraceArray[1].Value[i]), m_yAxisUnit, m_impedance);
                            var value3 = YAxisConversion.ConvertFromDbm(Convert.ToDouble(m_resultTraceArray[2].Value[i]), m_yAxisUnit, m_impedance);


                            streamWriter.Write(timeStamp + ',');
                            streamWriter.Write(value1 + ",");
                            streamWriter.Write(value2 + ",");
                            streamWriter.WriteLine(value3);
                        }
                    }
                    else
                    {   // Individual Trace
                        // Here index is the 1-based trace number, so index - 1 addresses the
                        // detector and trace arrays.
                        streamWriter.WriteLine("Trace," + index);
                        streamWriter.WriteLine($"Detector,{m_traceDet[index - 1].Value}");
                        // Data rows
                        for (int i = 0; i < m_traceX.Value.Length; i++)
                        {
                            // The "R" round-trip format keeps the exact text that ReadAndConvert
                            // later compares against m_traceX with ToString("R").
                            var timeStamp = ((double)m_traceX.Value[i]).ToString("R");
                            var value = YAxisConversion.ConvertFromDbm(Convert.ToDouble(m_resultTraceArray[index - 1].Value[i]), m_yAxisUnit, m_impedance);

                            streamWriter.Write(timeStamp + ',');
                            streamWriter.WriteLine(value);
                        }
                    }
                    streamWriter.Close();
                }
            }
            // Export reports success whenever it gets this far.
            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // A missing file or a zero-length file is reported and rejected before any parsing.
            if (!File.Exists(path))
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }

            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Length == 0)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.MassStorageError,
                    GetResourceManager(CommonResources.ERR_BadInputFile),  CommonResources.ERR_BadInputFile, new []{ path });
                return false;
            }

            // The whole file is read as ASCII into one string and parsed from memory.
            var streamReader = new StreamReader(path, Encoding.ASCII);

            // The 1-based trace number is converted to the 0-based index used by the trace,
            // detector and update arrays.
            ImportTraceString(index - 1, streamReader.ReadToEnd(), warnings);

            streamReader.Close();
            streamReader.Dispose();

            // Success depends on the flag that ImportTraceString sets on every path that returns
            // normally.
            return m_noError;
        }

        protected override void WriteFileHeaders(TextWriter tw)
        {
            // ImportTraceString accepts only a first line equal to "trace", ignoring case, so a
            // file headed "AllTrace" fails that check.
            string traceType = m_allTrace ? "AllTrace" : "Trace";
            tw.WriteLine(traceType);
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        private void ImportTraceString(int index, string text, List<IRecallWarning> warnings)
        {
            var updateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            var displayArray = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            var selectedTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            var totalNumberOfPointsParam = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TotalRangePoints);
            double[] fileRangeRbw = null;
            int[] fileRangePoints = null;

            // Lines are split only on CRLF, and a trailing CRLF leaves a final empty element that
            // later counts exclude.
            m_lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            if (m_lines[0].ToLower() != "trace")
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.MassStorageError,
                    GetResourceManager(CommonResources.ERR_InvalidTraceFileContents), CommonResources.ERR_InvalidTraceFileContents);
                m_noError = false;
                return;
            }

            m_mainVersion = m_lines[2].Substring(0, 1);
            m_subVersion = Convert.ToDouble(m_lines[2].Substring(2, 5), System.Globalization.CultureInfo.InvariantCulture);

            int firstDataRow = m_mainVersion == "A" && m_subVersion < 8.5 ? 11 : 16;

            int rangeRowLen = 3;
            bool hasRangeRow = false;

            if (m_mainVersion == "A" && m_subVersion >= 18)
            {
                hasRangeRow = true; //added scan range info in saved trace file
                int rowIndex = 15;
                for (; rowIndex < 25; rowIndex++)
                {
                    if (m_lines[rowIndex] == "") break;
                    rangeRowLen++;
                }
                // modify first data row index
                firstDataRow += rangeRowLen;
            }

            int numberOfDataRows = m_lines.Length - firstDataRow - 1;

            // exit if 1. numberOfDataRows changed; or 2. loaded scan range is different from current scan table 
            if (RangeUtilities.GetScanTableTotalPoints(_dataDictionary) != numberOfDataRows
                || Convert.ToDouble(m_splitter.Split(m_lines[firstDataRow].Trim())[0]) != m_freqScanMeas.GetScanTableLowestFreq()
                || Convert.ToDouble(m_splitter.Split(m_lines[m_lines.Length - 2].Trim())[0]) != m_freqScanMeas.GetScanTableHighestFreq()
                )
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.DataOutOfRange,
                    GetResourceManager(CommonResources.ERR_InvalidScanTable), CommonResources.ERR_InvalidScanTable);
                m_noError = false;
                return;
            }

            m_freqScanMeas.UpdateScanTableToResultHolder(false);  // Sync result holder from table only. Do NOT append.

            // The old layout supplies only the Y-axis unit, the reference offset and the detector.
            // The offset is written straight to the live parameter rather than to an import field.
            if (m_mainVersion == "A" && m_subVersion < 8.5)
            {
                // For old version trace file, only ref level offset, detector can be imported
                String[] yAxisUnit = m_splitter.Split(m_lines[5].Trim());  //Y-axis unit
                m_importYAxisUnit.Value = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(yAxisUnit[1]);

                String[] refOffsetVals = m_splitter.Split(m_lines[6].Trim());  //Rel A Ref Lvl
                m_refLevelOffset.Value = Convert.ToDouble(refOffsetVals[1]);

                String[] detectorVals = m_splitter.Split(m_lines[10].Trim());  //Detector
                // The detector name is parsed ignoring case, and an unknown name throws from
                // Enum.Parse.
                m_traceDet[index].Value = (Detector)Enum.Parse(typeof(Detector), detectorVals[1], true);
            }
            else
            {
                // Preselector
                String[] preselectVals = m_splitter.Split(m_lines[5].Trim());
                // Any value other than exactly "On" counts as off.
                m_importPreselector = preselectVals[1] == "On" ? true : false;

                // Scan Type: Smooth, Discrete
                String[] scanType = m_splitter.Split(m_lines[6].Trim());
                m_importScanType = scanType[1] == "Smooth" ? ScanType.Swept : ScanType.Stepped;

                // Number Of Scans
                String[] numbersOfScans = m_splitter.Split(m_lines[7].Trim());
                // The count is parsed as a 16-bit integer, so a value outside that range throws.
                m_importNumOfScans = Convert.ToInt16(numbersOfScans[1]);

                // Y-axis unit
                String[] yAxisUnit = m_splitter.Split(m_lines[8].Trim());
                m_importYAxisUnit.Value = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(yAxisUnit[1]);

                // Ref Level Offset
                String[] refOffsetVals = m_splitter.Split(m_lines[9].Trim());
                // Only the number before the first space is kept, which drops the " dB" suffix
                // written by export.
                m_importRefLevelOffset = Convert.ToDouble(refOffsetVals[1].Split(new char[] { ' ' })[0]);

                // Input Coupling
                String[] inputCoupling = m_splitter.Split(m_lines[10].Trim());
                // Only "AC" selects AC coupling; any other text maps to DC.
                m_importCoupling = inputCoupling[1] == InputCoupling.AC.ToString() ? InputCoupling.AC : InputCoupling.DC;

                // Input Z Correction: 50, 75
                String[] inputZCorrection = m_splitter.Split(m_lines[11].Trim());
                // The " ohm" suffix is dropped the same way, and the number is parsed as a 16-bit
                // integer.
                m_importImpedance.Value = Convert.ToInt16(inputZCorrection[1].Split(new char[] { ' ' })[0]);

                // This comparison must run after every import field above is filled.
                CheckImportParametersChanged();

                String[] detectorVals = !(hasRangeRow) ? m_splitter.Split(m_lines[15].Trim()) : m_splitter.Split(m_lines[(15 + rangeRowLen)].Trim()); //Detector
                m_traceDet[index].Value = (Detector)Enum.Parse(typeof(Detector), detectorVals[1], true);
            }

            if (hasRangeRow)
            {
                // There are rangeRowLen - 2 range rows, matching the count from the loop above,
                // and the RBW and points come from columns 2 and 3.
                fileRangeRbw = new double[rangeRowLen - 2];
                fileRangePoints = new int[rangeRowLen - 2];

                for (int i = 0; i < (rangeRowLen - 2); i++)
                {
                    if (m_lines[(14 + i)] == "") break;
                    String[] vals = m_splitter.Split(m_lines[(14 + i)].Trim());
                    fileRangeRbw[i] = Convert.ToDouble(vals[2]);
                    fileRangePoints[i] = Convert.ToInt32(vals[3]);
                }
            }
            else
            {
                // Files without range rows reuse copies of the current holder's range arrays, so
                // later assigning them to the recall holder shares no array with the result
                // holder.
                fileRangeRbw = (double[])m_freqScanMeas.ResultTraceHolder.RangeRBW.Clone();
                fileRangePoints = (int[])m_freqScanMeas.ResultTraceHolder.RangePoints.Clone();
            }

            // The buffer is sized to the row count before the tasks start, because each task
            // writes into it by index.
            m_freqScanMeas.SrcArraySeg.Resize(numberOfDataRows);
            // One task is created per logical processor, and the rows are interleaved among them.
            int maxTaskCount = Environment.ProcessorCount;
            var tasks = new System.Threading.Tasks.Task<bool>[maxTaskCount];
            bool noException = true;

            for (int eachTask = 0; eachTask < maxTaskCount; ++eachTask)
            {
                var burden = eachTask + firstDataRow;

                var task = new System.Threading.Tasks.Task<bool>(
                    this.ReadAndConvert,
                    new Tuple<int, int, int, int>(  // eachTask, startIndex, stepLength, outerLength
                        eachTask,
                        burden,
                        maxTaskCount,
                        m_lines.Length - 1
                    )
                );

                task.Start();
                tasks[eachTask] = task;
            }

            System.Threading.Tasks.Task.WaitAll(tasks);

            // A single task that hits a frequency mismatch makes the whole import fail.
            for (int eachCheck = 0; eachCheck < maxTaskCount; ++eachCheck)
            {
                if (!tasks[eachCheck].Result) noException = false;
            }

            if (noException)
            {
                // The trace's update flag is made true before the new values are stored, and it is
                // switched off again after decimation.
                if (!updateArray[index].Value) updateArray[index].Value = true;
                m_resultTraceArray[index].Value = ListValueUtil.GetSAListValue(m_freqScanMeas.SrcArraySeg);

                m_freqScanMeas.ResultTraceHolder.ValidTotalNumberOfPoints = m_freqScanMeas.SrcArraySeg.Length;
                m_freqScanMeas.ResultTraceHolder.TotalNumberOfPoints = m_freqScanMeas.SrcArraySeg.Length;
                // The trace-state array is created on first use with one entry per trace.
                if (m_freqScanMeas.ResultTraceHolder.TraceState == null)
                {
                    m_freqScanMeas.ResultTraceHolder.TraceState = new bool[3];
                }
                m_freqScanMeas.ResultTraceHolder.TraceState[index] = true;
                // The same converted buffer is also copied into this trace's segment array.
                m_freqScanMeas.SrcArraySeg.CopyTo(m_freqScanMeas.TraceSegmentArray[index]); //Result trace 1-3

                // The recall holder receives the file's range RBW and points, or the cloned
                // current ones for files without range rows.
                if ((fileRangeRbw != null) && (fileRangePoints != null))
                {
                    m_freqScanMeas.RecallTraceHolder.RangeRBW = fileRangeRbw;
                    m_freqScanMeas.RecallTraceHolder.RangePoints = fileRangePoints;
                }

                //need to check Y-axis of current trace and loading file to see if there is PerMHz mismatch
                //Add warnings if there is a roundtrip conversion mismatch/loss
                if (PerMHzUtilities.PerMHzConversionNeeded(m_yAxisUnit.Value, m_importYAxisUnit.Value))
                {
                    // A recall warning is added only for files without range rows, but the PerMHz
                    // adjustment runs whenever the file's unit and the current unit need it.
                    if (!hasRangeRow)
                    {
                        PerMHzUtilities.AddFileRecallWarning(warnings);
                    }
                    m_freqScanMeas.DoPerMHzAdjustOnRecallTrace(index);
                }

                m_freqScanMeas.DecimateIfNeeded(index);
                updateArray[index].Value = false;
                // The display flag is cleared and then set, so it ends true whatever it was
                // before, and selectedTrace switches to the 1-based trace number.
                displayArray[index].Value = false;
                displayArray[index].Value = true;
                selectedTrace.Value = index + 1;
                m_noError = true;
                m_freqScanMeas.ResultsUpdated = true;
                m_freqScanMeas.ResultDrawn = true;
            }
            else
            {
                // A frequency mismatch during row conversion is reported with the same
                // invalid-scan-table error as the earlier range check.
                m_msgService.PostErrorMsg(ScpiStatusNumber.DataOutOfRange,
                    GetResourceManager(CommonResources.ERR_InvalidScanTable), CommonResources.ERR_InvalidScanTable);
                m_noError = false;
            }
        }

        private bool ReadAndConvert(object arg)
        {
            // The tuple carries the task number, the first line to read, the step between this
            // task's lines, and the end bound.
            var param = (Tuple<int, int, int, int>)arg;
            int eachTask = param.Item1;
            int startIndex = param.Item2;
            int stepLength = param.Item3;
            int outerLength = param.Item4;

            int eachPoint = startIndex;
            int runner = 0;

            while (eachPoint < outerLength)
            {
                // Line startIndex + j*step maps to point eachTask + j*step, which is the 0-based
                // data row. For example, task 1 with step 4 fills points 1, 5, 9 and so on, so
                // tasks never write the same slot.
                runner = eachPoint - startIndex + eachTask;  // trace index

                String[] vals = m_splitter.Split(m_lines[eachPoint].Trim());
                // The X column must match the current X value's round-trip text exactly; the first
                // mismatch ends this task with false and leaves its remaining points unwritten.
                if (m_traceX.Value[runner].ToString("R") == vals[0])
                {
                    // Column 1 is converted from the file's Y-axis unit and impedance back to dBm,
                    // then stored as a float.
                    double yForDB = YAxisConversion.ConvertToDbm(Convert.ToDouble(vals[1]), m_importYAxisUnit.Value, m_importImpedance);
                    m_freqScanMeas.SrcArraySeg[runner] = (float)yForDB;
                }
                else
                {
                    return false;
                }
                eachPoint += stepLength;
            }

            return true;
        }

        /// <summary>
        /// Checks if the parameters read from the trace file differ from the current settings.
        /// If yes, the graph is marked as dirty.
        /// </summary>
        private void CheckImportParametersChanged()
        {
            // The Y-axis unit is not compared here; a unit difference is handled after the data
            // load through the PerMHz check.
            if (m_importPreselector != m_preselector.Value ||
                m_importScanType != (ScanType)m_scanType.Value ||
                m_importNumOfScans != m_numOfScans.Value ||
                m_importRefLevelOffset != m_refLevelOffset.Value ||
                m_importCoupling != (InputCoupling)m_coupling.Value ||
                m_importImpedance.Value != m_impedance.Value)

            {
                m_freqScanMeas.TurnOnGraphDirtyMarker();
            }
        }
    }
}
