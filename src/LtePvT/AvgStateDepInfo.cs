/*
 * Exposes the "Average State" boolean as a dependency node with no added behavior;
 * PvTRestartDepInfo lists it among its superiors.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class AvgStateDepInfo : DataObjDepInfo
	{
		#region Constructors
		public AvgStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("Average State"), data)
		{ }
		#endregion
	}
}
