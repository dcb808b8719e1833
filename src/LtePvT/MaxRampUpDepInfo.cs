/*
 * Exposes the "PvT_MaxRampUpTime" time parameter as a dependency node that adds nothing to
 * DataObjDepInfo.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class MaxRampUpDepInfo : DataObjDepInfo
	{
		#region Constructors

		public MaxRampUpDepInfo(IDataDictionary data)
			: base(data.SafeGet<ITimeParameter>("PvT_MaxRampUpTime"), data)
		{ }
		#endregion
	}
}
