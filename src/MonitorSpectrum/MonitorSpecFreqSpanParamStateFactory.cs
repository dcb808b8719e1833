/*
 * Builds the monitor spectrum frequency state on top of the shared frequency factory, adding a
 * span and a first-start flag and giving the inherited center and CF step parameters
 * monitor-specific defaults and knob and step providers. The constructor chain merges "Center
 * Frequency UI" and "Frequency Offset" into the exclusion table handed to the base. It then
 * creates the new parameters before configuring them, because configuration writes to _span.
 */
using System.ComponentModel;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using IApplication = BriroDor.Application.IApplication;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpecFreqSpanParamStateFactory : SharedFreqStateFactory
    {
        public const double DEFAULT_CF_RF_VALUE = 1E9;
        protected IFrequencyParameter _span;
        protected IBooleanParameter _firstStart;

        /// <summary>
        /// Convenience overload that wraps the external mixing flag in a new ConfigurationTable and
        /// uses ":CENTer" as the SCPI name.
        /// </summary>
        public MonitorSpecFreqSpanParamStateFactory(IDataDictionary dataDictionary, IApplication parentApplication, bool supportExtMixing, Hashtable excludeTable = null)
            : this(dataDictionary, parentApplication, new ConfigurationTable() {SupportExternalMixing = supportExtMixing}, excludeTable, ":CENTer")
        { }

        public MonitorSpecFreqSpanParamStateFactory(IDataDictionary dataDictionary, IApplication parentApplication, ConfigurationTable configurationTable, 
            Hashtable excludeTable = null, string scpiName = ":CENTer")
            : base(dataDictionary, parentApplication, CreateParmsToExcludeTable(excludeTable), configurationTable, scpiName)
        {
            // Must run before ConfigureComponent, which dereferences _span.
            InitializeComponent();
            ConfigureComponent(dataDictionary);

            //The default min and max of center freqeuncy is defined by MSA. Set CFRF to be same as MSA
            if (_centerHW != null)
            {
                // Widens the center frequency limits to the full double range.
                _centerHW.MaxValue = double.MaxValue;
                _centerHW.MinValue = double.MinValue;
            }
        }

        /// <summary>
        /// Creates a table when none is given; otherwise it adds to the caller's table in place.
        /// </summary>
        static Hashtable CreateParmsToExcludeTable(Hashtable excludeTable)
        {
            if (excludeTable == null)
            {
                excludeTable = new Hashtable();
            }
            AddParamsToExcludeTable(excludeTable);
            return excludeTable;
        }

        private static void AddParamsToExcludeTable(Hashtable excludeTable)
        {
            // Hashtable.Add throws ArgumentException if the caller's table already holds either
            // key.
            excludeTable.Add("Center Frequency UI", true);
            excludeTable.Add("Frequency Offset", true);
        }


        private void InitializeComponent()
        {
            _span = new FrequencyParameter();
            _firstStart = new BooleanParameter();
            // 
            // _span
            // 
            _span.CustomerVisible = true;
            _span.DisabledErrorMessage = "";
            _span.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.Span;
            _span.DynamicMax = null;
            _span.DynamicMin = null;
            _span.EntryQuantizer = null;
            _span.FormatString = "{0:A9}Hz";
            _span.FormattedValue = "1.00000000 MHz";
            _span.Key = "_span";
            _span.MinValue = 10;
            _span.NanAllowed = false;
            _span.SaveRecallType = StateInfoType.InstrStateFile;
            _scpiExtender.SetScpiCommand(_span, null);
            _scpiExtender.SetScpiQuery(_span, null);
            _span.DefaultValue = 1E6;
            _span.Value = _span.DefaultValue;
            _firstStart.Key = "MonotorSpectrumFirstRun";
            _firstStart.DefaultValue = false;
            _firstStart.Value = _firstStart.DefaultValue;
            _firstStart.SaveRecallType = StateInfoType.InstrStateFile;
        }

        /// <summary>
        /// Configure the component
        /// </summary>
        /// <param name="data"></param>
        private void ConfigureComponent(IDataDictionary data)
        {
            if (_centerHW != null)
            {
                _centerHW.DefaultValue = DEFAULT_CF_RF_VALUE;
                _centerHW.RpgProvider = new MonitorSpecFrequencyRpgProvider(data);
                _centerHW.StepProvider = new MonitorSpecCenterFrequencyStepProvider(data);
            }

            // The inherited CF step gets a 5 MHz default, knob moves of span/200 and key steps
            // from the threePPD sequence.
            if (_cfStep != null)
            {
                _cfStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
                _cfStep.FormatString = "{0:A11}Hz";
                _cfStep.RpgProvider = new MonitorSpecFrequencyRpgProvider(data);
                _cfStep.StepProvider = new MonitorSpecCFStepStepProvider();
                _cfStep.DefaultValue = 5E6;
                _cfStep.Value = 5E6;
            }

            if (_cfStepAuto != null)
            {
                _cfStepAuto.DefaultValue = true;
                _cfStepAuto.Value = true;
            }

            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            // Renames the key set in InitializeComponent to "Span", the same string
            // MonitorSpecFrequencyRpgProvider looks up in the data dictionary.
            _span.Key = "Span";
            // The upper span limit comes from the platform database entry "SpanMax"; the lower
            // limit stays at the 10 set in InitializeComponent.
            _span.MaxValue = platformDatabase.SafeGet<double>("SpanMax");
            _span.RpgProvider = new MonitorSpecSpanRpgProvider();
            _span.StepProvider = new MonitorSpecSpanStepProvider();
            _span.SaveRecallType = StateInfoType.InstrStateFile;
            _span.DefaultValue = 1E6;
            _span.Value = _span.DefaultValue;

            SetScpiCommand(_span, "[:SENSe]:MONitor:FREQuency:SPAN");
        }

        /// <summary>
        /// Span is the current frequency span
        /// </summary>
        public IFrequencyParameter Span
        {
            get { return _span; }
        }

        /// <summary>
        /// First Start
        /// </summary>
        public IBooleanParameter FirstStart
        {
            get { return _firstStart; }
        }
    }
}
