/*
 * Multicarrier channel power measurement built on ChpMeasurement. Its overrides point the center
 * frequency at McChpCenterFrequency for frequency events and markers, and add McChpStateFactory's
 * parameters after the base factories. Initialize seeds span and center from the common parameters
 * adapter, so the data dictionary must already hold CommonParametersAdapterRef. The other
 * overrides set averaging to 200, fix the resolution bandwidth at 100e3 with auto off, configure
 * trigger parameters and dependencies, and register a single-result serializer.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Serialize;
using BriroDor.Types;
using Agilent.TMFramework.InstrumentIO;
using Xsa.Measurement.Core;


namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Multicarrier channel power measurement
    /// </summary>
    public class McChp : ChpMeasurement
    {
        /// <summary>
        /// This is the span to channel bandwidth ratio; Initialize turns an adapter channel power
        /// span of 10e6 into a span of 15e6.
        /// </summary>
        internal const double BW_SPAN_RATIO = 1.5;
        #region CON/DES

        public McChp(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }
        #endregion

        /// <summary>
        /// Number of single results
        /// </summary>
        protected override int NumScpiResults
        {
            get
            {
                // Five single results are reported.
                return 5;
            }
        }


        /// <summary>
        /// Center frequency of the multicarrier channel power measurement
        /// </summary>
        protected override IFrequencyParameter CenterFrequency
        {
            get { return base.DataDictionary.SafeGet<IFrequencyParameter>("McChpCenterFrequency"); }
        }

        private ICommonParametersAdapter _paramsAdapter;

        protected override void Initialize()
        {
            base.Initialize();

            // The adapter supplies the shared channel power span and center frequency used below.
            _paramsAdapter = (ICommonParametersAdapter)base.DataDictionary.SafeGet("CommonParametersAdapterRef", true);

            _averageNumber.DefaultValue = 200;
            _averageNumber.Value = 200;
            // The preset span stays 5e6 while the current span follows the adapter, so the initial
            // state and a preset can differ.
            Span.DefaultValue = 5.0e6;
            Span.Value = _paramsAdapter.ChanPowerSpan * BW_SPAN_RATIO;

            CenterFrequency.Value = _paramsAdapter.ChanPowerCenterFreq ;

            // Add carrier info parameter to view adapter
            ViewAdapter.Add("Carrier Info", (IIntParameter)(new IntParameter {
                Key = "Carrier Info", 
                MinValue = 1, MaxValue = 2, 
                DefaultValue = 1, Value = 1,
                SaveRecallType = SaveRecallType.Never}));
        }

        /// <summary>
        /// Frequency change events are wired to McChpCenterFrequency and Span rather than to the
        /// base center frequency.
        /// </summary>
        protected override void SubscribeToChangeEvents()
        {
            // Center freq
            base.SubscribeToFrequencyChangeEvents(
                        base.DataDictionary.SafeGet<IFrequencyParameter>("McChpCenterFrequency"),
                        base.DataDictionary.SafeGet<IFrequencyParameter>("Span")
                                                 );

        }

        /// <summary>Create MeasurementDataHandler</summary>
        protected override void CreateMarkerDataHandler()
        {
            // Twelve markers are created, and their center frequency is read from
            // McChpCenterFrequency.
            m_markerHandler = new McChpMarkerDataHandler(12, this.DataDictionary);
        }

        /// <summary>Create state factory.</summary>
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            base.CreateStateFactories(factoryManager);
            // The multicarrier parameters are added after the base factories.
            factoryManager.Add(new McChpStateFactory(), true);
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(true, this.DataDictionary, this.ScpiName, true, true, this.MeasConfig.SupportBBIQ, 
                new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false), true);
            _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, this.DataDictionary,
                true, true, true, true);
        }

        protected override void InitializeSweptCommonParams()
        {
            base.InitializeSweptCommonParams();

            // These run after the base defaults and override them: the resolution bandwidth is
            // manual at 100e3.
            m_ResBWAutoMan.DefaultValue = false;
            m_ResBWAutoMan.Value = m_ResBWAutoMan.DefaultValue;

            m_ResBW.DefaultValue = 100e3;
            m_ResBW.Value = m_ResBW.DefaultValue;
        }

        protected override void ConstructMeasResults()
        {
            // These are the parameters stored with each single result; the serializer writes them
            // under the CHP result name.
            string[] measResultParameterKeys = new string[]{
              "MsrChpCenterFrequency",
              "Span",
              "Internal Preamp",
              "Internal Preamp Band",
              "Detector",
              "Resolution Band Width",
              "Resolution Bandwidth Shape",
              "Video Bandwidth",
              "Average Number",
              "Average State",
              "Average Mode",
              "Integ BW",
              "IFGainAuto",
              "IFGain",
              "RRC Filter State",
              "RRC Filter BW",
              "RRC Filter Alpha",
              "PSD Unit", 
              "TriggerSource",
              "Sweep Time",
              "Sweep Time Auto",
              "Auto Sweep Time Rules",
              "Sweep Points",
              "Y Axis Unit",
              "Impedance"
          };

            // Serializer
            ChpMeasResultSerializer chpMeasResSerializer = new ChpMeasResultSerializer(SyncRoot
                , measResultParameterKeys, (Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "CHP");
            this.DataSerializers.Add(DataContainerType.SingleResult, chpMeasResSerializer);
        }

        /// <summary>
        /// This empty override sets up no integration bandwidth SCPI command for this measurement.
        /// </summary>
        protected override void SetIntegBwScpi()
        {
            // do nothing
        }
    }
}
