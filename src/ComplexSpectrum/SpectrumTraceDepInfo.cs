/*
 * Registers the list under "SPEC_SpectrumTrace" as a trace node tagged with ID -10.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class SpectrumTraceDepInfo : TraceBaseDepInfo
	{
		public SpectrumTraceDepInfo(IDataDictionary data) :
			base(data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace"), data)
		{
			this._ID = -10; // for debug .Name
		}
	}
}
