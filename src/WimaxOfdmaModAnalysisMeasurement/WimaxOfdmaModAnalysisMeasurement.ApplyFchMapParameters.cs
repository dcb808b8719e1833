/*
 * Rebuilds the shared OFDMA map (m_OfdmaMap) from the manual-demodulation map parameters held in
 * DataDictionary. Those parameters are flat parallel lists: the zone-count lists hold one entry
 * per frame, the zone lists hold one entry per zone across all frames, and the burst lists hold
 * one entry per burst across all zones. The method walks them with running base offsets that carry
 * over from frame to frame. Frames and zones are resized to the requested counts and reused, while
 * bursts are always recreated. Timing values read from the frame parameters set each zone's last
 * symbol, and all map changes happen inside a lock on DataObject.SyncRoot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

using BriroDor.Application;
using BriroDor.BackusDsp;

using BriroDor.Dsp;

using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using Agilent.SAPhysics;
using Agilent.Vsa.Steps.Interop;
using Keysight.SA.Data;
using Keysight.SAPhysics;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	//****************************************************************//
	// MEASUREMENT MethodS      									  //
	//****************************************************************//

    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
	{
		/// <summary>
		/// Reads every list first, then rewrites the map frame by frame. For example, DL_ZoneCount
		/// = [2, 1] means zone entries 0–1 belong to frame 0 and entry 2 belongs to frame 1. Each
		/// list must hold enough entries for the summed counts. A shorter array throws
		/// IndexOutOfRangeException partway through, and frames already rewritten keep their new
		/// values.
		/// </summary>
		private void ApplyFchMapParameters(bool isBase)
		{
            // Its DefaultValue is used as the number of frames in the map, not as a zone count.
            IIntParameter pNumZones = DataDictionary.SafeGet<IIntParameter>("ManualDemodOfdmaMap_Count");
			IStringParameter pName = DataDictionary.SafeGet<IStringParameter>("ManualDemodOfdmaMap_Name");
			// The DL and UL zone-count lists are indexed by frame. If either list is null or
			// empty, that link direction is left untouched for every frame.
			IListParameter pDLZones = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneCount");
			IListParameter pULZones = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneCount");
					
			// The burst-count list and the zone attribute lists that follow are indexed by global
			// zone index, which is the running position across all frames.
			IListParameter pDLN = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstCount");
			IListParameter pDLActive = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneActive");
			IListParameter pDLAMC = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AmcType");
            IListParameter pDLIDCell = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCell");
            IListParameter pDLIDCellCouple = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCellCouple");
			IListParameter pDLLength = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Len");
			IListParameter pDLLocked = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Locked");
			IListParameter pDLName = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneName");
            IListParameter pDLPrbsID = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_PrbsID");
			IListParameter pDLSymOffset = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymOffset");
			IListParameter pDLUseAllSC = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_UseAllSC");
			IListParameter pDLWT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_WrapType");
			IListParameter pDLZT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneType");
			IListParameter pDLSTCType = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_StcType");
			IListParameter pDLSTCMat = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_StcMatrix");
			// From here to the end of the downlink group, the lists are indexed by global burst
			// index, which counts across all zones of all frames.
			IListParameter pDLBurstActive = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstActive");
			IListParameter pDLBAT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AllocType");
			IListParameter pDLBLevel = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Boost");
			IListParameter pDLBT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstType");
			IListParameter pDLCI = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ColorIndex");
			IListParameter pDLMFT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModType");
			IListParameter pDLCRMFT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModTypeWithRate");
			IListParameter pDLSTCO = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstName");
			IListParameter pDLSOff = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelOffset");
			IListParameter pDLSInt = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelInterval");
			IListParameter pDLTOff = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolOffset");
			IListParameter pDLTInt = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolInterval");
			// Uplink
			IListParameter pULN = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstCount");
			// The uplink zone lists follow the same global zone indexing as the downlink ones,
			// with a separate running index.
			IListParameter pULActive = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneActive");
			IListParameter pULAMC = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AmcType");
			IListParameter pULIDCell = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_IDCell");
			IListParameter pULGap = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Gap");
			IListParameter pULLength = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Len");
			IListParameter pULLocked = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Locked");
			IListParameter pULName = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneName");
			IListParameter pULSymOffset = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymOffset");
			IListParameter pULWT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_WrapType");
			IListParameter pULZT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneType");
			// The uplink burst lists, including the STC mode and pilot pattern lists below, use a
			// global burst index that runs separately from the downlink one.
			IListParameter pULBurstActive = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstActive");
			IListParameter pULBAT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AllocType");
			IListParameter pULBLevel = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Boost");
			IListParameter pULBT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstType");
			IListParameter pULCI = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ColorIndex");
			IListParameter pULMFT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModType");
			IListParameter pULCRMFT = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModTypeWithRate");
			IListParameter pULSTCO = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstName");
			IListParameter pULSOff = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelOffset");
			IListParameter pULSInt = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelInterval");
			IListParameter pULTOff = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolOffset");
			IListParameter pULTInt = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolInterval");
			IListParameter pULSTCMode = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_StcMode");
			IListParameter pULSTCPattern = DataDictionary.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_PilotPattern");
			// WiMax frame
			double ratio = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio").Value * 0.01;
			// frameDuration and the downlink ratio (a percentage scaled to a fraction just above,
			// e.g. 60 becomes 0.6) later split the frame into downlink and uplink symbol budgets.
			double frameDuration = DataDictionary.SafeGet <IDoubleParameter>("WimaxOfdmaFrameDuration").Value;
			double nomBw = DataDictionary.SafeGet<IFrequencyParameter>("WimaxOfdmaNominalBW").Value;
			// The fraction parameter holds the numerator at [0] and the denominator at [1]. The
			// same parameter is fetched once for each element.
			int numBWFreq = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction").Value[0]);
			int denBWFreq = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction").Value[1]);
			// Example: 28/25 gives 1.12.
			double bwRatioFreq = ((double)numBWFreq) / ((double)denBWFreq);
			int numGuardInt = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction").Value[0]);
			int denGuardInt = System.Convert.ToInt32(DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction").Value[1]);
			// Example: the guard fraction 1/8 gives 0.125.
			double guardInt = ((double)numGuardInt) / ((double)denGuardInt);
			// The FFT size is used both here for timing and as the FftSize of every zone.
			int totalDataTones = DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize").Value;
			// Example: nomBw 10e6, ratio 1.12 and FFT size 1024 give 10e6 × 1.12 / 1024 = 10937.5.
			double sampleRate = (nomBw * bwRatioFreq) / ((double)totalDataTones);
			// Continuing the example: (1 + 0.125) / 10937.5 ≈ 1.0286e-4, the duration of one
			// symbol including its guard part.
			double symbolTime = (1 + guardInt) / sampleRate;
			// Computed once outside the lock and assigned to every downlink zone.
			int bit = GetSubchGroupBitMaskInt();

			// Holding SyncRoot keeps readers of the map from seeing a frame or zone half
			// rewritten.
			lock (DataObject.SyncRoot)
			{
				// Only the parameters' DefaultValue fields are read throughout, never their Value.
				m_OfdmaMap.Name = pName.DefaultValue;
				int numFrames = pNumZones.DefaultValue;
				// Surplus frames are removed from the end backwards so the remaining indices stay
				// valid. Frames that are kept retain their existing zone objects.
				for (int frameIdx = m_OfdmaMap.Count - 1; frameIdx >= numFrames; frameIdx--)
				{
					m_OfdmaMap.RemoveAt(frameIdx);
				}
				// Missing frames are appended after Reset(). Their zones are filled in by the loop
				// below.
				for (int frameIdx = m_OfdmaMap.Count; frameIdx < numFrames; frameIdx++)
				{
					WiMaxOfdmaFrame newFrame = new WiMaxOfdmaFrame();
					newFrame.Reset();
					m_OfdmaMap.Add(newFrame);
				}

				// These bases are the global list positions of the current frame's first zone and
				// first burst. They are never reset between frames.
				int dlZoneBase = 0;
				int ulZoneBase = 0;
				int dlBurstBase = 0;
				int ulBurstBase = 0;
				for (int frameIdx = 0; frameIdx < numFrames; frameIdx++)
				{
					// Downlink and uplink are handled independently within each frame.
					WiMaxOfdmaFrame frame = m_OfdmaMap[frameIdx];

					// Downlink
					if (pDLZones.DefaultValue != null && pDLZones.DefaultValue.Length > 0)
					{
						// Number of downlink zones for this frame, taken from the per-frame list.
						int numDLZones = System.Convert.ToInt32(pDLZones.DefaultValue[frameIdx]);
						// Trims surplus zones from the end while keeping existing ones, the same
						// way frames are resized.
						for (int zoneIdx = frame.DLZCount - 1; zoneIdx >= numDLZones; zoneIdx--)
						{
							frame.DLZ.RemoveAt(zoneIdx);
						}
						// New zones start from Preset with a default profile. Every field is then
						// overwritten by the loop below.
						for (int zoneIdx = frame.DLZCount; zoneIdx < numDLZones; zoneIdx++)
						{
							WiMaxOfdmaDownlinkZone newZone = new WiMaxOfdmaDownlinkZone();
							newZone.Preset(default(WiMaxVsaOFDMAProfile));
							frame.DLZ.Add(newZone);
						}
						// zoneIdx is the global position into the zone lists, and zoneIdx -
						// dlZoneBase is the zone's position inside this frame.
						for (int zoneIdx = dlZoneBase; zoneIdx < dlZoneBase + numDLZones; zoneIdx++)
						{
							WiMaxOfdmaDownlinkZone zone = frame.DLZ[zoneIdx - dlZoneBase];
							zone.Active = System.Convert.ToBoolean(pDLActive.DefaultValue[zoneIdx]);
							zone.AmcType = PutAmcType((VsaOFDMAZoneAMCType)System.Convert.ChangeType(pDLAMC.DefaultValue[zoneIdx], typeof(VsaOFDMAZoneAMCType)));
							zone.PermBase = System.Convert.ToInt32(pDLIDCell.DefaultValue[zoneIdx]);
							zone.FftSize = PutFftSize(totalDataTones);
							// The first zone of each frame always gets IdCellCouple = true, and
							// its list entry is ignored. Later zones take the list value.
							if (zoneIdx - dlZoneBase == 0)
							{
								zone.IdCellCouple = true;
							}
							else
							{
								zone.IdCellCouple = System.Convert.ToBoolean(pDLIDCellCouple.DefaultValue[zoneIdx]);
							}
							zone.Index = zoneIdx - dlZoneBase;
							// Every downlink zone gets the same value. With ratio 0.6,
							// frameDuration 0.005 and symbolTime 1.0286e-4: floor(0.003 /
							// 1.0286e-4) − 1 = floor(29.17) − 1 = 28, a zero-based index.
							zone.LastSymInFrame = (int)Math.Floor(ratio * frameDuration / symbolTime) - 1;
							zone.Name = System.Convert.ToString(pDLName.DefaultValue[zoneIdx]);
							zone.SymbolLength = System.Convert.ToInt32(pDLLength.DefaultValue[zoneIdx]);
							zone.PrbsId = System.Convert.ToInt32(pDLPrbsID.DefaultValue[zoneIdx]);
							zone.SymbolOffset = System.Convert.ToInt32(pDLSymOffset.DefaultValue[zoneIdx]);
							zone.SubchGroupBitMask = bit;
							zone.UseAllSubchannels = System.Convert.ToBoolean(pDLUseAllSC.DefaultValue[zoneIdx]);
							zone.WrapType = PutWrapType((VsaOFDMAWrapType)System.Convert.ChangeType(pDLWT.DefaultValue[zoneIdx], typeof(VsaOFDMAWrapType)));
							zone.ZoneType = PutDownlinkZoneType((VsaOFDMADownlinkZoneType)System.Convert.ChangeType(pDLZT.DefaultValue[zoneIdx], typeof(VsaOFDMADownlinkZoneType)));
							zone.StcType = PutDownlinkStcType((VsaOFDMADownlinkZoneStcType)System.Convert.ChangeType(pDLSTCType.DefaultValue[zoneIdx], typeof(VsaOFDMADownlinkZoneStcType)));
							zone.StcMatrix = PutDownlinkStcMatrix((VsaOFDMADownlinkZoneStcMatrix)System.Convert.ChangeType(pDLSTCMat.DefaultValue[zoneIdx], typeof(VsaOFDMADownlinkZoneStcMatrix)));

							// Number of bursts for this zone, read at the zone's global index.
							int numBursts = System.Convert.ToInt32(pDLN.DefaultValue[zoneIdx]);
							// Existing bursts are discarded, and fresh burst objects are built on
							// every call rather than reused like zones.
							zone.Clear();
							// burstIdx is global across all zones of all frames. Index below
							// stores the burst's position within its zone.
							for (int burstIdx = dlBurstBase; burstIdx < dlBurstBase + numBursts; burstIdx++)
							{
								bool burstActive = System.Convert.ToBoolean(pDLBurstActive.DefaultValue[burstIdx]);
								WiMaxOfdmaDownlinkBurst burst = new WiMaxOfdmaDownlinkBurst();
								burst.Index = burstIdx - dlBurstBase;
								burst.Active = burstActive;
								burst.AllocType = PutBurstAllocType((VsaOFDMABurstAllocType)System.Convert.ChangeType(pDLBAT.DefaultValue[burstIdx], typeof(VsaOFDMABurstAllocType)));
								burst.BoostLevel = System.Convert.ToDouble(pDLBLevel.DefaultValue[burstIdx]);
								burst.DownlinkBurstType = PutDownlinkBurstType((VsaOFDMADownlinkBurstType)System.Convert.ChangeType(pDLBT.DefaultValue[burstIdx], typeof(VsaOFDMADownlinkBurstType)));
								burst.ColorIndex = System.Convert.ToInt32(pDLCI.DefaultValue[burstIdx]);
								burst.DataModFormat = PutDataModFmt((VsaOFDMADataToneModFmt)System.Convert.ChangeType(pDLMFT.DefaultValue[burstIdx], typeof(VsaOFDMADataToneModFmt)));
								burst.DataModFormatWithCR = PutDataModFmtWithCR((VsaOFDMADataToneModFmtWithCR)System.Convert.ChangeType(pDLCRMFT.DefaultValue[burstIdx], typeof(VsaOFDMADataToneModFmtWithCR)));
								burst.Name = System.Convert.ToString(pDLSTCO.DefaultValue[burstIdx]);
								burst.SubchOffset = System.Convert.ToInt32(pDLSOff.DefaultValue[burstIdx]);
								burst.SubchInterval = System.Convert.ToInt32(pDLSInt.DefaultValue[burstIdx]);
								burst.SymOffset = System.Convert.ToInt32(pDLTOff.DefaultValue[burstIdx]);
								burst.SymInterval = System.Convert.ToInt32(pDLTInt.DefaultValue[burstIdx]);
								// Bursts are added in list order, so a zone's burst order follows
								// the parameter lists.
								zone.Add(burst);
							}
							// Advancing the burst base makes the next zone, even one in the next
							// frame, start reading where this zone stopped.
							dlBurstBase += numBursts;
							// Update is called only after all of the zone's bursts are added, so
							// it sees the complete burst set.
							zone.Update();
						}
						// Moves the global zone position past this frame's downlink zones.
						dlZoneBase += numDLZones;
					}

					// Uplink
					if (pULZones.DefaultValue != null && pULZones.DefaultValue.Length > 0)
					{
						// The uplink mirrors the downlink but with its own zone and burst bases,
						// so downlink and uplink lists never share positions.
						int numULZones = System.Convert.ToInt32(pULZones.DefaultValue[frameIdx]);
						for (int zoneIdx = frame.ULZCount - 1; zoneIdx >= numULZones; zoneIdx--)
						{
							frame.ULZ.RemoveAt(zoneIdx);
						}
						for (int zoneIdx = frame.ULZCount; zoneIdx < numULZones; zoneIdx++)
						{
							WiMaxOfdmaUplinkZone newZone = new WiMaxOfdmaUplinkZone();
							newZone.Preset(default(WiMaxVsaOFDMAProfile));
							frame.ULZ.Add(newZone);
						}
						for (int zoneIdx = ulZoneBase; zoneIdx < ulZoneBase + numULZones; zoneIdx++)
						{
							WiMaxOfdmaUplinkZone zone = frame.ULZ[zoneIdx - ulZoneBase];
							zone.Active = System.Convert.ToBoolean(pULActive.DefaultValue[zoneIdx]);
							zone.AmcType = PutAmcType((VsaOFDMAZoneAMCType)System.Convert.ChangeType(pULAMC.DefaultValue[zoneIdx], typeof(VsaOFDMAZoneAMCType)));
							zone.FftSize = PutFftSize(totalDataTones);
							// Unlike the downlink zone, there is no IdCellCouple handling here.
							// Instead, a Gap value is read per zone.
							zone.PermBase = System.Convert.ToInt32(pULIDCell.DefaultValue[zoneIdx]);
							zone.Gap = System.Convert.ToInt32(pULGap.DefaultValue[zoneIdx]);
							zone.Index = zoneIdx - ulZoneBase;
							// Uses the remaining 1 − ratio share of the frame. Continuing the
							// example: floor(0.4 × 0.005 / 1.0286e-4) − 1 = floor(19.44) − 1 = 18.
							zone.LastSymInFrame = (int)Math.Floor((1 - ratio) * frameDuration / symbolTime) - 1;
							zone.Name = System.Convert.ToString(pULName.DefaultValue[zoneIdx]);
							zone.SymbolLength = System.Convert.ToInt32(pULLength.DefaultValue[zoneIdx]);
							zone.SymbolOffset = System.Convert.ToInt32(pULSymOffset.DefaultValue[zoneIdx]);
							zone.WrapType = PutWrapType((VsaOFDMAWrapType)System.Convert.ChangeType(pULWT.DefaultValue[zoneIdx], typeof(VsaOFDMAWrapType)));
							zone.ZoneType = PutUplinkZoneType((VsaOFDMAUplinkZoneType)System.Convert.ChangeType(pULZT.DefaultValue[zoneIdx], typeof(VsaOFDMAUplinkZoneType)));

							int numBursts = System.Convert.ToInt32(pULN.DefaultValue[zoneIdx]);
							// Uplink bursts are likewise rebuilt from scratch.
							zone.Clear();
							for (int burstIdx = ulBurstBase; burstIdx < ulBurstBase + numBursts; burstIdx++)
							{
								bool burstActive = System.Convert.ToBoolean(pULBurstActive.DefaultValue[burstIdx]);
								WiMaxOfdmaUplinkBurst burst = new WiMaxOfdmaUplinkBurst();
								burst.Index = burstIdx - ulBurstBase;
								burst.Active = burstActive;
								burst.AllocType = PutBurstAllocType((VsaOFDMABurstAllocType)System.Convert.ChangeType(pULBAT.DefaultValue[burstIdx], typeof(VsaOFDMABurstAllocType)));
								burst.BoostLevel = System.Convert.ToDouble(pULBLevel.DefaultValue[burstIdx]);
								burst.UplinkBurstType = PutUplinkBurstType((VsaOFDMAUplinkBurstType)System.Convert.ChangeType(pULBT.DefaultValue[burstIdx], typeof(VsaOFDMAUplinkBurstType)));
								burst.ColorIndex = System.Convert.ToInt32(pULCI.DefaultValue[burstIdx]);
								burst.DataModFormat = PutDataModFmt((VsaOFDMADataToneModFmt)System.Convert.ChangeType(pULMFT.DefaultValue[burstIdx], typeof(VsaOFDMADataToneModFmt)));
								burst.DataModFormatWithCR = PutDataModFmtWithCR((VsaOFDMADataToneModFmtWithCR)System.Convert.ChangeType(pULCRMFT.DefaultValue[burstIdx], typeof(VsaOFDMADataToneModFmtWithCR)));
								burst.Name = System.Convert.ToString(pULSTCO.DefaultValue[burstIdx]);
								burst.SubchOffset = System.Convert.ToInt32(pULSOff.DefaultValue[burstIdx]);
								burst.SubchInterval = System.Convert.ToInt32(pULSInt.DefaultValue[burstIdx]);
								burst.SymOffset = System.Convert.ToInt32(pULTOff.DefaultValue[burstIdx]);
								burst.SymInterval = System.Convert.ToInt32(pULTInt.DefaultValue[burstIdx]);
								// STC mode and pilot pattern are set only on uplink bursts, read
								// at the global uplink burst index.
								burst.StcMode = PutUplinkStcMode((VsaOFDMAUplinkBurstStcMode)System.Convert.ChangeType(pULSTCMode.DefaultValue[burstIdx], typeof(VsaOFDMAUplinkBurstStcMode)));
								burst.PilotPattern = PutUplinkPilotPattern((VsaOFDMAUplinkBurstPilotPattern)System.Convert.ChangeType(pULSTCPattern.DefaultValue[burstIdx], typeof(VsaOFDMAUplinkBurstPilotPattern)));
								zone.Add(burst);
							}
							// Carries the uplink burst position forward into the next zone and
							// frame.
							ulBurstBase += numBursts;
							// Called once all of the zone's bursts are in place.
							zone.Update();
						}
						// Moves the global uplink zone position past this frame's uplink zones.
						ulZoneBase += numULZones;
					}
				}
			}
		}
	}
}
