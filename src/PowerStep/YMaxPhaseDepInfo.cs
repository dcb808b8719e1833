/*
 * Wraps the phase y-max double parameter in a dependency object with no added behaviour.
 */
using Keysight.SA.Data;
using Agilent.TMFramework;
using Common.DR;


namespace BriroDor.Measurements.PowerStep
{
	public class YMaxPhaseDepInfo : DataObjDepInfo
	{
		public YMaxPhaseDepInfo(IDoubleParameter yMax) : base(yMax)
        { }
	}
}
