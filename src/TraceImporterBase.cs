/*
 * Imports one trace from a text file in two stages. The first stage reads NumberOfHeaderLines
 * header lines and splits the rest of the file at the first DataSectionIndicator into a metadata
 * text and a data text. The second stage validates the header, parses the metadata and the numeric
 * columns into trace results, and picks a source column whose result type matches the destination
 * trace. PostTask then applies that column to the instrument state. ImportFrom sets
 * DestinationTrace, SourceTrace, TraceResult and TraceMetaDataResult before it calls PostTask,
 * which relies on all four. Failures in either stage are posted through the message service and
 * end in a false return instead of an exception. Subclasses change the parsing through the virtual
 * hooks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Permissions;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.Serialize;
using BriroDor.Types;

using Keysight.Ccl.Api;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public abstract class TraceImporterBase : ITraceImporter, IDisposable
    {
        /// <summary>
        /// This is the display title that the second header line must match exactly for
        /// IsHeaderValid to accept the file.
        /// </summary>
        protected IStringParameter _title;
        /// <summary>
        /// Passed to the amplitude conversion in PostTask when the imported Y unit is not dBm.
        /// </summary>
        protected IImpedanceParameter _impedance;
        /// <summary>
        /// This is the definition that metadata lines are parsed against. ImportFrom and PostTask
        /// both use it, and Dispose disposes of it.
        /// </summary>
        private MetaDataCollection _traceMetaData;

        protected TraceImporterBase(MetaDataCollection metaDataDefinition)
        {
            DataDictionary = metaDataDefinition.DataDictionary;
            _title = DataDictionary.SafeGet<IStringParameter>("DisplayTitle");
            _impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            _traceMetaData = metaDataDefinition;
        }

        /// <summary>
        /// Both out values start as default or null and keep those values on every early failure.
        /// If PostTask throws, the out values have already been set but the method still returns
        /// false.
        /// </summary>
        public bool ImportFrom(string filename, int destTrace, out TraceResult traceResult, out IMetaDataResult metaDataResult)
        {
            bool bSucceeded = true;

            StreamReader sr = null;
            var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
            var header = new List<string>();
            var rawMetaData = string.Empty;
            var rawData = string.Empty;

            traceResult = default(TraceResult);
            metaDataResult = null;

            try
            {
                if (!File.Exists(filename))
                {
                    msgSvc.PostErrorMsg(ScpiStatusNumber.FILE_NAME_NOT_FOUND, filename);
                    return false;
                }

                FileInfo fileInfo = new FileInfo(filename);
                if (fileInfo.Length == 0)
                {
                    // An empty file is refused here, so the header loop below does not run on a
                    // file with no lines.
                    msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, ApplicationResourceHelper.GetResourceManager(CommonResources.IMPORT_EMPTY_FILE), CommonResources.IMPORT_EMPTY_FILE, filename);
                    return false;
                }

                sr = new StreamReader(filename);

                for (var index = 0; index < NumberOfHeaderLines; ++index)
                {
                    // If the file has fewer than NumberOfHeaderLines lines, ReadLine returns null
                    // and Trim throws. The catch block below then reports the file and returns
                    // false.
                    header.Add(sr.ReadLine().Trim());
                }

                string remainingLines = sr.ReadToEnd();

                // The marker includes the newline, so it is found only where DATA starts a line.
                // If the marker is absent, IndexOf returns -1, Substring throws, and the import
                // fails in the catch block.
                var dataSectionIndex = remainingLines.IndexOf(DataSectionIndicator);

                // For remaining text "A,1\nB,2\nDATA\n1e6,-50", the metadata becomes "A,1\nB,2"
                // and the data becomes "DATA\n1e6,-50", because the newline in front of DATA is
                // trimmed away.
                rawMetaData = remainingLines.Substring(0, dataSectionIndex).Trim().Trim('\n');
                rawData = remainingLines.Substring(dataSectionIndex).Trim().Trim('\n');

                DestinationTrace = destTrace;
            }
            catch (Exception)
            {
                msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, filename);
                return false;
            }
            finally
            {
                // The reader is closed on every path through the first stage. The second stage
                // works only on the strings already read.
                if (sr != null)
                {
                    sr.Close();
                }
            }
            
            try
            {
                if (!IsHeaderValid(header))
                {
                    msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, ApplicationResourceHelper.GetResourceManager(CommonResources.WRONG_TRACE_FILE), CommonResources.WRONG_TRACE_FILE, filename);
                    return false;
                }

                // PreTask runs after the header check but before any parsing, so a subclass can
                // prepare state that its own parse overrides need.
                PreTask();

                ResultHeader = ToHeader(header);

                TraceMetaDataResult = ToMetaData(destTrace, rawMetaData.Split('\n'));
                // Keys that are missing from the definition are reported, but the import still
                // goes on with the keys that did match.
                if (TraceMetaDataResult.NoMatchKeys != null && TraceMetaDataResult.NoMatchKeys.Count() > 0)
                {
                    msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, ApplicationResourceHelper.GetResourceManager(CommonResources.TRACE_MISSING_PARAM), CommonResources.TRACE_MISSING_PARAM, filename);
                }
                
                TraceResult[] traceResults = new TraceResult[0];
                ToData(rawData.Trim('\n').Split('\n'), out traceResults);
                DestinationTrace = destTrace;
                // A result of -1 means no column has the destination trace's result type, and then
                // nothing is imported.
                SourceTrace = PickSourceTrace(traceResults, destTrace);
                if (SourceTrace == -1)
                {
                    msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, CommonResources.IMPORT_TRACE_TYPE_INVALID);
                    return false;
                }
                TraceResult = traceResults[SourceTrace];
                traceResult = TraceResult;
                metaDataResult = TraceMetaDataResult;

                PostTask();
            }
            catch (Exception)
            {
                msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, filename);
                bSucceeded = false;
            }

            return bSucceeded;
        }

        /// <summary>
        /// Applies the imported trace to the instrument. The Y values are converted in place to dBm
        /// unless they are already in dBm or were saved normalized. The destination trace's
        /// detector and trace math are then synced with the file, the trace is frozen and made
        /// visible, and markers are flagged when the imported settings differ from the current
        /// ones.
        /// </summary>
        protected virtual void PostTask()
        {
            //Check y-axis unit
            var yAxisUnit = (AntennaAmplitudeUnit) TraceMetaDataResult.ImportedMetaData["Y Axis Units"].GetCurrentValue(0);
            bool isNormalized = false;
            // Files without a Normalize entry are treated as not normalized, so their values are
            // converted.
            if (TraceMetaDataResult.ImportedMetaData.ContainsKey("Normalize"))
                isNormalized = (bool) TraceMetaDataResult.ImportedMetaData["Normalize"].GetCurrentValue(0);
            
            if (yAxisUnit != AntennaAmplitudeUnit.DBM && !isNormalized)
            {
                DoubleArray traceData = this.TraceResult.YValue;

                YAxisConversion.ConvertToDbm(traceData, yAxisUnit, _impedance);
            }

            var typeParam = DataDictionary.SafeGet<IEnumParameterArray>("TraceResultType");
            var detectorParams = DataDictionary.SafeGet<IEnumParameterArray>("Detector");
            var detector = TraceMetaDataResult.SpectrumMetaData.detector;
            // The detector comes from the SpectrumMetaData built at SourceTrace's trace-name index
            // and is written only when it differs, so an unchanged parameter is not set again.
            if ((Detector)detectorParams[DestinationTrace].Value != detector)
            {
                detectorParams[DestinationTrace].Value = detector;
            }

            // Trace math is applied only to non-IQ destination traces. It is read at SourceTrace
            // in the imported metadata.
            if (!((TraceResultType)typeParam[DestinationTrace].Value).Equals(TraceResultType.IQ))
            {
                var mathParams = DataDictionary.SafeGet<IEnumParameterArray>("TraceMathType");
                var traceMath = (TraceMathMode)TraceMetaDataResult.ImportedMetaData["Trace Math"].GetCurrentValue(SourceTrace);
                if ((TraceMathMode)mathParams[DestinationTrace].Value != traceMath)
                {
                    mathParams[DestinationTrace].Value = traceMath;
                }
            }

            var traceUpdate = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            // Clearing Trace Update keeps the imported values from being replaced by the next
            // sweep.
            if (traceUpdate[DestinationTrace].Value)
            {
                traceUpdate[DestinationTrace].Value = false;
            }


            var traceDisplay = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            if (!traceDisplay[DestinationTrace].Value)
            {
                traceDisplay[DestinationTrace].Value = true;
            }

            // This compares every non-ignored imported value with the current settings for
            // DestinationTrace.
            if (!TraceMetaDataResult.IsCurrent(MetaDataDefinition, DestinationTrace, SourceTrace))
            {
                var dirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
                // Nothing is changed when the marker flag is already set, so an earlier pending
                // DirtyTrace is kept.
                if (!dirtyMarker.Value)
                {
                    //Make current marker dirty.
                    dirtyMarker.Value = true;
                    var dirtyTrace = DataDictionary.SafeGet<IIntParameter>("DirtyTrace");
                    // DirtyTrace holds a one-based trace number, so destination index 0 is stored
                    // as 1.
                    dirtyTrace.Value = DestinationTrace + 1;
                }
            }

        }

        /// <summary>
        /// This is the count of lines read before the metadata section and the exact count
        /// IsHeaderValid demands.
        /// </summary>
        protected virtual int NumberOfHeaderLines
        {
            get { return 4; }
        }
        protected virtual string DataSectionIndicator
        {
            // The marker starts with a newline so that the text DATA inside a metadata value is
            // not matched unless it begins a line.
            get { return "\nDATA"; }
        }

        protected IDataDictionary DataDictionary { get; private set; }
        protected IMetaDataCollection MetaDataDefinition { get { return _traceMetaData; } }
        protected string[] IgnoredKeys { get; set; }

        protected DataFileHeader ResultHeader { get; private set; }
        protected TraceResult TraceResult { get; private set; }
        protected int DestinationTrace { get; private set; }
        protected int SourceTrace { get; private set; }
        protected TraceMetaDataResult TraceMetaDataResult { get; private set; }

        /// <summary>
        /// Checks whether the header of the input file is correct.
        /// </summary>
        protected virtual bool IsHeaderValid(IEnumerable<string> headerLines)
        {
            // The header is accepted only if it has exactly NumberOfHeaderLines lines, the first
            // is "Trace", and the second equals the display title. The other lines are not
            // checked.
            return
                (headerLines != null) &&
                headerLines.Count() == NumberOfHeaderLines &&
                headerLines.ElementAt(0) == "Trace" &&
                headerLines.ElementAt(1) == _title.Value;
        }
        /// <summary>
        /// Get a DataHeader of the input file.
        /// </summary>
        protected virtual DataFileHeader ToHeader(IEnumerable<string> headerLines)
        {
            var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
            // The first line is parsed as a DataFileType name, which IsHeaderValid has already
            // fixed to "Trace" in this class.
            var dataHeader = new DataFileHeader((DataFileType)Enum.Parse(typeof(DataFileType), headerLines.ElementAt(0)));
            dataHeader.DataHeaderLine2 = headerLines.ElementAt(1).Trim();
            dataHeader.DataHeaderLine3 = headerLines.ElementAt(2).Trim();
            dataHeader.DataHeaderLine4 = headerLines.ElementAt(3).Trim();
  
            return dataHeader;
        }
        /// <summary>
        /// Calculate a TraceMetaData from metaData.
        /// </summary>
        protected virtual TraceMetaDataResult ToMetaData(int destTrace, string[] metaDataLines)
        {
            // With no definition, the parsed set is empty. Looking up "Trace Name" then gives
            // null, the next call throws, and ImportFrom reports the failure.
            var parsedData = MetaDataDefinition == null ? new MetaData[0] : MetaDataDefinition.Parse(metaDataLines);
            var metaDataCollection = new MetaDataCollection(null);
            metaDataCollection.AddRange(parsedData);
            var traceName = parsedData.FirstOrDefault(item => (item.Key == "Trace Name"));
            var traceNames = traceName.GetCurrentValues(null);
            // The destination index is used as the source index only when the file names that many
            // traces, otherwise index 0 is used. For example, a file listing one trace name
            // imported into trace index 2 takes its values from index 0.
            int srcIndex = traceNames.Length > destTrace ? destTrace : 0;
            return new TraceMetaDataResult(srcIndex, destTrace, metaDataCollection, MetaDataDefinition, DataDictionary);
        }
        /// <summary>
        /// Convert dataLines to TraceResult: the first line should be the header.
        /// </summary>
        protected virtual void ToData(string[] dataLines, out TraceResult[] traceResults)
        {
            traceResults = new TraceResult[0];
            // An empty array leaves PickSourceTrace with no candidates, so it returns -1.
            if (dataLines == null || dataLines.Length < 1)
            {
                return;
            }

            //the header has trace name, one FREQ and trace data
            int numberOfTraces = dataLines[1].Split(',').Length - 1;
            //the first line was header, exclude it
            int points = dataLines.Length - 1;
            double[][] traceData = new double[numberOfTraces][];
            double[] xAxisData = new double[points];

            for (int traceIndex = 0; traceIndex < traceData.Length; ++traceIndex)
            {
                traceData[traceIndex] = new double[points];
            }

            // Rows are parsed with invariant culture, and the row index doubles as the point index
            // plus one because row 0 is the DATA header line.
            for (int ptIndex = 1; ptIndex < dataLines.Length; ++ptIndex)
            {
                var values = dataLines[ptIndex].Split(new char[] { ',' });

                try
                {
                    //first value is x-axis
                    xAxisData[ptIndex - 1] = double.Parse(values[0], System.Globalization.CultureInfo.InvariantCulture);
                    for (int valueIndex = 1; valueIndex < values.Length; ++valueIndex)
                    {
                        traceData[valueIndex - 1][ptIndex - 1] = double.Parse(values[valueIndex], CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception ex)
                {
                    // Parse errors are turned into an ArgumentException that names the row index.
                    // Any other exception is rethrown as it is, and ImportFrom catches both.
                    if (ex is ArgumentNullException || ex is FormatException || ex is OverflowException)
                    {
                        throw new ArgumentException(string.Format("Fail to parse data line {0}.", ptIndex), "dataLines");
                    }

                    throw;
                }            
            }

            traceResults = new TraceResult[numberOfTraces];
            // Every result receives its own copy of the shared frequency column. The elements are
            // set in place in the array, and each one is marked NORMAL.
            for (int index2 = 0; index2 < numberOfTraces; ++index2)
            {
                var arraySize = xAxisData.Length;
                traceResults[index2].NumberOfPoints = arraySize;
    
                traceResults[index2].XValue = new DoubleArray(arraySize);
      
                traceResults[index2].YValue = new DoubleArray(arraySize);

                NativeArray.CopyFrom(traceResults[index2].XValue, xAxisData, 0, 0, arraySize, true);
                NativeArray.CopyFrom(traceResults[index2].YValue, traceData[index2], 0, 0, arraySize, true);

                traceResults[index2].ResultType = TraceResultType.NORMAL;
            }
        }
        /// <summary>
        /// Returns the destination index when a result exists there with the destination trace's
        /// type, otherwise the first result with that type, otherwise -1. ToData in this class
        /// marks every result NORMAL, so an IQ destination finds no match unless ToData is
        /// overridden.
        /// </summary>
        protected virtual int PickSourceTrace(TraceResult[] traceResults, int destTrace)
        {
            var resultTypeParams = DataDictionary.SafeGet<IEnumParameterArray>("TraceResultType");
            //Import only if trace type of the source trace and destination trace is the same. Otherwise, don't import
            var destinationTraceType = (TraceResultType) resultTypeParams[destTrace].Value;
            var sourceTrace = (traceResults.Length > destTrace && destinationTraceType == traceResults[destTrace].ResultType) ? destTrace : -1;

            if (sourceTrace == -1)
            {
                for (var index = 0; index < traceResults.Length; ++index)
                {
                    if (traceResults[index].ResultType == destinationTraceType)
                    {
                        sourceTrace = index;
                        break;
                    }
                }
            }
            return sourceTrace;
        }
        protected virtual void PreTask() {}
        protected virtual void CleanUp() {}

        /// <summary>
        /// The finalizer is not suppressed. Cleanup happens only through this call, because
        /// Dispose(false) returns at once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the metadata definition and drops every reference, so the importer cannot be
        /// used after this call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            ((IDisposable)_traceMetaData)?.Dispose();

            DataDictionary = null;
            _title = null;
            _impedance = null;
            _traceMetaData = null;
        }
    }
}
