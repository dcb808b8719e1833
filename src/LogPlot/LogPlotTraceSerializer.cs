/*
 * Writes one Log Plot result trace to a CSV file and reads a trace back from either a Log Plot CSV
 * or a Swept SA CSV. Both directions hold the measurement sync lock and report failures through
 * IMessageService with a SCPI status, returning false. Export writes the four header lines, the
 * base metadata, then X offsets and Y values. Import picks a parser from the second header line
 * and reads key/value rows up to the DATA row, then the points. Swept SA spectra are first
 * converted to carrier-relative noise density. The result is packed into the shared trace buffer
 * and stored in ResultTraceArray.
 */
using System;
using System.IO;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Graph;
using BriroDor.Serialize;
using Keysight.SA.InstConfInterfaces;
namespace BriroDor.Measurements.LogPlot
{
    public class LogPlotTraceSerializer : DataExportSerializerBase
    {
        /// <summary>
        /// Zero-based index of the trace being exported. ConstructCSVResults sets it so that
        /// ConvertCollectionToString reads the same trace when it runs.
        /// </summary>
        private int m_traceIndex;

        /// <summary>
        /// These two names are matched against the second header line on import to choose the Log
        /// Plot or the Swept SA parser.
        /// </summary>
        private const string LOG_PLOT_MEAS_NAME = "Log Plot";
        private const string SA_MEAS_NAME = "Swept SA";
        /// <summary>
        /// First field of the row that ends the metadata; import reads data points only after
        /// seeing it.
        /// </summary>
        private const string DATA_TEXT = "DATA";
        private const string START_OFFSET_TEXT = "Start Offset";
        private const string STOP_OFFSET_TEXT = "Stop Offset";
        /// <summary>
        /// From here to RBW_FILTER_BW, the keys are read only from Swept SA files.
        /// </summary>
        private const string START_FREQ_TEXT = "Start Frequency";
        private const string STOP_FREQ_TEXT = "Stop Frequency";
        private const string AM_REJECTION_TEXT = "AM Rejection";
        private const string NOISE_FLOOR_EXTENSION = "Noise Floor Extension";
        private const string MEAS_TYPE = "Meas Type";
        private const string NUMBER_OF_POINTS = "Number of Points";
        private const string X_AXIS_UNIT = "X Axis Units";
        private const string Y_AXIS_UNIT = "Y Axis Units";
        private const string RBW = "RBW";
        private const string RBW_FILTER = "RBW Filter";
        private const string RBW_FILTER_BW = "RBW Filter BW";
        /// <summary>
        /// Filter names that select which noise-bandwidth table in PlatformDatabase is used on SA
        /// import.
        /// </summary>
        private const string GAUSSIAN = "Gaussian";
        private const string FLATTOP = "Flattop";
        private const string AM_REJECTED_TRACE = "AM Rejected Trace";
        private const string AM_COMPENSATED_REF_TRACE = "AM Compensated Ref Trace";

        public LogPlotTraceSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
        : base(measSyncObject, keys, dic)
        {
            _header = new DataFileHeader(DataFileType.LogPlotCsv);
            _header.LoadData();
            // Because WriteFileHeaders emits this as the second line, files exported here pass the
            // Log Plot check in ImportCSVResults.
            _header.DataHeaderLine2 = LOG_PLOT_MEAS_NAME;

            FileExtension = "csv";
            FileNameFilter = "Trace Data(*.csv)|*.csv";
            FilePrefix = "Trace";
            // For example, appName "App" and measName "LogPlot" give "App\data\LogPlot\traces".
            InitialDirectory = appName + "\\data\\" + measName + "\\traces";

            _importable = true;

            // Maps dictionary parameter names to the labels written in the CSV metadata. The Log
            // Plot import branch matches START_OFFSET_TEXT and STOP_OFFSET_TEXT, so those labels
            // must stay in step with the constants.
            NameConversionTable.Add("Center Frequency", "Carrier Frequency");
            NameConversionTable.Add(NameStrings.StartOffset, START_OFFSET_TEXT);
            NameConversionTable.Add(NameStrings.StopOffset, STOP_OFFSET_TEXT);
            NameConversionTable.Add(NameStrings.TraceType, "Trace Type");
            NameConversionTable.Add(NameStrings.MeasType, MEAS_TYPE); // To differentiate from SA's meas type
            NameConversionTable.Add(NameStrings.RefTrace, "Reference Trace");
            NameConversionTable.Add(NameStrings.EnableAMRejection, AM_REJECTION_TEXT);
            NameConversionTable.Add(NameStrings.Overdrive, "Overdrive(Mech Atten)");
            NameConversionTable.Add("TriggerSource", "Trigger Source");
        }

