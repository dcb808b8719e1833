/*
 * Builds the configurable sense-side settings of an LTE-Advanced EVM measurement as parameter
 * objects, each bound to a key, a default, a save/recall category and usually a SCPI command
 * through the base class's SetScpiCommand. Everything is created once in the constructor, which
 * reads counts and per-index downlink or uplink flags from the supplied ResultHelper to size and
 * seed the result-enable arrays. The static CreateBoolParamArray helper builds those arrays with a
 * shared per-element display name. A few parameters change how they are exposed depending on
 * IFPathStateHelpers.IsIFGainOffsetAvailable or on MeasurementBase.IsWpfPresentation().
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.MAC.MiscEnums;
using BriroDor.Measurements.LteAdv;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.LteAdvEvm {
    /// <summary>
    /// Holds no logic beyond construction; the fields below are assigned only in the constructor
    /// and are never reassigned in this class.
    /// </summary>
    public class SenseStateFactory : StateFactoryBase {
        private IIntParameter m_avgNumber;
        private IBooleanParameter m_avgState;
        private IEnumParameter m_avgType;
        private IEnumParameter m_avgMode;
        private IEnumParameter m_selectedComponentCarrier;
        private IBooleanParameterArray m_sammGeneralCategoryEnableArray;
        private IBooleanParameterArray m_sammGeneralMeasEnableArray;
        private IBooleanParameterArray m_dlResultSelectionArray;
        private IBooleanParameterArray m_ulResultSelectionArray;
        private IEnumParameter m_copyToParameterSet;
        private IEnumParameter m_presetView;
        private IEnumParameter m_ccForAllTraces;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private IFrequencyParameter _rfbwCenter;
        private IBooleanParameter m_isSimulatingVsa;
        private IBooleanParameter m_isRangeInDbmTouched;
        private IBooleanParameter m_ifGainAuto;
        private IBooleanParameter m_ifGainState;
        private IBooleanParameter m_isPlayOn;
        private IEnumParameter m_ifGainLevel;
        private IRelativeAmplitudeParameter m_ifGainValue;
        private ImmediateAction m_storeEqChanFreqResp;
        private ImmediateAction m_logRangeInfoList;
        private IFrequencyParameter m_inputSpan;
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;
        private IEnumParameter _autoRangeForCC;
        private IEnumParameter m_IfPathSelectionScheme;
        private IEnumParameter m_acquisitionMode;
        private IFrequencyParameter m_aggregatedBW;
        private IBooleanParameter m_aggregatedBWMode;
        private IBooleanParameter m_showBWPanel;
        private IBooleanParameterArray _NBIoTsammGeneralMeasEnableArray;
        private IBooleanParameter m_NBIoTMeasureEnabled;

        /// <summary>
        /// results is dereferenced for ResultCount, DownlinkResultCount, UplinkResultCount and
        /// per-index queries, so a null argument fails during construction.
        /// </summary>
        public SenseStateFactory(ResultHelper results)
            : base("SenseStateFactory") {
            // Shared prefix for the measurement's own commands, so rootScpi + ":AVERage:COUNt"
            // becomes "[:SENSe]:EVM:AVERage:COUNt". The bracketed node is optional in SCPI.
            // Diagnostic, display, memory and plain frequency commands below use their own roots
            // instead.
            const string rootScpi = "[:SENSe]:EVM";

            // Averaging count is limited to 1 through 10000 and defaults to 10; unlike several
            // later parameters, its Value is not set explicitly here.
            m_avgNumber = new IntParameter();
            m_avgNumber.Key = "LteAdvEvmNumberOfAverages";
            m_avgNumber.DefaultValue = 10;
            m_avgNumber.DisplayName = SoftpanelResources.AverageNumber;
            m_avgNumber.MinValue = 1;
            m_avgNumber.MaxValue = 10000;
            m_avgNumber.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_avgNumber, rootScpi + ":AVERage:COUNt");

            m_avgState = new BooleanParameter();
            m_avgState.Key = "LteAdvEvmAvgEnable";
            m_avgState.DefaultValue = false;
            m_avgState.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_avgState, rootScpi + ":AVERage[:STATe]");

            m_avgType = new EnumParameter<AvgType>();
            m_avgType.Key = NameStringNewMeas.AvgType;
            m_avgType.DefaultValue = AvgType.RMS;
            m_avgType.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_avgType, rootScpi + ":AVERage:TYPE");

            m_avgMode = new EnumParameter<AvgMode>();
            m_avgMode.Key = NameStringNewMeas.AvgMode;
            m_avgMode.DefaultValue = AvgMode.Exponential;
            m_avgMode.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_avgMode, rootScpi + ":AVERage:TCONtrol");

            // Value is copied from DefaultValue so the parameter starts at CC0 without waiting for
            // a preset.
            m_selectedComponentCarrier = new EnumParameter<LteAdvComponentCarrier>();
            m_selectedComponentCarrier.Key = "LteAdvEvmSelectedComponentCarrier";
            m_selectedComponentCarrier.DefaultValue = LteAdvComponentCarrier.CC0;
            m_selectedComponentCarrier.Value = m_selectedComponentCarrier.DefaultValue;
            m_selectedComponentCarrier.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_selectedComponentCarrier, rootScpi + ":SELected");

            m_isSimulatingVsa = new BooleanParameter();
            m_isSimulatingVsa.Key = "IsSimulatingVsa";
            m_isSimulatingVsa.DefaultValue = false;
            m_isSimulatingVsa.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_isSimulatingVsa, ":DIAGnostic:EVM:SVSa");

            // Gets only a key, a default and a save category; no SCPI command or dictionary entry
            // is attached here.
            m_isRangeInDbmTouched = new BooleanParameter();
            m_isRangeInDbmTouched.Key = "IsRangeInDbmTouched";
            m_isRangeInDbmTouched.DefaultValue = false;
            m_isRangeInDbmTouched.SaveRecallType = SaveRecallType.MeasDependent;
            // The two immediate actions are registered in DataDictionary under string keys, so
            // other code must use these exact strings, including the "LogRangInfoList" spelling,
            // which differs from the field name.
            m_storeEqChanFreqResp = new ImmediateAction();
            DataDictionary.Add("StoreEqChanFreqResp", m_storeEqChanFreqResp);
            SetScpiCommand(m_storeEqChanFreqResp, ":MEMory:EVM:STORe:ECFResponse");
            m_logRangeInfoList = new ImmediateAction();
            DataDictionary.Add("LogRangInfoList", m_logRangeInfoList);
            SetScpiCommand(m_logRangeInfoList, ":DIAGnostic:EVM:STORe:RANGes");

            // Fixed at five category flags, all defaulting to true. The ModeDependent category set
            // next replaces the MeasDependent one that CreateBoolParamArray assigns.
            m_sammGeneralCategoryEnableArray = CreateBoolParamArray(
                "LteAdvEvmSammGeneralCategoryEnable", " SAMM General Category Display Enable",
                5, true);
            m_sammGeneralCategoryEnableArray.SaveRecallType = SaveRecallType.ModeDependent;

            // One flag per result. Every element starts with a default of true from the helper,
            // then the loop replaces each element's DefaultValue with IsDownlinkResult(i).
            m_sammGeneralMeasEnableArray = CreateBoolParamArray(
                "LteAdvEvmSammGeneralMeasEnable", "Dummy", results.ResultCount, true);
            m_sammGeneralMeasEnableArray.SaveRecallType = SaveRecallType.ModeDependent;

            // Example: with four results where only index 3 is uplink, the defaults become true,
            // true, true, false. Only DefaultValue is rewritten, not Value.
            for (int i = 0; i < results.ResultCount; i++) {
                m_sammGeneralMeasEnableArray[i].DefaultValue = results.IsDownlinkResult(i);
            }

            // The downlink and uplink selection arrays are sized from separate counts and keep the
            // helper's all-true defaults; a count of zero yields an empty array.
            m_dlResultSelectionArray = CreateBoolParamArray("LteAdvEvmDlResultSelectionArray", "DL Result Output Selection", results.DownlinkResultCount, true);
            m_dlResultSelectionArray.SaveRecallType = SaveRecallType.ModeDependent;

            m_ulResultSelectionArray = CreateBoolParamArray("LteAdvEvmUlResultSelectionArray", "Uplink Result Output Selection", results.UplinkResultCount, true);
            m_ulResultSelectionArray.SaveRecallType = SaveRecallType.ModeDependent;

            // Defaults to copying to all carriers, and the parameter starts disabled because
            // Enabled is taken from DefaultEnableState, which is false.
            m_copyToParameterSet = new EnumParameter<LteAdvExtendedCarrier>();
            m_copyToParameterSet.Key = "EvmCopyToComponentCarrier";
            m_copyToParameterSet.DefaultValue = LteAdvExtendedCarrier.All;
            m_copyToParameterSet.Value = m_copyToParameterSet.DefaultValue;
            m_copyToParameterSet.DefaultEnableState = false;
            m_copyToParameterSet.Enabled = m_copyToParameterSet.DefaultEnableState;
            m_copyToParameterSet.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_copyToParameterSet, rootScpi + ":COPY");

            // NeverSaved, so the chosen view preset is not stored with saved state.
            m_presetView = new EnumParameter<ViewPresets>();
            m_presetView.Key = "DemodLTEPresetView";
            m_presetView.DefaultValue = ViewPresets.Basic;
            m_presetView.Value = m_presetView.DefaultValue;
            m_presetView.SaveRecallType = SaveRecallType.NeverSaved;
            SetScpiCommand(m_presetView, ":DISPlay:EVM:VIEW:PRESet", true, false);

            // The same carrier selection is also exposed through a second WINDow-based command,
            // but only when IsWpfPresentation() returns true; otherwise only the TRACe form is
            // registered.
            m_ccForAllTraces = new EnumParameter<LteAdvComponentCarrier>();
            m_ccForAllTraces.Key = "CcForAllTraces";
            m_ccForAllTraces.DefaultValue = LteAdvComponentCarrier.CC0;
            m_ccForAllTraces.Value = m_ccForAllTraces.DefaultValue;
            m_ccForAllTraces.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_ccForAllTraces, ":DISPlay:EVM:TRACe<>:ALL:SELected", true, false);
            if (MeasurementBase.IsWpfPresentation()) {
                SetScpiCommandAlias(m_ccForAllTraces, ":DISPlay:EVM:WINDow<>:ALL:SELected", true, false);
            }

            // DisabledErrorMessage is loaded from the shared resources. The preamp state and band
            // commands come from ScpiStrings instead of literal strings.
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InternalPreampDisabled);
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);

            m_internalPreampBand = new EnumParameter<PreampBand>();
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.LowBand;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);

            // Has a key and a save category but no range, default or SCPI command here.
            _rfbwCenter = new FrequencyParameter();
            _rfbwCenter.Key = "LteAdvRFBWCenterFrequency";
            _rfbwCenter.SaveRecallType = SaveRecallType.NeverSaved;

            // The playback flag is NeverSaved and is controlled through a diagnostic recording
            // command.
            m_isPlayOn = new BooleanParameter();
            m_isPlayOn.Key = NameStringRecord.PlaybackOn;
            m_isPlayOn.DefaultValue = false;
            m_isPlayOn.Value = m_isPlayOn.DefaultValue;
            m_isPlayOn.SaveRecallType = SaveRecallType.NeverSaved;
            SetScpiCommand(m_isPlayOn, ":DIAGnostic:RECording:PLAYback:ENABle");

            // The four IF gain parameters get display names and defaults but no SCPI binding in
            // this constructor.
            m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = LteAdvEvmNameStrings.IfGainAuto;
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.DisplayName = "IF Gain Auto";
            m_ifGainAuto.Value = false;
            m_ifGainAuto.SaveRecallType = SaveRecallType.MeasDependent;

            m_ifGainState = new BooleanParameter();
            m_ifGainState.Key = LteAdvEvmNameStrings.IfGainBwcc;
            m_ifGainState.DefaultValue = false;
            m_ifGainState.DisplayName = "IF Gain";
            m_ifGainState.Value = false;
            m_ifGainState.SaveRecallType = SaveRecallType.MeasDependent;

            m_ifGainLevel = new EnumParameter<IfGainState>();
            m_ifGainLevel.Key = LteAdvEvmNameStrings.IfGainLevel;
            m_ifGainLevel.DefaultValue = IfGainState.Low;
            m_ifGainLevel.DisplayName = "IF Gain State";
            m_ifGainLevel.Value = IfGainState.Low;
            m_ifGainLevel.SaveRecallType = SaveRecallType.MeasDependent;
            // When the IF gain offset is not available, the Other member of the level enum is made
            // unselectable.
            if (!IFPathStateHelpers.IsIFGainOffsetAvailable) {
                m_ifGainLevel.GetEnumMemberInfo(IfGainState.Other).Enabled = false;
            }

            // The gain offset runs from -12 to 12 dB with zero decimal places; the chained
            // assignment sets both Value and DefaultValue to 0.
            m_ifGainValue = new RelativeAmplitudeParameter();
            m_ifGainValue.Key = LteAdvEvmNameStrings.IfGainValue;
            m_ifGainValue.FormatString = "{0:D}dB";
            m_ifGainValue.DisplayName = "IF Gain";
            m_ifGainValue.Accuracy = AccuracyFactory.Fixed(0);
            m_ifGainValue.MaxValue = 12;
            m_ifGainValue.MinValue = -12;
            m_ifGainValue.Value = m_ifGainValue.DefaultValue = 0;
            m_ifGainValue.SaveRecallType = SaveRecallType.MeasDependent;
            // Uses the same availability flag as the Other level, so the offset value is editable
            // only when Other can be chosen.
            m_ifGainValue.Enabled = IFPathStateHelpers.IsIFGainOffsetAvailable;

            // Span is limited to 1 kHz through 250 MHz and defaults to 6.144 MHz. Step keys follow
            // a 1-2-5 sequence, and the knob uses a three-digit step provider at 24 ticks per
            // revolution.
            m_inputSpan = new FrequencyParameter();
            m_inputSpan.Key = NameStringMeas.InputSpan;
            m_inputSpan.MinValue = 1000;
            m_inputSpan.MaxValue = 250000000;
            m_inputSpan.DefaultValue = 6144000;
            m_inputSpan.Value = m_inputSpan.DefaultValue;
            m_inputSpan.SaveRecallType = SaveRecallType.MeasDependent;
            m_inputSpan.Accuracy = AccuracyFactory.Relative(10);
            m_inputSpan.StepProvider = new OneTwoFiveStepProvider();
            m_inputSpan.RpgProvider = new DigitStepProvider(3);
            m_inputSpan.RpgTicksPerRevolution = 24;
            SetScpiCommand(m_inputSpan, "[:SENSe]:FREQuency:SPAN");

            // Start and stop are NeverSaved and have no limits here. They use 11-digit accuracy
            // and CFStepProvider, with the true argument selecting the knob variant and 48 knob
            // ticks per revolution.
            m_startFrequency = new FrequencyParameter();
            m_startFrequency.Key = NameStringNewMeas.StartFrequency;
            m_startFrequency.SaveRecallType = SaveRecallType.NeverSaved;
            m_startFrequency.Accuracy = AccuracyFactory.Complex(11);
            m_startFrequency.FormatString = "{0:A11}Hz";
            m_startFrequency.StepProvider = new VSA.CFStepProvider();
            m_startFrequency.RpgProvider = new VSA.CFStepProvider(true);
            m_startFrequency.RpgTicksPerRevolution = 48;
            SetScpiCommand(m_startFrequency, "[:SENSe]:FREQuency:STARt");

            m_stopFrequency = new FrequencyParameter();
            m_stopFrequency.Key = NameStringNewMeas.StopFrequency;
            m_stopFrequency.SaveRecallType = SaveRecallType.NeverSaved;
            m_stopFrequency.Accuracy = AccuracyFactory.Complex(11);
            m_stopFrequency.FormatString = "{0:A11}Hz";
            m_stopFrequency.StepProvider = new VSA.CFStepProvider();
            m_stopFrequency.RpgProvider = new VSA.CFStepProvider(true);
            m_stopFrequency.RpgTicksPerRevolution = 48;
            SetScpiCommand(m_stopFrequency, "[:SENSe]:FREQuency:STOP");

            // SetCarrierState with OnlyActiveCC limits the auto-range choice to active component
            // carriers, and the choice defaults to CC0.
            _autoRangeForCC = new EnumParameter<LteAdvExtendedCarrier>();
            _autoRangeForCC.Key = "Auto Range For CC";
            _autoRangeForCC.DefaultValue = LteAdvExtendedCarrier.CC0;
            _autoRangeForCC.Value = _autoRangeForCC.DefaultValue;
            _autoRangeForCC.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(_autoRangeForCC, rootScpi + ":RANGe:OPTimize");
            ComponentCarrierCommonDepInfo.SetCarrierState(_autoRangeForCC, CarrierState.OnlyActiveCC, true);

            // The IF path scheme defaults to the 20 MHz path and is reachable only through a
            // diagnostic command. Its save category is left unset here.
            m_IfPathSelectionScheme = new EnumParameter<IFPathSelectionScheme>();
            m_IfPathSelectionScheme.Key = "IfPathSelectionScheme";
            m_IfPathSelectionScheme.DefaultValue = IFPathSelectionScheme.IFPath20MHz;
            m_IfPathSelectionScheme.Value = IFPathSelectionScheme.IFPath20MHz;
            SetScpiCommand(m_IfPathSelectionScheme, ":DIAGnostic:EVM:IFPath");

            // Acquisition mode defaults to Sequenced and is saved per measurement.
            m_acquisitionMode = new EnumParameter<LteAdvAcquisitionMode>();
            m_acquisitionMode.Key = "LteAdvAcquisitionMode";
            m_acquisitionMode.DefaultValue = LteAdvAcquisitionMode.Sequenced;
            m_acquisitionMode.Value = m_acquisitionMode.DefaultValue;
            m_acquisitionMode.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_acquisitionMode, rootScpi + ":ACQuisition");

            // Aggregated bandwidth uses the same 1 kHz to 250 MHz limits and the same step setup
            // as the input span, but defaults to 5 MHz.
            m_aggregatedBW = new FrequencyParameter();
            m_aggregatedBW.Key = "LteAdvEvmAggregatedBW";
            m_aggregatedBW.MinValue = 1000;
            m_aggregatedBW.MaxValue = 250000000;
            m_aggregatedBW.DefaultValue = 5000000;
            m_aggregatedBW.Value = m_aggregatedBW.DefaultValue;
            m_aggregatedBW.SaveRecallType = SaveRecallType.MeasDependent;
            m_aggregatedBW.Accuracy = AccuracyFactory.Relative(10);
            m_aggregatedBW.StepProvider = new OneTwoFiveStepProvider();
            m_aggregatedBW.RpgProvider = new DigitStepProvider(3);
            m_aggregatedBW.RpgTicksPerRevolution = 24;
            SetScpiCommand(m_aggregatedBW, rootScpi + ":ABW");

            // The aggregated bandwidth auto mode starts on (true) and is bound to the ":ABW:AUTO"
            // command under the measurement root.
            m_aggregatedBWMode = new BooleanParameter();
            m_aggregatedBWMode.Key = "LteAdvEvmAggregatedBWMode";
            m_aggregatedBWMode.DefaultValue = true;
            m_aggregatedBWMode.Value = m_aggregatedBWMode.DefaultValue;
            m_aggregatedBWMode.SaveRecallType = SaveRecallType.MeasDependent;
            SetScpiCommand(m_aggregatedBWMode, rootScpi + ":ABW:AUTO");

            // SaveRecallType.Always together with CustomerVisible = false keeps this diagnostic
            // bandwidth panel flag saved but hidden from the user.
            m_showBWPanel = new BooleanParameter();
            m_showBWPanel.Key = "ShowBWPanel";
            m_showBWPanel.DefaultValue = false;
            m_showBWPanel.Value = m_showBWPanel.DefaultValue;
            m_showBWPanel.SaveRecallType = SaveRecallType.Always;
            m_showBWPanel.CustomerVisible = false;
            SetScpiCommand(m_showBWPanel, ":DIAGnostic:EVM:SHOW:BANDwidth");

            // Built the same way as the general enable array, but each element's default comes
            // from IsNBIoTDownlinkResult(ii), so it is true only for NB-IoT downlink results.
            _NBIoTsammGeneralMeasEnableArray = CreateBoolParamArray("NBIoTSammGeneralMeasEnable", "Dummy", results.ResultCount, true);
            _NBIoTsammGeneralMeasEnableArray.SaveRecallType = SaveRecallType.ModeDependent;
            for (int ii = 0; ii < results.ResultCount; ii++) {
                _NBIoTsammGeneralMeasEnableArray[ii].DefaultValue = results.IsNBIoTDownlinkResult(ii);
            }

            // NB-IoT measurement starts enabled, is visible to the user, is not saved, and is
            // controlled through a diagnostic NIOT command.
            m_NBIoTMeasureEnabled = new BooleanParameter();
            m_NBIoTMeasureEnabled.Key = "NMeasureEnabled";
            m_NBIoTMeasureEnabled.DefaultValue = true;
            m_NBIoTMeasureEnabled.Value = m_NBIoTMeasureEnabled.DefaultValue;
            m_NBIoTMeasureEnabled.SaveRecallType = SaveRecallType.NeverSaved;
            m_NBIoTMeasureEnabled.CustomerVisible = true;
            SetScpiCommand(m_NBIoTMeasureEnabled, ":DIAGnostic:NIOT:EVM:MEASure:STATe");
        }

        /// <summary>
        /// Size is assigned before the loop, which both bounds the loop and provides the elements
        /// it indexes, so moving the loop above that assignment would leave it with nothing to
        /// label. DefaultValue is set once for the whole array, and every element gets the same
        /// dispKey as its display name. A size of 0 returns an empty array.
        /// </summary>
        public static IBooleanParameterArray CreateBoolParamArray(string key, string dispKey, int size, bool def) {
            IBooleanParameterArray paramArray = new BooleanParameterArray();
            paramArray.Key = key;
            paramArray.Size = size;
            paramArray.DefaultValue = def;
            // Every array starts as MeasDependent. Each caller in this constructor then overrides
            // that with ModeDependent.
            paramArray.SaveRecallType = SaveRecallType.MeasDependent;
            for (int i = 0; i < paramArray.Size; i++) {
                paramArray[i].DisplayName = dispKey;
            }

            return paramArray;
        }
    }
}
