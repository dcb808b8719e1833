/*
 * Builds the result columns for the DTMB SEM measurement. The constructor caches the result trace
 * array from the dictionary and maps internal offset keys to display names through
 * NameConversionTable. AddResults then fills SCPI indexes 1 through 12 in order. Indexes 2 to 4
 * read the first three entries of the trace array, and every other index calls the matching
 * ScpiIndexNResults method on the measurement passed in.
 */
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class DTMBSemMeasResultSerializer : MeasResultSerializerBase
    {
        private SemMeasurement m_semMeasurement;
        private IListParameterArray m_resultTraceArray;

        public DTMBSemMeasResultSerializer(
            object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName,
            SemMeasurement theMeas) : base(measSyncObject, keys, dic, appName, measName)
        {
            m_semMeasurement = theMeas;
            // A direct cast, so a "ResultTraceArray" entry of another type throws
            // InvalidCastException right here instead of later in AddResults.
            m_resultTraceArray = (IListParameterArray)dic["ResultTraceArray"];

            // Each BTS-suffixed key is given the display name without the suffix, for example
            // "OffsetSideBTS" becomes "Offset Side".
            NameConversionTable.Add("OffsetStateBTS", "Offset State");
            NameConversionTable.Add("OffsetStartFrequencyBTS", "Offset Start Frequency");
            NameConversionTable.Add("OffsetStopFrequencyBTS", "Offset Stop Frequency");
            NameConversionTable.Add("OffsetSideBTS", "Offset Side");
            NameConversionTable.Add("OffsetSweepTimeBTS", "Offset Sweep Time");
            NameConversionTable.Add("OffsetSweepTimeAutoBTS", "Offset Sweep Time Auto");
            NameConversionTable.Add("OffsetResolutionBWBTS", "Offset Resolution BW");
            NameConversionTable.Add("OffsetResolutionBWAutoBTS", "Offset Resolution BW Auto");
            NameConversionTable.Add("OffsetMeasBWBTS", "Offset Meas BW");
            NameConversionTable.Add("OffsetVideoBWBTS", "Offset Video BW");
            NameConversionTable.Add("OffsetVideoBWAutoBTS", "Offset Video BW Auto");
            NameConversionTable.Add("OffsetVbwRbwRatioBTS", "Offset Vbw/Rbw Ratio");
            NameConversionTable.Add("OffsetVbwRbwRatioAutoBTS", "Offset Vbw/Rbw Ratio Auto");
            NameConversionTable.Add("OffsetLimitAbsStartBTS", "Offset Limit Abs Start");
            NameConversionTable.Add("OffsetLimitAbsStopBTS", "Offset Limit Abs Stop");
            NameConversionTable.Add("OffsetLimitRelStartBTS", "Offset Limit Rel Start");
            NameConversionTable.Add("OffsetLimitRelStopBTS", "Offset Limit Rel Stop");
            NameConversionTable.Add("OffsetLimitFailMaskBTS", "Offset Limit Fail Mask");
        }

        protected override void AddResults()
        {
            AddMeasResult(1, m_semMeasurement.ScpiIndex1Results());
            // Each .Value is read when AddResults runs, so the current trace contents are
            // serialized. The array must hold at least three entries.
            AddMeasResult(2, ((IParameter<ListValue>)m_resultTraceArray[0]).Value);
            AddMeasResult(3, ((IParameter<ListValue>)m_resultTraceArray[1]).Value);
            AddMeasResult(4, ((IParameter<ListValue>)m_resultTraceArray[2]).Value);
            AddMeasResult(5, m_semMeasurement.ScpiIndex5Results());
            AddMeasResult(6, m_semMeasurement.ScpiIndex6Results());
            AddMeasResult(7, m_semMeasurement.ScpiIndex7Results());
            AddMeasResult(8, m_semMeasurement.ScpiIndex8Results());
            AddMeasResult(9, m_semMeasurement.ScpiIndex9Results());
            AddMeasResult(10, m_semMeasurement.ScpiIndex10Results());
            AddMeasResult(11, m_semMeasurement.ScpiIndex11Results());
            AddMeasResult(12, m_semMeasurement.ScpiIndex12Results());
        }
    }
}
