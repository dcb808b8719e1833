/*
 * Wraps the phase y reference position enum in a dependency object without extra logic.
 */
using Keysight.SA.Data;
using Agilent.TMFramework;
using Common.DR;

namespace BriroDor.Measurements.PowerStep
{
	public class YRefPosPhaseDepInfo : DataObjDepInfo
	{
		public YRefPosPhaseDepInfo(IEnumParameter yRefPos) : base(yRefPos)
        { }
	}
}
