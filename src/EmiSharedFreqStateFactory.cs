/*
 * Builds the parameter objects that hold EMI receiver state. Three StateFactoryBase subclasses
 * each create and configure their parameters inside the constructor, setting keys, ranges,
 * defaults, step and knob providers and SCPI commands. EmiSharedFreqStateFactory reads frequency
 * limits from a "PlatformDatabase" hashtable in the data dictionary. It builds only the frequency
 * parameters whose keys are not excluded by the caller, and the center frequency is either a UI
 * parameter plus a plain hardware one, or a hardware parameter alone. EmiCommonBWStateFactory sets
 * up resolution bandwidth values, modes and shape, and EmiImportExportDataStateFactory sets up
 * hidden enum selections for data import and export.
 */
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class defines commonly used parameters like Center frequency,
    /// Center Frequency Step, Center Frequency Step Auto and
    /// Frequency Offset for EMI application.
    /// </summary>
    public class EmiSharedFreqStateFactory : StateFactoryBase
    {
        #region Data Members

        /// <summary>
        /// Created only when "Center Frequency" is not excluded, otherwise null; when the UI
        /// parameter also exists, this one gets no step or knob providers and no SCPI commands.
        /// </summary>
        protected IFrequencyParameter m_centerHW; // Center Frequency
        /// <summary>
        /// Null when "Center Frequency UI" is excluded; when present it is the parameter that the
        /// center-frequency SCPI commands address.
        /// </summary>
        protected IFrequencyParameter m_centerUI; // Center Frequency UI
        protected IFrequencyParameter m_cfStep; // Center Frequency Step
        protected IBooleanParameter m_cfStepAuto;// Center Frequency Step Auto
        protected IFrequencyParameter m_freqOffset; // Frequency Offset

        // Member variables of interface state 
        protected IApplication m_parent;
        /// <summary>
        /// Set in Initialize from the "PlatformDatabase" entry of the data dictionary, and supplies
        /// FreqMin, FreqMax, CFDefault and StopDefault.
        /// </summary>
        private Hashtable m_platform;
        /// <summary>
        /// Keys with a non-null value in this table suppress creation of the matching parameter; a
        /// null table means every parameter is created.
        /// </summary>
        private Hashtable m_parmsToExclude;
        protected IDataDictionary m_data;
        private ISAResourceManager m_resources;
        /// <summary>
        /// Used only in the constructors, to fetch the "EMIReceiver" resource manager.
        /// </summary>
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Static, so shared by every instance; used as RpgTicksPerRevolution for center frequency,
        /// CF step and frequency offset.
        /// </summary>
        private static int m_freqRpgRate = 48;
        #endregion
        #region Properties

        /// <summary>
        /// Setters replace the stored parameter only; providers and SCPI commands set up in
        /// Initialize are not applied to a replacement.
        /// </summary>
        public IFrequencyParameter CenterUI
        {
            get { return m_centerUI; }
            set { m_centerUI = value; }
        }

        public IFrequencyParameter CenterHW
        {
            get { return m_centerHW; }
            set { m_centerHW = value; }
        }

        public IFrequencyParameter CfStep
        {
            get { return m_cfStep; }
            set { m_cfStep = value; }
        }

        public IBooleanParameter CfStepAuto
        {
            get { return m_cfStepAuto; }
            set { m_cfStepAuto = value; }
        }

        public IFrequencyParameter FreqOffset
        {
            get { return m_freqOffset; }
            set { m_freqOffset = value; }
        }

        #endregion


        //Without IApplication as a Parameter
        public EmiSharedFreqStateFactory(IDataDictionary state, Hashtable ParmsToExclude) :
            base("SharedFreqStateFactory")
        {
            // With this constructor the parent stays null, and every step and knob provider built
            // in Initialize receives that null parent.
            m_data = state;
            m_parent = null;
            m_parmsToExclude = ParmsToExclude;
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Must be assigned before Initialize, because CreateCenterFrequencyUI reads its
            // disabled message from this resource manager.
            m_resources = factory.GetResourceManager("EMIReceiver");
            Initialize();
        }

        public EmiSharedFreqStateFactory(IDataDictionary state, IApplication parent, Hashtable ParmsToExclude) :
            base("SharedFreqStateFactory")
        {
            m_data = state;
            m_parent = parent;
            m_parmsToExclude = ParmsToExclude;
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            Initialize();
        }

        /// <summary>
        /// Builds the parameters in a fixed order: CF step, CF step auto, center frequency (UI
        /// and/or hardware), then frequency offset; each is skipped if its key is excluded.
        /// </summary>
        private void Initialize()
        {
            m_platform = m_data.SafeGet<Hashtable>("PlatformDatabase");
            double freqMin = m_platform.SafeGet<double>("FreqMin");
            double freqMax = m_platform.SafeGet<double>("FreqMax");
            double cfDefault = m_platform.SafeGet<double>("CFDefault");
            double stopDefault = m_platform.SafeGet<double>("StopDefault");

            if (IsNeeded("Center Frequency Step"))
            {
                // The CF step needs both freqMax, for its range, and StopDefault, for its default
                // value.
                CreateCFStep(m_data, freqMax, stopDefault);
            }
            if (IsNeeded("Center Frequency Step State"))
            {
                CreateCFStepAuto();
            }
            if (IsNeeded("Center Frequency UI"))
            {
                CreateCenterFrequencyUI(m_data, freqMin, freqMax, cfDefault);
                // The UI parameter gets EMI-specific step and knob providers, both built from the
                // same data and parent.
                m_centerUI.StepProvider = new EmiFreqStepProvider(m_data, m_parent);
                m_centerUI.RpgProvider = new EmiFreqRpgProvider(m_data, m_parent);
                m_centerUI.RpgTicksPerRevolution = m_freqRpgRate;
                // The CENTer command and its FIXed alias both map to the UI parameter, so remote
                // commands change it rather than the hardware parameter.
                SetScpiCommand(m_centerUI, "[:SENSe]:FREQuency:CENTer");
                SetScpiCommandAlias(m_centerUI, "[:SENSe]:FREQuency:FIXed");
                // A hardware parameter created on this path keeps only its range and default, with
                // no providers or SCPI commands.
                if (IsNeeded("Center Frequency"))
                {
                    CreateCenterFrequencyHW(freqMin, freqMax, cfDefault);
                }
            }
            else
            {
                if (IsNeeded("Center Frequency"))
                {
                    // Without a UI parameter, the hardware parameter takes on the providers, knob
                    // rate and both SCPI commands itself.
                    CreateCenterFrequencyHW(freqMin, freqMax, cfDefault);
                    m_centerHW.StepProvider = new CFStepProvider(m_data, m_parent, true);
                    m_centerHW.RpgProvider = new CFRpgProvider(m_data, m_parent);
                    m_centerHW.RpgTicksPerRevolution = m_freqRpgRate;
                    SetScpiCommand(m_centerHW, "[:SENSe]:FREQuency:CENTer");
                    SetScpiCommandAlias(m_centerHW, "[:SENSe]:FREQuency:FIXed");
                }
            }
            if (IsNeeded("Frequency Offset"))
            {
                CreateFrequencyOffset(m_data);
            }
        }

        /// <summary>
        /// Returns true when the table is null or the key maps to null; a Hashtable indexer yields
        /// null for a missing key, so missing keys and keys stored with a null value both count as
        /// needed. Example: a table holding only "Frequency Offset" with a non-null value skips the
        /// offset and creates the rest.
        /// </summary>
        private bool IsNeeded(string keyName)
        {
            if ((m_parmsToExclude == null) || ((m_parmsToExclude != null) && (m_parmsToExclude[keyName] == null)))
            {
                return true;
            }
            return false;
        }

        //Center Frequency Step
        private void CreateCFStep(IDataDictionary state, double freqMax, double stopDefault)
        {
            // Center Frequency Step
            m_cfStep = new FrequencyParameter();
            m_cfStep.FormatString = "{0:A13}Hz";
            m_cfStep.Key = "Center Frequency Step";
            m_cfStep.DisplayName = "CF Step";
            m_cfStep.MaxValue = freqMax;
            // The range runs from -freqMax to +freqMax, so a negative step is allowed.
            m_cfStep.MinValue = -freqMax;
            m_cfStep.Accuracy = AccuracyFactory.Complex(12, 0);
            m_cfStep.StepProvider = new EmiCFStepProvider(state, m_parent);
            m_cfStep.RpgProvider = new CFStepRpgProvider(state, m_parent);
            m_cfStep.RpgTicksPerRevolution = m_freqRpgRate;
            // Example: with StopDefault 1.01e9, the default step is (1.01e9 - 1e7) / 10 = 1e8 Hz.
            m_cfStep.DefaultValue = (stopDefault - 1e7) / 10.0;
            SetScpiCommand(m_cfStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
        }

        //Center Frequency Step Auto
        private void CreateCFStepAuto()
        {
            // Center Frequency Step Auto
            m_cfStepAuto = new BooleanParameter();
            // Auto step starts on; the parameter has no display name or range beyond its key and
            // SCPI command.
            m_cfStepAuto.DefaultValue = true;
            m_cfStepAuto.Key = "Center Frequency Step State";
            SetScpiCommand(m_cfStepAuto, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
        }

        //CenterFrequency
        private void CreateCenterFrequencyUI(IDataDictionary state, double freqMin, double freqMax, double cfDefault)
        {
            // Center Frequency
            m_centerUI = new FrequencyParameter();
            m_centerUI.FormatString = "{0:A13}Hz";
            m_centerUI.Key = "Center Frequency UI";
            m_centerUI.DisplayName = "Freq (Meters)";
            m_centerUI.Accuracy = AccuracyFactory.Complex(12, 0);
            m_centerUI.MaxValue = freqMax;
            m_centerUI.MinValue = freqMin;
            // Both the default and the current value are set, so the parameter starts at 5.15e8 Hz
            // without a preset.
            m_centerUI.DefaultValue = 5.15e8;
            m_centerUI.Value = 5.15e8;
            // Shown when the parameter is disabled; the text comes from the EMIReceiver resource
            // set, which is why m_resources is needed here.
            m_centerUI.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
        }

        //Center Frequency
        private void CreateCenterFrequencyHW(double freqMin, double freqMax, double cfDefault)
        {
            // Center Frequency
            m_centerHW = new FrequencyParameter();
            m_centerHW.FormatString = "{0:A13}Hz";
            m_centerHW.Key = "Center Frequency";
            m_centerHW.DisplayName = "Center Freq";
            m_centerHW.Accuracy = AccuracyFactory.Complex(12, 0);
            m_centerHW.MaxValue = freqMax;
            m_centerHW.MinValue = freqMin;
            m_centerHW.DefaultValue = 5.15e8;
            m_centerHW.Value = 5.15e8;
        }
        
        /// <summary>
        /// Unlike the center parameters, the offset range is fixed at ±5e11 Hz and does not depend
        /// on the platform limits.
        /// </summary>
        private void CreateFrequencyOffset(IDataDictionary state)
        {
            m_freqOffset = new FrequencyParameter();
            m_freqOffset.FormatString = "{0:A13}Hz";
            m_freqOffset.Key = "Frequency Offset";
            m_freqOffset.Accuracy = AccuracyFactory.Complex(12, 0);
            m_freqOffset.DisplayName = "Freq Offset";
            // Entered values are quantized on a linear sequence with step 1.0.
            m_freqOffset.EntryQuantizer = new LinearSequenceProvider(1.0);
            m_freqOffset.MaxValue = 5e11;
            m_freqOffset.MinValue = -5e11;
            m_freqOffset.StepProvider = new FreqStepProvider(state, m_parent); 
            m_freqOffset.RpgProvider = new FreqRpgProvider(state, m_parent);
            m_freqOffset.RpgTicksPerRevolution = m_freqRpgRate;
            m_freqOffset.DefaultValue = 0.0;
            
            // The offset is registered under two command and query pairs, a sense form and a
            // display trace X-scale form, so both paths read and write the same parameter; the
            // trace form has a <> slot in its path.
            _scpiExtender.SetScpiCommand(m_freqOffset, "[:SENSe]:FREQuency:OFFSet");
            _scpiExtender.SetScpiQuery(m_freqOffset, "[:SENSe]:FREQuency:OFFSet");
            _scpiExtender.SetScpiCommand(m_freqOffset, "DISPlay:WINDow:TRACe<>:X:[SCALe]:OFFSet");
            _scpiExtender.SetScpiQuery(m_freqOffset, "DISPlay:WINDow:TRACe<>:X:[SCALe]:OFFSet");
        }
    }

    /// <summary>
    /// This class defines commonly used parameters like RBW, RBW Shape for EMI application.
    /// </summary>
    public class EmiCommonBWStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Passed to the RBW step and knob providers so they can read the current state.
        /// </summary>
        protected IDataDictionary m_state;

        protected IFrequencyParameter m_rbw;
        protected IFrequencyParameter m_rbwx;
        protected IBooleanParameter m_rbwMode;
        protected IBooleanParameter m_rbwZspanMode;
        protected IEnumParameter m_rbwShape;

        /// <summary>
        /// displayName defaults to "RBW" and only labels m_rbw.
        /// </summary>
        public EmiCommonBWStateFactory(IDataDictionary data, string displayName = "RBW") : 
            base("EmiCommonBWStateFactory")
        {
            //Initialize all the parameters.
            m_state = data;

            #region BandWidth
            m_rbw = new FrequencyParameter();
            m_rbw.DisplayName = displayName;
            m_rbw.FormatString = "{0:A2}Hz";
            m_rbw.Key = "Resolution Band Width";
            // The chained assignment sets DefaultValue to 120e3 Hz and then copies it into Value.
            m_rbw.Value = m_rbw.DefaultValue = 120e3;
            m_rbw.MaxValue = 1e7;
            m_rbw.MinValue = 10;
            // NaN is rejected for RBW; the other parameters in this class leave NanAllowed unset.
            m_rbw.NanAllowed = false;
            // Uses 24 knob ticks per revolution, separate from the static rate used by the
            // frequency factory.
            m_rbw.RpgTicksPerRevolution = 24;
            m_rbw.StepProvider = new GpsaRbwStepProvider(m_state);
            m_rbw.RpgProvider = new BriroDor.GPSA.RbwRpgProvider(m_state);
            // Every parameter in this class uses RecallType.NoneModeAdd.
            m_rbw.SaveRecallType = RecallType.NoneModeAdd;

            // A separate bandwidth value keyed "Gaussian3dBRbw", with the same 10 Hz to 1e7 Hz
            // range as RBW but a 91000 Hz default and no providers.
            m_rbwx = new FrequencyParameter();
            m_rbwx.Key = "Gaussian3dBRbw";
            m_rbwx.FormatString = "{0:A2}Hz";
            m_rbwx.Value = m_rbwx.DefaultValue = 91000;
            m_rbwx.Value = m_rbwx.DefaultValue;
            m_rbwx.MaxValue = 1e7;
            m_rbwx.MinValue = 10;
            m_rbwx.SaveRecallType = RecallType.NoneModeAdd;

            m_rbwMode = new BooleanParameter();
            m_rbwMode.Key = "RbwMode";
            // RbwMode starts true for both its default and its current value.
            m_rbwMode.Value = m_rbwMode.DefaultValue = true;
            m_rbwMode.SaveRecallType = RecallType.NoneModeAdd;
            // This message comes from the common application resources, not the EMIReceiver
            // resource manager used by the frequency factory.
            m_rbwMode.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.MeasurementRunning);

            m_rbwZspanMode = new BooleanParameter();
            m_rbwZspanMode.Value = m_rbwZspanMode.DefaultValue = true;
            m_rbwZspanMode.Key = "Rbw ZspanMode";
            m_rbwZspanMode.SaveRecallType = RecallType.NoneModeAdd;

            // The shape defaults to Gaussian and, unlike the import/export enums, is constructed
            // with false.
            m_rbwShape = new EnumParameter<BriroDor.GPSA.RbwShape>(false);
            m_rbwShape.Key = "Resolution Bandwidth Shape";
            m_rbwShape.DefaultValue = BriroDor.GPSA.RbwShape.Gaussian;
            // Reentrant calls are allowed on the shape parameter.
            m_rbwShape.AllowReentrantCalls = true;
            m_rbwShape.SaveRecallType = RecallType.NoneModeAdd;
            #endregion
        }
    }

    /// <summary>
    /// This class defines the state used for importing and exporting EMI data,
    /// with its default values.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class EmiImportExportDataStateFactory: StateFactoryBase
    {
        #region Private Members
        private IEnumParameter m_exportDataType;
        private IEnumParameter m_exportTraceSelected;
        private IEnumParameter m_exportAmptdCorrSelected;
        private IEnumParameter m_exportLimitSelected;

        private IEnumParameter m_importDataType;
        private IEnumParameter m_importTraceSelected;
        private IEnumParameter m_importLimitSelected;
        private IEnumParameter m_importAmptdCorrDefDir;
        private IEnumParameter m_importLimitDefDir;

        #endregion

        #region Constructor
        /// <summary>
        /// All setup is delegated to InitializeDataObjects.
        /// </summary>
        public EmiImportExportDataStateFactory(IDataDictionary data) :
            base("EmiImportExportDataStateFactory")
        {
            InitializeDataObjects();
        }
        #endregion

        #region Private Members

         /// <summary>
         /// Every parameter follows one pattern: an EnumParameter built with true, a key, a default
         /// copied into Value, and RecallType.NoneModeAdd; all except the two default-directory
         /// parameters are also hidden from the customer.
         /// </summary>
         private void InitializeDataObjects()
         {
             #region ExportDataType
             m_exportDataType = new EnumParameter<enumEmiDataFileType>(true);
             m_exportDataType.Key = "Emi Export Data Type";
             m_exportDataType.DefaultValue = enumEmiDataFileType.Trace;
             m_exportDataType.Value = m_exportDataType.DefaultValue;
             m_exportDataType.CustomerVisible = false;
             m_exportDataType.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

             #region ExportTraceSelected
             // Export trace selection uses enumEmiTraceWAll, while import uses enumEmiTraceWOAll,
             // so the two do not share a value set.
             m_exportTraceSelected = new EnumParameter<enumEmiTraceWAll>(true);
             m_exportTraceSelected.Key = "Emi Export Selected Trace";
             m_exportTraceSelected.DefaultValue = enumEmiTraceWAll.Trace1;
             m_exportTraceSelected.Value = m_exportTraceSelected.DefaultValue;
             m_exportTraceSelected.CustomerVisible = false;
             m_exportTraceSelected.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

             #region ExportAmptdCorrSelected
             m_exportAmptdCorrSelected = new EnumParameter<enumEmiAmptdCorr>(true);
             m_exportAmptdCorrSelected.Key = "Emi Export Selected Amptd Corr";
             m_exportAmptdCorrSelected.DefaultValue = enumEmiAmptdCorr.Corr1;
             m_exportAmptdCorrSelected.Value = m_exportAmptdCorrSelected.DefaultValue;
             m_exportAmptdCorrSelected.CustomerVisible = false;
             m_exportAmptdCorrSelected.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

             #region ExportLimitSelected
             m_exportLimitSelected = new EnumParameter<enumEmiLimitLines>(true);
             m_exportLimitSelected.Key = "Emi Export Selected Limit";
             m_exportLimitSelected.DefaultValue = enumEmiLimitLines.Limit1;
             m_exportLimitSelected.Value = m_exportLimitSelected.DefaultValue;
             m_exportLimitSelected.CustomerVisible = false;
             m_exportLimitSelected.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

             #region ImportDataType
             m_importDataType = new EnumParameter<enumEmiDataFileType>(true);
             m_importDataType.Key = "Emi Import Data Type";
             m_importDataType.DefaultValue = enumEmiDataFileType.Trace;
             m_importDataType.Value = m_importDataType.DefaultValue;
             m_importDataType.CustomerVisible = false;
            m_importDataType.SaveRecallType = RecallType.NoneModeAdd;
            #endregion

            #region ImportTraceSelected
            m_importTraceSelected = new EnumParameter<enumEmiTraceWOAll>(true);
             m_importTraceSelected.Key = "Emi Import Selected Trace";
             m_importTraceSelected.CustomerVisible = false;
             m_importTraceSelected.SaveRecallType = RecallType.NoneModeAdd;
             // Here the chained assignment sets DefaultValue and Value together after the other
             // properties, with the same result as the two-step form used elsewhere.
             m_importTraceSelected.Value = m_importTraceSelected.DefaultValue = enumEmiTraceWOAll.Trace1;
             #endregion

             #region ImportLimitSelected
             m_importLimitSelected = new EnumParameter<enumEmiLimitLines>(true);
             m_importLimitSelected.Key = "Emi Import Selected Limit";
             m_importLimitSelected.DefaultValue = enumEmiLimitLines.Limit1;
             m_importLimitSelected.Value = m_importLimitSelected.DefaultValue;
             m_importLimitSelected.CustomerVisible = false;
             m_importLimitSelected.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

             #region ImportAmptdCorrDefDir
             // Both default-directory parameters start at Preloaded and, unlike the other
             // import/export parameters, leave CustomerVisible unchanged.
             m_importAmptdCorrDefDir = new EnumParameter<DefaultDirectory>(true);
             m_importAmptdCorrDefDir.Key = "Emi Import Amptd Corr Def Directory";
             m_importAmptdCorrDefDir.DefaultValue = DefaultDirectory.Preloaded;
             m_importAmptdCorrDefDir.Value = m_importAmptdCorrDefDir.DefaultValue;
             m_importAmptdCorrDefDir.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

             #region ImportLimitDefDir
             m_importLimitDefDir = new EnumParameter<DefaultDirectory>(true);
             m_importLimitDefDir.Key = "Emi Import Limit Def Directory";
             m_importLimitDefDir.DefaultValue = DefaultDirectory.Preloaded;
             m_importLimitDefDir.Value = m_importLimitDefDir.DefaultValue;
             m_importLimitDefDir.SaveRecallType = RecallType.NoneModeAdd;
             #endregion

         }

        #endregion

    }
}
