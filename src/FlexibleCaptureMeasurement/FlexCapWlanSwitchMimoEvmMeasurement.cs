/*
 * Pushes WLAN EVM settings from the measurement's dictionary m_Dict onto a MIMO EVM sequencer
 * interface before a flexible-capture run. The constructor hands the base class the "EVMM" name
 * and the MAC interface, and keeps a WLAN-typed reference to that same interface. SetupToMac
 * chooses one of two parameter sets from the radio standard: 802.11b fills the DSSS fields, and
 * every other standard fills the OFDM and MIMO fields. Both paths then write the EVM, frequency,
 * IQ and clock limits, and the spectral flatness limits taken from the application's "FLAT"
 * dictionary. Initialize does nothing, so every setting reaches the interface only through
 * SetupToMac.
 */
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

using BriroDor.Vsa.HardwareExtensions.Interfaces;

using BriroDor.Application;
using Agilent.SAPhysics.Interfaces;
using Agilent.TMFrameworkInternal.DataAnalysis;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// FlexCap WLAN switch MIMO EVM measurement class
    /// </summary>
    internal class FlexCapWlanSwitchMimoEvmMeasurement : FlexCapLeasedMeasurementBase
    {
        #region WLANSwitchMeas plugin implementation
        /// <summary>
        /// Typed reference to the interface passed to the constructor. Every value SetupToMac
        /// writes goes through it, so it must point to the same object the base class drives.
        /// </summary>
        private MAC.Sequencer.WlanSwitchMimoEvmInterface m_wlanInterface;

        /// <summary>
        /// "EVMM" goes to the base class together with the untyped interface. The cast below throws
        /// InvalidCastException when a different MeasInterfaceBase subtype is passed, so a wrong
        /// interface fails at construction and not later during setup.
        /// </summary>
        public FlexCapWlanSwitchMimoEvmMeasurement(MAC.Sequencer.MeasInterfaceBase macInterface) : base("EVMM", macInterface)
        {
            m_wlanInterface = (MAC.Sequencer.WlanSwitchMimoEvmInterface) macInterface;
        }

        /// <summary>
        /// Empty override; no state is prepared here, and all interface fields are written in
        /// SetupToMac.
        /// </summary>
        protected override void Initialize()
        {
            return;
        }

        /// <summary>
        /// Reads every value from m_Dict when it is called, so it must run after the dictionary
        /// holds the wanted settings. Fields that belong to the standard not chosen are left
        /// untouched and keep whatever values they held before.
        /// </summary>
        public override void SetupToMac()
        {
            // Read once before the branch and used only by the OFDM switch; the DSSS path reads
            // the same key again.
            Measurements.WlanEvm.ModFormatType modFormat = (Measurements.WlanEvm.ModFormatType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.ModFormat);
            m_wlanInterface.RadioStandard = (Types.WLANRadioStandard)DDUtil.ExtractEnumVal(m_Dict, "WLANRadioStd");

            // Every standard other than IEEE802_11b, not only the OFDM ones, takes this branch.
            if (m_wlanInterface.RadioStandard != Types.WLANRadioStandard.IEEE802_11b)
            {
                m_wlanInterface.OFDMResultLengthAuto = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.ResultLengthInAuto);
                m_wlanInterface.OFDMMaximumResultLength = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.MaxResultLength);
                m_wlanInterface.OFDMResLenIn = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.ResultLengthIn);
                m_wlanInterface.OFDMMeasOffset = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.MeasOffset);
                m_wlanInterface.OFDMFFTLength = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.FFTLength);
                m_wlanInterface.OFDMFromHTSIG = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.FromHtSig);
                // The dictionary double is narrowed to float, so precision beyond float is lost.
                // The same holds for every (float) cast in this method.
                m_wlanInterface.OFDMGuardIntervalLength = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.GuardIntervalDouble);
                m_wlanInterface.OFDMGuardIntervalSel = (int)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.GuardIntervalSel);

                // Maps the format onto three interface fields: an auto flag, an index In, and a
                // selector Sel. Explicit formats set auto false, Sel 1 and In 0 to 5 in the order
                // BPSK, QPSK, QAM16, QAM64, QAM256, QAM1024; for example QAM64 gives auto false,
                // In 3, Sel 1. AUTO and any value with no case here, such as a DSSS format like
                // BAKER1, fall to default: auto true, In 0, Sel 0.
                switch (modFormat)
                {
                    case Measurements.WlanEvm.ModFormatType.AUTO:
                    default:
                        m_wlanInterface.OFDMDataModAuto = true;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 0;
                        break;
                    case Measurements.WlanEvm.ModFormatType.BPSK:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.QPSK:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 1;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.QAM16:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 2;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.QAM64:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 3;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.QAM256:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 4;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.QAM1024:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 5;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    // SIG is the only case that keeps auto true while choosing a selector other
                    // than 0. It sets Sel 2 and leaves In at 0.
                    case Measurements.WlanEvm.ModFormatType.SIG:
                        m_wlanInterface.OFDMDataModAuto = true;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 2;
                        break;
                }

                m_wlanInterface.OFDMEqTraining = (int)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.EqTraining);
                // The bool is turned into an inverted selector: auto true gives 0 and auto false
                // gives 1.
                m_wlanInterface.OFDMSymTimeAdjSel = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.SymbolTimeAdjustAuto) == true ? 0 : 1;
                m_wlanInterface.OFDMSymTimeAdj = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.SymbolTimeAdjust);
                m_wlanInterface.OFDMSyncType = (int)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.SyncTrainingSeq);
                m_wlanInterface.OFDMIQNormalize = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.IQNormalize);
                m_wlanInterface.OFDMIQCompensation = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.IQCompensation);
                Measurements.WlanEvm.SpectrumType mirrorFreq = (Measurements.WlanEvm.SpectrumType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.MirrorFreq);
                // True only when the stored spectrum type equals NORMAL; any other SpectrumType
                // value gives false. The DSSS branch uses the same mapping.
                m_wlanInterface.OFDMMirrorFreq = mirrorFreq != Measurements.WlanEvm.SpectrumType.NORMAL ? false : true;
                m_wlanInterface.OFDMSubcarrierSel = (int)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.SubCarrierSel);
                m_wlanInterface.OFDMSubcarrierIndex = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.SubCarrierNum);
                m_wlanInterface.OFDMSubcarrierSpacing = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.SubCarrierSpacing);
                m_wlanInterface.OFDMTrkAmp = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.TrkAmplitude);
                m_wlanInterface.OFDMTrkPhase = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.TrkPhase);
                m_wlanInterface.OFDMTrkTiming = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.TrkTiming);
                // Tracking mode and MIMO matrix type are written only on this non-802.11b path, so
                // an 802.11b setup leaves their previous values in place.
                m_wlanInterface.OFDM11AcTrkMode = (int)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.TrkMode);
                m_wlanInterface.MimoMatrixType = (int)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.MimoMatrixType);
                
            }
            else
            {
                // 802.11b path: only DSSS fields are set here, and none of the OFDM or MIMO fields
                // above are written.
                m_wlanInterface.DSSSChipRate = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.ChipRate);
                m_wlanInterface.DSSSClockAdjust = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.ClockAdjust);
                m_wlanInterface.DSSSEqFilt = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.EqFilterState);
                m_wlanInterface.DSSSEqFiltAlpha = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.EqFilterAlpha);
                m_wlanInterface.DSSSEqFiltLen = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.EqFiltLen);
                m_wlanInterface.DSSSMeasInterval = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.MeasInterval);
                // MeasOffset is the same dictionary key the OFDM branch uses, so both standards
                // share one stored offset value. IQNormalize, MirrorFreq and the result-length
                // keys are shared the same way.
                m_wlanInterface.DSSSMeasOffset = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.MeasOffset);
                m_wlanInterface.DSSSIQNormalize = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.IQNormalize);

                Measurements.WlanEvm.SpectrumType mirrorFreq = (Measurements.WlanEvm.SpectrumType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.MirrorFreq);
                m_wlanInterface.DSSSMirrorFreq = mirrorFreq != Measurements.WlanEvm.SpectrumType.NORMAL ? false : true;
                m_wlanInterface.DSSSResLenIn = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.ResultLengthIn);
                m_wlanInterface.DSSSResLenMax = DDUtil.ExtractIntVal(m_Dict, Measurements.WlanEvm.NameStrings.MaxResultLength);
                // The if/else below only copies this bool, so DSSSResultLengthAuto ends up equal
                // to resLenAuto in both cases.
                bool resLenAuto = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.ResultLengthInAuto);
                if (resLenAuto == true)
                {
                    m_wlanInterface.DSSSResultLengthAuto = true;
                }
                else
                {
                    m_wlanInterface.DSSSResultLengthAuto = false;
                }
                m_wlanInterface.DSSSTrkPhase = DDUtil.ExtractBoolVal(m_Dict, Measurements.WlanEvm.NameStrings.TrackPhase);
                // The three enums are cast straight from the stored numeric value to the handler's
                // enum types. This depends on the dictionary enums using the same numbering as
                // DescrType, MeasFilterType and RefFilterType.
                m_wlanInterface.DSSSDescramble = (Keysight.SA.Data.WlanModAccuracyBebopHandler.DescrType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.Descramble);
                m_wlanInterface.DSSSMeasFilter = (Keysight.SA.Data.WlanModAccuracyBebopHandler.MeasFilterType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.MeasFilterType);
                m_wlanInterface.DSSSRefFilter = (Keysight.SA.Data.WlanModAccuracyBebopHandler.RefFilterType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.RefFilterType);

                // Re-reads the format instead of reusing modFormat; the value is the same since
                // nothing writes m_Dict in between. AUTO and any unlisted value, such as an OFDM
                // format like QAM64, fall to default: auto on, with BARKER1 written as the format
                // input.
                switch ((Measurements.WlanEvm.ModFormatType)DDUtil.ExtractEnumVal(m_Dict, Measurements.WlanEvm.NameStrings.ModFormat))
                {
                    case Measurements.WlanEvm.ModFormatType.AUTO:
                    default:
                        m_wlanInterface.DSSSDataModAuto = true;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.BARKER1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.BAKER1:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.BARKER1;
                        break;
                    case Measurements.WlanEvm.ModFormatType.BAKER2:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.BARKER2;
                        break;
                    // CCK11 maps to CCK5_5or11, while CCK5_5 below maps to the CCK5_5or11_CE
                    // variant. Swapping the two would change which DSSS format the analyzer is
                    // told to expect.
                    case Measurements.WlanEvm.ModFormatType.CCK11:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.CCK5_5or11;
                        break;
                    case Measurements.WlanEvm.ModFormatType.CCK5_5:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.CCK5_5or11_CE;
                        break;
                    case Measurements.WlanEvm.ModFormatType.PBCC5_5:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.PBCC5_5;
                        break;
                    case Measurements.WlanEvm.ModFormatType.PBCC11:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.PBCC11;
                        break;
                    case Measurements.WlanEvm.ModFormatType.PBCC22:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.PBCC22;
                        break;
                    case Measurements.WlanEvm.ModFormatType.PBCC33:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = Keysight.SA.Physics.ModAccuracyBebopHandler.DSSSDataModFormat.PBCC33;
                        break;
                }
            }

            // From here on, limits are written for both standards, whichever branch ran above.
            // OFDM rate and coding-rate limits are therefore also sent during 802.11b setups.
            m_wlanInterface.LimitOFDMRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitOFDMRmsEvm);
            m_wlanInterface.Limit6MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit6MRmsEvm);
            m_wlanInterface.Limit9MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit9MRmsEvm);
            m_wlanInterface.Limit12MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit12MRmsEvm);
            m_wlanInterface.Limit18MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit18MRmsEvm);
            m_wlanInterface.Limit24MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit24MRmsEvm);
            m_wlanInterface.Limit36MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit36MRmsEvm);
            m_wlanInterface.Limit48MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit48MRmsEvm);
            m_wlanInterface.Limit54MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit54MRmsEvm);
            m_wlanInterface.LimitFreqError = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitFreqError);
            m_wlanInterface.LimitIQOffset = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitIQOffset);
            m_wlanInterface.LimitBpskR1B2RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitBpskR1B2RmsEvm);
            m_wlanInterface.LimitQpskR1B2RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitQpskR1B2RmsEvm);
            m_wlanInterface.LimitQpskR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitQpskR3B4RmsEvm);
            m_wlanInterface.Limit16QamR1B2RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit16QamR1B2RmsEvm);
            m_wlanInterface.Limit16QamR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit16QamR3B4RmsEvm);
            m_wlanInterface.Limit64QamR2B3RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit64QamR2B3RmsEvm);
            m_wlanInterface.Limit64QamR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit64QamR3B4RmsEvm);
            m_wlanInterface.Limit64QamR5B6RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit64QamR5B6RmsEvm);
            m_wlanInterface.Limit256QamR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit256QamR3B4RmsEvm);
            m_wlanInterface.Limit256QamR5B6RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.Limit256QamR5B6RmsEvm);
            m_wlanInterface.LimitRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitRmsEvm);
            m_wlanInterface.LimitChipsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitChipsEvm);
            m_wlanInterface.LimitRfCarrSuppress = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitRfCarrSuppress);
            // Limit checking is switched on unconditionally; no dictionary value controls it.
            m_wlanInterface.WLANEvmLimitOn = true;
            // The symbol clock and chip clock error limits both read the single LimitClockError
            // key, so they always receive the same value.
            m_wlanInterface.LimitSymbolClockError = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitClockError);
            m_wlanInterface.LimitChipClockError = (float)DDUtil.ExtractDoubleVal(m_Dict, Measurements.WlanEvm.NameStrings.LimitClockError);

            // The flatness limits come from the separate "FLAT" dictionary held in the parent mode
            // application's data dictionary, not from m_Dict. Changes to the flatness settings
            // there therefore also change the limits pushed to this EVM interface.
            DataDictionary ddFlatness = ((IDataContainer)m_ParentMode.App).DataDictionary.SafeGet<DataDictionary>("FLAT");

            // The A and B upper and lower flatness limits are copied as floats, one pair each,
            // with no check here that upper exceeds lower.
            m_wlanInterface.UpperLimitA = (float)DDUtil.ExtractDoubleVal(ddFlatness, Measurements.SpectralFlatness.NameStrings.UpperLimitA);
            m_wlanInterface.LowerLimitA = (float)DDUtil.ExtractDoubleVal(ddFlatness, Measurements.SpectralFlatness.NameStrings.LowerLimitA);
            m_wlanInterface.UpperLimitB = (float)DDUtil.ExtractDoubleVal(ddFlatness, Measurements.SpectralFlatness.NameStrings.UpperLimitB);
            m_wlanInterface.LowerLimitB = (float)DDUtil.ExtractDoubleVal(ddFlatness, Measurements.SpectralFlatness.NameStrings.LowerLimitB);
        }
        #endregion
    }
}
