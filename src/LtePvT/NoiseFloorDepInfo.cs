/*
 * Exposes the "PvT_NoiseFloor" amplitude parameter as a dependency node with no added behavior;
 * PvTRestartDepInfo lists it as a superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	public class NoiseFloorDepInfo : DataObjDepInfo
	{
		#region Constructors

        public NoiseFloorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("PvT_NoiseFloor"), data)
		{ }
		#endregion
	}
}
