/*
 * Exposes the "PvT_MaxRampDownTime" time parameter as a dependency node that adds nothing to
 * DataObjDepInfo.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class MaxRampDownDepInfo : DataObjDepInfo
	{
		#region Constructors

        public MaxRampDownDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PvT_MaxRampDownTime"), data)
		{ }
		#endregion
	}
}
