/*
 * Builds and configures the input parameters for a QPSK EVM style measurement and gives each one a
 * key, range, default, display format and SCPI command. Both constructors go through
 * doInputStateFactory, which creates every parameter object, passes them to Initialize for their
 * limits and defaults, and then to SetupScpiCommand to bind them under the measurement node. The
 * measurement mode changes the ranges and defaults of the measurement interval and the information
 * bandwidth. The platform Hashtable supplies the frequency limits and the bandwidth maximum. A
 * small nested shim keeps the bandwidth maximum in step with signal path changes.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Dsp;
using BriroDor.Types;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Utils;
using System;
using System.Collections;
using System.ComponentModel;

namespace BriroDor.Measurements.QpskEvm
{
    [DesignerCategory("")]
    public class InputStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Measurement interval in chips; its range and default depend on the MeasMode given to
        /// Initialize.
        /// </summary>
        private IIntParameter m_MeasInterval;
        private IEnumParameter m_SpectralInversion;
        private IFrequencyParameter m_ChipRate;
        private IBooleanParameter m_rrcFilter;
        private IDoubleParameter m_Alpha;
        private IStringParameter m_RefFilterType;
        private IStringParameter m_MeasFilterType;
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_FilterType;
        private IBooleanParameter m_IfGainOnOff;
        private IBooleanParameter m_IfGainAutoMan;
        private IFrequencyParameter m_FreqErrorLimit;
        private IDoubleParameter m_RmsEvmLimit;
        private IBooleanParameter m_QpskEvmResultIqOffset;
        private IEnumParameter m_QpskEvmResultIqOffsetFp;
        private IIntParameter m_PointsPerChip;
        /// <summary>
        /// Center frequency holding a separate frequency parameter per signal input; Initialize
        /// fetches the RF and BBIQ ones to set their limits.
        /// </summary>
        private InputFreqSetParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;
        private IEnumParameter m_TimeCorrections;
        /// <summary>
        /// EV-DO offset into the capture, in chips; paired with m_CDMA1XEVDO_OI_Length.
        /// </summary>
        private IIntParameter m_CDMA1XEVDO_OI_Start;
        private IIntParameter m_CDMA1XEVDO_OI_Length;
        /// <summary>
        /// Platform database read by key for frequency limits and defaults; it is also passed to
        /// the InfoBw helpers and the event shim.
        /// </summary>
        private Hashtable m_Platform;



        /// <summary>
        /// Constructor for input configuration when using SCPI.
        /// </summary>
        public InputStateFactory(Hashtable platform, string measNode)
            : base("InputStateFactory")
        {
            // The two-argument constructor always configures WCDMA ranges; use the three-argument
            // form for other modes.
            doInputStateFactory(platform, measNode, MeasMode.WCDMA);
        }

        /// <summary>
        /// Constructor for input configuration when using SCPI.
        /// </summary>
        public InputStateFactory(Hashtable platform, string measNode, MeasMode measMode)
            : base("InputStateFactory")
        {
            doInputStateFactory(platform, measNode, measMode);
        }

        /// <summary>
        /// Shared body of both constructors. Every field must be created here before Initialize
        /// runs, because Initialize dereferences each of them without null checks.
        /// </summary>
        private void doInputStateFactory(Hashtable platform, string measNode, MeasMode measMode) {
            // Must be stored first: the center frequency factory at 83 and Initialize both read
            // m_Platform.
            m_Platform = platform;
            m_FreqErrorLimit = new FrequencyParameter();
            m_MeasInterval = new IntParameter();
            m_RmsEvmLimit = new DoubleParameter();
            m_SpectralInversion = (IEnumParameter)new EnumParameter<SpectralInversion>(true);
            m_QpskEvmResultIqOffset = new BooleanParameter();
            m_QpskEvmResultIqOffsetFp = (IEnumParameter)new EnumParameter<EvmResultIqOffsetType>(true);
            m_ChipRate = new FrequencyParameter();
            m_rrcFilter = new BooleanParameter();
            m_Alpha = new DoubleParameter();
            m_InfoBw = new FrequencyParameter();
            m_FilterType = (IEnumParameter)new EnumParameter<BriroDor.Dsp.IFFilterShape>(true);
            m_IfGainOnOff = new BooleanParameter();
            m_IfGainAutoMan = new BooleanParameter();
            m_RefFilterType = new StringParameter();
            m_MeasFilterType = new StringParameter();
            m_PointsPerChip = new IntParameter();
            // Registers center frequency under the global "[:SENSe]:FREQuency" root with
            // ":CENTer", not under the measurement node, so its SCPI path is the same for every
            // measurement.
            m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_Platform, "EVMQpsk:CF");
            m_CenterFreqStep = new FrequencyParameter();
            m_CenterFreqStepState = new BooleanParameter();
            m_InternalPreamp = new BooleanParameter();
            // Unlike the other enum parameters this one is constructed with false, and Initialize
            // adds its two members by hand.
            m_InternalPreampBand = (IEnumParameter)new EnumParameter<PreampBand>(false);
            m_TimeCorrections = (IEnumParameter)new EnumParameter<BriroDor.Types.OnOffAuto>(true);
            this.m_TimeCorrections.Key = "Time Corrections";
            this.m_TimeCorrections.DefaultValue = (object)BriroDor.Types.OnOffAuto.On;
            this.m_TimeCorrections.Value = (object)BriroDor.Types.OnOffAuto.On;
            m_CDMA1XEVDO_OI_Start = new IntParameter();
            m_CDMA1XEVDO_OI_Length = new IntParameter();

            // Initialize has to come before SetupScpiCommand so that the parameters are fully
            // configured before they are bound to commands.
            Initialize(measMode);
            SetupScpiCommand(measNode);
        }

        /// <summary>
        /// Sets key, range, default and current value, format, step sizes and display name for each
        /// parameter. Where a default is assigned, Value is usually set to the same value right
        /// after it, so a new factory starts at its defaults.
        /// </summary>
        private void Initialize(MeasMode measMode)
        {
			
			// EV-DO offset: 0 to 2047 chips, default 400, stepped by 1 through StepProvider and by
			// 10 through RpgProvider.
			m_CDMA1XEVDO_OI_Start.DisabledErrorMessage = "";
			m_CDMA1XEVDO_OI_Start.EntryQuantizer = null;
			m_CDMA1XEVDO_OI_Start.FormatString = "{0:D}";
			m_CDMA1XEVDO_OI_Start.FormattedValue = "400";
			m_CDMA1XEVDO_OI_Start.Key = "CDMA1XEVDO_OI_START";
			m_CDMA1XEVDO_OI_Start.MaxValue = 2047;
			m_CDMA1XEVDO_OI_Start.MinValue = 0;
			m_CDMA1XEVDO_OI_Start.DefaultValue = 400;
			m_CDMA1XEVDO_OI_Start.Value = 400;
			m_CDMA1XEVDO_OI_Start.StepProvider = new ConstantStepProvider(1);
			m_CDMA1XEVDO_OI_Start.RpgProvider = new ConstantStepProvider(10);
			m_CDMA1XEVDO_OI_Start.DisplayName = "Offset";
			m_CDMA1XEVDO_OI_Start.FormattedValueSuffix = "chips";
			m_CDMA1XEVDO_OI_Length.DisabledErrorMessage = "";
			m_CDMA1XEVDO_OI_Length.EntryQuantizer = null;
			m_CDMA1XEVDO_OI_Length.FormatString = "{0:D}";
			m_CDMA1XEVDO_OI_Length.FormattedValue = "400";
			m_CDMA1XEVDO_OI_Length.Key = "CDMA1XEVDO_OI_LENGTH";
			// EV-DO length: 1 to 2048 chips, default 224, with the same step sizes as the offset.
			m_CDMA1XEVDO_OI_Length.MaxValue = 2048;
			m_CDMA1XEVDO_OI_Length.MinValue = 1;
			m_CDMA1XEVDO_OI_Length.DefaultValue = 224;
			m_CDMA1XEVDO_OI_Length.Value = 224;
			m_CDMA1XEVDO_OI_Length.StepProvider = new ConstantStepProvider(1);
			m_CDMA1XEVDO_OI_Length.RpgProvider = new ConstantStepProvider(10);
			m_CDMA1XEVDO_OI_Length.DisplayName = "Length";
			m_CDMA1XEVDO_OI_Length.FormattedValueSuffix = "chips";
			m_FreqErrorLimit.DisabledErrorMessage = "";
			m_FreqErrorLimit.EntryQuantizer = null;
			m_FreqErrorLimit.FormatString = "{0:A5}Hz";
			m_FreqErrorLimit.Key = "FreqErrorLimit";
			// Frequency error limit in Hz: 0 to 300000, default 100, StepProvider step 100,
			// RpgProvider step 1, shown with no decimal places.
			m_FreqErrorLimit.MaxValue = 300000;
			m_FreqErrorLimit.MinValue = 0;
			m_FreqErrorLimit.DefaultValue = 100;
			m_FreqErrorLimit.Value = 100;
			m_FreqErrorLimit.Accuracy = AccuracyFactory.Fixed(0);
			m_FreqErrorLimit.StepProvider = new ConstantStepProvider(100);
			m_FreqErrorLimit.RpgProvider = new ConstantStepProvider(1);
			m_FreqErrorLimit.DisplayName = "Freq Error";
			m_MeasInterval.DisabledErrorMessage = "";
			m_MeasInterval.EntryQuantizer = null;
			m_MeasInterval.FormatString = "{0:D}";
			m_MeasInterval.FormattedValue = "0";
			m_MeasInterval.Key = "MeasInterval";
			// Only CDMA1XEVDO gets the short interval (1 to 2048 chips, default 224). Every other
			// mode, including the WCDMA default, gets 128 to 5120 chips with default 2560.
			if (measMode == MeasMode.CDMA1XEVDO){
				m_MeasInterval.MaxValue = 2048;
				m_MeasInterval.MinValue = 1;
				m_MeasInterval.DefaultValue = 224;
				m_MeasInterval.Value = 224;
			} 
			else{
				m_MeasInterval.MaxValue = 5120;
				m_MeasInterval.MinValue = 128;
				m_MeasInterval.DefaultValue = 2560;
				m_MeasInterval.Value = 2560;
			}
			m_MeasInterval.StepProvider = new ConstantStepProvider(1);
			m_MeasInterval.RpgProvider = new ConstantStepProvider(10);
			m_MeasInterval.DisplayName = "Meas Interval";
			m_MeasInterval.FormattedValueSuffix = "chips";
			m_RmsEvmLimit.DisabledErrorMessage = "";
			m_RmsEvmLimit.EntryQuantizer = null;
			m_RmsEvmLimit.FormatString = "{0:A5}";
			m_RmsEvmLimit.Key = "RmsEvmLimit";
			// RMS EVM limit in percent: 0 to 100, default 17.5, one decimal place, steps of 0.1.
			m_RmsEvmLimit.MaxValue = 100;
			m_RmsEvmLimit.MinValue = 0;
			m_RmsEvmLimit.DefaultValue = 17.5;
			m_RmsEvmLimit.Value = 17.5;
			m_RmsEvmLimit.Accuracy = AccuracyFactory.Fixed(1);
			m_RmsEvmLimit.StepProvider = new ConstantStepProvider(0.1);
			m_RmsEvmLimit.RpgProvider = new ConstantStepProvider(0.1);
			m_RmsEvmLimit.DisplayName = "RMS EVM";
			m_RmsEvmLimit.FormattedValueSuffix = "%";
			m_SpectralInversion.DefaultValue = BriroDor.Dsp.SpectralInversion.Normal;
			m_SpectralInversion.DisabledErrorMessage = "";
			m_SpectralInversion.FormatProvider = null;
			m_SpectralInversion.Key = "SpectralInversion";
			m_SpectralInversion.Value = BriroDor.Dsp.SpectralInversion.Normal;
			m_SpectralInversion.WrapAround = true;
			m_QpskEvmResultIqOffset.DisabledErrorMessage = "";
			m_QpskEvmResultIqOffset.FormatProvider = null;
			m_QpskEvmResultIqOffset.FormattedValue = "On";
			m_QpskEvmResultIqOffset.Key = "QpskEvmResultIqOffset";
			m_QpskEvmResultIqOffset.DefaultValue = true;
			m_QpskEvmResultIqOffset.Value = true;
			m_QpskEvmResultIqOffset.WrapAround = true;
			((ISetting)m_QpskEvmResultIqOffsetFp).Key = "QpskEvmResultIqOffsetFp";
			this.m_QpskEvmResultIqOffsetFp.DefaultValue = (object)WcdmaEnums.EvmResultIqOffsetType.Standard;
			this.m_QpskEvmResultIqOffsetFp.Value = (object)WcdmaEnums.EvmResultIqOffsetType.Standard;
			this.m_QpskEvmResultIqOffsetFp.SaveRecallType = SaveRecallType.None;
			m_ChipRate.DisabledErrorMessage = "";
			m_ChipRate.EntryQuantizer = null;
			m_ChipRate.FormatString = "{0:A5} Hz";
			m_ChipRate.Key = "ChipRate";
			// Chip rate from 100 kHz to 20 MHz, default 3.84 MHz, stepped by 1 kHz through both
			// providers.
			m_ChipRate.MaxValue = 20000000;
			m_ChipRate.MinValue = 100000;
			m_ChipRate.DefaultValue = 3.84E+06;
			m_ChipRate.Value = 3.84E+06;
			m_ChipRate.Accuracy = AccuracyFactory.Fixed(-2);
			m_ChipRate.RpgProvider = new ConstantStepProvider(1000);
			m_ChipRate.StepProvider = new ConstantStepProvider(1000);
			m_ChipRate.DisplayName = "Chip Rate";
			m_rrcFilter.Key = "RRC Filter";
			m_rrcFilter.DefaultValue = true;
			m_rrcFilter.Value = true;
			this.m_rrcFilter.SaveRecallType = SaveRecallType.Calibration;
			m_Alpha.DisabledErrorMessage = "";
			m_Alpha.EntryQuantizer = null;
			m_Alpha.FormatString = "{0:F2}";
			m_Alpha.Key = "Alpha";
			// Roll-off factor from 0.01 to 0.50, default 0.22, shown with "{0:F2}" (for example
			// "0.22"), stepped by 0.05 or by 0.01.
			m_Alpha.MaxValue = 0.50;
			m_Alpha.MinValue = 0.01;
			m_Alpha.DefaultValue = 0.22;
			m_Alpha.Value = 0.22;
			m_Alpha.Accuracy = AccuracyFactory.Fixed(2);
			m_Alpha.StepProvider = new ConstantStepProvider(0.05);
			m_Alpha.RpgProvider = new ConstantStepProvider(0.01);
			m_Alpha.DisplayName = "Alpha";
			m_FilterType.DefaultValue = BriroDor.Dsp.IFFilterShape.FlatTop;
			m_FilterType.DisabledErrorMessage = "";
			m_FilterType.FormatProvider = null;
			m_FilterType.Key = "FilterType";
			m_FilterType.SaveRecallType = SaveRecallType.Calibration;
			m_FilterType.Value = BriroDor.Dsp.IFFilterShape.FlatTop;
			m_FilterType.WrapAround = true;
			m_InfoBw.Key = "InfoBw";
			m_InfoBw.FormatString = "{0:A5}Hz";
			// The upper bound comes from the platform through InfoBwUtils rather than from a
			// constant. The handler at 363 adjusts it again later.
			m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform, true, false);
			m_InfoBw.MinValue = 1000;
			m_InfoBw.DefaultValue = 6000000;
			m_InfoBw.Value = m_InfoBw.DefaultValue;
			InfoBwUtils.SetRpgStepQuantizer(m_InfoBw, m_Platform);
			m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
			m_InfoBw.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.InfoBw;
			// CDMA1XEVDO and CDMA2K replace the 6 MHz default set above with 1.5 MHz, and Value
			// follows it. Other modes keep 6 MHz.
			if (measMode == MeasMode.CDMA1XEVDO || measMode == MeasMode.CDMA2K)
			{
				m_InfoBw.DefaultValue = 1500000;
				m_InfoBw.Value = m_InfoBw.DefaultValue;
			}

			// The shim captures InfoBw and the platform so that every signal path change calls
			// AdjustMaxValue. Each factory built adds its own subscription; no unsubscription
			// happens here.
			InputParamEventShim eventShim = new InputParamEventShim();
			eventShim.InfoBW = m_InfoBw;
			eventShim.PlatformDatabase = m_Platform;
			IoUtils.SubscribeToSignalPathValueChanges(eventShim.SignalInput_ValueChanged);
			m_IfGainOnOff.DisabledErrorMessage = "";
			m_IfGainOnOff.FormatProvider = null;
			m_IfGainOnOff.FormattedValue = "Off";
			m_IfGainOnOff.Key = "IFGain";
			m_IfGainOnOff.DefaultValue = false;
			m_IfGainOnOff.Value = false;
			m_IfGainAutoMan.DisabledErrorMessage = "";
			m_IfGainAutoMan.FormatProvider = null;
			m_IfGainAutoMan.FormattedValue = "On";
			m_IfGainAutoMan.Key = "IFGainAuto";
			m_IfGainAutoMan.DefaultValue = true;
			m_IfGainAutoMan.Value = true;
			// Both filter-type strings have an empty default but start with a named filter value,
			// limited to 30 characters.
			m_RefFilterType.Key = "RefFilterType";
			m_RefFilterType.MaximumLength = 30;
			m_RefFilterType.DefaultValue = "";
			m_RefFilterType.Value = "RAISED_COSINE";
			m_MeasFilterType.Key = "MeasFilterType";
			m_MeasFilterType.MaximumLength = 30;
			m_MeasFilterType.DefaultValue = "";
			m_MeasFilterType.Value = "ROOT_RAISED_COSINE";
			m_PointsPerChip.Key = "Points per Chip";
			// Only a minimum of 1 is set; no maximum is assigned here.
			m_PointsPerChip.MinValue = 1;
			m_PointsPerChip.DefaultValue = 4;
			m_PointsPerChip.Value = 4;
			m_CenterFreq.Accuracy = AccuracyFactory.Complex(11);
			m_CenterFreq.Key = "Center Frequency";
			m_CenterFreq.FormatString = "{0:A11}Hz";
			m_CenterFreq.SaveRecallType = SaveRecallType.Calibration;
			m_CenterFreq.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
			// Each key must exist and hold a boxed double. A missing key unboxes null and throws
			// NullReferenceException, and a boxed int throws InvalidCastException.
			double mindefault = (double)m_Platform["FreqMin"];
			double maxdefault = (double)m_Platform["FreqMax"];
			double bbiqMinDefault = (double)m_Platform["BbiqFreqMin"];
			double bbiqMaxDefault = (double)m_Platform["BbiqFreqMax"];
			double bbiqCfDefault = (double)m_Platform["BbiqCFDefault"];
			IFrequencyParameter freqParm = m_CenterFreq.GetFreqParm(SignalInput.RF);
			// The RF range is pulled 5 Hz inside the platform limits on each side. For example,
			// FreqMin 10 and FreqMax 1000 give 15 to 995.
			freqParm.MaxValue = maxdefault - 5.0; 
			freqParm.MinValue = mindefault + 5.0; 
			freqParm.DefaultValue = (double)m_Platform["CFDefault"]; 
			freqParm.Value = freqParm.DefaultValue;
			// BBIQ gets its own range, narrowed by 5 Hz in the same way, and its own platform
			// default.
			IFrequencyParameter freqParmBbiq = m_CenterFreq.GetFreqParm(SignalInput.BBIQ);
			freqParmBbiq.MaxValue = bbiqMaxDefault - 5.0;
			freqParmBbiq.MinValue = bbiqMinDefault + 5.0;
			freqParmBbiq.DefaultValue = bbiqCfDefault;
			freqParmBbiq.Value = freqParmBbiq.DefaultValue;
			m_CenterFreqStep.Key = "Center Frequency Step";
			m_CenterFreqStep.Accuracy = AccuracyFactory.Complex(11);
			m_CenterFreqStep.FormatString = "{0:A11}Hz";
			m_CenterFreqStep.FormattedValue = "10.000 MHz";
			// CF step from 0 to 10 GHz with a default of 5 MHz. The Accuracy set at 298 replaces
			// the Complex(11) set at 290.
			m_CenterFreqStep.MaxValue =10000000000;
			m_CenterFreqStep.MinValue = 0;
			m_CenterFreqStep.DefaultValue = 5000000;
			m_CenterFreqStep.Value = m_CenterFreqStep.DefaultValue;
			m_CenterFreqStep.DisplayName = "CF Step";
			m_CenterFreqStep.Accuracy = AccuracyFactory.Fixed(0);
			m_CenterFreqStepState.Key = "Center Frequency Step State";
			m_CenterFreqStepState.FormattedValue = "On";
			m_CenterFreqStepState.DefaultValue = true;
			m_CenterFreqStepState.Value = true;

			((ISetting)m_InternalPreamp).Key = "Internal Preamp";
			m_InternalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.DISABLED_PREAMP_NOT_AVAILABLE);
			((IParameter<bool>)m_InternalPreamp).DefaultValue = false;
			((IParameter<bool>)m_InternalPreamp).Value = false;
			((ISetting)m_InternalPreampBand).Key = "Internal Preamp Band";
			// Adds two members, Low and Full, each with a display label, a SCPI token and a
			// number. The default is Low.
			this.m_InternalPreampBand.Members.Add(new EnumMemberInfo((object)PreampBand.Low, "Low", "LOW", 1, true, enabled: true));
			this.m_InternalPreampBand.Members.Add(new EnumMemberInfo((object)PreampBand.Full, "Full", "FULL", 2, true, enabled: true));
			this.m_InternalPreampBand.DefaultValue = (object)PreampBand.Low;
			this.m_InternalPreampBand.Value = this.m_InternalPreampBand.DefaultValue;

			((ISetting)m_TimeCorrections).Key = "Time Corrections";
			this.m_TimeCorrections.DefaultValue = (object)BriroDor.Types.OnOffAuto.On;
		}

        /// <summary>
        /// Binds each parameter to a SCPI path under the measurement node. With node "EVMQpsk", the
        /// frequency error limit becomes ":CALCulate:EVMQpsk:LIMit:FERRor" and the chip rate
        /// becomes "[:SENSe]:EVMQpsk:CRATe".
        /// </summary>
        private void SetupScpiCommand(string node)
        {
			string calcNode = ":CALCulate:" + node;
			string sensNode = "[:SENSe]:" + node;

			SetScpiCommand(m_FreqErrorLimit, calcNode + ":LIMit:FERRor");
			SetScpiCommand(m_MeasInterval, sensNode + ":SWEep:POINts");
			SetScpiCommand(m_RmsEvmLimit, calcNode + ":LIMit:RMS");
			SetScpiCommand(m_SpectralInversion, sensNode + ":SPECtrum");
			SetScpiCommand(m_QpskEvmResultIqOffset, calcNode + ":IQOFfset:INCLude");
			SetScpiCommand(m_ChipRate, sensNode + ":CRATe");
			SetScpiCommand(m_rrcFilter, sensNode + ":FILTer[:RRC][:STATe]");
			SetScpiCommand(m_Alpha, sensNode + ":FILTer[:RRC]:ALPHa");
			// An alias makes alpha reachable both under FILTer and directly under the node.
			SetScpiCommandAlias(m_Alpha, sensNode + ":ALPHa");
			SetScpiCommand(m_InfoBw, sensNode + ":BANDwidth[:RESolution]");
			SetScpiCommand(m_FilterType, sensNode + ":BANDwidth:SHAPe");
			// The IF gain parameters get SCPI commands only when the hardware reports IF gain.
			// Otherwise they still exist but have no command.
			if (IoUtils.IFGainIsAvailable)
			{
				SetScpiCommand(m_IfGainOnOff, sensNode + ":IF:GAIN[:STATe]");
				SetScpiCommand(m_IfGainAutoMan, sensNode + ":IF:GAIN:AUTO[:STATe]");
			}
			// BWIDth aliases mirror the BANDwidth commands for InfoBw and the filter shape.
			SetScpiCommandAlias(m_InfoBw, sensNode + ":BWIDth[:RESolution]");
			SetScpiCommandAlias(m_FilterType, sensNode + ":BWIDth:SHAPe");
			// The center frequency registers its own commands through the base class's
			// _scpiExtender, using the root given at 83.
			m_CenterFreq.CreateScpi(_scpiExtender);
			// The CF step commands use a fixed global path, independent of the measurement node.
			SetScpiCommand(m_CenterFreqStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
			SetScpiCommand(m_CenterFreqStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
			// Preamp state and band are bound only when an internal preamp is available, using
			// shared SCPI strings.
			if(IoUtils.InternalPreampAvailable) {
                SetScpiCommand(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
			}

			// The EV-DO offset and length commands are registered for every mode, not only
			// CDMA1XEVDO.
			SetScpiCommand(m_CDMA1XEVDO_OI_Start, sensNode + ":MEAS:OFFSet");
			SetScpiCommand(m_CDMA1XEVDO_OI_Length, sensNode + ":MEAS:LENGth");
		}

		private void SetDefaultValueForC2k()
		{
			// Only the upper bound changes; minimum, default and current value stay as Initialize
			// left them.
			m_MeasInterval.MaxValue = 1536;
		}

		/// <summary>
		/// Carries the state the signal-input handler needs, because the handler is subscribed as
		/// an instance method.
		/// </summary>
		private class InputParamEventShim
		{
			public IFrequencyParameter InfoBW { get; set; }
			public Hashtable PlatformDatabase { get; set; }

			/// <summary>
			/// Sender and event args are ignored. Each change recomputes the InfoBW maximum from
			/// the platform database.
			/// </summary>
			public void SignalInput_ValueChanged(object sender, EventArgs e)
			{
				InfoBwUtils.AdjustMaxValue(InfoBW, PlatformDatabase);
			}
		}
    }
}
