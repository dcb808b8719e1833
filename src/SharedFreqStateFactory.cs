/*
 * Builds the frequency-related state parameters that an analyzer measurement shares: the center
 * frequency step and its auto state, a UI center frequency, a hardware center frequency, and a
 * pair of frequency offsets. Every constructor chains into the one that takes a
 * ConfigurationTable. That constructor stores its inputs, works out half of the platform's minimum
 * non-zero span (zero for zero-span measurements) and then calls Initialize. Initialize reads
 * limits and defaults from the "PlatformDatabase" hashtable and creates each parameter whose key
 * the exclusion table does not list. With BBIQ or external mixing support, center frequencies
 * become per-input set parameters keyed by SignalInput; otherwise they are plain
 * FrequencyParameter objects, and any excluded parameter stays null.
 */
using BriroDor.Types;
using BriroDor.Serialize;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.ComponentModel;
using System.Linq;

namespace BriroDor.Measurements
{
	/// <summary>
	/// This class owns defining and creating the shared parameters related to frequency.
	/// Primarily the Center Frequency.
	/// </summary>
	[DesignerCategory("")]
	public class SharedFreqStateFactory : Application.StateFactoryBase
	{
		// --- Frequency Properties ---
		protected IFrequencyParameter _centerHW;
		/// <summary>
		/// Built only when the "Center Frequency UI" key is needed; it can hold an
		/// InputFreqSetParameter, which the CenterUI property unwraps to its RF item.
		/// </summary>
		protected IFrequencyParameter _centerUI;
        protected IFrequencyParameter _cfStep;
        protected IBooleanParameter _cfStepAuto;
        protected IFrequencyParameter _freqOffset;
        protected IFrequencyParameter _freqOffsetRF;
		/// <summary>
		/// Source of the platform database, the minimum span, "ExtMixFreqLimits" and the Name used
		/// in the save/recall prefix of set parameters.
		/// </summary>
		protected InstInterfaces.IDataDictionary _dataDictionary;
	    private string ScpiName { get; set; }
	    private Application.IApplication ParentApplication { get; set; }
	    private Hashtable PlatformDatabase { get; set; }
        private Hashtable ParametersToExclude { get; set; }
        /// <summary>
        /// These three flags read the stored ConfigurationTable, so they are fixed once
        /// construction finishes.
        /// </summary>
        private bool SupportBbiq { get { return _storedConfiguration.SupportBBIQ; } }
        private bool SupportExtMixing { get { return _storedConfiguration.SupportExternalMixing; } }
        /// <summary>
        /// Only the ConfigurationTable constructor can make this true; every other constructor
        /// builds a table with RF2PortExists left false.
        /// </summary>
        private bool Rf2PortExists { get { return _storedConfiguration.RF2PortExists; } }
        /// <summary>
        /// Narrows the center range at both ends; for example, a minimum non-zero span of 10 Hz
        /// gives 5, so a plain UI center runs from FreqMin + 5 to FreqMax - 5.
        /// </summary>
        private double HalfMinSpan { get; set; }
        private readonly ConfigurationTable _storedConfiguration;
        /// <summary>
        /// Assigned as RpgTicksPerRevolution to the step, the UI center, the offset, and the
        /// hardware center when the hardware center is the user-facing one.
        /// </summary>
        private const int FreqRpgRate = 48;

        /// <summary>
        /// Flags that choose how the parameters are built; all of them start false, so an empty
        /// table gives plain single-input parameters.
        /// </summary>
        public class ConfigurationTable
        {
            public bool SupportBBIQ { get; set; }
            public bool SupportExternalMixing { get; set; }
            public bool IsZeroSpanMeasurement { get; set; }
            public bool RF2PortExists { get; set; }

            public ConfigurationTable()
            {
                SupportBBIQ = false;
                SupportExternalMixing = false;
                IsZeroSpanMeasurement = false;
                RF2PortExists = false;
            }
        }

