/*
 * Builds the input settings of a code domain power measurement as parameter objects, each given
 * limits, defaults, display text and remote commands. The constructor passes a platform hashtable
 * to DoInputStateFactory, which creates each parameter field, then calls Initialize (through
 * DoInitialize) to fill in ranges and defaults, then SetupScpiCommand to attach SCPI headers. The
 * order matters: DoInitialize may replace the center frequency object, and SetupScpiCommand checks
 * that object's final type to decide how to bind it. The hashtable is kept in m_Platform and read
 * for frequency limits, defaults and the information bandwidth table.
 */
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Agilent.TMFramework.InstrumentIO;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BriroDor.Measurements.Cdp1xEvdo {
    /// <summary>
    /// Holds every input parameter as a private field and does all of its setup inside the
    /// constructor, so an instance is fully configured once construction returns. SetScpiCommand,
    /// SetScpiCommandAlias and _scpiExtender are not declared in this class and are inherited from
    /// the base, which also receives the name "InputStateFactory".
    /// </summary>
    [DesignerCategory("")]
    public class RLInputStateFactory : BriroDor.Application.StateFactoryBase {
        #region Variables

        /// <summary>
        /// Information bandwidth. Its step keys, knob turns and typed entries all draw on one
        /// sequence provider built in DoInitialize from the platform's flattop table, so all three
        /// snap to the same set of values.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_InfoBw;
        /// <summary>
        /// Starts out as the per-input frequency set made in DoInputStateFactory. DoInitialize
        /// swaps in a plain FrequencyParameter when the created object is not of that type, and
        /// SetupScpiCommand repeats the same type check to choose how to bind commands.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_CenterFreq;
        private Keysight.SA.Data.IFrequencyParameter m_CenterFreqStep;
        private Keysight.SA.Data.IBooleanParameter m_CenterFreqStepState;
        private Keysight.SA.Data.IBooleanParameter m_InternalPreamp;
        private Keysight.SA.Data.IEnumParameter m_InternalPreampBand;
        private Keysight.SA.Data.IEnumParameter m_MeasType;
        private Keysight.SA.Data.IIntParameter m_WalshCodeLength;
        private Keysight.SA.Data.IIntParameter m_WalshCodeNum;
        private Keysight.SA.Data.IEnumParameter m_IQBranch;
        private Keysight.SA.Data.IDoubleParameter m_MeasInterval;
        private Keysight.SA.Data.IDoubleParameter m_MeasOffset;
        private Keysight.SA.Data.IEnumParameter m_SyncType;
        /// <summary>
        /// Both long code masks are stored as doubles. The upper limit set in DoInitialize,
        /// 4398046511103, equals 2^42 − 1. A double holds every integer up to 2^53 exactly, so each
        /// whole value in this range survives storage without rounding.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_ILongCodeMask;
        private Keysight.SA.Data.IDoubleParameter m_QLongCodeMask;
        private Keysight.SA.Data.IEnumParameter m_ActiveCodeChannel;
        private Keysight.SA.Data.IBooleanParameter m_PilotRRIChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub01DRCChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub01ACKChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub01DataChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub23PilotChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub23DRCChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub23RRIChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub23ACKDSCChan;
        private Keysight.SA.Data.IBooleanParameter m_Sub23AuxPilotChan;
        /// <summary>
        /// Unlike the neighbouring channel switches, which are on/off flags, this one is an
        /// enumeration whose default is a predefined member.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_Sub23DataChan;
        private Keysight.SA.Data.IIntParameter m_SyncStartSlot;
        private Keysight.SA.Data.IBooleanParameter m_SyncStartFlag;
        private Keysight.SA.Data.IIntParameter m_CaptureInterval;
        private Keysight.SA.Data.IEnumParameter m_Spcetrum;
        private Keysight.SA.Data.IEnumParameter m_PackedMode;
        private Keysight.SA.Data.IDoubleParameter m_FilterAlpha;
        private Keysight.SA.Data.IFrequencyParameter m_ChipRate;
        private Keysight.SA.Data.IDoubleParameter m_ActiveSetThreshold;
        private Keysight.SA.Data.IEnumParameter m_FreqErrTolerance;
        private Keysight.SA.Data.IBooleanParameter m_FreqCompensation;
        private Keysight.SA.Data.IBooleanParameter m_PhaseCompensation;
        private Keysight.SA.Data.IBooleanParameter m_ActiveThresholdAuto;
        /// <summary>
        /// IF gain auto and IF gain state get SCPI commands only when IoUtils.IFGainIsAvailable is
        /// true at binding time. When it is false they still exist and carry their defaults, but
        /// they have no remote command.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_IFGainAuto;//RevF Preamp modification
        private Keysight.SA.Data.IBooleanParameter m_IFGainState;
        /// <summary>
        /// Accepts NaN, starts at 7.5e6 and is saved with the measurement. SetupScpiCommand
        /// attaches no command to it.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_sampleRate;//Support multi baseband method modify
        /// <summary>
        /// Defaults to on. Like the sample rate, it is given a key and a default but no SCPI
        /// command in this class.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_adcDitherState;//for adc Dither

        // A local reference to the application's original platform data.
        // Used to aid range wrappers for application-specific limits.
        private System.Collections.Hashtable m_Platform;
        #endregion

        #region Constructors
        /// <summary>
        /// Runs the whole create, initialize and bind sequence before returning. The platform table
        /// must already hold FreqMax, FreqMin, BbiqCFDefault, BbiqFreqMin and BbiqFreqMax as boxed
        /// doubles, and RbwFlattopTable as a double array. It also needs CFDefault when the
        /// fallback center frequency path is taken, because DoInitialize reads these keys.
        /// </summary>
        public RLInputStateFactory(System.Collections.Hashtable platform) :
            base("InputStateFactory") {
            this.DoInputStateFactory(platform);
        }
        #endregion

        #region Factory members
        // Creates the parameters, then sets their defaults and binds their SCPI commands.
        private void DoInputStateFactory(System.Collections.Hashtable platform) {
            // Stored before any parameter is built, because CreateInputFreqSetParameter below and
            // DoInitialize later both read limits and defaults from this table.
            m_Platform = platform;
            m_InfoBw = new Keysight.SA.Data.FrequencyParameter();
            // A new instance still has a null field here, so the set is always created on
            // construction, under the "[:SENSe]:FREQuency" root with the ":CENTer" leaf and the
            // "Cdma1xevCdp:CF" key.
            if (m_CenterFreq == null) {
                m_CenterFreq = Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_Platform, "Cdma1xevCdp:CF");
            }
            // The remaining parameters are only constructed here. Their keys, limits and defaults
            // stay unset until Initialize runs a few lines below, so nothing should read them
            // earlier.
            m_adcDitherState = new Keysight.SA.Data.BooleanParameter();
            m_CenterFreqStep = new Keysight.SA.Data.FrequencyParameter();
            m_CenterFreqStepState = new Keysight.SA.Data.BooleanParameter();
            m_InternalPreamp = new Keysight.SA.Data.BooleanParameter();
            m_InternalPreampBand = new Keysight.SA.Data.EnumParameter<BriroDor.Types.PreampBand>(false, null);
            m_MeasType = new Keysight.SA.Data.EnumParameter<RLMeasType>(true, null);
            m_WalshCodeLength = new Keysight.SA.Data.IntParameter();
            m_WalshCodeNum = new Keysight.SA.Data.IntParameter();
            m_IQBranch = new Keysight.SA.Data.EnumParameter<RLIQBranch>(true, null);
            m_MeasInterval = new Keysight.SA.Data.DoubleParameter();
            m_MeasOffset = new Keysight.SA.Data.DoubleParameter();
            m_SyncType = new Keysight.SA.Data.EnumParameter<RLSyncType>(true, null);
            m_ILongCodeMask = new Keysight.SA.Data.DoubleParameter();
            m_QLongCodeMask = new Keysight.SA.Data.DoubleParameter();
            m_ActiveCodeChannel = new Keysight.SA.Data.EnumParameter<RLActiveCodeChan>(true, null);
            m_PilotRRIChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub01DRCChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub01ACKChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub01DataChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub23RRIChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub23ACKDSCChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub23AuxPilotChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub23DataChan = new Keysight.SA.Data.EnumParameter<DataPreDefine>(true, null);
            m_Sub23PilotChan = new Keysight.SA.Data.BooleanParameter();
            m_Sub23DRCChan = new Keysight.SA.Data.BooleanParameter();
            m_SyncStartSlot = new Keysight.SA.Data.IntParameter();
            m_CaptureInterval = new Keysight.SA.Data.IntParameter();
            m_Spcetrum = new Keysight.SA.Data.EnumParameter<Spectrum>(true, null);
            m_PackedMode = new Keysight.SA.Data.EnumParameter<PackedMode>(true, null);
            m_FilterAlpha = new Keysight.SA.Data.DoubleParameter();
            m_ChipRate = new Keysight.SA.Data.FrequencyParameter();
            m_ActiveSetThreshold = new Keysight.SA.Data.DoubleParameter();
            m_FreqErrTolerance = new Keysight.SA.Data.EnumParameter<RLFreqTolerance>(true, null);
            m_FreqCompensation = new Keysight.SA.Data.BooleanParameter();
            m_PhaseCompensation = new Keysight.SA.Data.BooleanParameter();
            m_SyncStartFlag = new Keysight.SA.Data.BooleanParameter();
            m_ActiveThresholdAuto = new Keysight.SA.Data.BooleanParameter();
            m_IFGainAuto = new Keysight.SA.Data.BooleanParameter();
            m_IFGainState = new Keysight.SA.Data.BooleanParameter();
            m_sampleRate = new Keysight.SA.Data.DoubleParameter();
            // Initialize must come before SetupScpiCommand. Binding inspects the runtime type of
            // m_CenterFreq, and DoInitialize may replace that object. Reversing the calls would
            // bind commands to an object that is then thrown away.
            this.Initialize();
            this.SetupScpiCommand();
        }

        // Within a factory (InputStateFactory, DataStateFactory...) we define
        // two primary core methods: Initialize() and SetupScpiCommand().  Initialize()
        // is where we set the default values of our parameters; SetupScpiCommand()
        // is where we assign our parameters to their corresponding SCPI commands (both
        // 'long' and 'short').
        private void Initialize() {
            // Thin wrapper; every default, limit and display setting lives in DoInitialize.
            this.DoInitialize();
        }

        private void DoInitialize() {
            // These display settings go onto whatever object m_CenterFreq holds before the type
            // check. On the fallback path they are set again on the replacement object, because
            // the original is discarded.
            m_CenterFreq.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            m_CenterFreq.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            var freqSetParm = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;
            if (freqSetParm != null) {
                // The set keeps a separate frequency parameter for each signal input. The Main
                // entry gets a fixed 1 GHz default, while its minimum and maximum come from the
                // platform.
                var parm = freqSetParm.GetFreqParm(BriroDor.Types.SignalInput.Main);
                // Assign the defaults for the Main input
                parm.DefaultValue = 1000000000D;
                parm.Value = parm.DefaultValue;
                // Each cast unboxes a hashtable value, which in C# works only if the stored object
                // is a boxed double. A missing key yields null and throws NullReferenceException,
                // and a boxed float or int throws InvalidCastException, which would abort
                // construction.
                parm.MaxValue = (double)m_Platform["FreqMax"];
                parm.MinValue = (double)m_Platform["FreqMin"];
                // Inform the InputFreqSetParm of the BBIQ limits
                var bbiqParm = freqSetParm.GetFreqParm(BriroDor.Types.SignalInput.Bbiq);
                // The baseband I/Q input keeps its own default and limits, read from separate
                // platform keys, so they stay independent of the Main input values set above.
                bbiqParm.DefaultValue = (double)m_Platform["BbiqCFDefault"];
                bbiqParm.Value = bbiqParm.DefaultValue;
                bbiqParm.MinValue = (double)m_Platform["BbiqFreqMin"];
                bbiqParm.MaxValue = (double)m_Platform["BbiqFreqMax"];
            } else { // Fallback to the previous method
                // Reached only when the created object is not a per-input set. A single
                // FrequencyParameter replaces it, and its default comes from the platform's
                // CFDefault rather than the fixed 1 GHz used on the other path.
                m_CenterFreq = new Keysight.SA.Data.FrequencyParameter();
                m_CenterFreq.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_Platform["FreqMax"];
                m_CenterFreq.MinValue = (double)m_Platform["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_Platform["CFDefault"];
                // The value is copied from DefaultValue only after both limits are set, so the
                // parameter starts at the platform default and inside the platform range.
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                m_CenterFreq.SaveRecallType =
                    Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
                m_CenterFreq.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            }

            // ADC dither state: enabled by default. This block sets only a key and a default, with
            // no display name, range or save/recall type.
            m_adcDitherState.Key = "EVDO Cdp AdcDitherState";
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            // Center Frequency Step Default
            m_CenterFreqStep.Key = "Center Frequency Step";
            m_CenterFreqStep.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
            m_CenterFreqStep.FormatString = "{0:A11}Hz";
            m_CenterFreqStep.FormattedValue = "10.000 MHz";
            // The step may range from 0 Hz up to 10 GHz, and the default step is 5 MHz.
            m_CenterFreqStep.MaxValue = 10000000000;
            m_CenterFreqStep.MinValue = 0;
            m_CenterFreqStep.DefaultValue = 5000000;
            m_CenterFreqStep.Value = m_CenterFreqStep.DefaultValue;
            m_CenterFreqStep.DisplayName = "CF Step";
            m_CenterFreqStep.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);

            // Step state starts on, with its default and value both set to true.
            m_CenterFreqStepState.Key = "Center Frequency Step State";
            m_CenterFreqStepState.FormattedValue = "On";
            m_CenterFreqStepState.DefaultValue = true;
            m_CenterFreqStepState.Value = true;

            m_InternalPreamp.Key = "Internal Preamp";
            // The preamp gets its own disabled-state message from the common resources, unlike the
            // measurement settings below, which all share the help-context message.
            m_InternalPreamp.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.PreampInputModeChangeError);
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;

            m_InternalPreampBand.Key = "Internal Preamp Band";
            // Preamp band members are registered explicitly: Low carries the number 1 and Full
            // carries 2, each with its display and command text. The other enumerations in this
            // class are constructed with true as the first argument and get no members added here.
            m_InternalPreampBand.Members.Add(new Keysight.SA.Data.EnumMemberInfo(
                BriroDor.Types.PreampBand.Low,
                "Low",
                "LOW",
                1,
                true,
                true
            )
            );
            m_InternalPreampBand.Members.Add(new Keysight.SA.Data.EnumMemberInfo(
                BriroDor.Types.PreampBand.Full,
                "Full",
                "FULL",
                2,
                true,
                true
            )
            );
            m_InternalPreampBand.DefaultValue = BriroDor.Types.PreampBand.Low;
            m_InternalPreampBand.Value = BriroDor.Types.PreampBand.Low;


            m_InfoBw.Key = "InfoBw";
            m_InfoBw.FormatString = "{0:A5}Hz";
            // The upper bound is computed from the platform by InfoBwUtils.GetMaxInfoBW. The lower
            // bound is 1 kHz and the default 1.5 MHz, so the platform maximum must be at least 1.5
            // MHz for the default to fall within range.
            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform);
            m_InfoBw.MinValue = 1e3f;
            m_InfoBw.DefaultValue = 1.5e6;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            // Information Bandwidth Bounds
            var infoBwProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence((double[])m_Platform["RbwFlattopTable"]));

            // One provider instance serves stepping, knob turns and entry quantizing, so all three
            // use the single table read from RbwFlattopTable. Casting a missing key to double[]
            // gives null without throwing, so a missing table does not fail here.
            m_InfoBw.StepProvider = infoBwProvider;
            m_InfoBw.RpgProvider = infoBwProvider;
            m_InfoBw.EntryQuantizer = infoBwProvider;
            m_InfoBw.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            m_InfoBw.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.InfoBw;
            
            
            #region Custom Parameter
            // The measurement type defaults to Rel. Both DefaultValue and Value are set, so the
            // value starts at the default before any recall.
            m_MeasType.DefaultValue = RLMeasType.Rel;
            m_MeasType.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            // FormatProvider is cleared explicitly on each enumeration and flag parameter in this
            // section.
            m_MeasType.FormatProvider = ((System.IFormatProvider)null);
            m_MeasType.Key = "MeasType";
            m_MeasType.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_MeasType.Value = RLMeasType.Rel;
            m_MeasType.WrapAround = true;

            //ST2 modify, walshCodeLength
            m_WalshCodeLength.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable);
            // Clearing the quantizer means typed entries are bounded only by the minimum and
            // maximum. The 4 to 16 range with default 16 is stepped by
            // WalshCodeLengthStepProvider, with separate instances for the step keys and the knob.
            m_WalshCodeLength.EntryQuantizer = null;
            m_WalshCodeLength.FormatString = "{0:D}";
            m_WalshCodeLength.FormattedValue = "0";
            m_WalshCodeLength.Key = "WalshCodeLength";
            m_WalshCodeLength.MaxValue = 16;
            m_WalshCodeLength.MinValue = 4;
            m_WalshCodeLength.DefaultValue = 16;
            m_WalshCodeLength.Value = 16;
            m_WalshCodeLength.StepProvider = new WalshCodeLengthStepProvider();
            m_WalshCodeLength.RpgProvider = new WalshCodeLengthStepProvider();
            m_WalshCodeLength.DisplayName = "Walsh Code Length";
            //ST2 modify, walshCodeNum
            m_WalshCodeNum.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_WalshCodeNum.EntryQuantizer = null;
            m_WalshCodeNum.FormatString = "{0:D}";
            m_WalshCodeNum.FormattedValue = "0";
            // The code number runs from 0 to 16 in steps of 1. Its upper bound does not depend on
            // the current code length value.
            m_WalshCodeNum.Key = "WalshCodeNum";
            m_WalshCodeNum.MaxValue = 16;
            m_WalshCodeNum.MinValue = 0;
            m_WalshCodeNum.DefaultValue = 0;
            m_WalshCodeNum.Value = 0;
            m_WalshCodeNum.StepProvider = new ConstantStepProvider(1);
            m_WalshCodeNum.RpgProvider = new ConstantStepProvider(1);
            m_WalshCodeNum.DisplayName = "Walsh Code Num";
            //ST2 modify, IQBranch
            m_IQBranch.DefaultValue = RLIQBranch.IPH;
            m_IQBranch.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable);
            m_IQBranch.FormatProvider = null;
            m_IQBranch.Key = "IQBranch";
            m_IQBranch.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_IQBranch.Value = RLIQBranch.IPH;
            m_IQBranch.WrapAround = true;
            //ST2 modify, MeasInterval
            m_MeasInterval.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_MeasInterval.EntryQuantizer = null;
            m_MeasInterval.FormatString = "{0:F1}";
            m_MeasInterval.FormattedValue = "0.0";
            m_MeasInterval.Key = "MeasInterval";
            // The interval spans 0.5 to 32 slots in half-slot steps, which gives (32 − 0.5) / 0.5
            // + 1 = 64 reachable values. The F1 format shows one decimal place, enough to show
            // each half step, so the default of 1 reads as 1.0.
            m_MeasInterval.MaxValue = 32.0;
            m_MeasInterval.MinValue = 0.5;
            m_MeasInterval.DefaultValue = 1.0;
            m_MeasInterval.Value = 1.0;
            m_MeasInterval.StepProvider = new ConstantStepProvider(0.5);
            m_MeasInterval.RpgProvider = new ConstantStepProvider(0.5);
            m_MeasInterval.DisplayName = "Meas Interval";
            m_MeasInterval.FormattedValueSuffix = "slots";
            m_MeasInterval.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, MeasOffset
            m_MeasOffset.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_MeasOffset.EntryQuantizer = null;
            m_MeasOffset.FormatString = "{0:F1}";
            m_MeasOffset.FormattedValue = "0.0";
            m_MeasOffset.Key = "MeasOffset";
            // The offset runs from 0 to 31 slots in the same half-slot steps, which gives 63
            // values. Its limits are fixed and do not depend on the interval chosen above.
            m_MeasOffset.MaxValue = 31.0;
            m_MeasOffset.MinValue = 0.0;
            m_MeasOffset.DefaultValue = 0.0;
            m_MeasOffset.Value = 0.0;
            m_MeasOffset.StepProvider = new ConstantStepProvider(0.5);
            m_MeasOffset.RpgProvider = new ConstantStepProvider(0.5);
            m_MeasOffset.DisplayName = "Meas Offset";
            m_MeasOffset.FormattedValueSuffix = "slots";
            m_MeasOffset.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, SyncType
            m_SyncType.DefaultValue = RLSyncType.PiLot;
            m_SyncType.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_SyncType.FormatProvider = null;
            m_SyncType.Key = "SyncType";
            m_SyncType.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_SyncType.Value = RLSyncType.PiLot;
            m_SyncType.WrapAround = true;
            //ST2 modify, m_ILongCodeMask
            m_ILongCodeMask.DefaultValue = 0.0;
            m_ILongCodeMask.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_ILongCodeMask.EntryQuantizer = null;
            m_ILongCodeMask.FormatString = "{0:D}";
            // The knob moves one tick per revolution, and accuracy is fixed at zero decimals, so
            // values are whole numbers from 0 to 2^42 − 1.
            m_ILongCodeMask.MaxValue = 4398046511103.0;
            m_ILongCodeMask.MinValue = 0.0;
            m_ILongCodeMask.Key = "ILongCodeMask";
            m_ILongCodeMask.RpgTicksPerRevolution = 1;
            m_ILongCodeMask.Value = 0.0;
            m_ILongCodeMask.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            m_ILongCodeMask.DisplayName = "I Long Code Mask";
            m_ILongCodeMask.SaveRecallType = 22;
            //ST2 modify, m_QLongCodeMask
            m_QLongCodeMask.DefaultValue = 0.0;
            m_QLongCodeMask.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_QLongCodeMask.EntryQuantizer = null;
            m_QLongCodeMask.FormatString = "{0:D}";
            m_QLongCodeMask.MaxValue = 4398046511103.0;
            m_QLongCodeMask.MinValue = 0.0;
            m_QLongCodeMask.Key = "QLongCodeMask";
            m_QLongCodeMask.RpgTicksPerRevolution = 1;
            m_QLongCodeMask.Value = 0.0;
            m_QLongCodeMask.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            m_QLongCodeMask.DisplayName = "Q Long Code Mask";
            m_QLongCodeMask.SaveRecallType = 22;
            //ST2 modify, m_ActiveCodeChannel
            m_ActiveCodeChannel.DefaultValue = RLActiveCodeChan.Auto;
            m_ActiveCodeChannel.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_ActiveCodeChannel.FormatProvider = null;
            m_ActiveCodeChannel.Key = "ActiveCodeChannel";
            m_ActiveCodeChannel.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_ActiveCodeChannel.Value = RLActiveCodeChan.Auto;
            m_ActiveCodeChannel.WrapAround = true;
            //ST2 modify, m_PilotRRIChan
            m_PilotRRIChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            // This switch and each channel switch after it default to on, set through both
            // DefaultValue and Value, and are saved with the measurement.
            m_PilotRRIChan.FormatProvider = null;
            m_PilotRRIChan.FormattedValue = "Off";
            m_PilotRRIChan.Key = "PilotRRIChan";
            m_PilotRRIChan.DefaultValue = true;
            m_PilotRRIChan.Value = true;
            m_PilotRRIChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub01DRCChan
            m_Sub01DRCChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub01DRCChan.FormatProvider = null;
            m_Sub01DRCChan.FormattedValue = "Off";
            m_Sub01DRCChan.Key = "Sub01DRCChan";
            m_Sub01DRCChan.DefaultValue = true;
            m_Sub01DRCChan.Value = true;
            m_Sub01DRCChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub01ACKChan
            m_Sub01ACKChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub01ACKChan.FormatProvider = null;
            m_Sub01ACKChan.FormattedValue = "Off";
            m_Sub01ACKChan.Key = "Sub01ACKChan";
            m_Sub01ACKChan.DefaultValue = true;
            m_Sub01ACKChan.Value = true;
            m_Sub01ACKChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub01DataChan
            m_Sub01DataChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub01DataChan.FormatProvider = null;
            m_Sub01DataChan.FormattedValue = "Off";
            m_Sub01DataChan.Key = "Sub01DataChan";
            m_Sub01DataChan.DefaultValue = true;
            m_Sub01DataChan.Value = true;
            m_Sub01DataChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub23RRIChan
            m_Sub23RRIChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub23RRIChan.FormatProvider = null;
            m_Sub23RRIChan.FormattedValue = "Off";
            m_Sub23RRIChan.Key = "Sub23RRIChan";
            m_Sub23RRIChan.DefaultValue = true;
            m_Sub23RRIChan.Value = true;
            m_Sub23RRIChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub23PilotChan
            m_Sub23PilotChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub23PilotChan.FormatProvider = null;
            m_Sub23PilotChan.FormattedValue = "Off";
            m_Sub23PilotChan.Key = "Sub23PilotChan";
            m_Sub23PilotChan.DefaultValue = true;
            m_Sub23PilotChan.Value = true;
            m_Sub23PilotChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub23DRCChan
            m_Sub23DRCChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub23DRCChan.FormatProvider = null;
            m_Sub23DRCChan.FormattedValue = "Off";
            m_Sub23DRCChan.Key = "Sub23DRCChan";
            m_Sub23DRCChan.DefaultValue = true;
            m_Sub23DRCChan.Value = true;
            m_Sub23DRCChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub23ACKDSCChan
            m_Sub23ACKDSCChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub23ACKDSCChan.FormatProvider = null;
            m_Sub23ACKDSCChan.FormattedValue = "Off";
            m_Sub23ACKDSCChan.Key = "Sub23ACKDSCChan";
            m_Sub23ACKDSCChan.DefaultValue = true;
            m_Sub23ACKDSCChan.Value = true;
            m_Sub23ACKDSCChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub23AuxPilotChan
            m_Sub23AuxPilotChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub23AuxPilotChan.FormatProvider = null;
            m_Sub23AuxPilotChan.FormattedValue = "Off";
            m_Sub23AuxPilotChan.Key = "Sub23AuxPilotChan";
            m_Sub23AuxPilotChan.DefaultValue = true;
            m_Sub23AuxPilotChan.Value = true;
            m_Sub23AuxPilotChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Sub23DataChan
            m_Sub23DataChan.DefaultValue = DataPreDefine.predefActiveChanST2DataB4;
            m_Sub23DataChan.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Sub23DataChan.FormatProvider = null;
            m_Sub23DataChan.Key = "Sub23DataChan";
            m_Sub23DataChan.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_Sub23DataChan.Value = DataPreDefine.predefActiveChanST2DataB4;
            m_Sub23DataChan.WrapAround = true;
            //ST2 modify, m_SyncStartSlot
            m_SyncStartSlot.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_SyncStartSlot.EntryQuantizer = null;
            m_SyncStartSlot.FormatString = "{0:D}";
            m_SyncStartSlot.FormattedValue = "0";
            m_SyncStartSlot.Key = "SyncStartSlot";
            // The sync start slot can be 0 through 15, which gives 16 values in steps of 1. Its
            // on/off flag below is separate and defaults to off.
            m_SyncStartSlot.MaxValue = 15;
            m_SyncStartSlot.MinValue = 0;
            m_SyncStartSlot.DefaultValue = 0;
            m_SyncStartSlot.Value = 0;
            m_SyncStartSlot.StepProvider = new ConstantStepProvider(1);
            m_SyncStartSlot.RpgProvider = new ConstantStepProvider(1);
            m_SyncStartSlot.DisplayName = "Sync Slot";
            m_SyncStartSlot.FormattedValueSuffix = "slots";
            m_SyncStartSlot.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_SyncStartFlag
            m_SyncStartFlag.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_SyncStartFlag.FormatProvider = null;
            m_SyncStartFlag.FormattedValue = "Off";
            m_SyncStartFlag.Key = "SyncStartFlag";
            // Unlike the channel switches above, this flag starts off, with both DefaultValue and
            // Value false.
            m_SyncStartFlag.DefaultValue = false;
            m_SyncStartFlag.Value = false;
            m_SyncStartFlag.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_CaptureInterval
            m_CaptureInterval.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_CaptureInterval.EntryQuantizer = null;
            m_CaptureInterval.FormatString = "{0:D}";
            m_CaptureInterval.FormattedValue = "0";
            m_CaptureInterval.Key = "CaptureInterval";
            // The capture interval runs from 1 to 32 slots in whole steps and starts at 16.
            m_CaptureInterval.MaxValue = 32;
            m_CaptureInterval.MinValue = 1;
            m_CaptureInterval.DefaultValue = 16;
            m_CaptureInterval.Value = 16;
            m_CaptureInterval.StepProvider = new ConstantStepProvider(1);
            m_CaptureInterval.RpgProvider = new ConstantStepProvider(1);
            m_CaptureInterval.DisplayName = "Capture Interval";
            m_CaptureInterval.FormattedValueSuffix = "slots";
            m_CaptureInterval.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_Spcetrum
            m_Spcetrum.DefaultValue = Spectrum.Normal;
            m_Spcetrum.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_Spcetrum.FormatProvider = null;
            m_Spcetrum.Key = "Spcetrum";
            m_Spcetrum.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_Spcetrum.Value = Spectrum.Normal;
            m_Spcetrum.WrapAround = true;
            //ST2 modify, m_ActiveSetThreshold
            m_ActiveSetThreshold.DefaultValue = 0.0;
            m_ActiveSetThreshold.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_ActiveSetThreshold.EntryQuantizer = null;
            m_ActiveSetThreshold.FormatString = "{0:A5}";
            m_ActiveSetThreshold.FormattedValue = "1.000";
            // The threshold may lie from −100 up to 0 and starts at 0, the top of its range, shown
            // to two decimals. Its automatic mode is a separate flag that starts on.
            m_ActiveSetThreshold.MaxValue = 0.0;
            m_ActiveSetThreshold.MinValue = -100.0;
            m_ActiveSetThreshold.Key = "ActiveSetThreshold";
            m_ActiveSetThreshold.RpgTicksPerRevolution = 1;
            m_ActiveSetThreshold.Value = 0.0;
            m_ActiveSetThreshold.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_ActiveSetThreshold.DisplayName = "";
            m_ActiveSetThreshold.FormattedValueSuffix = "dB";
            //ST2 modify, m_FilterAlpha
            m_FilterAlpha.DefaultValue = 0.15;
            m_FilterAlpha.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_FilterAlpha.EntryQuantizer = null;
            m_FilterAlpha.FormatString = "{0:F5}";
            m_FilterAlpha.FormattedValue = "1.00";
            // Alpha is limited to 0.05 through 0.2 and starts at 0.15, shown to two decimals, with
            // one knob tick per revolution and no step provider set.
            m_FilterAlpha.MaxValue = 0.2;
            m_FilterAlpha.MinValue = 0.05;
            m_FilterAlpha.Key = "FilterAlpha";
            m_FilterAlpha.RpgTicksPerRevolution = 1;
            m_FilterAlpha.Value = 0.15;
            m_FilterAlpha.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_FilterAlpha.DisplayName = "Filter Alpha";
            m_FilterAlpha.FormattedValueSuffix = "";
            //ST2 modify, m_ChipRate
            m_ChipRate.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_ChipRate.EntryQuantizer = null;
            m_ChipRate.FormatString = "{0:A7} Hz";
            m_ChipRate.Key = "ChipRate";
            // The limits sit 10% either side of the 1.2288e6 default. 1.2288e6 × 0.9 = 1.10592e6
            // and 1.2288e6 × 1.1 = 1.35168e6, a span of 122 880 on each side.
            m_ChipRate.MaxValue = 1.35168e6;
            m_ChipRate.MinValue = 1.10592e6;
            m_ChipRate.DefaultValue = 1.2288e6;
            m_ChipRate.Value = 1.2288e6;
            m_ChipRate.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            // Steps are 1000 Hz. Because 122 880 is not a multiple of 1000, stepping down from the
            // default reaches 1.10688e6 after 122 steps, so the exact limits lie off the step
            // grid.
            m_ChipRate.RpgProvider = new ConstantStepProvider(1000);
            m_ChipRate.StepProvider = new ConstantStepProvider(1000);
            m_ChipRate.DisplayName = "Chip Rate";
            //ST2 modify, m_PackedMode
            m_PackedMode.DefaultValue = PackedMode.OFF;
            m_PackedMode.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_PackedMode.FormatProvider = null;
            m_PackedMode.Key = "PackedMode";
            m_PackedMode.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_PackedMode.Value = PackedMode.OFF;
            m_PackedMode.WrapAround = true;
            //ST2 modify, m_FreqErrTolerance
            m_FreqErrTolerance.DefaultValue = RLFreqTolerance.Normal;
            m_FreqErrTolerance.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_FreqErrTolerance.FormatProvider = null;
            m_FreqErrTolerance.Key = "FreqErrTolerance";
            m_FreqErrTolerance.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            m_FreqErrTolerance.Value = RLFreqTolerance.Normal;
            m_FreqErrTolerance.WrapAround = true;
            //ST2 modify, m_FreqCompensation
            m_FreqCompensation.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            // Frequency compensation starts on, and phase compensation below does as well. Both
            // are bound under the CALCulate header's SEVM node.
            m_FreqCompensation.FormatProvider = null;
            m_FreqCompensation.FormattedValue = "Off";
            m_FreqCompensation.Key = "FreqCompensation";
            m_FreqCompensation.DefaultValue = true;
            m_FreqCompensation.Value = true;
            m_FreqCompensation.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_PhaseCompensation
            m_PhaseCompensation.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_PhaseCompensation.FormatProvider = null;
            m_PhaseCompensation.FormattedValue = "Off";
            m_PhaseCompensation.Key = "PhaseCompensation";
            m_PhaseCompensation.DefaultValue = true;
            m_PhaseCompensation.Value = true;
            m_PhaseCompensation.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            //ST2 modify, m_ActiceThresholdAuto
            m_ActiveThresholdAuto.DisabledErrorMessage = (BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable));
            m_ActiveThresholdAuto.FormatProvider = null;
            m_ActiveThresholdAuto.FormattedValue = "On";
            // Automatic threshold starts on. It is bound as the AUTO child of the ASET:THReshold
            // command that carries the manual threshold value.
            m_ActiveThresholdAuto.Key = "ActiveThresholdAuto";
            m_ActiveThresholdAuto.DefaultValue = true;
            m_ActiveThresholdAuto.Value = true;
            //ST2 add, m_IFGainAuto
            m_IFGainAuto.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable);
            m_IFGainAuto.FormatProvider = null;
            m_IFGainAuto.FormattedValue = "On";
            // The IF gain automatic flag starts off, and so does the IF gain state below.
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = false;
            //ST2 add, m_IFGainState
            m_IFGainState.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper
                .GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HelpContextDisable);
            m_IFGainState.FormatProvider = null;
            m_IFGainState.FormattedValue = "Off";
            // The key "IFGain" differs from the field name, so anything that looks this setting up
            // by key must use "IFGain".
            m_IFGainState.Key = "IFGain";
            m_IFGainState.DefaultValue = false;
            m_IFGainState.Value = false;
            //34 series multi bbsr, create new set sample rate input config
            m_sampleRate.Key = "SampleRate";
            // Allowing NaN lets the sample rate hold "not a number" as a legal value, unlike the
            // other numeric parameters here, which set no such flag.
            m_sampleRate.NanAllowed = true;
            m_sampleRate.DefaultValue = 7.5e6;
            m_sampleRate.Value = m_sampleRate.DefaultValue;
            m_sampleRate.SaveRecallType = Keysight.SA.Data.SettingMeta.RecallType.GroupBehaviorAutoPersistMeasurement;
            #endregion
        }

        /// <summary>
        /// Pairs each measurement parameter with two SCPI headers. The primary one sits under
        /// CDPower with an added ":MS" node, and the alias sits under TCDPower without it.
        /// Parameters not named here, such as the information bandwidth, the center frequency step
        /// and the preamp settings, get no command from this method.
        /// </summary>
        private void SetupScpiCommand() {//B2x RRE modification
            // Settings that affect calculation are bound under the CALCulate headers, and
            // acquisition settings under the SENSe headers. In SCPI notation, bracketed nodes are
            // optional, so "[:SENSe]" may be left out by a client.
            string commandHeader_CALC = ":CALCulate:CDPower";//For exsisting SystemDiagram commands injection
            string commandHeader_MEAS = "[:SENSe]:CDPower";//For exsisting SystemDiagram commands injection
            string commandHeader_CALC_alias = ":CALCulate:TCDPower";
            string commandHeader_MEAS_alias = "[:SENSe]:TCDPower";

            #region Input Parameters
            //RL
            //Measurement type
            //ST2 commands                          
            SetScpiCommand(m_MeasType, commandHeader_CALC + ":MS:TYPE");
            // Example: the primary command is ":CALCulate:CDPower:MS:TYPE" and the alias is
            // ":CALCulate:TCDPower:TYPE". By the SCPI convention that the upper-case letters form
            // the short form, ":CALC:CDP:MS:TYPE" is also accepted.
            SetScpiCommandAlias(m_MeasType, commandHeader_CALC_alias + ":TYPE");
            //ST2 commands
            SetScpiCommand(m_WalshCodeLength, commandHeader_CALC + ":MS:WCODe:LENGth");
            SetScpiCommandAlias(m_WalshCodeLength, commandHeader_CALC_alias + ":WCODe:LENGth");
            //ST2 commands
            SetScpiCommand(m_WalshCodeNum, commandHeader_CALC + ":MS:WCODe[:NUMBer]");
            // The bracketed NUMBer node is optional, so ":CALCulate:CDPower:MS:WCODe" alone
            // addresses the code number.
            SetScpiCommandAlias(m_WalshCodeNum, commandHeader_CALC_alias + ":WCODe[:NUMBer]");
            //ST2 commands
            SetScpiCommand(m_IQBranch, commandHeader_CALC + ":MS:AXIS");
            SetScpiCommandAlias(m_IQBranch, commandHeader_CALC_alias + ":AXIS");
            //ST2 commands
            SetScpiCommand(m_MeasInterval, commandHeader_CALC + ":MS:SWEep:TIME");
            // The interval and offset share the SWEep node as TIME and OFFSet, so their headers
            // differ only in the last node.
            SetScpiCommandAlias(m_MeasInterval, commandHeader_CALC_alias + ":SWEep:TIME");
            //ST2 commands
            SetScpiCommand(m_MeasOffset, commandHeader_CALC + ":MS:SWEep:OFFSet");
            SetScpiCommandAlias(m_MeasOffset, commandHeader_CALC_alias + ":SWEep:OFFSet");
            //ST2 commands
            SetScpiCommand(m_SyncType, commandHeader_MEAS + ":MS:SYNC");
            // With the SENSe header, the full primary command is "[:SENSe]:CDPower:MS:SYNC";
            // because SENSe is optional, ":CDP:MS:SYNC" also works.
            SetScpiCommandAlias(m_SyncType, commandHeader_MEAS_alias + ":SYNC");
            //ST2 commands
            SetScpiCommand(m_ILongCodeMask, commandHeader_MEAS + ":MS:SYNC:ILCMask");
            SetScpiCommandAlias(m_ILongCodeMask, commandHeader_MEAS_alias + ":SYNC:ILCMask");
            //ST2 commands
            SetScpiCommand(m_QLongCodeMask, commandHeader_MEAS + ":MS:SYNC:QLCMask");
            SetScpiCommandAlias(m_QLongCodeMask, commandHeader_MEAS_alias + ":SYNC:QLCMask");
            //ST2 commands
            SetScpiCommand(m_ActiveCodeChannel, commandHeader_MEAS + ":MS:ACODe");
            SetScpiCommandAlias(m_ActiveCodeChannel, commandHeader_MEAS_alias + ":ACODe");
            //ST2 commands
            SetScpiCommand(m_PilotRRIChan, commandHeader_MEAS + ":MS:ACODe:PILot");
            SetScpiCommandAlias(m_PilotRRIChan, commandHeader_MEAS_alias + ":ACODe:PILot");
            //ST2 commands
            SetScpiCommand(m_Sub01DRCChan, commandHeader_MEAS + ":MS:ACODe:DRC");
            SetScpiCommandAlias(m_Sub01DRCChan, commandHeader_MEAS_alias + ":ACODe:DRC");
            //ST2 commands
            SetScpiCommand(m_Sub01ACKChan, commandHeader_MEAS + ":MS:ACODe:ACK");
            SetScpiCommandAlias(m_Sub01ACKChan, commandHeader_MEAS_alias + ":ACODe:ACK");
            //ST2 commands
            SetScpiCommand(m_Sub01DataChan, commandHeader_MEAS + ":MS:ACODe:DATA");
            // The first data switch binds to ACODe:DATA, while the enumerated data setting below
            // extends the same node as ACODe:DATA:SUB2, so the two stay distinct.
            SetScpiCommandAlias(m_Sub01DataChan, commandHeader_MEAS_alias + ":ACODe:DATA");
            //ST2 commands
            SetScpiCommand(m_Sub23RRIChan, commandHeader_MEAS + ":MS:ACODe:RRI");
            SetScpiCommandAlias(m_Sub23RRIChan, commandHeader_MEAS_alias + ":ACODe:RRI");
            //ST2 commands
            SetScpiCommand(m_Sub23ACKDSCChan, commandHeader_MEAS + ":MS:ACODe:ACKDsc");
            SetScpiCommandAlias(m_Sub23ACKDSCChan, commandHeader_MEAS_alias + ":ACODe:ACKDsc");
            //ST2 commands
            SetScpiCommand(m_Sub23AuxPilotChan, commandHeader_MEAS + ":MS:ACODe:APILot");
            SetScpiCommandAlias(m_Sub23AuxPilotChan, commandHeader_MEAS_alias + ":ACODe:APILot");
            //ST2 commands
            SetScpiCommand(m_Sub23DataChan, commandHeader_MEAS + ":MS:ACODe:DATA:SUB2");
            SetScpiCommandAlias(m_Sub23DataChan, commandHeader_MEAS_alias + ":ACODe:DATA:SUB2");
            //ST2 commands
            SetScpiCommand(m_SyncStartSlot, commandHeader_MEAS + ":MS:SSLot:NUMBer");
            SetScpiCommandAlias(m_SyncStartSlot, commandHeader_MEAS_alias + ":SSLot:NUMBer");
            //ST2 commands
            SetScpiCommand(m_SyncStartFlag, commandHeader_MEAS + ":MS:SSLot[:STATe]");
            // The slot number and its state flag share the SSLot node. STATe is optional, so a
            // bare SSLot command sets the on/off flag.
            SetScpiCommandAlias(m_SyncStartFlag, commandHeader_MEAS_alias + ":SSLot[:STATe]");
            //ST2 commands
            SetScpiCommand(m_CaptureInterval, commandHeader_MEAS + ":MS:CAPTure:TIME");
            SetScpiCommandAlias(m_CaptureInterval, commandHeader_MEAS_alias + ":CAPTure:TIME");
            //ST2 commands
            SetScpiCommand(m_Spcetrum, commandHeader_MEAS + ":MS:SPECtrum");
            SetScpiCommandAlias(m_Spcetrum, commandHeader_MEAS_alias + ":SPECtrum");
            //ST2 commands
            SetScpiCommand(m_ActiveSetThreshold, commandHeader_CALC + ":MS:ASET:THReshold");
            SetScpiCommandAlias(m_ActiveSetThreshold, commandHeader_CALC_alias + ":ASET:THReshold");
            //ST2 commands
            SetScpiCommand(m_FilterAlpha, commandHeader_MEAS + ":MS:ALPHa");
            SetScpiCommandAlias(m_FilterAlpha, commandHeader_MEAS_alias + ":ALPHa");
            //ST2 commands
            SetScpiCommand(m_ChipRate, commandHeader_MEAS + ":MS:CRATe");
            SetScpiCommandAlias(m_ChipRate, commandHeader_MEAS_alias + ":CRATe");
            //ST2 commands
            SetScpiCommand(m_PackedMode, commandHeader_CALC + ":MS:PACKed");
            SetScpiCommandAlias(m_PackedMode, commandHeader_CALC_alias + ":PACKed");
            //ST2 commands
            SetScpiCommand(m_FreqCompensation, commandHeader_CALC + ":MS:SEVM:FCOMpen");
            SetScpiCommandAlias(m_FreqCompensation, commandHeader_CALC_alias + ":SEVM:FCOMpen");
            //ST2 commands
            SetScpiCommand(m_PhaseCompensation, commandHeader_CALC + ":MS:SEVM:PCOMpen");
            SetScpiCommandAlias(m_PhaseCompensation, commandHeader_CALC_alias + ":SEVM:PCOMpen");
            //ST2 commands
            SetScpiCommand(m_FreqErrTolerance, commandHeader_MEAS + ":MS:FERRor:TRANge");
            SetScpiCommandAlias(m_FreqErrTolerance, commandHeader_MEAS_alias + ":FERRor:TRANge");
            // The availability check happens once, during construction. If IF gain is unavailable
            // then, its two parameters never get commands from this instance.
            if (BriroDor.Utils.IoUtils.IFGainIsAvailable) {
                //ST2 commands
                SetScpiCommand(m_IFGainAuto, commandHeader_MEAS + ":MS:IF:GAIN:AUTO[:STATe]");
                SetScpiCommandAlias(m_IFGainAuto, commandHeader_MEAS_alias + ":IF:GAIN:AUTO[:STATe]");
                //ST2 commands
                SetScpiCommand(m_IFGainState, commandHeader_MEAS + ":MS:IF:GAIN[:STATe]");
                SetScpiCommandAlias(m_IFGainState, commandHeader_MEAS_alias + ":IF:GAIN[:STATe]");
            }
            //ST2 commands
            SetScpiCommand(m_ActiveThresholdAuto, commandHeader_CALC + ":MS:ASET:THReshold:AUTO");
            // Bound after the conditional block, so the threshold's AUTO command is registered
            // whether or not IF gain is available.
            SetScpiCommandAlias(m_ActiveThresholdAuto, commandHeader_CALC_alias + ":ASET:THReshold:AUTO");
            #endregion
            // This core portion of the code uses our internal scpi features to bind our
            // input variables to their corresponding scpi commands.
            var freqSetParm = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;
            // This repeats the type test from DoInitialize on the final m_CenterFreq object, so
            // the binding always matches the object that survived initialization.
            if (freqSetParm != null) {
                // The per-input set creates its own commands through the inherited _scpiExtender
                // instead of the plain SetScpiCommand call.
                freqSetParm.CreateScpi(_scpiExtender);
            } else {
                // Fallback path: the single frequency parameter is bound directly to
                // "[:SENSe]:FREQuency:CENTer", with the two extra flags passed as true.
                SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer", true, true);
            }
        }
        #endregion
    }
}
