/*
 * Supplies the MSR variant of the SEM compensated gate delay calculation. It differs from its base
 * only in the named dependencies it watches and in how it looks up per-offset data. The
 * constructor hands the base a superior list built by the static BuildSuperiors.
 * GetOffsetDataObjects forwards the shared _data dictionary to SemUtilities, together with the
 * inner-MSR flag read from that same dictionary.
 */
using System.Collections.Generic;
using System.Linq;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// GateDelay calculation for SEM MSR.
    /// </summary>
    public class MsrSemCompensatedGateDelayDepInfo : SemCompensatedGateDelayDepInfo
    {
        /// <summary>
        /// BuildSuperiors is static because it runs inside the base constructor call, before this
        /// instance exists.
        /// </summary>
        public MsrSemCompensatedGateDelayDepInfo(
            IDataDictionary dict, int numberOfOffsets)
            : base(dict, BuildSuperiors(numberOfOffsets))
        { }

        /// <summary>
        /// Returns fourteen fixed names, then eight names per offset with the zero-based index
        /// appended. For example, numberOfOffsets 2 yields 14 + 16 = 30 names, the last being
        /// InnerOffsetRbwFilterTypeDepInfo_MS1. A count of zero or less yields only the fixed
        /// fourteen.
        /// </summary>
        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> list = new List<string>();
            list.Add(typeof(RadioDeviceDepInfo).Name);
            list.Add(typeof(GateDelayDepInfo).Name);
            list.Add(typeof(GateLengthDepInfo).Name);
            list.Add(typeof(GateDelayCompensationDepInfo).Name);
            list.Add("RbwDepInfo_BtsRefCh");
            list.Add("RbwDepInfo_MsRefCh");
            list.Add("OffsetStateDepInfo_BTS");
            list.Add("OffsetStateDepInfo_MS");
            list.Add("ChanRbwFilterTypeDepInfoBTS");
            list.Add("ChanRbwFilterTypeDepInfoMS");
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
            // The inner flag is read from _data on each call rather than stored, so it reflects
            // the dictionary's contents at the time of the call.
            SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray,
                out offsetRbwArray, out offsetRbwTypeArray, SemUtilities.IsInnerMsr(_data));
        }
    }
}
