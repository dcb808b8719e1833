/*
 * Configures a CdmaRhoInterface for cdma2000 rho and EVM analysis from m_Dict. Initialize caches
 * six limit parameters, and SetupToMac copies their values, so Initialize must run first.
 * SetupToMac reads the remaining settings from m_Dict on each call. Many settings depend on
 * whether the parent mode's RadioDevice is Base. The radio link, code levels, pre-frequency
 * estimation and sync or long-code settings all split on that test. Some values are fixed rather
 * than read: one slot, an entire-interval demod flow, and a PCG offset of 0 with an interval of 1.
 */
using System;
using BriroDor.Interop;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{

    class FlexCapCdma2kRhoMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// These limit handles are filled by Initialize via the dictionary indexer. SetupToMac
        /// dereferences them without checks.
        /// </summary>
        IDoubleParameter m_RmsEvmLimit;
        IDoubleParameter m_PeakEvmLimit;
        IDoubleParameter m_RhoLimit;
        IRelativeAmplitudeParameter m_PeakCdeLimit;
        ITimeParameter m_TimingErrorLimit;
        IDoubleParameter m_PhaseErrorLimit;

        public FlexCapCdma2kRhoMeasurement(CdmaRhoInterface rhoInterface)
            : base("RHO", rhoInterface)
        {
        }

        protected override void Initialize()
        {
            m_RmsEvmLimit = (IDoubleParameter)m_Dict["RMS EVM Limit"];
            m_PeakEvmLimit = (IDoubleParameter)m_Dict["Peak EVM Limit"];
            m_RhoLimit = (IDoubleParameter)m_Dict["Rho (Composite) Limit"];
            m_PeakCdeLimit = (IRelativeAmplitudeParameter)m_Dict["Peak CDE Limit"];
            m_TimingErrorLimit = (ITimeParameter)m_Dict["Timing Error Limit"];
            m_PhaseErrorLimit = (IDoubleParameter)m_Dict["Phase Error Limit"];
        }

        public override void SetupToMac()
        {
            // The constructor only accepts a CdmaRhoInterface, so this conversion yields the same
            // object with its rho-specific type.
            CdmaRhoInterface macInterface = m_MacInterface as CdmaRhoInterface;
            // Base selects the downlink settings. Every other RadioDevice value is treated as
            // uplink.
            bool isBase = m_ParentMode.RadioDevice == BriroDor.Types.RadioDevice.Base;

            macInterface.CdmaRhoRmsEvmLimit = m_RmsEvmLimit.Value;
            macInterface.CdmaRhoPeakEvmLimit = m_PeakEvmLimit.Value;
            macInterface.CdmaRhoRhoLimit = m_RhoLimit.Value;
            macInterface.CdmaRhoPeakCdeLimit = m_PeakCdeLimit.Value;
            macInterface.CdmaRhoTimingErrorLimit = m_TimingErrorLimit.Value;
            macInterface.CdmaRhoPhaseErrorLimit = m_PhaseErrorLimit.Value;

            if (isBase == true)
                macInterface.CdmaRhoRadioLink = "cdma2kDownlink";
            else
                macInterface.CdmaRhoRadioLink = "cdma2kUplink";

            macInterface.CdmaRhoTotalNumSlots = 1;
            macInterface.CdmaRhoDemodFlowMode = Cdma2kDemodCommon.DemodFlowModeType.EntireAnalysisInterval;

            // Uses the same 7 versus 5 values that CdmaRhoMaxSpreadingCodeLevel returns.
            if (isBase == true)
                macInterface.CdmaRhoCodeLevelForPkCDE = 7;
            else
                macInterface.CdmaRhoCodeLevelForPkCDE = 5;

             
            // The chip rate frequency is narrowed from its parameter value to float.
            macInterface.CdmaRhoSignalChipRate = (float)((IFrequencyParameter)m_Dict["Chip Rate"]).Value;
            bool rc1Rc2 = true;
            BriroDor.Measurements.Cdma2kRho.RadioConfig UI_RadioConfig = (BriroDor.Measurements.Cdma2kRho.RadioConfig)DDUtil.ExtractEnumVal(m_Dict, "Radio Config");
            // Only RadioConfig1 turns the RC1/RC2 state off. Every other configuration sets it
            // true, and the initial true is always overwritten.
            rc1Rc2 = (UI_RadioConfig == BriroDor.Measurements.Cdma2kRho.RadioConfig.RadioConfig1) ? false : true;
            macInterface.CdmaRhoRc1Rc2State = rc1Rc2;

            BriroDor.Measurements.Cdma2kRho.SpectrumType spectralInversion = (BriroDor.Measurements.Cdma2kRho.SpectrumType)((IEnumParameter)m_Dict["Spectrum Inversion"]).Value;
            // The interface flag is set true when the selected spectrum type is NORMAL and false
            // for any other value.
            macInterface.CdmaRhoSpectralInversion = ((spectralInversion == BriroDor.Measurements.Cdma2kRho.SpectrumType.NORMAL) ? true : false);
            macInterface.CdmaRhoUseMultiChannelEstimator = ((IBooleanParameter)m_Dict["Multi Channel Estimator"]).Value;
            macInterface.CdmaRhoEvmIncludingIQOffset = ((IBooleanParameter)m_Dict["EVM Result I/Q Offset Limit"]).Value;

            int pCGOffset = 0;
            int pCGInterval = 1;

            macInterface.CdmaRhoDemodAnalysisPCGInterval = pCGInterval;
            macInterface.CdmaRhoDemodAnalysisPCGOffset = pCGOffset;

            // The maximum level is 7 for Base and 5 otherwise.
            int maxCodelevel = CdmaRhoMaxSpreadingCodeLevel(isBase);
            macInterface.CdmaRhoMaximumCodeLevel = maxCodelevel;

            // The minimum level is 2 for Base and 1 otherwise. It is written to the downlink or
            // uplink property to match, and the other property is left untouched.
            int minCodelevel = CdmaRhoMinSpreadingCodeLevel(isBase);
            if (isBase == true)
                macInterface.CdmaRhoMinimumCodeLevelDownlink = minCodelevel;
            else
                macInterface.CdmaRhoMinimumCodeLevelUplink = minCodelevel;

            // Auto selects active-ID mode 0 and does not write the threshold. Manual selects mode
            // 2 and passes the threshold in dB, narrowed to float.
            if (((IBooleanParameter)m_Dict["Active Set Threshold Auto"]).Value == true)
                macInterface.CdmaRhoActiveIDMode = 0;
            else
            {
                macInterface.CdmaRhoActiveIDMode = 2;
                macInterface.CdmaRhoActiveIDPowerThresholdInDB = (float)((IRelativeAmplitudeParameter)m_Dict["Active Set Threshold"]).Value;
            }
            macInterface.CdmaRhoAlpha = (float)((IDoubleParameter)m_Dict["Alpha"]).Value;

            // Pre-frequency estimation is only ever switched on here, for non-Base devices. For
            // Base the interface keeps its existing value.
            if (isBase == false)
                macInterface.CdmaRhoDoPreFrequencyEstimationFlag = true;

            macInterface.CdmaRhoPnOffset = ((IIntParameter)m_Dict["PN Offset"]).Value;
            // Base writes the sync type's integer enum value. Non-Base writes the long code mask
            // instead, so each path leaves the other setting as it was.
            if (isBase == true)
                macInterface.CdmaRhoSyncModeSelectionDownlink = (int)((IEnumParameter)m_Dict["Sync Type"]).Value;
            else
                macInterface.CdmaRhoLongCodeMaskMs = ((IDoubleParameter)m_Dict["Long Code Mask"]).Value;
        }

        /// <summary>
        /// Returns the top spreading code level for the link direction: 7 for Base and 5 otherwise.
        /// </summary>
        private int CdmaRhoMaxSpreadingCodeLevel(bool isBase)
        {
            if (isBase == true)
                return 7;
            else
                return 5;
        }

        /// <summary>
        /// Returns the lowest spreading code level for the link direction: 2 for Base and 1
        /// otherwise.
        /// </summary>
        private int CdmaRhoMinSpreadingCodeLevel(bool isBase)
        {
            if (isBase == true)
                return 2;
            else
                return 1;
        }
    }
}
