/*
 * Supplies the MSR variant of the SEM compensated gate length calculation. It gives its base a
 * list of named dependencies and an MSR-aware lookup of per-offset data. Unlike the gate delay
 * variant, it is built from an IMeasurement and also watches GateStateDepInfo. The override reads
 * the base's _data dictionary and passes SemUtilities the inner-MSR flag taken from that
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;

using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// GateLength calculation for SEM MSR.
    /// </summary>
    public class MsrSemCompensatedGateLengthDepInfo : SemCompensatedGateLengthDepInfo
    {
        /// <summary>
        /// The superior list must exist before the base constructor runs, which is why
        /// BuildSuperiors is static.
        /// </summary>
        public MsrSemCompensatedGateLengthDepInfo(
            IMeasurement measurement, int numberOfOffsets)
            : base(measurement, BuildSuperiors(numberOfOffsets))
        { }

        /// <summary>
        /// Returns fifteen fixed names followed by eight per offset, each suffixed with the
        /// zero-based index. Three offsets give 15 + 24 = 39 names, and a count of zero or less
        /// leaves just the fixed fifteen.
        /// </summary>
        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> list = new List<string>();
            list.Add(typeof(RadioDeviceDepInfo).Name);
            list.Add(typeof(GateStateDepInfo).Name);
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
            // The inner flag is evaluated on every call rather than cached, so it follows later
            // changes to _data.
            SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray,
                out offsetRbwArray, out offsetRbwTypeArray, SemUtilities.IsInnerMsr(_data));
        }
    }
}
