/*
 * Binds one element of the per-range RBW mode boolean array, chosen by index, and names it
 * "RangeRbwModeDepInfo_<index>". The RBW object and the RBW mode list object use that name in
 * their superiors, so the index must match theirs.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInformation for element of the RangeRbwMode array.
    /// </summary>
    public class SpurRangeResolutionBandwidthModeDepInfo : DataObjDepInfo
    {
        private static IBooleanParameter GetRangeRbwMode(int index, IDataDictionary dictionary)
        {
            IBooleanParameterArray param = dictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeResBwModeArray);
            return param[index];
        }

        private static string BuildName(int index)
        {
            return "RangeRbwModeDepInfo_" + index;
        }

        public SpurRangeResolutionBandwidthModeDepInfo(int index, IDataDictionary dictionary) : 
            base(GetRangeRbwMode(index, dictionary), dictionary)
        {
            _name = BuildName(index);
        }
    }
}
