/*
 * Exposes the "PVT_SampleRate" double parameter as a dependency node; PvTRestartDepInfo skips its
 * restart when this node is the instigator.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class SampleRateDepInfo : DataObjDepInfo
	{
		#region Constructors

		public SampleRateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("PVT_SampleRate"), data)
		{ }
		#endregion
	}
}
