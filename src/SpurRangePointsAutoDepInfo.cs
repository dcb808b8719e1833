/*
 * Wraps one range's points mode flag as a dependency object named by index. SpurRangePointsDepInfo
 * reads this flag as auto points being on when it is true.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements 
{
	public class SpurRangePointsAutoDepInfo : DataObjDepInfo
	{
		public SpurRangePointsAutoDepInfo (int index, IDataDictionary dataDictionary)
			: base (GetRangePointsMode(index, dataDictionary), dataDictionary)
		{ 
			_name = BuildName(index);
		}

		private static IBooleanParameter GetRangePointsMode(int index, IDataDictionary dataDictionary)
		{
			IBooleanParameterArray RangePointsModeArray = dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangePointsModeArray);
			return RangePointsModeArray[index];
		}

		// utility method to build the DepInfo name 
		private static string BuildName(int index)
		{
			// Index 0 yields "RangePointsAutoDepInfo_0", matching the superior names that the
			// points mode list and per-range points objects build.
			return ("RangePointsAutoDepInfo_" + index.ToString());
		}
	}
}
