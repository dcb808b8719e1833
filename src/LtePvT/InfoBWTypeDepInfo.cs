/*
 * Exposes the "PVT_IFFilterType" enum parameter as a dependency node with no added behavior;
 * PvTRestartDepInfo lists it as a superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class InfoBWTypeDepInfo : DataObjDepInfo
	{
		#region Constructors

        public InfoBWTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("PVT_IFFilterType"), data)
		{ }
		#endregion
	}
}
