/*
 * Builds the result columns for a DVBTH SEM measurement. The constructor caches the dictionary's
 * result trace array and fills NameConversionTable, which maps internal keys to display names. It
 * maps one more key than the DTMB serializer, the digital-video limit type. AddResults fills SCPI
 * indexes 1 through 12 in order: indexes 2 to 4 come from the first three trace array entries, and
 * the rest come from the measurement's ScpiIndexNResults methods.
 */
using System;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class DVBTHSemMeasResultSerializer : MeasResultSerializerBase
    {
        private SemMeasurement m_semMeasurement;
        private IListParameterArray m_resultTraceArray;

        public DVBTHSemMeasResultSerializer(
            object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName,
            SemMeasurement theMeas) : base(measSyncObject, keys, dic, appName, measName)
        {
            m_semMeasurement = theMeas;
            // A direct cast, so a "ResultTraceArray" entry of the wrong type fails at construction
            // with InvalidCastException.
            m_resultTraceArray = (IListParameterArray)dic["ResultTraceArray"];

            // This limit-type mapping is the only difference from the DTMB serializer's table.
            NameConversionTable.Add("LimitTypeForDigitalVideo", "Limit Type");
            // The BTS suffix is dropped in each display name, for example "OffsetMeasBWBTS"
            // becomes "Offset Meas BW".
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
            // The values are read at call time, and the array needs at least three entries or the
            // indexer fails.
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
