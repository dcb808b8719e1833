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
    public class AbsAmplitudeThresholdLevelInputBufferDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public AbsAmplitudeThresholdLevelInputBufferDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("TXP_AbsAmpThresholdInputBuffer"), data, m_superiors)
        {
            m_AbsAmpThresholdInputBuffer = data.SafeGet<IAmplitudeParameter>("TXP_AbsAmpThresholdInputBuffer");
            m_ThresholdLevel = data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel");
            m_ThresholdType = data.SafeGet<IEnumParameter>("TXP_ThresholdType");
            // This constructor fixes the mode to SAMS, so the 60 cap in SelfAdjust never applies.
            m_MeasMode = MeasMode.SAMS;
        }

        /// <summary>
        /// Ctor with measMode.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="measMode"></param>
        public AbsAmplitudeThresholdLevelInputBufferDepInfo(IDataDictionary data, MeasMode measMode)
            : base(data.SafeGet<IAmplitudeParameter>("TXP_AbsAmpThresholdInputBuffer"), data, m_superiors)
        {
            m_AbsAmpThresholdInputBuffer = data.SafeGet<IAmplitudeParameter>("TXP_AbsAmpThresholdInputBuffer");
            m_ThresholdLevel = data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel");
            m_ThresholdType = data.SafeGet<IEnumParameter>("TXP_ThresholdType");
            m_MeasMode = measMode;
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The level is mirrored only in Absolute mode. In Relative mode the buffer keeps the
            // last absolute value, ready to be restored later.
            if ((eThresholdType)m_ThresholdType.Value == eThresholdType.Absolute)
            {
                // Save user's setting into buffer so that we can restore it even in case
                // if user will change ThresholdType parameter after one ore more disruptive
                // changes in the measurement.
                m_AbsAmpThresholdInputBuffer.Value = m_ThresholdLevel.Value;
            }

            // The clamp runs after the copy, so in TD-SCDMA Absolute mode the buffer never keeps a
            // value above 60.
            SelfAdjust();
        }

        /// <summary>
        /// First change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // The cap is also applied on first change.
            SelfAdjust();
        }

        /// <summary>
        /// Cover TD-SCDMA 60 dBm OL case.
        /// </summary>
        private void SelfAdjust()
        {
            if (m_MeasMode != MeasMode.TDSCDMA)
            {
                return;
            }

            // Should support -60 dBm input + 60 dB trigger threshold OL.
            if (((eThresholdType)m_ThresholdType.Value == eThresholdType.Absolute) &&
                (m_AbsAmpThresholdInputBuffer.Value > 60))
            {
                m_AbsAmpThresholdInputBuffer.Value = 60;
            }
        }

        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer = null;
        private IAmplitudeParameter m_ThresholdLevel = null;
        private IEnumParameter m_ThresholdType = null;
        private MeasMode m_MeasMode;

        #region Setting up Superiors, Inferiors and Self Adjust

        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        static Type[] m_superiors = new Type[] {
            typeof(ThresholdLevelDepInfo),       // Superior for the absolute threshold level input buffer
        };

        #endregion
    }
}
