/*
 * Exposes the "SeqAnalyzerOpMode" enum as a dependency node, which SlowIQStatusDepInfo names as
 * its superior.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;

	internal class SeqAnalyzerOpModeDepInfo : DataObjDepInfo
	{
		public SeqAnalyzerOpModeDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("SeqAnalyzerOpMode"), data)
		{
		}
	}
}
