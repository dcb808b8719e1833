/*
 * Builds the calculation parameters for auto-leveling: a point count, a holdoff point, an
 * estimated trigger level, a peak level, an estimated burst time and two flags, each with its key,
 * range and default. All the work happens in the constructor. It first creates every parameter,
 * then binds four of them to SCPI commands under the given measurement node, but only when the
 * platform database reports RF input power ranging. The holdoff point and both flags never get a
 * SCPI command here.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]
    public class AutoLevelingStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region Constructor

        /// <summary>
        /// strMeasNode is spliced verbatim into each command path, so a node of "SEM" gives
        /// ":CALCulate:SEM:LEVel:POINt".
        /// </summary>
        public AutoLevelingStateFactory(string strMeasNode, Hashtable platformDatabase)
            : base("CalcStateFactory")
        {
            _platformDatabase = platformDatabase;
            m_estimatePacketLength = new IntParameter()
            {
                Key = "SymbolOrChipNumberForAutoLevel",
                MinValue = 0,
                MaxValue=10000,
                DefaultValue = 0,
                Value = 0,
                SaveRecallType = 22
            };
            // Unlike the point count, the holdoff point has a floor of 10 rather than 0, and both
            // its default and its start value are 44.
            m_holdoffPointForAutoLevel = new IntParameter()
            {
                Key = "HoldOffPointForAutoLevel",
                DisplayName="Holdoff Time",
                MinValue=10,
                MaxValue = 10000,
                DefaultValue = 44,
                Value = 44,
                SaveRecallType = 22
            };
            // Trigger level and peak level share the same -200 to 100 range, disallow NaN and set
            // no dynamic limits.
            m_estimateTriggerLevel = new AmplitudeParameter()
            {
                CustomerVisible = true,
                Key = "EstimateTriggerLevel",
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 0,
                Value = 0,
                MaxValue =100,
                MinValue = -200,
                SaveRecallType = 22
            };
            
            m_peakLevelForAutoLevel = new AmplitudeParameter()
            {
                CustomerVisible = true,
                Key = "PeakLevelForAutoLevel", 
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 0,
                Value = 0,
                MaxValue = 100,
                MinValue = -200,
                SaveRecallType = 22
            };

            // Burst length is a double bounded to 0 through 0.03, NaN not allowed.
            m_estimatePacketTime = new DoubleParameter() { CustomerVisible = true, Key = "EstimateBurstLength", NanAllowed = false, DynamicMax = null, DynamicMin = null, DefaultValue = 0, Value = 0, MaxValue =0.03,MinValue=0, SaveRecallType = 22 };
            m_isAutoLevelingRequired = new BooleanParameter() { Key = "IsAutoLevelingRequired", DefaultValue=false,Value = false,SaveRecallType = 22 };
            // Starts true, while the leveling-required flag above starts false.
            m_isDialogBoxPopUpDuringLeveling = new BooleanParameter() { Key = "IsDialogBoxPopUpDuringLeveling", DefaultValue = true, Value = true, SaveRecallType = 22 };

            // The hashtable entry is unboxed directly, so the key must be present and hold a bool;
            // a null entry makes the cast throw.
            if ((bool)_platformDatabase["RFInputPowerRangingExists"])
            {
                SetScpiCommand(m_estimatePacketLength, ":CALCulate:" + strMeasNode + ":LEVel:POINt", false, true);
                SetScpiCommand(m_estimatePacketTime, ":CALCulate:" + strMeasNode + ":LEVel:TIME", false, true);
                SetScpiCommand(m_estimateTriggerLevel, ":CALCulate:" + strMeasNode + ":LEVel:TRIGger", false, true);
                SetScpiCommand(m_peakLevelForAutoLevel, ":CALCulate:" + strMeasNode + ":LEVel:PEAK", false, true);
            }
        }

        #endregion

        #region Private

        IIntParameter m_estimatePacketLength=null;
        IAmplitudeParameter m_estimateTriggerLevel=null;
        IAmplitudeParameter m_peakLevelForAutoLevel=null;
        IDoubleParameter m_estimatePacketTime=null;
        IIntParameter m_holdoffPointForAutoLevel = null;
        IBooleanParameter m_isAutoLevelingRequired = null;
        IBooleanParameter m_isDialogBoxPopUpDuringLeveling = null;

        readonly Hashtable _platformDatabase;
        #endregion
    }
}
