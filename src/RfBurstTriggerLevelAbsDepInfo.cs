/*
 * Keeps the absolute RF burst trigger level, which includes the reference level offset, in step
 * with a hardware level that excludes it. FirstChange derives the hardware level from the edited
 * level. Adjust shifts the level's limits by the offset, then syncs one value from the other.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class RfBurstTriggerLevelAbsDepInfo : DataObjDepInfo
	{
		public RfBurstTriggerLevelAbsDepInfo(IDataDictionary dict) :
			base(dict.SafeGet<IParameter>("RFBurst Trigger Level Abs"), dict, m_sups, "RfBurstTriggerLevelAbsDepInfo")
		{
			m_rlOffset = dict["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
			m_hwLevel = dict.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs Hw"); 
			m_level = dict.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs"); 
			m_defaultMax = m_level.MaxValue;
			m_defaultMin = m_level.MinValue;
		}

		public override void FirstChange()
		{
			if (m_rlOffset != null)
				m_hwLevel.Value = m_level.Value - m_rlOffset.Value;
			else
				m_hwLevel.Value = m_level.Value;
		}

		public override void Adjust()
		{
			double rlo = 0.0;
			bool raised = true;
			if (m_rlOffset != null)
			{
				rlo = m_rlOffset.Value;
				raised = rlo > m_rlOffset.PreviousValue;
			}

			double max = m_defaultMax + rlo;
			double min = m_defaultMin + rlo;

			// The limits are set in an order chosen so that Min stays at or below Max at each
			// step. With defaults of -50 to 10 and the offset going from 0 to 5, Max becomes 15
			// before Min becomes -45.
			if (raised)
			{
				m_level.MaxValue = max;
				m_level.MinValue = min;
			}
			else
			{
				if (m_level.MaxValue <= min)
				{
					m_level.MaxValue = max;
					m_level.MinValue = min;
				}
				else
				{ 
					m_level.MinValue = min;
					m_level.MaxValue = max;
				}
			}
            
            // With an instigator, the hardware level stays and the level follows the offset: hw
            // -30 with offset 5 gives -25. Otherwise the hardware level is taken from the level.
            if (_dependencyResolver.Instigator != null)
				m_level.Value = m_hwLevel.Value + rlo; 
			else
				m_hwLevel.Value = m_level.Value - rlo; 
		}

		static string[] m_sups = new string[] { "RefLevelOffsetDepInfo", "RefLevelOffsetStateDepInfo"};
		double m_defaultMax;
		double m_defaultMin;
		IRelativeAmplitudeParameter m_rlOffset;
		IAmplitudeParameter m_hwLevel;
		IAmplitudeParameter m_level;
	}
}
