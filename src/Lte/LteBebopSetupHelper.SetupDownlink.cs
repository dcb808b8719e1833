/*
 * Translates the LTE downlink demodulation settings held in an IDataDictionary into the flat keyed
 * values of the bebopVar dictionary, in one pass through SetupDownlink. Enum choices are remapped
 * to the integer indexes the bebopVar keys expect, dB amplitudes are converted to linear factors,
 * and per-slot or per-subframe vectors already stored in bebopVar are reused when their length
 * fits and replaced otherwise. The resolved transmit-antenna index is returned through the ref
 * argument and is also handed, with the per-antenna EPRE flag and a slot count, to either
 * SetupDownlinkAuto or SetupDownlinkManual. Class flags such as IsTdd, IsAdv, IsDlDecodeEnabled
 * and IsDciDetectEnabled decide which extra groups of keys are written.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Math = System.Math;

#pragma warning disable CA2211
// ReSharper disable once CheckNamespace
namespace BriroDor.Measurements.Lte
{
    public partial class LteBebopSetupHelper
    {
        /// <summary>
        /// Single function for setting up downlink analysis.
        /// </summary>
        /// <param name="data">Data dictionary as passed to LteDataFormat constructor.</param>
        /// <param name="bebopVar">Bebop variables</param>
        /// <param name="bw">LTE system bandwidth</param>
        /// <param name="rbAutoDetectEnabled">Auto detect mode enabled</param>
        /// <param name="syncTypeIndex">Sync sig type (0 = PSS, 1 = CRS)</param>
        /// <param name="numTxAntIndex">Harware's # of Tx Antennas setup reslt index</param>
        void SetupDownlink(IDataDictionary data, IDictionary bebopVar, LteBWType bw, bool rbAutoDetectEnabled, int syncTypeIndex, ref int numTxAntIndex)
        {
            // Settings for DL
            LteDLAutoDetectMode autoMode = (LteDLAutoDetectMode)data.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value;
            // Resolves the auto-detect mode in two steps: with auto detect off the result is
            // Disabled whatever DemodLTERbAutoDetectMode holds; with it on, PowerBased passes
            // through and every other mode value becomes DecodeBased. The same autoMode value is
            // used again further down to pick the slot count and to choose between the auto and
            // manual setup paths.
            bebopVar["lteRbAutoDetectMode"] = rbAutoDetectEnabled ? (autoMode == LteDLAutoDetectMode.PowerBased ? (int)LteAutoDetectMode.PowerBased : (int)LteAutoDetectMode.DecodeBased) : (int)LteAutoDetectMode.Disabled;
            bebopVar["lteULHalfSubcarShift"] = data.SafeGet<IBooleanParameter>("DemodLTEULHalfSubcarShift").Value;
            bebopVar["lteAutoDetectPowerLevels"] = data.SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevels").Value;
            bebopVar["lteAutoDetectPowerLevelsInPwrMode"] = data.SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevelsInPowerMode").Value;
            bebopVar["ltePwrBstAuto"] = data.SafeGet<IBooleanParameter>("DemodLTEAutoDetectCtlChPowerLevels").Value;
            bebopVar["ltepowerBoostRoundingFlag"] = data.SafeGet<IBooleanParameter>("DemodLTERoundPowerToStd").Value;

            // ltePilotPRS: 1 (LTE_CELL_SPEC_REF_SIGNAL), 2 (LTE_PRIM_SYNC_SIGNAL), 4 (LTE_CUSTOM_PRS)
            int ltePilotPRS = 1;
            // Only the RS sync type reads DemodLTEPilotPRS. With PSS sync ltePilotPRS stays at 1
            // whatever that parameter holds, and with RS sync any choice other than Custom also
            // leaves it at 1.
            if ((int)LteSyncType.RS == syncTypeIndex)
            {
                // ltePilotPRS (not used in LTE PSS sync acquisition)
                if ((LtePilotPRSType)data.SafeGet<IEnumParameter>("DemodLTEPilotPRS").Value == LtePilotPRSType.Custom)
                {
                    ltePilotPRS = 4;
                }
            }
            bebopVar["ltePilotPRS"] = ltePilotPRS;

            // lteNumTxAntenna is setup result index
            LteNumTxAntenna eNbNumTxAnt = (LteNumTxAntenna)(data.SafeGet<IEnumParameter>("DemodLTENumTxAntenna").Value);
            LteAntennaPort eNbAntPort = (LteAntennaPort)(data.SafeGet<IEnumParameter>("DemodLTEAntennaPort").Value);
            // antPort and syncSigTxAnt default to 1 and change only for two or four antennas, so a
            // single-antenna setup always sends port 1 and sync port 1 whatever the port
            // parameters hold.
            int antPort = 1;
            LteSyncSigAntennaPort syncSigTxAntMode = (LteSyncSigAntennaPort)(data.SafeGet<IEnumParameter>("DemodLTESyncSigAntennaPort").Value);
            int syncSigTxAnt = 1;

            // numTxAntIndex is written only for One, Two and Four; any other enum value leaves the
            // caller's incoming value untouched, and that value is still stored below and passed
            // on to the auto or manual setup.
            switch (eNbNumTxAnt)
            {
                case LteNumTxAntenna.One:
                    numTxAntIndex = (int)LteSetupNumTxAntennas.OneTx;
                    break;
                case LteNumTxAntenna.Two:
                    numTxAntIndex = (int)LteSetupNumTxAntennas.TwoTx;
                    // Ports are sent one-based: port Zero becomes 1 and port One becomes 2. A port
                    // value outside the two-antenna range matches no case and keeps the default of
                    // 1.
                    switch (eNbAntPort)
                    {
                        case LteAntennaPort.Zero:
                            antPort = 1;
                            break;
                        case LteAntennaPort.One:
                            antPort = 2;
                            break;
                    }
                    // Sync-signal ports follow the same one-based rule, with All sent as 5; in the
                    // two-antenna case the Two and Three values have no case and fall back to 1.
                    switch (syncSigTxAntMode)
                    {
                        case LteSyncSigAntennaPort.Zero:
                            syncSigTxAnt = 1;
                            break;
                        case LteSyncSigAntennaPort.One:
                            syncSigTxAnt = 2;
                            break;
                        case LteSyncSigAntennaPort.All:
                            syncSigTxAnt = 5;
                            break;
                    }
                    break;
                case LteNumTxAntenna.Four:
                    numTxAntIndex = (int)LteSetupNumTxAntennas.FourTx;
                    // With four antennas all four ports are accepted, so port Three is sent as 4.
                    switch (eNbAntPort)
                    {
                        case LteAntennaPort.Zero:
                            antPort = 1;
                            break;
                        case LteAntennaPort.One:
                            antPort = 2;
                            break;
                        case LteAntennaPort.Two:
                            antPort = 3;
                            break;
                        case LteAntennaPort.Three:
                            antPort = 4;
                            break;
                    }
                    // Four-antenna sync ports map Zero through Three to 1 through 4 and All to 5,
                    // the same All value as in the two-antenna branch.
                    switch (syncSigTxAntMode)
                    {
                        case LteSyncSigAntennaPort.Zero:
                            syncSigTxAnt = 1;
                            break;
                        case LteSyncSigAntennaPort.One:
                            syncSigTxAnt = 2;
                            break;
                        case LteSyncSigAntennaPort.Two:
                            syncSigTxAnt = 3;
                            break;
                        case LteSyncSigAntennaPort.Three:
                            syncSigTxAnt = 4;
                            break;
                        case LteSyncSigAntennaPort.All:
                            syncSigTxAnt = 5;
                            break;
                    }
                    break;
            }
            // These three keys are written after the switch, so they always receive a value:
            // either the mapped one, the default, or for the antenna index the caller's incoming
            // value.
            bebopVar["lteNumTxAntenna"] = numTxAntIndex;
            bebopVar["lteAntennaPort"] = antPort;
            bebopVar["lteSyncSigAntennaPort"] = syncSigTxAnt;
            // LTE antenna configuration
            bool eUseAnt = true; // PSS auto detect
            // lteUseAntenna stays true for PSS sync; with RS sync it is the inverse of
            // LTEAntennaAutoLocal, so turning local auto on sends false.
            if ((int)LteSyncType.RS == syncTypeIndex)
            {
                eUseAnt = !data.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal").Value;
            }
            bebopVar["lteUseAntenna"] = eUseAnt;
            // The antenna detection threshold is stored in dB as given, unlike the scale factors
            // below, which are converted to linear values.
            bebopVar["lteAntennaDetThresholdDb"] = data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEAntDetThresh").Value;

            // "LTE data mode analysis setting
            LtePdschCellSpecificRatio lteTransPowerRatio = ((LtePdschCellSpecificRatio)data.SafeGet<IEnumParameter>("DemodLTEPDSCHCellSpecificRatio").Value);
            // PDSCH ratio maps One to 1 and PB0 through PB3 to 2 through 5; an unlisted value
            // falls back to 1, the same as One.
            int lteTransPowerRatioParInd = 1;
            switch (lteTransPowerRatio)
            {
                case LtePdschCellSpecificRatio.One:
                    lteTransPowerRatioParInd = 1;
                    break;
                case LtePdschCellSpecificRatio.PB0:
                    lteTransPowerRatioParInd = 2;
                    break;
                case LtePdschCellSpecificRatio.PB1:
                    lteTransPowerRatioParInd = 3;
                    break;
                case LtePdschCellSpecificRatio.PB2:
                    lteTransPowerRatioParInd = 4;
                    break;
                case LtePdschCellSpecificRatio.PB3:
                    lteTransPowerRatioParInd = 5;
                    break;
            }
            bebopVar["ltePDSCHCellSpecificRatio"] = lteTransPowerRatioParInd;

            LteMimoDecoding lteMIMODec = (LteMimoDecoding)(data.SafeGet<IEnumParameter>("DemodLTEMIMODecoding").Value);
            // The default of 3 equals the GPPMimo index, so an unlisted decoding value behaves as
            // GPPMimo rather than Off.
            int lteMIMODecParInd = 3;
            switch (lteMIMODec)
            {
                case LteMimoDecoding.Off:
                    lteMIMODecParInd = 1;
                    break;
                case LteMimoDecoding.JointEqualization:
                    lteMIMODecParInd = 2;
                    break;
                case LteMimoDecoding.GPPMimo:
                    lteMIMODecParInd = 3;
                    break;
            }
            bebopVar["lteMIMODecoding"] = lteMIMODecParInd;
            // MIMO analysis is forced on for downlink regardless of any parameter.
            bebopVar["lteMIMOAnalysis"] = true;

            LteInclude include = (LteInclude)(data.SafeGet<IEnumParameter>("InactiveAntPathInclude").Value);
            // Only Include sends true; every other LteInclude value sends false.
            bebopVar["lteIncludeInactivePaths"] = (include == LteInclude.Include);

            // Each EVM include flag comes from ConvLteIncludeToBool on its own include parameter;
            // the PDCCH include parameter feeds the PXCCH key.
            bebopVar["lteEVMIncludePSCH"] = ConvLteIncludeToBool(data, "PSSInclude");
            bebopVar["lteEVMIncludeSSCH"] = ConvLteIncludeToBool(data, "SSSInclude");
            bebopVar["lteEVMIncludePBCH"] = ConvLteIncludeToBool(data, "PBCHInclude");
            bebopVar["lteEVMIncludePCFICH"] = ConvLteIncludeToBool(data, "PCFICHInclude");
            bebopVar["lteEVMIncludePHICH"] = ConvLteIncludeToBool(data, "PHICHInclude");
            bebopVar["lteEVMIncludeRS"] = ConvLteIncludeToBool(data, "RSInclude");
            bebopVar["lteEVMIncludePXCCH"] = ConvLteIncludeToBool(data, "PDCCHInclude");

            // Scale factors arrive in dB and are converted to linear amplitude as 10 to the power
            // dB/20: for example -3 dB gives about 0.708, 6 dB gives about 1.995 and 0 dB gives
            // exactly 1. The same conversion is repeated for every scale factor below, including
            // the per-subframe PMCH vector.
            bebopVar["ltePSCHScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPSCHScaleFactor").Value / 20.0));
            bebopVar["lteSSCHScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTESSCHScaleFactor").Value / 20.0));
            bebopVar["ltePBCHScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPBCHScaleFactor").Value / 20.0));
            bebopVar["ltePCFICHScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPCFICHScaleFactor").Value / 20.0));
            bebopVar["lteDLRSScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEDLRSScaleFactor").Value / 20.0));
            bebopVar["ltePDCCHScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactor").Value / 20.0));
            bebopVar["ltePDCCHScaleFactorIncr"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactorIncr").Value / 20.0));
            bool autoDetectPDCCH = data.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value;
            bebopVar["ltePDCCHAllocAutoDetect"] = autoDetectPDCCH;
            // pdcchAllocConst is used below to decide whether FDD slots all share the first
            // allocation entry.
            bool pdcchAllocConst = data.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value;
            bebopVar["ltePdcchAllocConst"] = pdcchAllocConst;

            // The 20-entry slot vector is kept from earlier calls when present with the right
            // length and replaced by a zeroed array otherwise, so entries this call does not write
            // keep whatever an earlier call left there. The stored object must be a float[] or
            // absent for the cast to succeed.
            if (bebopVar["ltePDCCHSymbolsPerSlotV"] == null || ((float[])bebopVar["ltePDCCHSymbolsPerSlotV"]).Length != 20)
            {
                bebopVar["ltePDCCHSymbolsPerSlotV"] = new float[20];
            }
            // BW1_4 allows up to 4 PDCCH symbols and every other bandwidth up to 3; larger values
            // are clamped, so a value of 5 at BW10 is sent as 3.
            int maxNumSym = (bw == LteBWType.BW1_4) ? 4 : 3;
            IIntParameterArray pdcchAllocArray = data.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
            float[] ltePDCCHSymbolsPerSlotV = (float[])bebopVar["ltePDCCHSymbolsPerSlotV"];
            // The loop writes only the even entries 2*i, one per parameter entry, and leaves the
            // odd entries of the 20-entry vector as they were; it relies on the parameter array
            // holding at most 10 entries.
            for (int i = 0; i < pdcchAllocArray.Value.Count; i++)
            {
                // For FDD with a constant allocation every slot takes the first entry's value, so
                // an array of 2, 1, 3 writes 2, 2, 2; TDD always uses each entry's own value, even
                // when the constant flag is set.
                int numPdcchSlots = (!IsTdd && pdcchAllocConst) ? pdcchAllocArray[0].Value : pdcchAllocArray[i].Value;
                if (numPdcchSlots > maxNumSym)
                {
                    numPdcchSlots = maxNumSym;
                }
                ltePDCCHSymbolsPerSlotV[2 * i + 0] = numPdcchSlots;
            }

            bebopVar["ltePHICHScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactor").Value / 20.0));
            bebopVar["ltePHICHScaleFactorIncr"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactorIncr").Value / 20.0));
            bebopVar["ltePHICHDespread"] = data.SafeGet<IBooleanParameter>("DemodLTEPHICHDespread").Value;
            LtePhichAlloc allocType = (LtePhichAlloc)(data.SafeGet<IEnumParameter>("DemodLTEPhichAlloc").Value);
            // Unlisted PHICH allocation values fall back to Type1, and unlisted duration values
            // below fall back to Normal.
            int bebopAllocType = (int)LteSetupPhichAlloc.Type1;
            switch (allocType)
            {
                case LtePhichAlloc.AutoDetect:
                    bebopAllocType = (int)LteSetupPhichAlloc.Auto;
                    break;
                case LtePhichAlloc.Type1by6:
                    bebopAllocType = (int)LteSetupPhichAlloc.Type1by6;
                    break;
                case LtePhichAlloc.Type1by2:
                    bebopAllocType = (int)LteSetupPhichAlloc.Type1by2;
                    break;
                case LtePhichAlloc.Type1:
                    bebopAllocType = (int)LteSetupPhichAlloc.Type1;
                    break;
                case LtePhichAlloc.Type2:
                    bebopAllocType = (int)LteSetupPhichAlloc.Type2;
                    break;
            }
            bebopVar["ltePhichAlloc"] = bebopAllocType;
            LtePhichDuration durationMode = (LtePhichDuration)(data.SafeGet<IEnumParameter>("DemodLTEPhichDurationMode").Value);
            int bebopDurationMode = (int)LteSetupPhichDuration.Normal;
            switch (durationMode)
            {
                case LtePhichDuration.AutoDetect:
                    bebopDurationMode = (int)LteSetupPhichDuration.AutoDetect;
                    break;
                case LtePhichDuration.Normal:
                    bebopDurationMode = (int)LteSetupPhichDuration.Normal;
                    break;
                case LtePhichDuration.Extended:
                    bebopDurationMode = (int)LteSetupPhichDuration.Extended;
                    break;
            }
            bebopVar["ltePhichDurationMode"] = bebopDurationMode;

            // eUsePerAntennaEPRE is also passed to whichever of SetupDownlinkAuto or
            // SetupDownlinkManual runs.
            bool eUsePerAntennaEPRE = data.SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value;
            bebopVar["lteUsePerAntennaEPRE"] = eUsePerAntennaEPRE;

            bool prsActive = data.SafeGet<IBooleanParameter>("DemodLTEPRSActive").Value;
            bebopVar["ltePositioningRsActive"] = prsActive;
            // The positioning RS EVM include is true only when PRS is active and its include
            // parameter is on; the non-short-circuit & still calls ConvLteIncludeToBool when PRS
            // is inactive.
            bebopVar["lteEvmIncludePositioningRs"] = prsActive & ConvLteIncludeToBool(data, "PRSInclude");
            bebopVar["ltePositioningRsScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPRSScaleFactor").Value / 20.0));
            LteBWType prsLteBWType = (LteBWType)(data.SafeGet<IEnumParameter>("DemodLTEPRSBandwidth").Value);
            // PRS bandwidth is remapped from LteBWType to the BebopLteBWType index and defaults to
            // BW10 when the value matches none of the six cases.
            int bebopPrsBW = (int)BebopLteBWType.BW10;
            switch (prsLteBWType)
            {
                case LteBWType.BW1_4:
                    bebopPrsBW = (int)BebopLteBWType.BW1_4;
                    break;
                case LteBWType.BW3:
                    bebopPrsBW = (int)BebopLteBWType.BW3;
                    break;
                case LteBWType.BW5:
                    bebopPrsBW = (int)BebopLteBWType.BW5;
                    break;
                case LteBWType.BW10:
                    bebopPrsBW = (int)BebopLteBWType.BW10;
                    break;
                case LteBWType.BW15:
                    bebopPrsBW = (int)BebopLteBWType.BW15;
                    break;
                case LteBWType.BW20:
                    bebopPrsBW = (int)BebopLteBWType.BW20;
                    break;
            }
            bebopVar["ltePositioningRsBandwidth"] = bebopPrsBW;
            // The PRS configuration index is copied as the raw integer parameter value.
            bebopVar["ltePositioningRsConfigIndex"] = data.SafeGet<IIntParameter>("DemodLTEPRSConfigIndex").Value;

            // The subframe-count key holds a position, not a count: N1 and N2 send 1 and 2, but N4
            // sends 3 and N6 sends 4. An unlisted value sends 1.
            int ltePositioningRsNumSubframes = 1;
            LteNprs nprsNumSubframes = (LteNprs)(data.SafeGet<IEnumParameter>("DemodLTEPRSNumSubframes").Value);
            switch (nprsNumSubframes)
            {
                case LteNprs.N1:
                    ltePositioningRsNumSubframes = 1;
                    break;
                case LteNprs.N2:
                    ltePositioningRsNumSubframes = 2;
                    break;
                case LteNprs.N4:
                    ltePositioningRsNumSubframes = 3;
                    break;
                case LteNprs.N6:
                    ltePositioningRsNumSubframes = 4;
                    break;
            }
            bebopVar["ltePositioningRsNumSubframes"] = ltePositioningRsNumSubframes;

            // LTE MBSFN settings
            bool mbsfnActive = data.SafeGet<IBooleanParameter>("DemodLTEMBSFNActive").Value;
            bebopVar["lteMbsfnActive"] = mbsfnActive;
            bebopVar["lteMbsfnAreaId"] = data.SafeGet<IIntParameter>("DemodLTEMBSFNAreaId").Value;
            bebopVar["lteNonMbsfnRegionLength"] = data.SafeGet<IIntParameter>("DemodLTENonMBSFNRegionLength").Value;
            bebopVar["lteMbsfnRSScaleFactor"] = Math.Pow(10.0, (data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEMBSFNRSScaleFactor").Value / 20.0));
            // MBSFN RS inclusion, and PMCH inclusion below, both require MBSFN to be active, using
            // the same & combination as the PRS flag.
            bebopVar["lteEvmIncludeMBSFNRS"] = mbsfnActive & ConvLteIncludeToBool(data, "MBSFNRSInclude");
            // The 10-entry MBSFN, PMCH activity, PMCH scale and PMCH modulation vectors are reused
            // or reallocated the same way as the PDCCH vector, and each loop indexes its vector by
            // i, so the parameter arrays must not exceed 10 entries.
            if (bebopVar["lteMbsfnSfConfigV"] == null || ((float[])bebopVar["lteMbsfnSfConfigV"]).Length != 10)
            {
                bebopVar["lteMbsfnSfConfigV"] = new float[10];
            }
            IBooleanParameterArray msfnSfCfgArray = data.SafeGet<IBooleanParameterArray>("DemodLTEMBSFNSubframeConfigV"); // returned regardless
            float[] lteMbsfnSfConfigV = (float[])bebopVar["lteMbsfnSfConfigV"];
            for (int i = 0; i < msfnSfCfgArray.Value.Count; i++)
            {
                // A subframe is marked 1.0 only when the parameter enables it and
                // m_IsMbsfnSubframe is also true at that index; otherwise it is 0.0.
                lteMbsfnSfConfigV[i] = (msfnSfCfgArray[i].Value && m_IsMbsfnSubframe[i]) ? 1.0f : 0.0f;
            }
            bebopVar["lteEvmIncludePMCH"] = mbsfnActive & ConvLteIncludeToBool(data, "PMCHInclude");
            if (bebopVar["ltePmchActiveV"] == null || ((float[])bebopVar["ltePmchActiveV"]).Length != 10)
            {
                bebopVar["ltePmchActiveV"] = new float[10];
            }
            IBooleanParameterArray pmchActiveArray = data.SafeGet<IBooleanParameterArray>("DemodLTEPMCHPresentV"); // returned regardless
            float[] ltePmchActiveV = (float[])bebopVar["ltePmchActiveV"];
            for (int i = 0; i < pmchActiveArray.Value.Count; i++)
            {
                // PMCH is marked active only in subframes that pass the MBSFN test above and also
                // have PMCH present, so a PMCH entry set in a subframe that fails the MBSFN test
                // is sent as 0.0.
                ltePmchActiveV[i] = (pmchActiveArray[i].Value && msfnSfCfgArray[i].Value && m_IsMbsfnSubframe[i]) ? 1.0f : 0.0f;
            }
            if (bebopVar["ltePmchScaleFactorV"] == null || ((float[])bebopVar["ltePmchScaleFactorV"]).Length != 10)
            {
                bebopVar["ltePmchScaleFactorV"] = new float[10];
            }
            IRelativeAmplitudeParameterArray pmchScaleFactorArray = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTEPMCHScaleFactorV"); // returned regardless
            float[] ltePmchScaleFactorV = (float[])bebopVar["ltePmchScaleFactorV"];
            for (int i = 0; i < pmchScaleFactorArray.Value.Count; i++)
            {
                // Per-subframe PMCH scale factors use the same dB to linear conversion and are
                // narrowed to float.
                ltePmchScaleFactorV[i] = (float)Math.Pow(10.0, (pmchScaleFactorArray[i].Value / 20.0));
            }
            if (bebopVar["ltePmchModTypeV"] == null || ((float[])bebopVar["ltePmchModTypeV"]).Length != 10)
            {
                bebopVar["ltePmchModTypeV"] = new float[10];
            }
            IEnumParameterArray pmchModTypeArray = data.SafeGet<IEnumParameterArray>("DemodLTEPMCHModTypeV"); // returned regardless
            float[] ltePmchModTypeV = (float[])bebopVar["ltePmchModTypeV"];
            for (int i = 0; i < pmchModTypeArray.Value.Count; i++)
            {
                // Each modulation enum is converted with BebopCast and stored as a float.
                ltePmchModTypeV[i] = ((LteModFmt)pmchModTypeArray[i].Value).BebopCast();
            }

            // Slot count is 4 for power-based auto detect, the decode-based auto count for
            // decode-based auto detect, and DemodLTE_DL_Count when auto detect is off.
            int numSignalsPerSlot = 4;
            if (rbAutoDetectEnabled)
            {
                if (autoMode == LteDLAutoDetectMode.DecodeBased)
                {
                    numSignalsPerSlot = data.SafeGet<IIntParameter>("DemodLTE_Auto_Decode_DL_Count").Value; // this will decrement # of CRS used for auto detect in PwrMode
                }
            }
            else
            {
                numSignalsPerSlot = data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value;
            }
            // A positive count turns data burst analysis on and hands the count, the antenna index
            // and the EPRE flag to exactly one of the auto or manual setups; power-based auto
            // detect, for example, always reaches SetupDownlinkAuto with 4.
            if (numSignalsPerSlot > 0)
            {
                bebopVar["lteUseDataBurstAnalysis"] = true;
                if (rbAutoDetectEnabled)
                {
                    SetupDownlinkAuto(data, bebopVar, autoMode, numSignalsPerSlot, numTxAntIndex, eUsePerAntennaEPRE);
                }
                else
                {
                    SetupDownlinkManual(data, bebopVar, numSignalsPerSlot, numTxAntIndex, eUsePerAntennaEPRE);
                }
            }
            else // typically for DecodeBased with no detected slot (so normal PSS search)
            {
                // With a count of zero or less, burst analysis stays on only for decode-based auto
                // detect, and neither setup method is called.
                if (rbAutoDetectEnabled && (autoMode == LteDLAutoDetectMode.DecodeBased))
                {
                    bebopVar["lteUseDataBurstAnalysis"] = true;
                }
                else
                {
                    bebopVar["lteUseDataBurstAnalysis"] = false;
                }
            }

            // The RNTI ranges and DCI include are written here when DCI detection is enabled, and
            // written again from the same parameters in the decode block below when IsAdv and
            // IsDlDecodeEnabled are set, so either path alone populates them.
            if (IsDciDetectEnabled)
            {
                // 36.213 RNTI default FDD or TDD
                bebopVar["lteRaRntiRangeMinVal"] = data.SafeGet<IIntParameter>("DemodLTERaRntiRangeMinVal").Value;
                bebopVar["lteRaRntiRangeMaxVal"] = data.SafeGet<IIntParameter>("DemodLTERaRntiRangeMaxVal").Value;
                bebopVar["lteTpcRntiRangeMinVal"] = data.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMinVal").Value;
                bebopVar["lteTpcRntiRangeMaxVal"] = data.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMaxVal").Value;
                bebopVar["lteDciDetectInclude"] = data.SafeVGetEnum<LteDciDetectInclude>("DemodLTEDciDetectInclude").BebopCast();
            }

            bebopVar["lteNormalizeEqChanFreqResp"] = data.SafeGet<IBooleanParameter>("DemodLTENormalizeEqChanFreqResp").Value;
            bebopVar["ltePRACHActive"] = false; // do not decode PRACH
            bebopVar["lteAntennaElementSpacing"] = data.SafeVGetDouble("DemodLTEAntennaElementSpacing");
            bebopVar["lteNumElementsPerAntennaGroup"] = data.SafeVGetInt("DemodLTENumElementsPerAntennaGroup");
            bebopVar["lteCellRSCompForUERS"] = data.SafeVGetBool("DemodLTEUERSCompChannelResp");

            if (IsTdd) // PHICH Mi definition and 2nd frame analysis (UL-DL config supports additional S frames)
            {
                bebopVar["ltePhichMiDefinition"] = data.SafeVGetEnum<LtePhichMiDef>("DemodLTEPhichMiDefinition").BebopCast();
                bebopVar["lteUseSecondFrameAlloc"] = data.SafeVGetBool("DemodLTETwoFrameAnalysisEnabled"); // only used when lteUseDataBurstAnalysis in TDD
            }
            else
            {
                // FDD always sends false for second-frame allocation, and the PHICH Mi key is not
                // written at all, so it keeps any value an earlier call stored in bebopVar.
                bebopVar["lteUseSecondFrameAlloc"] = false;
            }

            // CSI-RS settings, the bit vector selections and the DCI decode settings are written
            // only when IsAdv is set.
            if (IsAdv)
            {
                bebopVar["lteCSIActive"] = data.SafeVGetBool("DemodLTECSIRSActive");
                bebopVar["lteEVMIncludeCSIRS"] = ConvLteIncludeToBool(data, "CsiRsInclude");
                bebopVar["lteCsiNumAntennaPorts"] = data.SafeVGetEnum<LteCsiRsAntennaPortNumber>("DemodLTECSIRSNumPorts").BebopCast();
                bebopVar["lteCsiNonZeroPowerConfigIndex"] = data.SafeVGetInt("DemodLTECSIRSNonZeroConfigIndex");
                bebopVar["lteCsiNonZeroPowerSubframeConfigIndex"] = data.SafeVGetInt("DemodLTECSIRSNonZeroSubframeConfigIndex");

                // 36.212 Fmt 1 seems TS 36.212 Table 5.3.3.2-1 that applies to DL TM 1, 2 and 3 eNodeBs
                // Whereas, Fmt 1A seems to be TS 36.212 Table 5.3.3.1.2-1 that applies to all DL TM except TM 7 and 8 (which have their own Formats 1B and 2B)
                if (IsDlDecodeEnabled)
                {
                    // base the search RNTI on eNb RNTI values
                    bebopVar["ltePBCHBitVectorSelect"] = data.SafeVGetEnum<LtePBCHDecodeType>("DemodLTEPBCHBitVectorSelect").BebopCast();
                    bebopVar["ltePCFICHBitVectorSelect"] = data.SafeVGetEnum<LtePCFICHDecodeType>("DemodLTEPCFICHBitVectorSelect").BebopCast();
                    bebopVar["ltePDCCHBitVectorSelect"] = data.SafeVGetEnum<LtePDCCHDecodeType>("DemodLTEPDCCHBitVectorSelect").BebopCast();
                    bebopVar["ltePDSCHBitVectorSelect"] = data.SafeVGetEnum<LtePDSCHDecodeType>("DemodLTEPDSCHBitVectorSelect").BebopCast();

                    // 36.213 RNTI default FDD or TDD
                    bebopVar["lteRaRntiRangeMinVal"] = data.SafeGet<IIntParameter>("DemodLTERaRntiRangeMinVal").Value;
                    bebopVar["lteRaRntiRangeMaxVal"] = data.SafeGet<IIntParameter>("DemodLTERaRntiRangeMaxVal").Value;
                    bebopVar["lteTpcRntiRangeMinVal"] = data.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMinVal").Value;
                    bebopVar["lteTpcRntiRangeMaxVal"] = data.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMaxVal").Value;
                    bebopVar["lteDciDetectInclude"] = data.SafeVGetEnum<LteDciDetectInclude>("DemodLTEDciDetectInclude").BebopCast();
                    // PMI report values for DCI format 2 are copied per layer count, one key each
                    // for one to four layers.
                    bebopVar["lteDciFmt2PuschPmiReport1Layer"] = data.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport1Layer").Value;
                    bebopVar["lteDciFmt2PuschPmiReport2Layer"] = data.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport2Layer").Value;
                    bebopVar["lteDciFmt2PuschPmiReport3Layer"] = data.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport3Layer").Value;
                    bebopVar["lteDciFmt2PuschPmiReport4Layer"] = data.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport4Layer").Value;

                    bebopVar["lteTpcRntiRangeMaxVal"] = data.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMaxVal").Value;

                    // The uplink bandwidth used for DCI decoding goes through the same LteBWType
                    // remap as the PRS bandwidth, with the same BW10 fallback.
                    LteBWType ulBW = (LteBWType)data.SafeGet<IEnumParameter>("DemodLTEULBWForDciDecoding").Value;
                    int ulBWbebopInd = (int)BebopLteBWType.BW10;
                    switch (ulBW)
                    {
                        case LteBWType.BW1_4:
                            ulBWbebopInd = (int)BebopLteBWType.BW1_4;
                            break;
                        case LteBWType.BW3:
                            ulBWbebopInd = (int)BebopLteBWType.BW3;
                            break;
                        case LteBWType.BW5:
                            ulBWbebopInd = (int)BebopLteBWType.BW5;
                            break;
                        case LteBWType.BW10:
                            ulBWbebopInd = (int)BebopLteBWType.BW10;
                            break;
                        case LteBWType.BW15:
                            ulBWbebopInd = (int)BebopLteBWType.BW15;
                            break;
                        case LteBWType.BW20:
                            ulBWbebopInd = (int)BebopLteBWType.BW20;
                            break;
                    }
                    bebopVar["lteDciUplinkBW"] = ulBWbebopInd;

                    // Format 1/1A detection is converted with BebopCast, while the
                    // transmission-mode include is stored as the raw int.
                    bebopVar["lteDciDetectFmt1Fmt1AInclude"] = data.SafeGetValue<LteDciFmt1Fmt1ADetect>("DemodLTEDciFormat1Format1ADetect").BebopCast();
                    bebopVar["lteDciDetectTMInclude"] = data.SafeGetValue<int>("DemodLTETransmissionModeInclude");

                    // decodeing PUCCH 36.213 7.3
                    if (IsTdd)
                    {
                        bebopVar["ltePUXCHTddAckNackFbackMode"] = data.SafeVGetEnum<LteTddAckNackFeedbackModeType>("DemodLTEPUXCHTddAckNackFbackMode").BebopCast();
                    }
                }

                // actual data decode
                bebopVar["lteIQRefGenerationMode"] = data.SafeVGetEnum<PdschIQReferenceGenerationMode>("DemodLTEPdschIqRefGenMode").BebopCast();
            }

            // EMTC
            bebopVar["lteMTCAnalysis"] = data.Contains("DemodEMTCAnalysis") && data.SafeGet<IBooleanParameter>("DemodEMTCAnalysis").Value;
            // Unlike the MTC analysis flag just above, which reads DemodEMTCAnalysis only after
            // Contains confirms the key exists, this include flag and the eMTC settings below are
            // read whether or not eMTC analysis is on.
            bebopVar["evmIncludeMPDCCH"] = ConvLteIncludeToBool(data, "MpdcchInclude");
            // Setup PDSCH and related functions in PDSCH through MPDCCH decoding
            bebopVar["ltePDSCHNabs"] = data.SafeGet<IIntParameter>("DemodEmtcPdschTxSpan").Value;
            // The CE mode is stored as the raw enum parameter value, with no remapping to a
            // bebopVar index.
            bebopVar["lteCEMode"] = data.SafeGet<IEnumParameter>("DemodEmtcCeModeDownlink").Value;
            bebopVar["lteAbsoluteSubframeNumber"] = data.SafeGet<IIntParameter>("DemodEmtcPdschAbsSubFrameNum").Value;
            bebopVar["lteMPDCCHStartSymbol"] = data.SafeGet<IIntParameter>("MpdcchStartSymbolNumber").Value;
            bebopVar["lteMPDCCHAntennaPortNumber"] = 4.0;
            bebopVar["ltePBCHRepetitionActive"] = data.SafeGet<IBooleanParameter>("PbchRepetitionActive").Value;

            // setup mpdcch parameters
            int mpdcchCount = data.SafeGet<IIntParameter>("MpdcchCount").Value;
            // Each MPDCCH entry carries two sets, so every vector holds two slots per entry, set 0
            // at 2*i and set 1 at 2*i+1; with 3 entries the vectors need 6 elements and entry 1's
            // set 1 lands at index 3. The loop below casts each vector to bool[] or float[] to
            // match the type given here.
            int setResults = mpdcchCount * 2;
            CheckAndAdjustLength<bool>("lteMPDCCHActiveFlagV", setResults, bebopVar);
            CheckAndAdjustLength<float>("lteMPDCCHNarrowbandV", setResults, bebopVar);
            CheckAndAdjustLength<float>("lteMPDCCHNumPRBPairsV", setResults, bebopVar);
            CheckAndAdjustLength<float>("lteMPDCCHTransmissionTypeV", setResults, bebopVar);
            CheckAndAdjustLength<float>("lteMPDCCHRBAssignmentV", setResults, bebopVar);
            CheckAndAdjustLength<float>("lteMPDCCHDMRSScramblingSeqInitV", setResults, bebopVar);

            // Parameter arrays are fetched again on every iteration and indexed by i, so each must
            // hold at least mpdcchCount entries.
            for (int i = 0; i < mpdcchCount; ++i)
            {
                bool active = data.SafeGet<IBooleanParameterArray>("MpdcchActiveArray")[i].Value;
                ((bool[])bebopVar["lteMPDCCHActiveFlagV"])[i * 2] = active;

                // Set 1 counts as active only when the whole entry is active, while set 0 simply
                // follows the entry flag.
                bool set1Active = data.SafeGet<IBooleanParameterArray>("MpdcchSet1Active")[i].Value;
                ((bool[])bebopVar["lteMPDCCHActiveFlagV"])[i * 2 + 1] = active && set1Active;

                // Narrowband, RB assignment, PRB pair count and transmission type enum values are
                // sent as their integer values in float vectors, without any remapping.
                int dutyCycleNum0 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet0NbIdx")[i].Value);
                int dutyCycleNum1 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet1NbIdx")[i].Value);
                ((float[])bebopVar["lteMPDCCHNarrowbandV"])[i * 2] = dutyCycleNum0;
                ((float[])bebopVar["lteMPDCCHNarrowbandV"])[i * 2 + 1] = dutyCycleNum1;

                int rbidx0 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet0RbIdx")[i].Value);
                int rbidx1 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet1RbIdx")[i].Value);
                ((float[])bebopVar["lteMPDCCHRBAssignmentV"])[i * 2] = rbidx0;
                ((float[])bebopVar["lteMPDCCHRBAssignmentV"])[i * 2 + 1] = rbidx1;

                int prbNum0 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet0PrbNum")[i].Value);
                int prbNum1 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet1PrbNum")[i].Value);
                ((float[])bebopVar["lteMPDCCHNumPRBPairsV"])[i * 2] = prbNum0;
                ((float[])bebopVar["lteMPDCCHNumPRBPairsV"])[i * 2 + 1] = prbNum1;

                int txType0 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet0TxType")[i].Value);
                int txType1 = (int)(data.SafeGet<IEnumParameterArray>("MpdcchSet1TxType")[i].Value);
                ((float[])bebopVar["lteMPDCCHTransmissionTypeV"])[i * 2] = txType0;
                ((float[])bebopVar["lteMPDCCHTransmissionTypeV"])[i * 2 + 1] = txType1;

                // Scrambling sequence inits are plain ints and are stored into the float vector
                // one per set.
                int seqInit0 = data.SafeGet<IIntParameterArray>("MpdcchSet0ScramblingSeq")[i].Value;
                int seqInit1 = data.SafeGet<IIntParameterArray>("MpdcchSet1ScramblingSeq")[i].Value;
                ((float[])bebopVar["lteMPDCCHDMRSScramblingSeqInitV"])[i * 2] = seqInit0;
                ((float[])bebopVar["lteMPDCCHDMRSScramblingSeqInitV"])[i * 2 + 1] = seqInit1;
            }
        }
    }
}
#pragma warning restore CA2211
