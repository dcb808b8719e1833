/*
 * Wraps the "Phase Noise Opt" dictionary entry as a data-object dependency, passing the dictionary
 * along.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	public class DepInfoPhNoiseOptWimax : DataObjDepInfo
	{
		public DepInfoPhNoiseOptWimax(BriroDor.InstInterfaces.IDataDictionary dic)
			: base(dic.SafeGet("Phase Noise Opt"), dic)
		{ }
	}
}
