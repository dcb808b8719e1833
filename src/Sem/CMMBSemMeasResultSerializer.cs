/*
 * Serializes CMMB spectrum emission mask parameters and results for MAC. The constructor keeps the
 * owning SemMeasurement, reads the ResultTraceArray list from the data dictionary once, and maps
 * the 18 BTS-suffixed keys from CMMBSem to display names. AddResults then emits twelve indexed
 * results. Index 1 and indexes 5 to 12 come from the measurement's ScpiIndexNResults methods, and
 * indexes 2 to 4 come from the first three trace-array entries.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class CMMBSemMeasResultSerializer : MeasResultSerializerBase
    {
        private SemMeasurement m_semMeasurement;
        private IListParameterArray m_resultTraceArray;
    
        public CMMBSemMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName
            , SemMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_semMeasurement = theMeas;
            // The lookup happens once here, so AddResults reads the current values of this same
            // list object. The entry must hold an IListParameterArray, or the cast throws
            // InvalidCastException.
            m_resultTraceArray = (IListParameterArray)dic["ResultTraceArray"];

            // Each source key equals one of the trailing BTS entries in CMMBSem's key array; each
            // target name drops the BTS suffix and adds spaces.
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

        //serialized CMMB Measurement results for MAC

        protected override void AddResults()
        {

            AddMeasResult(1, m_semMeasurement.ScpiIndex1Results()); // CF.
            // Indexes 0 to 2 are read on every call, so ResultTraceArray must hold at least three
            // entries when results are added.
            AddMeasResult(2, m_resultTraceArray[0].Value);         //integRBW.
            AddMeasResult(3, m_resultTraceArray[1].Value);         //span
            AddMeasResult(4, m_resultTraceArray[2].Value);         //sweepTime

            AddMeasResult(5, m_semMeasurement.ScpiIndex5Results());         //BTS parameters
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
