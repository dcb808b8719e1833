/*
 * Adds a single trace type value as a node, which DetectorSOAppsDepInfo names as a superior.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class TraceTypeSOAppsDepInfo : DataObjDepInfo
	{
		public TraceTypeSOAppsDepInfo(IEnumParameter traceType)
			: base(traceType)
		{
		}
	}
}
