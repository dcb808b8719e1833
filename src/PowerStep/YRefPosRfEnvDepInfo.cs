/*
 * Wraps the RF-envelope y reference position enum, with no logic beyond the base.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.PowerStep
{
	public class YRefPosRfEnvDepInfo : DataObjDepInfo
	{
		public YRefPosRfEnvDepInfo(IEnumParameter yRefPos) : base(yRefPos)
        { }
	}
}
