/*
 * Keeps each trace's data name, selected component carrier, selected result name and
 * downlink/uplink result enum consistent with one another. TraceNameDepInfo splits a name such as
 * "CC2 X" into carrier 2 and base name "X", and rebuilds the full name when the carrier or the
 * base name changes. TraceSelectNameDepInfo converts the base name into a downlink or uplink
 * result enum and swaps names between the direction maps when the link type changes.
 * DownlinkResultDepInfo and UplinkResultDepInfo convert a chosen enum back into the base name.
 * Dependency names carry the trace index as a suffix, so the nodes of one trace link only to each
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using Agilent.TMFramework.DataVisualization;
using Agilent.Vsa.Measurement;
using BriroDor.Instrument.Shared;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    #region TraceName & trace selection dependencies

    /// <summary>
    /// Node for the trace's data-name parameter. It depends on "TraceSelectCCDepInfo{n}" and
    /// "TraceSelectNameDepInfo{n}", and is itself named "TraceNameDepInfo{n}".
    /// </summary>
    public class TraceNameDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// One-based trace number. The per-trace name arrays are indexed with m_traceIndex - 1.
        /// </summary>
        private int m_traceIndex = 1;

        public TraceNameDepInfo(IDataDictionary dic, int traceIndex)
            : base(dic.SafeGet<IParameter>(BriroDor.Measurements.VSA.TraceStateFactory.KeyTrc(NameStringTrace.DataName, traceIndex)),
            dic, 
                   new string[] { "TraceSelectCCDepInfo" + traceIndex, "TraceSelectNameDepInfo" + traceIndex, }, 
                   "TraceNameDepInfo" + traceIndex)
        {
            m_traceIndex = traceIndex;
        }

        /// <summary>
        /// Runs when the trace name itself changes and pushes it into the carrier and select-name
        /// parameters. Example: "CC2 X" gives ccIdx 2, so the carrier becomes CC2, "CC2 " is found
        /// at index 0, and the select name becomes "X".
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            string traceName = _data.SafeGetValue<string>(BriroDor.Measurements.VSA.TraceStateFactory.KeyTrc(NameStringTrace.DataName, m_traceIndex));
            int ccIdx = ParseTraceName(traceName);

            IEnumParameter ccValue = _data.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[m_traceIndex - 1]);
            // An index of -1 (a Cross-CC name) leaves the carrier selection unchanged.
            if (ccIdx > -1)
            {
                ccValue.Value = (LteAdvComponentCarrier)ccIdx;
            }

            IStringParameter selectTraceName = _data.SafeGet<IStringParameter>(NameStringDisp.SelectNameForTrace[m_traceIndex - 1]);
            if (ccIdx > -1)
            {
                int cutIdx = traceName.IndexOf(string.Format("CC{0} ", ccIdx));
                // Removing 4 characters cuts out exactly "CCn " only for a one-digit index; the
                // check also limits the cut to indices 0–4, and any other name is copied whole.
                if (cutIdx > -1 && ccIdx < 5)
                {
                    selectTraceName.Value = traceName.Remove(cutIdx, 4);
                }
                else
                {
                    selectTraceName.Value = traceName;
                }
            }
            else
            {
                selectTraceName.Value = traceName;
            }

            // Converts the new select name into the DL/UL result enum as well, so all three
            // parameters agree.
            TraceSelectNameDepInfo.SyncUpTraceSelection(_data, m_traceIndex);
        }

        public override void Adjust()
        {
            // timeplot trace name change event causes an adjust to this depinfo, 
            // do not adjust here if it's caused by changing the plot. otherwise, it will 
            // overwrite the plot trace name.
            if (_dependencyResolver.Instigator != null)
            {
                // Rebuilds the full trace name from the selected base name and carrier and writes
                // it back to the trace.
                IStringParameter traceNameParam = _data.SafeGet<IStringParameter>(BriroDor.Measurements.VSA.TraceStateFactory.KeyTrc(NameStringTrace.DataName, m_traceIndex));
                LteAdvComponentCarrier selectCC = _data.SafeGetValue<LteAdvComponentCarrier>(NameStringDisp.SelectCCForTrace[m_traceIndex - 1]);
                string selectTraceName = _data.SafeGetValue<string>(NameStringDisp.SelectNameForTrace[m_traceIndex - 1]);

                traceNameParam.Value = ConstructTraceName(selectTraceName, selectCC);
            }
        }

        /// <summary>
        /// The comparisons are case-insensitive through ToUpper. Names starting with "D" (but not
        /// "DEMOD") and ACP/OBW summaries are returned as they are, with no carrier added; every
        /// other name goes to DisplayNames.GetRightName with the carrier's integer value.
        /// </summary>
        public string ConstructTraceName(string selectTraceName, LteAdvComponentCarrier selectCC)
        {
            if (selectTraceName.ToUpper().StartsWith("D") && !selectTraceName.ToUpper().StartsWith("DEMOD"))
                return selectTraceName;
            else if (selectTraceName.ToUpper().Contains("ACP SUMMARY") || selectTraceName.ToUpper().Contains("OBW SUMMARY"))
            {
                return selectTraceName;
            }
            else
            {
                return BriroDor.Measurements.Lte.DisplayNames.GetRightName(selectTraceName, (int)selectCC);
            }
        }

        /// <summary>
        /// Returns the number after the first "CC" that is followed by digits: "CC3 X" gives 3 and
        /// "X" gives 0. "Cross-CC ..." does not match, because a space follows "CC", so it gives
        /// -1. Digits too large for an int fail TryParse and also give 0.
        /// </summary>
        public static int ParseTraceName(string traceName)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("CC\\d+");
            System.Text.RegularExpressions.Match match = regex.Match(traceName);
            // Match.Value is empty when the regex finds nothing.
            if (match.Value.Length > 0)
            {
                // Drops the leading "CC" so that only the digits remain for parsing.
                string ccString = match.Value.ToString().Remove(0, 2);
                int ccValue = 0;
                if (int.TryParse(ccString, out ccValue))
                {
                    return ccValue;
                }
            }
            else
            {
                // Cross CC EVM has traceDataName: "Cross-CC In-band Emissions" "Cross-CC Demod Meas",
                // This will make the index of "Cross-CC" dpendent of numer of CCs.
                // Add a special index -1 if the traceDataName starts with "Cross".
                if (traceName.StartsWith("Cross-CC"))
                    return -1;

            }

            return 0;
        }
    }

    /// <summary>
    /// Node for the trace's selected result name. It depends on the link type and on this trace's
    /// DownlinkResultDepInfo and UplinkResultDepInfo nodes.
    /// </summary>
    public class TraceSelectNameDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// The two maps are keyed by select name. The downlink map is used when switching to uplink
        /// and the uplink map when switching to downlink; see ChangeTraceNameToDirection.
        /// </summary>
        public TraceSelectNameDepInfo(IDataDictionary dic, int traceIndex, Dictionary<string, string> downlinkTraceMap, Dictionary<string, string> uplinkTraceMap)
            : base(dic.SafeGet<IParameter>(NameStringDisp.SelectNameForTrace[traceIndex - 1]),
            dic, new string[] { "LinkTypeDepInfo", "DownlinkResultDepInfo"+ traceIndex, "UplinkResultDepInfo" + traceIndex }, "TraceSelectNameDepInfo" + traceIndex)
        {
            m_traceIndex = traceIndex;
            m_downlinkTraceMap = downlinkTraceMap;
            m_uplinkTraceMap = uplinkTraceMap;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Fix CR XXX select trace name does not update the DL/UL result
            SyncUpTraceSelection(_data, m_traceIndex);
        }

        /// <summary>
        /// Converts the select name into an enum member name by turning spaces into underscores and
        /// removing hyphens. Example: "Cross-CC In-band Emissions1" becomes
        /// "CrossCC_Inband_Emissions1". The result is parsed into the enum for the current link
        /// direction.
        /// </summary>
        static public void SyncUpTraceSelection(IDataDictionary m_data, int traceIndex )
        {
            BriroDor.Types.LteLinkType linkDirection = m_data.SafeGetValue<BriroDor.Types.LteLinkType>("DemodLTELinkType");
            if (linkDirection == BriroDor.Types.LteLinkType.Downlink)
            {
                string selectResultTrace = m_data.SafeGetValue<string>(NameStringDisp.SelectNameForTrace[traceIndex - 1]);
                string enumName = selectResultTrace.Replace(' ', '_');
                int removeCharIndex = enumName.IndexOf('-');
                // Removes every hyphen, one per pass, until IndexOf finds none.
                while (removeCharIndex > -1)
                {
                    enumName = enumName.Remove(removeCharIndex, 1);
                    removeCharIndex = enumName.IndexOf('-');
                }

                // The downlink enum member for the cross-carrier in-band emission trace is singular.
                if (enumName == "CrossCC_Inband_Emissions1")
                {
                    enumName = LteAdvEvmDownlinkResult.CrossCC_Inband_Emission1.ToString();
                }

                // If the name matches no member, Enum.Parse (case-sensitive here) throws
                // ArgumentException and the trace result falls back to No_Data.
                LteAdvEvmDownlinkResult tempDownlinkResultEnum = LteAdvEvmDownlinkResult.No_Data;
                try
                {
                    tempDownlinkResultEnum = (LteAdvEvmDownlinkResult)Enum.Parse(typeof(LteAdvEvmDownlinkResult), enumName);

                }
                catch (ArgumentException)
                {

                    tempDownlinkResultEnum = LteAdvEvmDownlinkResult.No_Data;
                }

                m_data.SafeGet<IEnumParameter>(NameStringDisp.DownlinkResultForTrace[traceIndex - 1]).Value = tempDownlinkResultEnum;
            }
            else
            {
                // The uplink path does the same conversion but needs no singular remap, because
                // the uplink enum member is spelled CrossCC_Inband_Emissions1.
                string selectResultTrace = m_data.SafeGetValue<string>(NameStringDisp.SelectNameForTrace[traceIndex - 1]);
                string enumName = selectResultTrace.Replace(' ', '_');
                int removeCharIndex = enumName.IndexOf('-');
                while (removeCharIndex > -1)
                {
                    enumName = enumName.Remove(removeCharIndex, 1);
                    removeCharIndex = enumName.IndexOf('-');
                }

                LteAdvEvmUplinkResult tempUplinkResultEnum = LteAdvEvmUplinkResult.No_Data;
                try
                {
                    tempUplinkResultEnum = (LteAdvEvmUplinkResult)Enum.Parse(typeof(LteAdvEvmUplinkResult), enumName);
                }
                catch (ArgumentException)
                {

                    tempUplinkResultEnum = LteAdvEvmUplinkResult.No_Data;
                }

                m_data.SafeGet<IEnumParameter>(NameStringDisp.UplinkResultForTrace[traceIndex - 1]).Value = tempUplinkResultEnum;
            }
        }

        /// <summary>
        /// When another node instigates, the select name is translated to the current link
        /// direction, and only a link-type change also re-syncs the result enum. With no
        /// instigator, the carrier and select name are taken again from the trace name, as in
        /// TraceNameDepInfo.FirstChange; a Cross-CC name (index -1) leaves the select name
        /// untouched.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // LTE link type changed
                BriroDor.Types.LteLinkType linkDirection = _data.SafeGetValue<BriroDor.Types.LteLinkType>("DemodLTELinkType");
                string selectName = _data.SafeGetValue<string>(NameStringDisp.SelectNameForTrace[m_traceIndex - 1]);
                string newSelectName = ChangeTraceNameToDirection(selectName, linkDirection);
                (_data.SafeGet<IStringParameter>(NameStringDisp.SelectNameForTrace[m_traceIndex - 1])).Value = newSelectName;

                // Fix CR XXX select trace name does not update the DL/UL result
                if (_dependencyResolver.Instigator.Name == "LinkTypeDepInfo")
                {
                    SyncUpTraceSelection(_data, m_traceIndex);
                }
            }
            else
            {
                string traceName = _data.SafeGetValue<string>(BriroDor.Measurements.VSA.TraceStateFactory.KeyTrc(NameStringTrace.DataName, m_traceIndex));
                int ccIdx = TraceNameDepInfo.ParseTraceName(traceName);

                IEnumParameter ccValue = _data.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[m_traceIndex - 1]);
                if (ccIdx > -1)
                {
                    ccValue.Value = (LteAdvComponentCarrier)ccIdx;
                }

                IStringParameter selectTraceName = _data.SafeGet<IStringParameter>(NameStringDisp.SelectNameForTrace[m_traceIndex - 1]);
                if (ccIdx > -1)
                {
                    int cutIdx = traceName.IndexOf(string.Format("CC{0} ", ccIdx));
                    if (cutIdx > -1 && ccIdx < 5)
                    {
                        selectTraceName.Value = traceName.Remove(cutIdx, 4);
                    }
                    else
                    {
                        selectTraceName.Value = traceName;
                    }
                }
            }
        }

        /// <summary>
        /// Get the name of the data array for displaying the ccNumberNCC_UL_EVM results from DL and the ccNumberNCC_DL_EVM from the UL results 
        /// </summary>
        /// <param name="selectTraceName"> the data array for select trace</param>
        /// <param name="directon">Link Direction,Downlink or Uplink</param>
        /// <returns>The data array for the trace</returns>
        private string ChangeTraceNameToDirection(string traceSelectName, BriroDor.Types.LteLinkType directon)
        {
            // On a switch to Downlink the current name is an uplink name, so it is looked up in
            // the uplink map, and the reverse applies on a switch to uplink. Names missing from
            // the map pass through unchanged.
            if (directon == BriroDor.Types.LteLinkType.Downlink)
            {
                if (m_uplinkTraceMap.ContainsKey(traceSelectName))
                {
                    return m_uplinkTraceMap[traceSelectName];
                }
                else
                {
                    return traceSelectName;
                }
            }
            else
            {
                if (m_downlinkTraceMap.ContainsKey(traceSelectName))
                {
                    return m_downlinkTraceMap[traceSelectName];
                }
                else
                {
                    return traceSelectName;
                }
            }
        }

        #region Data members

        int m_traceIndex = 1;
        Dictionary<String, String> m_downlinkTraceMap;
        Dictionary<String, String> m_uplinkTraceMap;

        #endregion
    }

    /// <summary>
    /// Node for the trace's downlink result enum; its only dependency is the link type.
    /// </summary>
    public class DownlinkResultDepInfo : DataObjDepInfo
    {
        public DownlinkResultDepInfo(IDataDictionary dic, int traceIndex)
            : base(dic.SafeGet<IParameter>(NameStringDisp.DownlinkResultForTrace[traceIndex - 1]),
            dic, new string[] { "LinkTypeDepInfo" }, "DownlinkResultDepInfo" + traceIndex)
        {
            m_traceIndex = traceIndex;
        }

        /// <summary>
        /// When a result is chosen directly, writes the matching select name back to the trace.
        /// </summary>
        public override void FirstChange()
        {
            SetSelectNameForTrace(_data, m_traceIndex);
        }

        /// <summary>
        /// Performs the reverse of SyncUpTraceSelection. The enum member name has its underscores
        /// turned back into spaces. The Cross-CC and Demod members need fixed strings because their
        /// hyphens cannot be rebuilt from the name; CrossCC_Summary1, for example, would otherwise
        /// become "CrossCC Summary1" instead of "Cross-CC Summary1". The link type decides which
        /// enum parameter is read, so the uplink node can call this same method.
        /// </summary>
        static public void SetSelectNameForTrace(IDataDictionary data, int traceIndex)
        {
            BriroDor.Types.LteLinkType linkDirection = data.SafeGetValue<BriroDor.Types.LteLinkType>("DemodLTELinkType");
            string tempTraceName = "";
            if (linkDirection == BriroDor.Types.LteLinkType.Downlink)
            {
                LteAdvEvmDownlinkResult tempDownlinkResult = (LteAdvEvmDownlinkResult)data.SafeGetValue<LteAdvEvmDownlinkResult>(NameStringDisp.DownlinkResultForTrace[traceIndex - 1]);

                tempTraceName = tempDownlinkResult.ToString();

                switch (tempDownlinkResult)
                {
                    case LteAdvEvmDownlinkResult.CrossCC_Inband_Emission1:
                        tempTraceName = "Cross-CC In-band Emissions1";
                        break;
                    case LteAdvEvmDownlinkResult.CrossCC_Summary1:
                        tempTraceName = "Cross-CC Summary1";
                        break;
                    default:
                        tempTraceName = tempTraceName.Replace('_', ' ');
                        break;
                }
            }
            else
            {
                LteAdvEvmUplinkResult tempUplinkResult = data.SafeGetValue<LteAdvEvmUplinkResult>(NameStringDisp.UplinkResultForTrace[traceIndex - 1]);
                tempTraceName = tempUplinkResult.ToString();
                switch (tempUplinkResult)
                {

                    case LteAdvEvmUplinkResult.CrossCC_Summary1:
                        tempTraceName = "Cross-CC Summary1";
                        break;
                    case LteAdvEvmUplinkResult.CrossCC_Inband_Emissions1:
                        tempTraceName = "Cross-CC In-band Emissions1";
                        break;
                    case LteAdvEvmUplinkResult.Demod_Inband_Emissions1:
                        tempTraceName = "Demod In-band Emissions1";
                        break;
                    default:
                        tempTraceName = tempTraceName.Replace('_', ' ');
                        break;
                }
            }

            // Writing the select name completes the enum-to-name direction.
            data.SafeGet<IStringParameter>(NameStringDisp.SelectNameForTrace[traceIndex - 1]).Value = tempTraceName;
        }

        #region Data members

        int m_traceIndex = 1;
        #endregion
    }

    /// <summary>
    /// Node for the trace's uplink result enum. It shares SetSelectNameForTrace with the downlink
    /// node, and that method picks the enum by link type.
    /// </summary>
    public class UplinkResultDepInfo : DataObjDepInfo
    {
        public UplinkResultDepInfo(IDataDictionary dic, int traceIndex)
            : base(dic.SafeGet<IParameter>(NameStringDisp.UplinkResultForTrace[traceIndex - 1]),
            dic, new string[] { "LinkTypeDepInfo" }, "UplinkResultDepInfo" + traceIndex)
        {
            m_traceIndex = traceIndex;
        }

        public override void FirstChange()
        {
            DownlinkResultDepInfo.SetSelectNameForTrace(_data, m_traceIndex);
        }

        #region Data members

        int m_traceIndex = 1;
        #endregion
    }

    /// <summary>
    /// Per-trace carrier selection. It is registered under the name "TraceSelectCCDepInfo{n}" so
    /// that this trace's TraceNameDepInfo can depend on it, and it depends on the carrier-count
    /// node by name.
    /// </summary>
    public class TraceSelectCCDepInfo : BriroDor.Measurements.LteAdvCommon.ComponentCarrierCommonDepInfo
    {
        public TraceSelectCCDepInfo(IDataDictionary dict, int traceIndex)
            : base(dict.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[traceIndex - 1]), dict, new string[] { "NumberOfComponentCarriersDepInfo" }, "TraceSelectCCDepInfo" + traceIndex)
        {
            m_traceIndex = traceIndex;
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        public override void Adjust()
        {
            LimitCheck();
        }

        private void LimitCheck()
        {
        }

        #region Data members
        int m_traceIndex = 1;

        #endregion
    }

    /// <summary>
    /// Carrier parameter for a key supplied by the caller. It declares
    /// NumberOfComponentCarriersDepInfo as its superior by type, so a change in the carrier count
    /// re-runs LimitCheck.
    /// </summary>
    public class CcForAllTracesDepInfo : BriroDor.Measurements.LteAdvCommon.ComponentCarrierCommonDepInfo
    {
        public CcForAllTracesDepInfo(IDataDictionary dict, string key)
            : base(dict.SafeGet<IEnumParameter>(key), dict, new Type[] { typeof(BriroDor.Measurements.LteAdvCommon.NumberOfComponentCarriersDepInfo) })
        {
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        public override void Adjust()
        {
            LimitCheck();
        }

        private void LimitCheck()
        {
            // The current carrier count is handed to SetCarrierState together with this node's own
            // enum parameter.
            int numCarriers = _data.SafeGetValue<int>("NumComponentCarriers");
            SetCarrierState((IEnumParameter)this.ExternalObject, numCarriers, false);
        }
    }

    #endregion
}
