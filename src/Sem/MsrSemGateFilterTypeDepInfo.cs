/*
 * Supplies the MSR variant of the SEM gate filter type calculation, giving the base a superior
 * list and an offset-data lookup that passes the inner-MSR setting. Its list is shorter than the
 * gate delay and gate length variants. It watches FilterTypeDepInfo instead of the gate parameters
 * and omits the two channel RBW filter type names, but keeps the same eight per-offset names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Gate Filter Type calculation for MSR SEM.
    /// </summary>
    public class MsrSemGateFilterTypeDepInfo : SemGateFilterTypeDepInfo
    {
        /// <summary>
        /// The superior array is computed statically in the constructor initializer so the base
        /// receives it at construction.
        /// </summary>
        public MsrSemGateFilterTypeDepInfo(
            IDataDictionary dataDictionary, int numberOfOffsets)
            : base(dataDictionary, BuildSuperiors(numberOfOffsets))
        { }

        /// <summary>
        /// Ten fixed names precede the per-offset block. One offset yields 10 + 8 = 18 names, with
        /// every per-offset name ending in 0.
        /// </summary>
        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> list = new List<string>();
            list.Add(typeof(RadioDeviceDepInfo).Name);
            list.Add(typeof(FilterTypeDepInfo).Name);
            list.Add("RbwDepInfo_BtsRefCh");
            list.Add("RbwDepInfo_MsRefCh");
            list.Add("OffsetStateDepInfo_BTS");
            list.Add("OffsetStateDepInfo_MS");
            list.Add("InnerOffsetStateDepInfo_BTS");
            list.Add("InnerOffsetStateDepInfo_MS");
            list.Add("CarrierAllocation");
            list.Add("NonContiguousMeasRegionDepInfo");

            for (int i = 0; i < numberOfOffsets; ++i)
            {
                list.Add("RbwDepInfo_BtsOffset" + i.ToString());
                list.Add("RbwDepInfo_MsOffset" + i.ToString());
                list.Add("InnerRbwDepInfo_BtsOffset" + i.ToString());
                list.Add("InnerRbwDepInfo_MsOffset" + i.ToString());
                list.Add("OffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                list.Add("OffsetRbwFilterTypeDepInfo_MS" + i.ToString());
                list.Add("InnerOffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                list.Add("InnerOffsetRbwFilterTypeDepInfo_MS" + i.ToString());
            }
            return list.ToArray();
        }

        protected override void GetOffsetDataObjects(RadioDevice radioDeviceValue,
            out IBooleanParameterArray offsetStateArray, out IFrequencyParameterArray offsetRbwArray,
            out IEnumParameterArray offsetRbwTypeArray)
        {
            // Same delegation as the other MSR SEM dependency classes, with the inner flag read
            // from _data on every call.
            SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray,
                out offsetRbwArray, out offsetRbwTypeArray, SemUtilities.IsInnerMsr(_data));
        }
    }
}
