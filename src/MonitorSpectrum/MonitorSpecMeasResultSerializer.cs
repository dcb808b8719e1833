/*
 * Serializes monitor spectrum results for saving or export. The constructor fills
 * NameConversionTable, pairing data-dictionary parameter names with the labels written out for
 * span, Y scale, trace, detector, bandwidth, sweep time and point settings. AddResults then takes
 * the first three entries of the result trace array and stores them as measurement results 1 to 3.
 */
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;
using Keysight.SA.UI;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class MonitorSpecMeasResultSerializer : MeasResultSerializerBase
    {
        public MonitorSpecMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Each entry pairs an internal parameter key with its output label, and some keys,
            // such as "Span", map to the same text.
            NameConversionTable.Add("Span", "Span");
            NameConversionTable.Add("YRefValue", "Ref Value");
            NameConversionTable.Add("YScalePerDiv", "Scale/Div");
            NameConversionTable.Add("YRefPosition", "Ref Position");
            NameConversionTable.Add(NameStrings.AutoScale, "Auto Scaling");

            NameConversionTable.Add(NameStrings.TraceTypeArray, "Trace Type");
            NameConversionTable.Add(NameStrings.TraceUpdateArray, "Update");
            NameConversionTable.Add(NameStrings.TraceVisibleArray, "Display");            
            NameConversionTable.Add(NameStrings.DetectorAutoArray, "Detector Auto");
            NameConversionTable.Add(NameStrings.DetectorArray, "Detector Selection");           

            // These bandwidth entries are keyed by descriptive names rather than NameStrings
            // constants, so the keys must match the dictionary names exactly.
            NameConversionTable.Add("Resolution Band Width", "Res BW");
            NameConversionTable.Add("Resolution Bandwidth Auto", "Res BW Mode");
            NameConversionTable.Add("Video Bandwidth", "Video BW");
            NameConversionTable.Add("Video Bandwidth Auto", "Video BW Mode");            
            NameConversionTable.Add(NameStrings.VbwRbwRatio, "VBW:3dB RBW");
            NameConversionTable.Add(NameStrings.VbwRbwRatioAuto, "VBW:3dB RBW Auto State");
            NameConversionTable.Add(NameStrings.SpanRbwRatio, "Span:3dB RBW");
            NameConversionTable.Add(NameStrings.SpanRbwRatioAuto, "Span:3dB RBW Auto State");
            NameConversionTable.Add("Resolution Bandwidth Shape", "Filter Type");
            
            NameConversionTable.Add("Sweep Time", "Sweep Time");
            NameConversionTable.Add("Sweep Time Auto", "Sweep Time Auto State");

            NameConversionTable.Add("Sweep Points", "Points");
        }

        /// <summary>
        /// When "ResultTraceArray" yields null, no results are added. Otherwise the array must hold
        /// at least three elements, and indexes 0 to 2 become results 1 to 3.
        /// </summary>
        protected override void AddResults()
        {
            IListParameterArray trace = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
            if (trace != null)
            {
                AddMeasResult(1, trace[0].Value);                
                AddMeasResult(2, trace[1].Value);
                AddMeasResult(3, trace[2].Value);
            }
        }
    }
}
