using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This dependency info adjusts RefValue
    /// </summary>
    public class RefLevelDepInfo : DataObjDepInfo
    {
        /// <Summary> The referencelevel parameter
        /// </Summary>
        private IAmplitudeParameter m_refValue;
        /// <summary> The referencelevel parameter
        /// </summary>
        private IAmplitudeParameter _refValueUI;
        /// <summary> The offset parameter
        /// </summary>
        private IRelativeAmplitudeParameter m_offset;
        /// <summary> The GainMode | The Set value of Ext Gain
        /// </summary>
        private IRelativeAmplitudeParameter m_extGainPreampDb;

        /// <summary>
        /// Adjusts after RefLevelOffsetDepInfo and ExtGainPreampDepInfo, so the offset and external
        /// gain read in Adjust are already current.
        /// </summary>
        public RefLevelDepInfo(IDataDictionary data) : base(data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel), data, m_superiors)
        {
            m_refValue = data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel);
            m_offset = data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            _refValueUI = _data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_extGainPreampDb = data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
        }

        /// <summary>
        /// The method to adjust dependent object
        /// </summary>
        public override void  Adjust()
        {
            DependencyInfo depInfo = _dependencyResolver.Instigator;

            // The reference-level limits are the UI limits shifted by the offset minus external
            // gain, e.g. UI max 30, offset 5, gain 10 gives 25.
            double MinValue = _refValueUI.MinValue + m_offset.Value - m_extGainPreampDb.Value;
            double MaxValue = _refValueUI.MaxValue + m_offset.Value - m_extGainPreampDb.Value;

            // When the new range lies wholly below the current minimum, the minimum is lowered
            // first so min never exceeds max in between; otherwise the maximum is raised first.
            if (MaxValue < m_refValue.MinValue)
            {
                m_refValue.MinValue = MinValue;
                m_refValue.MaxValue = MaxValue;
            }
            else
            {
                m_refValue.MaxValue = MaxValue;
                m_refValue.MinValue = MinValue;
            }
        }
        static private Type[] m_superiors = new Type[] { typeof(RefLevelOffsetDepInfo), typeof(ExtGainPreampDepInfo) };

    }
}
