using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{    
    /// <summary>
    /// Class for dealing with dependencies that relate to the threshold level parameter.
    /// </summary>
    public class ThresholdLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public ThresholdLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel"), data, m_superiors)
        {
            m_ThresholdLevel = (IAmplitudeParameter)_externalObj;
            m_AbsAmpThresholdInputBuffer = (IAmplitudeParameter)_data["TXP_AbsAmpThresholdInputBuffer"];
            m_RelAmpThresholdInputBuffer = (IRelativeAmplitudeParameter)_data["TXP_RelAmpThresholdInputBuffer"];
            m_ThresholdType = (IEnumParameter)_data["TXP_ThresholdType"];
            // This constructor fixes the mode to SAMS, so the TD-SCDMA clamp in SelfAdjust never
            // applies.
            m_MeasMode = MeasMode.SAMS;
        }

        /// <summary>
        /// Ctor with measMode.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="measMode"></param>
        public ThresholdLevelDepInfo(IDataDictionary data, MeasMode measMode)
            : base(data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel"), data, m_superiors)
        {
            m_ThresholdLevel = (IAmplitudeParameter)_externalObj;
            m_AbsAmpThresholdInputBuffer = (IAmplitudeParameter)_data["TXP_AbsAmpThresholdInputBuffer"];
            m_RelAmpThresholdInputBuffer = (IRelativeAmplitudeParameter)_data["TXP_RelAmpThresholdInputBuffer"];
            m_ThresholdType = (IEnumParameter)_data["TXP_ThresholdType"];
            m_MeasMode = measMode;
        }

        /// <summary>
        /// First Change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // The clamp also runs on first change, not only on adjust.
            SelfAdjust();
        }

        /// <summary>
        /// Cover TD-SCDMA 60 dBm OL case.
        /// </summary>
        private void SelfAdjust()
        {
            // Limits apply only in TD-SCDMA mode. Absolute levels are capped at 60 and relative
            // levels at 0. For example, 65 becomes 60, and a relative +3 becomes 0. No lower limit
            // is applied here.
            if (m_MeasMode == MeasMode.TDSCDMA)
            {
                // Should support -60 dBm input + 60 dB trigger threshold OL.
                if ((eThresholdType)m_ThresholdType.Value == eThresholdType.Absolute)
                {
                    if (m_ThresholdLevel.Value > 60)
                    {
                        m_ThresholdLevel.Value = 60;
                    }
                }
                else
                {
                    if (m_ThresholdLevel.Value > 0)
                    {
                        m_ThresholdLevel.Value = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // With no instigator no buffer is copied, and only the clamp runs.
            if (null != _dependencyResolver.Instigator)
            {
                String theName = _dependencyResolver.Instigator.Name;

                // A buffer is copied only when it matches the current threshold type. Editing the
                // inactive buffer leaves the level unchanged.
                if (theName == typeof(RelAmplitudeThresholdLevelInputBufferDepInfo).Name &&
                    (eThresholdType)m_ThresholdType.Value == eThresholdType.Relative)
                {
                    // user changed the threshold type to relative and we've got a new relative
                    // amplitude threshold level.
                    m_ThresholdLevel.Value = m_RelAmpThresholdInputBuffer.Value;
                }
                else if (theName == typeof(AbsAmplitudeThresholdLevelInputBufferDepInfo).Name &&
                         (eThresholdType)m_ThresholdType.Value == eThresholdType.Absolute)
                {
                    // user changed the threshold type to absolute and we've got a new absolute
                    // amplitude threshold level.
                    m_ThresholdLevel.Value = m_AbsAmpThresholdInputBuffer.Value;
                }
                else if (theName == typeof(ThresholdTypeDepInfo).Name)
                {
                    // user changed the threshold type so we need to adjust which buffer we
                    // need to look at.
                    if ((eThresholdType)m_ThresholdType.Value == eThresholdType.Relative)
                    {
                        // A type change restores the last level saved for the new type, not the
                        // value shown before the switch.
                        m_ThresholdLevel.Value = m_RelAmpThresholdInputBuffer.Value;
                    }
                    else
                    {
                        m_ThresholdLevel.Value = m_AbsAmpThresholdInputBuffer.Value;
                    }
                }
            }
            // The clamp runs after any copy, so restored buffer values still respect the TD-SCDMA
            // limits.
            SelfAdjust();
        }

        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer = null;
        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer = null;
        private IAmplitudeParameter m_ThresholdLevel = null;
        private IEnumParameter m_ThresholdType = null;
        private MeasMode m_MeasMode;

        #region Setting up Superiors, Inferiors and Self Adjust

        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        static Type[] m_superiors = new Type[] {
            typeof(ThresholdTypeDepInfo),               // Superior for the threshold type
            typeof(AbsAmplitudeThresholdLevelInputBufferDepInfo),
            typeof(RelAmplitudeThresholdLevelInputBufferDepInfo),
            typeof(RadioStdDepInfo),
            typeof(BlueToothPacketTypeDepInfo),
        };
        #endregion
    }
}