        /// <summary>
        /// The enum value is treated as a one-based trace number: DoExport subtracts one, so a
        /// value of 1 exports ResultTraceArray[0].
        /// </summary>
        public void ExportTrace(TraceNames trace, string path)
        {
            DoExport(path, (int)trace);
        }

        protected override bool DoExport(string path, int index)
        {
            try
            {
                // The whole file is written under _measSyncRoot so the dictionary values used for
                // the metadata and the trace do not change partway through.
                lock (_measSyncRoot)
                {
                    // The false argument overwrites any existing file instead of appending.
                    using (StreamWriter sw = new StreamWriter(path, false))
                    {
                        ConstructCSVResults(sw, index - 1);
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception during writing, including a bad path, is reported as a mass
                // storage error naming the path.
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr, path);
                return false;
            }
        }

        public void ImportTrace(TraceNames trace, string path)
        {
            DoImport(path, (int)trace, null);
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            try
            {
                lock (_measSyncRoot)
                {
                    // A missing file gets a file-name error, not the generic mass storage error.
                    if (!File.Exists(path))
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg(ScpiStatusNumber.ScpiFileNameErr, path);
                        return false;
                    }

                    FileInfo fi = new FileInfo(path);

                    // An empty file would make the first ReadLine return null and fall into the
                    // generic catch, so it gets its own retrieve-failure message here.
                    if (fi.Length == 0)
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr,
                            ApplicationResourceHelper.GetResourceManager(CommonResources.RetrivePlotDataFromCsvFailed), CommonResources.RetrivePlotDataFromCsvFailed,
                            path);
                        return false;
                    }

                    using (StreamReader sr = new StreamReader(path))
                    {
                        return ImportCSVResults(sr, index - 1, path);
                    }
                }
            }
            catch (Exception)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr, path);
                return false;
            }
        }

        /// <summary>
        /// Line order matters: the importer tests the first line for "Trace" and the second for the
        /// measurement name.
        /// </summary>
        protected override void WriteFileHeaders(TextWriter tw)
        {
            tw.WriteLine(_header.DataHeaderLine1);
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        private void ConstructCSVResults(TextWriter tw, int traceIndex)
        {
            // Must be set before ConstructCsvResults, since the ConvertCollectionToString override
            // reads it.
            m_traceIndex = traceIndex;

            ConstructCsvResults(tw);

            LogPlotListValue plotValue = (LogPlotListValue)((IParameter<ListValue>)((IListParameterArray)_dataDictionary["ResultTraceArray"])[traceIndex]).Value;

            double amRejectionOffset = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.AmRejectionOffset).Value;

            // Compensation is applied only to a non-empty AM-compensated reference trace that
            // starts below the AM rejection offset; other traces are written unchanged.
            if (plotValue != null && plotValue.Length != 0 && plotValue.StartOffset < amRejectionOffset && plotValue.IsAMCompensatedRefTrace)
            {
                double startOffset = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StartOffset).Value;
                double stopOffset = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StopOffset).Value;
                // Position of the AM rejection offset on the log-spaced axis, using the
                // dictionary's start and stop offsets. Example: start 10 Hz, stop 10 MHz, offset 1
                // kHz, 601 points gives floor(600 × 2 / 6) = 200.
                double AmRejEndPointIndex = Math.Floor((plotValue.Length - 1) * Math.Log10(amRejectionOffset / startOffset) / Math.Log10(stopOffset / startOffset));
                // Clamps to the last index when the offset lies beyond the stop offset, where the
                // ratio above exceeds 1.
                int zeroCompensationRange = (int)Math.Min(plotValue.Length - 1, AmRejEndPointIndex);
                double[] traceValue = new double[plotValue.Length];
                // Working on a copy leaves the stored trace in ResultTraceArray unchanged; only
                // the file gets the adjusted values.
                plotValue.CopyTo(traceValue, 0);

                // from 0 to zeroCompensationRange point, this point values are saved in csv file. Up to zeroCompensationRange point,
                // just added 3.01 dB which can not make FW function misunderstand.
                for (int i = 0; i <= zeroCompensationRange; i++)
                {
                    // 3.01 dB equals 10·log10(2), a doubling of linear power.
                    traceValue[i] += 3.01;
                }

                // Rebuilt with the original trace's metadata so ConvertCollectionToString and the
                // file still report the same flags.
                plotValue = new LogPlotListValue(traceValue, plotValue.StartOffset, plotValue.StopOffset, plotValue.AMRejection, plotValue.NfeEnabled, plotValue.IsDanlTrace);
            }

            // Writes the one-based trace number, for example "Trace Name,Trace1" for index 0.
            tw.WriteLine("Trace Name" +
                "," + "Trace" + (traceIndex + 1));

            if (plotValue.Length != 0)
            {
                double[] xArray = new double[plotValue.Length]; ;

                for (int i = 0; i < plotValue.Length; i++)
                {
                    // X values are offsets computed from the trace's own start and stop offsets,
                    // not absolute frequencies.
                    xArray[i] = LogPlotMeasurement.ConvertIndexToFreq(plotValue.StartOffset, plotValue.StopOffset, i);
                }

                // SortedList orders its keys, so "X" comes before "Y".
                var collection = new System.Collections.SortedList();

                collection.Add("X", xArray);
                collection.Add("Y", plotValue);

                ConvertCollectionToStringRaw(tw, collection, new string[] { DATA_TEXT });
            }
        }

        /// <summary>
        /// Before the base writes the metadata, adds the AM rejection, noise floor extension and
        /// meas type of the trace at m_traceIndex, replacing any entries with the same keys. These
        /// are the values the Log Plot import branch reads back.
        /// </summary>
        protected override void ConvertCollectionToString(TextWriter tw, System.Collections.IDictionary d, string header)
        {
            LogPlotListValue plotValue = (LogPlotListValue)((IParameter<ListValue>)((IListParameterArray)_dataDictionary["ResultTraceArray"])[m_traceIndex]).Value;

            if (plotValue != null)
            {
                d[AM_REJECTION_TEXT] = plotValue.AMRejection;
                d[NOISE_FLOOR_EXTENSION] = plotValue.NfeEnabled;
                d[MEAS_TYPE] = plotValue.IsDanlTrace ? MeasType.DANL.ToString() : MeasType.PhaseNoise.ToString();
            }

            base.ConvertCollectionToString(tw, d, header);
        }

        private bool ImportCSVResults(TextReader tr, int traceIndex, string filename)
        {
            string header1 = tr.ReadLine();
            // The first line passes if it starts or ends with "Trace"; anything else is rejected
            // as not trace data.
            if (!header1.EndsWith("Trace") && !header1.StartsWith("Trace"))
            {
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                ms.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr,
                    ApplicationResourceHelper.GetResourceManager(CommonResources.NotRegularTraceData), CommonResources.NotRegularTraceData,
                    filename);
                return false;
            }

            string header2 = tr.ReadLine();
            double startOffset = 0;
            double stopOffset = 0;
            bool amRejection = false;
            bool nfe = false;
            bool isDanl = false;
            string[] splitStrings = new string[2];

            // The imported trace always has DISPLAY_POINTS values, whatever the file's point
            // count.
            double[] yArray = new double[LogPlotMeasurement.DISPLAY_POINTS];

            IDoubleParameter carrierFreq = _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency");
            IDoubleParameter startOffsetParam = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StartOffset);
            IDoubleParameter stopOffsetParam = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StopOffset);

            if (header2.StartsWith(LOG_PLOT_MEAS_NAME) || header2.EndsWith(LOG_PLOT_MEAS_NAME))
            {
                // splitStrings starts with null fields, so the loop runs at least once. Keys it
                // does not know are skipped. If the file ends before a DATA row, ReadLine returns
                // null and the resulting exception is reported by DoImport.
                while (splitStrings[0] != DATA_TEXT)
                {
                    splitStrings = ReadALineOfMetaData(tr);

                    if (splitStrings[0] == START_OFFSET_TEXT)
                    {
                        startOffset = double.Parse(splitStrings[1]);
                    }
                    else if (splitStrings[0] == STOP_OFFSET_TEXT)
                    {
                        stopOffset = double.Parse(splitStrings[1]);
                    }
                    else if (splitStrings[0] == AM_REJECTION_TEXT)
                    {
                        amRejection = bool.Parse(splitStrings[1]);
                    }
                    else if (splitStrings[0] == NOISE_FLOOR_EXTENSION)
                    {
                        nfe = bool.Parse(splitStrings[1]);
                    }
                    else if (splitStrings[0] == MEAS_TYPE)
                    {
                        isDanl = splitStrings[1] == MeasType.DANL.ToString();
                    }
                }

                // Exactly DISPLAY_POINTS rows are read and only the second column is kept; the X
                // column is ignored.
                for (int i = 0; i < yArray.Length; i++)
                {
                    splitStrings = ReadALineOfMetaData(tr);

                    yArray[i] = double.Parse(splitStrings[1]);
                }

                // Offsets above the parameter maximum make the import fail without posting a
                // message and before any parameter is changed.
                if ((startOffset > startOffsetParam.MaxValue) || (stopOffset > stopOffsetParam.MaxValue))
                {
                    return false;
                }

                // The offset parameters are updated before packing, so PackValues below receives
                // the file's offsets.
                startOffsetParam.Value = startOffset;
                stopOffsetParam.Value = stopOffset;
            }
            else if (header2.StartsWith(SA_MEAS_NAME) || header2.EndsWith(SA_MEAS_NAME))
            {
                double saStartFreq = 0;
                double saStopFreq = 0;
                int saYDataNum = 0;
                string xUnit = "";
                string yUnit = "";
                double rbw = 0;
                string rbwFilter = "";
                string rbwFilterBW = "";

                while (splitStrings[0] != DATA_TEXT)
                {
                    splitStrings = ReadALineOfMetaData(tr);

                    switch (splitStrings[0])
                    {
                        case START_FREQ_TEXT:
                            saStartFreq = double.Parse(splitStrings[1]);
                            break;
                        case STOP_FREQ_TEXT:
                            saStopFreq = double.Parse(splitStrings[1]);
                            break;
                        case NUMBER_OF_POINTS:
                            saYDataNum = int.Parse(splitStrings[1]);
                            break;
                        case X_AXIS_UNIT:
                            xUnit = splitStrings[1];
                            break;
                        case Y_AXIS_UNIT:
                            yUnit = splitStrings[1];
                            break;
                        case RBW:
                            rbw = double.Parse(splitStrings[1]);
                            break;
                        case RBW_FILTER:
                            rbwFilter = splitStrings[1];
                            break;
                        case RBW_FILTER_BW:
                            rbwFilterBW = splitStrings[1];
                            break;
                    }
                }

                // Only spectra with X in Hz and Y in dBm are accepted.
                if ((xUnit != "Hz") || (yUnit != "dBm"))
                {
                    IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                    ms.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr,
                        ApplicationResourceHelper.GetResourceManager(CommonResources.SpectrumAnalyzerCsvImportFailed), CommonResources.SpectrumAnalyzerCsvImportFailed,
                        filename);
                    return false;
                }

                // The SA span must start below the carrier and end above carrier plus the current
                // start offset. Example: carrier 1 GHz and start offset 10 Hz accept a 999.9 MHz
                // to 1.01 GHz span; a stop of exactly 1 GHz is rejected.
                if ((saStartFreq >= (carrierFreq.Value)) ||
                    (saStopFreq <= (carrierFreq.Value + startOffsetParam.Value))
                    )
                {
                    IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                    ms.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr,
                        ApplicationResourceHelper.GetResourceManager(CommonResources.SpectrumAnalyzerCsvImportFailed), CommonResources.SpectrumAnalyzerCsvImportFailed,
                        filename);
                    return false;
                }


                // The number of points comes from the metadata; if no Number of Points row was
                // read, this array is empty.
                double[] saYData = new double[saYDataNum];

                for (int i = 0; i < saYData.Length; i++)
                {
                    splitStrings = ReadALineOfMetaData(tr);

                    saYData[i] = double.Parse(splitStrings[1]);
                }

                Hashtable platformDB = (Hashtable)_dataDictionary["PlatformDatabase"];

                Hashtable rbwFactorTable = null;

                // A Gaussian filter is accepted only with a 3 dB bandwidth definition. A filter
                // that is neither Gaussian nor Flattop fails without posting a message.
                if (rbwFilter == GAUSSIAN)
                {
                    if (rbwFilterBW != "3dB")
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr,
                            ApplicationResourceHelper.GetResourceManager(CommonResources.SpectrumAnalyzerCsvImportFailed), CommonResources.SpectrumAnalyzerCsvImportFailed,
                            filename);
                        return false;
                    }

                    rbwFactorTable = (Hashtable)platformDB["RbwGaussianNoiseBwFactor"];
                }
                else if (rbwFilter == FLATTOP)
                {
                    rbwFactorTable = (Hashtable)platformDB["RbwFlattopNoiseBwRatio"];
                }
                else
                {
                    return false;
                }

                double noiseBw = 0;

                // The table lookup matches only a key equal to the parsed rbw; there is no
                // interpolation between entries.
                if (rbwFactorTable.Contains(rbw))
                {
                    noiseBw = ((double)rbwFactorTable[rbw]) * rbw;
                }
                else
                {
                    // Example: rbw 1000 Hz gives noiseBw 1060 Hz.
                    noiseBw = rbw * 1.06;   // Assume flattop rbw filter
                }

                // Fills yArray in place. The offsets stay at the current parameter values, and the
                // AM rejection, noise floor extension and DANL flags stay false.
                ConvertSADataToLogPlotData(saYData, yArray, saStartFreq, saStopFreq, noiseBw);
            }
            else
            {
                // Neither Log Plot nor Swept SA was found in the second header line.
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                ms.PostErrorMsg(ScpiStatusNumber.ScpiMassStorageErr,
                    ApplicationResourceHelper.GetResourceManager(CommonResources.SpectrumAnalyzerCsvImportFailed), CommonResources.SpectrumAnalyzerCsvImportFailed,
                    filename);
                return false;
            }

            // The trace is copied into the shared buffer slot for traceIndex, so PrepareResources
            // must have run.
            LogPlotListValue plotValue = LogPlotTraceBufferManager.PackValues(yArray, traceIndex, startOffsetParam.Value, stopOffsetParam.Value, amRejection, nfe, isDanl);
            // Marks the trace as recalled, sets its trace type to View, and raises ResultsUpdated.
            plotValue.IsRecalledTrace = true;
            ((IParameter<ListValue>)_dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray")[traceIndex]).Value = plotValue;
            ((IDataObject)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceType)[traceIndex]).Value = TraceType.View;
            ((IParameter<bool>)_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ResultsUpdated)).Value = true;

            return true;
        }

        /// <summary>
        /// Returns every comma-separated field of the next line. Callers read [0] and [1], so a
        /// line with a single field throws when [1] is read, and end of file throws on Split.
        /// </summary>
        private string[] ReadALineOfMetaData(TextReader tr)
        {
            string[] splitStrings = new string[2];

            string input = tr.ReadLine();

            splitStrings = input.Split(new char[] { ',' });

            return splitStrings;
        }

        /// <summary>
        /// Resamples a linear-frequency SA spectrum onto the log-spaced offset axis. Levels are
        /// taken relative to the carrier bin, each display bucket's bins are summed as linear
        /// power, and the result is divided by the bin count and the noise bandwidth.
        /// </summary>
        private void ConvertSADataToLogPlotData(double[] saYData, double[] yArray, double saStartFreq, double saStopFreq, double nbw)
        {
            double carrierFreq = ((IParameter<double>)_dataDictionary.SafeGet<IDoubleParameter>("Center Frequency")).Value;
            double startOffset = ((IParameter<double>)_dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StartOffset)).Value;
            double stopOffset = ((IParameter<double>)_dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StopOffset)).Value;

            // Example: 999 MHz to 1001 MHz with 2001 points gives 1 kHz per bin.
            double saXStepWidth = (saStopFreq - saStartFreq) / (saYData.Length - 1);

            // Nearest SA bin to the carrier; with the example above and a 1 GHz carrier this is
            // bin 1000.
            int carrierFreqPointNum = (int)Math.Round((carrierFreq - saStartFreq) / saXStepWidth);

            double carrierFreqPointValue = saYData[carrierFreqPointNum];

            double temporaryYValue = 0;
            double convertedYValue = 0;
            int startPoint = 0;
            int endPoint = 0;
            double lpStartOffset = 0;
            double lpStopOffset = 0;

            for (int i = 0; i < LogPlotMeasurement.DISPLAY_POINTS; i++)
            {
                // Bucket edges lie half an index on either side of display point i along the log
                // offset axis.
                lpStartOffset = LogPlotMeasurement.ConvertIndexToFreq(startOffset, stopOffset, i - 0.5);
                lpStopOffset = LogPlotMeasurement.ConvertIndexToFreq(startOffset, stopOffset, i + 0.5);

                startPoint = (int)Math.Round((carrierFreq + lpStartOffset - saStartFreq) / saXStepWidth);
                endPoint = (int)Math.Round((carrierFreq + lpStopOffset - saStartFreq) / saXStepWidth);

                temporaryYValue = 0;

                // Bins between the edges are included inclusively; indices past the end reuse the
                // last sample.
                for (int j = startPoint; j <= endPoint; j++)
                {
                    double db;
                    if (j < saYData.Length)
                    {
                        db = saYData[j] - carrierFreqPointValue;
                    }
                    else
                    {
                        db = saYData[(saYData.Length) - 1] - carrierFreqPointValue;
                    }
                    // Converts the carrier-relative dB level into a linear power ratio.
                    temporaryYValue += Math.Pow(10, db / 10);
                }

                // Example: 3 bins each at −60 dB with nbw 1060 give 10·log10(3e-6 / 3180), about
                // −90.25, meaning dB below the carrier per hertz of noise bandwidth.
                yArray[i] = 10 * Math.Log10(temporaryYValue / (nbw * (endPoint - startPoint + 1)));
            }
        }
    }
}
