/*
 * Registers the list under "SPEC_ITrace" as a trace node tagged -30; YScaleDivIQDepInfo reads the
 * same list for its autoscale peak.
 */
using BriroDor.Measurements.ComplexSpectrum;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class ITraceDepInfo : TraceBaseDepInfo
	{
		public ITraceDepInfo(IDataDictionary data) :
			base(data.SafeGet<NativeSingleListParameter>("SPEC_ITrace"), data)
		{
			this._ID = -30; // for debug .Name
		}
	}
}
