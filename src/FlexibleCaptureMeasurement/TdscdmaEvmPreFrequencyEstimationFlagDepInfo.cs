/*
 * Exposes the TD-SCDMA EVM pre-frequency estimation boolean as a dependency node for other nodes
 * to depend on, with no added logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{ 
	using BriroDor.InstInterfaces;
	using global::Common.DR;

	internal class TdscdmaEvmPreFrequencyEstimationFlagDepInfo : DataObjDepInfo
	{
		public TdscdmaEvmPreFrequencyEstimationFlagDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Tdscdma Evm PreFrequency Estimation Flag"), data)
		{
		}
	}
}
