/*
 * Wraps the IF gain auto flag of a single range as a dependency object, picking the array element
 * by index and naming the object after that index.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;       
using BriroDor.Measurements.SpuriousEmission;

namespace BriroDor.Measurements {
    public class SpurRangeIfGainAutoDepInfo : DataObjDepInfo {

		public SpurRangeIfGainAutoDepInfo (int index, IDataDictionary dictionary)  
			: base (GetRangeIfGainAuto(index, dictionary), dictionary)
		{
            _name = BuildName(index);
        }

		private static IBooleanParameter GetRangeIfGainAuto(int index, IDataDictionary dictionary)
		{			
            return dictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainAutoArray)[index];
		}

		// utility method to build the DepInfo name 
		private static string BuildName(int index)
		{
			// Index 2 gives "RangeIfGainAutoDepInfo_2", which is the exact string that the auto
			// list and IF gain state objects cite as superiors.
			return ("RangeIfGainAutoDepInfo_" + index.ToString());
		}
	}
}
