/*
 * Wraps the "SlowIQAcqDecimationFactor" integer array as a parameter-array dependency node and
 * adds no logic of its own.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;

	internal class SlowIQAcqDFactorDepInfo : ParameterArrayDepInfo
	{
		public SlowIQAcqDFactorDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameterArray>("SlowIQAcqDecimationFactor"))
		{ }
	}
}
