/*
 * Registers the per-range limit mode array as a dependency object without an Adjust of its own.
 * The start limit, stop limit and limit mode list objects name this type as a superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;

using UserInterfaceApi = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements {
    public class SpurRangeLimitModeArrayDepInfo : ParameterArrayDepInfo {

        public SpurRangeLimitModeArrayDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeLimitModeArray)) { 			
		}
	}
}
