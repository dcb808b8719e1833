/*
 * Counterpart of the absolute-threshold handler for the REL threshold type: it syncs the
 * relative-amplitude input buffer with the shared threshold level. FirstChange copies the buffer
 * into the level and Adjust copies the level back into the buffer. Under ABS both methods write
 * nothing, so the buffer matching the current type is the one tied to the level.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class RelAmplitudeThresholdLvlInputBufferDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The buffer is passed to the base and then taken back from ExternalObject with a cast to
        /// its relative-amplitude type.
        /// </summary>
        public RelAmplitudeThresholdLvlInputBufferDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameter>("PvT_RelAmpThresholdInputBuffer"), data, m_superiors)
        {
            m_ThresholdType = _data.SafeGet<IEnumParameter>("PvT_ThresholdType");
            m_ThresholdLvl = _data.SafeGet<IDoubleParameter>("PvT_ThresholdLvl");
            m_RelAmpThresholdInputBuffer = (IRelativeAmplitudeParameter) ExternalObject;
        }

        public override void FirstChange()
        {
            // Example: type REL with a buffer of 6 gives a level of 6; under ABS this method
            // leaves the level unchanged.
            if ((AbsRelType) m_ThresholdType.Value == AbsRelType.REL)
            {
                m_ThresholdLvl.Value = m_RelAmpThresholdInputBuffer.Value;
            }
        }

        public override void Adjust()
        {
            // With a relative threshold type, Adjust copies the level back into the buffer, so
            // both hold the same number afterwards.
            if ((AbsRelType) m_ThresholdType.Value == AbsRelType.REL)
            {
                m_RelAmpThresholdInputBuffer.Value = m_ThresholdLvl.Value;
            }
        }

        /// <summary>
        /// ThresholdLvlDepInfo is the single superior type handed to the base constructor.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof (ThresholdLvlDepInfo) };

        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;
    }
}
