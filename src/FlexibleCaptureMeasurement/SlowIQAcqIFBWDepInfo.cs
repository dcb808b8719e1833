/*
 * Wraps the "SlowIQAcqIFBW" frequency array as a parameter-array dependency node and adds no logic
 * of its own.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;

	internal class SlowIQAcqIFBWDepInfo : ParameterArrayDepInfo
	{
		public SlowIQAcqIFBWDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("SlowIQAcqIFBW"))
		{
		}
	}
}
