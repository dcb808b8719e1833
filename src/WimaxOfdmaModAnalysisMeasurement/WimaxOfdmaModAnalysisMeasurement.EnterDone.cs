/*
 * Turns per-measurement results and MAC-engine decode variables into data-dictionary parameters.
 * The spectral flatness digest condenses fixed entries of results vector 21 and three dictionary
 * averages into one float array, published as vector 22. The per-offset routine finds the positive
 * and negative subcarrier ranges of one limit offset around the centre subcarrier and collects
 * min/max values over each range. Decoded DL and UL map text is split into lines and stored only
 * when it changes. Map substitution checks the MAC validity flags under the data lock, then writes
 * a one-frame map: map header, DL zones, DL bursts, UL zones and bursts, frame zone counts, and
 * finally a map refresh unless that refresh is paused.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;
using Keysight.SA.Data;
using Keysight.SA.Dsp;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Graph.DrawEngine.Wpf;
using Keysight.SA.InstConfiguration;
using Keysight.SA.InstInterfaces;
using Keysight.SA.Physics;


using Agilent.Common.MemoryManager;


using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Application.ResourceCatalog;

#pragma warning disable CS1591

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region Private member functions

        #region Results calculate functions

        /// <summary>
        /// Fills digest slots 0 to 14 in order. It needs m_SpectralFlatnessOffsetResultsDigest to
        /// hold at least 15 elements and vector 21 to hold at least 107 entries, since index 106 is
        /// the highest one read.
        /// </summary>
        private void CalcResultsSpectralFlatnessDigest()
        {
            //Uplink metrics
            m_SpectralFlatnessOffsetResultsDigest[0] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceAvg").Value;
            // The first three slots are copied straight from dictionary results and narrowed to
            // float; the rest are derived from pairs of vector 21 entries.
            m_SpectralFlatnessOffsetResultsDigest[1] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvmAvg").Value;
            m_SpectralFlatnessOffsetResultsDigest[2] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetMax").Value;

            //Avg Spectral Flatness
            Double a = Convert.ToDouble(m_ResultsVectors[21].Value[96]);
            // In this group each slot combines two entries six apart. The first two slots keep the
            // larger value, e.g. -3.1 and -2.4 give -2.4.
            Double b = Convert.ToDouble(m_ResultsVectors[21].Value[102]);
            m_SpectralFlatnessOffsetResultsDigest[3] = (float)Math.Max(a, b);

            a = Convert.ToDouble(m_ResultsVectors[21].Value[97]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[103]);
            m_SpectralFlatnessOffsetResultsDigest[4] = (float)Math.Max(a, b);


            a = Convert.ToDouble(m_ResultsVectors[21].Value[99]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[105]);
            // The last two slots of each group keep the smaller value instead, e.g. 1.2 and 0.8
            // give 0.8.
            m_SpectralFlatnessOffsetResultsDigest[5] = (float)Math.Min(a, b);


            a = Convert.ToDouble(m_ResultsVectors[21].Value[100]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[106]);
            m_SpectralFlatnessOffsetResultsDigest[6] = (float)Math.Min(a, b);


            //Min EVM Spectral Flatness
            a = Convert.ToDouble(m_ResultsVectors[21].Value[0]);
            // These two groups pair entries eight apart rather than six, with the same Max, Max,
            // Min, Min pattern across their four slots.
            b = Convert.ToDouble(m_ResultsVectors[21].Value[8]);
            m_SpectralFlatnessOffsetResultsDigest[7] = (float)Math.Max(a, b);

            a = Convert.ToDouble(m_ResultsVectors[21].Value[2]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[10]);
            m_SpectralFlatnessOffsetResultsDigest[8] = (float)Math.Max(a, b);


            a = Convert.ToDouble(m_ResultsVectors[21].Value[4]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[12]);
            m_SpectralFlatnessOffsetResultsDigest[9] = (float)Math.Min(a, b);


            a = Convert.ToDouble(m_ResultsVectors[21].Value[6]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[14]);
            m_SpectralFlatnessOffsetResultsDigest[10] = (float)Math.Min(a, b);


            //Max EVM Spectral Flatness
            a = Convert.ToDouble(m_ResultsVectors[21].Value[16]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[24]);
            m_SpectralFlatnessOffsetResultsDigest[11] = (float)Math.Max(a, b);

            a = Convert.ToDouble(m_ResultsVectors[21].Value[18]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[26]);
            m_SpectralFlatnessOffsetResultsDigest[12] = (float)Math.Max(a, b);


            a = Convert.ToDouble(m_ResultsVectors[21].Value[20]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[28]);
            m_SpectralFlatnessOffsetResultsDigest[13] = (float)Math.Min(a, b);


            a = Convert.ToDouble(m_ResultsVectors[21].Value[22]);
            b = Convert.ToDouble(m_ResultsVectors[21].Value[30]);
            m_SpectralFlatnessOffsetResultsDigest[14] = (float)Math.Min(a, b);

            //data digest descriptor
            m_ResultsVectors[22].Value = Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SpectralFlatnessOffsetResultsDigest);
        }

        /// <summary>
        /// Works only when state, side and stopIndex each hold at least six entries and offset offs
        /// is enabled. Otherwise the ref min/max values and indexes keep whatever the caller passed
        /// in. When the offset is enabled, both CalcSpectralFlatnessInfo calls assign all eight
        /// outputs.
        /// </summary>
        private void CalcSpecFlatnessInfoPerOffset(Int32 numSubCarr,
                                                   ListValue state, ListValue side,
                                                   ListValue startIndex, ListValue stopIndex, Int32 offs,
                                                   ArraySegmentEx<float> specFlatnessDoubleArray,
                                                   ArraySegmentEx<float> specFlatnessUpperMaskDoubleArray,
                                                   ArraySegmentEx<float> specFlatnessLowerMaskDoubleArray,
                                                   ref float maxSpecNeg, ref float minSpecNeg, ref Int32 maxSpecNegIndex, ref Int32 minSpecNegIndex,
                                                   ref float maxSpecPos, ref float minSpecPos, ref Int32 maxSpecPosIndex, ref Int32 minSpecPosIndex)
        {
            // A width stays zero for a side this offset excludes, so the range built for that side
            // has zero width before clipping.
            Int32 numSubCarrOfLimPos = 0;
            Int32 numSubCarrOfLimNeg = 0;

            if (state.Length >= 6 && (Boolean)state[offs] == true && side.Length >= 6 && stopIndex.Length >= 6)
            {
                // Any side value other than Pos enables the negative band, and any value other
                // than Neg enables the positive band, so a third value enables both.
                if (!side[offs].Equals(LimitOffsetSide.Pos))
                {
                    numSubCarrOfLimNeg = (Int32)stopIndex[offs] - (Int32)startIndex[offs] + 1;  // band calculation for negative offs
                }

                if (!side[offs].Equals(LimitOffsetSide.Neg))
                {
                    numSubCarrOfLimPos = (Int32)stopIndex[offs] - (Int32)startIndex[offs] + 1; // band calculation for positive offs
                }
            
                //Start and end point of Spectrum-Flatness in +ve and -ve integration segment
                Int32 numOffsetSegmentHigh = (numSubCarr - 1) / 2;

                //operation to get index of +ve segment after taking care of integer division
                // e.g. for numOffsetSegmentHighPos=256 and startIndex=4, numOffsetSegmentHighPos+startIndex = 260-1=259 meanwhile, index for array = 259+1 = 260
                // thus targetIndex = numOffsetSegmentHighPos+startIndex = 260; and targetIndex-1 = 259 
                Int32 numOffsetSegmentHighPosStartIndex = numOffsetSegmentHigh + (Int32)startIndex[offs];
                // Worked case with numSubCarr 512, start 4 and stop 10: the centre is 511/2 = 255
                // and the width is 7. The positive range is 259 to 265, and the negative range
                // below is 245 to 251.
                Int32 numOffsetSegmentHighPosStartIndexTarget = CheckAndClipIndex(numOffsetSegmentHighPosStartIndex, numSubCarr); //making -ve index to 0 and index>=array.count to array.count-1
                // The end is clipped separately from the start, so a band running past the top of
                // the array is cut short at numSubCarr - 1.
                Int32 endPointOfPosInteg = CheckAndClipIndex(numOffsetSegmentHighPosStartIndexTarget + numSubCarrOfLimPos - 1, numSubCarr);

                //operation to get index of -ve segment after taking care of integer division and fixed index calc issue when -> numSubCarr=256
                Int32 numOffsetSegmentHighNegStartIndex = numOffsetSegmentHigh - (Int32)startIndex[offs];
                Int32 endPointOfNegInteg1 = CheckAndClipIndex(numOffsetSegmentHighNegStartIndex, numSubCarr);
                // The negative band is built downward from its end point, mirroring the positive
                // band around the centre.
                Int32 startPointOfNegInteg = CheckAndClipIndex(endPointOfNegInteg1 - numSubCarrOfLimNeg + 1, numSubCarr);
                
                //calc min max for integration ranges
                CalcSpectralFlatnessInfo(numOffsetSegmentHighPosStartIndexTarget, endPointOfPosInteg, numSubCarr,
                                         specFlatnessDoubleArray, specFlatnessUpperMaskDoubleArray, specFlatnessLowerMaskDoubleArray,
                                         out maxSpecPos, out minSpecPos, out maxSpecPosIndex, out minSpecPosIndex);

                // Positive results come from the first call and negative results from this one;
                // the two calls touch disjoint out parameters.
                CalcSpectralFlatnessInfo(startPointOfNegInteg, endPointOfNegInteg1, numSubCarr,
                                         specFlatnessDoubleArray, specFlatnessUpperMaskDoubleArray, specFlatnessLowerMaskDoubleArray,
                                         out maxSpecNeg, out minSpecNeg, out maxSpecNegIndex, out minSpecNegIndex);
            }
        }

        /// <summary>
        /// Clamps an index into 0..numSubcarr-1, e.g. -3 becomes 0 and 520 with 512 subcarriers
        /// becomes 511. With numSubcarr 0 the second check runs last, so the result is -1.
        /// </summary>
        private Int32 CheckAndClipIndex(Int32 targetIndex, Int32 numSubcarr)
        {
            if (targetIndex < 0)
                targetIndex = 0;

            if (targetIndex >= numSubcarr)
                targetIndex = numSubcarr - 1;

            return targetIndex;
        }

        /// <summary>
        /// Does nothing unless isBase is true. It compares the MAC engine's DL map text with the
        /// cached copy, so DlMapInfo is rewritten only when the text differs from the last one
        /// stored.
        /// </summary>
        private void CalcResultsDlMapDecodingInfo(Boolean isBase)
        {
            if (isBase)
            {
                String ofdmaDlMapString = (String)m_OfdmaModAccMacMeas.Variables["ofdmaDlMapString"].Value;
                if (ofdmaDlMapString != m_DlMapDecodingInfoRawString)
                {
                    // The cache is updated before splitting, so the next call compares against
                    // this text.
                    m_DlMapDecodingInfoRawString = ofdmaDlMapString;

                    // Format String and Save
                    String[] resultLines = Regex.Split(m_DlMapDecodingInfoRawString, "\n");
                    IListParameter resultParam = DataDictionary.SafeGet<IListParameter>("DlMapInfo");
                    resultParam.Value = new ListValue(resultLines);
                }
            }
        }

        /// <summary>
        /// Same flow as the DL version, using the UL map variable, its own cache field and the
        /// UlMapInfo parameter.
        /// </summary>
        private void CalcResultsUlMapDecodingInfo(Boolean isBase)
        {
            if (isBase)
            {
                String ofdmaUlMapString = (String)m_OfdmaModAccMacMeas.Variables["ofdmaUlMapString"].Value;
                if (ofdmaUlMapString != m_UlMapDecodingInfoRawString)
                {
                    m_UlMapDecodingInfoRawString = ofdmaUlMapString;

                    // Format String and Save
                    String[] resultLines = Regex.Split(m_UlMapDecodingInfoRawString, "\n");
                    IListParameter resultParam = DataDictionary.SafeGet<IListParameter>("UlMapInfo");
                    resultParam.Value = new ListValue(resultLines);
                }
            }
        }

        #endregion

        #region Measurement state related
        /// <summary>
        /// Base completion runs while holding m_AutoDetectActive, so it is serialized with any
        /// other code that locks that object.
        /// </summary>
        protected override void EnterDone(object sender, EventArgs e)
        {
            lock (m_AutoDetectActive)
            {
                base.EnterDone(sender, e);
            }
        }

        /// <summary>
        /// Runs entirely under DataObject.SyncRoot, so readers using that lock see either the old
        /// map or the finished new one, including the optional UpdateMap call.
        /// </summary>
        private void SubstitueAutoDetectedMap()
        {
            // Locks
            lock (DataObject.SyncRoot)
            {
                // MAC Engine
                Boolean fchIsValid = (Boolean)m_OfdmaModAccMacMeas.Variables["ofdmaFchIsValid"].Value;
                Boolean dlMapIsValid = (Boolean)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapIsValid"].Value;
                Boolean ulMapIsValid = (Boolean)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapIsValid"].Value;

                // FCH is checked before the DL map, so at most one error is posted per call and
                // nothing is written to the dictionary on either failure.
                if (fchIsValid != true)
                {
                    m_messageService.PostErrorMsg((ScpiStatusNumber)(-232), "FCH was detected invalidly.");
                    return;
                }

                if (dlMapIsValid != true)
                {
                    m_messageService.PostErrorMsg((ScpiStatusNumber)(-232), "DLMAP was detected invalidly.");
                    return;
                }

                               
                // MAP       
                Int32 frameCount = 1;               
                
                // frameCount is fixed at 1, so every per-frame array has one element and all zones
                // belong to frame 0.
                Int32[] dlZoneCountV = new Int32[frameCount];
                Array.Clear(dlZoneCountV, 0, dlZoneCountV.Length);

                //Downlink
                Int32 numDlZoneSum = 0;
                // With one frame, numDlZoneSum simply equals this zone count.
                dlZoneCountV[0] = (Int32)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapNumZones"].Value;
                numDlZoneSum += dlZoneCountV[0];

                Int32[] dlBurstCountV = new Int32[numDlZoneSum]; //burst count per downlink zone
                Int32 totalDlZoneSum = 0;

                ArraySegmentEx<float> burstPerZoneV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapBurstsPerZoneV"].Value;
                // The MAC vector holds floats, and each cast truncates toward zero. Despite its
                // name, totalDlZoneSum ends up as the total burst count, e.g. zones with 2 and 3
                // bursts give 5.
                for (Int32 i = 0; i < numDlZoneSum; i++)
                {
                    dlBurstCountV.SetValue((Int32)(burstPerZoneV[i]), i);
                    totalDlZoneSum += dlBurstCountV[i];
                }

                // The header is written first, then zones, then bursts; the burst step receives
                // the per-zone burst counts and their total.
                SubstituteMapParameters(frameCount);
                SubstituteDLZoneParameters(frameCount, numDlZoneSum, dlBurstCountV);
                SubstituteDLBurstParameters(frameCount, dlBurstCountV, totalDlZoneSum);

                //Uplink
                Int32[] ulZoneCountV = new Int32[frameCount];
                Array.Clear(ulZoneCountV, 0, ulZoneCountV.Length);

                // When the UL map is invalid, ulZoneCountV stays {0} and no UL zone or burst
                // parameters are written here.
                if (ulMapIsValid == true)
                {
                    Int32 numUlZoneSum = 0;
                    ulZoneCountV[0] = (Int32)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapNumZones"].Value;
                    numUlZoneSum += ulZoneCountV[0];

                    Int32[] ulRegionCountV = new Int32[numUlZoneSum]; //Extract region count corrsponding to each UL zone count.
                    Int32 totalUlRegionSum = 0;

                    Int32[] burstCountV = new Int32[numUlZoneSum]; //burst count of UL zones.
                    Int32 totalBurstCountSum = 0;
                    ArraySegmentEx<float> burstPerZoneUlV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapBurstsPerZoneV"].Value;
                    ArraySegmentEx<float> ulZoneNumRegionsV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecUlMapZoneNumRegionsV"].Value;

                    // If either MAC vector is shorter than the zone count, the loop is skipped.
                    // Both count arrays then stay all zeros with zero totals, but they are still
                    // passed on with numUlZoneSum entries.
                    if (burstPerZoneUlV.Length >= numUlZoneSum && ulZoneNumRegionsV.Length >= numUlZoneSum)
                    {
                        for (Int32 i = 0; i < numUlZoneSum; i++)
                        {
                            burstCountV.SetValue((Int32)(burstPerZoneUlV[i]), i);//Storing the burst count per UL zone
                            totalBurstCountSum += burstCountV[i];

                            // Region counts are gathered per zone alongside burst counts, so index
                            // i refers to the same UL zone in both arrays.
                            ulRegionCountV.SetValue((Int32)(ulZoneNumRegionsV[i]), i);
                            totalUlRegionSum += ulRegionCountV[i];
                        }
                    }

                    // The UL burst step receives both per-zone arrays and their totals, e.g. zones
                    // with 1 and 2 regions and 3 and 4 bursts give totals of 3 and 7.
                    SubstituteULZoneParameters(frameCount, numUlZoneSum, burstCountV, ulRegionCountV);
                    SubstituteULBurstParameters(ulRegionCountV, totalUlRegionSum, burstCountV, totalBurstCountSum);
                }

                // Written after the zone steps; the UL entry is 0 when the UL map was invalid.
                SubstituteFrameParameters(frameCount, dlZoneCountV, ulZoneCountV);

                IBooleanParameter pauseAutoBbSetupRefreshParam = DataDictionary.SafeGet<IBooleanParameter>(MeasConfigParams.PauseAutoDetectBebopSetup.ToString());
                // A true pause value only skips the refresh; all parameters above are already
                // written.
                if (pauseAutoBbSetupRefreshParam.Value != true)
                {
                    UpdateMap(this, System.EventArgs.Empty);
                }

            }
        }

        /// <summary>
        /// Sets the map's frame count and gives the detected map the fixed name "DetectedMap".
        /// </summary>
        private void SubstituteMapParameters(Int32 frameCount)
        {
            IIntParameter demodOfdmaMapNumFrames = DataDictionary.SafeGet<IIntParameter>(AutoDemodVectors.AutoDemodOfdmaMap_Count.ToString());
            IStringParameter demodOfdmaMapName = DataDictionary.SafeGet<IStringParameter>(AutoDemodVectors.AutoDemodOfdmaMap_Name.ToString());

            demodOfdmaMapNumFrames.Value = frameCount;
            demodOfdmaMapName.Value = "DetectedMap";
        }

        /// <summary>
        /// Each list gets one entry per frame, taken from the arrays built by the caller.
        /// </summary>
        private void SubstituteFrameParameters(Int32 frameCount, Int32[] dlZoneCount, Int32[] ulZoneCount)
        {
            IListParameter demodOfdmaMapDLZoneCount = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_ZoneCount.ToString());
            IListParameter demodOfdmaMapULZoneCount = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_UL_ZoneCount.ToString());

            demodOfdmaMapDLZoneCount.Value = new ListValue(dlZoneCount);
            demodOfdmaMapULZoneCount.Value = new ListValue(ulZoneCount);
        }

        /// <summary>
        /// Builds parallel per-zone arrays, all indexed by zone i and all sized dlZoneSum. Each MAC
        /// vector read below must hold at least dlZoneSum entries.
        /// </summary>
        private void SubstituteDLZoneParameters(Int32 frameCount, Int32 dlZoneSum, Int32[] dlBurstCount)
        {

            Boolean[] zoneActive = new Boolean[dlZoneSum];
            VsaOFDMAZoneAMCType[] zoneAmcType = new VsaOFDMAZoneAMCType[dlZoneSum];
            Int32[] idCell = new Int32[dlZoneSum];
            Boolean[] idCellCouple = new Boolean[dlZoneSum];
            Int32[] length = new Int32[dlZoneSum];
            Boolean[] locked = new Boolean[dlZoneSum];
            String[] name = new String[dlZoneSum];
            Int32[] zonePrbsIdV = new Int32[dlZoneSum];
            Int32[] zoneSymOffsetV = new Int32[dlZoneSum];
            Boolean[] zoneUseAllScV = new Boolean[dlZoneSum];
            // zoneWrapType is never assigned in the loop, so every zone carries the enum's default
            // value.
            VsaOFDMAWrapType[] zoneWrapType = new VsaOFDMAWrapType[dlZoneSum];
            VsaOFDMADownlinkZoneType[] zoneType = new VsaOFDMADownlinkZoneType[dlZoneSum];
            Boolean[] DedicatedPilots = new Boolean[dlZoneSum];
            VsaOFDMADownlinkZoneStcType[] zoneStcType = new VsaOFDMADownlinkZoneStcType[dlZoneSum];
            VsaOFDMADownlinkZoneStcMatrix[] zoneStcMatrix = new VsaOFDMADownlinkZoneStcMatrix[dlZoneSum];

            ArraySegmentEx<float> zoneSymOffsetV2 = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneSymOffsetV"].Value;
            ArraySegmentEx<float> zoneSymInterval = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneSymIntervalV"].Value;
            ArraySegmentEx<float> zonePermBaseV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZonePermBaseV"].Value;
            ArraySegmentEx<float> zonePrbsIdV2 = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZonePrbsIdV"].Value;
            // The use-all-subcarriers and dedicated-pilots flags arrive as bool arrays; the other
            // inputs are float vectors cast to Int32 or mapped to enums.
            bool[] zoneUseAllScV2 = (bool[])m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneUseAllScBV"].Value;
            ArraySegmentEx<float> zoneTypeV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneTypeV"].Value;
            ArraySegmentEx<float> zoneAmcTypeV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneAmcTypeV"].Value;
            bool[] zoneDedicatedPilotsV = (bool[])m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneDedicatedPilotsBV"].Value;
            ArraySegmentEx<float> zoneStcTypeV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneStcTypeV"].Value;
            ArraySegmentEx<float> zoneStcMatrixV = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["ofdmaDecDlMapZoneStcMatrixV"].Value;

            for (Int32 i = 0; i < dlZoneSum; i++)
            {
                // Every decoded zone is marked active and unlocked.
                zoneActive[i] = true; // Since only active zones in map to start with.
                zoneAmcType[i] = PutIntValueIntoAMCType((Int32)zoneAmcTypeV[i]);
                // The IDCell entry is filled from the zone's permutation base value.
                idCell[i] = (Int32)zonePermBaseV[i];
                // Only the first zone is coupled, e.g. three zones give true, false, false.
                idCellCouple[i] = i == 0 ? true : false;
                length[i] = (Int32)zoneSymInterval[i];
                locked[i] = false;
                // Names are 1-based: "Zone #1", "Zone #2", and so on.
                name[i] = "Zone #" + (i + 1);
                zonePrbsIdV[i] = (Int32)zonePrbsIdV2[i];
                zoneSymOffsetV[i] = (Int32)zoneSymOffsetV2[i];
                zoneUseAllScV[i] = zoneUseAllScV2[i];
                zoneType[i] = PutIntValueIntoDLZoneType((Int32)zoneTypeV[i]);
                DedicatedPilots[i] = zoneDedicatedPilotsV[i];
                zoneStcType[i] = PutIntValueIntoStcType((Int32)zoneStcTypeV[i]);
                zoneStcMatrix[i] = PutIntValueIntoStcMatrix((Int32)zoneStcMatrixV[i]);
            }


            // Each target parameter is looked up by the name of its AutoDemodVectors member.
            IListParameter demodOfdmaMapDlBurstCount = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_BurstCount.ToString());
            IListParameter demodOfdmaMapDlZoneActive = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_ZoneActive.ToString());
            IListParameter demodOfdmaMapDlAmcType = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_AmcType.ToString());
            IListParameter demodOfdmaMapDlIDCell = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_IDCell.ToString());
            IListParameter demodOfdmaMapDlIDCellCouple = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_IDCellCouple.ToString());
            IListParameter demodOfdmaMapDlLen = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_Len.ToString());
            IListParameter demodOfdmaMapDlLocked = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_Locked.ToString());
            IListParameter demodOfdmaMapDlZoneName = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_ZoneName.ToString());
            IListParameter demodOfdmaMapDlPrbsID = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_PrbsID.ToString());
            IListParameter demodOfdmaMapDlSymOffset = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_SymOffset.ToString());
            IListParameter demodOfdmaMapDlUseAllSC = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_UseAllSC.ToString());
            IListParameter demodOfdmaMapDlWrapType = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_WrapType.ToString());
            IListParameter demodOfdmaMapDlZoneType = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_ZoneType.ToString());
            IListParameter demodOfdmaMapDlDedicPilots = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_DedicPilots.ToString());
            IListParameter demodOfdmaMapDlStcType = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_StcType.ToString());
            IListParameter demodOfdmaMapDlStcMatrix = DataDictionary.SafeGet<IListParameter>(AutoDemodVectors.AutoDemodOfdmaMap_DL_StcMatrix.ToString());

            // The burst counts are written as received from the caller, so they must line up with
            // the zone order used here.
            demodOfdmaMapDlBurstCount.Value = new ListValue(dlBurstCount);
            demodOfdmaMapDlZoneActive.Value = new ListValue(zoneActive);
            demodOfdmaMapDlAmcType.Value = new ListValue(zoneAmcType);
            demodOfdmaMapDlIDCell.Value = new ListValue(idCell);
            demodOfdmaMapDlIDCellCouple.Value = new ListValue(idCellCouple);
            demodOfdmaMapDlLen.Value = new ListValue(length);
            demodOfdmaMapDlLocked.Value = new ListValue(locked);
            demodOfdmaMapDlZoneName.Value = new ListValue(name);
            demodOfdmaMapDlPrbsID.Value = new ListValue(zonePrbsIdV);
            demodOfdmaMapDlSymOffset.Value = new ListValue(zoneSymOffsetV);
            demodOfdmaMapDlUseAllSC.Value = new ListValue(zoneUseAllScV);
            demodOfdmaMapDlWrapType.Value = new ListValue(zoneWrapType);
            demodOfdmaMapDlZoneType.Value = new ListValue(zoneType);
            demodOfdmaMapDlDedicPilots.Value = new ListValue(DedicatedPilots);
            demodOfdmaMapDlStcType.Value = new ListValue(zoneStcType);
            demodOfdmaMapDlStcMatrix.Value = new ListValue(zoneStcMatrix);
        }

        #endregion
        #endregion
    }
}
#pragma warning restore CS1591
