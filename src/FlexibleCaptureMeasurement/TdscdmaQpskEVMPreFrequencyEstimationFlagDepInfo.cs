/*
 * Exposes the TD-SCDMA QPSK EVM pre-frequency estimation boolean as a dependency node for other
 * nodes to depend on, with no added logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{ 
	using BriroDor.InstInterfaces;
	using global::Common.DR;

	internal class TdscdmaQpskEVMPreFrequencyEstimationFlagDepInfo : DataObjDepInfo
	{
		public TdscdmaQpskEVMPreFrequencyEstimationFlagDepInfo(IDataDictionary data)
		    :base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Tdscdma EVMQ PreFrequency Estimation Flag"), data)
		{
		}
	}
}
