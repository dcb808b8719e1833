/*
 * Wraps the boolean under "SPEC_DoYAutoScale_IQ" as a plain node, which YScaleDivIQDepInfo and
 * YScaleRefLevelIQDepInfo list as a superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class DoYAutoScaleIQDepInfo : DataObjDepInfo
	{
		public DoYAutoScaleIQDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_IQ"), data)
		{
		}
	}
}
