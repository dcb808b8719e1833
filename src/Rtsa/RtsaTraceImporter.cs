/*
 * Imports saved RTSA traces from text. It checks the header, reads metadata to pick the source
 * trace, parses comma-separated columns into spectrum and PVT results, and then brings the live
 * settings in line with what was loaded. PreTask switches the virtual measurement to PVT when the
 * destination trace holds a PVT result. PostTask converts Y values to dBm, copies detector and
 * trace-math settings, turns off trace update, shows the trace and raises a dirty marker when the
 * settings no longer match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;
using BriroDor.GPSA;
using Agilent.Common.Data;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Class responsible for importing traces as well as spectrum data used for the xy values
    /// </summary>
    public class RtsaTraceImporter : TraceImporterBase
    {
        /// <summary>
        /// Constructor for the RtsaTraceImporter
        /// </summary>
        /// <param name="metaDataDefinition">The meta data definition used to parse the trace file</param>
        public RtsaTraceImporter(RtsaTraceMetaData metaDataDefinition)
            : base(metaDataDefinition)
        {
        }

        protected override bool IsHeaderValid(IEnumerable<string> headerLines)
        {
            // The header must have exactly NumberOfHeaderLines lines, its first line must be Trace
            // or AllTrace and its second must equal the current title value; any mismatch, or a
            // null sequence, rejects the file.
            if (headerLines == null || headerLines.Count() != NumberOfHeaderLines)
                return false;

            if (headerLines.ElementAt(0) != "Trace" && headerLines.ElementAt(0) != "AllTrace")
                return false;

            if (headerLines.ElementAt(1) != _title.Value)
                return false;

            return true;
        }

        /// <summary>
        /// Runs task before the data is imported
        /// </summary>
        protected override void PreTask()
        {
            IEnumParameter rtsaVirtualMeasParam = DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas");

            IIntParameter selectedTraceParam = DataDictionary.SafeGet<IIntParameter>("SelectedTrace");

            RtsaVirtualMeas rtsaVirtualMeas = (RtsaVirtualMeas)rtsaVirtualMeasParam.Value;

            IEnumParameterArray traceResultTypeParam = DataDictionary.SafeGet<IEnumParameterArray>("TraceResultType");

            // The result type comes from the data dictionary entry for DestinationTrace, so the
            // decision below reflects whatever that entry holds when PreTask runs.
            TraceResultType traceResultType = (TraceResultType) traceResultTypeParam[DestinationTrace].Value;

            // If a trace was loaded to the active trace when the rtsaVirtualMeas is not PVT and the trace is PVT,
            // Virtual meas needs to be set to PVT to display the results correctly. The Trace Result type setter
            // handles setting the Virtual Meas to spectrum if a spectrum trace is chosen.
            if (traceResultType == TraceResultType.Pvt && rtsaVirtualMeas != RtsaVirtualMeas.PVT)
            {
                rtsaVirtualMeasParam.Value = RtsaVirtualMeas.PVT;
            }
        }

        protected override TraceMetaDataResult ToMetaData(int destTrace, string[] metaDataLines)
        {
            var metaData = MetaDataDefinition == null ? new MetaData[0] : MetaDataDefinition.Parse(metaDataLines);

            MetaDataCollection importedMetaData = new MetaDataCollection();
            importedMetaData.AddRange(metaData);
            MetaData traceName = metaData.FirstOrDefault(item => item.Key == "Trace Name");

            // Get the TraceStates from the imported trace
            Array tracesStates = traceName.GetCurrentValues(null);
            // Falls back to source trace 0 when the file holds too few trace states: with 6 states
            // and destTrace 2 the source is 2, but with 1 state and destTrace 2 it is 0.
            int srcTrace = tracesStates.Length > destTrace ? destTrace : 0;

            return new RtsaTraceMetaDataResult(srcTrace, destTrace, importedMetaData, MetaDataDefinition, DataDictionary);
        }

        protected override void ToData(string[] dataLines, out TraceResult[] traceResults)
        {
            // Initialize by default to empty
            traceResults = new TraceResult[0];

            // verify that there are at least 2 trace data lines. 
            if (dataLines == null || dataLines.Length < 2)
            {
                return;
            }

            // dataLines[1] holds the column names, dataLines[0] is not read, and the values start
            // at index 2.
            List<string> headerNameList = new List<string>(dataLines[1].Trim().Trim('\n').Split(','));

            int traceValueLineCount = dataLines.Length - 2;

            List<int> tracePointIndexList = new List<int>();

            // These are the column indexes of the shared X axes, or -1 when the file lacks that
            // column; each is compared with every cell position below.
            int spectrumXIndex = headerNameList.IndexOf(string.Format("{0} X", "Spectrum"));
            int pvtXIndex = headerNameList.IndexOf(string.Format("{0} X", "Pvt"));

            List<TraceResultType> traceResultTypeList = new List<TraceResultType>();

            // Iterate over the header trace names to determine the number of traces and 
            // the column index of the traces
            for (int headerIndex = 0; headerIndex < headerNameList.Count; headerIndex++)
            {
                // Result order follows column order: for the header Spectrum X,Spectrum Trace
                // 1,Pvt X,Pvt Trace 1 the trace columns are [1, 3] and the results are [Spectrum,
                // Pvt], so tracePointIndexList maps a column back to its result slot.
                if (headerNameList[headerIndex].StartsWith("Spectrum Trace"))
                {
                    traceResultTypeList.Add(TraceResultType.Spectrum);

                    tracePointIndexList.Add(headerIndex);
                }
                else if (headerNameList[headerIndex].StartsWith("Pvt Trace"))
                {
                    traceResultTypeList.Add(TraceResultType.Pvt);

                    tracePointIndexList.Add(headerIndex);
                }
            }

            // initialize the different strongly typed objects required for the trace values
            int traceCount = traceResultTypeList.Count;

            // A file with no recognised trace columns yields an empty array, just as fewer than
            // two lines returned one above.
            traceResults = new TraceResult[traceCount];

            for (int i = 0; i < traceCount; i++)
            {
                traceResults[i] = new TraceResult();
                traceResults[i].ResultType = traceResultTypeList[i];
            }

            List<double> spectrumXValueList = new List<double>();

            List<double> pvtXValueList = new List<double>();

            List<double>[] tracePointList = new List<double>[traceCount];

            for (int i = 0; i < tracePointList.Length; i++)
            {
                tracePointList[i] = new List<double>();
            }

            // Iterate over the data lines and parse the data into a double collection
            for (int dataLineIndex = 2; dataLineIndex < dataLines.Length; dataLineIndex++)
            {
                var numbers = dataLines[dataLineIndex].Trim().Trim('\n').Split(',');

                for (int index = 0; index < numbers.Length; index++)
                {
                    double number = double.NaN;

                    // The X columns are tested first, so their cells never land in a trace list; a
                    // cell that fails to parse under the current culture is dropped, which leaves
                    // that column shorter.
                    if (spectrumXIndex == index && double.TryParse(numbers[index], out number))
                    {
                        spectrumXValueList.Add(number);
                    }
                    else if (pvtXIndex == index && double.TryParse(numbers[index], out number))
                    {
                        pvtXValueList.Add(number);
                    }
                    else if (double.TryParse(numbers[index], out number))
                    {
                        // IndexOf turns the cell's column position into the result slot built from
                        // the header scan.
                        tracePointList[tracePointIndexList.IndexOf(index)].Add(number);
                    }

                }
            }

            // Pack the trace into a TraceResult object
            for (int i = 0; i < traceResults.Length; i++)
            {
                int tracePointCount = 0;

                // Packing spectrum trace results
                if (traceResults[i].ResultType == TraceResultType.Spectrum)
                {
                    // The point count is the shorter of the X and Y lists, so 501 X values and 500
                    // Y values give 500 points; all spectrum traces share spectrumXValueList.
                    tracePointCount = Math.Min(spectrumXValueList.Count, tracePointList[i].Count);
                    traceResults[i].NumberOfPoints = tracePointCount;

                    traceResults[i].XValue = new DoubleArray(tracePointCount);
                    traceResults[i].YValue = new DoubleArray(tracePointCount);

                    ArrayUtil.Copy(spectrumXValueList, traceResults[i].XValue);
                    ArrayUtil.Copy(tracePointList[i], traceResults[i].YValue);
                }
                // Packing pvt trace results
                else if (traceResults[i].ResultType == TraceResultType.Pvt)
                {
                    // PVT traces share pvtXValueList in the same way.
                    tracePointCount = Math.Min(pvtXValueList.Count, tracePointList[i].Count);
                    traceResults[i].NumberOfPoints = tracePointCount;

                    traceResults[i].XValue = new DoubleArray(tracePointCount);
                    traceResults[i].YValue = new DoubleArray(tracePointCount);

                    ArrayUtil.Copy(pvtXValueList, traceResults[i].XValue);
                    ArrayUtil.Copy(tracePointList[i], traceResults[i].YValue);
                }
            }
        }

        /// <summary>
        /// Runs task after the data has been imported
        /// </summary>
        protected override void PostTask()
        {
            // The Y units come from the first value of the Y Axis Units metadata; non-dBm data is
            // converted in place in TraceResult.YValue using the base importer's impedance.
            AntennaAmplitudeUnit yUnit = (AntennaAmplitudeUnit)TraceMetaDataResult.ImportedMetaData["Y Axis Units"].GetCurrentValue(0);

            if (yUnit != AntennaAmplitudeUnit.dBm)
            {
                // Convert the y result value into dbm
                DoubleArray valueArray = TraceResult.YValue;
                YAxisConversion.ConvertToDbm(valueArray, yUnit, _impedance);
            }

            IEnumParameterArray type = DataDictionary.SafeGet<IEnumParameterArray>("TraceResultType");

            TraceResultType resultType = (TraceResultType)type[DestinationTrace].Value;

            // Spectrum results take their detector from SpectrumMetaData and write it to the
            // destination trace's slot; any other type writes the single PvtDetector parameter
            // from the Pvt Detector metadata.
            if (resultType == TraceResultType.Spectrum)
            {
                IEnumParameterArray detectorParam = DataDictionary.SafeGet<IEnumParameterArray>("Detector");

                Detector detector = TraceMetaDataResult.SpectrumMetaData.detector;

                // Each setting here is assigned only when it differs, so a value that already
                // matches is left untouched.
                if ((Detector)detectorParam[DestinationTrace].Value != detector)
                {
                    detectorParam[DestinationTrace].Value = detector;
                }
            }
            else
            {
                IEnumParameter pvtDetector = DataDictionary.SafeGet<IEnumParameter>("PvtDetector");

                Detector detector = (Detector)TraceMetaDataResult.ImportedMetaData["Pvt Detector"].GetCurrentValue(0);
                if (pvtDetector.Value.Equals(detector) == false)
                    pvtDetector.Value = detector;
            }

            // Trace math is copied only for non-PVT results, and it is read at SourceTrace, the
            // index chosen in ToMetaData.
            if (type[DestinationTrace].Value.Equals(TraceResultType.Pvt) == false)
            {
                IEnumParameterArray traceMathTypeParam = DataDictionary.SafeGet<IEnumParameterArray>("TraceMathType");


                TraceMathMode traceMathMode = (TraceMathMode)TraceMetaDataResult.ImportedMetaData["Trace Math"].GetCurrentValue(SourceTrace);
                if ((TraceMathMode)traceMathTypeParam[DestinationTrace].Value != traceMathMode)
                {
                    traceMathTypeParam[DestinationTrace].Value = traceMathMode;
                }
            }

            // Trace Update ends up off and Trace Display on for the destination trace, whatever
            // their state before the import.
            IBooleanParameterArray traceUpdateParam = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");

            if (traceUpdateParam[DestinationTrace].Value == true)
            {
                traceUpdateParam[DestinationTrace].Value = false;
            }

            IBooleanParameterArray traceDisplayParam = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");

            if (traceDisplayParam[DestinationTrace].Value == false)
            {
                // Make sure the trace display is active
                traceDisplayParam[DestinationTrace].Value = true;
            }

            // When the imported metadata does not match the current settings, the dirty marker is
            // raised; only the first such import records its trace, because later ones find the
            // marker already true and leave DirtyTrace alone.
            if (!TraceMetaDataResult.IsCurrent(MetaDataDefinition, DestinationTrace, SourceTrace))
            {
                IBooleanParameter dirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

                if (dirtyMarker.Value == false)
                {
                    dirtyMarker.Value = true;

                    IIntParameter dirtyTrace = DataDictionary.SafeGet<IIntParameter>("DirtyTrace");

                    // The trace is stored one-based, so destination trace 0 is recorded as 1.
                    dirtyTrace.Value = DestinationTrace + 1;
                }
            }
        }
    }
}
