/*
 * Aborts and restarts the measurement passed to the constructor each time the dependency resolver
 * adjusts this entry, which is registered as depending on TriggerRestartDepInfo.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;

namespace BriroDor.Measurements.CombinedFixWimax
{
	#region Sweep Trigger Restart Dependency
	/// <summary>
	/// Restart measurement when the last trigger is changed.
	/// </summary>
	public class CFWimaxAbortAndRestartDepInfo : DependencyInfo
	{
		public CFWimaxAbortAndRestartDepInfo(IMeasurement meas)
			: base(new Type[] { typeof(TriggerRestartDepInfo) })
		{
			m_theMeas = meas;
		}

		public override void Adjust()
		{
			m_theMeas.AbortAndRestart();
		}

		IMeasurement m_theMeas;
	}
	#endregion
}
