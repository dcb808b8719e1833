/*
 * Serializes SemMeasurement results by numbered index and supplies readable labels for the
 * BTS-suffixed offset parameters. The constructor takes the result trace array from the data
 * dictionary and fills the base class's NameConversionTable. AddResults, overriding the base hook,
 * then maps indices 1 to 12 onto either values the measurement computes or raw trace values.
 */
using System;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;


namespace BriroDor.Measurements.Sem
{
    public class ISDBTSemMeasResultSerializer : MeasResultSerializerBase
    {
        SemMeasurement m_semMeasurement;
        /// <summary>
        /// Indexed per trace; AddResults reads elements 0, 1 and 2, so it must hold at least three.
        /// </summary>
        IListParameterArray m_resultTraceArray;

        public ISDBTSemMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic,
            string appName, string measName, SemMeasurement theMeas) : base(measSyncObject, keys, dic, appName, measName)
        {
            m_semMeasurement = theMeas;
            // This is an explicit cast, so an entry of another type throws InvalidCastException at
            // construction.
            m_resultTraceArray = (IListParameterArray)dic["ResultTraceArray"];

            // Each key is an internal parameter name ending in BTS (ISDBT for the limit type), and
            // each value is the label shown for it; there are 19 pairs.
            NameConversionTable.Add("LimitTypeForISDBT", "Limit Type");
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
			// Indices 2 to 4 come straight from the trace array, in order: index 2 is element 0,
			// index 3 is element 1 and index 4 is element 2. Every other index is computed by the
			// measurement.
			AddMeasResult(2, m_resultTraceArray[0].Value);
            AddMeasResult(3, m_resultTraceArray[1].Value);
            AddMeasResult(4, m_resultTraceArray[2].Value);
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
