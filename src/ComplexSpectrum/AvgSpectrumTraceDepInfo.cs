/*
 * Registers the list parameter stored under "SPEC_AvgSpectrumTrace" as a trace dependency node
 * tagged with ID -20.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class AvgSpectrumTraceDepInfo : TraceBaseDepInfo
	{
		public AvgSpectrumTraceDepInfo(IDataDictionary data) :
			base(data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace"), data)
		{
			this._ID = -20; // for debug .Name
		}
	}
}
