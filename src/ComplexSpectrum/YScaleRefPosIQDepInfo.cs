/*
 * Wraps the enum under "YRefPosition" as a plain node, listed as a superior by
 * YScaleRefLevelIQDepInfo.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YScaleRefPosIQDepInfo : DataObjDepInfo
	{
		public YScaleRefPosIQDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
		{
		}
	}
}
