/*
 * Wraps the enum under "YRefPosition" as a plain node, listed as a superior by
 * YScaleRefLevelDepInfo.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YScaleRefPosDepInfo : DataObjDepInfo
	{
		public YScaleRefPosDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
		{
		}
	}
}
