/*
 * Binds one element of the per-range sweep time mode boolean array and names it
 * "RangeSweepTimeAutoDepInfo_<index>". The sweep time object and the sweep-time-mode list object
 * use that name in their superiors. It adds no behaviour beyond choosing the element and the name.
 */
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInformation for element of the RangeSweepTimeMode array.
    /// </summary>
    public class SpurRangeSweepTimeAutoDepInfo : DataObjDepInfo
    {
        public SpurRangeSweepTimeAutoDepInfo(int index, IDataDictionary dataDictionary) : 
             base(GetRangeSweepTimeModeArray(index, dataDictionary), dataDictionary)
        {
            _name = BuildName(index);
        }

        private static IBooleanParameter GetRangeSweepTimeModeArray(int index, IDataDictionary dataDictionary)
        {
            IBooleanParameterArray param = dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeModeArray); 
            return param[index];
        }

        private static string BuildName(int index)
        {
            return "RangeSweepTimeAutoDepInfo_" + index;
        }
    }
}
