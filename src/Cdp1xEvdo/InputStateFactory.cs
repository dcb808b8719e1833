/*
 * Builds the settings for a code-domain measurement and binds them to SCPI commands. The
 * constructor stores a platform Hashtable and creates one parameter object per setting.
 * DoInitialize then gives each setting its key, limits, default and display text, and
 * SetupScpiCommand registers command paths under a node chosen by the caller. The order matters:
 * DoInitialize sets properties on every field without null checks, so each field must already
 * exist, and SCPI registration must see the center-frequency object that DoInitialize may have
 * replaced. The platform table supplies the frequency limits, a center-frequency default and the
 * info-bandwidth step table, and each entry is unboxed as a double or cast to double[].
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Data;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    ///<summary>
    ///Provides the input state for the measurement
    ///</summary>
    [DesignerCategory("")]
    public class InputStateFactory : StateFactoryBase
    {
        // settings
        private IFrequencyParameter m_InfoBw;
        /// <summary>
        /// Holds either an InputFreqSetParameter, which keeps a separate frequency parameter for
        /// each signal input, or a plain FrequencyParameter when DoInitialize takes its fallback
        /// path. Both DoInitialize and SetupScpiCommand branch on which of the two it is.
        /// </summary>
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;

        /// <summary>
        /// Configured like m_MeasType but with a different enum. In SetupScpiCommand only
        /// m_MeasType gets a command.
        /// </summary>
        private IEnumParameter m_MeasType;
        private IEnumParameter m_OldMeasType;
        private IEnumParameter m_ChannelType;
        private IIntParameter m_WalshCodeNum;
        private IEnumParameter m_IQBranch;
        private IIntParameter m_CaptureInterval;
        private IIntParameter m_MeasInterval;
        private IIntParameter m_MeasOffset;
        private IIntParameter m_PNOffset;
        private IIntParameter m_SyncStartSlot;
        private IEnumParameter m_DataModScheme;
        private IIntParameter m_PreambleLength;        
        private IEnumParameter m_ActiveDataChannel;
        private IBooleanParameter m_DemodBitsTriState;

        private IEnumParameter m_Spcetrum;
        private IDoubleParameter m_ActiveSetThreshold;
        private IDoubleParameter m_FilterAlpha;
        private IFrequencyParameter m_ChipRate;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGainState;
        private IBooleanParameter m_SyncStartFlag;
        private IBooleanParameter m_PreambleSetFlag;
        private IBooleanParameter m_ActiveSetFlag;
        private IEnumParameter m_PackedMode;
        private IEnumParameter m_MacPosition;
        private IBooleanParameter m_codeDomainComposite;

        private IDoubleParameter m_sampleRate;
        private IBooleanParameter m_adcDitherState;

        /// <summary>
        /// Platform description passed to the constructor. DoInitialize reads limits and defaults
        /// from it by string key, so it has to be stored before the center-frequency factory call
        /// and before Initialize.
        /// </summary>
        private Hashtable m_Platform;

        /// <summary>
        /// measNode is the SCPI node placed after ":CALCulate:" and "[:SENSe]:" when commands are
        /// registered. The base class receives the fixed name "InputStateFactory".
        /// </summary>
        public InputStateFactory(Hashtable platform, string measNode)
            : base("InputStateFactory")
        {
            DoInputStateFactory(platform, measNode);
        }

        /// <summary>
        /// Creates every parameter, configures them, then registers their commands. Each step
        /// depends on the one before it.
        /// </summary>
        private void DoInputStateFactory(Hashtable platform, string measNode)
        {
            // Stored first because the center-frequency factory below and DoInitialize both read
            // it.
            m_Platform = platform;

            // required for infobw array trace
            this.m_InfoBw = new FrequencyParameter();

            #region state
            // The field has no initializer and this method is called only from the constructor, so
            // this branch always runs. The factory receives the SCPI root, the suffix and a key,
            // and DoInitialize later checks the type of the object it returns.
            if (m_CenterFreq == null)
            {
                // see if freq in assembly
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_Platform, "Cdma1xevCdp:CF");
            }
            // The remaining parameters are created unconfigured and DoInitialize fills in their
            // properties. Adding a setting therefore needs a creation line here, an init block in
            // DoInitialize and, if it is controllable remotely, a registration in
            // SetupScpiCommand.
            m_adcDitherState = new BooleanParameter();
            m_CenterFreqStep = new FrequencyParameter();
            m_CenterFreqStepState = new BooleanParameter();
            this.m_InternalPreamp = new BooleanParameter();
            this.m_InternalPreampBand = new EnumParameter<PreampBand>(false, null);
            this.m_MeasType = new EnumParameter<MeasResultsType>(true, null);
            this.m_OldMeasType = new EnumParameter<OldMeasResultsType>(true, null);
            this.m_ChannelType = new EnumParameter<BurstType>(true, null);
            this.m_WalshCodeNum = new IntParameter();
            this.m_IQBranch = new EnumParameter<IQBranch>(true, null);
            this.m_CaptureInterval = new IntParameter();
            this.m_MeasInterval = new IntParameter();
            this.m_MeasOffset = new IntParameter();
            this.m_PNOffset = new IntParameter();
            this.m_SyncStartSlot = new IntParameter();
            this.m_DataModScheme = new EnumParameter<DataModSchemeType>(true, null);
            this.m_PreambleLength = new IntParameter();
            this.m_ActiveDataChannel = new EnumParameter<ActiveDataChannel>(true, null);
            this.m_DemodBitsTriState = new BooleanParameter();
            this.m_Spcetrum = new EnumParameter<Spectrum>(true, null);
            this.m_ActiveDataChannel = new EnumParameter<ActiveDataChannel>(true, null);
            this.m_ActiveSetThreshold = new DoubleParameter();
            this.m_FilterAlpha = new DoubleParameter();
            this.m_ChipRate = new FrequencyParameter();
            this.m_IFGainAuto = new BooleanParameter();
            this.m_IFGainState = new BooleanParameter();
            this.m_SyncStartFlag = new BooleanParameter();
            this.m_PreambleSetFlag = new BooleanParameter();
            this.m_ActiveSetFlag = new BooleanParameter();
            this.m_PackedMode = new EnumParameter<PackedMode>(true, null);
            this.m_MacPosition = new EnumParameter<MacPosition>(true, null);
            this.m_codeDomainComposite = new BooleanParameter();
            this.m_sampleRate = new DoubleParameter();
            #endregion state

            // Must follow the creation of every field, because DoInitialize writes properties on
            // each of them directly.
            this.Initialize();

            // Runs last so that registration binds the final m_CenterFreq object and uses the keys
            // and limits already set.
            SetupScpiCommand(measNode);
        }

        /// <summary>
        /// Thin wrapper. All the property setup lives in DoInitialize.
        /// </summary>
        void Initialize()
        {

            DoInitialize();
        }

        /// <summary>
        /// Sets key, limits, default, formatting, step behaviour and save/recall mode for each
        /// parameter. Every block ends with Value equal to DefaultValue, so a new state starts at
        /// its defaults.
        /// </summary>
        private void DoInitialize()
        {
            #region state init

            // These four settings go to whatever object the factory returned. On the fallback path
            // below that object is replaced, so they are set again there.
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;

            // An InputFreqSetParameter gets defaults and limits for each input separately. RF
            // primary starts at 1 GHz within the platform's FreqMin to FreqMax, while baseband IQ
            // takes its default and range from the three Bbiq entries.
            InputFreqSetParameter freqSetParam = m_CenterFreq as InputFreqSetParameter;
            if (freqSetParam != null)
            {
                IFrequencyParameter instrumentFreqParam = freqSetParam.GetFreqParm(SignalInput.RfPrimary);
                instrumentFreqParam.DefaultValue = 1.0E+9;
                instrumentFreqParam.Value = instrumentFreqParam.DefaultValue;
                // Each platform value is unboxed. A missing key yields null and a value that is
                // not a boxed double cannot be unboxed, and either case throws. The Hashtable must
                // therefore carry FreqMax and FreqMin, plus BbiqCFDefault, BbiqFreqMin and
                // BbiqFreqMax on this path or CFDefault on the fallback path.
                instrumentFreqParam.MaxValue = (double)m_Platform["FreqMax"];
                instrumentFreqParam.MinValue = (double)m_Platform["FreqMin"];

                IFrequencyParameter bbiqFreqParam = freqSetParam.GetFreqParm(SignalInput.BbIq);
                bbiqFreqParam.DefaultValue = (double)m_Platform["BbiqCFDefault"];
                bbiqFreqParam.Value = bbiqFreqParam.DefaultValue;
                bbiqFreqParam.MinValue = (double)m_Platform["BbiqFreqMin"];
                bbiqFreqParam.MaxValue = (double)m_Platform["BbiqFreqMax"];
            }
            else
            {
                // Fallback path. A new FrequencyParameter replaces whatever the factory returned.
                // It takes its default from CFDefault instead of a fixed 1 GHz and is saved and
                // recalled as state.
                m_CenterFreq = new FrequencyParameter();
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_Platform["FreqMax"];
                m_CenterFreq.MinValue = (double)m_Platform["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_Platform["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                m_CenterFreq.SaveRecallType = SCPISaveRecallType.AsState;
                m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            }

            // ADC dither starts on. Only its key and default are set, and SetupScpiCommand
            // registers no command for it.
            m_adcDitherState.Key = "EVDO Cdp AdcDitherState";
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            // The step spans 0 to 10 GHz with a 1.25 MHz default. Accuracy ends up as Fixed(0),
            // because the later assignment in this block replaces the Complex(11, 0) set first.
            m_CenterFreqStep.Key = "Center Frequency Step";
            m_CenterFreqStep.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFreqStep.FormatString = "{0:A11}Hz";
            m_CenterFreqStep.FormattedValue = "10.000 MHz";
            m_CenterFreqStep.MaxValue = 1.0E10;
            m_CenterFreqStep.MinValue = 0;
            m_CenterFreqStep.DefaultValue = 1.250E+6;
            m_CenterFreqStep.Value = m_CenterFreqStep.DefaultValue;
            m_CenterFreqStep.DisplayName = "CF Step";
            m_CenterFreqStep.Accuracy = AccuracyFactory.Fixed(0);

            // The step state starts on. Like the step value, SetupScpiCommand gives it no command.
            m_CenterFreqStepState.Key = "Center Frequency Step State";
            m_CenterFreqStepState.FormattedValue = "On";
            m_CenterFreqStepState.DefaultValue = true;
            m_CenterFreqStepState.Value = true;

            #region Internal Preamp
            // The preamp starts off. Unlike the other parameters here, whose DisabledErrorMessage
            // is empty, its message is looked up from the shared common resources.
            m_InternalPreamp.Key = "Internal Preamp";
            m_InternalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.EnablePreamp);
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;

            // The band enum gets a Low member and a Full member, and Low is the default and
            // starting value.
            m_InternalPreampBand.Key = "Internal Preamp Band";
            (m_InternalPreampBand as EnumParameter<PreampBand>).Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            (m_InternalPreampBand as EnumParameter<PreampBand>).Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = PreampBand.Low;
            #endregion Internal Preamp

            #region InfoBw
            m_InfoBw.Key = "InfoBw";
            m_InfoBw.FormatString = "{0:A5}Hz";
            // The upper bound comes from the platform through InfoBwUtils, while the lower bound
            // is fixed at 1 kHz.
            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform);
            m_InfoBw.MinValue = 1000.0; // don't really know limits, so leaving it at 1kHz

            m_InfoBw.DefaultValue = 1.5e6;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            // A single ExplicitSequenceProvider over the platform's RbwFlattopTable serves as step
            // provider, knob provider and entry quantizer. Stepping, turning the knob and typed
            // entry therefore all use the same table. The entry must be a double[], or the cast
            // throws.
            IAutoStepping infoStepping = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_Platform["RbwFlattopTable"]));
            m_InfoBw.StepProvider = (INumericStepProvider)infoStepping;
            m_InfoBw.RpgProvider = (INumericStepProvider)infoStepping;
            m_InfoBw.EntryQuantizer = (INumericQuantizationProvider)infoStepping;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_InfoBw.DisplayName = SoftpanelResources.InfoBw;
            #endregion InfoBw

            // The enum settings from here on share one pattern: an empty DisabledErrorMessage, no
            // FormatProvider, save/recall as state, WrapAround on, and a starting value equal to
            // the default.
            m_MeasType.DefaultValue = MeasResultsType.RelativeLog; // Log Vs Symbol
            m_MeasType.DisabledErrorMessage = "";
            m_MeasType.FormatProvider = null;
            m_MeasType.Key = "MeasType";
            m_MeasType.SaveRecallType = SCPISaveRecallType.AsState;
            m_MeasType.Value = MeasResultsType.RelativeLog; // Log Vs Symbol
            m_MeasType.WrapAround = true;

            m_OldMeasType.DefaultValue = OldMeasResultsType.Rel;                
            m_OldMeasType.DisabledErrorMessage = "";
            m_OldMeasType.FormatProvider = null;
            m_OldMeasType.Key = "OldMeasType";
            m_OldMeasType.SaveRecallType = SCPISaveRecallType.AsState;            
            m_OldMeasType.Value = OldMeasResultsType.Rel;
            m_OldMeasType.WrapAround = true;

            m_ChannelType.DefaultValue = BurstType.Pilot;
            m_ChannelType.DisabledErrorMessage = "";
            m_ChannelType.FormatProvider = null;
            m_ChannelType.Key = "ChannelType";
            m_ChannelType.SaveRecallType = SCPISaveRecallType.AsState;
            m_ChannelType.Value = BurstType.Pilot;
            m_ChannelType.WrapAround = true;

            // Walsh code is an integer from 0 to 31, moved by 1 from both the step keys and the
            // knob. No entry quantizer is attached, and it is not marked for save/recall as state.
            m_WalshCodeNum.DisabledErrorMessage = "";
            m_WalshCodeNum.EntryQuantizer = null;
            m_WalshCodeNum.FormatString = "{0:D}";
            m_WalshCodeNum.FormattedValue = "0";
            m_WalshCodeNum.Key = "WalshCodeNum";            
            m_WalshCodeNum.MaxValue = 31;
            m_WalshCodeNum.MinValue = 0;
            m_WalshCodeNum.DefaultValue = 0;
            m_WalshCodeNum.Value = 0;
            m_WalshCodeNum.StepProvider = new ConstantStepProvider(1.0);
            m_WalshCodeNum.RpgProvider = new ConstantStepProvider(1.0);
            m_WalshCodeNum.DisplayName = "Walsh Code";

            m_IQBranch.DefaultValue = IQBranch.IPH;
            m_IQBranch.DisabledErrorMessage = "";
            m_IQBranch.FormatProvider = null;
            m_IQBranch.Key = "IQBranch";
            m_IQBranch.SaveRecallType = SCPISaveRecallType.AsState;            
            m_IQBranch.Value = IQBranch.IPH;
            m_IQBranch.WrapAround = true;

            m_CaptureInterval.DisabledErrorMessage = "";
            m_CaptureInterval.EntryQuantizer = null;
            m_CaptureInterval.FormatString = "{0:D}";
            m_CaptureInterval.FormattedValue = "0";
            m_CaptureInterval.Key = "CaptureInterval";
            // Capture interval and measurement interval share the range of 1 to 32 slots, with 16
            // as the default. Only the measurement interval is marked to save and recall as state.
            m_CaptureInterval.MaxValue = 32;
            m_CaptureInterval.MinValue = 1;
            m_CaptureInterval.DefaultValue = 16;
            m_CaptureInterval.Value = 16;
            m_CaptureInterval.StepProvider = new ConstantStepProvider(1.0);
            m_CaptureInterval.RpgProvider = new ConstantStepProvider(1.0);
            m_CaptureInterval.DisplayName = "Capture Interval";
            m_CaptureInterval.FormattedValueSuffix = "slots";

            m_MeasInterval.DisabledErrorMessage = "";
            m_MeasInterval.EntryQuantizer = null;
            m_MeasInterval.FormatString = "{0:D}";
            m_MeasInterval.FormattedValue = "0";
            m_MeasInterval.Key = "MeasInterval";
            m_MeasInterval.MaxValue = 32;
            m_MeasInterval.MinValue = 1;
            m_MeasInterval.DefaultValue = 16;
            m_MeasInterval.Value = 16;
            m_MeasInterval.StepProvider = new ConstantStepProvider(1.0);
            m_MeasInterval.RpgProvider = new ConstantStepProvider(1.0);
            m_MeasInterval.DisplayName = "Meas Interval";
            m_MeasInterval.FormattedValueSuffix = "slots";
            m_MeasInterval.SaveRecallType = SCPISaveRecallType.AsState;


            m_MeasOffset.DisabledErrorMessage = "";
            m_MeasOffset.EntryQuantizer = null;
            m_MeasOffset.FormatString = "{0:D}";
            m_MeasOffset.FormattedValue = "0";
            m_MeasOffset.Key = "MeasOffset";
            // Offset range is 0 to 31 slots, starting at 0 and stepping by 1.
            m_MeasOffset.MaxValue = 31;
            m_MeasOffset.MinValue = 0;
            m_MeasOffset.DefaultValue = 0;
            m_MeasOffset.Value = 0;
            m_MeasOffset.StepProvider = new ConstantStepProvider(1.0);
            m_MeasOffset.RpgProvider = new ConstantStepProvider(1.0);
            m_MeasOffset.DisplayName = "Meas Offset";
            m_MeasOffset.FormattedValueSuffix = "slots";
            m_MeasOffset.SaveRecallType = SCPISaveRecallType.AsState;

            m_PNOffset.DisabledErrorMessage = "";
            m_PNOffset.EntryQuantizer = null;
            m_PNOffset.FormatString = "{0:D}";
            m_PNOffset.FormattedValue = "0";
            m_PNOffset.Key = "PNOffset";
            // The suffix labels the value in units of 64 chips, so the top value 511 displays as
            // 511 ×64 chips, which is 32704 chips.
            m_PNOffset.MaxValue = 511;
            m_PNOffset.MinValue = 0;
            m_PNOffset.DefaultValue = 0;
            m_PNOffset.Value = 0;
            m_PNOffset.StepProvider = new ConstantStepProvider(1.0);
            m_PNOffset.RpgProvider = new ConstantStepProvider(1.0);
            m_PNOffset.DisplayName = "Pn Offset";
            m_PNOffset.FormattedValueSuffix = "×64 chips";
            m_PNOffset.SaveRecallType = SCPISaveRecallType.AsState;

            m_SyncStartSlot.DisabledErrorMessage = "";
            m_SyncStartSlot.EntryQuantizer = null;
            m_SyncStartSlot.FormatString = "{0:D}";
            m_SyncStartSlot.FormattedValue = "0";
            m_SyncStartSlot.Key = "SyncStartSlot";
            // Sync slot runs from 0 to 15. On the SCPI tree it sits beside SyncStartFlag, which is
            // bound to [:BTS]:SSLot[:STATe] and starts false.
            m_SyncStartSlot.MaxValue = 15;
            m_SyncStartSlot.MinValue = 0;
            m_SyncStartSlot.DefaultValue = 0;
            m_SyncStartSlot.Value = 0;
            m_SyncStartSlot.StepProvider = new ConstantStepProvider(1.0);
            m_SyncStartSlot.RpgProvider = new ConstantStepProvider(1.0);
            m_SyncStartSlot.DisplayName = "Sync Slot";
            m_SyncStartSlot.FormattedValueSuffix = "slots";
            m_SyncStartSlot.SaveRecallType = SCPISaveRecallType.AsState;

            m_SyncStartFlag.DisabledErrorMessage = "";
            m_SyncStartFlag.FormatProvider = null;
            m_SyncStartFlag.FormattedValue = "Off";
            m_SyncStartFlag.Key = "SyncStartFlag";
            m_SyncStartFlag.DefaultValue = false;
            m_SyncStartFlag.Value = false;
            m_SyncStartFlag.SaveRecallType = SCPISaveRecallType.AsState;

            // Bound to [:BTS]:PREamble:LENGth:AUTO beside the preamble length, and starts true.
            // ActiveSetFlag below follows the same pattern with the ASET:THReshold:AUTO command.
            m_PreambleSetFlag.DisabledErrorMessage = "";
            m_PreambleSetFlag.FormatProvider = null;
            m_PreambleSetFlag.FormattedValue = "Off";
            m_PreambleSetFlag.Key = "PreambleSetFlag";
            m_PreambleSetFlag.DefaultValue = true;
            m_PreambleSetFlag.Value = true;
            m_PreambleSetFlag.SaveRecallType = SCPISaveRecallType.AsState;

            m_ActiveSetFlag.DisabledErrorMessage = "";
            m_ActiveSetFlag.FormatProvider = null;
            m_ActiveSetFlag.FormattedValue = "Off";
            m_ActiveSetFlag.Key = "ActiveSetFlag";
            m_ActiveSetFlag.DefaultValue = true;
            m_ActiveSetFlag.Value = true;
            m_ActiveSetFlag.SaveRecallType = SCPISaveRecallType.AsState;

            m_DataModScheme.DefaultValue = DataModSchemeType.Auto;
            m_DataModScheme.DisabledErrorMessage = "";
            m_DataModScheme.FormatProvider = null;
            m_DataModScheme.Key = "DataModScheme";
            m_DataModScheme.SaveRecallType = SCPISaveRecallType.AsState;
            m_DataModScheme.Value = DataModSchemeType.Auto;
            m_DataModScheme.WrapAround = true;

            m_PreambleLength.DisabledErrorMessage = "";
            m_PreambleLength.EntryQuantizer = null;
            m_PreambleLength.FormatString = "{0:D}";
            m_PreambleLength.FormattedValue = "0";
            m_PreambleLength.Key = "PreambleLength";
            // Preamble length spans 0 to 1024 chips, starts at 0 and steps by 1.
            m_PreambleLength.MaxValue = 1024;
            m_PreambleLength.MinValue = 0;
            m_PreambleLength.DefaultValue = 0;
            m_PreambleLength.Value = 0;
            m_PreambleLength.StepProvider = new ConstantStepProvider(1.0);
            m_PreambleLength.RpgProvider = new ConstantStepProvider(1.0);
            m_PreambleLength.DisplayName = "Preamble Len";
            m_PreambleLength.FormattedValueSuffix = "chips";

            m_ActiveDataChannel.DefaultValue = ActiveDataChannel.Auto;
            m_ActiveDataChannel.DisabledErrorMessage = "";
            m_ActiveDataChannel.FormatProvider = null;
            m_ActiveDataChannel.Key = "ActiveDataChannel";
            m_ActiveDataChannel.SaveRecallType = SCPISaveRecallType.AsState;
            m_ActiveDataChannel.Value = ActiveDataChannel.Auto;
            m_ActiveDataChannel.WrapAround = true;

            m_DemodBitsTriState.DefaultValue = true;
            m_DemodBitsTriState.DisabledErrorMessage = "";
            m_DemodBitsTriState.FormatProvider = null;
            m_DemodBitsTriState.Key = "DemodBitsTriState";
            m_DemodBitsTriState.SaveRecallType = SCPISaveRecallType.AsState;
            m_DemodBitsTriState.Value = true;
            m_DemodBitsTriState.WrapAround = true;

            m_Spcetrum.DefaultValue = Spectrum.Normal; //As normal
            m_Spcetrum.DisabledErrorMessage = "";
            m_Spcetrum.FormatProvider = null;
            m_Spcetrum.Key = "Spcetrum";
            m_Spcetrum.SaveRecallType = SCPISaveRecallType.AsState;
            m_Spcetrum.Value = Spectrum.Normal; //As normal
            m_Spcetrum.WrapAround = true;

            m_ActiveSetThreshold.DefaultValue = 0.0;
            m_ActiveSetThreshold.DisabledErrorMessage = "";
            m_ActiveSetThreshold.EntryQuantizer = null;
            m_ActiveSetThreshold.FormatString = "{0:A5}";
            m_ActiveSetThreshold.FormattedValue = "1.000";
            // The threshold lies from -100 to 0 dB with a default of 0. The step provider moves 1
            // dB, the knob provider moves 5 dB, and values use two-decimal accuracy.
            m_ActiveSetThreshold.MaxValue = 0.0;
            m_ActiveSetThreshold.MinValue = -100.0;
            m_ActiveSetThreshold.Key = "ActiveSetThreshold";
            m_ActiveSetThreshold.RpgTicksPerRevolution = 1;
            m_ActiveSetThreshold.Value = 0.0;
            m_ActiveSetThreshold.Accuracy = AccuracyFactory.Fixed(2);
            m_ActiveSetThreshold.RpgProvider = new ConstantStepProvider(5);
            m_ActiveSetThreshold.StepProvider = new ConstantStepProvider(1.0);
            m_ActiveSetThreshold.DisplayName = "Active Set Th";
            m_ActiveSetThreshold.FormattedValueSuffix = "dB";

            m_FilterAlpha.DefaultValue = 0.15;
            m_FilterAlpha.DisabledErrorMessage = "";
            m_FilterAlpha.EntryQuantizer = null;
            m_FilterAlpha.FormatString = "{0:F5}";
            m_FilterAlpha.FormattedValue = "1.00";
            // Alpha is limited to 0.05 to 0.2 with a default of 0.15. It has no step or knob
            // provider set here and uses two-decimal accuracy.
            m_FilterAlpha.MaxValue = 0.2;
            m_FilterAlpha.MinValue = 0.05;
            m_FilterAlpha.Key = "FilterAlpha";
            m_FilterAlpha.RpgTicksPerRevolution = 1;
            m_FilterAlpha.Value = 0.15;
            m_FilterAlpha.Accuracy = AccuracyFactory.Fixed(2);
            m_FilterAlpha.DisplayName = "Filter Alpha";
            m_FilterAlpha.FormattedValueSuffix = "";

            m_ChipRate.DisabledErrorMessage = "";
            m_ChipRate.EntryQuantizer = null;
            m_ChipRate.FormatString = "{0:A7} Hz";
            m_ChipRate.Key = "ChipRate";
            // The limits are the 1.2288 MHz default plus or minus 10%: 1.2288 × 0.9 = 1.10592 MHz
            // and 1.2288 × 1.1 = 1.35168 MHz. Step and knob both move 1 kHz.
            m_ChipRate.MaxValue = 1.35168E+6;
            m_ChipRate.MinValue = 1.10592E+6;
            m_ChipRate.DefaultValue = 1.2288E+6;
            m_ChipRate.Value = 1.2288E+6;
            m_ChipRate.Accuracy = AccuracyFactory.Fixed(0);
            m_ChipRate.RpgProvider = new ConstantStepProvider(1.0E3);
            m_ChipRate.StepProvider = new ConstantStepProvider(1.0E3);
            m_ChipRate.DisplayName = "Chip Rate";

            // Both IF gain settings start false. Their commands are registered only when
            // IoUtils.IFGainIsAvailable is true.
            m_IFGainAuto.DisabledErrorMessage = "";
            m_IFGainAuto.FormatProvider = null;
            m_IFGainAuto.FormattedValue = "On";
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = false;

            m_IFGainState.DisabledErrorMessage = "";
            m_IFGainState.FormatProvider = null;
            m_IFGainState.FormattedValue = "Off";
            m_IFGainState.Key = "IFGain";
            m_IFGainState.DefaultValue = false;
            m_IFGainState.Value = false;

            // Packed mode starts at OFF and MAC position at FULL. Both follow the shared enum
            // pattern above.
            m_PackedMode.DefaultValue = PackedMode.OFF;
            m_PackedMode.DisabledErrorMessage = "";
            m_PackedMode.FormatProvider = null;
            m_PackedMode.Key = "PackedMode";
            m_PackedMode.SaveRecallType = SCPISaveRecallType.AsState;
            m_PackedMode.Value = PackedMode.OFF;
            m_PackedMode.WrapAround = true;

            m_MacPosition.DefaultValue = MacPosition.FULL;
            m_MacPosition.DisabledErrorMessage = "";
            m_MacPosition.FormatProvider = null;
            m_MacPosition.Key = "MacPosition";
            m_MacPosition.SaveRecallType = SCPISaveRecallType.AsState;
            m_MacPosition.Value = MacPosition.FULL;
            m_MacPosition.WrapAround = true;

            // Only the key is set for this flag. Its other properties keep the values a new
            // BooleanParameter has, and no command is registered for it.
            m_codeDomainComposite.Key = "CodeDomainComposite";

            m_sampleRate.Key = "SampleRate";
            // NaN is accepted as a value. The default is 7.5e6, which is also the starting value,
            // and it is saved and recalled as state.
            m_sampleRate.NanAllowed = true;
            m_sampleRate.DefaultValue = 7.5E+6;
            m_sampleRate.Value = m_sampleRate.DefaultValue;
            m_sampleRate.SaveRecallType = SCPISaveRecallType.AsState;
            #endregion state init
        }

        // set up scpi
        private void SetupScpiCommand(string node)
        {
            // Calculation settings go under the :CALCulate root and capture settings under the
            // [:SENSe] root. For example, with node "X", m_MeasType is bound to
            // ":CALCulate:X:BTS:TYPE" with the alias ":CALCulate:X:TYPE".
            string calcSetRoot = ":CALCulate:" + node;
            string measSetRoot = "[:SENSe]:" + node;

            // Each :CALCulate command is registered with :BTS in its path, and again as an alias
            // without it. The [:SENSe] commands instead write [:BTS] as an optional node within a
            // single path.
            this.SetScpiCommand(this.m_MeasType, calcSetRoot + ":BTS:TYPE");
            this.SetScpiCommandAlias(this.m_MeasType, calcSetRoot + ":TYPE");

            this.SetScpiCommand(this.m_ChannelType, calcSetRoot + ":BTS:CHANnel:TYPE");
            this.SetScpiCommandAlias(this.m_ChannelType, calcSetRoot + ":CHANnel:TYPE");

            this.SetScpiCommand(this.m_WalshCodeNum, calcSetRoot + ":BTS:WCODe[:NUMBer]");
            this.SetScpiCommandAlias(this.m_WalshCodeNum, calcSetRoot + ":WCODe[:NUMBer]");

            this.SetScpiCommand(this.m_IQBranch, calcSetRoot + ":BTS:AXIS");
            this.SetScpiCommandAlias(this.m_IQBranch, calcSetRoot + ":AXIS");

            this.SetScpiCommand(this.m_MeasInterval, calcSetRoot + ":BTS:SWEep:TIME");
            this.SetScpiCommandAlias(this.m_MeasInterval, calcSetRoot + ":SWEep:TIME");

            this.SetScpiCommand(this.m_MeasOffset, calcSetRoot + ":BTS:SWEep:OFFSet");
            this.SetScpiCommandAlias(this.m_MeasOffset, calcSetRoot + ":SWEep:OFFSet");

            // The [:SENSe] settings from here on are registered once, with no alias.
            this.SetScpiCommand(this.m_PNOffset, measSetRoot + "[:BTS]:PNOFfset");

            this.SetScpiCommand(this.m_SyncStartSlot, measSetRoot + "[:BTS]:SSLot:NUMBer");

            this.SetScpiCommand(this.m_SyncStartFlag, measSetRoot + "[:BTS]:SSLot[:STATe]");

            this.SetScpiCommand(this.m_DataModScheme, calcSetRoot + ":BTS:TYPE:DATA");
            this.SetScpiCommandAlias(this.m_DataModScheme, calcSetRoot + ":TYPE:DATA");

            this.SetScpiCommand(this.m_PreambleLength, measSetRoot + "[:BTS]:PREamble:LENGth");

            this.SetScpiCommand(this.m_PreambleSetFlag, measSetRoot + "[:BTS]:PREamble:LENGth:AUTO");

            this.SetScpiCommand(this.m_ActiveDataChannel, measSetRoot + "[:BTS]:ACODe");

            this.SetScpiCommand(this.m_CaptureInterval, measSetRoot + "[:BTS]:CAPTure:TIME");

            this.SetScpiCommand(this.m_DemodBitsTriState, calcSetRoot + ":BTS:DBITs:TSTate");
            this.SetScpiCommandAlias(this.m_DemodBitsTriState, calcSetRoot + ":DBITs:TSTate");

            this.SetScpiCommand(this.m_Spcetrum, measSetRoot + "[:BTS]:SPECtrum");

            this.SetScpiCommand(this.m_ActiveSetThreshold, calcSetRoot + ":BTS:ASET:THReshold");
            this.SetScpiCommandAlias(this.m_ActiveSetThreshold, calcSetRoot + ":ASET:THReshold");

            this.SetScpiCommand(this.m_ActiveSetFlag, calcSetRoot + ":BTS:ASET:THReshold:AUTO");
            this.SetScpiCommandAlias(this.m_ActiveSetFlag, calcSetRoot + ":ASET:THReshold:AUTO");

            this.SetScpiCommand(this.m_FilterAlpha, measSetRoot + "[:BTS]:ALPHa");

            this.SetScpiCommand(this.m_ChipRate, measSetRoot + "[:BTS]:CRATe");

            // On hardware where IoUtils.IFGainIsAvailable is false, the two IF gain parameters
            // still exist and are initialized but have no command.
            if (IoUtils.IFGainIsAvailable)
            {
                this.SetScpiCommand(this.m_IFGainAuto, measSetRoot + "[:BTS]:IF:GAIN:AUTO[:STATe]");

                this.SetScpiCommand(this.m_IFGainState, measSetRoot + "[:BTS]:IF:GAIN[:STATe]");
            }

            this.SetScpiCommand(this.m_PackedMode, calcSetRoot + ":BTS:PACKed");
            this.SetScpiCommandAlias(this.m_PackedMode, calcSetRoot + ":PACKed");

            this.SetScpiCommand(this.m_MacPosition, measSetRoot + "[:BTS]:MACPosition");


            // The cast decides between two paths. An InputFreqSetParameter registers its own
            // commands for each input through _scpiExtender, while a plain parameter is bound
            // directly to [:SENSe]:FREQuency:CENTer.
            InputFreqSetParameter freqSetParam = m_CenterFreq as InputFreqSetParameter;
            if (freqSetParam != null)
            {
                freqSetParam.CreateScpi(this._scpiExtender);
            }
            else
            {
                this.SetScpiCommand(this.m_CenterFreq, "[:SENSe]:FREQuency:CENTer", true, true);
            }
        }
    }
}
