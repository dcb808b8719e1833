/*
 * Exposes the TD-SCDMA CDP pre-frequency estimation boolean as a dependency node for other nodes
 * to depend on, with no added logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{ 
	using BriroDor.InstInterfaces;
	using global::Common.DR;

	internal class TdscdmaCdpPreFrequencyEstimationFlagDepInfo : DataObjDepInfo
	{
		public TdscdmaCdpPreFrequencyEstimationFlagDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Tdscdma Cdp PreFrequency Estimation Flag"), data)
		{
		}
	}
}
