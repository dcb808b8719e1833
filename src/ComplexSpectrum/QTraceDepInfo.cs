/*
 * Registers the list under "SPEC_QTrace" as a trace node tagged -40; YScaleDivIQDepInfo reads the
 * same list for its autoscale peak.
 */
using BriroDor.Measurements.ComplexSpectrum;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class QTraceDepInfo : TraceBaseDepInfo
	{
		public QTraceDepInfo(IDataDictionary data) :
			base(data.SafeGet<NativeSingleListParameter>("SPEC_QTrace"), data)
		{
			this._ID = -40; // for debug .Name
		}
	}
}
