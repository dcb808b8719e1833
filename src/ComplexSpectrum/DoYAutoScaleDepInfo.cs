/*
 * Wraps the boolean under "SPEC_DoYAutoScale_Spec" as a plain node, which YScaleDivDepInfo and
 * YScaleRefLevelDepInfo list as a superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class DoYAutoScaleDepInfo : DataObjDepInfo
	{
		public DoYAutoScaleDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_Spec"), data)
		{
		}
	}
}
