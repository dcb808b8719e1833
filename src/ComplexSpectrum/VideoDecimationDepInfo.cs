/*
 * Registers the decimation integer parameter with the resolver as a plain dependency that passes
 * no superiors list.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class VideoDecimationDepInfo : DataObjDepInfo
	{
		// Constructor
        public VideoDecimationDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("SPEC_Decimation"), data)
		{
		}
	}
}
