/*
 * Wraps the phase y reference value. FirstChange and Adjust are both overridden with empty bodies,
 * so this object makes no adjustment.
 */
using Keysight.SA.Data;

using Agilent.TMFramework;
using Common.DR;


namespace BriroDor.Measurements.PowerStep
{
	public class YRefValuePhaseDepInfo : DataObjDepInfo
	{
		public YRefValuePhaseDepInfo(IDoubleParameter yRefValue) : base (yRefValue)
        {}

		public override void FirstChange()
		{}

		public override void Adjust()
		{}
	}
}
