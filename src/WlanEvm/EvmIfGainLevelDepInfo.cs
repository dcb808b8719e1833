/*
 * Keeps the IF gain state enum and a boolean in step in both directions. A change to the state
 * switches the auto flag off and sets the boolean true only for High, false for any other state.
 * Adjust maps the boolean back, true to High and false to Low.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
	public class EvmIfGainLevelDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_ifGainAutoMan;

		private IEnumParameter m_ifGainState;
		private IBooleanParameter m_ifGainBwcc;

		public EvmIfGainLevelDepInfo(IEnumParameter ifGainState,
			IBooleanParameter ifGainAutoMan,
			IBooleanParameter ifGainBwcc
			)
			: base(ifGainState, new System.Type[] { typeof(IfGainAutoManDepInfo), typeof(IfGainStateDepInfo) })
		{
			m_ifGainAutoMan = ifGainAutoMan;
			m_ifGainState = ifGainState;
			m_ifGainBwcc = ifGainBwcc;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			m_ifGainAutoMan.Value = false;
			if ((IfGainState)m_ifGainState.Value == IfGainState.High)
			{
				m_ifGainBwcc.Value = true;
			}
			else
			{
				m_ifGainBwcc.Value = false;
			}
		}

		public override void Adjust()
		{
			// During a preset with no instigating change, the state keeps its preset value instead
			// of being rebuilt from the boolean.
			if (Instigator == null && ResolveType == DependencyResolveType.Preset)
				return;

			base.Adjust();
			if (m_ifGainBwcc.Value)
			{
				m_ifGainState.Value = IfGainState.High;
			}
			else
			{
				m_ifGainState.Value = IfGainState.Low;
			}
		}
	}
}
