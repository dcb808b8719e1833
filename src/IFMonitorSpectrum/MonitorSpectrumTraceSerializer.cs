/*
 * Saves the monitor-spectrum traces to a CSV file and loads a single trace back from one. Export
 * holds the measurement lock and then the data lock. It writes the shared header block, then a
 * fixed run of measurement settings, then a DATA section with one row per X point, holding either
 * one trace or all three. Import reads the whole file and finds the settings and data by fixed
 * line positions. It rejects the file if the first line is not the trace tag, or if the point
 * count or X values differ from the current trace; otherwise it writes the converted amplitudes
 * into the chosen result trace. The outcome of the last import is kept in noError, and the two
 * retrieve buffers get their capacity through an array manager observer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MacUtilities;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.SA.Hooks;
using DisplayNames = BriroDor.Measurements.Lte.DisplayNames;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class MonitorSpectrumTraceSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Set with an as-cast, so it is null unless the measurement passed in is a
        /// MonitorSpectrumMeasurement; import and the dirty-marker check call it without testing
        /// for null.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;
        /// <summary>
        /// X values of the current trace; its length sets how many rows export writes and how many
        /// data lines an import must carry.
        /// </summary>
        private SAListParameter<double> m_traceX;
        /// <summary>
        /// The three result traces, indexed 0 to 2 and held in dBm; export converts them out of
        /// dBm, and import replaces one element.
        /// </summary>
        private SAListParameterArray<float> m_resultTraceArray;
        /// <summary>
        /// True only while DoExport runs with index 4; WriteFileHeaders reads it to choose the
        /// first-line tag.
        /// </summary>
        private bool allTrace = false;

        // data constants for csv files - the SA supports 3 traces and "AllTrace" tag
        private const string csvKeyCSVTrace = "Trace";
        /// <summary>
        /// Tag written on all-trace exports; import compares the first line only against
        /// csvKeyCSVTrace, so files that start with this tag are refused.
        /// </summary>
        private const string csvKeyCSVAllTrace = "AllTrace";
        private const string csvKeyDetector = "Detector";

        /// <summary>
        /// Value that DoImport returns; any rejection inside ImportTraceString sets it false, and
        /// only a completed import sets it true again.
        /// </summary>
        bool noError = true;
        /// <summary>
        /// Buffers that hold the parsed X values and amplitudes; each import resizes them to the
        /// point count, within the capacity reserved in OnAllocateArraySegments.
        /// </summary>
        private ArraySegmentEx<double> retrievedTraceX = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> retrievedTraceData = new ArraySegmentEx<float>();

        #region Constructor
        public MonitorSpectrumTraceSerializer(object measSyncRoot, DataDictionary data, string appName, string measName, IMeasurement theMeas)
            : base(measSyncRoot, m_signalListKeys, data, appName, measName)
        {
            m_meas = theMeas as MonitorSpectrumMeasurement;

            FileNameFilter = "Trace(*.csv)|*.csv";
            FileExtension = "csv";
            FilePrefix = "Trace";
            _fileHeader.FileType = "Trace";

            _importable = true;
            // For example, appName "App" and measName "Meas" give "App\data\Meas\Traces".
            this.InitialDirectory = appName + "\\data\\" + measName + "\\Traces";

            // Cache some data object pointers
            m_traceX = _dataDictionary.SafeGet<SAListParameter<double>>(NSCoreNames.NameStrings.TraceX);
            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(NSCoreNames.NameStrings.DataTrace);

            // Per-trace detector settings, indexed the same way as m_resultTraceArray.
            m_traceDet = _dataDictionary.SafeGet<IEnumParameterArray>(BriroDor.Names.BargraphDetector);
            m_preselector = _dataDictionary.SafeGet<IBooleanParameter>("EMIPreselectorState");
            // Looked up with the same label text that export writes in front of the unit value.
            m_yAxisUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>(m_yAxisUnitLbl);
            m_refLevelOffset = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_coupling = _dataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            _rbw = _dataDictionary.SafeGet<IFrequencyParameter>(DC.NameStrings.IFRBW);

            // The observer fires OnAllocateArraySegments, which reserves capacity for the import
            // buffers.
            m_arrManObserver = new ArrayManagerObserver();
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;

            // Separate parameter object that holds the impedance parsed from a file, so it can be
            // compared with m_impedance.
            m_importImpedance = new ImpedanceParameter();

        }
        #endregion

        #region IDataSerializer
        /// <summary>
        /// Nothing is added here; DoExport writes every result line itself.
        /// </summary>
        protected override void AddResults() { /* Do nothing */ }
        #endregion

        #region DoExport

        /// <summary>
        /// Index 1 to 3 exports that trace only, and index 4 exports all three; the method returns
        /// true on every path that finishes.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            // Locks are always taken in this order, the measurement root first and then the data
            // root.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    if (index == 4)
                    {
                        allTrace = true;
                    }
                    else
                    {
                        allTrace = false;
                    }

                    // The second argument is false, so an existing file at path is overwritten
                    // rather than appended to.
                    StreamWriter streamWriter = new StreamWriter(path, false);

                    // always export ALL headers & parameters
                    ConstructJustHeadersAndParams(streamWriter);

                    /////////////////////////////////////////////
                    //Add header and parameters specific to this measurement's csv file
                    streamWriter.WriteLine("");
                    // Import reads these settings lines back by position through the m_Lbl_*
                    // indexes, so their order must stay in step with those constants; the " dB"
                    // and " ohm" suffixes are removed on import by splitting at the space.
                    streamWriter.WriteLine(m_preselectorLbl + "," + (m_preselector.Value ? "On" : "Off"));
                    streamWriter.WriteLine(m_yAxisUnitLbl + "," + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yAxisUnit));
                    streamWriter.WriteLine(m_refLevelOffsetLbl + "," + m_refLevelOffset.Value + " dB");
                    streamWriter.WriteLine(m_couplingLbl + "," + m_coupling.Value);
                    streamWriter.WriteLine(m_inputZCorrectionLbl + "," + m_impedance.Value+ " ohm");
                    streamWriter.WriteLine(_rbwLbl + "," + _rbw.Value);
                    streamWriter.WriteLine("");

                    //throw in the actual trace(s) data
                    streamWriter.WriteLine("DATA");
                    // Same test as allTrace; this block writes the tag line "Trace,1,2,3" and then
                    // one detector per trace.
                    if (index == 4)
                    {
                        // Export All Traces
                        streamWriter.WriteLine(csvKeyCSVTrace + ",1,2,3");
                        streamWriter.WriteLine(
                                               csvKeyDetector + "," +
                                               m_traceDet[0].Value + "," +
                                               m_traceDet[1].Value + "," +
                                               m_traceDet[2].Value);
                        // Each row is X followed by the three converted values, for example
                        // "1000000,-50.2,-48.7,-51.0".
                        for (int i = 0; i < m_traceX.Value.Length; i++)
                        {
                            // Uses default formatting, while the single-trace branch uses the
                            // round-trip "R" format; import compares X values exactly against the
                            // current trace.
                            string xLine = m_traceX.Value[i].ToString();
                            // Each stored dBm value is converted to the current Y axis unit, using
                            // the current impedance.
                            string trace1Line = YAxisConversion.ConvertFromDbm((double)m_resultTraceArray[0].Value[i], m_yAxisUnit, m_impedance).ToString();
                            string trace2Line = YAxisConversion.ConvertFromDbm((double)m_resultTraceArray[1].Value[i], m_yAxisUnit, m_impedance).ToString(); ;
                            string trace3Line = YAxisConversion.ConvertFromDbm((double)m_resultTraceArray[2].Value[i], m_yAxisUnit, m_impedance).ToString(); ;
                            streamWriter.Write(xLine + ",");
                            streamWriter.Write(trace1Line + ",");
                            streamWriter.Write(trace2Line + ",");
                            streamWriter.WriteLine(trace3Line);
                        }
                    }
                    else
                    {
                        // Export just the specified Trace
                        streamWriter.WriteLine(csvKeyCSVTrace + "," + index);
                        // For index 2 this writes the detector of element 1, because trace numbers
                        // are 1-based and the arrays are 0-based.
                        streamWriter.WriteLine(
                                               csvKeyDetector + "," +
                                               m_traceDet[index - 1].Value
                                               );
                        for (int i = 0; i < m_traceX.Value.Length; i++)
                        {
                            string xLine = ((double)m_traceX.Value[i]).ToString("R");
                            string trace1Line = YAxisConversion.ConvertFromDbm((double)m_resultTraceArray[index - 1].Value[i], m_yAxisUnit, m_impedance).ToString(); ;
                            streamWriter.Write(xLine + ",");
                            streamWriter.WriteLine(trace1Line);
                        }
                    }
                    // Close flushes the buffered text to disk; the locks are released only after
                    // this.
                    streamWriter.Close();

                }
            }
            return true;
        }

        #endregion

        #region DoImport
        /// <summary>
        /// Index is a 1-based trace number and is passed on as index - 1; the result is false when
        /// the file is missing or empty, or when ImportTraceString rejects it.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            //returns false if any kind of error occurs; true otherwise
            StreamReader sr;
            FileInfo fi;
            // A missing file posts a file-not-found error, and nothing is changed.
            if (File.Exists(path) != true)
            {
                BriroDor.InstInterfaces.IMessageService _messageService = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                _messageService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }

            fi = new FileInfo(path);

            // A zero-length file posts an empty-container error before any parsing.
            if (fi.Length == 0)
            {
                BriroDor.InstInterfaces.IMessageService _messageService = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                _messageService.PostErrorMsg(
                    ScpiStatusNumber.MassStorageError,
                    ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.FileContainerIsEmpty),
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.FileContainerIsEmpty,
                    new object[] { path });
                return false;

            }
            else
            {
                // The file is read as ASCII and parsed from one string, so the whole text is held
                // in memory at once.
                sr = new StreamReader(path, Encoding.ASCII);
                if (sr == null)
                {
                    throw (new Exception("The specified file could not be opened."));
                }
            }

            // The reader is closed only after ImportTraceString returns.
            ImportTraceString(index - 1, sr.ReadToEnd(), warnings);
            sr.Close();
            sr.Dispose();

            return noError;

        }

        #endregion

        #region WriteFileHeader

        /// <summary>
        /// The first line is the tag, followed by three header lines taken from _header; DoExport
        /// sets allTrace before it writes the headers.
        /// </summary>
        protected override void WriteFileHeaders(TextWriter tw)
        {
            string tag;

            if (allTrace == true)
            {
                tag = csvKeyCSVAllTrace;
            }
            else
            {
                tag = csvKeyCSVTrace;
            }

            tw.WriteLine(tag);
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        #endregion
        #region Helper functions

        /// <summary>
        /// Index is 0-based here. The file is parsed by fixed line positions: the settings lines
        /// sit at m_Lbl_* indexes, the detector line is at offset2 - 2, and data runs from offset2
        /// - 1 to the last non-empty line.
        /// </summary>
        private void ImportTraceString(int index, string text, List<IRecallWarning> warnings)
        {
            IBooleanParameterArray traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            IBooleanParameterArray traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            IIntParameter selTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");

            // Splits on commas and absorbs any whitespace around them, so "On , x" yields "On" and
            // "x".
            Regex commaRegex = new Regex(@"\s*,\s*");
            Regex spaceRegex = new Regex(@"\s+");

            // Splits only on CRLF; the line break after the last row leaves an empty final
            // element, which the data loop skips.
            string[] splitData = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            string[] kvPair = commaRegex.Split(splitData[0].Trim());

            // The whole first line, lower-cased, must equal "trace"; an "AllTrace" file fails here
            // and posts a corrupt-file error.
            if (splitData[0].ToLower() != csvKeyCSVTrace.ToLower())
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(
                    ScpiStatusNumber.MassStorageError,
                    ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.FileIsCorrupt),
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.FileIsCorrupt);
                noError = false;
                return;
            }

            string platform;
            double version;
            bool pre7;
            int offset1, offset2, offset3;

            // Reads the third line: its first character, and five characters from position 2
            // parsed with invariant culture as a number.
            platform = splitData[2].Substring(0, 1);
            version = Convert.ToDouble(splitData[2].Substring(2, 5), System.Globalization.CultureInfo.InvariantCulture);
            // When the character is "A" and the number is at least 18.0, pre7 is true and the
            // layout moves down by one line, which is where the RBW line is read.
            pre7 = ((platform == "A") && (version >= 18.0)) ? true : false;
            offset1 = (pre7) ? 1 : 0;
            offset2 = 15 + offset1;
            offset3 = splitData.Length - offset2;

            // verify number of import trace points and number of current trace points are identical
            if (m_traceX.Value.Length != offset3)
            {
                // File has different number of points, 
                // Import data is not compatible with the current measurement
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(
                    ScpiStatusNumber.DataOutOfRange,
                    ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.RecallInvalidData),
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.RecallInvalidData);
                noError = false;
                return;
            }

            // Holds the Y unit read from the file, so amplitudes can be converted from the file's
            // unit.
            IAmplitudeUnitParameter importAmpUnit = new AmplitudeUnitParameter();

            // Each settings line is "label,value", and kvPair[1] is the value; anything other than
            // exactly "On" counts as off.
            kvPair = commaRegex.Split(splitData[m_Lbl_Preselector].Trim());
            m_importPreselector = kvPair[1] == "On" ? true : false;

            kvPair = commaRegex.Split(splitData[m_Lbl_YAxisUnit].Trim());
            importAmpUnit.Value = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(kvPair[1]);

            kvPair = commaRegex.Split(splitData[m_Lbl_RefLevelOffset].Trim());
            // Only the number before the space is kept, for example "-3.5 dB" gives -3.5.
            m_importRefLevelOffset = Convert.ToDouble(kvPair[1].Split(' ')[0]);
            
            kvPair = commaRegex.Split(splitData[m_Lbl_Coupling].Trim());
            // Any text other than the DC name is taken as AC.
            m_importCoupling = (kvPair[1] == InputCoupling.DC.ToString()) ? InputCoupling.DC : InputCoupling.AC;

            kvPair = commaRegex.Split(splitData[m_Lbl_InputZCorrection].Trim());
            // The impedance is parsed as a 16-bit integer from the text before " ohm".
            m_importImpedance.Value = Convert.ToInt16(kvPair[1].Split(' ')[0]);

            // The current RBW is used unless the file layout carries its own RBW line.
            _importRbw = _rbw.Value;
            if (pre7 == true)
            {
                kvPair = commaRegex.Split(splitData[m_Lbl_Rbw].Trim());
                _importRbw = Convert.ToDouble(kvPair[1]);
            }
 
            kvPair = commaRegex.Split(splitData[offset2 - 2].Trim());
            // Parsed without regard to case; a name that is not a Detector member throws rather
            // than posting an error.
            Detector importDetector = (Detector)Enum.Parse(typeof(Detector), kvPair[1], true);

            retrievedTraceData.Resize(offset3);
            retrievedTraceX.Resize(offset3);
            int arrayCounter = (offset2 - 1);
            int iCount = 0;
            // Starts at the first data line and stops before the trailing empty element, so
            // exactly offset3 entries are filled.
            for (int ii = arrayCounter; ii < splitData.Length - 1; ++ii)
            {
                kvPair = commaRegex.Split(splitData[ii].Trim());
                retrievedTraceX[iCount] = Convert.ToDouble(kvPair[0]);
                // The amplitude is adjusted from the file's unit using the imported RBW, so
                // per-MHz values are scaled back by bandwidth.
                retrievedTraceData[iCount] = (float)PerMHzUtilities.GetAdjustedAmplitude(Convert.ToDouble(kvPair[1]), _importRbw, importAmpUnit.Value, _dataDictionary);
                iCount++;
            }

            bool freqsMatch = true; // assume true until proven otherwise
            // Values are compared for exact equality, so any rounding difference in an X value
            // rejects the whole file.
            for (int ii = 0; ii < retrievedTraceX.Length; ++ii)
            {
                if (m_traceX.Value[ii] != retrievedTraceX[ii])
                {
                    freqsMatch = false;
                    break; // Stop checking when detecting the mismatch
                }
            }

            if (freqsMatch == true)
            {
                // Runs before the trace is written, comparing the imported settings with the live
                // ones.
                CheckImportParametersChanged();
                m_traceDet[index].Value = importDetector;

                // Frequencies Match, set trace
                if (PerMHzUtilities.PerMHzConversionNeeded(importAmpUnit.Value, m_yAxisUnit.Value) && pre7 == false)
                {
                    PerMHzUtilities.AddFileRecallWarning(warnings);
                }

                m_resultTraceArray[index].Value = ListValueUtil.GetSAListValue(retrievedTraceData);
                // Update is turned off for the imported trace before display is switched on.
                traceUpdate[index].Value = false;
                traceDisplay[index].Value = false;

                // Perform an on-off toggle so that listeners will be notified
                traceDisplay[index].Value = true;
                // SelectedTrace is 1-based, so the 0-based index is shifted back by one.
                selTrace.Value = index + 1;

                noError = true;
                m_meas.ResultsUpdated = true;
            }
            else
            {
                // File has different freqs, 
                // Import data is not compatible with the current measurement
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(
                    ScpiStatusNumber.DataOutOfRange,
                    ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.RecallInvalidData),
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.RecallInvalidData);
                noError = false;
            }
        }

        #endregion
        #region Check Import Parameters Changed
        /// <summary>
        /// Preselector, ref level offset, coupling and impedance are compared; RBW, Y unit and
        /// detector are not, so differences in those alone leave the graph marker off.
        /// </summary>
        private void CheckImportParametersChanged()
        {
            if (m_importPreselector != m_preselector.Value
                || m_importRefLevelOffset != m_refLevelOffset.Value
                || m_importCoupling != (InputCoupling)m_coupling.Value
                || m_importImpedance.Value != m_impedance.Value) 
            {
                m_meas.TurnOnGraphDirtyMarker();
            }
        }
        #endregion

        #region Manage Arrays

        /// <summary>
        /// Reserves a capacity of 40001 elements in each import buffer through the observer; the
        /// length stays 0 until an import resizes it.
        /// </summary>
        protected void OnAllocateArraySegments(object sender, System.EventArgs args)
        {
            // Resize arrays back to zero to allow arraymanager to potentially
            // reallocate all session arrays
            AllocSegment(retrievedTraceData, 40001).Resize(0);
            AllocSegment(retrievedTraceX, 40001).Resize(0);
        }

        /// <summary>
        /// Allocates a user allocatable array before a recall action and after a preset
        /// </summary>
        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
        }

        /// <summary>
        /// Used to hook measurement-specific arraymanagerobservers so that hierarchical relationships can be
        /// established for the master allocation request from the UI
        /// </summary>
        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        #endregion
        #region Data Member Declarations

        private IEnumParameterArray m_traceDet;
        private IBooleanParameter m_preselector;
        private IAmplitudeUnitParameter m_yAxisUnit;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IEnumParameter m_coupling;
        private IImpedanceParameter m_impedance;
        private IFrequencyParameter _rbw;

        ArrayManagerObserver m_arrManObserver;
        private bool m_importPreselector;
        private double m_importRefLevelOffset;
        private InputCoupling m_importCoupling;
        private IImpedanceParameter m_importImpedance;
        private double _importRbw;

        private const string m_preselectorLbl = "Preselector";
        private const string m_yAxisUnitLbl = "Y Axis Unit";
        private const string m_refLevelOffsetLbl = "Ref Level Offset";
        private const string m_couplingLbl = "Coupling";
        private const string m_inputZCorrectionLbl = "Input Z Correction";
        private const string _rbwLbl = "RBW";

        /// <summary>
        /// Zero-based positions of the settings lines in the split file text; together with offset2
        /// they describe the fixed layout that export writes.
        /// </summary>
        private const int m_Lbl_Preselector = 5;
        private const int m_Lbl_YAxisUnit = 6;
        private const int m_Lbl_RefLevelOffset = 7;
        private const int m_Lbl_Coupling = 8;
        private const int m_Lbl_InputZCorrection = 9;
        private const int m_Lbl_Rbw = 10;

        /// <summary>
        /// Empty list handed to the base constructor, so no signal keys are registered.
        /// </summary>
        static string[] m_signalListKeys = new string[] { };

        #endregion
    }
}
