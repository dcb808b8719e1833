/*
 * Keeps the absolute-amplitude threshold input buffer and the shared threshold level in step while
 * the threshold type is ABS. FirstChange pushes the buffer value into the level, and Adjust pushes
 * the level back into the buffer. With any other threshold type both methods leave both values
 * alone.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class AbsAmplitudeThresholdLvlInputBufferDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The buffer parameter is passed to the base constructor and then read back below through
        /// ExternalObject with a cast, instead of being looked up a second time.
        /// </summary>
        public AbsAmplitudeThresholdLvlInputBufferDepInfo(IDataDictionary data) : base(data.SafeGet<IAmplitudeParameter>("PvT_AbsAmpThresholdInputBuffer"), data, m_superiors)
        {
            m_ThresholdType = _data.SafeGet<IEnumParameter>("PvT_ThresholdType");
            m_ThresholdLvl = _data.SafeGet<IDoubleParameter>("PvT_ThresholdLvl");
            m_AbsAmpThresholdInputBuffer = (IAmplitudeParameter) ExternalObject;
        }

        public override void FirstChange()
        {
            // Example: with type ABS and a buffer holding -30, the level becomes -30; with REL the
            // level is left as it was.
            if ((AbsRelType) m_ThresholdType.Value == AbsRelType.ABS)
            {
                m_ThresholdLvl.Value = m_AbsAmpThresholdInputBuffer.Value;
            }
        }

        public override void Adjust()
        {
            // With an absolute threshold type, Adjust copies the level back into the buffer, so
            // both hold the same number afterwards.
            if ((AbsRelType) m_ThresholdType.Value == AbsRelType.ABS)
            {
                m_AbsAmpThresholdInputBuffer.Value = m_ThresholdLvl.Value;
            }
        }

        /// <summary>
        /// Names ThresholdLvlDepInfo as the single superior type given to the base constructor.
        /// </summary>
        private static Type[] m_superiors = new Type[] {typeof(ThresholdLvlDepInfo)};

        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer;
    }
}
