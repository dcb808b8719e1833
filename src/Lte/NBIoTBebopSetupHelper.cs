/*
 * Translates NB-IoT demodulation settings, read from a typed parameter dictionary, into named
 * entries of a flat IDictionary of analysis variables, mostly by casting parameter values to enums
 * and then to the target integer codes. Set the object's properties first (the constructor fills
 * defaults), then call Execute. Execute writes the common entries, hands off to the downlink or
 * uplink setup, and then writes the measurement-interval, equalizer, timing and EVM-minimization
 * entries that both directions share. The downlink and uplink branches use the vector-sizing
 * helpers to size or reuse the float arrays before writing into them by index. The uplink path
 * ends with PRACH setup, which fills the last slot of the EVM include vector that the uplink
 * branch has just built.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdv;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Holds the direction, spectrum-inversion, operation-mode, carrier and CRS-port choices that
    /// Execute reads. The rest of the input comes from the data dictionary passed to Execute, and
    /// all output goes into the bebopVar dictionary.
    /// </summary>
    public class NBIoTBebopSetupHelper
    {
        //Common Parameters
        public bool IsDownlink { get; set; }
        public bool IsInvertSpectrum { get; set; }
        public ModeOfOperationsType ModeOfOperations { get; set; }
        /// <summary>
        /// Only reaches the output when AcquisitionMethod is not Sequenced; Execute overrides it to
        /// 1 otherwise.
        /// </summary>
        public int NumCarriers { get; set; }
        public LteAdvAcquisitionMode AcquisitionMethod { get; set; }

        //Downlink Parameters
        public LteNumTxAntenna NBIoTNumCrsPorts { get; set; }        

        /// <summary>
        /// Only the acquisition method and the carrier count come from the optional settings.
        /// Direction, spectrum inversion, mode of operation and CRS ports are always reset to
        /// downlink, non-inverted, standalone and one port, so callers must change those properties
        /// after construction.
        /// </summary>
        public NBIoTBebopSetupHelper(LteBebopSetupHelperSettings settings = null)
        {
            // Without settings the object falls back to sequenced acquisition with a single
            // carrier.
            if(settings != null)
            {
                this.AcquisitionMethod = settings.AcquisitionMethod;
                this.NumCarriers = settings.NumCarriers;
            }
            else
            {
                this.AcquisitionMethod = LteAdvAcquisitionMode.Sequenced;
                this.NumCarriers = 1;
            }
            this.IsDownlink = true;
            this.IsInvertSpectrum = false;
            this.ModeOfOperations = ModeOfOperationsType.StdAlone;
            this.NBIoTNumCrsPorts = LteNumTxAntenna.One;
        }

        /// <summary>
        /// Reads this object's properties plus many named parameters from data, and writes the
        /// results into bebopVar. The lteNumCarriers entry is forced to 1 under sequenced
        /// acquisition: for example, NumCarriers = 3 gives 1 when Sequenced and 3 otherwise. The
        /// direction-specific helper runs before the shared equalizer and EVM settings, because
        /// those read numCarrierIndex after it comes back by reference.
        /// </summary>
        public void Execute(IDataDictionary data, IDictionary bebopVar)
        {
            //Common Parameters Setup
            bebopVar["lteNumCarriers"] = (AcquisitionMethod == LteAdvAcquisitionMode.Sequenced ? 1 : NumCarriers);
            bebopVar["nbiotLinkDirection"] = IsDownlink ? (int)NBIoTLinkDirection.Downlink : (int)NBIoTLinkDirection.Uplink;
            bebopVar["lteLinkDirection"] = IsDownlink ? (int)LteLinkDirection.Downlink : (int)LteLinkDirection.Uplink;
            bebopVar["fofdmMirrorFreq"] = IsInvertSpectrum;
            bebopVar["nbiotOperationMode"] = ModeOfOperations.BebopCast();

            // The analysis boundary is read for both directions, but only the downlink uses the
            // mapped value (see the nbiotAnalysisBoundary entry below).
            NBIoTAnalysisBound enumTypeAnalysisBound = (NBIoTAnalysisBound)data.SafeGet<IEnumParameter>("DemodNBIoTAnalysisBoundary").Value;
            // Frame is the default, so an enum value that no case below matches is sent as Frame.
            int nbiotAnalysisBoundVal = (int) NBIoTAnalysisBoundType.Frame;

            switch (enumTypeAnalysisBound)
            {
                case NBIoTAnalysisBound.Frame:
                    nbiotAnalysisBoundVal = (int)NBIoTAnalysisBoundType.Frame;
                    break;
                case NBIoTAnalysisBound.HalfFrame:
                    nbiotAnalysisBoundVal = (int)NBIoTAnalysisBoundType.HalfFrame;
                    break;
                case NBIoTAnalysisBound.SubFrame:
                    nbiotAnalysisBoundVal = (int)NBIoTAnalysisBoundType.SubFrame;
                    break;
                case NBIoTAnalysisBound.Slot:
                    nbiotAnalysisBoundVal = (int)NBIoTAnalysisBoundType.Slot;
                    break;
                case NBIoTAnalysisBound.TwoFrames:
                    nbiotAnalysisBoundVal = (int)NBIoTAnalysisBoundType.TwoFrames;
                    break;
            }

            // Downlink and uplink keep separate sync-type parameters, and only the one matching
            // IsDownlink is read.
            bebopVar["nbiotSyncType"] = IsDownlink
                                                    ? ((NBIoTSyncType)data.SafeGet<IEnumParameter>("DemodNBIoT_DL_Sync_Type").Value).BebopCast()
                                                    : ((NBIoTSyncType)data.SafeGet<IEnumParameter>("DemodNBIoT_UL_Sync_Type").Value).BebopCast();

            // Uplink always analyses per slot, whatever the boundary parameter says.
            bebopVar["nbiotAnalysisBoundary"] = IsDownlink ? nbiotAnalysisBoundVal : (int)NBIoTAnalysisBoundType.Slot;

            // Read once here and passed to both branches, so both directions follow the same RB
            // auto-detect switch.
            bool rbAutoDetectEnabled = data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value; 

            bebopVar["lteEVMIncludeInactive"] = LteBebopSetupHelper.ConvLteIncludeToBool(data, "NonAllocInclude");

            // Starts at 1 and is passed by reference into the downlink setup. The RSD equalizer
            // case and the GPP EVM-minimization case pick their multi-carrier option only when it
            // is greater than 1.
            int numCarrierIndex = 1;

            if (IsDownlink) // Downlink Parameters Setup
            {
                SetupNBIoTDownlink(data, bebopVar, rbAutoDetectEnabled, ref numCarrierIndex);
            }
            else // Uplink Parameters Setup
            {
                SetupNBIoTUplink(data, bebopVar, rbAutoDetectEnabled);
            }

            // Measurement window settings are copied unchanged. Their units (slots or symbols)
            // follow the parameter names.
            int resLenSlots = data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int measIntSlots = data.SafeGet<IIntParameter>("DemodLTEMeasIntSlot").Value;
            int measIntSymbols = data.SafeGet<IIntParameter>("DemodLTEMeasIntSym").Value;
            int measOffsetSlots = data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").Value;
            int measOffsetSymbols = data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").Value;

            bebopVar["nbiotResLenInSlots"] = resLenSlots;
            bebopVar["nbiotMeasIntInSlots"] = measIntSlots;
            bebopVar["nbiotMeasIntInSymbols"] = measIntSymbols;
            bebopVar["nbiotMeasOffsetInSlots"] = measOffsetSlots;
            bebopVar["nbiotMeasOffsetInSymbols"] = measOffsetSymbols;

            bebopVar["nbiotExtendFreqLockRange"] = data.SafeGet<IBooleanParameter>("DemodLTEExtendFreqLockRange").Value;

            // Off is the default, so an unmatched training mode sends Off.
            LteEqTraining enumTypeEqTrainingMode = (LteEqTraining)data.SafeGet<IEnumParameter>("DemodLTEEqTraining").Value;
            int enumTypeEqTraining = (int)FofdmEqTraining.Off;

            switch (enumTypeEqTrainingMode)
            {
                case LteEqTraining.Off:
                    enumTypeEqTraining = (int)FofdmEqTraining.Off;
                    break;
                case LteEqTraining.RS:
                    enumTypeEqTraining = (int)FofdmEqTraining.Pilots;
                    break;
                case LteEqTraining.RSD:
                    // RSD maps to training on demodulated data for a single index, and falls back
                    // to pilots when numCarrierIndex exceeds 1.
                    enumTypeEqTraining = (numCarrierIndex > 1 ? (int)FofdmEqTraining.Pilots : (int)FofdmEqTraining.Demodulated);
                    break;
            }

            bebopVar["fofdmEqTraining"] = enumTypeEqTraining;

            //sym timing
            LteSymbolTimeAdj symTimAdjMode = (LteSymbolTimeAdj)(data.SafeGet<IEnumParameter>("DemodLTESymTimeAdjMode").Value);
            // An unmatched timing mode falls back to the maximum-window setting.
            int nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.MaximumWindow;

            switch (symTimAdjMode)
            {
                case LteSymbolTimeAdj.MaxWinStartEnd:
                    nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.MaximumWindow;
                    break;
                case LteSymbolTimeAdj.MinWinStartEnd:
                    nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.MinimumWindow;
                    break;
                case LteSymbolTimeAdj.WinStart:
                    nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.WindowStart;
                    break;
                case LteSymbolTimeAdj.WinEnd:
                    nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.WindowEnd;
                    break;
                case LteSymbolTimeAdj.WinCenter:
                    nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.WindowCenter;
                    break;
                case LteSymbolTimeAdj.PercentFftSize:
                    nbiotSymbolTimeAdjMode = (int)NBIoTSymbolTimingAdjType.PercentFftSize;
                    break;
            }

            bebopVar["nbiotSymTimeAdjMode"] = nbiotSymbolTimeAdjMode;
            bebopVar["fofdmSymTimeAdj"] = data.SafeGet<IDoubleParameter>("DemodLTESymTimeAdjust").Value;

            bebopVar["nbiotPowerBoostNormalize"] = data.SafeGet<IBooleanParameter>("DemodLTEPowerBoostNormalize").Value;

            LteEvmMinimization evmMinimizationMode = (LteEvmMinimization)data.SafeGet<IEnumParameter>("DemodLTEEVMMinimization").Value;
            // PerCarrier is the default for unmatched modes. GPP maps to PerCarrier for a single
            // index and to Tracking when numCarrierIndex exceeds 1.
            int nbiotEvmMinimization = (int)NBIotEVMMinimizationSetting.PerCarrier;

            switch (evmMinimizationMode)
            {
                case LteEvmMinimization.Off:
                    nbiotEvmMinimization = (int)NBIotEVMMinimizationSetting.Off;
                    break;
                case LteEvmMinimization.Tracking:
                    nbiotEvmMinimization = (int)NBIotEVMMinimizationSetting.Tracking;
                    break;
                case LteEvmMinimization.GPP:
                    nbiotEvmMinimization = (numCarrierIndex > 1 ? (int)NBIotEVMMinimizationSetting.Tracking : (int)NBIotEVMMinimizationSetting.PerCarrier);
                    break;
            }

            bebopVar["nbiotEVMMinimization"] = nbiotEvmMinimization;
            // The five per-impairment flags that follow are copied as booleans, without regard to
            // the minimization mode selected above.
            bebopVar["nbiotEVMMinimizationTiming"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationTiming").Value;
            bebopVar["nbiotEVMMinimizationFreq"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationFreq").Value;
            bebopVar["nbiotEVMMinimizationAmp"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationAmp").Value;
            bebopVar["nbiotEVMMinimizationIQOffset"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationIQOffset").Value;
            bebopVar["nbiotEVMMinimizationIQImb"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationIQImb").Value;

            bebopVar["fofdmUseMcFilt"] = data.SafeGet<IBooleanParameter>("DemodLTEUseMulticarrierFilter").Value;            
        }

        /// <summary>
        /// Writes the downlink-only entries: cell id, RB auto-detect, antenna and MIMO settings,
        /// the per-subframe channel map, the user burst vectors (through the auto or manual helper)
        /// and the six-entry EVM include vector. numTxAntIndex is taken by reference so the caller
        /// sees any change in its numCarrierIndex.
        /// </summary>
        private void SetupNBIoTDownlink(IDataDictionary data, IDictionary bebopVar, bool rbAutoDetectEnabled, ref int numTxAntIndex)
        {
            bebopVar["nbiotHalfSubcarShift"] = data.SafeGet<IBooleanParameter>("DemodNBIoTHalfSubCarrierShift").Value; 

            bebopVar["nbiotExcludeLteRE"] = data.SafeGet<IBooleanParameter>("DemodNBIoTExcludeLteREs").Value;
            bebopVar["nbiotNumCrsPorts"] = (LteNumTxAntenna)NBIoTNumCrsPorts.BebopCast();

            bebopVar["nbiotEutraControlRegionSize"] =
                ((NBIoTControlRegionSize)(data.SafeGet<IEnumParameter>("DemodNBIoT_Eutra_ControlRegionSize").Value)).BebopCast();

            bebopVar["nbiotNarrowerStopBandFilter"] = data.SafeGet<IBooleanParameter>("DemodNBIoT_NarrowerFilterStopBand").Value;

            int nbiotCellId = (int) data.SafeGet<IIntParameter>("DemodLTECellId").Value;
            bool needsAutoCellId = data.SafeGet<IBooleanParameter>("CellIdModeLocal").Value;
            // When the local cell-id flag is set the mode is automatic; otherwise the user-defined
            // id written alongside it is used.
            int nbiotCellIdMode = needsAutoCellId ? (int)LteCellIdModeV.AutoCellId : (int)LteCellIdModeV.UserDefined;
            bebopVar["nbiotCellId"] = nbiotCellId;
            bebopVar["nbiotCellIdMode"] = nbiotCellIdMode;

            // The detection mode only matters when auto-detect is enabled. With it disabled the
            // output is NotActive regardless of this value.
            LteDLAutoDetectMode autoDetectMode = (LteDLAutoDetectMode)data.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value;
            int rbAutoDetectMode = (int)NBIotRbAutoDetectMode.NotActive;
            if (rbAutoDetectEnabled)
            {
                // Any mode other than PowerBased is sent as decoding-based detection.
                rbAutoDetectMode = (autoDetectMode == LteDLAutoDetectMode.PowerBased ? (int)NBIotRbAutoDetectMode.PowerBased : (int)NBIotRbAutoDetectMode.DecodingBased);
            }

            bebopVar["nbiotRbAutoDetectMode"] = rbAutoDetectMode; 
            bebopVar["nbiotNormalizeEqChanFreqResp"] = data.SafeGet<IBooleanParameter>("DemodLTENormalizeEqChanFreqResp").Value; 

            // Inverted: automatic antenna selection turns the explicit-antenna entry off.
            bebopVar["nbiotUseAntenna"] = !data.SafeGet<IBooleanParameter>("NBIoTAntennaAutoLocal").Value; 
            bebopVar["nbiotAntennaDetThresholdDb"] = data.SafeGet<IRelativeAmplitudeParameter>("DemodNBIoTAntDetThresh").Value;         
            
            //NRS Ports
            bebopVar["nbiotNumNrsPorts"] = ((NBIoTNumTxAntenna)data.SafeGet<IEnumParameter>("DemodNBIoTNumNrsPorts").Value).BebopCast();
            //Active Antenna
            bebopVar["nbiotAntennaPort"] = ((NBIoTAntennaPort)data.SafeGet<IEnumParameter>("DemodNBIoTAntennaPort").Value).BebopCast();
            //Sync Antenna
            bebopVar["nbiotSyncSigAntennaPort"] = ((NBIoTSyncSigAntennaPort)data.SafeGet<IEnumParameter>("DemodNBIoTSyncSigAntennaPort").Value).BebopCast();

            LteMimoDecoding mimoDecMode = (LteMimoDecoding)data.SafeGet<IEnumParameter>("DemodLTEMIMODecoding").Value;
            // An unmatched decoding mode falls back to 3GPP MIMO decoding.
            int mimoDecodingMode = (int)NBIoTMimoDecodingSetting.GppMimoDecoding;

            switch (mimoDecMode)
            {
                case LteMimoDecoding.Off:
                    mimoDecodingMode = (int)NBIoTMimoDecodingSetting.Off;
                    break;
                case LteMimoDecoding.JointEqualization:
                    mimoDecodingMode = (int)NBIoTMimoDecodingSetting.JointEqualization;
                    break;
                case LteMimoDecoding.GPPMimo:
                    mimoDecodingMode = (int)NBIoTMimoDecodingSetting.GppMimoDecoding;
                    break;
            }
            bebopVar["nbiotMIMODecoding"] = mimoDecodingMode;
            // Set unconditionally for every downlink setup.
            bebopVar["lteMIMOAnalysis"] = true;

            LteInclude incInactivePaths = (LteInclude)data.SafeGet<IEnumParameter>("InactiveAntPathInclude").Value;
            bebopVar["nbiotIncludeInactivePaths"] = (incInactivePaths == LteInclude.Include ? true : false);   


            // The per-subframe allocation vector is kept at exactly 20 floats. A missing or
            // wrong-length array is replaced, and a correct one is reused in place.
            if(bebopVar["nbiotAllocationPerSfV"] == null || ((float[])bebopVar["nbiotAllocationPerSfV"]).Length != 20)
                bebopVar["nbiotAllocationPerSfV"] = new float[20]; 
                
            IEnumParameterArray channelTypePerSubframe = data.SafeGet<IEnumParameterArray>("DemodNBIoTChanTypePerSubframe");

            // Writes one entry per element of the channel-type array, in order from index 0, into
            // the 20-element vector.
            for (int sfAlloc = 0; sfAlloc < channelTypePerSubframe.Value.Count; sfAlloc++)
            {
                ((float[])bebopVar["nbiotAllocationPerSfV"])[sfAlloc] 
                            = ((NBIoTDLChannelType)channelTypePerSubframe[sfAlloc].Value).BebopCast();
            }

            // With power-based auto-detect only the first user is analysed, decode-based
            // auto-detect takes its count from the auto-decode parameter, and without auto-detect
            // the manual user count is used.
            int dlUserCount;
            if (rbAutoDetectEnabled)
            {
                if(autoDetectMode == LteDLAutoDetectMode.DecodeBased)
                {
                    dlUserCount = data.SafeGet<IIntParameter>("DemodLTE_Auto_Decode_DL_Count").Value;
                }
                else
                {
                    dlUserCount = 1; //Only doing U1
                }
            }
            else
            {
                dlUserCount = data.SafeGet<IIntParameter>("DemodNBIoT_DL_Count").Value;
            }
            //User Parameters
            if (dlUserCount > 0) //User
            {
                // Any positive user count enables burst analysis and fills the burst vectors
                // through the auto or manual helper.
                bebopVar["nbiotUseDataBurstAnalysis"] = true;

                if (rbAutoDetectEnabled)
                {
                    SetupDownlinkAuto(data, bebopVar, dlUserCount);
                }
                else
                {
                    SetupDownlinkManual(data, bebopVar, dlUserCount);
                }
            }
            else
            {
                // With no users, burst analysis stays on only under decode-based auto-detect;
                // every other zero-user case turns it off.
                if (rbAutoDetectEnabled && autoDetectMode == LteDLAutoDetectMode.DecodeBased)
                {
                    bebopVar["nbiotUseDataBurstAnalysis"] = true;
                }
                else
                {
                    bebopVar["nbiotUseDataBurstAnalysis"] = false;
                }
            }

            // Rebuilt on each call with six slots. Slot 0 is always 1, and slots 1 to 5 are 1 or 0
            // from the NRS, NPSS, NSSS, NPBCH and NPDCCH include parameters in that order.
            bebopVar["nbiotEVMIncludeV"] = new float[6];
            ((float[])bebopVar["nbiotEVMIncludeV"])[0]
                   = 1;
            ((float[])bebopVar["nbiotEVMIncludeV"])[1]
                   = (LteBebopSetupHelper.ConvLteIncludeToBool(data, "NRSInclude")) ? 1 : 0;
            ((float[])bebopVar["nbiotEVMIncludeV"])[2]
                   = (LteBebopSetupHelper.ConvLteIncludeToBool(data, "NPSSInclude")) ? 1 : 0;
            ((float[])bebopVar["nbiotEVMIncludeV"])[3]
                   = (LteBebopSetupHelper.ConvLteIncludeToBool(data, "NSSSInclude")) ? 1 : 0;
            ((float[])bebopVar["nbiotEVMIncludeV"])[4]
                   = (LteBebopSetupHelper.ConvLteIncludeToBool(data, "NPBCHInclude")) ? 1 : 0;
            ((float[])bebopVar["nbiotEVMIncludeV"])[5]
                   = (LteBebopSetupHelper.ConvLteIncludeToBool(data, "NPDCCHInclude")) ? 1 : 0;
        }

        /// <summary>
        /// Auto-detect downlink: one RNTI and one QPSK include flag drive user 1, and every user
        /// gets slot 0 with a one-based user number.
        /// </summary>
        private void SetupDownlinkAuto(IDataDictionary data, IDictionary bebopVar, int dlUserCount)
        {
            // Must run first so the user-length vectors exist with dlUserCount entries before the
            // index writes below.
            AdjustVectorLenDL(data, bebopVar, dlUserCount, true);

            bebopVar["nbiotNrnti"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_DL_U1_RNTI").Value;
            // The same flag sets both the EVM inclusion and the burst enable of entry 0. Other
            // entries are written only if a later loop reaches them, so a reused array keeps their
            // earlier values.
            bool includeUser = (LteInclude)data.SafeGet<IEnumParameter>("DemodNBIoT_QPSKInclude").Value == LteInclude.Include;
            ((float[])bebopVar["nbiotEVMIncludeUserV"])[0] = includeUser ? 1 : 0;
            ((float[])bebopVar["nbiotDataBurstEnabledV"])[0] = includeUser ? 1 : 0; 

            // For example, with three users the slot vector becomes 0,0,0 and the user-allocation
            // vector becomes 1,2,3.
            for (int i = 0; i < dlUserCount; i++)
            {
                ((float[])bebopVar["nbiotDataBurstSlotV"])[i] = 0;
                ((float[])bebopVar["nbiotDataBurstUserAllocV"])[i] = i + 1;
            }
        }

        /// <summary>
        /// Manual downlink: each listed subframe of each user becomes two consecutive burst
        /// entries, for the subframe's two slots.
        /// </summary>
        private void SetupDownlinkManual(IDataDictionary data, IDictionary bebopVar, int dlUserCount)
        {
            // Sizes the burst vectors to twice the total subframe allocations, which is exactly
            // what the nested loop below writes.
            AdjustVectorLenDL(data, bebopVar, dlUserCount, false);

            // Only the first user's RNTI is sent, as the single nbiotNrnti entry.
            bebopVar["nbiotNrnti"] = data.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_RNTI_Array")[0].Value;   
            // Running write position into the burst vectors, advanced by 2 for each subframe
            // allocation.
            int dlBurstId = 0;
            IEnumParameterArray includeArray = data.SafeGet<IEnumParameterArray>("DemodNBIoT_DL_U_Include_Array");
            IIntParameterArray userCountArray = data.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_Count_Array");
            IListParameterArray dlUserSlotAllocArray = data.SafeGet<IListParameterArray>("DemodNBIoT_DL_U_Alloc_Subframe_Array");

            // The include, count and allocation arrays are indexed by user, so each must hold at
            // least dlUserCount elements.
            for (int i = 0; i < dlUserCount; i++) //Number of users
            {
                bool includeUser = (LteInclude)includeArray[i].Value == LteInclude.Include;
                ((float[])bebopVar["nbiotEVMIncludeUserV"])[i] = (includeUser) ? 1 : 0;
                // Number of subframes allocated to this user; it is also the number of entries
                // read from that user's allocation list.
                int currentDLUserCount = userCountArray[i].Value;

                for (int j = 0; j < currentDLUserCount; j++) //Number of subframe allocations per user
                {
                    // A subframe number n becomes slots 2n and 2n+1. For example, user 1 with
                    // subframes 0 and 4 fills entries 0 to 3 with slots 0,1,8,9 and user number 1,
                    // and user 2 with subframe 2 then fills entries 4 and 5 with slots 4,5 and
                    // user number 2.
                    int dlUserSlotAlloc = (int)dlUserSlotAllocArray[i].Value[j];
                    ((float[])bebopVar["nbiotDataBurstUserAllocV"])[dlBurstId] = i + 1;
                    ((float[])bebopVar["nbiotDataBurstUserAllocV"])[dlBurstId+1] = i + 1;
                    ((float[])bebopVar["nbiotDataBurstSlotV"])[dlBurstId] = dlUserSlotAlloc * 2;
                    ((float[])bebopVar["nbiotDataBurstSlotV"])[dlBurstId + 1] = dlUserSlotAlloc * 2 + 1;
                    ((float[])bebopVar["nbiotDataBurstEnabledV"])[dlBurstId] = includeUser ? 1 : 0; 
                    ((float[])bebopVar["nbiotDataBurstEnabledV"])[dlBurstId + 1] = includeUser ? 1 : 0;
                    // After the loops dlBurstId equals twice the total allocation count, which
                    // matches the length set by AdjustVectorLenDL.
                    dlBurstId = dlBurstId + 2;
                }
            }
        }

        /// <summary>
        /// Makes sure the downlink user and burst vectors have the lengths the setup helpers will
        /// index. A missing or mismatched array is replaced with a zeroed one, while an array of
        /// the right length is reused without clearing.
        /// </summary>
        private void AdjustVectorLenDL(IDataDictionary data, IDictionary bebopVar, int userLen, bool isAutoRB)
        {
            // adjust length of downlink user vector variables if needed
            float[] current = bebopVar["nbiotEVMIncludeUserV"] as float[];
            // The EVM-include-per-user vector always gets one entry per user.
            if (current == null || current.Length != userLen)
            {
                bebopVar["nbiotEVMIncludeUserV"] = new float[userLen];
            }

            // Auto mode uses one burst entry per user; manual mode uses two per subframe
            // allocation.
            if (isAutoRB)
            {
                current = bebopVar["nbiotDataBurstEnabledV"] as float[];
                if (current == null || current.Length != userLen)
                {
                    bebopVar["nbiotDataBurstEnabledV"] = new float[userLen];
                }

                // The user-allocation vector is replaced only together with the slot vector, and
                // only when the slot vector's length is off.
                current = bebopVar["nbiotDataBurstSlotV"] as float[];
                if (current == null || current.Length != userLen)
                {
                    bebopVar["nbiotDataBurstSlotV"] = new float[userLen];
                    bebopVar["nbiotDataBurstUserAllocV"] = new float[userLen];
                }
            }
            else
            {
                // Sums the per-user allocation counts. For example, counts 2 and 1 give 3 bursts,
                // so the vectors get 6 entries.
                int numLocDLBursts = 0;

                IIntParameterArray dlUserCountArray = data.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_Count_Array");
                for(int i = 0; i < userLen; i++)
                {
                    int currentDLUserCount = dlUserCountArray[i].Value;
                    for (int j = 0; j < currentDLUserCount; j++)
                    {
                        numLocDLBursts++;
                    }
                }
                // With no allocations at all the vectors still get two entries rather than zero.
                if (numLocDLBursts == 0)
                {
                    numLocDLBursts = 1;
                }
                current = bebopVar["nbiotDataBurstEnabledV"] as float[];
                if (current == null || current.Length != numLocDLBursts * 2)
                {
                    bebopVar["nbiotDataBurstEnabledV"] = new float[numLocDLBursts * 2]; //Times 2 for next tone
                }

                // As in auto mode, the slot vector is rebuilt only alongside the user-allocation
                // vector, based on the latter's length.
                current = bebopVar["nbiotDataBurstUserAllocV"] as float[];
                if (current == null || current.Length != numLocDLBursts * 2)
                {
                    bebopVar["nbiotDataBurstUserAllocV"] = new float[numLocDLBursts * 2];
                    bebopVar["nbiotDataBurstSlotV"] = new float[numLocDLBursts * 2];
                }
            }
        }

        /// <summary>
        /// Writes the uplink-only entries for NPUSCH users, either the single auto-detected user or
        /// a manual list, then always finishes with the NPRACH entries.
        /// </summary>
        private void SetupNBIoTUplink(IDataDictionary data, IDictionary bebopVar, bool rbAutoDetectEnabled)
        {
            // Uplink auto-detect is either power based or off; decoding-based detection is never
            // selected here.
            bebopVar["nbiotRbAutoDetectMode"] = rbAutoDetectEnabled ? (int)NBIotRbAutoDetectMode.PowerBased : (int)NBIotRbAutoDetectMode.NotActive; 

            // Auto-detect always analyses exactly one user.
            int ulUserCount;
            if(rbAutoDetectEnabled)  //NO need to check for DecodeBased, SetupUplink already disable it..
                ulUserCount = 1;
            else
                ulUserCount = data.SafeGet<IIntParameter>("DemodNBIoT_UL_Count").Value;

            //User Parameters
            if (ulUserCount > 0) //User
            {
                bebopVar["nbiotUseDataBurstAnalysis"] = true;
                // Sizes the active, EVM-include-per-user and burst-enable vectors before the index
                // writes in both branches below.
                AdjustVectorLenUL(data, bebopVar, ulUserCount, rbAutoDetectEnabled); // has to go after nbiotUseDataBurstAnalysis is enabled

                // Becomes the nbiotNpuschActive entry. In auto mode it is U1's active flag; in
                // manual mode it is true if any user is active, or if no user was marked as the
                // first PUSCH.
                bool activeU1PUSCH = false;

                if (rbAutoDetectEnabled)
                {
                    // Both include flags stay false unless user 1's PUSCH is active, which makes
                    // burst entry 0 disabled and zeroes both EVM slots.
                    bool dmrsInclude = false;
                    bool puschInclude = false;

                    activeU1PUSCH = data.SafeGet<IBooleanParameter>("DemodNBIoT_UL_U1_PUSCH_Active").Value;

                    if (activeU1PUSCH)
                    {
                        puschInclude = (LteInclude) data.SafeGet<IEnumParameter>("DemodNBIoT_UL_U1_PUSCH_Include").Value == LteInclude.Include;
                        dmrsInclude = (LteInclude) data.SafeGet<IEnumParameter>("DemodNBIoT_UL_U1_PUSCHDmrs_Include").Value == LteInclude.Include;
                    }

                    // Auto mode takes all NPUSCH settings from the single-user U1 parameters.
                    bebopVar["nbiotNrnti"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_RNTI").Value;
                    bebopVar["nbiotCellId"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_CellID").Value; 

                    bebopVar["nbiotNpuschGroupHoppingEnabled"] = 
                        data.SafeGet<IBooleanParameter>("DemodNBIoT_Auto_UL_U1_Pusch_GroupHopping_Enabled").Value ? (int)NBIoTNpuschGroupHoping.Enabled
                        : (int)NBIoTNpuschGroupHoping.Disabled;

                    ((float[])bebopVar["nbiotDataBurstActiveV"])[0] = activeU1PUSCH ? 1 : 0;
                    ((float[])bebopVar["nbiotDataBurstEnabledV"])[0] = dmrsInclude || puschInclude ? 1 : 0; 
                    bebopVar["nbiotNpuschSyncSlotMode"] = 
                        data.SafeGet<IBooleanParameter>("DemodNBIoT_Auto_UL_U1_Pusch_SyncSlot_Mode").Value ? (int) NBIoTNpuschSyncSlotMode.UserSyncSlot
                        : (int) NBIoTNpuschSyncSlotMode.Auto;

                    bebopVar["nbiotNpuschSyncSlot"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_PuschSyncSlot").Value;

                    bebopVar["nbiotNpuschGroupAssignment"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_Pusch_GroupAssignment").Value;

                    bebopVar["nbiotNpuschThreeToneCyclicShift"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_Pusch_ThreeTones_CyclicShift ").Value;
                    bebopVar["nbiotNpuschSixToneCyclicShift"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1__Pusch_SixTones_CyclicShift ").Value;
                    bebopVar["nbiotNpuschFormat"] = (NBIoTPuschFormat)data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_Pusch_Format").Value == NBIoTPuschFormat.Fmt1 ?
                        (int)NBIoTNpuschFormat.Format1 : (int)NBIoTNpuschFormat.Format2;

                    bebopVar["nbiotNpuschSingleToneModFormat"] = 
                        ((NBIoTPuschModType)(data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_Pusch_T1_ModType").Value)).BebopCast();

                    bebopVar["nbiotNumTones"] =
                        ((NBIoTRUTonesType)(data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type").Value)).BebopCast();

                    bebopVar["nbiotSubcarSpacingMode"] = DataDictionaryExtensions.SafeVGetEnum<NBIoTSubCarrierSpacingMode>(data, "DemodNBIoT_Auto_UL_U1_SubCar_Spacing").BebopCast();

                    bebopVar["nbiotNpuschAllSymbols"] = data.SafeGet<IBooleanParameter>("DemodNBIoT_Auto_UL_U1_Pusch_AllSymbols").Value; 
                    bebopVar["nbiotNpuschBaseSeqIndex"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_Index").Value; 

                    bebopVar["nbiotNpuschScIndicationField"] = data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_IndicationField").Value;

                    // Auto mode replaces the slot and user vectors with one-element arrays: slot
                    // 0, user 1.
                    bebopVar["nbiotDataBurstSlotV"] = new float[1];
                    bebopVar["nbiotDataBurstUserAllocV"] = new float[1];
                            
                    ((float[])bebopVar["nbiotDataBurstSlotV"])[0] = 0;
                    ((float[])bebopVar["nbiotDataBurstUserAllocV"])[0] = 1;

                    // Three EVM slots: PUSCH, DMRS, and PRACH, which is filled by SetupNBIoTPRACH.
                    bebopVar["nbiotEVMIncludeV"] = new float[3];
                    ((float[])bebopVar["nbiotEVMIncludeV"])[0] = puschInclude ? 1 : 0;
                    ((float[])bebopVar["nbiotEVMIncludeV"])[1] = dmrsInclude ? 1 : 0;

                    // Resource-unit count and repetition parameters for U1 are converted to their
                    // field codes.
                    bebopVar["nbiotNpuschResourceAssignmentField"] = ((NBIoTPuschRUCount)data.SafeGet<IEnumParameter>("DemodNBIoT_UL_U1_PUSCH_RU_Count").Value).BebopCast();

                    bebopVar["nbiotNpuschRepetitionNumberField"] = ((NBIoTUlRepetition)data.SafeGet<IEnumParameter>("DemodNBIoT_UL_U1_PUSCH_Repetition").Value).BebopCast();
                            
                }
                else  // not active
                {
                    // Set once the first user with valid include flags is seen; after that, later
                    // users do not read their PUSCH and DMRS include flags.
                    bool firstPusch = false;
                    // Running write position into the burst vectors across all active users. It
                    // also marks when the slot and user vectors must be rebuilt, which happens
                    // while it is still 0.
                    int userSlotV = 0;  //To support multiple slots 
                    // The single-value entries written in this loop are overwritten on each pass,
                    // so after the loop they hold the values of the last user that wrote them.
                    for (int i = 0; i < ulUserCount; i++)
                    {
                        bebopVar["nbiotNrnti"] = data.SafeGet<IIntParameterArray>("DemodNBIoT_Ul_U_Rnti_Array")[i].Value;
                        bebopVar["nbiotCellId"] = data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_CellID_Array")[i].Value;   

                        bebopVar["nbiotNpuschGroupHoppingEnabled"] =
                                        data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_Pusch_GroupHopping_Enabled_Array")[i].Value;

                        bebopVar["nbiotNpuschGroupAssignment"] =
                            data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_GroupAssignment_Array")[i].Value;

                        bebopVar["nbiotNpuschThreeToneCyclicShift"] =
                            data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_ThreeTones_CyclicShift_Array")[i].Value;

                        bebopVar["nbiotNpuschSixToneCyclicShift"] =
                            data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SixTones_CyclicShift_Array")[i].Value;

                        bebopVar["nbiotNpuschFormat"] = (NBIoTPuschFormat)data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_Format_Array")[i].Value == NBIoTPuschFormat.Fmt1 ?
                                (int)NBIoTNpuschFormat.Format1 : (int)NBIoTNpuschFormat.Format2;

                        bebopVar["nbiotNpuschSingleToneModFormat"] =
                                ((NBIoTPuschModType)(data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_T1_ModType_Array")[i].Value)).BebopCast();

                        bebopVar["nbiotNpuschAllSymbols"]
                            = data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_Pusch_AllSymbols_Array")[i].Value;     // needed for accurate evmIncludeUser

                        // These flags are reset for each user, so a user that does not reach the
                        // include read sends PUSCH and DMRS as 0.
                        bool puschInc = false;
                        bool dmrsInc = false;
                        bool currentUserUplinkActive = false;
                        bool puschOrDmrsInc = false;
                        bool includeValid = false;
                        currentUserUplinkActive
                            = data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_PUSCH_Active_Array")[i].Value;

                        // Accumulates across users: any active user makes NPUSCH active.
                        activeU1PUSCH |= currentUserUplinkActive;

                        if (currentUserUplinkActive && !firstPusch)
                        {
                            puschInc = (LteInclude)data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_Include_Array")[i].Value == LteInclude.Include;
                            puschOrDmrsInc = puschInc;
                            dmrsInc = (LteInclude)data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_DmrsInclude_Array")[i].Value == LteInclude.Include;
                            puschOrDmrsInc |= dmrsInc;
                            // A lone user counts as valid even with both includes off; with
                            // several users, at least one of the two includes must be on.
                            includeValid = (ulUserCount == 1 || puschOrDmrsInc);
                        }
                        // Uses the user's PUSCH include flag only, independent of the active state
                        // and of firstPusch.
                        if (bebopVar.Contains("nbiotEVMIncludeUserV"))
                            ((float[])bebopVar["nbiotEVMIncludeUserV"])[i] =
                                (LteInclude)data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_Include_Array")[i].Value == LteInclude.Include ? 1 : 0; 

                        // Only active users add burst entries and set the sync-slot, tone,
                        // spacing, base-sequence, indication, RU-count and repetition entries.
                        if (currentUserUplinkActive)
                        {
                            bebopVar["nbiotNpuschSyncSlotMode"] =
                                data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_Pusch_SyncSlot_Mode_Array")[0].Value ? 
                                (int)NBIoTNpuschSyncSlotMode.UserSyncSlot : (int)NBIoTNpuschSyncSlotMode.Auto;

                            bebopVar["nbiotNpuschSyncSlot"] =
                                data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SyncSlot_Array")[0].Value;

                            bebopVar["nbiotNumTones"] = 
                                    ((NBIoTRUTonesType)(data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_RUTones_Type_Array")[0].Value)).BebopCast();

                            bebopVar["nbiotSubcarSpacingMode"] = 
                                ((NBIoTSubCarrierSpacingMode)(data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_SubCar_Spacing_Array")[0].Value)).BebopCast();

                            bebopVar["nbiotNpuschBaseSeqIndex"] =
                                data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_BaseSeq_Index_Array")[0].Value;

                            bebopVar["nbiotNpuschScIndicationField"] = 
                                data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SubCarrier_IndicationField_Array")[0].Value;

                            // Number of burst entries this user adds, which matches the amount
                            // AdjustVectorLenUL added for the same active user.
                            int numSlots = data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SlotCount_Array")[i].Value;
                            // On the first active user the slot and user vectors are rebuilt to
                            // the burst-enable length, so all three stay the same size.
                            if (userSlotV == 0)
                            {
                                int numBursts = ((float[])bebopVar["nbiotDataBurstEnabledV"]).Length;
                                bebopVar["nbiotDataBurstSlotV"] = new float[numBursts];
                                bebopVar["nbiotDataBurstUserAllocV"] = new float[numBursts];
                            }
                            // For example, active users with slot counts 2 and 3 fill entries 0 to
                            // 1 and then 2 to 4, each with its own start slot and user number 1.
                            for (int j = 0; j < numSlots; j++)
                            {
                                ((float[])bebopVar["nbiotDataBurstEnabledV"])[userSlotV] = 
                                    (dmrsInc || puschInc) ? 1 : 0;

                                // Slot start j is read from this user's list, so the list needs at
                                // least numSlots items.
                                int npuschSlot =
                                    (int)data.SafeGet<IListParameterArray>("DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array")[i].Value[j];

                                ((float[])bebopVar["nbiotDataBurstSlotV"])[userSlotV] = npuschSlot;

                                ((float[])bebopVar["nbiotDataBurstUserAllocV"])[userSlotV] = 1;
                                userSlotV++;
                            }

                            bebopVar["nbiotNpuschResourceAssignmentField"] = ((NBIoTPuschRUCount)data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_PUSCH_RU_Count_Array")[0].Value).BebopCast();
                            bebopVar["nbiotNpuschRepetitionNumberField"] = ((NBIoTUlRepetition)data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_PUSCH_Repetition_Array")[0].Value).BebopCast();
                        }

                        // Latches after the first valid user, which stops later users from reading
                        // their include flags.
                        if (includeValid && !firstPusch)
                        {
                            firstPusch = true;
                        }

                        // Rebuilt on every pass from that pass's PUSCH and DMRS flags, leaving
                        // slot 2 for PRACH.
                        bebopVar["nbiotEVMIncludeV"] = new float[3];
                        ((float[])bebopVar["nbiotEVMIncludeV"])[0] = puschInc ? 1 : 0;
                        ((float[])bebopVar["nbiotEVMIncludeV"])[1] = dmrsInc ? 1 : 0;
                    } // for
                    // If no user ever qualified, NPUSCH is still reported as active.
                    if(!firstPusch)
                        activeU1PUSCH = true; //If U1 is not included then acyual active will be default of us1
                }// not active
                bebopVar["nbiotNpuschActive"] = activeU1PUSCH;
            }
            else
            {
                // With zero users, burst analysis and NPUSCH are off, but a three-element EVM
                // vector is still created for the PRACH step.
                bebopVar["nbiotUseDataBurstAnalysis"] = false;
                bebopVar["nbiotNpuschActive"] = false;
                bebopVar["nbiotEVMIncludeV"] = new float[3];
            }

            // Must stay after the branches above, since every uplink path leaves a fresh
            // three-element nbiotEVMIncludeV whose slot 2 PRACH setup writes.
            SetupNBIoTPRACH(data, bebopVar);
        }

        /// <summary>
        /// Copies the NPRACH active flag and converts its format, subcarrier count, offset and
        /// repetition parameters to integer codes. It then sets EVM slot 2 from the PRACH include
        /// setting, so it relies on nbiotEVMIncludeV already holding at least three entries.
        /// </summary>
        private void SetupNBIoTPRACH(IDataDictionary data, IDictionary bebopVar)
        {
            bool prachInc = false;
            bebopVar["nbiotNprachActive"] = data.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active").Value;
            bebopVar["nbiotNprachFormat"] = ((NBIoTPrachPreambleFormat)data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Preamble_Format").Value).BebopCast();
            bebopVar["nbiotNprachnumSubcarr"] = ((NBIoTPrachNumSubcarriers)data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Number_Subcarriers").Value).BebopCast(); 
            bebopVar["nbiotNprachscOffset"]  = ((NBIoTPrachSubCarrierOffset)data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Subcarrier_Offset").Value).BebopCast();
            bebopVar["nbiotNprachnumRep"] = ((NBIoTUlRepetition)data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Number_Repetitions").Value).BebopCast(); 

            prachInc = LteBebopSetupHelper.ConvLteIncludeToBool(data, "DemodNBIoT_PRACH_Include");
            ((float[])bebopVar["nbiotEVMIncludeV"])[2] = prachInc ? 1 : 0;
        }

        /// <summary>
        /// Sizes the uplink per-user vectors to the user count (at least 1) and the burst-enable
        /// vector to the number of data bursts. Arrays of the right length are reused without
        /// clearing.
        /// </summary>
        private void AdjustVectorLenUL(IDataDictionary data, IDictionary bebopVar, int userLen, bool isAutoRB)
        {
            // adjust length of uplink user vector variables if needed
            int numUsers = (userLen < 1) ? 1 : userLen;
            int numDataBurst = 0; //Number of UP due to multi-slot per user
            // Auto-detect always uses exactly one burst, for U1.
            if(isAutoRB)
            {
                numDataBurst = 1;  // only U1 in Auto
            }
            else
            {
                // Manual mode adds up the slot counts of active users only. For example, active
                // flags true,false,true with slot counts 2,4,1 give 3 bursts.
                IBooleanParameterArray activeArray = data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_PUSCH_Active_Array");
                IIntParameterArray userSlotCountArray = data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SlotCount_Array");
                for (int i = 0; i < userLen; i++)
                {
                    if (activeArray[i].Value)
                    {
                        numDataBurst = numDataBurst + userSlotCountArray[i].Value;
                    }
                }
                // A zero total becomes 1, so the enable vector always has at least one entry.
                if (numDataBurst < 1)
                {
                    numDataBurst = 1;
                }
            }

            // The active and EVM-include vectors are per user, while the enable vector is per
            // burst; the slot and user-allocation vectors are sized later in SetupNBIoTUplink.
            float[] temp = bebopVar["nbiotDataBurstActiveV"] as float[];
            if (temp == null || temp.Length != numUsers)
            {
                bebopVar["nbiotDataBurstActiveV"] = new float[numUsers];
            }
            temp = bebopVar["nbiotEVMIncludeUserV"] as float[];
            if (temp == null || temp.Length != numUsers)
            {
                bebopVar["nbiotEVMIncludeUserV"] = new float[numUsers];
            }

            temp = bebopVar["nbiotDataBurstEnabledV"] as float[];
            if (temp == null || temp.Length != numDataBurst)
            {
                bebopVar["nbiotDataBurstEnabledV"] = new float[numDataBurst];
            }
        }
    }
}
