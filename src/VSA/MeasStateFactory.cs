/*
 * Builds the parameter objects that a VSA measurement and its GUI read and write, then binds a
 * subset of them to SCPI commands. The constructor gives every parameter a key, a default, a
 * save/recall category and, for many, a range, a display name from resources, step and knob
 * providers and a format. Limits come from the active IF database and the platform, which the base
 * class must already hold. The last constructor step is SetupScpiCommand, which needs every field
 * assigned. Static helpers build and parse per-trace key strings, and SharingCollection lists keys
 * paired with SCPI paths for sharing.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Application;
using System.Diagnostics;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Data objects and made available to the VSA GUI and used by the measurement.
    /// </summary>
    [DesignerCategory("")]
    public class MeasStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// Each field holds one parameter that the constructor creates and configures.
        /// SetupScpiCommand reads several of them, so all must be assigned before it runs at the
        /// end of the constructor.
        /// </summary>
        private IBooleanParameter _IsGpVsa;
        private IBooleanParameter _AverageFast;
        private IBooleanParameter _AverageResetOnContinue;
        private IBooleanParameter _AverageRestart;
        private IEnumParameter _AverageType;
        private IIntParameter _AverageUpdate;
        private IBooleanParameter _AverageUpdateIsCnt;
        private IBooleanParameter _ContinuousSweep;
        private IBooleanParameter _CounterOn;
        private IEnumParameter _ChanConfig;
        private IEnumParameter _DisplayLayout;
        private IBooleanParameter _EnableProfiling;
        private IBooleanParameter _EqualizeOn;
        private IBooleanParameter _EqualizeFreqRelative;
        private IBooleanParameter _EqualizeInvert;
        private IEnumParameter _EqualizeReg;
        private ITimeParameter _GateDelay;
        private IBooleanParameter _GateEnable;
        private ITimeParameter _GateLength;
        private IStringParameter _GateWindow;
        private IBooleanParameter _GateWindowSameAsMain;
        private IAmplitudeParameter _IFRange;
        private IIntParameter _InputBlockSize;
        /// <summary>
        /// Kept as the concrete InputFreqSetParameter type, not an interface. The constructor
        /// builds it through a factory that takes the active IF database, and FreqAdjUtilities then
        /// gives it a separate default for each SignalInput.
        /// </summary>
        private InputFreqSetParameter _InputCenter;
        private IFrequencyParameter _InputCenterStep;
        private IBooleanParameter _InputCenterStepAuto;
        private IEnumParameter _InputConnector;
        private IEnumParameter _InputConnector2;
        private IEnumParameter _InputCouple;
        private IImpedanceParameter _InputImpedance;
        private IImpedanceParameter _InputImpedance2;
        private IDoubleParameter _InputRange;
        private IDoubleParameter _InputRange2;
        private IImpedanceParameter _InputRefImped;
        private IImpedanceParameter _InputRefImped2;
        private IBooleanParameter _InputRefImpedanceIsConnector;
        private IFrequencyParameter _InputSpan;
        private IBooleanParameter _InputZoom;
        /// <summary>
        /// The per-trace arrays below are sized to VsaMeasurementSuper.MAX_NUM_TRACE_COUNT. Trace n
        /// sits at index n - 1, matching the 1-based numbering used by KeyTrc and TrcInx.
        /// </summary>
        private IIntParameter[] _LimFrom;
        private IStringParameter[] _LimName;
        private IBooleanParameter[] _LimVisible;
        private IEnumParameter _MirrorSpectrum;
        private IIntParameter _NumberOfAverages;
        private IDoubleParameter[] _ObwPercent;
        private IFrequencyParameter[] _ObwThreshold;
        private IBooleanParameter[] _ObwThresholdOn;
        private IBooleanParameter[] _ObwVisible;
        private IDoubleParameter _OverlapAverageMaxPercentage;
        private IDoubleParameter _OverlapMaxPercentage;
        private IIntParameter _PostProcFreq;
        private IIntParameter _RFAttenuation;
        private IEnumParameter _RbwType;
        private IFrequencyParameter _ResBW;
        private IBooleanParameter _ResBWArb;
        private IDoubleParameter _RbwSpanRatio;
        private IIntParameter _ResampleMinPoints;
        private IBooleanParameter _SigTrk;
        private IIntParameter _SigTrkChan;
        private IBooleanParameter _TimeCorrectionsOff;
        private ITimeParameter _TimeMainLength;
        private IBooleanParameter _TimeResolutionAuto;
        private IIntParameter _TriggerChannel;
        private ITimeParameter _TriggerDelay;
        private IAmplitudeParameter _TriggerExtLevel;
        private ITimeParameter _TriggerHoldoff;
        private IEnumParameter _TriggerHoldoffType;
        private IAmplitudeParameter _TriggerMagLevel;
        private IEnumParameter _TriggerSlope;
        private IEnumParameter _TriggerType;
        private IBooleanParameter _UserCalConstsOn;
        private IBooleanParameter _UserCalConstsOn2;
        private IDoubleParameter _UserDcOffset;
        private ITimeParameter _UserDelay;
        private IAmplitudeParameter _UserGain;
        private IAmplitudeParameter _UserGain2;
        private IBooleanParameter _UserRestart;
        private IStringParameter _WindowType;
        private IEnumParameter _XCenterFreq;
        /// <summary>
        /// Built after the generated parameters from the measurement's SCPI name and exposed
        /// through DiagParamGroup. SetupScpiCommand connects it to the SCPI extender.
        /// </summary>
        private ParamGroupDiagAcq _diagParamGroup;

        #region Public Interface for Multitrace
        /// <summary>
        /// Appends a trace number to a root unless it is trace 1.
        /// </summary>
        /// <param name="baseName">the root string</param>
        /// <param name="iTrc">the trace number, 1-based</param>
        /// <returns>the key string</returns>
        public static string KeyTrc(string baseName, int iTrc)
        {
            // Trace 1 keeps the bare root, so single-trace keys stay unchanged: KeyTrc("Span", 1)
            // gives "Span". No range check is made, so 0 or a negative number still takes the
            // suffix branch.
            if (iTrc == 1)
            {
                return baseName;
            }
            // Example: KeyTrc("Span", 3) gives "Span.Trace3". TrcInx on that result gives 3 again,
            // as long as the root itself holds no ".Trace".
            return string.Format("{0}.Trace{1}", baseName, iTrc);
        }
        /// <summary>
        /// Gets a trace number from a multi-trace key string.
        /// </summary>
        /// <param name="key">the key string</param>
        /// <returns>that number, 1 if the key has no trace suffix, or -1 if there was a problem</returns>
        public static int TrcInx(string key)
        {
            // The marker has no trailing digits, so the digits that follow it are the trace
            // number. The key must not be null, because LastIndexOf is called on it directly.
            string pat = ".Trace";
            // The last occurrence is used, so in a key that holds ".Trace" more than once only the
            // final suffix counts.
            int iPat = key.LastIndexOf(pat);
            if (iPat < 0)
            {
                // A key with no marker is treated as trace 1, matching KeyTrc, which adds no
                // suffix for trace 1.
                return 1;
            }
            // Moves past the marker to the first digit. For "Span.Trace3" the marker starts at 4,
            // so the digits start at 4 + 6 = 10.
            iPat += pat.Length;
            // A key that ends with the marker and has nothing after it, such as "Span.Trace", is
            // reported as -1.
            if (iPat >= key.Length)
            {
                return -1;
            }
            string suff = key.Substring(iPat);
            if (suff == null || suff.Length <= 0)
            {
                return -1;
            }
            int iRet;
            // Parses the whole rest of the key. "Span.Trace12" gives 12. "Span.TraceX" fails and
            // falls through to -1. int.TryParse with default styles also accepts a leading sign,
            // so a suffix of "-2" comes back as -2.
            if (int.TryParse(suff, out iRet))
            {
                return iRet;
            }
            return -1;
        }
        #endregion Public interface for Multitrace

        /// <summary>
        /// The input impendance parameter for the measurement (and not the state) only.
        /// </summary>
        public IImpedanceParameter InputImpedance { get { return _InputRefImped; } }

        /// <summary>
        /// The diagnostic parameter group.
        /// </summary>
        public ParamGroupDiagAcq DiagParamGroup { get { return _diagParamGroup; } }

        /// <summary>
        /// Construct the data objects.  Many measurement objects are just wrappers around data objects.
        /// In those cases this object is used.  Otherwise, Use VsaMeasurementBase.DataFactory.
        /// </summary>
        /// <param name="meas">the measurement which uses these objects</param>
        public MeasStateFactory(VsaMeasurementBase meas)
            : base(meas, "MeasStateFactory")
        {
            // The resource lookup is tied to the runtime type, so the display names fetched below
            // come from the resources of the actual class being built. GetString returns null for
            // a name it cannot find.
            System.Resources.ResourceManager resourceMgr = new System.Resources.ResourceManager(this.GetType());

            // The base must already have stored an ActiveIFDatabase under this name. If it has
            // not, the as cast yields null and the next line throws.
            ActiveIFDatabase activeIFDB = _data["ActiveIFDB"] as ActiveIFDatabase;
            // This bandwidth sets the span's maximum and default, the center step default (one
            // tenth of it) and the RBW default.
            double absMaxBw = activeIFDB.AbsMaxBw;
            // The platform value is unboxed straight to double, so it must be stored as a boxed
            // double. It becomes the upper limit of the center frequency step.
            double maxBwKey = (double)_platform["FreqMax"];
            double maxBwPAAKey = (double)_platform["BbiqFreqMax"];

#region generated_code

             // Generated block: each parameter gets its key from NameStringMeas and a default. Its
             // Value is then copied from DefaultValue, so a new factory starts every such
             // parameter at its default.
             _IsGpVsa = new BooleanParameter();
            _IsGpVsa.Key = NameStringMeas.IsGpVsa;
            _IsGpVsa.DefaultValue = true;
            _IsGpVsa.Value = _IsGpVsa.DefaultValue;
            // The save/recall category differs from one parameter to the next (PersistAll,
            // Measurement, Never, Always, State, MeasurementOverlap). Changing it changes how that
            // parameter takes part in save and recall.
            _IsGpVsa.SaveRecallType = SaveRecallType.PersistAll;

            _AverageFast = new BooleanParameter();
            _AverageFast.Key = NameStringMeas.AverageFast;
            _AverageFast.DefaultValue = false;
            _AverageFast.Value = _AverageFast.DefaultValue;
            _AverageFast.SaveRecallType = SaveRecallType.Measurement;

            _AverageResetOnContinue = new BooleanParameter();
            _AverageResetOnContinue.Key = NameStringMeas.AverageResetOnContinue;
            _AverageResetOnContinue.DefaultValue = false;
            _AverageResetOnContinue.Value = _AverageResetOnContinue.DefaultValue;
            _AverageResetOnContinue.SaveRecallType = SaveRecallType.Measurement;

            _AverageRestart = new BooleanParameter();
            _AverageRestart.Key = NameStringMeas.AverageRestart;
            _AverageRestart.DefaultValue = false;
            _AverageRestart.Value = _AverageRestart.DefaultValue;
            _AverageRestart.SaveRecallType = SaveRecallType.Never;

            // Typed enum parameter that starts at AverageStyle.Off and uses the Never category,
            // like the restart flag above it.
            _AverageType = new EnumParameter<AverageStyle>();
            _AverageType.Key = NameStringMeas.AverageType;
            _AverageType.DefaultValue = AverageStyle.Off;
            _AverageType.Value = _AverageType.DefaultValue;
            _AverageType.SaveRecallType = SaveRecallType.Never;

            // Range 1 to int.MaxValue with a default of 10. The range is set before Value is
            // assigned. The step provider is built with 10 and the knob provider with 1, at 48
            // knob ticks per revolution. NumberOfAverages below uses the same settings.
            _AverageUpdate = new IntParameter();
            _AverageUpdate.Key = NameStringMeas.AverageUpdate;
            _AverageUpdate.MinValue = 1;
            _AverageUpdate.MaxValue = int.MaxValue;
            _AverageUpdate.DefaultValue = 10;
            _AverageUpdate.Value = _AverageUpdate.DefaultValue;
            _AverageUpdate.SaveRecallType = SaveRecallType.Measurement;
            _AverageUpdate.DisplayName = resourceMgr.GetString("_AverageUpdate_DisplayName");
            _AverageUpdate.StepProvider = new ConstantStepProvider(10);
            _AverageUpdate.RpgProvider = new ConstantStepProvider(1);
            _AverageUpdate.RpgTicksPerRevolution = 48;

            _AverageUpdateIsCnt = new BooleanParameter();
            _AverageUpdateIsCnt.Key = NameStringMeas.AverageUpdateIsCnt;
            _AverageUpdateIsCnt.DefaultValue = true;
            _AverageUpdateIsCnt.Value = _AverageUpdateIsCnt.DefaultValue;
            _AverageUpdateIsCnt.SaveRecallType = SaveRecallType.Measurement;

            _ContinuousSweep = new BooleanParameter();
            _ContinuousSweep.Key = NameStringMeas.ContinuousSweep;
            _ContinuousSweep.DefaultValue = true;
            _ContinuousSweep.Value = _ContinuousSweep.DefaultValue;
            _ContinuousSweep.SaveRecallType = SaveRecallType.Measurement;

            _CounterOn = new BooleanParameter();
            _CounterOn.Key = NameStringMeas.CounterOn;
            _CounterOn.DefaultValue = false;
            _CounterOn.Value = _CounterOn.DefaultValue;
            _CounterOn.SaveRecallType = SaveRecallType.PersistAll;

            _ChanConfig = new EnumParameter<ChanConfigType>();
            _ChanConfig.Key = NameStringMeas.ChanConfig;
            _ChanConfig.DefaultValue = ChanConfigType.Ch1;
            _ChanConfig.Value = _ChanConfig.DefaultValue;
            _ChanConfig.SaveRecallType = SaveRecallType.PersistAll;

            _DisplayLayout = new EnumParameter<DisplayLayoutType>();
            _DisplayLayout.Key = NameStringMeas.DisplayLayout;
            _DisplayLayout.DefaultValue = DisplayLayoutType.Stack2;
            _DisplayLayout.Value = _DisplayLayout.DefaultValue;
            _DisplayLayout.SaveRecallType = SaveRecallType.Measurement;

            _EnableProfiling = new BooleanParameter();
            _EnableProfiling.Key = NameStringMeas.EnableProfiling;
            _EnableProfiling.DefaultValue = false;
            _EnableProfiling.Value = _EnableProfiling.DefaultValue;
            _EnableProfiling.SaveRecallType = SaveRecallType.Measurement;

            _EqualizeOn = new BooleanParameter();
            _EqualizeOn.Key = NameStringMeas.EqualizeOn;
            _EqualizeOn.DefaultValue = false;
            _EqualizeOn.Value = _EqualizeOn.DefaultValue;
            _EqualizeOn.SaveRecallType = SaveRecallType.PersistAll;

            _EqualizeFreqRelative = new BooleanParameter();
            _EqualizeFreqRelative.Key = NameStringMeas.EqualizeFreqRelative;
            _EqualizeFreqRelative.DefaultValue = false;
            _EqualizeFreqRelative.Value = _EqualizeFreqRelative.DefaultValue;
            _EqualizeFreqRelative.SaveRecallType = SaveRecallType.PersistAll;

            _EqualizeInvert = new BooleanParameter();
            _EqualizeInvert.Key = NameStringMeas.EqualizeInvert;
            _EqualizeInvert.DefaultValue = false;
            _EqualizeInvert.Value = _EqualizeInvert.DefaultValue;
            _EqualizeInvert.SaveRecallType = SaveRecallType.PersistAll;

            _EqualizeReg = new EnumParameter<RegisterNum>();
            _EqualizeReg.Key = NameStringMeas.EqualizeReg;
            _EqualizeReg.DefaultValue = RegisterNum.D1;
            _EqualizeReg.Value = _EqualizeReg.DefaultValue;
            _EqualizeReg.SaveRecallType = SaveRecallType.Measurement;

            // Both gate times use the same Relative(10) accuracy, the same "{0:A7}s" format and
            // GateStepProvider. The flag is false for the step key and true for the knob.
            _GateDelay = new TimeParameter();
            _GateDelay.Key = NameStringMeas.GateDelay;
            _GateDelay.DisplayName = resourceMgr.GetString("_GateDelay_DisplayName");
            _GateDelay.Accuracy = AccuracyFactory.Relative(10);
            _GateDelay.FormatString = "{0:A7}s";
            _GateDelay.DefaultValue = 0;
            _GateDelay.Value = _GateDelay.DefaultValue;
            _GateDelay.SaveRecallType = SaveRecallType.Measurement;
            _GateDelay.StepProvider = new GateStepProvider(false);
            _GateDelay.RpgProvider = new GateStepProvider(true);
            _GateDelay.RpgTicksPerRevolution = 48;

            _GateEnable = new BooleanParameter();
            _GateEnable.Key = NameStringMeas.GateEnable;
            _GateEnable.DefaultValue = false;
            _GateEnable.Value = _GateEnable.DefaultValue;
            _GateEnable.SaveRecallType = SaveRecallType.Measurement;

            _GateLength = new TimeParameter();
            _GateLength.Key = NameStringMeas.GateLength;
            _GateLength.DisplayName = resourceMgr.GetString("_GateLength_DisplayName");
            _GateLength.Accuracy = AccuracyFactory.Relative(10);
            _GateLength.FormatString = "{0:A7}s";
            // The gate length default of 1.275E-06 s is one tenth of the main time length default
            // of 1.275E-05 s set further down.
            _GateLength.DefaultValue = 1.275E-06;
            _GateLength.Value = _GateLength.DefaultValue;
            _GateLength.SaveRecallType = SaveRecallType.Measurement;
            _GateLength.StepProvider = new GateStepProvider(false);
            _GateLength.RpgProvider = new GateStepProvider(true);
            _GateLength.RpgTicksPerRevolution = 48;

            // Unlike most parameters here, the save/recall category is set before Value is
            // assigned. WindowType below follows the same order and uses the same "FLATTOP"
            // default and Always category.
            _GateWindow = new StringParameter();
            _GateWindow.Key = NameStringMeas.GateWindow;
            _GateWindow.DefaultValue = "FLATTOP";
            _GateWindow.SaveRecallType = SaveRecallType.Always;
            _GateWindow.Value = _GateWindow.DefaultValue;


            // Defaults to true, meaning the gate follows the main window setting unless this is
            // cleared.
            _GateWindowSameAsMain = new BooleanParameter();
            _GateWindowSameAsMain.Key = NameStringMeas.GateWindowSameAsMain;
            _GateWindowSameAsMain.DefaultValue = true;
            _GateWindowSameAsMain.Value = _GateWindowSameAsMain.DefaultValue;
            _GateWindowSameAsMain.SaveRecallType = SaveRecallType.Measurement;

            _IFRange = new AmplitudeParameter();
            _IFRange.Key = NameStringMeas.IFRange;
            _IFRange.DefaultValue = 1.28D;
            _IFRange.Value = _IFRange.DefaultValue;
            _IFRange.SaveRecallType = SaveRecallType.Measurement;
            _IFRange.Accuracy = AccuracyFactory.Relative(10);

            // The range runs from 64 (2^6) to 524288 (2^19) with a default of 1024 (2^10). One
            // PowerOfTwoStepProvider instance serves both the step key and the knob, at 12 ticks
            // per revolution.
            _InputBlockSize = new IntParameter();
            _InputBlockSize.Key = NameStringMeas.InputBlockSize;
            _InputBlockSize.DisplayName = resourceMgr.GetString("_InputBlockSize_DisplayName");
            _InputBlockSize.MinValue = 64;
            _InputBlockSize.MaxValue = 524288;
            _InputBlockSize.DefaultValue = 1024;
            _InputBlockSize.Value = _InputBlockSize.DefaultValue;
            _InputBlockSize.StepProvider = new PowerOfTwoStepProvider();
            _InputBlockSize.RpgProvider = _InputBlockSize.StepProvider;
            _InputBlockSize.RpgTicksPerRevolution = 12;
            _InputBlockSize.SaveRecallType = SaveRecallType.Measurement;

            // The factory receives the SCPI prefix split into SENSEshared + ":FREQuency" and
            // ":CENTer". That is the same path SharingCollection pairs with the InputCenter key,
            // plus the active IF database and the measurement's SCPI name.
            _InputCenter = InputFreqSetParameter.CreateInputFreqSetParameter(SENSEshared + ":FREQuency", ":CENTer", activeIFDB, _meas.ScpiName);
            _InputCenter.Key = NameStringMeas.InputCenter;
            // Uses Complex(11) accuracy with an 11-digit "{0:A11}Hz" format. The center step
            // parameter below uses the same pair.
            _InputCenter.Accuracy = AccuracyFactory.Complex(11);
            _InputCenter.FormatString = "{0:A11}Hz";
            _InputCenter.DisplayName = resourceMgr.GetString("_InputCenter_DisplayName");
            _InputCenter.StepProvider = new CFStepProvider(false);
            _InputCenter.RpgProvider = new CFStepProvider(true);
            _InputCenter.RpgTicksPerRevolution = 24;

            // Gives each SignalInput its own default and value. BasebandMin gets
            // DEFAULT_RF_CENTER_FREQ, BasebandMax gets 0, and externalIF gets the current value of
            // the external mixer parameter. DEFAULT_RF_CENTER_FREQ is a mutable static, so this
            // reads whatever value it holds when the factory is built.
            FreqAdjUtilities.InitializeDefaultAndValue(_InputCenter, DEFAULT_RF_CENTER_FREQ, SignalInput.BasebandMin);
            FreqAdjUtilities.InitializeDefaultAndValue(_InputCenter, 0, SignalInput.BasebandMax);
            // Reads the external mixer frequency parameter from the shared data store. Only its
            // value at construction time is used as the externalIF default.
            IFrequencyParameter externalMixerFreqParam = _data.SafeGet<IFrequencyParameter>("ExtMixFreqLimits");
            FreqAdjUtilities.InitializeDefaultAndValue(_InputCenter, externalMixerFreqParam.Value, SignalInput.externalIF);


            // The range is 1 Hz up to the platform FreqMax. The default is absMaxBw / 10, so an
            // absMaxBw of 40 MHz would give a 4 MHz step. Both the step key and the knob use
            // OneTwoFiveStepProvider with 24 ticks per revolution.
            _InputCenterStep = new FrequencyParameter();
            _InputCenterStep.Key = NameStringMeas.InputCenterStep;
            _InputCenterStep.MinValue = 1;
            _InputCenterStep.MaxValue = maxBwKey;
            _InputCenterStep.DefaultValue = absMaxBw / 10;
            _InputCenterStep.Value = _InputCenterStep.DefaultValue;
            _InputCenterStep.SaveRecallType = SaveRecallType.Measurement;
            _InputCenterStep.Accuracy = AccuracyFactory.Complex(11);
            _InputCenterStep.FormatString = "{0:A11}Hz";
            _InputCenterStep.DisplayName = resourceMgr.GetString("_InputCenterStep_DisplayName");
            _InputCenterStep.StepProvider = new OneTwoFiveStepProvider(false);
            _InputCenterStep.RpgProvider = new OneTwoFiveStepProvider(true);
            _InputCenterStep.RpgTicksPerRevolution = 24;

            _InputCenterStepAuto = new BooleanParameter();
            _InputCenterStepAuto.Key = NameStringMeas.InputCenterStepAuto;
            _InputCenterStepAuto.DefaultValue = true;
            _InputCenterStepAuto.Value = _InputCenterStepAuto.DefaultValue;
            _InputCenterStepAuto.SaveRecallType = SaveRecallType.Measurement;

            _InputConnector = new EnumParameter<ConnectorType>();
            _InputConnector.Key = NameStringMeas.InputConnector;
            _InputConnector.DefaultValue = ConnectorType.Unbalanced;
            _InputConnector.Value = _InputConnector.DefaultValue;
            _InputConnector.SaveRecallType = SaveRecallType.PersistAll;

            // Channel 2 copies its default and save/recall category from the channel 1 parameter.
            // _InputConnector must therefore be built first, and changing channel 1's settings
            // here also changes channel 2's.
            _InputConnector2 = new EnumParameter<ConnectorType>();
            _InputConnector2.Key = NameStringMeas.InputConnector2;
            _InputConnector2.DefaultValue = _InputConnector.DefaultValue;
            _InputConnector2.Value = _InputConnector2.DefaultValue;
            _InputConnector2.SaveRecallType = _InputConnector.SaveRecallType;

            _InputCouple = new EnumParameter<CoupleType>();
            _InputCouple.Key = NameStringMeas.InputCouple;
            _InputCouple.DefaultValue = CoupleType.AC;
            _InputCouple.Value = _InputCouple.DefaultValue;
            _InputCouple.SaveRecallType = SaveRecallType.PersistAll;

            // Default 50 ohm, range 30 to 1000000. The trigger level parameters below use this
            // object as their impedance, so it must be built before them. The public
            // InputImpedance property returns _InputRefImped, not this field.
            _InputImpedance = new ImpedanceParameter();
            _InputImpedance.Key = NameStringMeas.InputImpedance;
            _InputImpedance.DefaultValue = 50;
            _InputImpedance.MinValue = 30;
            _InputImpedance.MaxValue = 1000000;
            _InputImpedance.Value = _InputImpedance.DefaultValue;
            _InputImpedance.SaveRecallType = SaveRecallType.PersistAll;

            // Copies default, range and save/recall category from _InputImpedance, which must
            // already be configured.
            _InputImpedance2 = new ImpedanceParameter();
            _InputImpedance2.Key = NameStringMeas.InputImpedance2;
            _InputImpedance2.DefaultValue = _InputImpedance.DefaultValue;
            _InputImpedance2.MinValue = _InputImpedance.MinValue;
            _InputImpedance2.MaxValue = _InputImpedance.MaxValue;
            _InputImpedance2.Value = _InputImpedance2.DefaultValue;
            _InputImpedance2.SaveRecallType = _InputImpedance.SaveRecallType;

            _InputRange = new DoubleParameter();
            _InputRange.Key = NameStringMeas.InputRange;
            _InputRange.DisplayName = resourceMgr.GetString("_InputRange_DisplayName");
            // The default is the square root of 10, about 3.162. InputRange2 below copies only the
            // save/recall category and has its own default of 10.
            _InputRange.DefaultValue = Math.Sqrt(10);
            _InputRange.Value = _InputRange.DefaultValue;
            _InputRange.SaveRecallType = SaveRecallType.PersistAll;

            _InputRange2 = new DoubleParameter();
            _InputRange2.Key = NameStringMeas.InputRange2;
            _InputRange2.DefaultValue = 10;
            _InputRange2.Value = _InputRange2.DefaultValue;
            _InputRange2.SaveRecallType = _InputRange.SaveRecallType;

            // Default 50 with a wide range of 0.001 to 1E+08. This is the object that the public
            // InputImpedance property returns.
            _InputRefImped = new ImpedanceParameter();
            _InputRefImped.Key = NameStringMeas.InputRefImped;
            _InputRefImped.DefaultValue = 50;
            _InputRefImped.MinValue = 0.001;
            _InputRefImped.MaxValue = 1E+08;
            _InputRefImped.Value = _InputRefImped.DefaultValue;
            _InputRefImped.SaveRecallType = SaveRecallType.PersistAll;

            // Copies default, range and category from _InputRefImped, so that parameter must be
            // set up first.
            _InputRefImped2 = new ImpedanceParameter();
            _InputRefImped2.Key = NameStringMeas.InputRefImped2;
            _InputRefImped2.DefaultValue = _InputRefImped.DefaultValue;
            _InputRefImped2.MinValue = _InputRefImped.MinValue;
            _InputRefImped2.MaxValue = _InputRefImped.MaxValue;
            _InputRefImped2.Value = _InputRefImped2.DefaultValue;
            _InputRefImped2.SaveRecallType = _InputRefImped.SaveRecallType;

            _InputRefImpedanceIsConnector = new BooleanParameter();
            _InputRefImpedanceIsConnector.Key = NameStringMeas.InputRefImpedanceIsConnector;
            _InputRefImpedanceIsConnector.DefaultValue = false;
            _InputRefImpedanceIsConnector.Value = _InputRefImpedanceIsConnector.DefaultValue;
            _InputRefImpedanceIsConnector.SaveRecallType = SaveRecallType.Measurement;

            // The span runs from 2 Hz to absMaxBw and starts at that maximum, so a new measurement
            // opens at full bandwidth. It uses OneTwoFiveStepProvider for the step key and
            // DigitStepProvider(3) for the knob.
            _InputSpan = new FrequencyParameter();
            _InputSpan.Key = NameStringMeas.InputSpan;
            _InputSpan.MinValue = 2;
            _InputSpan.MaxValue = absMaxBw;
            _InputSpan.DefaultValue = _InputSpan.MaxValue;
            _InputSpan.Value = _InputSpan.DefaultValue;
            _InputSpan.SaveRecallType = SaveRecallType.Measurement;
            _InputSpan.Accuracy = AccuracyFactory.Relative(10);
            _InputSpan.DisplayName = resourceMgr.GetString("_InputSpan_DisplayName");
            _InputSpan.StepProvider = new OneTwoFiveStepProvider(false);
            _InputSpan.RpgProvider = new DigitStepProvider(3);
            _InputSpan.RpgTicksPerRevolution = 24;

            _InputZoom = new BooleanParameter();
            _InputZoom.Key = NameStringMeas.InputZoom;
            _InputZoom.DefaultValue = false;
            _InputZoom.Value = _InputZoom.DefaultValue;
            _InputZoom.SaveRecallType = SaveRecallType.Measurement;

            // One limit entry per trace. The loop below indexes NameStringMeas.LimFromArray,
            // LimNameArray and LimVisibleArray at i - 1, so each of those arrays needs at least
            // MAX_NUM_TRACE_COUNT keys.
            _LimFrom = new IntParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _LimName = new StringParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _LimVisible = new BooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];

            // i runs from 1 to the trace count and every slot is i - 1. With a count of 4, for
            // example, slots 0 to 3 are filled and none is left null.
            for (int i = 1; i <= VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                _LimFrom[i - 1] = new IntParameter();
                _LimFrom[i - 1].Key = NameStringMeas.LimFromArray[i - 1];
                _LimFrom[i - 1].MinValue = int.MinValue;
                _LimFrom[i - 1].MaxValue = int.MaxValue;
                // LimFrom accepts the full int range and starts at 1.
                _LimFrom[i - 1].DefaultValue = 1;
                _LimFrom[i - 1].Value = _LimFrom[i - 1].DefaultValue;
                _LimFrom[i - 1].SaveRecallType = SaveRecallType.Measurement;

                _LimName[i - 1] = new StringParameter();
                _LimName[i - 1].Key = NameStringMeas.LimNameArray[i - 1];
                // The name starts empty, and its save/recall category is set before Value, as with
                // the string parameters above.
                _LimName[i - 1].DefaultValue = "";
                _LimName[i - 1].SaveRecallType = SaveRecallType.Measurement;
                _LimName[i - 1].Value = _LimName[i - 1].DefaultValue;

                _LimVisible[i - 1] = new BooleanParameter();
                _LimVisible[i - 1].Key = NameStringMeas.LimVisibleArray[i - 1];
                _LimVisible[i - 1].DefaultValue = false;
                _LimVisible[i - 1].Value = _LimVisible[i - 1].DefaultValue;
                _LimVisible[i - 1].SaveRecallType = SaveRecallType.Measurement;
            }

            _MirrorSpectrum = new EnumParameter<SpectrumOrderType>();
            _MirrorSpectrum.Key = NameStringMeas.MirrorSpectrum;
            _MirrorSpectrum.DefaultValue = SpectrumOrderType.Normal;
            _MirrorSpectrum.Value = _MirrorSpectrum.DefaultValue;
            _MirrorSpectrum.SaveRecallType = SaveRecallType.Measurement;

            // Same range, default, step providers and tick count as AverageUpdate, but with a
            // resource display name of its own.
            _NumberOfAverages = new IntParameter();
            _NumberOfAverages.Key = NameStringMeas.NumberOfAverages;
            _NumberOfAverages.MinValue = 1;
            _NumberOfAverages.MaxValue = int.MaxValue;
            _NumberOfAverages.DefaultValue = 10;
            _NumberOfAverages.Value = _NumberOfAverages.DefaultValue;
            _NumberOfAverages.SaveRecallType = SaveRecallType.Measurement;
            _NumberOfAverages.DisplayName = resourceMgr.GetString("_NumberOfAverages_DisplayName");
            _NumberOfAverages.StepProvider = new ConstantStepProvider(10);
            _NumberOfAverages.RpgProvider = new ConstantStepProvider(1);
            _NumberOfAverages.RpgTicksPerRevolution = 48;

            // Four per-trace arrays for OBW settings, filled in the same 1-based loop as the limit
            // arrays. They rely on the matching NameStringMeas arrays having enough keys.
            _ObwPercent = new DoubleParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _ObwThreshold = new FrequencyParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _ObwThresholdOn = new BooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            _ObwVisible = new BooleanParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];

            for (int i = 1; i <= VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                _ObwPercent[i - 1] = new DoubleParameter();
                _ObwPercent[i - 1].Key = NameStringMeas.ObwPercentArray[i - 1];
                // The default is stored as 0.99.
                _ObwPercent[i - 1].DefaultValue = 0.99;
                _ObwPercent[i - 1].Value = _ObwPercent[i - 1].DefaultValue;
                _ObwPercent[i - 1].SaveRecallType = SaveRecallType.Measurement;

                _ObwThreshold[i - 1] = new FrequencyParameter();
                _ObwThreshold[i - 1].Key = NameStringMeas.ObwThresholdArray[i - 1];
                // Builds the resource name per trace: trace 1 reads "_ObwThreshold_DisplayName"
                // and trace 2 reads "_ObwThresholdTrace2_DisplayName". This matches KeyTrc's rule
                // of adding no suffix for trace 1, but without the dot.
                _ObwThreshold[i - 1].DisplayName = resourceMgr.GetString("_ObwThreshold" + (i == 1 ? "" : "Trace" + ((i).ToString())) + "_DisplayName");
                // Default 1000000 Hz. The step key uses DecadeStepProvider(100) and the knob uses
                // DecadeStepProvider(1000).
                _ObwThreshold[i - 1].DefaultValue = 1000000;
                _ObwThreshold[i - 1].Value = _ObwThreshold[i - 1].DefaultValue;
                _ObwThreshold[i - 1].SaveRecallType = SaveRecallType.Measurement;
                _ObwThreshold[i - 1].Accuracy = AccuracyFactory.Relative(10);
                _ObwThreshold[i - 1].StepProvider = new DecadeStepProvider(100);
                _ObwThreshold[i - 1].RpgProvider = new DecadeStepProvider(1000);
                _ObwThreshold[i - 1].RpgTicksPerRevolution = 48;

                _ObwThresholdOn[i - 1] = new BooleanParameter();
                _ObwThresholdOn[i - 1].Key = NameStringMeas.ObwThresholdOnArray[i - 1];
                _ObwThresholdOn[i - 1].DefaultValue = false;
                _ObwThresholdOn[i - 1].Value = _ObwThresholdOn[i - 1].DefaultValue;
                _ObwThresholdOn[i - 1].SaveRecallType = SaveRecallType.Measurement;

                _ObwVisible[i - 1] = new BooleanParameter();
                _ObwVisible[i - 1].Key = NameStringMeas.ObwVisibleArray[i - 1];
                _ObwVisible[i - 1].DefaultValue = false;
                _ObwVisible[i - 1].Value = _ObwVisible[i - 1].DefaultValue;
                _ObwVisible[i - 1].SaveRecallType = SaveRecallType.Measurement;
            }

            // Limited to 0 to 100 and shown with two decimals plus a "%" suffix, so the
            // neighbouring parameter's default of 90 would read 90.00%. This one starts at 0.
            _OverlapAverageMaxPercentage = new DoubleParameter();
            _OverlapAverageMaxPercentage.Key = NameStringMeas.OverlapAverageMaxPercentage;
            _OverlapAverageMaxPercentage.DisplayName = resourceMgr.GetString("_OverlapAverageMaxPercentage_DisplayName");
            _OverlapAverageMaxPercentage.FormatString = "{0:F2}";
            _OverlapAverageMaxPercentage.FormattedValueSuffix = "%";
            _OverlapAverageMaxPercentage.DefaultValue = 0;
            _OverlapAverageMaxPercentage.MinValue = 0;
            _OverlapAverageMaxPercentage.MaxValue = 100;
            _OverlapAverageMaxPercentage.Value = _OverlapAverageMaxPercentage.DefaultValue;
            _OverlapAverageMaxPercentage.SaveRecallType = SaveRecallType.Measurement;
            _OverlapAverageMaxPercentage.RpgProvider = new ConstantStepProvider(1);
            _OverlapAverageMaxPercentage.StepProvider = new ConstantStepProvider(10);
            _OverlapAverageMaxPercentage.RpgTicksPerRevolution = 48;

            // Same range, format and providers as the overlap average parameter above, but
            // defaults to 90.
            _OverlapMaxPercentage = new DoubleParameter();
            _OverlapMaxPercentage.Key = NameStringMeas.OverlapMaxPercentage;
            _OverlapMaxPercentage.DisplayName = resourceMgr.GetString("_OverlapMaxPercentage_DisplayName");
            _OverlapMaxPercentage.FormatString = "{0:F2}";
            _OverlapMaxPercentage.FormattedValueSuffix = "%";
            _OverlapMaxPercentage.DefaultValue = 90;
            _OverlapMaxPercentage.MinValue = 0;
            _OverlapMaxPercentage.MaxValue = 100;
            _OverlapMaxPercentage.Value = _OverlapMaxPercentage.DefaultValue;
            _OverlapMaxPercentage.SaveRecallType = SaveRecallType.Measurement;
            _OverlapMaxPercentage.RpgProvider = new ConstantStepProvider(1);
            _OverlapMaxPercentage.StepProvider = new ConstantStepProvider(10);
            _OverlapMaxPercentage.RpgTicksPerRevolution = 48;

            _PostProcFreq = new IntParameter();
            _PostProcFreq.Key = NameStringMeas.PostProcFreq;
            // The range -32768 to 32767 is the Int16 range. It is used here and for RFAttenuation,
            // SigTrkChan and TriggerChannel.
            _PostProcFreq.MinValue = -32768;
            _PostProcFreq.MaxValue = 32767;
            _PostProcFreq.DefaultValue = 1;
            _PostProcFreq.Value = _PostProcFreq.DefaultValue;
            _PostProcFreq.SaveRecallType = SaveRecallType.Measurement;

            _RFAttenuation = new IntParameter();
            _RFAttenuation.Key = NameStringMeas.RFAttenuation;
            _RFAttenuation.MinValue = -32768;
            _RFAttenuation.MaxValue = 32767;
            _RFAttenuation.DefaultValue = 0;
            _RFAttenuation.Value = _RFAttenuation.DefaultValue;
            _RFAttenuation.SaveRecallType = SaveRecallType.Measurement;

            _RbwType = new EnumParameter<RBWType>();
            _RbwType.Key = NameStringMeas.RbwType;
            _RbwType.DefaultValue = RBWType.Span;
            _RbwType.Value = _RbwType.DefaultValue;
            _RbwType.SaveRecallType = SaveRecallType.Measurement;

            _ResBW = new FrequencyParameter();
            _ResBW.Key = NameStringMeas.ResBW;
            _ResBW.DisplayName = resourceMgr.GetString("_ResBW_DisplayName");
            // The default RBW is the measurement's default RBW/span ratio times absMaxBw. Since
            // the span also starts at absMaxBw, the starting RBW/span ratio equals the starting
            // _RbwSpanRatio. For example, a ratio of 0.01 with 40 MHz gives 400 kHz.
            _ResBW.DefaultValue = _vsaMeas.DefaultRbwSpanRatio * absMaxBw;
            _ResBW.Value = _ResBW.DefaultValue;
            _ResBW.SaveRecallType = SaveRecallType.Measurement;
            _ResBW.Accuracy = AccuracyFactory.Relative(10);
            // Uses OneThreeTenStepProvider for the step key and DigitStepProvider(3) for the knob,
            // at 48 ticks per revolution.
            _ResBW.StepProvider = new OneThreeTenStepProvider(false);
            _ResBW.RpgProvider = new DigitStepProvider(3);
            _ResBW.RpgTicksPerRevolution = 48;

            _ResBWArb = new BooleanParameter();
            _ResBWArb.Key = NameStringMeas.ResBWArb;
            _ResBWArb.DefaultValue = true;
            _ResBWArb.Value = _ResBWArb.DefaultValue;
            _ResBWArb.SaveRecallType = SaveRecallType.Measurement;

            _RbwSpanRatio = new DoubleParameter();
            _RbwSpanRatio.Key = NameStringMeas.RbwSpanRatio;
            // Taken from the same _vsaMeas.DefaultRbwSpanRatio as the RBW default above. This is
            // the only parameter here with the State category.
            _RbwSpanRatio.DefaultValue = _vsaMeas.DefaultRbwSpanRatio;
            _RbwSpanRatio.Value = _RbwSpanRatio.DefaultValue;
            _RbwSpanRatio.SaveRecallType = SaveRecallType.State;

            _ResampleMinPoints = new IntParameter();
            _ResampleMinPoints.Key = NameStringMeas.ResampleMinPoints;
            _ResampleMinPoints.MinValue = int.MinValue;
            _ResampleMinPoints.MaxValue = int.MaxValue;
            _ResampleMinPoints.DefaultValue = 0;
            _ResampleMinPoints.Value = _ResampleMinPoints.DefaultValue;
            _ResampleMinPoints.SaveRecallType = SaveRecallType.Measurement;

            _SigTrk = new BooleanParameter();
            _SigTrk.Key = NameStringMeas.SigTrk;
            _SigTrk.DefaultValue = false;
            _SigTrk.Value = _SigTrk.DefaultValue;
            _SigTrk.SaveRecallType = SaveRecallType.Measurement;

            _SigTrkChan = new IntParameter();
            _SigTrkChan.Key = NameStringMeas.SigTrkChan;
            _SigTrkChan.MinValue = -32768;
            _SigTrkChan.MaxValue = 32767;
            _SigTrkChan.DefaultValue = 1;
            _SigTrkChan.Value = _SigTrkChan.DefaultValue;
            _SigTrkChan.SaveRecallType = SaveRecallType.Measurement;

            _TimeCorrectionsOff = new BooleanParameter();
            _TimeCorrectionsOff.Key = NameStringMeas.TimeCorrectionsOff;
            _TimeCorrectionsOff.DefaultValue = false;
            _TimeCorrectionsOff.Value = _TimeCorrectionsOff.DefaultValue;
            _TimeCorrectionsOff.SaveRecallType = SaveRecallType.Measurement;

            // The time length uses the MeasurementOverlap category, the only one here. Its step
            // key uses DecadeStepProvider(10) and its knob DecadeStepProvider(100).
            _TimeMainLength = new TimeParameter();
            _TimeMainLength.Key = NameStringMeas.TimeMainLength;
            _TimeMainLength.FormatString = "{0:A7}s";
            _TimeMainLength.DisplayName = resourceMgr.GetString("_TimeMainLength_DisplayName");
            _TimeMainLength.DefaultValue = 1.275E-05;
            _TimeMainLength.SaveRecallType = SaveRecallType.MeasurementOverlap;
            _TimeMainLength.Accuracy = AccuracyFactory.Relative(10);
            _TimeMainLength.StepProvider = new DecadeStepProvider(10);
            _TimeMainLength.RpgProvider = new DecadeStepProvider(100);
            _TimeMainLength.RpgTicksPerRevolution = 48;

            _TimeResolutionAuto = new BooleanParameter();
            _TimeResolutionAuto.Key = NameStringMeas.TimeResolutionAuto;
            _TimeResolutionAuto.DefaultValue = false;
            _TimeResolutionAuto.Value = _TimeResolutionAuto.DefaultValue;
            _TimeResolutionAuto.SaveRecallType = SaveRecallType.Measurement;

            _TriggerChannel = new IntParameter();
            _TriggerChannel.Key = NameStringMeas.TriggerChannel;
            _TriggerChannel.MinValue = -32768;
            _TriggerChannel.MaxValue = 32767;
            _TriggerChannel.DefaultValue = 1;
            _TriggerChannel.Value = _TriggerChannel.DefaultValue;
            _TriggerChannel.SaveRecallType = SaveRecallType.Measurement;

            _TriggerDelay = new TimeParameter();
            _TriggerDelay.Key = NameStringMeas.TriggerDelay;
            _TriggerDelay.SaveRecallType = SaveRecallType.PersistAll;
            _TriggerDelay.Accuracy = AccuracyFactory.Relative(10);

            // The external trigger level is held internally in volts and is tied to
            // _InputImpedance. It gets its own amplitude unit parameter with a literal key and a
            // volt default, and its own default of 1 V is set after the unit and impedance.
            _TriggerExtLevel = new AmplitudeParameter();
            _TriggerExtLevel.Key = NameStringMeas.TriggerExtLevel;
            _TriggerExtLevel.SaveRecallType = SaveRecallType.Measurement;
            _TriggerExtLevel.InternalUnit = AntennaAmplitudeUnit.V;
            _TriggerExtLevel.Impedance = _InputImpedance;
            _TriggerExtLevel.FormatString = "{0:A3}V";
            _TriggerExtLevel.AmplitudeUnit = new AmplitudeUnitParameter()
            {
                Key = "VSA_TrigExt_Unit",
                DefaultValue = AntennaAmplitudeUnit.V,
                Value = AntennaAmplitudeUnit.V
            };
            _TriggerExtLevel.DefaultValue = 1;
            _TriggerExtLevel.Value = _TriggerExtLevel.DefaultValue;
            _TriggerExtLevel.Accuracy = AccuracyFactory.Relative(10);

            _TriggerHoldoff = new TimeParameter();
            _TriggerHoldoff.Key = NameStringMeas.TriggerHoldoff;
            _TriggerHoldoff.SaveRecallType = SaveRecallType.PersistAll;
            _TriggerHoldoff.Accuracy = AccuracyFactory.Relative(10);

            _TriggerHoldoffType = new EnumParameter<TriggerHoldoffType>();
            _TriggerHoldoffType.Key = NameStringMeas.TriggerHoldoffType;
            _TriggerHoldoffType.DefaultValue = TriggerHoldoffType.Below;
            _TriggerHoldoffType.Value = _TriggerHoldoffType.DefaultValue;
            _TriggerHoldoffType.SaveRecallType = SaveRecallType.PersistAll;

            // Built the same way as the external trigger level, with its own unit key and a
            // default of 0.01 V. It uses TrigLevelStepProvider with 120 knob ticks per revolution,
            // the highest count here.
            _TriggerMagLevel = new AmplitudeParameter();
            _TriggerMagLevel.Key = NameStringMeas.TriggerMagLevel;
            _TriggerMagLevel.DisplayName = resourceMgr.GetString("_TriggerMagLevel_DisplayName");
            _TriggerMagLevel.InternalUnit = AntennaAmplitudeUnit.V;
            _TriggerMagLevel.Impedance = _InputImpedance;
            _TriggerMagLevel.FormatString = "{0:A3}V";
            _TriggerMagLevel.AmplitudeUnit = new AmplitudeUnitParameter()
            {
                Key = "VSA_TrigMag_Unit",
                DefaultValue = AntennaAmplitudeUnit.V,
                Value = AntennaAmplitudeUnit.V
            };
            _TriggerMagLevel.DefaultValue = 0.01;
            _TriggerMagLevel.Value = _TriggerMagLevel.DefaultValue;
            _TriggerMagLevel.StepProvider = new TrigLevelStepProvider(false);
            _TriggerMagLevel.RpgProvider = new TrigLevelStepProvider(true);
            _TriggerMagLevel.RpgTicksPerRevolution = 120;
            _TriggerMagLevel.SaveRecallType = SaveRecallType.Measurement;
            _TriggerMagLevel.Accuracy = AccuracyFactory.Relative(10);

            // Slope and holdoff type use PersistAll, while the trigger source type just below uses
            // Measurement.
            _TriggerSlope = new EnumParameter<TriggerSlopeType>();
            _TriggerSlope.Key = NameStringMeas.TriggerSlope;
            _TriggerSlope.DefaultValue = TriggerSlopeType.Positive;
            _TriggerSlope.Value = _TriggerSlope.DefaultValue;
            _TriggerSlope.SaveRecallType = SaveRecallType.PersistAll;

            _TriggerType = new EnumParameter<TriggerStyle>();
            _TriggerType.Key = NameStringMeas.TriggerType;
            _TriggerType.DefaultValue = TriggerStyle.Free;
            _TriggerType.Value = _TriggerType.DefaultValue;
            _TriggerType.SaveRecallType = SaveRecallType.Measurement;

            _UserCalConstsOn = new BooleanParameter();
            _UserCalConstsOn.Key = NameStringMeas.UserCalConstsOn;
            _UserCalConstsOn.DefaultValue = false;
            _UserCalConstsOn.Value = _UserCalConstsOn.DefaultValue;
            _UserCalConstsOn.SaveRecallType = SaveRecallType.Measurement;

            _UserCalConstsOn2 = new BooleanParameter();
            _UserCalConstsOn2.Key = NameStringMeas.UserCalConstsOn2;
            _UserCalConstsOn2.DefaultValue = false;
            _UserCalConstsOn2.Value = _UserCalConstsOn2.DefaultValue;
            _UserCalConstsOn2.SaveRecallType = SaveRecallType.Measurement;

            // Default 1, PersistAll, Relative(10) accuracy. SharingCollection lists this key with
            // an empty path suffix.
            _UserDcOffset = new DoubleParameter();
            _UserDcOffset.Key = NameStringMeas.UserDcOffset;
            _UserDcOffset.DefaultValue = 1;
            _UserDcOffset.Value = _UserDcOffset.DefaultValue;
            _UserDcOffset.SaveRecallType = SaveRecallType.PersistAll;
            _UserDcOffset.Accuracy = AccuracyFactory.Relative(10);

            _UserDelay = new TimeParameter();
            _UserDelay.Key = NameStringMeas.UserDelay;
            _UserDelay.DefaultValue = 0;
            _UserDelay.Value = _UserDelay.DefaultValue;
            _UserDelay.SaveRecallType = SaveRecallType.Measurement;
            _UserDelay.Accuracy = AccuracyFactory.Relative(10);

            // The two gain parameters are configured the same way: default 1, Measurement
            // category, Relative(10) accuracy.
            _UserGain = new AmplitudeParameter();
            _UserGain.Key = NameStringMeas.UserGain;
            _UserGain.DefaultValue = 1;
            _UserGain.Value = _UserGain.DefaultValue;
            _UserGain.SaveRecallType = SaveRecallType.Measurement;
            _UserGain.Accuracy = AccuracyFactory.Relative(10);

            _UserGain2 = new AmplitudeParameter();
            _UserGain2.Key = NameStringMeas.UserGain2;
            _UserGain2.DefaultValue = 1;
            _UserGain2.Value = _UserGain2.DefaultValue;
            _UserGain2.SaveRecallType = SaveRecallType.Measurement;
            _UserGain2.Accuracy = AccuracyFactory.Relative(10);

            _UserRestart = new BooleanParameter();
            _UserRestart.Key = NameStringMeas.UserRestart;
            _UserRestart.DefaultValue = false;
            _UserRestart.Value = _UserRestart.DefaultValue;
            _UserRestart.SaveRecallType = SaveRecallType.PersistAll;

            // The main window setting. It has the same "FLATTOP" default, Always category and
            // set-category-before-value order as GateWindow.
            _WindowType = new StringParameter();
            _WindowType.Key = NameStringMeas.WindowType;
            _WindowType.DefaultValue = "FLATTOP";
            _WindowType.SaveRecallType = SaveRecallType.Always;
            _WindowType.Value = _WindowType.DefaultValue;


            // Starts at FreqAnnotationType.CenterSpan. SetupScpiCommand binds it under DISP
            // ":FANNotation".
            _XCenterFreq = new EnumParameter<FreqAnnotationType>();
            _XCenterFreq.Key = NameStringMeas.XCenterFreq;
            _XCenterFreq.DefaultValue = FreqAnnotationType.CenterSpan;
            _XCenterFreq.Value = _XCenterFreq.DefaultValue;
            _XCenterFreq.SaveRecallType = SaveRecallType.Measurement;
#endregion generated_code

            // Must be created before SetupScpiCommand, which calls ConnectScpi on it.
            _diagParamGroup = new ParamGroupDiagAcq(meas.ScpiName);

            // Runs last, because it reads the parameter fields and _diagParamGroup that the steps
            // above assign.
            SetupScpiCommand(meas);
        }
        
        /// <summary>
        /// Builds the list of parameters this state shares with VsaState.
        /// </summary>
        public static NameValueCollection SharingCollection()
        {
            // These locals shadow any same-named members, so the paths built here do not depend on
            // the instance prefixes used in SetupScpiCommand. The brackets in TRIG follow the SCPI
            // rule for an optional node.
            string SENSE = SENSEshared;
            string TRIG = ":TRIGger[:SEQuence]";

            // Each MyShare call pairs a NameStringMeas key with a prefix and a suffix.
            // InputCenter's pair is SENSE with ":FREQuency:CENTer", the same pieces given to
            // CreateInputFreqSetParameter in the constructor.
            NameValueCollection nvc = new NameValueCollection();
            MyShare(nvc, NameStringMeas.InputCenter, SENSE, ":FREQuency:CENTer");
            MyShare(nvc, NameStringMeas.InputSpan, SENSE, ":FREQuency:SPAN");
            MyShare(nvc, NameStringMeas.InputCenterStep, SENSE, ":FREQuency:CENTer:STEP[:INCRement]");
            MyShare(nvc, NameStringMeas.InputCenterStepAuto, SENSE, ":FREQuency:CENTer:STEP:AUTO");
            MyShare(nvc, NameStringMeas.MirrorSpectrum, SENSE, ":SPECtrum");
            // The only entry built on the trigger prefix instead of SENSE.
            MyShare(nvc, NameStringMeas.TriggerMagLevel, TRIG, ":VIDeo:LEVel");
            MyShare(nvc, NameStringMeas.EqualizeReg, SENSE, ":CORRection:FEQualizer:REGister");
            // UserDcOffset is listed with an empty suffix, so it is paired with the bare SENSE
            // prefix.
            MyShare(nvc, NameStringMeas.UserDcOffset, SENSE, "");
            return nvc;
        }
        
        /// <summary>
        /// Sets up the SCPI command names.
        /// </summary>
        /// <param name="meas">measurement calling the SCPI interface</param>
        protected void SetupScpiCommand(VsaMeasurementBase meas)
        {
            // Playback is a hardware feature that is not always enabled.
            IBooleanParameter IsplaybackEnabled = _data[NameStringApp.PlaybackEnabled] as IBooleanParameter;
            // Playback stays false when the data store has no entry under this name or holds
            // something other than a boolean parameter, because the as cast then yields null.
            bool playback = false;
            if (IsplaybackEnabled != null)
            {
                playback = IsplaybackEnabled.Value;
            }
            // Read once here. It decides which of the gate, RBW, signal tracking and sweep time
            // commands are registered below.
            bool isDigitalDemod = meas.IsDigitalDemod;

            MyScpiCommand(_AverageFast, SENSE, ":AVERage:FAST");
            MyScpiCommand(_AverageUpdate, SENSE, ":AVERage:FAST:URATe");
            MyScpiCommand(_AverageUpdateIsCnt, SENSE, ":AVERage:FAST:URATe:AUTO");
            // The WPF branch registers ":WINDow<>:FORMat" and the other branch ":WINDow:FORMat",
            // both under DISP.
            if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
            {
                MyScpiCommand(_DisplayLayout, DISP, ":WINDow<>:FORMat");
            }
            else
            {
                MyScpiCommand(_DisplayLayout, DISP, ":WINDow:FORMat");
            }
            // In a digital demod measurement the gate, RBW, signal tracking and sweep time
            // parameters still exist but get no SCPI binding here.
            if (!isDigitalDemod)
            {
                MyScpiCommand(_GateDelay, SENSE, ":SWEep:EGATe:DELay");
            }
            if (!isDigitalDemod)
            {
                MyScpiCommand(_GateEnable, SENSE, ":SWEep:EGATe:STATe");
            }
            if (!isDigitalDemod)
            {
                MyScpiCommand(_GateLength, SENSE, ":SWEep:EGATe[:SPAN]");
            }
            MyScpiCommand(_NumberOfAverages, SENSE, ":AVERage:COUNt");
            // Both overlap commands are registered only when playback was on during construction.
            // They are not added here if it is turned on later.
            if (playback)
            {
                MyScpiCommand(_OverlapAverageMaxPercentage, SENSE, ":OVERlap:AVERage");
                MyScpiCommand(_OverlapMaxPercentage, SENSE, ":OVERlap:NAVerage");
            }
            if (!isDigitalDemod)
            {
                // RbwType gets a primary BANDwidth command here and a BWIDth alias just below.
                // ResBW is bound the same way, so both spellings address the same parameter.
                MyScpiCommand(_RbwType, SENSE, ":BANDwidth[:RESolution]:COUPle");
            }
            if (!isDigitalDemod)
            {
                MyScpiAlias(_RbwType, SENSE, ":BWIDth[:RESolution]:COUPle");
            }
            if (!isDigitalDemod)
            {
                MyScpiCommand(_ResBW, SENSE, ":BANDwidth[:RESolution]");
            }
            if (!isDigitalDemod)
            {
                MyScpiAlias(_ResBW, SENSE, ":BWIDth[:RESolution]");
            }
            if (!isDigitalDemod)
            {
                MyScpiCommand(_SigTrk, SENSE, ":FREQuency:CENTer:TRACk");
            }
            if (!isDigitalDemod)
            {
                MyScpiCommand(_TimeMainLength, SENSE, ":SWEep:TIME");
            }
            // Uses the instance TRIG prefix with "[:SEQuence]:SOURce", unlike the static
            // SharingCollection, which defines its own TRIG local.
            MyScpiCommand(_TriggerType, TRIG, "[:SEQuence]:SOURce");
            MyScpiCommand(_XCenterFreq, DISP, ":FANNotation");

            // Hooks the diagnostic parameter group into the SCPI extender, after the measurement
            // commands above.
            _diagParamGroup.ConnectScpi(_scpiExtender);

            // Builds an immediate command with two SCPI arguments: a file name string that
            // defaults to "IState.csv" and an optional boolean that defaults to true.
            ImmediateAction diagAction = new ImmediateAction();
            diagAction.ScpiParameters = new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[]
            {
                new Keysight.Ccl.Api.UI.Scpi.StringParameter(new StringDataElement("IState.csv")),
                new Keysight.Ccl.Api.UI.Scpi.BoolParameter(new BooleanDataElement(true)){IsOptional = true}
            };
            // The method parameters reuse the same DataElement objects as the SCPI parameters, in
            // the same order. Values parsed from the command therefore reach the callback as its
            // filename and isVsa arguments.
            diagAction.MethodParameters = new DataElement[]
            {
                diagAction.ScpiParameters[0].DataElement, diagAction.ScpiParameters[1].DataElement
            };
            // The delegate type Action<string, bool> must match the order and types of
            // MethodParameters.
            diagAction.CallbackDelegate = new Action<string, bool>(DoDiagStat);
            // The command path combines ":DIAGnostic" with ":SAV:", the measurement's SCPI name
            // and ":STAT", so each measurement gets its own save-state command.
            MyScpiCommand(diagAction, ":DIAGnostic", ":SAV:" + meas.ScpiName + ":STAT");
        }

        /// <summary>
        /// Callback for the diagnostic command. It passes the file name and flag through to
        /// DiagState.SerializeIState without changing them.
        /// </summary>
        private static void DoDiagStat(string filename, bool isVsa)
        {
            DiagState.SerializeIState(filename, isVsa);
        }

        /// <summary>
        /// The default state used in the factory, 1 Ghz.
        /// </summary>
        public static double DEFAULT_RF_CENTER_FREQ = 1000000000;
    }
}
