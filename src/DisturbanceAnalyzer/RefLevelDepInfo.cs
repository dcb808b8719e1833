using System;

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class RefLevelDepInfo : DataObjDepInfo
    {
        private IAmplitudeParameter m_refValue;
        private IAmplitudeParameter m_refValueUI;
        private IRelativeAmplitudeParameter m_offset;
		private IRelativeAmplitudeParameter m_extGainPreampDb;

        private static Type[] m_superiors = { 
            typeof(RefLevelOffsetDepInfo),
            typeof(ExtGainPreampDepInfo),
        };

        public RefLevelDepInfo(IDataDictionary info)
            : base(info["ReferenceLevel"], info, m_superiors, null)
        {
            // This value is overwritten by the next line, so the dictionary lookup is what takes
            // effect.
            m_refValue = (IAmplitudeParameter)_externalObj;                       
            m_refValue = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
			m_offset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
			m_refValueUI = _data.SafeGet<IAmplitudeParameter>(NameStrings.YReferenceLevelUI);
			m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
			
        }

        // The range of the UI has to be adjusted to compensate for the Offset and the ExtGainAmpDb when the Ref level changes.
        public override void Adjust()
        {
			// The UI range is shifted into instrument units. For example, a UI range from -170 to
			// 30 with a 10 dB offset and 5 dB gain gives a range from -165 to 35.
			double localMin = (m_refValueUI.MinValue + m_offset.Value) - m_extGainPreampDb.Value;
			double localMax = (m_refValueUI.MaxValue + m_offset.Value) - m_extGainPreampDb.Value;
			// The bound order avoids ever having min greater than max. When shifting down, min is
			// written first. Otherwise max is written first.
			if (localMax < m_refValue.MinValue)
			{
				// Update the Min value first.
				m_refValue.MinValue = localMin;
				m_refValue.MaxValue = localMax;
			}
			else
			{
				// Update the Max value first.
				m_refValue.MaxValue = localMax;
				m_refValue.MinValue = localMin;
			}
        }
    }
}
