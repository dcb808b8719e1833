/*
 * Wraps the "SlowIQAcqSampleInterval" time array as a parameter-array dependency node and adds no
 * logic of its own.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using global::Common.DR;
	using BriroDor.InstInterfaces;

	internal class SlowIQAcqSampleIntervalDepInfo : ParameterArrayDepInfo
	{
		public SlowIQAcqSampleIntervalDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("SlowIQAcqSampleInterval"))
		{ }
	}
}
