using System;
using Common.DR;
using IDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Y scale ref level dependency info
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        #region Fields

        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IAmplitudeParameter m_MaxCurPwr;
        private IBooleanParameter m_DoYAutoScale;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize new instance of YScaleRefLevelRfEnvDependencyInfo
        /// </summary>
        /// <param name="data"></param>
        public YScaleRefLevelRfEnvDepInfo(IDictionary data)
            : base(data.SafeGet<IDoubleParameter>("LPS_YRefLevel_RfEnv"), data,
                m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("LPS_YRefLevel_RfEnv");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("LPS_YScalePerDiv_RfEnv");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("LPS_YRefPosition_RfEnv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("LPS_YAutoScale_RfEnv");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("LPS_DoYAutoScale_RfEnv");
            m_MaxCurPwr = data.SafeGet<IAmplitudeParameter>("LPS_MaxCurrentRfEnvPwr");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overriden to adjust YScaleRefLevel parameter
        /// </summary>
        public override void Adjust()
        {
            // Base adjustment runs first so the checks below see the values it leaves.
            base.Adjust();

            bool doAdjustment = false;
            if (m_DoYAutoScale.Value)
                doAdjustment = true;

            // Auto-scaling is also applied when the auto-scale flag itself caused this resolve, so
            // turning it on rescales at once.
            if (!doAdjustment && _dependencyResolver.Instigator != null)
            {
                string instigator = _dependencyResolver.Instigator.Name;
                if (instigator == typeof(YAutoScalingRfEnvDepInfo).Name)
                    doAdjustment = true;
            }

            // Both a trigger and the auto-scale flag being on are needed; with auto-scale off a
            // manual reference level is left as is.
            if (doAdjustment && m_YAutoScaling.Value)
            {
                // The search starts at 50 and steps by 10, so the reference level always
                // lands on a multiple of 10.
                double resultYRefLevel = 50.0;
                bool stop = false;
                double maxPower = m_MaxCurPwr.Value;

                // Invalid max power - gets set to a big negative number. Use default in this case.
                if (Math.Abs(maxPower) > 500 || double.IsNaN(maxPower))
                {
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                    return;
                }

                //Adjust yref level until current max power fits inside graph
                do
                {
                    // The band is 10 wide, matching the fixed 10 per division set by the scale
                    // rule.
                    double lowerAllowedLimit = resultYRefLevel - 10;
                    if ((maxPower < resultYRefLevel) && (maxPower >= lowerAllowedLimit))
                    {
                        stop = true;
                    }
                    else if (maxPower >= resultYRefLevel)
                    {
                        // Steps up while the max power is above the band and down while it is
                        // below; the check above must stay in front of it.
                        resultYRefLevel += 10;
                    }
                    else
                    {
                        resultYRefLevel -= 10;
                    }
                } while (!stop);

                // One step of headroom is added above the band. For example, max power -23 stops
                // the loop at band [-30, -20), and the reference level becomes -10.
                resultYRefLevel += 10;
                m_YScaleRefLevel.Value = resultYRefLevel;
            }
        }

        #endregion

        #region Private Members

        private static Type[] m_superiors = new Type[]{
            typeof(YScaleRefPosRfEnvDepInfo),
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo)};

        #endregion
    }
}
