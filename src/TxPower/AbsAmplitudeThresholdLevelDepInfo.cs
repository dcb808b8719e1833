using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info class that keepes track of the user's absolute threshold level.
    /// </summary>
    public class AbsAmplitudeThresholdLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public AbsAmplitudeThresholdLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("TXP_AbsAmpThreshold"), data, m_superiors)
        {
            m_AbsAmpThreshold = (IAmplitudeParameter)_externalObj;
            m_ThresholdLevel = (IAmplitudeParameter)_data["TXP_ThresholdLevel"];
            m_ThresholdType = (IEnumParameter)_data["TXP_ThresholdType"];
            m_CurrentMaxPoint = (IAmplitudeParameter)_data["TXP_CurrentMaxPoint"];
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator, the absolute threshold is left unchanged.
            if (null != _dependencyResolver.Instigator)
            {
                if ((eThresholdType)m_ThresholdType.Value == eThresholdType.Relative)
                {
                    double curMax = m_CurrentMaxPoint.Value;
                    double newAbsAmpThreshold = 0.0;
                    // The relative level is subtracted whatever its sign, so +10 and -10 give the
                    // same result. For example, a max of -5 dBm with a level of -10 gives -15 dBm.
                    if (m_ThresholdLevel.Value > 0.0)
                    {
                        newAbsAmpThreshold = curMax - m_ThresholdLevel.Value;
                    }
                    else
                    {
                        newAbsAmpThreshold = curMax + m_ThresholdLevel.Value;
                    }
                    // Returns before the absolute-case assignment below, so relative mode never
                    // copies the level directly.
                    m_AbsAmpThreshold.Value = newAbsAmpThreshold;
                    return;
                }
                // In the absolute case the absolute amplitude threshold level
                // is just equal to the threshold level.
                m_AbsAmpThreshold.Value = m_ThresholdLevel.Value;
            }
        }

        private IAmplitudeParameter m_AbsAmpThreshold = null;
        private IAmplitudeParameter m_ThresholdLevel = null;
        private IEnumParameter m_ThresholdType = null;
        private IAmplitudeParameter m_CurrentMaxPoint = null;

        #region Setting up Superiors, Inferiors and Self Adjust

        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        static Type[] m_superiors = new Type[] {
            typeof(ThresholdLevelDepInfo),       // Superior for the threshold level
            typeof(ThresholdTypeDepInfo),        // Superior for the threshold type
            typeof(CurrentMaxPointDepInfo),      // Superior for the maximum threshold in the trace
        };

        #endregion
    }
}
