/*
 * Writes a density histogram as comma-separated text: a header row of frequencies, then one row
 * per amplitude level, each holding that level's density counts across frequency. Export happens
 * only when the density result flag in the data dictionary is set, and only the first trace
 * result's frequency axis is used. Amplitude rows start at the display bottom and climb toward the
 * reference level.
 */
using System;
using System.Globalization;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Serialize;

namespace BriroDor.GPSA
{
    public class DensityExporter : TraceExporterBase
    {
        protected GpsaEngine Engine { get; private set; }

        public DensityExporter(MeasMetaDataCollection metaData, GpsaEngine engine)
            : base(metaData)
        {
            Engine = engine;
        }

        protected override bool PreExport()
        {
            var densityState = DataDictionary["DensityResultState"] as Keysight.SA.Data.IBooleanParameter;
            // Returns false when the parameter is missing or is not a boolean parameter.
            return densityState != null && densityState.Value;
        }

        protected virtual void ExportData(TraceResult traceResult, StreamWriterEx sw)
        {
            var histogram = Engine.Sweep.RtsaResults.Histogram;
            var density = histogram.DensityMap;
            int width = histogram.Width;
            int height = histogram.Height;
            double refLevel = Engine.SweepParms.RefLevel;
            double scalePerDiv = Engine.SweepParms.ScalePerDiv;
            double bottomAmplitude = refLevel - scalePerDiv * 10d;
            // Example: ref level 0, 10 dB/div, height 100 gives bottom -100 and 1 dB per row, so
            // row 5 is -95 dBm.
            double scalePerPixel = scalePerDiv * 10d / height;
            var xValue = traceResult.XValue;
            var yValue = traceResult.YValue;
            ImportExportCommon.AdjustTraceResult(DataDictionary, xValue, yValue);
            // Limits columns to the available frequency values.
            width = System.Math.Min(xValue.Length, width);
            var index = 0;
            sw.Write("Freq/Ampl");
            for (int j = 0; j < width; j++)
                sw.Write(string.Format(",{0} Hz", xValue[j].ToString(CultureInfo.InvariantCulture)));
            sw.WriteLine();
            for (int i = 0; i < height; i++)
            {
                // Rows are strided by the full histogram width, so clipped columns don't shift
                // later rows.
                index = i * histogram.Width;
                var ampl = (float)(bottomAmplitude + i * scalePerPixel);
                sw.Write(string.Format("{0} dBm", DataExportSerializerBase.ConvertFloatToScpiEquivalent(ampl)));
                for (int j = 0; j < width; j++)
                {
                    sw.Write(string.Format(",{0}", density[index]));
                    index++;
                }

                sw.WriteLine();
            }
        }

        protected override void ExportData(TraceResult[] traceResults, StreamWriterEx sw)
        {
            // Only the first result is exported.
            ExportData(traceResults[0], sw);
        }
    }
}