        public IFrequencyParameter CenterUI
        {
            get
            {
                // For a per-input set, callers get only the RF item; the BBIQ and external mixer
                // items are reachable only through the set itself.
                if (_centerUI is InputFreqSetParameter)
                    return ((InputFreqSetParameter)_centerUI).GetFreqParm(SignalInput.RF);
                else
                    return _centerUI;
            }
        }

        /// <summary>
        /// Unlike CenterUI, this returns the field unwrapped, so it can be an InputFreqSetParameter
        /// when the UI center is excluded and a set-capable flag is on.
        /// </summary>
        public IFrequencyParameter CenterHW
        {
            get { return _centerHW; }
        }

        public IFrequencyParameter CfStep
        {
            get { return _cfStep; }
        }

        public IBooleanParameter CfStepAuto
        {
            get { return _cfStepAuto; }
        }

        public IFrequencyParameter FreqOffset
        {
            get { return _freqOffset; }
        }

        public IFrequencyParameter FrequencyOffsetRf
        {
            get { return _freqOffsetRF; }
        }

		/// <summary>
		/// Passes a null parent application and turns off both BBIQ and external mixing.
		/// </summary>
		public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary, 
            Hashtable parametersToExclude)
            : this(dataDictionary, null, parametersToExclude, false, false)
		{ }

        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary, 
            Application.IApplication parentApplication,
            Hashtable parametersToExclude)
            : this(dataDictionary, parentApplication, parametersToExclude, false, false)
        { }

        // Nothing excluded; the center is kept per signal input, external mixing's included (the swept
        // analyzer's frequency rules read it so).
        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary,
            Application.IApplication parentApplication)
            : this(dataDictionary, parentApplication, null, false, true)
        { }

        /// <summary>
        /// Same as the five-argument form with external mixing off.
        /// </summary>
        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary,
            Application.IApplication parentApplication,
            Hashtable parametersToExclude,
            bool supportBbiq)
            : this(dataDictionary, parentApplication, parametersToExclude, supportBbiq, false)
        { }

        /// <summary>
        /// Defaults the command suffix to ":CENTer", which produces commands such as
        /// "[:SENSe]:FREQuency:CENTer".
        /// </summary>
        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary, 
            Application.IApplication parentApplication,
            Hashtable parametersToExclude, 
            bool supportBbiq,
            bool supportExtMixing)
            : this(dataDictionary, parentApplication, parametersToExclude, supportBbiq, supportExtMixing, ":CENTer")
        { }

        /// <summary>
        /// scpiName is appended after "[:SENSe]:FREQuency" for the center commands and is placed
        /// before ":STEP" for the step commands.
        /// </summary>
        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary,
            Application.IApplication parentApplication,
            Hashtable parametersToExclude,
            bool supportBbiq,
            bool supportExtMixing,
            string scpiName)
            : this(dataDictionary, parentApplication, parametersToExclude, supportBbiq, supportExtMixing, scpiName, false)
        { }

        /// <summary>
        /// Lets a caller mark a zero-span measurement while keeping the default ":CENTer" suffix.
        /// </summary>
        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary,
            Application.IApplication parentApplication,
            Hashtable parametersToExclude,
            bool supportBbiq,
            bool supportExtMixing,
            bool isZeroSpanMeas)
            : this(dataDictionary, parentApplication, parametersToExclude, supportBbiq, supportExtMixing, ":CENTer", isZeroSpanMeas)
        { }

        /// <summary>
        /// Packs the flags into a new ConfigurationTable, so RF2PortExists stays false along this
        /// path.
        /// </summary>
        public SharedFreqStateFactory(InstInterfaces.IDataDictionary dataDictionary,
            Application.IApplication parentApplication,
            Hashtable parametersToExclude,
            bool supportBbiq,
            bool supportExtMixing,
            string scpiName,
            bool isZeroSpanMeas)
            : this(dataDictionary, parentApplication, parametersToExclude, new ConfigurationTable(){ SupportBBIQ = supportBbiq, SupportExternalMixing = supportExtMixing, IsZeroSpanMeasurement = isZeroSpanMeas}, scpiName)
        { }
		
        /// <summary>
        /// configurationTable must be non-null because its IsZeroSpanMeasurement is read directly;
        /// every other constructor supplies one.
        /// </summary>
        public SharedFreqStateFactory(
            InstInterfaces.IDataDictionary dataDictionary,
            Application.IApplication parentApplication,
            Hashtable parametersToExclude,
            ConfigurationTable configurationTable,
            string scpiName = ":CENTer")
            : base("SharedFreqStateFactory")
        {
            _dataDictionary = dataDictionary;
            ParentApplication = parentApplication;
            ParametersToExclude = parametersToExclude;
            _storedConfiguration = configurationTable;
            ScpiName = scpiName;
            // Half of the smallest non-zero span becomes the margin that both center-frequency
            // paths subtract from the limits.
            HalfMinSpan = DepInfoUtility.GetNonZeroSpanMin(_dataDictionary) / 2.0;
            if (configurationTable.IsZeroSpanMeasurement)
            {
                //for zero span constructor: HalfMinSpan = 0 (for accomodating zero span single CF mode)
                HalfMinSpan = 0;
            }
            // Runs last because it reads every field set above, including HalfMinSpan and the
            // stored configuration.
            Initialize();
        }

        private void Initialize()
        {
            // Frequency limits and defaults all come from this platform table, and the
            // set-parameter path reads it again for its limits and the BBIQ default.
            PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            double freqMin = PlatformDatabase.SafeGet<double>("FreqMin");
            double freqMax = PlatformDatabase.SafeGet<double>("FreqMax");
            double cfDefault = PlatformDatabase.SafeGet<double>("CFDefault");
            double stopDefault = PlatformDatabase.SafeGet<double>("StopDefault");
            
            if (IsNeeded("Center Frequency Step"))
            {
                CreateCenterFrequencyStep(_dataDictionary, freqMax, stopDefault);
            }

            if (IsNeeded("Center Frequency Step State"))
            {
                CreateCenterFrequencyStepAuto();
            }

            // When the UI center exists, the hardware center is built bare: it gets no step or RPG
            // providers, no knob rate, no SCPI command and no external mixer lock.
            if (IsNeeded("Center Frequency UI"))
            {
                CreateCenterFrequencyUi(freqMin, freqMax, cfDefault);

                _centerUI.RpgTicksPerRevolution = FreqRpgRate;
                LockEmixPropertiesIfNeeded(_centerUI);
                // Because the UI key is needed here, CreateCenterFrequencyHw always takes its
                // plain path with unbounded limits.
                if (IsNeeded("Center Frequency"))
                {
                    CreateCenterFrequencyHw(cfDefault);
                }
            }
            else if (IsNeeded("Center Frequency"))
            {
                // Without a UI center, the hardware center becomes the user-facing parameter, so
                // it receives the providers, the knob rate and the SCPI command here.
                CreateCenterFrequencyHw(cfDefault);
                LockEmixPropertiesIfNeeded(_centerHW);
                // Set step provider on Center Freq -- the CFStepProvider has to 
                // be associated to a state parameter.
                _centerHW.StepProvider = new CFStepProvider(_dataDictionary, ParentApplication);
                _centerHW.RpgProvider = new CFRpgProvider(_dataDictionary, ParentApplication);
                _centerHW.RpgTicksPerRevolution = FreqRpgRate;
                SetScpiCommand(_centerHW, "[:SENSe]:FREQuency" + ScpiName);
            }
            
            // Frequency Offset is not locked because it generally shares one
            //      state parameter across one instance of sashimi.
            if (IsNeeded("Frequency Offset"))
            {
                CreateFrequencyOffset(_dataDictionary);
            }
        }

        /// <summary>
        /// A parameter counts as excluded only when the table maps its key to a non-null value; a
        /// null table, a missing key or a null value all mean it is needed.
        /// </summary>
        private bool IsNeeded(string keyName)
        {
            if (ParametersToExclude == null || ParametersToExclude[keyName] == null)
                return true;
            return false;
        }

        private void LockEmixPropertiesIfNeeded(IFrequencyParameter cf)
        {
            // Only a FrequencySetParameter has per-input items, and the external mixer item exists
            // only with licensed external mixing; otherwise nothing changes.
            if (cf is FrequencySetParameter && SupportExtMixing && Utils.IoUtils.ExtMixerIsLicensed)
            {
                // The cast is guarded by the type test above, so it cannot fail.
                FrequencySetParameter inputParam = (FrequencySetParameter)cf;

                // The external mixer item stops receiving broadcast center frequency settings, so the
                // external mixer center keeps its own value.
                inputParam.GetFreqItemInfo(SignalInput.Extmix).ReceiveBroadcastSettings = false;
                //De-pending on receive of EMIX Center frequency setting
            }
        }
         
        /// <summary>
        /// state is the same data dictionary, handed to the step and RPG providers.
        /// </summary>
        private void CreateCenterFrequencyStep(InstInterfaces.IDataDictionary state, double freqMax, double stopDefault)
        {
            _cfStep = new FrequencyParameter();
            _cfStep.FormatString = "{0:A13}Hz";
            _cfStep.Key = "Center Frequency Step";
            _cfStep.DisplayName = "CF Step";
            _cfStep.MaxValue = freqMax;
            // The step range is symmetric, so negative steps down to -FreqMax are accepted.
            _cfStep.MinValue = -1 * _cfStep.MaxValue;
            _cfStep.Accuracy = AccuracyFactory.Complex(12, 0);
            _cfStep.StepProvider = new CFStepStepProvider(state);
            _cfStep.RpgProvider = new FreqRpgProvider(state, ParentApplication);
            _cfStep.RpgTicksPerRevolution = FreqRpgRate;
            // Example: a StopDefault of 1e9 Hz gives (1e9 - 1e7) / 10 = 9.9e7 Hz.
            _cfStep.DefaultValue = (stopDefault - 10000000) / 10;
            SetScpiCommand(_cfStep, "[:SENSe]:FREQuency" + ScpiName + ":STEP[:INCRement]");
        }

        private void CreateCenterFrequencyStepAuto()
        {
            _cfStepAuto = new BooleanParameter();
            // The step starts in auto mode.
            _cfStepAuto.DefaultValue = true;
            _cfStepAuto.Key = "Center Frequency Step State";
            SetScpiCommand(_cfStepAuto, "[:SENSe]:FREQuency" + ScpiName + ":STEP:AUTO");
        }
        
        private void CreateCenterFrequencyUi(double freqMin, double freqMax, double cfDefault)
        {
            // Either BBIQ or external mixing support is enough to switch to the per-input set; the
            // limits there are offset by the same HalfMinSpan through FreqAdjUtilities.
            if (SupportExtMixing || SupportBbiq)
            {
                _centerUI = CreateCenterFreqAsInputFreqSetParameter(cfDefault);
            }
            else
            {
                _centerUI = new FrequencyParameter();
                SetScpiCommand(_centerUI, "[:SENSe]:FREQuency" + ScpiName);
                // With HalfMinSpan at zero for zero span, the range is exactly FreqMin to FreqMax.
                _centerUI.MaxValue = freqMax - HalfMinSpan;
                _centerUI.MinValue = freqMin + HalfMinSpan;
                _centerUI.DefaultValue = cfDefault;
                // This Value is set after DefaultValue and matches cfDefault, so a freshly
                // built parameter starts at the platform default.
                _centerUI.Value = cfDefault;
            }

            // The settings from here on apply to whichever kind of parameter was built above.
            _centerUI.FormatString = "{0:A13}Hz";
            _centerUI.Key = "Center Frequency UI";
            // The name is read from the resource catalog each time the lambda is invoked, not when
            // the parameter is built.
            _centerUI.DisplayNameGetMethod = () =>
            {
                return Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            };
            _centerUI.Accuracy = AccuracyFactory.Complex(13, 0);
        }

        private IFrequencyParameter CreateCenterFreqAsInputFreqSetParameter(double cfDefault)
        {
            // Example: a dictionary named "D" and an application named "P" give "P:D:CF"; a blank
            // or whitespace name is skipped, so with neither name the prefix stays ":CF".
            string prefix = ":CF";
            if (_dataDictionary != null && !(string.IsNullOrWhiteSpace(_dataDictionary.Name)))
                prefix = _dataDictionary.Name + prefix;
            if (ParentApplication != null && !(string.IsNullOrWhiteSpace(ParentApplication.Name)))
                prefix = ParentApplication.Name + ":" + prefix;
            InputFreqSetParameter cf = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ScpiName, _dataDictionary, SaveRecallType.BothSave, prefix);
            FreqAdjUtilities.OffsetMaxValueFromDbMax(cf, PlatformDatabase, HalfMinSpan, _dataDictionary);
            FreqAdjUtilities.OffsetMinValueFromDbMin(cf, PlatformDatabase, HalfMinSpan, _dataDictionary);
            // The platform default is snapped to a valid RF center before it becomes the RF item's
            // default and value.
            double defaultValue = FreqAdjUtilities.SnapToValidRFCenterFreq(cfDefault, PlatformDatabase);
            FreqAdjUtilities.InitializeDefaultAndValue(cf, defaultValue, SignalInput.RF);
            IFrequencyParameter freqParam = cf.GetFreqParm(SignalInput.RF);
            // Only the RF item gets providers at this point; the other inputs are wired in the
            // blocks below.
            freqParam.StepProvider = new CFStepProvider(_dataDictionary, ParentApplication);
            freqParam.RpgProvider = new CFRpgProvider(_dataDictionary, ParentApplication);

            //Set up for the RF2/Ext Freq Mixer
            if (SupportExtMixing && Utils.IoUtils.ExtMixerIsLicensed)
            {
                IFrequencyParameter extMixLimits = _dataDictionary.SafeGet<IFrequencyParameter>("ExtMixFreqLimits");
                // The external mixer center starts at the current Value of the "ExtMixFreqLimits"
                // parameter, so that parameter must already be in the dictionary.
                FreqAdjUtilities.InitializeDefaultAndValue(cf, extMixLimits.Value, SignalInput.Extmix);
                IFrequencyParameter freqParamExternalMixer = cf.GetFreqParm(SignalInput.Extmix);
                // The external mixer item gets its own provider instances with ForEmixCF set, so
                // the RF item's providers are left unchanged.
                var extMixStepProvider = new CFStepProvider(_dataDictionary, ParentApplication);
                extMixStepProvider.ForEmixCF = true;
                freqParamExternalMixer.StepProvider = extMixStepProvider;

                var extMixRpgProvider = new CFRpgProvider(_dataDictionary, ParentApplication);
                extMixRpgProvider.ForEmixCF = true;
                freqParamExternalMixer.RpgProvider = extMixRpgProvider;
            }

            // Add BBIQ CF.  This is only for analyzers with BBIQ board,  ie MXA/EXA, and not for
            // X or PXA since they already get this from MXA support package in their own code
            // enclosed with "MachineFreqOption.StandardPhase == "MXA""
            if (SupportBbiq)
            {
                FreqAdjUtilities.InitializeDefaultAndValue(
                    cf, 
                    PlatformDatabase.SafeGet<double>("BbiqCFDefault"),  
                    SignalInput.BBIQ);

                IFrequencyParameter freqParamBbiq = cf.GetFreqParm(SignalInput.BBIQ);
                // The BBIQ item shares the RF item's provider objects rather than copies of them.
                freqParamBbiq.StepProvider = freqParam.StepProvider;
                freqParamBbiq.RpgProvider = freqParam.RpgProvider;
            }
            // The SCPI commands are created only after every input item is configured.
            cf.CreateScpi(_scpiExtender);

            return cf;
        }
        private void CreateCenterFrequencyHw(double cfDefault)
        {
            // The set form is used only when there is no UI center and at least one of the
            // external mixing, BBIQ or RF2 flags is on.
            if (!IsNeeded("Center Frequency UI") && 
                (SupportExtMixing                       //only do this if this analyzer supports external mixing
                || SupportBbiq                          //something similar is done for BBIQ (so handle it too
                || Rf2PortExists))                      //new field in V1 and later hardware (so we handle it all the same)
            {
                _centerHW = CreateCenterFreqAsInputFreqSetParameter(cfDefault);
                // These settings are applied to the set returned by
                // CreateCenterFreqAsInputFreqSetParameter.
                _centerHW.Key = "Center Frequency";
                _centerHW.Accuracy = AccuracyFactory.Complex(12, 0);
                _centerHW.DisplayNameGetMethod = () =>
                {
                    return Application.ResourceCatalog.SoftpanelResources.CenterFreq;
                };
                _centerHW.FormatString = "{0:A13}Hz";
                return;
            }
            _centerHW = new FrequencyParameter();
            _centerHW.FormatString = "{0:A13}Hz";
            _centerHW.Key = "Center Frequency";
            _centerHW.DisplayName = "Center Freq";
            _centerHW.Accuracy = AccuracyFactory.Complex(12, 0);
            // The plain hardware center has no range limits, unlike the UI center.
            _centerHW.MaxValue = double.MaxValue;
            _centerHW.MinValue = double.MinValue;
            _centerHW.DefaultValue = cfDefault;
            _centerHW.Value = cfDefault;
        }

        /// <summary>
        /// Builds both offsets together, so "Frequency Offset RF" exists only when "Frequency
        /// Offset" is needed.
        /// </summary>
        private void CreateFrequencyOffset(InstInterfaces.IDataDictionary state)
        {
            _freqOffset = new FrequencyParameter();
            _freqOffset.FormatString = "{0:A13}Hz";
            _freqOffset.Key = "Frequency Offset";
            _freqOffset.Accuracy = AccuracyFactory.Complex(12, 0);
            _freqOffset.DisplayName = "Freq Offset";
            // Entered values pass through a LinearSequenceProvider(1) quantizer.
            _freqOffset.EntryQuantizer = new LinearSequenceProvider(1);
            // The offset is bounded to ±5e11 Hz and defaults to zero.
            _freqOffset.MaxValue = 5e+11;
            _freqOffset.MinValue = -5e+11;
            _freqOffset.StepProvider = new FreqStepProvider(state, ParentApplication);
            _freqOffset.RpgProvider = new FreqRpgProvider(state, ParentApplication);
            _freqOffset.RpgTicksPerRevolution = FreqRpgRate;
            _freqOffset.DefaultValue = 0.0;
            SetScpiCommand(_freqOffset, "[:SENSe]:FREQuency:OFFSet");
            // The same parameter answers both the SENSe offset command and the trace X-scale
            // offset alias.
            SetScpiCommandAlias(_freqOffset, "DISPlay:WINDow:TRACe<>:X[:SCALe]:OFFSet");

            _freqOffsetRF = new FrequencyParameter();
            _freqOffsetRF.Key = "Frequency Offset RF";
            _freqOffsetRF.DefaultValue = 0.0;
            _freqOffsetRF.Value = 0.0;
            // This companion starts at zero, has no SCPI command and is marked RecallOnly.
            _freqOffsetRF.SaveRecallType = SaveRecallType.RecallOnly;
        }
    }
}
