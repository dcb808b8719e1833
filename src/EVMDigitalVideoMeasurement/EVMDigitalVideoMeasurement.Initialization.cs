/*
 * Sets up the EVM digital video measurement: Initialize registers state factories and caches data
 * dictionary parameters in fields, InitializeRefs caches the attenuation and data-source
 * parameters, InitializeDataObjectHandlers subscribes timer and parameter-change events to restart
 * handlers, and InitDependencyResolver registers the dependency infos and then initializes the
 * resolver. Several fields cross these methods: m_ViewType and m_ViewTypeNum set in Initialize
 * feed the view dependency infos, and m_dataSource set in InitializeRefs is registered for
 * restarts. So Initialize and InitializeRefs must run before the handler and resolver setup that
 * read those fields.
 */
using System;
using System.Collections;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Physics;
using BriroDor.Types;


using System.Drawing;
using System.Resources;
using System.Timers;
using BriroDor.Dsp;
using Common.DR;


using Agilent.Vsa.Trace.Interop;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Steps.Interop;
using System.Windows;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {        

        #region "init/deinit"
        /// <summary>
        /// Each SafeGet lookup here follows the factory additions above it, so keep that order when
        /// moving lines; the fields filled here are read later, for example m_ViewType and
        /// m_ViewTypeNum by the view dependency infos in InitDependencyResolver.
        /// </summary>
        protected override void Initialize()
        {
            // This must be called first 
            base.Initialize();
            // Sets the display title text together with the ModAccuracy SCPI title selector.
            _viewAdapter.InitializeDisplayTitle("Mod Accuracy", MeasurementViewAdapter.DisplayTitleScpi.ModAccuracy);

            // Connect with the data dictionary
            StateFactoryManager stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            stateFactoryManager.Add(new EVMDigitalVideoStateFactory(base.DataDictionary), true);
            stateFactoryManager.Add(new MeasSetupStateFactory(this, base.DataDictionary), true);

            m_NormalizeState = DataDictionary.SafeGet<IBooleanParameter>("NormalizeState");
            m_RefTraceExistFlag = DataDictionary.SafeGet<IBooleanParameter>("RefTraceExistFlag");
            stateFactoryManager.Add(new DisplayParamsStateFactory(base.DataDictionary), true);

            // The view type enum and its numeric form are cached as a pair; InitDependencyResolver
            // hands them to ViewEnumDepInfo and ViewNumDepInfo in both orders.
            m_ViewType = DataDictionary.SafeGet<IEnumParameter>("DispViewType");
            m_ViewTypeNum = DataDictionary.SafeGet<IIntParameter>("DispViewTypeNum");

            // MER monitoring setup: the on/off state, the total count and the requested number of
            // points.
            m_MERMonitorState = DataDictionary.SafeGet<IBooleanParameter>("MERvsTimeState");
            m_MERTotalNum = DataDictionary.SafeGet<IIntParameter>("MERTotalNum");
            m_MERTotalPointsSetup = DataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup");

            // MER result parameters: overflow flag, failed and total point counts, and the total
            // time split across four double parameters by suffix.
            m_MEROverflowFlag = DataDictionary.SafeGet<IBooleanParameter>("MEROverflowFlag");
            m_MERFailedPoints = DataDictionary.SafeGet<IIntParameter>("MERFailedPoints");
            m_MERTotalPoints = DataDictionary.SafeGet<IIntParameter>("MERTotalPoints");
            m_MERTotalTime_D = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_D");
            m_MERTotalTime_H = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_H");
            m_MERTotalTime_M = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_M");
            m_MERTotalTime_S = DataDictionary.SafeGet<IDoubleParameter>("MERTotalTime_S");


            // The dictionary key is "Aperture"; only the field name differs.
            m_apertureForGD = DataDictionary.SafeGet<IDoubleParameter>("Aperture");
            stateFactoryManager.Add(new PeakTableStateFactory(base.DataDictionary), true);

        }

        /// <summary>
        /// Caches the parameters used for attenuation handling, data source selection and external
        /// gain.
        /// </summary>
        private void InitializeRefs()
        {

            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            // Auto attenuation is switched off when either the peak-to-mean ratio or the
            // mechanical atten range parameter is absent; a missing pre-adjust atten parameter
            // does not affect it, and the flag is never set back to true here.
            if (m_PeakToMeanRatio == null || m_OptAttenMinClip == null)
            {
                m_IsAutoAtten = false;
            }  

            // m_dataSource is later registered with the restart handler in
            // InitializeDataObjectHandlers, so this method must run first for that field to be
            // set.
            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
            m_isCaptureBufferValid = DataDictionary.SafeGet<IBooleanParameter>("IsCaptureBufferValid");


            // External Gain
            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Every subscription uses +=, so calling this method more than once attaches each handler
        /// again and restarts would fire repeatedly; call it once.
        /// </summary>
        private void InitializeDataObjectHandlers()
        {
            // Set up event handlers  
            timer_MER.Elapsed += new ElapsedEventHandler(OnTick);

            // Diagnostic acquisition parameter updates are routed to their own handler rather than
            // to a restart.
            m_diagAcqParamsEvents.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

            // A change to any of the three averaging parameters aborts and restarts the
            // measurement.
            _averageMode.ValueChanged += (AbortAndRestartMeas);
            _averageNumber.ValueChanged += (AbortAndRestartMeas);
            _averageState.ValueChanged += (AbortAndRestartMeas);

            RegisterWithRestartHandler(m_dataSource);
            EventHandler evh = new EventHandler(RestartProcessResults);

            // Changes to attenuation parameters raised through AttenParamFactory also abort and
            // restart; InitializeEvents is given this measurement.
            AttenParamFactory.RestartAttenParameterValueChanged += new EventHandler(AbortAndRestartMeas);
            AttenParamFactory.InitializeEvents(this);

            // Subscribes to frequency changes of both the center frequency and the "SetupInfoBw"
            // parameter.
            SubscribeToFrequencyChangeEvents(m_CenterFreq, DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw"));
        }

        /// <summary>
        /// With averaging on, a full abort and restart is requested; with it off, only the
        /// ProcessResults control event is signalled, so no restart happens.
        /// </summary>
        public void RestartProcessResults(object sender, EventArgs e)
        {
            if (_averageState.Value)
                AbortAndRestart(false);
            else
                this.SignalMeasControlEv(MeasControlEv.ProcessResults);
        }
        #endregion

        #region "ResolverDataset"
        /// <summary>
        /// Registers every dependency info and calls Init last. Type arrays passed to some infos
        /// name other dependency info types they are tied to, such as CenterFreqIqMeasDepInfo for
        /// IsBandZeroDepInfo.
        /// </summary>
        private void InitDependencyResolver()
        {
            IFrequencyParameter SetupInfoBw = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");

            // The lock is set before any Add so the resolver uses the same sync root as the data
            // objects.
            base.DependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;
            // The type array refers to CenterFreqIqMeasDepInfo, which is registered on the next
            // line.
            base.DependencyResolver.Add(new IsBandZeroDepInfo(base.DataDictionary, SetupInfoBw, new Type[]{ typeof(CenterFreqIqMeasDepInfo)}));                   
            base.DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, SetupInfoBw));

            // Takes the same two parameters as CenterFreqIqMeasDepInfo in the reverse order.
            // InfoBWDepInfo registered further down is a different type, as C# names are
            // case-sensitive, so both registrations are kept.
            base.DependencyResolver.Add(new InfoBwDepInfo(SetupInfoBw, m_CenterFreq)); 

            base.DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));


            base.DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            base.DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // The two type arrays differ only in their last entry: InternalPreampOnOffDepInfo in
            // the first, ElecAttenOnDepInfo in the second.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, SetupInfoBw,
                new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo)},
                new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo)});

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, SetupInfoBw);

            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);

            // These preamp and center frequency types are given only to the low band switch bypass
            // info passed to the microwave path helper.
            Type[] preampDepInfos = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo) , typeof(CenterFreqIqMeasDepInfo)};
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, preampDepInfos));

            base.DependencyResolver.Add(new IfGainAutoManDepInfo(m_IfGainAutoMan));

            // IF gain state is resolved from the IF gain on/off and auto/manual parameters, total
            // attenuation, internal preamp, center frequency and the setup info bandwidth.
            base.DependencyResolver.Add(new IfGainStateDepInfo(
                                                                m_IfGainOnOff,
                                                                m_IfGainAutoMan,
                                                                DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                                                                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                                                                m_CenterFreq, SetupInfoBw));


            // The two DVB helpers take the same three arguments in different orders, so check the
            // order when editing either call.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);

            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);

            AmplitudeCorrectionUtilities.AddDepInfos(base.MeasConfig, this, DependencyResolver);
 
            _dependencyResolver.Add(new GIDepInfo(DataDictionary));

            _dependencyResolver.Add(new FFTSizeDepInfo(DataDictionary));

            _dependencyResolver.Add(new TransDepInfo(DataDictionary));//univ
            _dependencyResolver.Add(new ModFomatDepInfo(DataDictionary));

            _dependencyResolver.Add(new AlphaDepInfo(DataDictionary));//univ
            _dependencyResolver.Add(new EVMTPSDepInfo(DataDictionary));//univ
            _dependencyResolver.Add(new InnerInterleaverDepInfo(DataDictionary));//univ

            _dependencyResolver.Add(new HPCodeRateDepInfo(DataDictionary));//univ
            _dependencyResolver.Add(new LPCodeRateDepInfo(DataDictionary));//univ


            _dependencyResolver.Add(new BERCountTypeDepInfo(DataDictionary));//univ
            _dependencyResolver.Add(new BERBitCountDepInfo(DataDictionary));
            _dependencyResolver.Add(new PayloadDepInfo(DataDictionary));//univ
           
            _dependencyResolver.Add(new EVMRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new DVBIQMismatchEstTypeDepInfo(DataDictionary));

            _dependencyResolver.Add(new DVBMirrorSpecFlagDepInfo(DataDictionary));

            _dependencyResolver.Add(new EqualizationFlagDepInfo(DataDictionary));//univ
  
            _dependencyResolver.Add(new SampleRateDepInfo(DataDictionary));    
            _dependencyResolver.Add(new SampleRateStateDepInfo(DataDictionary));//univ

            _dependencyResolver.Add(new NumDemodSymbolsDepInfo(DataDictionary));//univ

            _dependencyResolver.Add(new OutofBandFilteringDepInfo(DataDictionary));


            _dependencyResolver.Add(new FFTStartPosDepInfo(DataDictionary));


            _dependencyResolver.Add(new PhNoiseOptDepInfo(DataDictionary));


            _dependencyResolver.Add(new DVBMERvsTimeStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new DVBMERMonitorTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new DVBMERvsTimePointNumDepInfo(DataDictionary));

            _dependencyResolver.Add(new DVBMERLimitDepInfo(DataDictionary));
            _dependencyResolver.Add(new DVBRawDataFileNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new DVBMERvsTimeIntervalDepInfo(DataDictionary));

            _dependencyResolver.Add(new AnalysisSymIndexDepInfo(DataDictionary));
            _dependencyResolver.Add(new StartNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new StopNumDepInfo(DataDictionary));

            // EVMRestartDepInfo is given this measurement rather than the data dictionary.
            _dependencyResolver.Add(new EVMRestartDepInfo(this));

            DependencyResolver.Add(new DispViewTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new DispViewTypeNumDepInfo(DataDictionary));
            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewType, m_ViewTypeNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewTypeNum, m_ViewType));
            DependencyResolver.Add(new StartMaxMinDepInfo(DataDictionary));
            DependencyResolver.Add(new StopMaxMinDepInfo(DataDictionary));
            _dependencyResolver.Add(new DecodingStateAutoStartDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERMonitorAutoStartDepInfo(DataDictionary));
            _dependencyResolver.Add(new IInterleaverValueDepInfo(DataDictionary));

            _dependencyResolver.Add(new SampleRateDefaultDepInfo(DataDictionary));

            _dependencyResolver.Add(new InfoBWDepInfo(DataDictionary));
            // The general abort and restart info is tied to the center frequency, trigger restart
            // and both internal preamp dependency types.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new Type[] {typeof(CenterFreqIqMeasDepInfo), typeof(TriggerRestartDepInfo),typeof(InternalPreampOnOffDepInfo),typeof(InternalPreampBandDepInfo)}));
            base._dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
            base._dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            base._dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            DependencyResolver.Add(new IfBwDepInfo(DataDictionary));

            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);

            _dependencyResolver.Add(new PeakThresholdLineStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThresholdOnDepInfo(DataDictionary));
            // Init runs after every Add above, so any new dependency info belongs before this
            // call.
            base.DependencyResolver.Init();
        }
        #endregion

        #region "general methods"
        
        /// <summary>
        /// Caches the external preamp gain value and the selector that chooses which external gain
        /// value applies.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

		/// <summary>
		/// Reads the application's data dictionary and its "PlatformDatabase" Hashtable; if the
		/// parent application is not an IDataContainer, a plain Exception is thrown and neither
		/// field is set.
		/// </summary>
		private void GetAppDatabase()
        {
            // Get the application database from the application
            if (_parentApp is IDataContainer)
            {
                m_data = _parentApp.DataDictionary;
                m_platformDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }

        }

        /// <summary>
        /// Both set-point parameters are excluded from save/recall and get null SCPI command and
        /// query entries; each one's Key is then set to its display text.
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            // Connect SCPI recall parameter/methods
            _numSetPoints.SaveRecallType = SaveRecallType.NotSaved;
            // Passing null for both the command and the query leaves this parameter with no SCPI
            // command or query entry here.
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);

            //SCPI(Remote) setting value for QT UI
            _numSetPoints.Key = "Number of Set Points";

            //Adding Scpi for SetPointCounter
            _setPointCounter.SaveRecallType = SaveRecallType.NotSaved;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);

            // Same setup as for the number of set points: the key is set only after the SCPI
            // entries are cleared.
            _setPointCounter.Key = "Set Point Counter";

        }
        #endregion
    }
}
