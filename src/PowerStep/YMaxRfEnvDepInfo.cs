/*
 * Wraps the RF-envelope y-max parameter in a dependency object, adding nothing.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.PowerStep
{
	public class YMaxRfEnvDepInfo : DataObjDepInfo
	{
		public YMaxRfEnvDepInfo(IDoubleParameter yMax) : base(yMax)
        { }
	}
}
