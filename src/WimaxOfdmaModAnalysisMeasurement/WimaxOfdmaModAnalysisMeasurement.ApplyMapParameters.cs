/*
 * Rebuilds the measurement's OFDMA frame map, m_OfdmaMap, from parameter lists held in
 * DataDictionary. ApplyMapParameters picks the "Auto" or "Manual" key prefix and fetches every
 * list. It then resizes the frame list and, for each frame, resizes and refills its downlink and
 * uplink zones and recreates their bursts. Zones of all frames, and bursts of all zones, sit back
 * to back in single lists. Running offsets carried from frame to frame and zone to zone find each
 * frame's zones and each zone's bursts. Every change to the map and to m_MapNeedAutoDetect happens
 * while holding DataObject.SyncRoot.
 */
using System;
using System.Collections;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;

using Agilent.TMFramework.InstrumentIO;

using BriroDor.Application.ResourceCatalog;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.InternalSource;
using BriroDor.MacUtilities;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.LTE.UI.ObjectModel;


namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region - Map Changer -
        /// <summary>
        /// Copies either the auto-detected or the manually entered map parameters into m_OfdmaMap.
        /// isBase only matters when isAutoDetected is true, where it fixes the downlink ratio used
        /// for the uplink last-symbol count. In manual mode that ratio comes from
        /// WimaxOfdmaDownlinkRatio instead. Each list indexed below must hold at least as many
        /// entries as the running frame, zone and burst totals reach, or array indexing throws
        /// partway through the rebuild.
        /// </summary>
        private void ApplyMapParameters(bool isAutoDetected, bool isBase)
        {
            // The prefix chooses which parameter set is read, because every key below is this
            // prefix followed by a fixed suffix; for example "Auto" plus "DemodOfdmaMap_Count"
            // gives the key "AutoDemodOfdmaMap_Count".
            string mapType = string.Empty;
            if (isAutoDetected)
            {
                mapType = "Auto";
            }
            else
            {
                mapType = "Manual";
            }

            // Count gives the number of frames the map will hold after resizing, Name is applied
            // only in manual mode, and AutoDetect is copied into m_MapNeedAutoDetect in both
            // modes.
            IIntParameter IParamDemodOfdmaMapCount = DataDictionary.SafeGet<IIntParameter>(mapType + ("DemodOfdmaMap_Count"));
            IStringParameter IParamDemodOfdmaMapName = DataDictionary.SafeGet<IStringParameter>(mapType + ("DemodOfdmaMap_Name"));
            IBooleanParameter IParamDemodOfdmaMapAutoDetect = DataDictionary.SafeGet<IBooleanParameter>(mapType + ("DemodOfdmaMap_AutoDetect"));

            // The two ZoneCount lists hold one entry per frame. Every other DL and UL per-zone
            // list below holds one entry per zone, counted over all frames in order, so a frame's
            // zones start where the previous frame's zones end.
            IListParameter IParamDemodOfdmaMap_DL_ZoneCount = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ZoneCount"));
            IListParameter IParamDemodOfdmaMap_UL_ZoneCount = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ZoneCount"));
            IListParameter IParamDemodOfdmaMap_DL_BurstCount = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_BurstCount"));
            IListParameter IParamDemodOfdmaMap_DL_ZoneActive = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ZoneActive"));
            IListParameter IParamDemodOfdmaMap_DL_AmcType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_AmcType"));
            IListParameter IParamDemodOfdmaMap_DL_IDCell = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_IDCell"));
            IListParameter IParamDemodOfdmaMap_DL_IDCellCouple = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_IDCellCouple"));
            IListParameter IParamDemodOfdmaMap_DL_Len = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_Len"));
            IListParameter IParamDemodOfdmaMap_DL_Locked = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_Locked"));
            IListParameter IParamDemodOfdmaMap_DL_ZoneName = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ZoneName"));
            IListParameter IParamDemodOfdmaMap_DL_PrbsID = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_PrbsID"));
            IListParameter IParamDemodOfdmaMap_DL_SymOffset = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_SymOffset"));
            IListParameter IParamDemodOfdmaMap_DL_UseAllSC = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_UseAllSC"));
            IListParameter IParamDemodOfdmaMap_DL_WrapType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_WrapType"));
            IListParameter IParamDemodOfdmaMap_DL_ZoneType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ZoneType"));
            IListParameter IParamDemodOfdmaMap_DL_DedicPilots = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_DedicPilots"));
            IListParameter IParamDemodOfdmaMap_DL_StcType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_StcType"));
            IListParameter IParamDemodOfdmaMap_DL_StcMatrix = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_StcMatrix"));

            // Per-burst downlink lists: entry b belongs to the b-th burst counted over every zone
            // of every frame, in the same order the zones are walked.
            IListParameter IParamDemodOfdmaMap_DL_BurstActive = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_BurstActive"));
            IListParameter IParamDemodOfdmaMap_DL_AllocType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_AllocType"));
            IListParameter IParamDemodOfdmaMap_DL_Boost = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_Boost"));
            IListParameter IParamDemodOfdmaMap_DL_BurstType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_BurstType"));
            IListParameter IParamDemodOfdmaMap_DL_ColorIndex = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ColorIndex"));
            IListParameter IParamDemodOfdmaMap_DL_ModType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ModType"));
            IListParameter IParamDemodOfdmaMap_DL_ModTypeWithRate = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_ModTypeWithRate"));
            IListParameter IParamDemodOfdmaMap_DL_BurstName = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_BurstName"));
            IListParameter IParamDemodOfdmaMap_DL_SubchannelOffset = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_SubchannelOffset"));
            IListParameter IParamDemodOfdmaMap_DL_SubchannelInterval = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_SubchannelInterval"));
            IListParameter IParamDemodOfdmaMap_DL_SymbolOffset = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_SymbolOffset"));
            IListParameter IParamDemodOfdmaMap_DL_SymbolInterval = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_DL_SymbolInterval"));

            // UL_BurstCount has one entry per uplink zone over all frames, telling how many
            // consecutive entries of the per-burst uplink lists that zone owns.
            IListParameter IParamDemodOfdmaMap_UL_BurstCount = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_BurstCount"));
            IListParameter IParamDemodOfdmaMap_UL_ZoneActive = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ZoneActive"));
            IListParameter IParamDemodOfdmaMap_UL_AmcType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_AmcType"));
            IListParameter IParamDemodOfdmaMap_UL_IDCell = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_IDCell"));
            IListParameter IParamDemodOfdmaMap_UL_Gap = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_Gap"));
            IListParameter IParamDemodOfdmaMap_UL_Len = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_Len"));
            IListParameter IParamDemodOfdmaMap_UL_Locked = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_Locked"));
            IListParameter IParamDemodOfdmaMap_UL_ZoneName = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ZoneName"));
            IListParameter IParamDemodOfdmaMap_UL_SymOffset = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_SymOffset"));
            IListParameter IParamDemodOfdmaMap_UL_WrapType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_WrapType"));
            IListParameter IParamDemodOfdmaMap_UL_ZoneType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ZoneType"));
            // UseSubchRotate may be shorter than the zone total; zones past its end keep whatever
            // rotation setting they already had.
            IListParameter IParamDemodOfdmaMap_UL_UseSubchRotate = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_UseSubchRotate"));

            // Per-burst uplink lists, indexed by the running uplink burst offset; StcMode and
            // PilotPattern may be shorter than the burst total and then fall back to default
            // members.
            IListParameter IParamDemodOfdmaMap_UL_BurstActive = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_BurstActive"));
            IListParameter IParamDemodOfdmaMap_UL_AllocType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_AllocType"));
            IListParameter IParamDemodOfdmaMap_UL_Boost = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_Boost"));
            IListParameter IParamDemodOfdmaMap_UL_BurstType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_BurstType"));
            IListParameter IParamDemodOfdmaMap_UL_ColorIndex = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ColorIndex"));
            IListParameter IParamDemodOfdmaMap_UL_ModType = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ModType"));
            IListParameter IParamDemodOfdmaMap_UL_ModTypeWithRate = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_ModTypeWithRate"));
            IListParameter IParamDemodOfdmaMap_UL_BurstName = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_BurstName"));
            IListParameter IParamDemodOfdmaMap_UL_SubchannelOffset = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_SubchannelOffset"));
            IListParameter IParamDemodOfdmaMap_UL_SubchannelInterval = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_SubchannelInterval"));
            IListParameter IParamDemodOfdmaMap_UL_SymbolOffset = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_SymbolOffset"));
            IListParameter IParamDemodOfdmaMap_UL_SymbolInterval = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_SymbolInterval"));
            IListParameter IParamDemodOfdmaMap_UL_StcMode = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_StcMode"));
            IListParameter IParamDemodOfdmaMap_UL_PilotPattern = DataDictionary.SafeGet<IListParameter>(mapType + ("DemodOfdmaMap_UL_PilotPattern"));

            //Filter the values from the DataDictionary and populate the m_OfdmaMap
            double downlinkratio;
            // The ratio is a fraction of the frame. Manual mode stores it as a percentage, so a
            // value of 60 becomes 0.6. In auto mode a base gives 1 and anything else gives 0, so
            // (1 - ratio) in the uplink last-symbol count becomes 0 or the whole frame duration
            // respectively.
            if (isAutoDetected == true)
            {
                if (isBase == true)
                {
                    downlinkratio = 1;
                }
                else
                {
                    downlinkratio = 0;
                }
            }
            else
            {
                downlinkratio = 0.01 * DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio").Value;
            }
            // FFT size, frame duration and symbol time are read once before the lock and applied
            // to every zone of every frame, so a frame cannot carry its own FFT size.
            int fftsize = DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize").Value;
            double frameduration = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaFrameDuration").Value;
            double nominalbw = DataDictionary.SafeGet<IFrequencyParameter>("WimaxOfdmaNominalBW").Value;
            double symbolTime = Utilities.GetSymTime(DataDictionary);
            // One bitmask is computed here and assigned unchanged to every downlink zone of every
            // frame.
            int subchgroupbitmask = GetSubchGroupBitMaskInt();
            // All edits to the shared map happen inside this block. Any other code that locks the
            // same object therefore sees the map either before or after the whole rebuild, never
            // with some frames updated and others not.
            lock (DataObject.SyncRoot)
            {
                // Only the manual parameter set renames the map; applying auto-detected parameters
                // keeps the current name.
                if (false == isAutoDetected)
                {
                    m_OfdmaMap.Name = IParamDemodOfdmaMapName.Value;
                }
                m_MapNeedAutoDetect = IParamDemodOfdmaMapAutoDetect.Value;
                int mapSize = IParamDemodOfdmaMapCount.Value;
                // Trims frames from the end so frames at lower indices are reused and keep any
                // fields not overwritten below; for example, 4 frames with mapSize 2 removes index
                // 3 and then index 2.
                for (int m = m_OfdmaMap.Count - 1; m >= mapSize; m--)
                {
                    m_OfdmaMap.RemoveAt(m);
                }
                // Appends new, reset frames until the count reaches mapSize; when the count
                // already equals mapSize neither loop runs.
                for (int m = m_OfdmaMap.Count; m < mapSize; m++)
                {
                    MAC.WiMaxOfdmaFrame mapInfo = new MAC.WiMaxOfdmaFrame();
                    mapInfo.Reset();
                    m_OfdmaMap.Add(mapInfo);
                }

                // Running offsets into the lists: Z counts zone entries and B counts burst entries
                // already consumed, kept separately for downlink and uplink. Example: DL_ZoneCount
                // [2,1] puts frame 0's zones at entries 0 and 1 and frame 1's zone at entry 2.
                // With DL_BurstCount [3,1,2], their bursts are entries 0-2, 3 and 4-5.
                int dlOffsetZ = 0;
                int ulOffsetZ = 0;
                int dlOffsetB = 0;
                int ulOffsetB = 0;

                //Update the Individual Elements of the MAP
                for (int m = 0; m < mapSize; m++)
                {
                    // Frame m of the resized map; its position matches entry m of each ZoneCount
                    // list.
                    MAC.WiMaxOfdmaFrame frame = m_OfdmaMap[m] as MAC.WiMaxOfdmaFrame;
                    // When the downlink zone-count list is null or empty, this check fails for
                    // every frame, so no downlink zone is touched and both downlink offsets stay
                    // at zero.
                    if (IParamDemodOfdmaMap_DL_ZoneCount.Value != null &&
                        IParamDemodOfdmaMap_DL_ZoneCount.Value.Length > 0)
                    {
                        // Number of downlink zones this frame should hold; DLZ is shrunk or grown
                        // to exactly this count before its zones are refilled.
                        int dlZoneCount = Convert.ToInt32(IParamDemodOfdmaMap_DL_ZoneCount.Value[m]);
                        //Adjust the number of Downlink zones based on the parameter from Wimax Hooks
                        for (int n = frame.DLZCount - 1; n >= dlZoneCount; n--)
                        {
                            // Removing from the highest index downward keeps the remaining lower
                            // indices valid while DLZ shrinks to dlZoneCount.
                            frame.DLZ.RemoveAt(n);
                        }
                        for (int n = frame.DLZCount; n < dlZoneCount; n++)
                        {
                            // Added zones start from the mobile profile preset, and the
                            // assignments in the next loop then overwrite the fields they set.
                            WiMaxOfdmaDownlinkZone zoneInfo = new WiMaxOfdmaDownlinkZone();
                            zoneInfo.Preset(WiMaxVsaOFDMAProfile.WiMaxVsaOFDMAProfileMobile);
                            frame.DLZ.Add(zoneInfo);
                        }

                        //Update the DL Zone Parameters
                        for (int n = dlOffsetZ; n < dlOffsetZ + dlZoneCount; n++)
                        {
                            // n is the zone's index into the per-zone lists, while n - dlOffsetZ
                            // is its position inside this frame's DLZ.
                            WiMaxOfdmaDownlinkZone zone = frame.DLZ[n - dlOffsetZ] as WiMaxOfdmaDownlinkZone;
                            zone.Active = Convert.ToBoolean(IParamDemodOfdmaMap_DL_ZoneActive.Value[n]);
                            // Each enum-valued list entry is converted to the parameter's enum
                            // type and passed through a Put helper before being stored on the
                            // zone; the same pattern is used for wrap type, zone type, STC
                            // settings and burst fields.
                            zone.AmcType = PutAmcType((VsaOFDMAZoneAMCType)Convert.ChangeType(IParamDemodOfdmaMap_DL_AmcType.Value[n], typeof(VsaOFDMAZoneAMCType)));
                            zone.PermBase = Convert.ToInt32(IParamDemodOfdmaMap_DL_IDCell.Value[n]);
                            // Every zone of the frame gets the single FFT size read before the
                            // lock.
                            zone.FftSize = PutFftSize(fftsize);
                            // The first zone of each frame is always coupled to the cell ID,
                            // whatever its IDCellCouple entry says; only later zones read that
                            // list.
                            if ((n - dlOffsetZ) == 0)
                            {
                                zone.IdCellCouple = true;
                            }
                            else
                            {
                                zone.IdCellCouple = Convert.ToBoolean(IParamDemodOfdmaMap_DL_IDCellCouple.Value[n]);
                            }
                            zone.Index = (n - dlOffsetZ);
                            // Downlink zones take their last symbol from
                            // Utilities.GetLastSymInFrame, whereas uplink zones compute theirs
                            // from the downlink ratio further down.
                            zone.LastSymInFrame = Utilities.GetLastSymInFrame(DataDictionary);
                            zone.Name = Convert.ToString(IParamDemodOfdmaMap_DL_ZoneName.Value[n]);
                            zone.SymbolLength = Convert.ToInt32(IParamDemodOfdmaMap_DL_Len.Value[n]);
                            zone.PrbsId = Convert.ToInt32(IParamDemodOfdmaMap_DL_PrbsID.Value[n]);
                            zone.SymbolOffset = Convert.ToInt32(IParamDemodOfdmaMap_DL_SymOffset.Value[n]);
                            zone.SubchGroupBitMask = subchgroupbitmask;
                            zone.UseAllSubchannels = Convert.ToBoolean(IParamDemodOfdmaMap_DL_UseAllSC.Value[n]);
                            zone.WrapType = PutWrapType((VsaOFDMAWrapType)Convert.ChangeType(IParamDemodOfdmaMap_DL_WrapType.Value[n], typeof(VsaOFDMAWrapType)));
                            zone.ZoneType = PutDownlinkZoneType((VsaOFDMADownlinkZoneType)Convert.ChangeType(IParamDemodOfdmaMap_DL_ZoneType.Value[n], typeof(VsaOFDMADownlinkZoneType)));
                            // StcType, StcMatrix and DedicPilots are optional per zone. When a
                            // list is shorter than the zone index, the zone gets the StcNone,
                            // StcMatrixTxNone and false defaults instead of throwing.
                            if (n < IParamDemodOfdmaMap_DL_StcType.Value.Length)
                            {
                                zone.StcType = PutDownlinkStcType((VsaOFDMADownlinkZoneStcType)Convert.ChangeType(IParamDemodOfdmaMap_DL_StcType.Value[n], typeof(VsaOFDMADownlinkZoneStcType)));
                            }
                            else { zone.StcType = WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkStcNone; }
                            if (n < IParamDemodOfdmaMap_DL_StcMatrix.Value.Length)
                            {
                                zone.StcMatrix = PutDownlinkStcMatrix((VsaOFDMADownlinkZoneStcMatrix)Convert.ChangeType(IParamDemodOfdmaMap_DL_StcMatrix.Value[n], typeof(VsaOFDMADownlinkZoneStcMatrix)));
                            }
                            else { zone.StcMatrix = WiMaxVsaOFDMADownlinkStcMatrix.WiMaxVsaOFDMADownlinkStcMatrixTxNone; }
                            if (n < IParamDemodOfdmaMap_DL_DedicPilots.Value.Length)
                            {
                                zone.DedicatedPilots = Convert.ToBoolean(IParamDemodOfdmaMap_DL_DedicPilots.Value[n]);
                            }
                            else { zone.DedicatedPilots = false; }
                            // Count of consecutive downlink burst entries, starting at dlOffsetB,
                            // that belong to this zone.
                            int numBursts = Convert.ToInt32(IParamDemodOfdmaMap_DL_BurstCount.Value[n]);
                            // The zone's bursts are rebuilt from new objects on every apply, after
                            // zone.Clear, rather than edited in place.
                            zone.Clear();
                            for (int b = dlOffsetB; b < dlOffsetB + numBursts; b++)
                            {
                                bool active = Convert.ToBoolean(IParamDemodOfdmaMap_DL_BurstActive.Value[b]);
                                WiMaxOfdmaDownlinkBurst burst = new WiMaxOfdmaDownlinkBurst();
                                // Index is the burst's position inside the zone, while b indexes
                                // the per-burst lists over all zones and frames.
                                burst.Index = (b - dlOffsetB);
                                burst.Active = active;
                                burst.AllocType = PutBurstAllocType((VsaOFDMABurstAllocType)Convert.ChangeType(IParamDemodOfdmaMap_DL_AllocType.Value[b], typeof(VsaOFDMABurstAllocType)));
                                // Boost is read as a double, while the offset and interval fields
                                // below are converted to integers.
                                burst.BoostLevel = Convert.ToDouble(IParamDemodOfdmaMap_DL_Boost.Value[b]);

                                burst.DownlinkBurstType = PutDownlinkBurstType((VsaOFDMADownlinkBurstType)Convert.ChangeType(IParamDemodOfdmaMap_DL_BurstType.Value[b], typeof(VsaOFDMADownlinkBurstType)));
                                burst.ColorIndex = Convert.ToInt32(IParamDemodOfdmaMap_DL_ColorIndex.Value[b]);
                                burst.DataModFormat = PutDataModFmt((VsaOFDMADataToneModFmt)Convert.ChangeType(IParamDemodOfdmaMap_DL_ModType.Value[b], typeof(VsaOFDMADataToneModFmt)));
                                burst.DataModFormatWithCR = PutDataModFmtWithCR((VsaOFDMADataToneModFmtWithCR)Convert.ChangeType(IParamDemodOfdmaMap_DL_ModTypeWithRate.Value[b], typeof(VsaOFDMADataToneModFmtWithCR)));
                                burst.Name = Convert.ToString(IParamDemodOfdmaMap_DL_BurstName.Value[b]);
                                burst.SubchOffset = Convert.ToInt32(IParamDemodOfdmaMap_DL_SubchannelOffset.Value[b]);
                                burst.SubchInterval = Convert.ToInt32(IParamDemodOfdmaMap_DL_SubchannelInterval.Value[b]);
                                burst.SymOffset = Convert.ToInt32(IParamDemodOfdmaMap_DL_SymbolOffset.Value[b]);
                                burst.SymInterval = Convert.ToInt32(IParamDemodOfdmaMap_DL_SymbolInterval.Value[b]);
                                zone.Add(burst);
                            }
                            // Advancing after each zone keeps the burst offset running across
                            // zones and frames, so the next zone starts at its first unread burst
                            // entry.
                            dlOffsetB += numBursts;
                            // Update runs once per zone, after all of that zone's bursts have been
                            // added.
                            zone.Update();
                        }
                        // Advancing by this frame's zone count makes frame m+1 read the next block
                        // of zone entries.
                        dlOffsetZ += dlZoneCount;
                    }
                    // Uplink zones follow the same scheme with their own zone and burst offsets.
                    // An empty or null UL_ZoneCount skips every frame's uplink update
                    // independently of the downlink side.
                    if (IParamDemodOfdmaMap_UL_ZoneCount.Value != null &&
                        IParamDemodOfdmaMap_UL_ZoneCount.Value.Length > 0)
                    {
                        // Number of uplink zones this frame should hold; ULZ is trimmed from the
                        // end or padded with mobile-preset zones to match.
                        int ulZoneCount = Convert.ToInt32(IParamDemodOfdmaMap_UL_ZoneCount.Value[m]);
                        //Adjust the number of Uplink zones based on the parameter from Wimax Hooks
                        for (int n = frame.ULZCount - 1; n >= ulZoneCount; n--)
                        {
                            frame.ULZ.RemoveAt(n);
                        }
                        for (int n = frame.ULZCount; n < ulZoneCount; n++)
                        {
                            WiMaxOfdmaUplinkZone zoneInfo = new WiMaxOfdmaUplinkZone();
                            zoneInfo.Preset(WiMaxVsaOFDMAProfile.WiMaxVsaOFDMAProfileMobile);
                            frame.ULZ.Add(zoneInfo);
                        }

                        //Update the UL Zone Parameters
                        for (int n = ulOffsetZ; n < ulOffsetZ + ulZoneCount; n++)
                        {
                            // n indexes the per-zone uplink lists over all frames, and n -
                            // ulOffsetZ is the zone's position inside this frame's ULZ.
                            WiMaxOfdmaUplinkZone zone = frame.ULZ[n - ulOffsetZ] as WiMaxOfdmaUplinkZone;
                            zone.Active = Convert.ToBoolean(IParamDemodOfdmaMap_UL_ZoneActive.Value[n]);
                            zone.AmcType = PutAmcType((VsaOFDMAZoneAMCType)Convert.ChangeType(IParamDemodOfdmaMap_UL_AmcType.Value[n], typeof(VsaOFDMAZoneAMCType)));
                            zone.FftSize = PutFftSize(fftsize);
                            zone.PermBase = Convert.ToInt32(IParamDemodOfdmaMap_UL_IDCell.Value[n]);
                            // Gap is the one per-zone field read only for uplink; uplink zones get
                            // no cell-ID coupling, PRBS ID or subchannel group mask here.
                            zone.Gap = Convert.ToInt32(IParamDemodOfdmaMap_UL_Gap.Value[n]);
                            zone.Index = (n - ulOffsetZ);
                            // Last uplink symbol index = floor((1 - downlinkratio) * frameduration
                            // / symbolTime) - 1. For example, if that quotient comes to 20.4,
                            // floor gives 20 and the zone's last symbol is 19. An auto-detected
                            // base, with ratio 1, gives -1. The value does not depend on n, so all
                            // uplink zones get the same result.
                            int lastsymbol = Convert.ToInt32(Math.Floor((1 - downlinkratio) * frameduration / (symbolTime))) - 1;
                            zone.LastSymInFrame = lastsymbol;
                            zone.Name = Convert.ToString(IParamDemodOfdmaMap_UL_ZoneName.Value[n]);
                            zone.SymbolLength = Convert.ToInt32(IParamDemodOfdmaMap_UL_Len.Value[n]);
                            zone.SymbolOffset = Convert.ToInt32(IParamDemodOfdmaMap_UL_SymOffset.Value[n]);
                            zone.WrapType = PutWrapType((VsaOFDMAWrapType)Convert.ChangeType(IParamDemodOfdmaMap_UL_WrapType.Value[n], typeof(VsaOFDMAWrapType)));
                            zone.ZoneType = PutUplinkZoneType((VsaOFDMAUplinkZoneType)Convert.ChangeType(IParamDemodOfdmaMap_UL_ZoneType.Value[n], typeof(VsaOFDMAUplinkZoneType)));
                            // Zones past the end of UseSubchRotate keep their existing
                            // UseSubchRotation value, since no default is assigned here.
                            if (IParamDemodOfdmaMap_UL_UseSubchRotate.Value.Length > n)
                            {
                                zone.UseSubchRotation = Convert.ToBoolean(IParamDemodOfdmaMap_UL_UseSubchRotate.Value[n]);
                            }
                            // Count of consecutive uplink burst entries, starting at ulOffsetB,
                            // that belong to this zone.
                            int numBursts = Convert.ToInt32(IParamDemodOfdmaMap_UL_BurstCount.Value[n]);
                            zone.Clear();
                            for (int b = ulOffsetB; b < ulOffsetB + numBursts; b++)
                            {
                                bool active = Convert.ToBoolean(IParamDemodOfdmaMap_UL_BurstActive.Value[b]);
                                WiMaxOfdmaUplinkBurst burst = new WiMaxOfdmaUplinkBurst();
                                burst.Index = (b - ulOffsetB);
                                burst.Active = active;
                                burst.AllocType = PutBurstAllocType((VsaOFDMABurstAllocType)Convert.ChangeType(IParamDemodOfdmaMap_UL_AllocType.Value[b], typeof(VsaOFDMABurstAllocType)));
                                burst.BoostLevel = Convert.ToDouble(IParamDemodOfdmaMap_UL_Boost.Value[b]);

                                burst.UplinkBurstType = PutUplinkBurstType((VsaOFDMAUplinkBurstType)Convert.ChangeType(IParamDemodOfdmaMap_UL_BurstType.Value[b], typeof(VsaOFDMAUplinkBurstType)));
                                burst.ColorIndex = Convert.ToInt32(IParamDemodOfdmaMap_UL_ColorIndex.Value[b]);
                                burst.DataModFormat = PutDataModFmt((VsaOFDMADataToneModFmt)Convert.ChangeType(IParamDemodOfdmaMap_UL_ModType.Value[b], typeof(VsaOFDMADataToneModFmt)));
                                burst.DataModFormatWithCR = PutDataModFmtWithCR((VsaOFDMADataToneModFmtWithCR)Convert.ChangeType(IParamDemodOfdmaMap_UL_ModTypeWithRate.Value[b], typeof(VsaOFDMADataToneModFmtWithCR)));
                                // The name is read by zone index n rather than burst index b, so
                                // every burst in a zone gets that zone's entry from the burst-name
                                // list.
                                burst.Name = Convert.ToString(IParamDemodOfdmaMap_UL_BurstName.Value[n]);// even when 10 evm plots, always use default uplink burst name
                                burst.SubchOffset = Convert.ToInt32(IParamDemodOfdmaMap_UL_SubchannelOffset.Value[b]);
                                burst.SubchInterval = Convert.ToInt32(IParamDemodOfdmaMap_UL_SubchannelInterval.Value[b]);
                                burst.SymOffset = Convert.ToInt32(IParamDemodOfdmaMap_UL_SymbolOffset.Value[b]);
                                burst.SymInterval = Convert.ToInt32(IParamDemodOfdmaMap_UL_SymbolInterval.Value[b]);
                                // StcMode and PilotPattern are checked against the burst index;
                                // bursts beyond either list's length get the Default members.
                                if (b < IParamDemodOfdmaMap_UL_StcMode.Value.Length)
                                {
                                    burst.StcMode = PutUplinkStcMode((VsaOFDMAUplinkBurstStcMode)Convert.ChangeType(IParamDemodOfdmaMap_UL_StcMode.Value[b], typeof(VsaOFDMAUplinkBurstStcMode)));
                                }
                                else { burst.StcMode = WiMaxVsaOFDMAUplinkBurstStcMode.WiMaxVsaOFDMAUplinkBurstStcDefault; }
                                if (b < IParamDemodOfdmaMap_UL_PilotPattern.Value.Length)
                                {
                                    burst.PilotPattern = PutUplinkPilotPattern((VsaOFDMAUplinkBurstPilotPattern)Convert.ChangeType(IParamDemodOfdmaMap_UL_PilotPattern.Value[b], typeof(VsaOFDMAUplinkBurstPilotPattern)));
                                }
                                else { burst.PilotPattern = WiMAXVSAOFDMAUplinkPilotPattern.WiMaxVsaOFDMAUplinkBurstPilotPatternDefault; }
                                zone.Add(burst);
                            }
                            // Advances the uplink burst offset past this zone's bursts, carrying
                            // it into the next zone and the next frame.
                            ulOffsetB += numBursts;
                            //fill the other bursts in each uplink burst
                            ArrayList myulburst = new ArrayList();

                            // Collects the zone's bursts whose uplink type is not None. Every
                            // burst in the zone, including None-type ones, then receives this same
                            // array. For example, bursts typed A, None, B all get [A, B].
                            foreach (WiMaxOfdmaBurst wx in zone)
                            {
                                WiMaxOfdmaUplinkBurst ubrsttmp = wx as WiMaxOfdmaUplinkBurst;
                                if (ubrsttmp.UplinkBurstType != WiMaxVsaOFDMAUplinkBurstType.WiMaxVsaOFDMAUplinkBurstNone)
                                    myulburst.Add(ubrsttmp);
                            }
                            // ToArray with the element type yields a WiMaxOfdmaUplinkBurst[] that
                            // can be cast and shared directly as NonNormalBurstList.
                            WiMaxOfdmaUplinkBurst[] myulbursttmp = (WiMaxOfdmaUplinkBurst[])myulburst.ToArray(typeof(WiMaxOfdmaUplinkBurst));
                            foreach (WiMaxOfdmaBurst wx2 in zone)
                            {
                                // All bursts share one array instance, so the list each burst sees
                                // is the same object for the whole zone.
                                wx2.NonNormalBurstList = myulbursttmp;
                            }

                            // Update runs only after NonNormalBurstList has been assigned to every
                            // burst of the zone.
                            zone.Update();
                        }
                        // Advancing by this frame's uplink zone count makes the next frame read
                        // the following block of uplink zone entries.
                        ulOffsetZ += ulZoneCount;
                    }
                }
            }
        }
        #endregion
    }
}
