/*
 * Reads the decoded downlink burst map and uplink zone map that the MAC analysis engine publishes
 * as named variables. It reshapes each map into parallel per-entry arrays and writes every array
 * as a list parameter into the measurement's data dictionary under an AutoDemodOfdmaMap key. The
 * downlink method walks all bursts with one flat index that runs zone after zone, so the engine
 * vectors must use that same layout and order as dlBurstCount. Each method builds its arrays first
 * and replaces the framework lists only at the end, after every entry is filled.
 */
using System;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.Graph;
using BriroDor.BackusDsp;
using BriroDor.Vsa.Assets;
using BriroDor.Serialize;
using BriroDor.MAC;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.Text.RegularExpressions;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region
        // -----------------------------------------------------------------------------------
        private void SubstituteDLBurstParameters(int frameCount
            , int[] dlBurstCount
            , int dlBurstSum
            )
        {
            // Substitute burst Parameters value
            Boolean[] burstActive;
            VsaOFDMABurstAllocType[] burstAllocType;
            double[] burstBoost;
            VsaOFDMADownlinkBurstType[] burstType;
            int[] colorIndex;
            VsaOFDMADataToneModFmt[] modType;
            VsaOFDMADataToneModFmtWithCR[] modTypeWithRate;
            bool[] legacyText;
            string[] burstName;
            int[] subChOffset;
            int[] subChInterval;
            int[] symOffset;
            int[] symInterval;

            // Every array is sized to dlBurstSum, while the loops below write exactly the sum of
            // the dlBurstCount entries. So dlBurstSum must be at least that total. If it is
            // larger, the trailing entries keep their defaults (false, 0 or null) and are still
            // written out.
            burstActive = new bool[dlBurstSum];
            burstAllocType = new VsaOFDMABurstAllocType[dlBurstSum];
            burstBoost = new double[dlBurstSum];
            burstType = new VsaOFDMADownlinkBurstType[dlBurstSum];
            colorIndex = new int[dlBurstSum];
            modType = new VsaOFDMADataToneModFmt[dlBurstSum];
            modTypeWithRate = new VsaOFDMADataToneModFmtWithCR[dlBurstSum];
            legacyText = new bool[dlBurstSum];
            burstName = new string[dlBurstSum];
            subChOffset = new int[dlBurstSum];
            subChInterval = new int[dlBurstSum];
            symOffset = new int[dlBurstSum];
            symInterval = new int[dlBurstSum];

            // Get dl burst parameters from SaaMac engine
            var dlAmapBurstBoostV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapBurstBoostingV"].Value;
            // These engine vectors are indexed with the same flat burst index as the local arrays.
            // Their float values are truncated toward zero by the int casts below.
            var dlMapBurstSubchOffsetV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapBurstSubchOffsetV"].Value;
            var dlMapBurstSubchIntervalV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapBurstSubchIntervalV"].Value;
            var dlMapBurstSymOffsetV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapBurstSymOffsetV"].Value;
            var dlMapBurstSymIntervalV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapBurstSymIntervalV"].Value;
            string str = (string)this.m_OfdmaModAccMacMeas.Variables["ofdmaAutoBurstNames"].Value;
            // The names are comma-separated, and only the bursts of the first zone take their
            // names from this list. The loop indexes nameArray by burst, so it needs at least
            // dlBurstCount[0] names, which is what the assertion compares.
            var nameArray = Regex.Split(str, ",");
            AssertUtil.DebugAssert("SubstituteDLBurstParameters", nameArray.Length == dlBurstCount[0],
                "", "");

            // Get the DL Symbol Offset
            var burstOffsetList = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_SymOffset");
            // This list holds one symbol offset per zone. Each burst's engine symbol offset is
            // made relative to its zone by subtracting the zone's value. For example, an engine
            // offset of 5 in a zone whose offset is 1 gives 4.
            var burstOffSet = (int)burstOffsetList.Value[0];

            // Substitute FCH, DLMAP, burst4, burst5, ..., burstX
            int colorIndex2 = 0;

            // Substitute FCH
            for (int iCurBurst = 0; iCurBurst < dlBurstCount[0]; iCurBurst++)
            {
                // Active
                burstActive[iCurBurst] = true;

                // boost
                burstBoost[iCurBurst] = dlAmapBurstBoostV[iCurBurst];

                burstName[iCurBurst] = nameArray[iCurBurst];

                // In the first zone, position 0 is always the FCH and position 1 the DL-MAP.
                // Position 2 may be a separate UL-MAP burst, and every other burst is normal. Each
                // gets its own allocation type, burst type and colour.
                if (iCurBurst == 0)
                {
                    // FCH
                    burstAllocType[iCurBurst] = VsaOFDMABurstAllocType.Rect;
                    burstType[iCurBurst] = VsaOFDMADownlinkBurstType.FCH;
                    // The fixed colour indexes 80, 79 and 78 go to the FCH, DL-MAP and separate
                    // UL-MAP bursts. The normal bursts of this zone instead count up from 1
                    // through colorIndex2.
                    colorIndex[iCurBurst] = 80;
                    subChOffset[iCurBurst] = (int)dlMapBurstSubchOffsetV[iCurBurst];
                    subChInterval[iCurBurst] = (int)dlMapBurstSubchIntervalV[iCurBurst];
                    symOffset[iCurBurst] = (int)dlMapBurstSymOffsetV[iCurBurst] - burstOffSet;
                    symInterval[iCurBurst] = (int)dlMapBurstSymIntervalV[iCurBurst];
                }
                else if (iCurBurst == 1)
                {
                    // DL-MAP
                    burstAllocType[iCurBurst] = VsaOFDMABurstAllocType.Wrap;
                    burstType[iCurBurst] = VsaOFDMADownlinkBurstType.DLMAP;
                    colorIndex[iCurBurst] = 79;
                    subChOffset[iCurBurst] = (int)dlMapBurstSubchOffsetV[iCurBurst];
                    subChInterval[iCurBurst] = (int)dlMapBurstSubchIntervalV[iCurBurst];
                    symOffset[iCurBurst] = (int)dlMapBurstSymOffsetV[iCurBurst] - burstOffSet;
                    // The DL-MAP's symbol interval is twice the engine value; an engine interval
                    // of 2 becomes 4.
                    symInterval[iCurBurst] = (int)dlMapBurstSymIntervalV[iCurBurst] * 2;

                    // All three flags must hold for the rename: the DL map compressed, the UL map
                    // valid, and the UL map compressed. When they do, the DL-MAP entry is shown as
                    // the combined map instead of its engine name.
                    if ((bool)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapIsCompressed"].Value &&
                        (bool)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapIsValid"].Value &&
                        (bool)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapIsCompressed"].Value)
                    {
                        burstName[iCurBurst] = "<DL/ULMAP>";
                    }
                }
                else if (iCurBurst == 2 && (bool)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapIsValid"].Value
                    && !(bool)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapIsCompressed"].Value)
                {
                    // This branch is taken only when the UL map is valid and not compressed. If
                    // either condition fails, position 2 drops to the else branch and is coloured
                    // like any other normal burst.
                    burstAllocType[iCurBurst] = VsaOFDMABurstAllocType.Rect;
                    burstType[iCurBurst] = VsaOFDMADownlinkBurstType.Normal;
                    colorIndex[iCurBurst] = 78;
                    subChOffset[iCurBurst] = (int)dlMapBurstSubchOffsetV[iCurBurst];
                    subChInterval[iCurBurst] = (int)dlMapBurstSubchIntervalV[iCurBurst];
                    symOffset[iCurBurst] = (int)dlMapBurstSymOffsetV[iCurBurst] - burstOffSet;
                    symInterval[iCurBurst] = (int)dlMapBurstSymIntervalV[iCurBurst];
                }
                else
                {
                    burstAllocType[iCurBurst] = VsaOFDMABurstAllocType.Rect;
                    burstType[iCurBurst] = VsaOFDMADownlinkBurstType.Normal;
                    // colorIndex2 is incremented before use, so the first normal burst gets 1 and
                    // the next gets 2. It wraps to 0 once the count reaches 81. It counts only
                    // bursts in this branch: if position 2 took the colour-78 branch, position 3
                    // still gets 1.
                    colorIndex[iCurBurst] = ((colorIndex2 = colorIndex2 + 1) % 81);
                    subChOffset[iCurBurst] = (int)dlMapBurstSubchOffsetV[iCurBurst];
                    subChInterval[iCurBurst] = (int)dlMapBurstSubchIntervalV[iCurBurst];
                    symOffset[iCurBurst] = (int)dlMapBurstSymOffsetV[iCurBurst] - burstOffSet;
                    symInterval[iCurBurst] = (int)dlMapBurstSymIntervalV[iCurBurst];
                }

                // The modulation is fixed at QAM16 with rate 1/2 for every burst, whatever the
                // engine decoded.
                modType[iCurBurst] = VsaOFDMADataToneModFmt.QAM16;
                modTypeWithRate[iCurBurst] = VsaOFDMADataToneModFmtWithCR.QAM16_1_2;
                legacyText[iCurBurst] = false;
            }

            // Substitute burst4, burst5, ..., burstX
            int iCurBurstIndex = dlBurstCount[0];
            // iCurBurstIndex carries on from the first zone's count, so later zones continue the
            // flat index. With dlBurstCount {4, 3}, zone 1 fills indexes 4 to 6.
            for (int iCurZone = 1; iCurZone < dlBurstCount.Length; iCurZone++)
            {
                // Each later zone subtracts its own offset. This needs the offset list to hold at
                // least dlBurstCount.Length entries.
                burstOffSet = (int)burstOffsetList.Value[iCurZone];

                for (int iCurBurst = 0; iCurBurst < dlBurstCount[iCurZone]; iCurBurst++)
                {
                    // Active
                    burstActive[iCurBurstIndex] = true;

                    // boost
                    burstBoost[iCurBurstIndex] = dlAmapBurstBoostV[iCurBurstIndex];
                    // rectangle
                    burstAllocType[iCurBurstIndex] = VsaOFDMABurstAllocType.Rect;
                    // normal
                    burstType[iCurBurstIndex] = VsaOFDMADownlinkBurstType.Normal;

                    // Colour and name restart in each later zone: the second burst of any such
                    // zone gets colour 2 and "Burst#2". The 81st burst in a zone (iCurBurst 80)
                    // gets colour 81 % 81 = 0.
                    colorIndex[iCurBurstIndex] = ((iCurBurst + 1) % 81);

                    // burst name
                    burstName[iCurBurstIndex] = "Burst#" + (iCurBurst + 1).ToString();
                    subChOffset[iCurBurstIndex] = (int)dlMapBurstSubchOffsetV[iCurBurstIndex];
                    subChInterval[iCurBurstIndex] = (int)dlMapBurstSubchIntervalV[iCurBurstIndex];
                    symOffset[iCurBurstIndex] = (int)dlMapBurstSymOffsetV[iCurBurstIndex] - burstOffSet;
                    symInterval[iCurBurstIndex] = (int)dlMapBurstSymIntervalV[iCurBurstIndex];


                    modType[iCurBurstIndex] = VsaOFDMADataToneModFmt.QAM16;
                    modTypeWithRate[iCurBurstIndex] = VsaOFDMADataToneModFmtWithCR.QAM16_1_2;
                    legacyText[iCurBurstIndex] = false;

                    iCurBurstIndex++;
                }
            }

            // Update to framework
            var params0 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_BurstActive");
            var params1 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_AllocType");
            var params2 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_Boost");
            var params3 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_BurstType");
            var params4 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_ColorIndex");
            var params5 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_ModType");
            var params6 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_ModTypeWithRate");
            var params7 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_BurstName");
            var params8 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_SubchannelOffset");
            var params9 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_SubchannelInterval");
            var params10 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_SymbolOffset");
            var params11 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_DL_SymbolInterval");

            // Each list parameter receives a new ListValue built from its array, replacing the
            // whole list at once. The list lengths therefore all equal dlBurstSum.
            params0.Value = new ListValue(burstActive);
            params1.Value = new ListValue(burstAllocType);
            params2.Value = new ListValue(burstBoost);
            params3.Value = new ListValue(burstType);
            params4.Value = new ListValue(colorIndex);
            params5.Value = new ListValue(modType);
            params6.Value = new ListValue(modTypeWithRate);
            params7.Value = new ListValue(burstName);
            params8.Value = new ListValue(subChOffset);
            params9.Value = new ListValue(subChInterval);
            params10.Value = new ListValue(symOffset);
            params11.Value = new ListValue(symInterval);
        }

        /// <summary>
        /// Builds one entry per uplink zone from the engine's per-zone vectors, and uses the
        /// caller's burst and region counts for each zone's burst count. It then replaces every
        /// uplink zone list in the data dictionary.
        /// </summary>
        private void SubstituteULZoneParameters(int frameCount, int ulZoneSum, int[] ulBurstCount, int[] ulRegionCount)
        {
            // Substitute Zone Parameters value
            AssertUtil.DebugAssert("SubstituteULZoneParameters", ulBurstCount.Length == ulZoneSum,
                            "", "");
            // Both count arrays must hold exactly one entry per zone, because the loop reads them
            // by zone index up to ulZoneSum.
            AssertUtil.DebugAssert("SubstituteULZoneParameters", ulRegionCount.Length == ulZoneSum,
                           "", "");
            
            bool[] zoneActives = new Boolean[ulZoneSum];
            VsaOFDMAZoneAMCType[] amcTypes = new VsaOFDMAZoneAMCType[ulZoneSum];
            int[] idCells = new int[ulZoneSum];
            int[] locations = new int[ulZoneSum];
            int[] lengths = new int[ulZoneSum];
            bool[] locked = new bool[ulZoneSum];
            string[] names = new string[ulZoneSum];
            int[] symOffsets = new int[ulZoneSum];
            bool[] symWrap = new bool[ulZoneSum];
            VsaOFDMAWrapType[] wrapTypes = new VsaOFDMAWrapType[ulZoneSum];
            VsaOFDMAUplinkZoneType[] zoneTypes = new VsaOFDMAUplinkZoneType[ulZoneSum];
            int[] burstCounts = new int[ulZoneSum];
            bool[] useSubchRotates = new bool[ulZoneSum];

            // Get the zone parameters by cal interface
            var SymOffsetV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneSymOffsetV"].Value;
            // These engine vectors are indexed by zone. The float-coded values are truncated to
            // int before they are stored or converted.
            var SymIntervalV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneSymIntervalV"].Value;
            var PermBaseV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZonePermBaseV"].Value;
            var PrbsIdV1 = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZonePrbsIdV"].Value;
            var useAllScV = (bool[])this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneUseAllScBV"].Value;
            var typeV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneTypeV"].Value;
            var amcTypeV = (ArraySegmentEx<float>)this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneAmcTypeV"].Value;
            var DisableSubchRotationBV = (bool[])this.m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneDisableSubchRotationBV"].Value;

            // Each zone's burst count is its bursts plus its regions; 3 bursts and 2 regions give
            // 5.
            for (int iCurZone = 0; iCurZone < ulZoneSum; iCurZone++)
            {
                zoneActives[iCurZone] = true;
                // The engine's type codes become enum values through the conversion helpers, after
                // truncation to int.
                amcTypes[iCurZone] = PutIntValueIntoAMCType((int)amcTypeV[iCurZone]);
                idCells[iCurZone] = 0;
                // A zone's location comes from the permutation base vector, and its length from
                // the symbol interval vector.
                locations[iCurZone] = (int)PermBaseV[iCurZone];
                lengths[iCurZone] = (int)SymIntervalV[iCurZone];
                locked[iCurZone] = false;
                // Zone names are 1-based, so the first zone is "Zone #1".
                names[iCurZone] = "Zone #" + (iCurZone + 1).ToString();
                symOffsets[iCurZone] = (int)SymOffsetV[iCurZone];
                symWrap[iCurZone] = useAllScV[iCurZone];
                // Every zone uses the symbol wrap type, and every zone is active, unlocked and has
                // cell ID 0.
                wrapTypes[iCurZone] = VsaOFDMAWrapType.Sym;
                zoneTypes[iCurZone] = PutIntValueIntoULZoneType((int)typeV[iCurZone]);
                // The engine reports whether subchannel rotation is disabled, so the flag is
                // inverted to get "use rotation".
                useSubchRotates[iCurZone] = !DisableSubchRotationBV[iCurZone];
                // burst
                burstCounts[iCurZone] = ulBurstCount[iCurZone] + ulRegionCount[iCurZone];
            }
            // Update to framework
            var params0 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_BurstCount");
            var params1 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_ZoneActive");
            var params2 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_AmcType");
            var params3 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_IDCell");
            var params4 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_Gap");
            var params5 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_Len");
            var params6 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_Locked");
            var params7 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_ZoneName");
            var params8 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_SymOffset");
            var params9 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_WrapType");
            var params10 = this.DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_ZoneType");
            var params11 = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_UseSubchRotate");

            // Each list is replaced by a new ListValue over its array, so every uplink list ends
            // up with ulZoneSum entries.
            params0.Value = new ListValue(burstCounts);
            params1.Value = new ListValue(zoneActives);
            params4.Value = new ListValue(idCells);
            params2.Value = new ListValue(amcTypes);
            params3.Value = new ListValue(locations);
            params5.Value = new ListValue(lengths);
            params6.Value = new ListValue(locked);
            params7.Value = new ListValue(names);
            params8.Value = new ListValue(symOffsets);
            params9.Value = new ListValue(wrapTypes);
            params10.Value = new ListValue(zoneTypes);
            params11.Value = new ListValue(useSubchRotates);
        }
        // -----------------------------------------------------------------------------------
        #endregion
    }
}
