/*
 * Two dependency objects, one per x reference position enum parameter; neither adds behaviour
 * beyond its base constructor.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PowerStep
{

	public class XRefPosDepInfoRfEnv : DataObjDepInfo
	{
		public XRefPosDepInfoRfEnv(IEnumParameter xRefPos) : base(xRefPos)
		{}
	}

	public class XRefPosDepInfoPhaseErr : DataObjDepInfo
	{
		public XRefPosDepInfoPhaseErr(IEnumParameter xRefPos) : base(xRefPos)
		{}
	}

}
