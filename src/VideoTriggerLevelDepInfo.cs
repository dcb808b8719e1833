using Common.DR;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Video Trigger Level. It keeps the
    /// hardware internal version of this datum in sync.
    /// </summary>
    // ************************************************************************
    public class VideoTriggerLevelDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public VideoTriggerLevelDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Video Trigger Level"),
            dict, m_sups, "VideoTriggerLevelDepInfo")
        {
            // Optional. When absent, the offset is treated as 0 and the hardware level equals the
            // user level.
            m_rlOffset = dict["ReferenceLevelOffsetUI"]
                as IRelativeAmplitudeParameter;
            m_vidLevelHw = dict.SafeGet<IAmplitudeParameter>(
                "Video Trigger Level HW");
            m_vidLevel = dict.SafeGet<IAmplitudeParameter>(
                "Video Trigger Level");
        }

        #region Overrides of DataObjDepInfo

        // ********************************************************************
        /// <summary>
        /// If this is the first time our value is changed, the hardware setting
        /// for trigger level should be the user value offset by the reference
        /// level.
        /// </summary>
        // ********************************************************************
        public override void FirstChange()
        {
            if (m_rlOffset != null)
            {
                // The hardware level excludes the reference level offset. For example, a user
                // level of -20 with an offset of 10 gives a hardware level of -30.
                m_vidLevelHw.Value = m_vidLevel.Value - m_rlOffset.Value;
            }
            else
            {
                m_vidLevelHw.Value = m_vidLevel.Value;
            }
        }

        // ********************************************************************
        /// <summary>
        /// Change the limits for the trigger level depending on the reference
        /// level and possible rev-ref level offset.
        /// </summary>
        // ********************************************************************
        public override void Adjust()
        {
            double ofs = 0.0;
            // With no offset parameter the limits are treated as increasing, so max is written
            // before min.
            bool reflevIncreasing = true;

            if (m_rlOffset != null)
            {
                ofs = m_rlOffset.Value;
                reflevIncreasing = (ofs > m_rlOffset.PreviousValue);
            }

            // Limits are -170 to 30 shifted by the offset. For example, an offset of 10 gives -160
            // to 40.
            double max = 30.0 + ofs;
            double min = -170.0 + ofs;

            // The write order avoids a transient state where the minimum exceeds the maximum. When
            // raising the limits, max goes first; when lowering them, min goes first, unless the
            // old max is already at or below the new min.
            if (reflevIncreasing)
            {
                m_vidLevel.MaxValue = max;
                m_vidLevel.MinValue = min;
            }
            else if (m_vidLevel.MaxValue <= min)
            {
                m_vidLevel.MaxValue = max;
                m_vidLevel.MinValue = min;
            }
            else
            {
                // The order in which this is done is important. 
                m_vidLevel.MinValue = min;
                m_vidLevel.MaxValue = max;
            }

            // Any instigator means a superior such as the offset changed, so the user level
            // follows the hardware level. Without one the user edited the level directly.
            if (_dependencyResolver.Instigator != null)
            {
                // reference level changed, update the level to remain
                // within the limits
                m_vidLevel.Value = m_vidLevelHw.Value + ofs;
            }
            else
            {
                // user changed trigger level, update hardware version
                m_vidLevelHw.Value = m_vidLevel.Value - ofs;
            }
        }
        #endregion

        #region private
        private static string[] m_sups = new []
        {
            "RefLevelOffsetDepInfo", "RefLevelOffsetStateDepInfo"
        };
        private IRelativeAmplitudeParameter m_rlOffset;
        private IAmplitudeParameter m_vidLevelHw;
        private IAmplitudeParameter m_vidLevel;
        #endregion
    }
}
