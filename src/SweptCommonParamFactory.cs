namespace BriroDor.Measurements
{
    using System;
    using System.Collections;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    /// A DataFactory that creates the common parameters for a base class. This class inherits from the
    /// StateFactoryBase, which populates the basic information of each parameter created.
    /// Subsequent measurements (e.g. FM, AM, SpecAn) should inherit this class to create their own set of
    /// parameter
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SweptCommonParamFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// The max sweep points this measurement supports
        /// </summary>
        public const int MAX_SWEEP_POINTS = 20001;

        private Hashtable m_platformDb;
        private IFrequencyParameter m_resBw; // Specifies resolution bandwidth
        private IBooleanParameter m_resBwAuto; // Specifies resolution bandwidth is in auto mode
        private IEnumParameter m_resBwType; // Specifies resolution bandwidth filter shape
        private IFrequencyParameter m_videoBw; // Specifies video bandwidth
        private IBooleanParameter m_videoBwAuto; // Specifies video bandwidth is in auto mode
        private ITimeParameter m_sweepTime; // Specifies sweep time
        private IBooleanParameter m_sweepTimeAuto; // Specifies sweep time is in auto mode
        private IIntParameter m_sweepPoints; // Specifies number of points per sweep
        private IBooleanParameter m_ifDitheringState; // Specifies IF dithering is on or off
        private IBooleanParameter m_imageProtectionState; // Specifies image protection is on or off
        private IEnumParameter m_sweepTypeUI; // Specifies sweep type to be used on meas UI

        /// <summary>
        /// Initializes a new instance of the <see cref="SweptCommonParamFactory"/> class.
        /// </summary>
        /// <param name="data">RuntimeData Instance</param>
        /// <param name="measNode">MeasNode of the current measurement</param>
        public SweptCommonParamFactory(IDataDictionary data, string measNode)
            : this(data, measNode, true, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SweptCommonParamFactory"/> class.
        /// </summary>
        /// <param name="data">RuntimeData Instance</param>
        /// <param name="measNode">MeasNode of the current measurement</param>
        /// <param name="createScpiCommand">True if scpi command</param>
        /// <param name="createScpiQuery">True if scpi query</param>
        public SweptCommonParamFactory(IDataDictionary data, string measNode, bool createScpiCommand, bool createScpiQuery)
            : base("SweptCommonParamFactory")
        {
            // Retrieve the Platform Database from the Instrument Data Dictionary
            ISystemApplication system = InstrumentServiceProvider.GetService<ISystemApplication>();
            // The platform database is read once here; the bandwidth sets and the LO sweep check
            // below all depend on it, so it must be fetched before any parameter is built.
            m_platformDb = ((IDataContainer)system).DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // The RBW entry quantizer snaps typed values onto the platform's RBW set rather than
            // leaving them continuous.
            var rbwSetProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_platformDb["RbwSetTenPercent"]));
            // These 1-3-10 steps drive only the VBW step keys, while the VBW knob walks the
            // platform set instead, so the two can land on different values.
            double[] rbwSelectabilities = { 1, 3, 10, 30, 100, 300, 1000, 3000, 10000, 30000, 100000, 300000, 1000000, 3000000, 8000000, 50000000 };

            // The VBW array is kept in a local because it feeds both the entry quantizer and the
            // knob provider below.
            double[] vbwRpgSet = (double[])m_platformDb["VbwSetRpgTenPercent"];
            var vbwSetProvider = new ExplicitSequenceProvider(new ExplicitSequence(vbwRpgSet));

            // Resolution Bandwidth
            m_resBw = new FrequencyParameter();
            m_resBw.Accuracy = AccuracyFactory.Fixed(2);
            m_resBw.CustomerVisible = true;
            m_resBw.DisabledErrorMessage = string.Empty;
            m_resBw.DisplayName = "RBW";
            m_resBw.DynamicMax = null;
            m_resBw.DynamicMin = null;
            m_resBw.EntryQuantizer = rbwSetProvider;
            m_resBw.FormatString = "{0:A5}Hz";
            // This formatted text is only the initial display string and does not match the 100
            // kHz default set further down.
            m_resBw.FormattedValue = "9.1 kHz";
            m_resBw.Key = "Resolution Band Width";
            // The RBW range is 1 Hz to 8 MHz, although the VBW step list reaches 50 MHz; the RBW
            // limit is independent of that list.
            m_resBw.MaxValue = 8e6;
            m_resBw.MinValue = 1;
            m_resBw.DefaultValue = 100000;
            m_resBw.NanAllowed = false; // CQ 9197 Make NaN unallowable
            // The RBW knob and step providers are built from the runtime data rather than from the
            // fixed sets above, so their steps can follow current state.
            m_resBw.RpgProvider = new RbwRpgProvider(data);
            m_resBw.StepProvider = new RbwStepProvider(data);
            m_resBw.SaveRecallType = RPGParameterType.MeasurementApp;
            // Each bandwidth command also gets a BWIDth alias so both spellings reach the same
            // parameter.
            SetScpiCommand(m_resBw, "[:SENSe]:" + measNode + ":BANDwidth[:RESolution]", createScpiCommand, createScpiQuery);
            SetScpiCommandAlias(m_resBw, "[:SENSe]:" + measNode + ":BWIDth[:RESolution]", createScpiCommand, createScpiQuery);

            // Resolution Bandwidth Auto
            m_resBwAuto = new BooleanParameter();
            m_resBwAuto.CustomerVisible = true;
            m_resBwAuto.DisabledErrorMessage = string.Empty;
            m_resBwAuto.DisplayName = string.Empty;
            m_resBwAuto.FormatProvider = null;
            m_resBwAuto.FormattedValue = "On";
            m_resBwAuto.Key = "Resolution Bandwidth Auto";
            m_resBwAuto.WrapAround = true;
            m_resBwAuto.SaveRecallType = RPGParameterType.MeasurementApp;
            SetScpiCommand(m_resBwAuto, "[:SENSe]:" + measNode + ":BANDwidth[:RESolution]:AUTO", createScpiCommand, createScpiQuery);
            SetScpiCommandAlias(m_resBwAuto, "[:SENSe]:" + measNode + ":BWIDth[:RESolution]:AUTO", createScpiCommand, createScpiQuery);

            // Resolution Bandwidth Filter
            m_resBwType = new EnumParameter<FilterType>(true);
            m_resBwType.Key = "Resolution Bandwidth Shape";
            m_resBwType.SaveRecallType = RPGParameterType.MeasurementApp;
            m_resBwType.WrapAround = true;
            SetScpiCommand(m_resBwType, "[:SENSe]:" + measNode + ":BANDwidth:SHAPe", createScpiCommand, createScpiQuery);
            SetScpiCommandAlias(m_resBwType, "[:SENSe]:" + measNode + ":BWIDth:SHAPe", createScpiCommand, createScpiQuery);

            // Video Bandwidth
            m_videoBw = new FrequencyParameter();
            m_videoBw.CustomerVisible = true;
            m_videoBw.DisabledErrorMessage = string.Empty;
            m_videoBw.DisplayName = "VBW";
            m_videoBw.DynamicMax = null;
            m_videoBw.DynamicMin = null;
            m_videoBw.EntryQuantizer = vbwSetProvider;
            m_videoBw.FormatString = "{0:A5}Hz";
            m_videoBw.Key = "Video Bandwidth";
            // VBW may go up to 50 MHz, above the 8 MHz RBW maximum.
            m_videoBw.MaxValue = 5e7;
            m_videoBw.MinValue = 1;
            m_videoBw.NanAllowed = false; // CQ 9197 Make NaN unallowable
            m_videoBw.RpgProvider = new PredefinedStepProvider(vbwRpgSet);

            m_videoBw.StepProvider = new PredefinedStepProvider(rbwSelectabilities);
            m_videoBw.SaveRecallType = RPGParameterType.MeasurementApp;
            SetScpiCommand(m_videoBw, "[:SENSe]:" + measNode + ":BANDwidth:VIDeo", createScpiCommand, createScpiQuery);
            SetScpiCommandAlias(m_videoBw, "[:SENSe]:" + measNode + ":BWIDth:VIDeo", createScpiCommand, createScpiQuery);

            // Video Bandwidth Auto
            m_videoBwAuto = new BooleanParameter();
            m_videoBwAuto.CustomerVisible = true;
            m_videoBwAuto.DisabledErrorMessage = string.Empty;
            m_videoBwAuto.DisplayName = string.Empty;
            m_videoBwAuto.FormatProvider = null;
            m_videoBwAuto.FormattedValue = "On";
            m_videoBwAuto.Key = "Video Bandwidth Auto";
            m_videoBwAuto.WrapAround = true;
            m_videoBwAuto.SaveRecallType = RPGParameterType.MeasurementApp;
            // Setting WrapAround a second time changes nothing.
            m_videoBwAuto.WrapAround = true;
            SetScpiCommand(m_videoBwAuto, "[:SENSe]:" + measNode + ":BANDwidth:VIDeo:AUTO", createScpiCommand, createScpiQuery);
            SetScpiCommandAlias(m_videoBwAuto, "[:SENSe]:" + measNode + ":BWIDth:VIDeo:AUTO", createScpiCommand, createScpiQuery);

            // Sweep Points
            m_sweepPoints = new IntParameter();
            m_sweepPoints.CustomerVisible = true;
            m_sweepPoints.DisplayName = "Points";
            m_sweepPoints.DisabledErrorMessage = string.Empty;
            m_sweepPoints.FormatString = "{0:D}";
            // Points run from 101 to MAX_SWEEP_POINTS; the step and knob providers are denied, so
            // the count can only be typed in.
            m_sweepPoints.MaxValue = MAX_SWEEP_POINTS;
            m_sweepPoints.MinValue = 101;         // GPSA has fixed 101 minimum sweep points
            m_sweepPoints.DefaultValue = 1001;
            m_sweepPoints.Key = "Sweep Points";
            m_sweepPoints.StepProvider = new DeniedStepProvider();
            m_sweepPoints.RpgProvider = new DeniedRpgProvider();
            m_sweepPoints.SaveRecallType = RPGParameterType.MeasurementApp;
            // Value is seeded from the default here so the parameter never starts outside its
            // range.
            m_sweepPoints.Value = m_sweepPoints.DefaultValue;
            SetScpiCommand(m_sweepPoints, "[:SENSe]:" + measNode + ":SWEep:POINts", createScpiCommand, createScpiQuery);

            // Sweep Time
            m_sweepTime = new TimeParameter();
            m_sweepTime.CustomerVisible = true;
            m_sweepTime.DisplayName = SoftpanelResources.SweepTime;
            m_sweepTime.DisabledErrorMessage = string.Empty;
            m_sweepTime.DynamicMax = null;
            m_sweepTime.DynamicMin = null;
            m_sweepTime.FormatString = "{0:A3}s";
            m_sweepTime.Key = "Sweep Time";
            m_sweepTime.MaxValue = GPSA.Rules.SweepTimeRule.MAX_SWEEPTIME;
            m_sweepTime.NanAllowed = false;
            // With a sweeping LO the floor is 1 ms; otherwise it drops to 100 ns (100 × 1e-9 s).
            // The same platform check also picks the sweep type default below.
            m_sweepTime.MinValue = PlatformUtils.LOCanSweep(m_platformDb) ? 0.001 : 100 * 0.000000001;
            // The 3 ms default sits above both possible minimums, so it is valid on either
            // platform.
            m_sweepTime.DefaultValue = 0.003;
            // 48 knob ticks make one full revolution when adjusting sweep time.
            m_sweepTime.RpgTicksPerRevolution = 48;
            m_sweepTime.SaveRecallType = RPGParameterType.MeasurementApp;
            m_sweepTime.Value = m_sweepTime.DefaultValue;
            SetScpiCommand(m_sweepTime, "[:SENSe]:" + measNode + ":SWEep:TIME", createScpiCommand, createScpiQuery);

            // Sweep Time Auto
            m_sweepTimeAuto = new BooleanParameter();
            m_sweepTimeAuto.CustomerVisible = true;
            m_sweepTimeAuto.FormattedValue = "On";
            m_sweepTimeAuto.Key = "Sweep Time Auto";
            m_sweepTimeAuto.SaveRecallType = RPGParameterType.MeasurementApp;
            m_sweepTimeAuto.WrapAround = true;
            SetScpiCommand(m_sweepTimeAuto, "[:SENSe]:" + measNode + ":SWEep:TIME:AUTO", createScpiCommand, createScpiQuery);

            // Sweep Type
            m_sweepTypeUI = new EnumParameter<BriroDor.Types.AcquisitionTech>(true);
            m_sweepTypeUI.Key = "MeasSweepTypeUI";
            // Swept is the default only when the LO can sweep; otherwise the default falls back to
            // FFT acquisition.
            m_sweepTypeUI.DefaultValue = PlatformUtils.LOCanSweep(m_platformDb) ? BriroDor.Types.AcquisitionTech.Swept : BriroDor.Types.AcquisitionTech.Fft;
            m_sweepTypeUI.Value = m_sweepTypeUI.DefaultValue;
            // Sweep type is saved under its own recall category rather than with the measurement
            // settings.
            m_sweepTypeUI.SaveRecallType = RPGParameterType.SweepType;

            // My next set of commands are onboard only and GPSA doesn't handle them, so make sure the
            // PW file is able to call into the IDataProvider, even if the command doesn't do anything.

            // IF Dithering
            m_ifDitheringState = new BooleanParameter();
            m_ifDitheringState.Key = "IF Dithering";
            m_ifDitheringState.DefaultValue = true;
            m_ifDitheringState.Value = true;                       
            // The dithering parameter always exists with a default of on, but its remote command
            // is registered only when the hardware offers dithering.
            if (IoUtils.IsIfDitheringAvailable)
            {
                // This command has no measurement node in its path, so it is the same for every
                // measurement built from this factory.
                SetScpiCommand(m_ifDitheringState, "[:SENSe]:SWEep:IF:DITHer", createScpiCommand, createScpiQuery);
            }

            // Image Protection
            m_imageProtectionState = new BooleanParameter();
            m_imageProtectionState.Key = "Image Protection";
            m_imageProtectionState.DefaultValue = true;
            m_imageProtectionState.Value = true;
            // As with dithering, the parameter is always created but is reachable remotely only
            // when image protection is available.
            if (IoUtils.IsImageProtectionAvailable)
            {
                SetScpiCommand(m_imageProtectionState, "[:SENSe]:SWEep:IMAGeprot", createScpiCommand, createScpiQuery);
            }
        }

        /// <summary>
        /// Set Step and Rpg providers based on App State value  
        /// </summary>
        /// <param name="data"> IDataDictionary object</param>
        public void SetStepRpgProviders(IDataDictionary data)
        {
            // Needed for Sweep time parameter
            m_sweepTime.EntryQuantizer = new SweepTimeSetProvider(data);
            m_sweepTime.RpgProvider = new SweepTimeRpgProvider(data);
            m_sweepTime.StepProvider = new SweepTimeStepProvider(data);
        }
    }
}
