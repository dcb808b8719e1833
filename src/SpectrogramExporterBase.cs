/*
 * Writes one spectrogram result to a comma-separated text file. The order is the file header, the
 * metadata with an added start-time line, a data-header line, one row of frequencies, and then one
 * row per time slot with its start time and amplitudes. A nonzero frequency offset is added to the
 * caller's frequency array only for the duration of the export and is restored in the finally
 * block. Subclasses can change the frequency row and the slot rows through the two virtual export
 * methods. Any exception is reported through the message service and turns into a false return
 * value instead of being rethrown.
 */
using System;
using System.Globalization;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    public abstract class SpectrogramExporterBase : MeasResultExporter, ISpectrogramExporter
    {
        /// <summary>
        /// Set by ExportTo just before the metadata is written, because the ExportMetaData override
        /// has no access to the result and reads the start time from here.
        /// </summary>
        long _metaDataStartTime;

        public SpectrogramExporterBase(MeasMetaDataCollection metaData) : base(metaData)
        {

        }

        /// <summary>
        /// Returns true when every section was written. On failure the file may already hold part
        /// of the output, because the writer is closed without deleting it.
        /// </summary>
        public bool ExportTo(string filename, SpectrogramResult spectrogramResult)
        {
            var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
            bool bSucceeded = true;
            StreamWriterEx sw = null;
            double[] originalXData = null;

            try
            {
                sw = new StreamWriterEx(filename);

                var header = GetFileHeader();
                ExportHeader(header, sw);

                if (MetaDataDefinition != null)
                {
                    // This must be assigned before ExportMetaData runs, since that override reads
                    // it to write the Start Time line.
                    _metaDataStartTime = spectrogramResult.AbsoluteStartTime;
                    ExportMetaData(MetaDataDefinition, new int[] { spectrogramResult.TraceIndex }, sw);
                }

                var freqOfferset = _freqOffset.Value;
                if (freqOfferset != 0)
                {
                    // This modifies the caller's XData in place; the original values are restored
                    // after export.
                    originalXData = new double[spectrogramResult.XData.Length];
                    for (int i = 0; i < spectrogramResult.XData.Length; i++)
                    {
                        originalXData[i] = spectrogramResult.XData[i];
                        spectrogramResult.XData[i] = spectrogramResult.XData[i] + freqOfferset;
                    }
                }

                base.ExportDataHeader(sw);

                ExportCommonData(spectrogramResult, sw);

                ExportDepthLevelData(spectrogramResult, sw);

                bSucceeded = true;
            }
            catch (Exception ex)
            {
                msgSvc.PostErrorMsg(ScpiStatusNumber.BAD_INSTRUMENT_STATE_INT, ex.Message);
                bSucceeded = false;
            }
            finally
            {
                // This is null when the offset was zero, so the caller's frequencies were never
                // touched and nothing has to be restored.
                if (originalXData != null)
                {
                    for (int i = 0; i < originalXData.Length; i++)
                    {
                        spectrogramResult.XData[i] = originalXData[i];
                    }
                }
                if (sw != null)
                {
                    sw.Close();
                }
            }
            
            return bSucceeded;
        }

        protected override void ExportMetaData(IMetaDataCollection metaDataCollection, int[] indexes, StreamWriterEx sw)
        {
            base.ExportMetaData(metaDataCollection, indexes, sw);

            // The stored ticks are taken as local time, so ToLocalTime leaves them as they are.
            // The 17-digit stamp holds year, month, day, hour, minute, second and milliseconds
            // with no separators.
            DateTime absoluteStartTime = new DateTime(_metaDataStartTime, DateTimeKind.Local);
            sw.WriteLine(string.Format("{0},{1}", "Start Time", absoluteStartTime.ToLocalTime().ToString("yyyyMMddHHmmssfff")));
        }
        /// <summary>
        /// The label ends in a comma and each value is written with a leading comma. The row
        /// therefore reads "Frequency (Hz),,f1,f2,…", and the empty second field keeps the
        /// frequencies in line with the amplitude columns of the DATA rows, which start with an
        /// index field and a start-time field.
        /// </summary>
        protected virtual void ExportCommonData(SpectrogramResult spectrogramResult, StreamWriterEx sw)
        {
            /*FREQ, freq1, freq2, freq3, freq4, freq5, --> SpecgramResult.XData*/
            sw.Write("Frequency (Hz),");

            /*TRACE FREQ, 1.3E6, 1.3E6..., */
            for (var index = 0; index < spectrogramResult.XData.Length; ++index)
            {
                // Invariant culture keeps a dot as the decimal separator, because a comma would
                // add extra fields.
                sw.Write(string.Format(",{0}", spectrogramResult.XData[index].ToString(CultureInfo.InvariantCulture)));
            }
            sw.WriteLine();
        }

        protected virtual void ExportDepthLevelData(SpectrogramResult spectrogramResult, StreamWriterEx sw)
        {
            // One buffer of NumberOfPoints values is reused for every time slot. Each row
            // therefore writes exactly that many values, whatever the length of the slot's own
            // array.
            using (var tmpTraceData = new DoubleArray(spectrogramResult.NumberOfPoints))
            {
                var yAxisUnit = (AntennaAmplitudeUnit)(DataDictionary["Y Axis Unit"] as EnumParameter).Value;
                bool needConvert = (yAxisUnit != AntennaAmplitudeUnit.DBM);

                for (var index = 0; index < spectrogramResult.Depth; ++index)
                {
                    // Each row begins with DATA followed by the zero-based slot index, then that
                    // slot's start time. These are the two leading fields that the frequency row
                    // leaves room for.
                    sw.Write(string.Format("DATA{0},{1}", index, spectrogramResult.timePlots.StartTimeForSlot(index)));
                    DoubleArray data =  spectrogramResult.timePlots.FindYArrayFromZIndex(index);
                    // The copy takes the shorter of the two lengths, so a slot array longer than
                    // the buffer is cut off instead of overflowing it.
                    var srcLength = tmpTraceData.Length < data.Length ? tmpTraceData.Length : data.Length;
                    NativeArray.CopyFrom(tmpTraceData, data, 0, 0, srcLength, false);
                    if (needConvert)
                    {
                        // Slot data is taken to be in dBm. It is converted in the buffer only when
                        // the Y Axis Unit setting is another unit, and the impedance is passed in
                        // for units that depend on it.
                        YAxisConversion.ConvertFromDbm(tmpTraceData, yAxisUnit, _impedance);
                    }
                    
                    for (var dataPtIndex = 0; dataPtIndex < tmpTraceData.Length; ++dataPtIndex)
                    {
                        sw.Write(",");
                        // Values go through the SCPI formatting helper rather than ToString, so
                        // the text matches the instrument's numeric form.
                        sw.Write(DataExportSerializerBase.ConvertDoubleToScpiEquivalent(tmpTraceData[dataPtIndex]));
                    }
                    sw.WriteLine();
                }
            }
        }
    }
}
