/*
 * Wraps the enum under "SPEC_XRefPositionIQ" as a plain node, listed as a superior by
 * XScaleRefLevelDepInfo.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class XScaleRefPosDepInfo : DataObjDepInfo
	{
		public XScaleRefPosDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("SPEC_XRefPositionIQ"), data)
		{
		}
	}
}
