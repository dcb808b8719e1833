/*
 * Writes measurement results to text files in a fixed order: header lines, metadata, a DATA marker
 * line, then data rows, with each step a virtual hook that derived exporters can replace. Each
 * export opens the file, runs the steps inside a try block, posts any exception to the instrument
 * message service and returns false instead of throwing. TraceExporterBase adds per-trace exports
 * in two layouts. In the CSV layout, values are separated by commas. In the MDF layout, the header
 * and DATA lines start with "!" and the data is a tab-separated table between "BEGIN Block" and
 * "END". Before rows are written, Y values may be converted out of dBm and the frequency offset is
 * added to the X values.
 */
using System;
using System.Runtime.CompilerServices;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.InternalSource;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Dsp;
using BriroDor.Types;
using Agilent.Physics;
using Keysight.NativeMemory.Arrays;

using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    /// <summary>
    /// common data exporter across all measurements
    /// </summary>
    public class MeasResultExporter : ExporterBase
    {
        /// <summary>
        /// These are looked up with "as", so an entry that is missing or of another type leaves the
        /// field null. ExportData treats a null _freqOffset as a zero offset.
        /// </summary>
        protected IImpedanceParameter _impedance;
        protected IFrequencyParameter _freqOffset;
        protected IStringParameter _title;

        public MeasResultExporter(MetaDataCollection metaDataDefinition) : base(metaDataDefinition)
        {
            _impedance = DataDictionary["Impedance"] as IImpedanceParameter;
            _freqOffset = DataDictionary["Frequency Offset"] as IFrequencyParameter;
            _title = DataDictionary["DisplayTitle"] as IStringParameter;
            // These hooks are virtual calls made from the base constructor, so a derived override
            // runs before the derived constructor body has run.
            Initialize();
            InitializeEvents();
        }

        public bool ExportTo(string filename)
        {
            // When PreExport returns false, no file is created and nothing is reported.
            if (!PreExport())
                return false;
            // Fetched once so that both catch blocks can post to it, including a failure while
            // closing the writer.
            var mesgService = InstrumentServiceProvider.GetService<IMessageService>();
            StreamWriterEx sw = null;
            bool isSucceeded = false;
            try
            {
                sw = new StreamWriterEx(filename);
                DataFileHeader header = GetFileHeader();
                ExportHeader(header, sw);
                // Without a metadata definition, the file goes straight from the header lines to
                // the DATA marker.
                if (MetaDataDefinition != null)
                    ExportMetaData(MetaDataDefinition, sw);
                ExportDataHeader(sw);              
                ExportData(sw);

                isSucceeded = true;
            }
            catch (Exception e)
            {
                mesgService.PostErrorMsg(ScpiStatusNumber.MeasCoreBase, e.Message);
                isSucceeded = false;
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                    }
                    catch (Exception e)
                    {
                        // A failure while closing also makes the export fail, even if every write
                        // succeeded.
                        mesgService.PostErrorMsg(ScpiStatusNumber.MeasCoreBase, e.Message);
                        isSucceeded = false;
                    }
                }
            }

            return isSucceeded;
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeEvents()
        {
        }

        protected virtual bool PreExport()
        {
            return true;
        }

        /// <summary>
        /// builds the default file header and sets the display title into it
        /// </summary>
        protected virtual DataFileHeader GetFileHeader()
        {
            // The CSV header lines are filled by LoadData; the second line is then replaced with
            // the current display title.
            DataFileHeader header = new DataFileHeader(DataFileType.CsvFile);
            header.LoadData();
            header.DataHeaderLine2 = _title.Value;
            return header;
        }

        protected virtual void ExportHeaderMdf(DataFileHeader header, StreamWriterEx sw)
        {
            // A null header writes no lines, and the export carries on with the metadata and data.
            if (header == null) return;
            sw.WriteLine("!" + header.DataHeaderLine1);
            sw.WriteLine("!" + header.DataHeaderLine2);
            sw.WriteLine("!" + header.DataHeaderLine3);
            sw.WriteLine("!" + header.DataHeaderLine4);
        }

        protected virtual void ExportHeader(DataFileHeader header, StreamWriterEx sw)
        {
            if (header == null) return;
            sw.WriteLine(header.DataHeaderLine1);
            sw.WriteLine(header.DataHeaderLine2);
            sw.WriteLine(header.DataHeaderLine3);
            sw.WriteLine(header.DataHeaderLine4);
        }

        protected virtual void ExportMetaData(IMetaDataCollection metaDataCollection, StreamWriterEx sw)
        {
            metaDataCollection.ToCsvString(sw);
        }

        protected virtual void ExportMetaData(IMetaDataCollection metaDataCollection, int[] indexes, StreamWriterEx sw)
        {
            metaDataCollection.ToCsvString(indexes, sw);
        }

        protected virtual void ExportMetaDataMdf(IMetaDataCollection metaDataCollection, int[] indexes, StreamWriterEx sw)
        {
            metaDataCollection.ToMdfString(indexes, sw);
        }

        protected virtual void ExportDataHeader(StreamWriterEx sw)
        {
            // The explicit "\n" ends the marker line with a bare line feed instead of WriteLine's
            // line ending.
            sw.Write(string.Format("{0}\n", "DATA"));
        }

        protected virtual void ExportDataHeaderMdf(StreamWriterEx sw)
        {
            sw.Write(string.Format("!{0}\n", "DATA"));
        }

        protected virtual void ExportData(StreamWriterEx sw)
        {
        }
    }


    /// <summary>
    /// Exports a chosen set of traces as columns that share one X axis. It records the traces in
    /// _traceResults for derived exporters and passes their Index values to the header and metadata
    /// steps, so only those traces are described.
    /// </summary>
    public abstract class TraceExporterBase : MeasResultExporter, ITraceExporter
    {
        protected TraceResult[] _traceResults;
        protected TraceExporterBase(MetaDataCollection metaDataDefinition) : base(metaDataDefinition)
        {
        }

        public bool ExportToMdf(string filename, TraceResult[] traceResults)
        {
            // Reading traceResults.Length happens before the try block, so a null array throws to
            // the caller instead of being posted.
            int[] whichTraces = new int[traceResults.Length];
            for (int i = 0; i < traceResults.Length; i++)
            {
                whichTraces[i] = traceResults[i].Index;
            }

            var mesgService = InstrumentServiceProvider.GetService<IMessageService>();
            _traceResults = traceResults;
            StreamWriterEx sw = null;
            bool isSucceeded = false;
            try
            {
                sw = new StreamWriterEx(filename);
                DataFileHeader header = GetFileHeader(whichTraces);
                ExportHeaderMdf(header, sw);
                if (MetaDataDefinition != null)
                    ExportMetaDataMdf(MetaDataDefinition, whichTraces, sw);                
                // The MDF layout calls the "!"-prefixed header, metadata and data-header variants
                // instead of the CSV ones.
                ExportDataHeaderMdf(whichTraces, sw);
                ExportDataMdf(traceResults, sw);
                
                isSucceeded = true;
            }
            catch (Exception e)
            {
                mesgService.PostErrorMsg(ScpiStatusNumber.MeasCoreBase, e.Message);
                isSucceeded = false;
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                        // The writer's own success flag can only fail the result, so write errors it
                        // records without throwing also make the export return false.
                        isSucceeded = isSucceeded && sw.IsSucceeded;
                    }
                    catch (Exception e)
                    {
                        mesgService.PostErrorMsg(ScpiStatusNumber.MeasCoreBase, e.Message);
                        isSucceeded = false;
                    }
                }
            }
            return isSucceeded;
        }

        public bool ExportTo(string filename, TraceResult[] traceResults)
        {
            // Convert TraceResults to int[] para
            int[] whichTraces = new int[traceResults.Length];
            for (int i = 0; i < traceResults.Length; i++)
            {
                whichTraces[i] = traceResults[i].Index;
            }

            var mesgService = InstrumentServiceProvider.GetService<IMessageService>();
            _traceResults = traceResults;
            StreamWriterEx sw = null;
            bool isSucceeded = false;
            try
            {
                sw = new StreamWriterEx(filename);
                // Builds the header from the trace indexes rather than with the parameterless
                // GetFileHeader, so the file layout depends on how many traces are exported.
                DataFileHeader header = GetFileHeader(whichTraces);
                ExportHeader(header, sw);
                if (MetaDataDefinition != null)
                    ExportMetaData(MetaDataDefinition, whichTraces, sw);                
                ExportDataHeader(whichTraces, sw);
                ExportData(traceResults, sw);

                isSucceeded = true;

            }
            catch (Exception e)
            {
                mesgService.PostErrorMsg(ScpiStatusNumber.MeasCoreBase, e.Message);
                isSucceeded = false;
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                        isSucceeded = isSucceeded && sw.IsSucceeded;
                    }
                    catch (Exception e)
                    {
                        mesgService.PostErrorMsg(ScpiStatusNumber.MeasCoreBase, e.Message);
                        isSucceeded = false;
                    }
                }
            }
            return isSucceeded;
        }

        /// <summary>
        /// builds the default file header for the given traces and sets the display title into it
        /// </summary>
        protected virtual DataFileHeader GetFileHeader(int[] whichTraces)
        {
            // More than one trace gives the horizontal CSV layout; one trace, or none, gives the
            // vertical layout. For example, traces {1, 3} give HorizontalCsvFile.
            DataFileType dataFileType = whichTraces.Length > 1 ? DataFileType.HorizontalCsvFile : DataFileType.VerticalCsvFile;
            DataFileHeader header = new DataFileHeader(dataFileType);
            header.LoadData();
            header.DataHeaderLine2 = _title.Value;
            return header;
        }

        protected virtual void ExportDataHeader(int[] whichTraces, StreamWriterEx sw)
        {
            // Ignores whichTraces and writes the same DATA marker as the single-result export.
            base.ExportDataHeader(sw);
        }

        protected virtual void ExportDataHeaderMdf(int[] whichTraces, StreamWriterEx sw)
        {
            base.ExportDataHeaderMdf(sw);
        }
        
        protected virtual void ExportData(TraceResult[] traceResults, StreamWriterEx sw)
        {
            // An empty trace list leaves the file ending at the DATA marker, with no rows.
            if (traceResults.Length == 0)
                return;

            #region Convert to AmpUnits if need to
            IBooleanParameter normalize = DataDictionary["NormalizeState"] as IBooleanParameter;
            var amUnits = (AntennaAmplitudeUnit)(DataDictionary["Y Axis Unit"] as IEnumParameter).Value;
            // Trace values are taken to be in dBm. They are converted only when the Y unit is
            // something other than dBm and normalization is off or has no parameter.
            // ConvertFromDbm is called on each trace's Y array and its result is not kept, so the
            // values written are whatever that array holds afterwards.
            if (amUnits != AntennaAmplitudeUnit.DBm)
            {
                if (normalize == null || !normalize.Value)
                {
                    foreach (var traceResult in traceResults)
                    {
                        var yval = traceResult.YValue;
                        YAxisConversion.ConvertFromDbm(yval, amUnits, _impedance);
                    }
                }
            }
            #endregion Convert to AmpUnits if need to

            // The X axis and the point count come from the first trace only. Every other trace
            // must have at least that many Y values; a shorter one throws an index error, which
            // the calling export posts as a failure.
            var xVal = traceResults[0].XValue;
            int numberOfPoints = traceResults[0].NumberOfPoints;

            double freqOffset = (_freqOffset != null) ? _freqOffset.Value : 0;
            if (freqOffset != 0)
            {
                for (int i = 0; i < numberOfPoints; i++)
                {
                    // The offset is added to the elements of the first trace's X array. For
                    // example, with a 1 MHz offset, a point at 1e9 Hz is written as 1001000000.
                    xVal[i] += freqOffset;
                }
            }

            // Each row holds the X value followed by one comma-separated Y value per trace, in
            // array order. For example, two traces give "1000000000,-20.5,-31.2".
            for (int i = 0; i < numberOfPoints; ++i)
            {
                sw.Write(string.Format("{0}", xVal[i]));
                foreach (var tr in traceResults)
                {
                    sw.Write(string.Format(",{0}", tr.YValue[i]));
                }
                sw.WriteLine();
            }
        }

        protected virtual void ExportDataMdf(TraceResult[] traceResults, StreamWriterEx sw)
        {
            if (traceResults.Length == 0)
                return;

            #region Convert to AmpUnits if need to
            // Performs the same unit conversion and frequency offset as ExportData, so the CSV and
            // MDF exports write the same numbers.
            IBooleanParameter normalize = DataDictionary["NormalizeState"] as IBooleanParameter;
            var amUnits = (AntennaAmplitudeUnit)(DataDictionary["Y Axis Unit"] as IEnumParameter).Value;
            if (amUnits != AntennaAmplitudeUnit.DBm)
            {
                if (normalize == null || !normalize.Value)
                {
                    foreach (var traceResult in traceResults)
                    {
                        var yval = traceResult.YValue;
                        YAxisConversion.ConvertFromDbm(yval, amUnits, _impedance);
                    }
                }
            }
            #endregion Convert to AmpUnits if need to

            var xVal = traceResults[0].XValue;
            int numberOfPoints = traceResults[0].NumberOfPoints;

            double freqOffset = (_freqOffset != null) ? _freqOffset.Value : 0;
            if (freqOffset != 0)
            {
                for (int i = 0; i < numberOfPoints; i++)
                {
                    xVal[i] += freqOffset;
                }
            }

            sw.WriteLine("BEGIN Block");
            // The column headings number the traces by their position in the array, not by
            // TraceResult.Index. For example, exporting traces 2 and 4 gives the headings
            // Amplitude_1 and Amplitude_2.
            sw.Write("% Frequency(1)");
            int typeCounter = 1;
            foreach (var tr in traceResults)
            {
                sw.Write("\t Amplitude_" + typeCounter + "(1)");
                typeCounter++;
            }
            sw.WriteLine();
            for (int i = 0; i < numberOfPoints; ++i)
            {
                sw.Write(string.Format("{0}", xVal[i]));
                foreach (var tr in traceResults)
                {
                    // Rows use tabs where the CSV layout uses commas, and the table is closed by
                    // the "END" line that follows.
                    sw.Write(string.Format("\t{0}", tr.YValue[i]));
                }
                sw.WriteLine();
            }
            sw.WriteLine("END");
        }
    }
}
