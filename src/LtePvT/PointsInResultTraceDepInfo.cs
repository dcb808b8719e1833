/*
 * Exposes the "PvT_PointsInResultTrace" integer parameter as a dependency node with no added
 * behavior; PvTRestartDepInfo lists it as a superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class PointsInResultTraceDepInfo : DataObjDepInfo
	{
		#region Constructors

        public PointsInResultTraceDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("PvT_PointsInResultTrace"), data)
		{
		}
		#endregion
	}
}
