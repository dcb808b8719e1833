/*
 * Translates the LTE demodulation settings held in an IDataDictionary into the named variables of
 * a bebopVar dictionary. The constructor fixes the duplex mode, the LTE-Advanced and decode flags
 * and the carrier count. Execute then reads the current parameters, maps each UI enum onto its
 * LteCevm counterpart and writes the results under string keys, also writing MaxRbIndex back into
 * data. Link-specific work goes to SetupDownlink or SetupUplink, which can change numCarriers or
 * syncType by ref. Every later setting that depends on those two values is computed after that
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.SA.Data;
using Agilent.Vsa.Assets.Interop;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Lte
{
    public partial class LteBebopSetupHelper
    {
        /// <summary>
        /// Holds one flag per subframe of a ten-subframe frame, chosen by duplex mode in the
        /// constructor. In TDD, indices 3, 4, 7, 8 and 9 are set; in FDD, indices 1, 2, 3, 6, 7 and
        /// 8 are set.
        /// </summary>
        private bool[] m_IsMbsfnSubframe;

        #region Properties
        /// <summary>
        /// Properties with a private setter are fixed by the constructor. The settable ones
        /// (direction, spectrum inversion, frame alignment, carrier count, acquisition mode) can be
        /// changed before each Execute.
        /// </summary>
        public bool IsAdv { get; private set; }
        public LteAdvAcquisitionMode AcquisitionMethod { get; set; }
        public int NumCarriers { get; set; }
        public bool IsTdd { get; private set; }
        public bool IsDciDetectEnabled { get; private set; }
        public bool IsPuschDecodeEnabled { get; private set; }
        /// <summary>
        /// Selects the downlink or uplink sync-type parameter in Execute, and chooses between
        /// SetupDownlink and SetupUplink.
        /// </summary>
        public bool IsDownlink { get; set; }
        public bool IsInvertSpectrum { get; set; }
        public bool IsDlDecodeEnabled { get; private set; }
        public bool IsUlDecodeEnabled { get; private set; }
        public bool IsProtFrameAlignSelected { get; set; }
        public bool NonAllocSymInclude { get; set; }
        #endregion

        /// <summary>
        /// Copies the settings object. It then defaults to downlink, non-inverted spectrum and
        /// frame alignment off, so a caller wanting other values must set them after construction
        /// and before Execute.
        /// </summary>
        public LteBebopSetupHelper(LteBebopSetupHelperSettings settings)
        {
            IsTdd = settings.IsTdd;
            IsDciDetectEnabled = settings.IsDciDetectEnabled;
            IsPuschDecodeEnabled = settings.IsPuschDecodeEnabled;
            IsAdv = settings.IsLteAdv;
            AcquisitionMethod = settings.AcquisitionMethod;
            NumCarriers = settings.NumCarriers;
            IsDlDecodeEnabled = settings.IsDlDecodeEnabled;
            IsUlDecodeEnabled = settings.IsUlDecodeEnabled;
            IsDownlink = true;
            IsInvertSpectrum = false;
            IsProtFrameAlignSelected = false;
            if (IsTdd)
            {
                m_IsMbsfnSubframe = new bool[] { false, false, false, true, true, false, false, true, true, true };
            }
            else
            {
                m_IsMbsfnSubframe = new bool[] { false, true, true, true, false, false, true, true, true, false };
            }
        }

        /// <summary>
        /// Reads data and fills bebopVar in one pass. Keys are overwritten on each call, but keys
        /// written only conditionally (the TDD, LTE-Advanced and IQ-imbalance ones) keep whatever
        /// value an earlier call left.
        /// </summary>
        public void Execute(IDataDictionary data, IDictionary bebopVar)
        {
            // Starts at the 5 MHz values (3 and 24), which stay in effect if the bandwidth matches
            // no case below.
            int numRbs = 3;

            if (IsAdv)
            {
                // Sequenced acquisition always reports one carrier; any other mode reports
                // NumCarriers.
                bebopVar["lteNumCarriers"] = AcquisitionMethod == LteAdvAcquisitionMode.Sequenced ? 1 : this.NumCarriers;
                bebopVar["lteEnableLTEAdvDecoder"] = true;
                // Stores the inverse of the allocated flag, so a carrier marked allocated gives
                // false.
                bebopVar["lteNonAllocatedCarrier"] = !data.SafeGetValue<bool>("DemodLTECarrierAllocated"); // HF #73

                bool xccOn = data.SafeGetValue<bool>("DemodLTECrossCarrierSchedulingEnabled");
                int servIdx = data.SafeGetValue<int>("DemodLTEServingCellIdx");
                // With cross-carrier scheduling, the scheduling cell comes from its own parameter,
                // and CIF is forced present for any serving cell other than index 0. For example,
                // servIdx 2 with the CIF flag false still sends true. Without it, the serving cell
                // index is the scheduling cell and CIF follows the flag.
                if (xccOn)
                {
                    bebopVar["lteSchedulingCellId"] = data.SafeGetValue<int>("DemodLTESchedulingCellID");
                    // HF1184 - cif presence for serving cell
                    bebopVar["lteCifPresence"] = (servIdx != 0) || data.SafeGetValue<bool>("DemodLTECarrierIndicatorFieldPresent");
                }
                else
                {
                    bebopVar["lteSchedulingCellId"] = data.SafeGetValue<int>("DemodLTEServingCellIdx");
                    bebopVar["lteCifPresence"] = data.SafeGetValue<bool>("DemodLTECarrierIndicatorFieldPresent");
                }
                bebopVar["lteServCellIndex"] = servIdx;
                bebopVar["ltePdschStart"] = data.SafeGetValue<int>("DemodLTEPdschStartOfdmSym");
            }

            // Duplex code is 2 for TDD and 1 for FDD.
            bebopVar["lteDuplexMode"] = IsTdd ? 2 : 1;
            bebopVar["lteLinkDirection"] = IsDownlink ? (int)LteCevmLinkDirectionType.Downlink : (int)LteCevmLinkDirectionType.Uplink;

			LteBWType bandWidthType = (LteBWType)data.SafeGet<IEnumParameter>("DemodLTEBW").Value;
            int maxRb = 24;
            // numRbs is an ordinal bandwidth code from 1 to 6, not an RB count. maxRb is the
            // highest zero-based RB index, one less than the standard LTE RB count; for example,
            // 20 MHz has 100 RBs, giving 99.
            switch (bandWidthType)
            {
                case LteBWType.BW_1p4MHz:
                    numRbs = 1;
                    maxRb = 5;
                    break;
                case LteBWType.BW_3MHz:
                    numRbs = 2;
                    maxRb = 14;
                    break;
                case LteBWType.BW_5MHz:
                    numRbs = 3;
                    maxRb = 24;
                    break;
                case LteBWType.BW_10MHz:
                    numRbs = 4;
                    maxRb = 49;
                    break;
                case LteBWType.BW_15MHz:
                    numRbs = 5;
                    maxRb = 74;
                    break;
                case LteBWType.BW_20MHz:
                    numRbs = 6;
                    maxRb = 99;
                    break;
            }
            bebopVar["lteTransmissionBW"] = numRbs;
            // This is a side effect on the input dictionary: the RB index limit is updated to
            // match the bandwidth.
            data.SafeGet<IIntParameter>("MaxRbIndex").Value = maxRb;

            bebopVar["fofdmMirrorFreq"] = IsInvertSpectrum;

            // Pss is the fallback whenever the stored enum value matches no case, in either
            // direction.
            int syncType = (int)LteCevmSyncType.Pss;
            if (IsDownlink)
            {
                switch ((LteCevmDlSyncType)data.SafeGet<IEnumParameter>("DLSyncType").Value)
                {
                    case LteCevmDlSyncType.PSS:
                        syncType = (int)LteCevmSyncType.Pss;
                        break;
                    case LteCevmDlSyncType.RS:
                        syncType = (int)LteCevmSyncType.Rs;
                        break;
                }
            }
            else
            {
                switch ((LteCevmUlSyncType)data.SafeGet<IEnumParameter>("ULSyncType").Value)
                {
                    case LteCevmUlSyncType.RS:
                        syncType = (int)LteCevmSyncType.Rs;
                        break;
                    case LteCevmUlSyncType.PUCCH:
                        syncType = (int)LteCevmSyncType.Pucch;
                        break;
                    case LteCevmUlSyncType.SRS:
                        syncType = (int)LteCevmSyncType.Srs;
                        break;
                    case LteCevmUlSyncType.PRACH:
                        syncType = (int)LteCevmSyncType.Prach;
                        break;
                }
            }

            bebopVar["lteCellId"] = data.SafeGet<IIntParameter>("DemodLTECellId").Value;
            bebopVar["lteCellIdMode"] = data.SafeVGetEnum<LteCellIdMode>("DemodLTECellIdMode").BebopCast();
            LteAnalysisBound analysisBoundary = (LteAnalysisBound)data.SafeGet<IEnumParameter>("DemodLTEAnalysisBoundary").Value;
            // A slot boundary is accepted only for uplink; downlink requests are widened to a
            // whole frame before mapping.
            if(analysisBoundary == LteAnalysisBound.Slot && IsDownlink)
            {
                analysisBoundary = LteAnalysisBound.Frame;
            }
            int analysisType = (int)LteCevmAnalysisBoundType.Frame;
            switch (analysisBoundary)
            {
                case LteAnalysisBound.Frame:
                    analysisType = (int)LteCevmAnalysisBoundType.Frame;
                    break;
                case LteAnalysisBound.HalfFrame:
                    analysisType = (int)LteCevmAnalysisBoundType.HalfFrame;
                    break;
                case LteAnalysisBound.SubFrame:
                    analysisType = (int)LteCevmAnalysisBoundType.Subframe;
                    break;
                case LteAnalysisBound.Slot:
                    analysisType = (int)LteCevmAnalysisBoundType.Slot;
                    break;
            }
            bebopVar["lteAnalysisBoundary"] = analysisType;
            bebopVar["lteFrameTriggerOn"] = this.IsProtFrameAlignSelected;
            // The first slot index is always sent as 0.
            bebopVar["lteFirstSlotIndex"] = 0;

			bool autoRB = data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;

            bebopVar["lteEVMIncludeInactive"] = ConvLteIncludeToBool(data, "NonAllocInclude");

            // Only SetupDownlink can raise this count, so in uplink it stays 1. A value above 1
            // later downgrades RSD equalizer training to RS and GPP minimization to tracking.
            int numCarriers = 1;
            if (IsDownlink)
            {
                SetupDownlink(data, bebopVar, bandWidthType, autoRB, syncType, ref numCarriers);
            }
            else
            {
                // syncType is passed by ref because uplink setup may replace it (for example with
                // PRACH). That is why lteSyncType and every PRACH check below must come after this
                // call.
                SetupUplink(data, bebopVar, autoRB, ref syncType);
            }

            
            bebopVar["lteSyncType"] = syncType;
            LteCpLengthMode cpMode = (LteCpLengthMode)data.SafeGet<IEnumParameter>("DemodLTECpLengthMode").Value;
            int cpModeSetting = (int)LteCevmCpLengthType.Normal;
            // PRACH ignores the requested CP mode and always sends Normal.
            if (syncType != (int)LteCevmSyncType.Prach)
            {
                switch (cpMode)
                {
                    case LteCpLengthMode.Auto:
                        cpModeSetting = (int)LteCevmCpLengthType.Auto;
                        break;
                    case LteCpLengthMode.Normal:
                        cpModeSetting = (int)LteCevmCpLengthType.Normal;
                        break;
                    case LteCpLengthMode.Extended:
                        cpModeSetting = (int)LteCevmCpLengthType.Extended;
                        break;
                }
            }
            bebopVar["lteCpLengthMode"] = cpModeSetting;
            bebopVar["lteDLSyncSlot"] = data.SafeGet<IIntParameter>("DemodLTEDlSyncSlot").Value;

            int resLen = data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            int measLenSlot = data.SafeGet<IIntParameter>("DemodLTEMeasIntSlot").Value;
            int measLenSym = data.SafeGet<IIntParameter>("DemodLTEMeasIntSym").Value;
            int measOffSlot = data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").Value;
            int measOffSym = data.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").Value;
            // For PRACH, slot-and-symbol values are turned into symbol counts and rounded down to
            // whole two-slot units. The result length is at least 2 slots. With a hypothetical 7
            // symbols per slot, an offset of 3 slots + 2 symbols is 23 symbols and rounds down to
            // 14.
            if (syncType == (int)LteCevmSyncType.Prach) // PRACH
            {
                if (resLen < 2)
                {
                    resLen = 2;
                }

                // Extended CP has fewer symbols per slot, so the conversion factor follows the CP
                // setting chosen above.
                int conversion = LteData.numSymPerSlot;
                if (cpModeSetting == (int)LteCevmCpLengthType.Extended)
                {
                    conversion = LteData.numSymPerExtSlot;
                }

                int offsetSym = measOffSlot * conversion + measOffSym;
                offsetSym -= offsetSym % (conversion * 2);

                int intervalSym = measLenSlot * conversion + measLenSym;
                intervalSym -= intervalSym % (conversion * 2);

                int totalSym = resLen * conversion;

                // constrain
                if (intervalSym < 1)
                {
                    intervalSym = conversion * 2;
                }
                else if(intervalSym > totalSym)
                {
                    intervalSym = totalSym;
                }
                if (offsetSym + intervalSym > totalSym)
                {
                    offsetSym = totalSym - intervalSym;
                }

                // Converts the adjusted symbol counts back to whole slots plus leftover symbols.
                // Non-PRACH values pass through unchanged.
                resLen = totalSym / conversion;
                measLenSlot = intervalSym / conversion;
                measLenSym = intervalSym % conversion;
                measOffSlot = offsetSym / conversion;
                measOffSym = offsetSym % conversion;
            }

            bebopVar["lteResLenInSlots"] = resLen;
            bebopVar["lteMeasIntInSlots"] = measLenSlot;
            bebopVar["lteMeasIntInSymbols"] = measLenSym;
            bebopVar["lteMeasOffsetInSlots"] = measOffSlot;
            bebopVar["lteMeasOffsetInSymbols"] = measOffSym;


            bebopVar["lteExtendFreqLockRange"] = data.SafeGet<IBooleanParameter>("DemodLTEExtendFreqLockRange").Value;
            LteEqTraining eqTraining = (LteEqTraining)data.SafeGet<IEnumParameter>("DemodLTEEqTraining").Value;
            int eqSetting = (int)LteCevmEqTraining.Off;
            switch (eqTraining)
            {
                case LteEqTraining.Off:
                    eqSetting = (int)LteCevmEqTraining.Off;
                    break;
                case LteEqTraining.RS:
                    eqSetting = (int)LteCevmEqTraining.Rs;
                    break;
                case LteEqTraining.RSD:
					// RSD training is downgraded to plain RS training for multi-carrier analysis
					// or PRACH; otherwise RSD is kept.
					eqSetting = (numCarriers > 1 || syncType == (int)LteCevmSyncType.Prach) ? (int)LteCevmEqTraining.Rs : (int)LteCevmEqTraining.RsD;
                    break;
            }
            bebopVar["fofdmEqTraining"] = eqSetting;

            bebopVar["lteEqTrainingMovingAvg"] = data.SafeGet<IBooleanParameter>("DemodLTEEqTrainingMovingAvg").Value;
            bebopVar["lteEqTrainingMovingAvgLength"] = data.SafeGet<IIntParameter>("DemodLTEEqTrainingMovingAvgLength").Value;

            LteSymbolTimeAdj symTimeAdj = (LteSymbolTimeAdj)data.SafeGet<IEnumParameter>("DemodLTESymTimeAdjMode").Value;
            // Max is the fallback when the stored adjustment mode matches no case.
            int symSetting = (int)LteCevmSymTimeAdj.Max;
            switch (symTimeAdj)
            {
                case LteSymbolTimeAdj.MaxWinStartEnd:
                    symSetting = (int)LteCevmSymTimeAdj.Max;
                    break;
                case LteSymbolTimeAdj.MinWinStartEnd:
                    symSetting = (int)LteCevmSymTimeAdj.Min;
                    break;
                case LteSymbolTimeAdj.WinStart:
                    symSetting = (int)LteCevmSymTimeAdj.Start;
                    break;
                case LteSymbolTimeAdj.WinEnd:
                    symSetting = (int)LteCevmSymTimeAdj.End;
                    break;
                case LteSymbolTimeAdj.WinCenter:
                    symSetting = (int)LteCevmSymTimeAdj.Location;
                    break;
                case LteSymbolTimeAdj.PercentFftSize:
                    symSetting = (int)LteCevmSymTimeAdj.PercentSize;
                    break;
            }
            bebopVar["lteSymTimeAdjMode"] = symSetting;
            bebopVar["fofdmSymTimeAdj"] = data.SafeGet<IDoubleParameter>("DemodLTESymTimeAdjust").Value;
            LteEvmWindowLength windowLen = (LteEvmWindowLength)data.SafeGet<IEnumParameter>("DemodLTEEvmWindowLengthMode").Value;
            int windowLenSetting = (int)LteCevmEvmWindowLen.Custom;
            // PRACH forces the standard window length whatever mode is selected; otherwise any
            // non-Gpp choice maps to Custom.
            if (windowLen == LteEvmWindowLength.Gpp || syncType == (int)LteCevmSyncType.Prach)
            {
                windowLenSetting = (int)LteCevmEvmWindowLen.Gpp;
            }
            bebopVar["lteEvmWindowLengthMode"] = windowLenSetting;
            int sampInWin = data.SafeGet<IIntParameter>("DemodLTEEvmWindowLengthSamp").Value;
            // Both caps scale with bandwidth in the ratio 1:2:4:8:12:16 from 1.4 MHz to 20 MHz.
            // PRACH starts at 1314, the others at 32. An unmatched bandwidth keeps 128, even for
            // PRACH.
            int maxWinSize = 128;
            if(syncType == (int)LteCevmSyncType.Prach)
            {
                switch(bandWidthType)
                {
                    case LteBWType.BW_1p4MHz:
                        maxWinSize = 1314;
                        break;
                    case LteBWType.BW_3MHz:
                        maxWinSize = 2628;
                        break;
                    case LteBWType.BW_5MHz:
                        maxWinSize = 5256;
                        break;
                    case LteBWType.BW_10MHz:
                        maxWinSize = 10512;
                        break;
                    case LteBWType.BW_15MHz:
                        maxWinSize = 15768;
                        break;
                    case LteBWType.BW_20MHz:
                        maxWinSize = 21024;
                        break;
                }
            }
            else
            {
                switch (bandWidthType)
                {
                    case LteBWType.BW_1p4MHz:
                        maxWinSize = 32;
                        break;
                    case LteBWType.BW_3MHz:
                        maxWinSize = 64;
                        break;
                    case LteBWType.BW_5MHz:
                        maxWinSize = 128;
                        break;
                    case LteBWType.BW_10MHz:
                        maxWinSize = 256;
                        break;
                    case LteBWType.BW_15MHz:
                        maxWinSize = 384;
                        break;
                    case LteBWType.BW_20MHz:
                        maxWinSize = 512;
                        break;
                }
            }
            // Only an upper limit is enforced; smaller values, including zero or negative, are
            // passed through as read.
            if (sampInWin > maxWinSize)
            {
                sampInWin = maxWinSize;
            }
            bebopVar["lteEvmWindowLengthSamp"] = sampInWin;
            bebopVar["ltePowerBoostNormalize"] = data.SafeGet<IBooleanParameter>("DemodLTEPowerBoostNormalize").Value;
            LteEvmMinimization minimization = (LteEvmMinimization)data.SafeGet<IEnumParameter>("DemodLTEEVMMinimization").Value;
			int minSetting = (int)LteCevmEvmMinimization.GppMinimization;
            switch (minimization)
            {
                case LteEvmMinimization.Off:
                    minSetting = (int)LteCevmEvmMinimization.None;
                    break;
                case LteEvmMinimization.Tracking:
                    minSetting = (int)LteCevmEvmMinimization.TrackingMinimization;
                    break;
                case LteEvmMinimization.GPP:
					// GPP minimization is replaced by tracking minimization when more than one
					// carrier is analysed.
					minSetting = (numCarriers > 1) ? (int)LteCevmEvmMinimization.TrackingMinimization : (int)LteCevmEvmMinimization.GppMinimization;
                    break;
            }
            bebopVar["lteEVMMinimization"] = minSetting;
            bebopVar["lteEVMMinimizationTiming"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationTiming").Value;
            bebopVar["lteEVMMinimizationFreq"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationFreq").Value;
            bebopVar["lteEVMMinimizationAmp"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationAmp").Value;
            bebopVar["lteEVMMinimizationIQOffset"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationIQOffset").Value;
            bebopVar["lteEVMMinimizationIQImb"] = data.SafeGet<IBooleanParameter>("DemodLTEEVMMinimizationIQImb").Value;
            // When the parameter is absent, the key is not written, so bebopVar keeps any value
            // set earlier.
            if (data.Contains("DemodLTEIQImbalanceFreqComp")) // Seems like NB-IoT UI doesn't have this variable.
            {
                bebopVar["lteIqImbEstReceiverMode"] = data.SafeGet<IBooleanParameter>("DemodLTEIQImbalanceFreqComp").Value;
            }
            bebopVar["lteUseMcFilt"] = data.SafeGet<IBooleanParameter>("DemodLTEUseMulticarrierFilter").Value;

            // UL/DL allocation, special-subframe configuration and opposite-direction presence are
            // sent only in TDD.
            if (IsTdd)
            {
                bebopVar["lteTDDLinkAllocation"] = data.SafeVGetEnum<LteUlDlAllocationType>("DemodLTEUlDlAllocation").BebopCast();
                bebopVar["lteTDDSpeSubframe"] = data.SafeVGetEnum<LteDwGPUpConfigType>("DemodLTEDwGPUpLengthConfig").BebopCast();
                bebopVar["lteOppDirectionPresent"] = data.SafeGet<IBooleanParameter>("DemodLTEOppDirectionPresent").Value;
            }
            // Higher-order modulation and the NB-IoT RB list are sent only for LTE-Advanced.
            if (IsAdv)
            {
                bebopVar["lteEnableHOM"] = data.SafeVGetBool("DemodLTEHOMEnabled");
                SetNBIoTRBsToLte(data, bebopVar);
            }
        }

        /// <summary>
        /// Passes on the RBs of this LTE carrier that in-band or guard-band NB-IoT carriers use,
        /// as the carrier offset dependency records them in DemodNBIoTRBIndexArray. An unused
        /// entry is -1 and goes on as -1.
        /// </summary>
        private static void SetNBIoTRBsToLte(IDataDictionary data, IDictionary bebopVar)
        {
            IIntParameterArray nbiotRBIndexArray = data.SafeGet<IIntParameterArray>("DemodNBIoTRBIndexArray");
            // Reuses the existing float array when its length matches the source, and allocates a
            // new one otherwise. A value of another type already stored under the key makes the
            // cast throw.
            if (bebopVar["lteNBIoTRBIndexV"] == null || ((float[])bebopVar["lteNBIoTRBIndexV"]).Length != nbiotRBIndexArray.Size)
            {
                bebopVar["lteNBIoTRBIndexV"] = new float[nbiotRBIndexArray.Size];
            }
            float[] lteNBIoTRBIndexV = (float[])bebopVar["lteNBIoTRBIndexV"];
            for (int i = 0; i < nbiotRBIndexArray.Size; i++)
            {
                // Each integer RB index, including an unused -1, is stored as a float in place, so
                // the array already in bebopVar is updated directly.
                lteNBIoTRBIndexV[i] = nbiotRBIndexArray[i].Value;
            }
        }
    }
}
