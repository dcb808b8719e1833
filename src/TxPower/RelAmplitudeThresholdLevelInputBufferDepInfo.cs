using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info class that keepes track of the user's relative threshold level.
    /// </summary>
    public class RelAmplitudeThresholdLevelInputBufferDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public RelAmplitudeThresholdLevelInputBufferDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("TXP_RelAmpThresholdInputBuffer"), data, m_superiors) 
        {
            m_RelAmpThresholdInputBuffer = data.SafeGet<IRelativeAmplitudeParameter>("TXP_RelAmpThresholdInputBuffer");
            m_ThresholdLevel = data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel");
            m_ThresholdType = data.SafeGet<IEnumParameter>("TXP_ThresholdType");
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The level is mirrored only in Relative mode. In Absolute mode the buffer keeps the
            // last relative value for a later restore.
            if ((eThresholdType)m_ThresholdType.Value == eThresholdType.Relative)
            {
                // Save user's setting into buffer so that we can restore it even in case
                // if user will change ThresholdType parameter after one ore more disruptive
                // changes in the measurement.
                m_RelAmpThresholdInputBuffer.Value = m_ThresholdLevel.Value;
            }
            SelfAdjust();
        }

        /// <summary>
        /// First Change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            SelfAdjust();
        }

        private void SelfAdjust()
        {
            if (null != _dependencyResolver.Instigator)
            {
                String theName = _dependencyResolver.Instigator.Name;
                // The clamp applies only when this buffer itself started the change, and only in
                // Relative mode. For example, +5 becomes 0. Unlike the absolute cap, no
                // measurement mode restriction applies.
                if (theName == typeof(RelAmplitudeThresholdLevelInputBufferDepInfo).Name &&
                    (eThresholdType)m_ThresholdType.Value == eThresholdType.Relative &&
                    m_RelAmpThresholdInputBuffer.Value > 0.0)
                {
                    // Because relative threshold should always be negative, verify that the value is
                    // correct.  In most cases a manual value change would have the geometry allow
                    // you to change the symbol or not change it it to an illegal value.  In this case
                    // we need to re-verify that it is valid.
                    m_RelAmpThresholdInputBuffer.Value = 0.0;
                }
            }
        }

        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer = null;
        private IAmplitudeParameter m_ThresholdLevel = null;
        private IEnumParameter m_ThresholdType = null;

        #region Setting up Superiors, Inferiors and Self Adjust

        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        static Type[] m_superiors = new Type[] {
            typeof(ThresholdLevelDepInfo),       // Superior for the relative threshold level input buffer
        };

        #endregion
    }
}
