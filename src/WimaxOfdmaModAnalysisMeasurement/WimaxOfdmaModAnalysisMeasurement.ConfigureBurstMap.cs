/*
 * Converts decoded WiMAX OFDMA MAC results into burst-map setup parameters and pushes zone
 * descriptions into the MAC measurement. SubstituteULBurstParameters turns decoded uplink burst
 * and region vectors into one parallel list per burst property and writes them to the
 * DataDictionary. The PutIntValueInto helpers map integer codes onto VSA zone enums.
 * ConfigureBurstMap and RaiseMapUpdatedEvent share the m_ZoneUpdated flag: the first only reads
 * it, the second reads and clears it, so ConfigureBurstMap must run first for both to act on the
 * same zone update.
 */
using System;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.Vsa.Interfaces;
using Agilent.Vsa.Measurement.Interop;
using InstConfiguration;
using BriroDor.FrameworkPresentation;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Vsa.Assets;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        /// <summary>
        /// Builds one entry per uplink burst and per uplink region, zone by zone, and publishes
        /// them as parallel lists. ulBurstCount and ulRegionCount hold per-zone counts and the two
        /// sums must equal their totals, since every burst and every region takes one slot.
        /// ulRegionCount needs at least as many entries as ulBurstCount. Within each zone the
        /// bursts come first, then the regions. For example, zone counts bursts {2,1} and regions
        /// {1,0} give the order Z1 burst, Z1 burst, Z1 region, Z2 burst.
        /// </summary>
        private void SubstituteULBurstParameters(
            int[] ulRegionCount, int ulRegionSum,
            int[] ulBurstCount, int ulBurstSum)
        {
            // The total entry count sets the length of every parallel array, so index allCntr
            // lines up across all of them.
            int size = ulBurstSum + ulRegionSum;
            bool[] mapUlBurstActiveV = new bool[size];
            VsaOFDMABurstAllocType[] mapUlAllocTypeV = new VsaOFDMABurstAllocType[size];
            double[] mapUlBoostV = new double[size];
            VsaOFDMAUplinkBurstType[] mapUlBurstTypeV = new VsaOFDMAUplinkBurstType[size];
            int[] mapUlColorIndexV = new int[size];
            VsaOFDMADataToneModFmt[] mapUlModTypeV = new VsaOFDMADataToneModFmt[size];
            VsaOFDMADataToneModFmtWithCR[] mapUlModTypeWithRateV = new VsaOFDMADataToneModFmtWithCR[size];
            bool[] mapUlModTypeFilterV = new bool[size];
            string[] mapUlBurstNameV = new string[size];
            int[] mapUlSubchOffsetV = new int[size];
            int[] mapUlSubchIntervalV = new int[size];
            int[] mapUlSymOffsetV = new int[size];
            int[] mapUlSymIntervalV = new int[size];
            VsaOFDMAUplinkBurstStcMode[] mapUlStcModeV = new VsaOFDMAUplinkBurstStcMode[size];
            VsaOFDMAUplinkBurstPilotPattern[] mapUlPilotPatternV = new VsaOFDMAUplinkBurstPilotPattern[size];

            ArraySegmentEx<float> ofdmaDecUlMapZoneSlotLenV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneSlotLenV"].Value;
            int slotLen = (int)ofdmaDecUlMapZoneSlotLenV[0];

            // read uplink burst parameters
            ArraySegmentEx<float> ofdmaDecUlMapBurstSubchOffsetV    = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapBurstSubchOffsetV"].Value;
            // The decoded burst vectors are flat across all zones and are read with regionCntr,
            // which counts bursts over every zone and never resets.
            ArraySegmentEx<float> ofdmaDecUlMapBurstSubchIntervalV  = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapBurstSubchIntervalV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapBurstSymOffsetV      = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapBurstSymOffsetV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapBurstSymIntervalV    = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapBurstSymIntervalV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapBurstUiucV           = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapBurstUiucV"].Value;
            // read uplink region parameters.
            ArraySegmentEx<float> ofdmaDecUlMapRegionSubchOffsetV   = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapRegionSubchOffsetV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapRegionSubchIntervalV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapRegionSubchIntervalV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapRegionSymOffsetV     = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapRegionSymOffsetV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapRegionSymIntervalV   = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapRegionSymIntervalV"].Value;
            ArraySegmentEx<float> ofdmaDecUlMapRegionUiucV          = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapRegionUiucV"].Value;
            // read symbol offsets
            IListParameter symOffsetParam = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_SymOffset");
            int symOffset = (int)symOffsetParam.Value[0];

            // allCntr is the output slot. regionCntr steps through the decoded burst vectors and
            // burstCntr through the decoded region vectors. None of the three resets between
            // zones.
            int burstCntr = 0, regionCntr = 0, allCntr = 0;
            // The number of zones comes from ulBurstCount alone.
            for (int zoneCntr = 0; zoneCntr < ulBurstCount.Length; zoneCntr++)
            {
                symOffset = (int)symOffsetParam.Value[zoneCntr];
                // Resets for each zone and counts that zone's bursts and then its regions, so
                // colours restart in each zone.
                int burstSlotCnt = 0;
                for (int burstCnt = 0; burstCnt < ulBurstCount[zoneCntr]; burstCnt++)
                {
                    // set the active flags
                    mapUlBurstActiveV[allCntr] = true;

                    // set default constant parameters
                    mapUlBoostV[allCntr] = 0.0;

                    // parameters taken from the MAC
                    mapUlAllocTypeV[allCntr] = VsaOFDMABurstAllocType.Wrap;
                    mapUlBurstTypeV[allCntr] = VsaOFDMAUplinkBurstType.Normal;
                    // Colours run 1, 2, 3… within a zone and wrap through 0 at 81. A zone with 3
                    // bursts and 2 regions gets colours 1 to 5.
                    mapUlColorIndexV[allCntr] = (burstSlotCnt+1) % 81;
                    // Burst names are numbered within their zone, so every zone starts again at
                    // "Burst#1".
                    mapUlBurstNameV[allCntr] = "Burst#" + (burstCnt+1);
                    // Burst geometry is truncated from the decoded float values to integers.
                    mapUlSubchOffsetV[allCntr] = (int)ofdmaDecUlMapBurstSubchOffsetV[regionCntr];
                    mapUlSubchIntervalV[allCntr] = (int)ofdmaDecUlMapBurstSubchIntervalV[regionCntr];
                    mapUlSymOffsetV[allCntr] = (int)ofdmaDecUlMapBurstSymOffsetV[regionCntr];
                    mapUlSymIntervalV[allCntr] = (int)ofdmaDecUlMapBurstSymIntervalV[regionCntr];
                    // Data bursts always start as QAM16 with rate 1/2, PUSC-style wrap allocation,
                    // no STC and pilot pattern A. These are placeholders rather than decoded
                    // values.
                    mapUlModTypeV[allCntr] = VsaOFDMADataToneModFmt.QAM16;
                    mapUlModTypeWithRateV[allCntr] = VsaOFDMADataToneModFmtWithCR.QAM16_1_2;
                    mapUlModTypeFilterV[allCntr] = false;
                    mapUlStcModeV[allCntr] = VsaOFDMAUplinkBurstStcMode.None;
                    mapUlPilotPatternV[allCntr] = VsaOFDMAUplinkBurstPilotPattern.PatternA;

                    ++allCntr;
                    ++regionCntr;
                    ++burstSlotCnt;
                }
                // Regions follow the zone's bursts, and their colours continue from the burst
                // count.
                for (int ulRegionCnt = 0; ulRegionCnt < ulRegionCount[zoneCntr]; ulRegionCnt++)
                {
                    // The region's UIUC selects its kind: 0 is fast feedback, 12 is CDMA and 13 is
                    // PAPR. Any other value leaves the slot at the array defaults, which means
                    // inactive, a null name and zero geometry.
                    int uiuc = (int)ofdmaDecUlMapRegionUiucV[burstCntr];
                    // set the parameters
                    if (uiuc == 0)   // FastFeedback
                    {
                        // Control regions are written inactive and rectangular, with BPSK of
                        // unknown rate.
                        mapUlBurstActiveV[allCntr] = false;     // initial display state is off
                        mapUlAllocTypeV[allCntr] = VsaOFDMABurstAllocType.Rect;
                        mapUlBoostV[allCntr] = 0.0;
                        mapUlBurstTypeV[allCntr] = VsaOFDMAUplinkBurstType.FFB;
                        mapUlColorIndexV[allCntr] = (burstSlotCnt+1) % 81;
                        mapUlBurstNameV[allCntr] = "<Fast Feedback>";
                        mapUlSubchOffsetV[allCntr] = (int)ofdmaDecUlMapRegionSubchOffsetV[burstCntr];
                        mapUlSubchIntervalV[allCntr] = (int)ofdmaDecUlMapRegionSubchIntervalV[burstCntr];
                        mapUlSymOffsetV[allCntr] = (int)ofdmaDecUlMapRegionSymOffsetV[burstCntr];
                        mapUlSymIntervalV[allCntr] = (int)ofdmaDecUlMapRegionSymIntervalV[burstCntr];
                        mapUlModTypeV[allCntr] = VsaOFDMADataToneModFmt.BPSK;
                        mapUlModTypeWithRateV[allCntr] = VsaOFDMADataToneModFmtWithCR.BPSK_Unknown;
                        mapUlModTypeFilterV[allCntr] = false;
                        mapUlStcModeV[allCntr] = VsaOFDMAUplinkBurstStcMode.None;
                        mapUlPilotPatternV[allCntr] = VsaOFDMAUplinkBurstPilotPattern.PatternA;
                    }
                    else if (uiuc == 12)     // CDMA
                    {
                        mapUlBurstActiveV[allCntr] = false;     // initial display state is off
                        mapUlAllocTypeV[allCntr] = VsaOFDMABurstAllocType.Rect;
                        mapUlBoostV[allCntr] = 0.0;
                        mapUlBurstTypeV[allCntr] = VsaOFDMAUplinkBurstType.CDMA;
                        mapUlColorIndexV[allCntr] = (burstSlotCnt+1) % 81;
                        mapUlBurstNameV[allCntr] = "<CDMA>";
                        mapUlSubchOffsetV[allCntr] = (int)ofdmaDecUlMapRegionSubchOffsetV[burstCntr];
                        mapUlSubchIntervalV[allCntr] = (int)ofdmaDecUlMapRegionSubchIntervalV[burstCntr];
                        mapUlSymOffsetV[allCntr] = (int)ofdmaDecUlMapRegionSymOffsetV[burstCntr];
                        mapUlSymIntervalV[allCntr] = (int)ofdmaDecUlMapRegionSymIntervalV[burstCntr];
                        mapUlModTypeV[allCntr] = VsaOFDMADataToneModFmt.BPSK;
                        mapUlModTypeWithRateV[allCntr] = VsaOFDMADataToneModFmtWithCR.BPSK_Unknown;
                        mapUlModTypeFilterV[allCntr] = false;
                        mapUlStcModeV[allCntr] = VsaOFDMAUplinkBurstStcMode.None;
                        mapUlPilotPatternV[allCntr] = VsaOFDMAUplinkBurstPilotPattern.PatternA;
                    }
                    else if (uiuc == 13)     // PAPR
                    {
                        mapUlBurstActiveV[allCntr] = false;     // initial display state is off
                        mapUlAllocTypeV[allCntr] = VsaOFDMABurstAllocType.Rect;
                        mapUlBoostV[allCntr] = 0.0;
                        mapUlBurstTypeV[allCntr] = VsaOFDMAUplinkBurstType.PAPR;
                        mapUlColorIndexV[allCntr] = (burstSlotCnt+1) % 81;
                        mapUlBurstNameV[allCntr] = "<PAPR>";
                        mapUlSubchOffsetV[allCntr] = (int)ofdmaDecUlMapRegionSubchOffsetV[burstCntr];
                        mapUlSubchIntervalV[allCntr] = (int)ofdmaDecUlMapRegionSubchIntervalV[burstCntr];
                        mapUlSymOffsetV[allCntr] = (int)ofdmaDecUlMapRegionSymOffsetV[burstCntr];
                        mapUlSymIntervalV[allCntr] = (int)ofdmaDecUlMapRegionSymIntervalV[burstCntr];
                        mapUlModTypeV[allCntr] = VsaOFDMADataToneModFmt.BPSK;
                        mapUlModTypeWithRateV[allCntr] = VsaOFDMADataToneModFmtWithCR.BPSK_Unknown;
                        mapUlModTypeFilterV[allCntr] = false;
                        mapUlStcModeV[allCntr] = VsaOFDMAUplinkBurstStcMode.None;
                        mapUlPilotPatternV[allCntr] = VsaOFDMAUplinkBurstPilotPattern.PatternA;
                    }

                    // These counters advance for every region, even one with an unmatched UIUC, so
                    // later entries keep their positions.
                    ++allCntr;
                    ++burstCntr;
                    ++burstSlotCnt;
                }
            }
            // now set the substituted parameters
            IListParameter param;
            // Each list goes to its own AutoDemodOfdmaMap_UL_ parameter. All of them come from the
            // same allCntr layout, so index i describes the same burst in every list.
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_BurstActive");
            param.Value = new ListValue(mapUlBurstActiveV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_AllocType");
            param.Value = new ListValue(mapUlAllocTypeV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_Boost");
            param.Value = new ListValue(mapUlBoostV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_BurstType");
            param.Value = new ListValue(mapUlBurstTypeV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_ColorIndex");
            param.Value = new ListValue(mapUlColorIndexV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_ModType");
            param.Value = new ListValue(mapUlModTypeV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_ModTypeWithRate");
            param.Value = new ListValue(mapUlModTypeWithRateV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_BurstName");
            param.Value = new ListValue(mapUlBurstNameV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_SubchannelOffset");
            param.Value = new ListValue(mapUlSubchOffsetV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_SubchannelInterval");
            param.Value = new ListValue(mapUlSubchIntervalV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_SymbolOffset");
            param.Value = new ListValue(mapUlSymOffsetV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_SymbolInterval");
            param.Value = new ListValue(mapUlSymIntervalV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_StcMode");
            param.Value = new ListValue(mapUlStcModeV);
            param = DataDictionary.SafeGet<IListParameter>("AutoDemodOfdmaMap_UL_PilotPattern");
            param.Value = new ListValue(mapUlPilotPatternV);

        }  // private void SubstituteULBurstParameters()

        /// <summary>
        /// Maps an integer AMC code: 0 gives Type1_6, 2 gives Type3_2, and every other value,
        /// including 1 and negatives, gives Type2_3.
        /// </summary>
        private VsaOFDMAZoneAMCType PutIntValueIntoAMCType(int src)
        {
            if (src==0)
                return VsaOFDMAZoneAMCType.Type1_6;
            else if (src==2)
                return VsaOFDMAZoneAMCType.Type3_2;
            else
                return VsaOFDMAZoneAMCType.Type2_3;
        }

        /// <summary>
        /// Maps a downlink zone code: 1 is FUSC, 2 is OFUSC and 3 is AMC. Every other value,
        /// including 0, falls back to PUSC.
        /// </summary>
        private VsaOFDMADownlinkZoneType PutIntValueIntoDLZoneType(int src)
        {
            if (src==1)
                return VsaOFDMADownlinkZoneType.FUSC;
            else if (src==2)
                return VsaOFDMADownlinkZoneType.OFUSC;
            else if (src==3)
                return VsaOFDMADownlinkZoneType.AMC;
            else
                return VsaOFDMADownlinkZoneType.PUSC;
        }

        /// <summary>
        /// Maps an STC code: below 1 is None, 1 is Stc2, 2 is Stc3, 3 is Stc4, and anything above 3
        /// is FHDC2.
        /// </summary>
        private VsaOFDMADownlinkZoneStcType PutIntValueIntoStcType(int src)
        {
            if (src<1)
                return VsaOFDMADownlinkZoneStcType.None;
            else if (src==1)
                return VsaOFDMADownlinkZoneStcType.Stc2;
            else if (src==2)
                return VsaOFDMADownlinkZoneStcType.Stc3;
            else if (src==3)
                return VsaOFDMADownlinkZoneStcType.Stc4;
            else 
                return VsaOFDMADownlinkZoneStcType.FHDC2;

        }

        /// <summary>
        /// Maps an STC matrix code: below 1 is MatrixA, 1 is MatrixB, and anything above 1 is
        /// MatrixC.
        /// </summary>
        private VsaOFDMADownlinkZoneStcMatrix PutIntValueIntoStcMatrix(int src)
        {
            if (src < 1)
                return VsaOFDMADownlinkZoneStcMatrix.MatrixA;
            else if (src == 1)
                return VsaOFDMADownlinkZoneStcMatrix.MatrixB;
            else
                return VsaOFDMADownlinkZoneStcMatrix.MatrixC;
        }

        /// <summary>
        /// Maps an uplink zone code: 1 is OPUSC and 2 is AMC. Every other value falls back to PUSC.
        /// </summary>
        private VsaOFDMAUplinkZoneType PutIntValueIntoULZoneType(int src)
        {

            if (src == 1)
                return VsaOFDMAUplinkZoneType.OPUSC;
            else if (src == 2)
                return VsaOFDMAUplinkZoneType.AMC;
            else
                return VsaOFDMAUplinkZoneType.PUSC;
        }


        /// <summary>
        /// Sends the zone that the MAC measurement should analyse, chosen by the burst analysis
        /// method. isBase picks the downlink (true) or uplink (false) side. Nothing happens unless
        /// m_ZoneUpdated is set, and for any other analysis method nothing is sent either.
        /// </summary>
        private void ConfigureBurstMap(bool isBase)
        {
            IEnumParameter burstMapSelect = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");

            IEnumParameter burstAnalysisMethod = DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            IEnumParameter burstMapDulShow = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
            IIntParameter zoneNumber = DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
            IIntParameter zoneOffset = DataDictionary.SafeGet<IIntParameter>("SetupZoneOffset");
            IBooleanParameter zoneOffsetAuto = DataDictionary.SafeGet<IBooleanParameter>("SetupZoneOffsetAuto");
            IIntParameter zoneInterval = DataDictionary.SafeGet<IIntParameter>("SetupZoneInterval");
            IBooleanParameter zoneIntervalAuto = DataDictionary.SafeGet<IBooleanParameter>("SetupZoneIntervalAuto");

            IIntParameter fftSize = DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");
            IDoubleParameter downlinkRatio = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio");

            Int32 subchGroupBitMaskInt = GetSubchGroupBitMaskInt();

            // The map flag is consumed here even when the zone flag is clear. A map change then
            // only reaches the MAC if it comes together with a zone update.
            bool tmpMapUpdated = (bool) m_MapUpdated;
            m_MapUpdated = false;
            // The zone flag is read but not cleared here; RaiseMapUpdatedEvent clears it.
            bool tmpZoneUpdated = (bool)m_ZoneUpdated;
            if (tmpZoneUpdated)
            {
                // In BurstMap mode the decoded map is re-sent only when it changed, and then the
                // selected zone is taken from the first map entry.
                if (burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.BurstMap))
                {
                    if (tmpMapUpdated)
                        m_OfdmaModAccMacMeas.Variables["Zone Map Info"].Value = m_OfdmaMap;
                    WiMaxOfdmaZone currentZone = null;

                    if (isBase) // DL
                    {
                        // SetupZoneNumber is 1-based, so zone 2 reads index 1. If the zone list is
                        // null or shorter than the zone number, currentZone stays null and
                        // SetupZoneRegionsInMac receives null.
                        if ((m_OfdmaMap[0].DLZ != null) && (m_OfdmaMap[0].DLZ.Count >= zoneNumber.Value))
                            currentZone = m_OfdmaMap[0].DLZ[zoneNumber.Value - 1];
                    }
                    else //UL
                    {
                        if ((m_OfdmaMap[0].ULZ != null) && (m_OfdmaMap[0].ULZ.Count >= zoneNumber.Value))
                            currentZone = m_OfdmaMap[0].ULZ[zoneNumber.Value - 1];
                    }
                    // Selected Zone should be associated with decoded zone.
                    SetupZoneRegionsInMac(currentZone);
                }
                else if (burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.SingleBurst) || burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.UniformZone))
                {
                    // SingleBurst and UniformZone both use the locally held single-burst zone
                    // instead of a decoded one. The zone is stored in the MAC variable for its
                    // direction, and its regions are set up from it.
                    if (isBase) // DL
                    {                        
                        m_OfdmaModAccMacMeas.Variables["Downlink Zone Info (WiMaxDownlinkZone class)"].Value = m_SingleBurstDLZone;
                        SetupZoneRegionsInMac(m_SingleBurstDLZone);
                    }
                    else // UL
                    {
                        m_OfdmaModAccMacMeas.Variables["Uplink Zone Info (WiMaxUplinkZone class)"].Value = m_SingleBurstULZone;
                        SetupZoneRegionsInMac(m_SingleBurstULZone);
                    }

                }
            }
        } // private void ConfigureBurstMap()

        /// <summary>
        /// Packs six boolean entries of SetupSubChanGroupBitMask into an integer. The list must
        /// hold at least six entries. Entries 0 to 4 add 1, 2, 4, 8 and 16, and entry 5 adds
        /// MaxBurstNumber. For example, only entries 0 and 2 set gives 1 + 4 = 5.
        /// </summary>
        private Int32 GetSubchGroupBitMaskInt()
        {
            Int32 subchBitMask = 0;

            IListParameter param = DataDictionary.SafeGet<IListParameter>("SetupSubChanGroupBitMask");
            if ( (bool) param.Value[5])
                subchBitMask += MaxBurstNumber;
            if ((bool)param.Value[4])
                subchBitMask += 16;
            if ((bool)param.Value[3])
                subchBitMask += 8;
            if ((bool)param.Value[2])
                subchBitMask += 4;
            if ((bool)param.Value[1])
                subchBitMask += 2;
            if ((bool)param.Value[0])
                subchBitMask += 1;

            return subchBitMask;
        }

        /// <summary>
        /// Publishes the burst layout for display after a zone update and notifies listeners. The
        /// zone flag is copied and cleared before the work, so one update produces one
        /// notification.
        /// </summary>
        private void RaiseMapUpdatedEvent()
        {
            bool tmpZoneUpdated = (bool)m_ZoneUpdated;
            m_ZoneUpdated = false;
            if (tmpZoneUpdated)
            {
                // The view calculation fills the m_ members read below, so it must come before
                // them.
                WiMaxOfdmaZone zone = CalcMapParametersForView(Utility.Utilities.IsBase(DataDictionary));

                mapBurstLength = m_pairCountAllV;
                // ToArray(typeof(int)) copies each collection into a new int[]; every element has
                // to be a boxed int or the copy throws.
                mapBurstSymbolList = (int[])m_symListAll.ToArray(typeof(int));
                mapBurstSubchList = (int[])m_subchListAll.ToArray(typeof(int));
                mapBurstIndexList = (int[])m_burstNumberAll.ToArray(typeof(int));
                mapBurstCollidedSymbolList = (int[])m_CollisionArraySym.ToArray(typeof(int));
                mapBurstCollidedSubchList = (int[])m_CollisionArraySubch.ToArray(typeof(int));

                // push data to parameters
                IListParameter param = DataDictionary.SafeGet<IListParameter>("MapBurstActualLengthList");
                param.Value = new ListValue(mapBurstLength);
                param = DataDictionary.SafeGet<IListParameter>("MapBurstSymbolList");
                param.Value = new ListValue(mapBurstSymbolList);
                param = DataDictionary.SafeGet<IListParameter>("MapBurstSubchannelList");
                param.Value = new ListValue(mapBurstSubchList);
                param = DataDictionary.SafeGet<IListParameter>("MapBurstIndexList");
                param.Value = new ListValue(mapBurstIndexList);
                param = DataDictionary.SafeGet<IListParameter>("MapBurstCollidedSymbolList");
                param.Value = new ListValue(mapBurstCollidedSymbolList);
                param = DataDictionary.SafeGet<IListParameter>("MapBurstCollidedSubchList");
                param.Value = new ListValue(mapBurstCollidedSubchList);

                // If no zone came back, MapZoneNumSubchannel keeps its previous value. The
                // OfdmaMapUpdated event is raised with null arguments and only when a subscriber
                // exists.
                IIntParameter param_zonesubch = DataDictionary.SafeGet<IIntParameter>("MapZoneNumSubchannel");
                if (zone != null)
                    param_zonesubch.Value = zone.GetMaxNumSubch();



                // raise event
                if (OfdmaMapUpdated != null)
                    OfdmaMapUpdated(this, null);
            }
        }  // private void RaiseMapUpdatedEvent()
    }
}
