/*
 * Declares the result-side data objects of the carrier-aggregation EVM measurement and creates
 * them all once, from the constructor, in DefineDataObjects. Scalar result lists exist for the
 * combined result and for component carriers 1 to 4, next to cross-carrier, IQ offset and
 * error-status lists and two float trace-export lists; every list starts empty with SaveRecallType
 * 0. The remaining scalars hold acquisition information (detected peak power, maximum RF envelope
 * power, sample interval, IF bandwidth, sample count, trigger delay) and use
 * SaveRecallState.InstDependents. Each object is identified only by its Key string.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using System.ComponentModel;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using BriroDor.MacUtilities;

using BriroDor.Physics;

using BriroDor.Vsa.Measurement;
using BriroDor.Measurements.LteAdvCommon;



namespace BriroDor.Measurements.LteAdvCevm
{
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        #region Fields

        /// <summary>
        /// Combined scalar results under the key ScalarResults; the per-carrier lists below reuse
        /// that key with a numeric suffix.
        /// </summary>
        private SAListParameter<double> m_scalarResults;

        private SAListParameter<double> m_scalarResultsForCC1;

        private SAListParameter<double> m_scalarResultsForCC2;

        private SAListParameter<double> m_scalarResultsForCC3;

        private SAListParameter<double> m_scalarResultsForCC4;

        private SAListParameter<double> m_scalarCrossCCResults;

        private SAListParameter<double> m_scalarIQOffsetResults;

        private IListParameter m_errorStatus;

        private SAListParameter<float> m_TraceIQFloat;

        private SAListParameter<float> m_TraceMagSqr;

        private IDoubleParameter m_DetectedPeakPower;

        private IDoubleParameter m_MaxRfEnvPower;

        private ITimeParameter m_ActualSampleInterval;

        private IFrequencyParameter m_ActualIFBW;

        private IIntParameter m_ActualNumOfSamples;

        private IDoubleParameter m_TriggerDelayResult;

        #endregion

        #region Constructor

        public ResultStateFactory()
            : base("ResultStateFactory")
        {
            DefineDataObjects();
        }
        #endregion

        private void DefineDataObjects()
        {
            #region Scalar Results

            m_scalarResults = CreateDoubleListParameter("ScalarResults");

            // cc starts at 1 and is pre-incremented before each later use, giving keys
            // ScalarResults1, ScalarResults2, ScalarResults3 and ScalarResults4.
            int cc = 1;
            m_scalarResultsForCC1 = CreateDoubleListParameter("ScalarResults" + cc.ToString());
            m_scalarResultsForCC2 = CreateDoubleListParameter("ScalarResults" + (++cc).ToString());
            m_scalarResultsForCC3 = CreateDoubleListParameter("ScalarResults" + (++cc).ToString());
            m_scalarResultsForCC4 = CreateDoubleListParameter("ScalarResults" + (++cc).ToString());

            // Built inline with the same steps CreateDoubleListParameter performs (key, empty
            // list, SaveRecallType 0), keyed ScalarCrossCCResults.
            m_scalarCrossCCResults = new SAListParameter<double>();
            m_scalarCrossCCResults.Key = "ScalarCrossCCResults";
            m_scalarCrossCCResults.Value = new SAListValue<double>(new double[0]);
            m_scalarCrossCCResults.SaveRecallType = 0;
            
            // Uses the non-generic ListParameter, so the element type is set explicitly to
            // DoubleParameter, and Key and SaveRecallType are reached through the DataObject cast.
            m_errorStatus = new ListParameter();
            ((DataObject)m_errorStatus).Key = "ErrorStatus";
            m_errorStatus.ElementType = new DoubleParameter();
            m_errorStatus.Value = new ListValue(new double[0]);
            ((DataObject)m_errorStatus).SaveRecallType = 0;

            m_scalarIQOffsetResults = new SAListParameter<double>();
            m_scalarIQOffsetResults.Key = "ScalarIQOffsetResults";
            m_scalarIQOffsetResults.Value = new SAListValue<double>(new double[0]);
            m_scalarIQOffsetResults.SaveRecallType = 0;

            #endregion

            #region Trace Export
            // The IQ trace and the magnitude-squared trace are float lists rather than double
            // lists, each starting empty with SaveRecallType 0.
            m_TraceIQFloat = new SAListParameter<float>();
            m_TraceIQFloat.Key = "TraceIQFloat";
            m_TraceIQFloat.Value = new SAListValue<float>(new float[0]);
            m_TraceIQFloat.SaveRecallType = 0;
            
            m_TraceMagSqr = new SAListParameter<float>();
            m_TraceMagSqr.Key = "TraceMagSqr";
            m_TraceMagSqr.Value = new SAListValue<float>(new float[0]);
            m_TraceMagSqr.SaveRecallType = 0;

            #endregion

            #region Result Information

            m_DetectedPeakPower = new DoubleParameter();
            ((ISetting)m_DetectedPeakPower).Key = "DetectedPeakPowerLevelRFBurstRel";
            // Value is copied from the default, so the parameter reads -999.0 until a result is
            // stored.
            m_DetectedPeakPower.DefaultValue = -999.0;
            m_DetectedPeakPower.Value = m_DetectedPeakPower.DefaultValue;
            ((ISetting)m_DetectedPeakPower).SaveRecallType = SaveRecallState.InstDependents;

            m_MaxRfEnvPower = new DoubleParameter();
            ((ISetting)m_MaxRfEnvPower).Key = "MaxRfEnvPower";
            // Same default-then-value pattern, starting at 10.0.
            m_MaxRfEnvPower.DefaultValue = 10.0;
            m_MaxRfEnvPower.Value = m_MaxRfEnvPower.DefaultValue;
            ((ISetting)m_MaxRfEnvPower).SaveRecallType = SaveRecallState.InstDependents;

            m_ActualSampleInterval = new TimeParameter();
            ((ISetting)m_ActualSampleInterval).Key = "ActualSampleInterval";
            // The sample interval and IF bandwidth use the {0:A5} format with s and Hz suffixes;
            // the sample count uses {0:D}.
            m_ActualSampleInterval.FormatString = @"{0:A5}s";
            ((ISetting)m_ActualSampleInterval).SaveRecallType = SaveRecallState.InstDependents;

            m_ActualIFBW = new FrequencyParameter();
            ((ISetting)m_ActualIFBW).Key = "ActualIFBW";
            m_ActualIFBW.FormatString = @"{0:A5}Hz";
            ((ISetting)m_ActualIFBW).SaveRecallType = SaveRecallState.InstDependents;

            m_ActualNumOfSamples = new IntParameter();
            ((ISetting)m_ActualNumOfSamples).Key = "ActualNumOfSamples";
            m_ActualNumOfSamples.FormatString = @"{0:D}";
            ((ISetting)m_ActualNumOfSamples).SaveRecallType = SaveRecallState.InstDependents;

            // Unlike the other result scalars, no default, initial value or format string is
            // assigned here.
            m_TriggerDelayResult = new DoubleParameter();
            ((ISetting)m_TriggerDelayResult).Key = "TriggerDelayResult";
            ((ISetting)m_TriggerDelayResult).SaveRecallType = SaveRecallState.InstDependents;

            #endregion
        }

        #region ScalarResults

        /// <summary>
        /// Creates an empty double list parameter under the given key with SaveRecallType 0; it is
        /// used for the combined and the four per-carrier scalar result lists.
        /// </summary>
        private SAListParameter<double> CreateDoubleListParameter(string keyName)
        {
            var param = new SAListParameter<double>();
            param.Key = keyName;
            param.Value = new SAListValue<double>(new double[0]);
            ((DataObject)param).SaveRecallType = 0;
            return param;
        }

        #endregion
    }
}
