/*
 * Runs the digital cable TV modulation accuracy measurement. The constructor builds the settings,
 * results and marker parameters through state factories and wires their dependency rules, and
 * ConstructRelationWithMac creates the analysis engine that does the demodulation. Each cycle goes
 * OnSetup, then OnAcquisition, then the engine's Completed event, then OnProcessResults. That last
 * step copies the engine's vectors and scalars into the data dictionary, derives peaks, channel
 * power, frequency response and bit error results, and averages them when averaging is on. SCPI
 * read and fetch requests are answered from those stored results by index, with invalid-result
 * placeholders for missing vectors.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Common.DR;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// The digital cable TV EVM measurement. Its state factories, marker commands and result
    /// serializer hold it; the scalar results of the carrier view are read back from its data
    /// dictionary.
    /// </summary>
    public class DigitalCATVEvmMeasurement : MeasurementBase
    {
        /// <summary>
        /// The result vectors of the measurement, in the order of the results state factory's
        /// vector arrays (the invalid-result array holds one entry per member).
        /// </summary>
        public enum StmEvmMeasurementEnum
        {
            IqRawDataV,
            /// <summary>
            /// GetMacOutput writes the reference I/Q to its own ResIqRefMeasDataV parameter, not
            /// through this slot.
            /// </summary>
            IqRefMeasDataV,
            IqMeasDataV,
            EvmV,
            MagErrV,
            PhaseErrV,
            AmpVsFreqV,
            PhaseVsFreqV,
            GroupDelayVsFreqV,
            CIRAmpVsTimeV,
            MerV,
        }

        // Scalar results in export order; the position keys hold integers.
        private static readonly string[] s_scalarKeys = new string[]
        {
            NameStrings.ResEvmRms, NameStrings.ResEvmPk, NameStrings.ResEvmPkPos,
            NameStrings.ResMerRms, NameStrings.ResMerPk, NameStrings.ResMerPkPos,
            NameStrings.ResMagErrRms, NameStrings.ResMagErrPk, NameStrings.ResMagErrPkPos,
            NameStrings.ResPhaseErrRms, NameStrings.ResPhaseErrPk, NameStrings.ResPhaseErrPkPos,
            NameStrings.ResFreqErr, NameStrings.ResIqOffset, NameStrings.ResQuadErr,
            NameStrings.ResGainImb, NameStrings.ResSNR, NameStrings.ResClkErr,
            NameStrings.ResChannelPower
        };

        // The scalars that are averaged as they are.
        private static readonly string[] s_averagedKeys = new string[]
        {
            NameStrings.ResEvmRms, NameStrings.ResMagErrRms, NameStrings.ResPhaseErrRms,
            NameStrings.ResFreqErr, NameStrings.ResIqOffset, NameStrings.ResQuadErr, NameStrings.ResGainImb,
            NameStrings.ResSNR, NameStrings.ResClkErr
        };

        /// <summary> Peak volts squared of I/Q into 50 ohms are 10 dB below a milliwatt. </summary>
        public static readonly float VOLTS_SQ_TO_0DBM_FOR_50OHM = 10f;

        /// <summary>
        /// Exposed as SyncRoot and shared with the result serializer. It guards the completion flag
        /// and is taken before DataObject.SyncRoot when results are written.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Set by OnMacCompleted and cleared by OnSetup. OnProcessResults does nothing until it is
        /// set.
        /// </summary>
        private bool m_AcqCompleted;
        /// <summary>
        /// Source of the frequency limits for a newly made center frequency and of the maximum IF
        /// gain.
        /// </summary>
        private Hashtable m_platformDB;
        private DigitalCATVEvmMac m_macMeas;
        private MarkerDataHandler m_markerDataHandler;
        private DigitalCATVEvmMeasResultSerializer m_xsb;
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_infoBw;
        private IBooleanParameter m_IfGainAutoMan;
        private IBooleanParameter m_IfGainOnOff;
        private IBooleanParameter m_adcDitherState;
        /// <summary>
        /// Result vectors indexed by StmEvmMeasurementEnum. Index 1 of a read or fetch is answered
        /// by the scalar results instead.
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors;
        /// <summary>
        /// Per-index placeholders returned for empty or invalid vectors. OnSetup resets them to a
        /// single NaN.
        /// </summary>
        private SAListParameterArray<float> m_InvalidResults;
        /// <summary>
        /// Running average of each key in s_averagedKeys, keyed by result name. A missing entry
        /// counts as 0.
        /// </summary>
        private readonly Hashtable m_averaged = new Hashtable();
        /// <summary>
        /// Running channel power average in linear milliwatts, not dBm.
        /// </summary>
        private double m_powerAvg;

        public object SyncRoot
        {
            get { return m_lock; }
        }

        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        public DigitalCATVEvmMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(typeof(DigitalCATVEvmMeasurement).Name, parent, measConfig)
        {
            // The SCPI node of the measurement's settings, markers and results: [:SENSe]:EVM, :CALCulate:EVM.
            ScpiName = "EVM";
            DisplayName = "Mod Accuracy";
            // Runs before anything reads DataDictionary. CreateDataObjects needs the platform
            // database for the center frequency limits, and the resolver needs parameters that
            // CreateDataObjects fetched.
            Initialize();

            m_platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            CreateDataObjects();
            InitializeComponent();
            InitDependencyResolver();

            // Marks marker data as stale so that markers are recomputed once results exist.
            _dirtyMarker.Value = true;

            // Index 0 is the raw I/Q, 1 the scalar results, the others the result vectors.
            _measReadFetch = new MeasReadFetch(ScpiName, m_ResultsVectors.Size - 1, true, UpdateMeasReadFetchData);
            // The named settings go into the serialized results next to the data. The serializer
            // shares SyncRoot so it does not read while results are being written.
            m_xsb = new DigitalCATVEvmMeasResultSerializer(SyncRoot, new[] { "Center Frequency", "Radio Std", "Demod Type", "Symbol Rate",
                "NumSymbols", "FilterAlpha", "RRCFilterState", "EqualizerFlag", "EqualizerLength", "Average Number", "Average State", "Average Mode" },
                DataDictionary, this, ParentApplication.ApplicationInfo.ScpiName, ScpiName);
            DataSerializers.Add(DataContainerType.Measurement, m_xsb);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_macMeas != null)
            {
                // Unsubscribing first stops a completion arriving during or after disposal.
                m_macMeas.Completed -= OnMacCompleted;
                m_macMeas.Dispose();
            }
            m_macMeas = null;
            base.Dispose(disposing);
        }

        private void CreateDataObjects()
        {
            // Factories create their parameters as they are added, so each SafeGet below relies on
            // the factories added before it.
            var sfm = new StateFactoryManager(DataDictionary, ScpiExtender);
            sfm.Add(new DiagAcqParamFactory(DataDictionary, ScpiName), true);
            sfm.Add(new TriggerParamFactory(DataDictionary, ScpiName, MeasConfig.SupportBBIQ), true);

            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            sfm.Add(new IQCommonParamFactory(DataDictionary), true);

            // A center frequency already registered in the dictionary is shared. Otherwise one is
            // made with the platform's limits and default and given its SCPI command.
            if (DataDictionary.Contains("Center Frequency"))
            {
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            else
            {
                m_CenterFreq = new FrequencyParameter();
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                m_CenterFreq.MinValue = (double)m_platformDB["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_platformDB["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                DataDictionary.Add("Center Frequency", m_CenterFreq);
                ScpiExtender.SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
            }

            sfm.Add(new AttenParamFactory(DataDictionary), true);
            sfm.Add(new PreselectorParamStateFactory(DataDictionary), true);

            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = NameStrings.AdcDitherState;
            // ADC dither starts enabled. SetupParametersToMac maps it to the engine's
            // Enabled/Disabled setting.
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;
            DataDictionary.Add(NameStrings.AdcDitherState, m_adcDitherState);

            sfm.Add(new MeasSetupStateFactory(this, DataDictionary), true);
            m_infoBw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.SetupInfoBw);
            m_IfGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IfGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // Changing IF gain restarts the measurement.
            RegisterWithRestartHandler(m_IfGainOnOff);

            sfm.Add(new XScaleParamsStateFactory(DataDictionary), true);
            sfm.Add(new ViewDisplayStateFactory(this, DataDictionary), true);
            sfm.Add(new ResultsStateFactory(this, DataDictionary), true);
            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.MeasReadFetch);
            m_InvalidResults = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.MeasReadFetchInvalidResults);

            m_markerDataHandler = new MarkerDataHandler(MarkerDataHandler.MARKER_NUM, DataDictionary);
            sfm.Add(new MarkerParamsStateFactory(this, MarkerDataHandler.MARKER_NUM, m_markerDataHandler), true);
            // Initialize runs only after the marker factory has registered its parameters.
            m_markerDataHandler.Initialize();

            sfm.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);
            sfm.Add(new MicrowavePathStateFactory(DataDictionary), true);
        }

        private void InitializeComponent()
        {
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;
            _averageCounter.MaxValue = _averageNumber.MaxValue;
            ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
        }

        private void InitDependencyResolver()
        {
            IDataDictionary data = DataDictionary;
            // The resolver uses the data object's lock so that its rule updates do not overlap
            // result writes, which also take that lock.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            TriggerDepFactory.AddDeps(DependencyResolver, data, true, false, true, true);

            DependencyResolver.Add(new IsBandZeroDepInfo(data, m_infoBw, typeof(CenterFreqIqMeasDepInfo)));
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, m_infoBw));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(data));
            DependencyResolver.Add(new InternalPreampBandDepInfo(data));
            // The two type lists are the rules whose outcome the attenuation rules depend on.
            AttenParamFactory.AddAttenDepInfos(data, _dependencyResolver, m_infoBw,
                                               new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo) },
                                               new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(data, _dependencyResolver, this, true);
            DependencyResolver.Add(new IfGainAutoManDepInfo(m_IfGainAutoMan));
            DependencyResolver.Add(new IfGainStateDepInfo(m_IfGainOnOff, m_IfGainAutoMan, data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                                                          data.SafeGet<IBooleanParameter>("Internal Preamp"), m_CenterFreq, m_infoBw));
            DependencyResolver.Add(new SignalInputPortDepInfo(data));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(data));

            // The cable standard, symbol rate and QAM order of the mode, then the measurement's own rules.
            DigitalCATVUtilities.AddDependencyInfo(_dependencyResolver, data, this);
            _dependencyResolver.Add(new CurrentCFMinMaxDepInfo(data));
            _dependencyResolver.Add(new InfoBwDepInfo(m_infoBw, data));
            _dependencyResolver.Add(new IfBwDepInfo(data));
            _dependencyResolver.Add(new AdcDitherStateDepInfo(data));
            _dependencyResolver.Add(new J83BParamsDepInfo(data));
            _dependencyResolver.Add(new AverageModeDepInfo(data));
            _dependencyResolver.Add(new AverageNumberDepInfo(data));
            _dependencyResolver.Add(new AverageStateDepInfo(data));
            _dependencyResolver.Add(new MeasIntervalDepInfo(data.SafeGet<IIntParameter>(NameStrings.NumSymbols)));
            _dependencyResolver.Add(new RRCFilterStateDepInfo(data));
            _dependencyResolver.Add(new RRCFilterAlphaDepInfo(data));
            _dependencyResolver.Add(new AntiAliasingFilteringFlagDepInfo(data));
            _dependencyResolver.Add(new EvmReferenceTypeDepInfo(data));
            _dependencyResolver.Add(new SpectrumInversionFlagDepInfo(data));
            _dependencyResolver.Add(new LowSNRStateDepInfo(data));
            _dependencyResolver.Add(new BERPayloadFlagDepInfo(data));
            _dependencyResolver.Add(new BERDecodingFlagDepInfo(data));
            _dependencyResolver.Add(new BERCountTypeDepInfo(data));
            _dependencyResolver.Add(new BERBitsCountDepInfo(data));
            _dependencyResolver.Add(new InterleaverLevelDepInfo(data));
            _dependencyResolver.Add(new EqualizerOnOffStateDepInfo(data));
            _dependencyResolver.Add(new EqualizerLengthDepInfo(data));
            _dependencyResolver.Add(new EqualizerAdaptationConstantDepInfo(data));
            _dependencyResolver.Add(new EqualizerHoldStateDepInfo(data));
            _dependencyResolver.Add(new EqualizerResetStateDepInfo(data, this));
            _dependencyResolver.Add(new EqualizerOutputStateDepInfo(data));
            _dependencyResolver.Add(new PhNoiseOptDepInfo(data));
            _dependencyResolver.Add(new EvmMeasurementRestartDepInfo(this));
            AddSymbolTraceScaleDepInfos(data);

            // The listed rules are the ones whose changes abort and restart the measurement.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new[] { typeof(CenterFreqIqMeasDepInfo), typeof(TriggerRestartDepInfo),
                                                                                   typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo) }));
            // Init runs only after every rule has been added.
            DependencyResolver.Init();
        }

        // The X scales of the EVM, magnitude error and phase error traces follow the measurement interval; a manual Y
        // scale of a symbol trace turns its auto scaling off.
        private void AddSymbolTraceScaleDepInfos(IDataDictionary data)
        {
            // The number of symbols is the interval that the X scale rules fit the symbol traces
            // to.
            IIntParameter interval = data.SafeGet<IIntParameter>(NameStrings.NumSymbols);
            _dependencyResolver.Add(new XAutoScalingEvmVsSymbolDepInfo(data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoEvm)));
            _dependencyResolver.Add(new XAutoScalingMagErrorVsSymbolDepInfo(data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoMag)));
            _dependencyResolver.Add(new XAutoScalingPhaseErrorVsSymbolDepInfo(data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoPhase)));
            _dependencyResolver.Add(new XScaleRefPosEvmVsSymbolDepInfo(data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPosEvm)));
            _dependencyResolver.Add(new XScaleRefPosMagErrorVsSymbolDepInfo(data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPosMag)));
            _dependencyResolver.Add(new XScaleRefPosPhaseErrorVsSymbolDepInfo(data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPosPhase)));
            _dependencyResolver.Add(new XScaleDivEvmVsSymbolDepInfo(data.SafeGet<IIntParameter>(NameStringDisplay.XScaleDivEvm),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoEvm), interval));
            _dependencyResolver.Add(new XScaleDivMagErrorVsSymbolDepInfo(data.SafeGet<IIntParameter>(NameStringDisplay.XScaleDivMag),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoMag), interval));
            _dependencyResolver.Add(new XScaleDivPhaseErrorVsSymbolDepInfo(data.SafeGet<IIntParameter>(NameStringDisplay.XScaleDivPhase),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoPhase), interval));
            _dependencyResolver.Add(new XScaleRefEvmVsSymbolDepInfo(data.SafeGet<IIntParameter>(NameStringDisplay.XScaleRefEvm),
                data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPosEvm), data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoEvm), interval));
            _dependencyResolver.Add(new XScaleRefMagErrorVsSymbolDepInfo(data.SafeGet<IIntParameter>(NameStringDisplay.XScaleRefMag),
                data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPosMag), data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoMag), interval));
            _dependencyResolver.Add(new XScaleRefPhaseErrorVsSymbolDepInfo(data.SafeGet<IIntParameter>(NameStringDisplay.XScaleRefPhase),
                data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPosPhase), data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoPhase), interval));
            _dependencyResolver.Add(new YRefValueEvmVsSymbolDepInfo(data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRefEvm),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoEvm)));
            _dependencyResolver.Add(new YScaleDivEvmVsSymbolDepInfo(data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDivEvm),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoEvm)));
            _dependencyResolver.Add(new YRefValueMagVsSymbolDepInfo(data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRefMag),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoMag)));
            _dependencyResolver.Add(new YScaleDivMagVsSymbolDepInfo(data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDivMag),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoMag)));
            _dependencyResolver.Add(new YRefValuePhaseVsSymbolDepInfo(data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRefPhase),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoPhase)));
            _dependencyResolver.Add(new YScaleDivPhaseVsSymbolDepInfo(data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDivPhase),
                data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoPhase)));
        }

        public void ConstructRelationWithMac(string appName)
        {
            // Must be called before the first OnSetup, because setup, acquisition and abort all
            // use m_macMeas.
            MacFactory macFactory = MacMetaFactory.Create();
            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            m_macMeas = (DigitalCATVEvmMac)macFactory.CreateMeasurement("BriroDor.MAC.DigitalCATVEvmMac", appName, "MeasScience");
            m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_macMeas.Completed += OnMacCompleted;
            // The I/Q acquisition handler is created for the instrument host from the physics
            // service and passed to the engine as its data source.
            IMac iqAcq = new IQAcqHandler(physicsFactory.HostName);
            iqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            // The engine is initialized only after its observer and completion handler are
            // attached, so no completion is missed.
            m_macMeas.Initialize(iqAcq);
        }

        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Index 1 returns the scalars as doubles in s_scalarKeys order.
            if (index == 1)
            {
                return new SAListValue<double>(UpdateScalarResults());
            }
            if (index >= m_ResultsVectors.Size)
            {
                // An index past the result vectors returns a single NaN.
                return new SAListValue<float>(new float[] { float.NaN });
            }
            // An empty vector, or one the engine marked invalid, answers the invalid-result placeholder.
            SAListValue<float> value = m_ResultsVectors[index].Value;
            if (value == null || value.Length == 0 || value[0] == float.NegativeInfinity)
            {
                return m_InvalidResults[index].Value;
            }
            return value;
        }

        //This is a method for update the scalar measurements for the carrier view
        public double[] UpdateScalarResults()
        {
            // Peak position keys hold integers and are widened to double. Every other key holds a
            // double.
            double[] results = new double[s_scalarKeys.Length];
            for (int i = 0; i < s_scalarKeys.Length; i++)
            {
                if (s_scalarKeys[i].EndsWith("PkPos"))
                    results[i] = DataDictionary.SafeGet<IIntParameter>(s_scalarKeys[i]).Value;
                else
                    results[i] = DataDictionary.SafeGet<IDoubleParameter>(s_scalarKeys[i]).Value;
            }
            return results;
        }

        protected override void OnSetup()
        {
            m_AcqCompleted = false;
            // One single-NaN vector is shared by every placeholder slot.
            SAListValue<float> emptyVector = new SAListValue<float>(new float[] { float.NaN });
            for (int i = 0; i < m_InvalidResults.Size; i++)
            {
                m_InvalidResults[i].Value = emptyVector;
            }
            // Trigger settings go to the engine first, then the measurement's own settings, and
            // only then does Setup run.
            TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
            SetupParametersToMac();
            m_macMeas.Setup();
        }

        private void SetupParametersToMac()
        {
            var demodType = (DigitalCATVModeParamStateFactory.enumDemodType)DataDictionary.SafeGet<IEnumParameter>("Demod Type").Value;
            m_macMeas.CenterFrequency = m_CenterFreq.Value;
            m_macMeas.SymbolRate = DataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
            // 16QAM to 256QAM are 2^(4+n) points; 1024QAM follows 256QAM in the list.
            m_macMeas.ModulationOrder = demodType == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024 ? 1024 : 16 << (int)demodType;
            m_macMeas.NumSymbols = DataDictionary.SafeGet<IIntParameter>(NameStrings.NumSymbols).Value;
            m_macMeas.RRCFilterOn = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.RRCFilterState).Value;
            m_macMeas.FilterAlpha = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FilterAlpha).Value;
            // The engine only learns whether the spectrum is inverted.
            m_macMeas.SpectrumInverted = Equals(DataDictionary.SafeGet<IEnumParameter>(NameStrings.SpectrumInversionType).Value, enumSpectrum.Invert);
            m_macMeas.EqualizerOn = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EqualizerFlag).Value;
            m_macMeas.EqualizerLength = DataDictionary.SafeGet<IIntParameter>(NameStrings.EqualizerLength).Value;
            m_macMeas.DecodingOn = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.DecodingFlag).Value;
            m_macMeas.IFBW = m_infoBw.Value;
            m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;
            // IF gain on gives the platform's maximum IF gain in dB. Off gives 0.
            m_macMeas.IFGain = m_IfGainOnOff.Value ? m_platformDB.SafeGet<double>("MaxIfGainInDb") : 0;
            m_macMeas.ADCDither = m_adcDitherState.Value ? PhysicsEnums.AdcDither.Enabled : PhysicsEnums.AdcDither.Disabled;
        }

        public override void Abort()
        {
            // The public abort stops the engine before the base class moves the state machine.
            // OnAbort stops it again when the state machine itself aborts.
            m_macMeas.Abort();
            base.Abort();
        }

        protected override void OnAbort(StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_macMeas.Abort();
        }

        protected override void OnReady()
        {
            // The state machine's averaging follows the current Average State at each ready step.
            _measSM.AverageState = _averageState.Value;
        }

        protected override void OnAcquisition()
        {
            // Execute starts the acquisition. The results arrive later through OnMacCompleted.
            m_macMeas.Execute();
        }

        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Completion comes from the engine's side, so the flag, status bits and Acquired event
            // are set under the measurement lock.
            lock (m_lock)
            {
                m_AcqCompleted = true;
                _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
                SignalMeasControlEv(MeasControlEv.Acquired);
            }
        }

        protected override void OnProcessResults()
        {
            // Processing before an acquisition has completed leaves the previous results in place.
            if (!m_AcqCompleted)
            {
                return;
            }
            // The two locks are always taken in this order, measurement first and data object
            // second.
            lock (SyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    GetMacOutput();
                    Average();
                    // Results are flagged as updated only after averaging, so readers see the
                    // final values.
                    DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsResultsUpdated).Value = true;
                }
            }
        }

        private void GetMacOutput()
        {
            SetVector(StmEvmMeasurementEnum.IqRawDataV, m_macMeas.IqRawDataV);
            SetVector(StmEvmMeasurementEnum.IqMeasDataV, m_macMeas.IqMeasDataV);
            DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.ResIqRefMeasDataV).Value = new SAListValue<float>(m_macMeas.IqRefDataV);
            SetVector(StmEvmMeasurementEnum.EvmV, m_macMeas.EvmV);
            SetVector(StmEvmMeasurementEnum.MagErrV, m_macMeas.MagErrV);
            SetVector(StmEvmMeasurementEnum.PhaseErrV, m_macMeas.PhaseErrV);
            SetVector(StmEvmMeasurementEnum.MerV, m_macMeas.MerV);

            // The scalars, and each error's peak and the symbol where it lies (the lowest MER is its peak).
            SetScalar(NameStrings.ResEvmRms, m_macMeas.RmsEVM);
            SetPeak(NameStrings.ResEvmPk, NameStrings.ResEvmPkPos, m_macMeas.EvmV, true);
            SetScalar(NameStrings.ResMerRms, m_macMeas.RmsMER);
            SetPeak(NameStrings.ResMerPk, NameStrings.ResMerPkPos, m_macMeas.MerV, false);
            SetScalar(NameStrings.ResMagErrRms, m_macMeas.RmsMagError);
            SetPeak(NameStrings.ResMagErrPk, NameStrings.ResMagErrPkPos, m_macMeas.MagErrV, true);
            SetScalar(NameStrings.ResPhaseErrRms, m_macMeas.RmsPhaseError);
            SetPeak(NameStrings.ResPhaseErrPk, NameStrings.ResPhaseErrPkPos, m_macMeas.PhaseErrV, true);
            SetScalar(NameStrings.ResFreqErr, m_macMeas.FreqError);
            SetScalar(NameStrings.ResIqOffset, m_macMeas.IqOffset);
            SetScalar(NameStrings.ResQuadErr, m_macMeas.QuadError);
            SetScalar(NameStrings.ResGainImb, m_macMeas.GainImbalance);
            SetScalar(NameStrings.ResSNR, m_macMeas.SNR);
            SetScalar(NameStrings.ResClkErr, m_macMeas.ClockError);
            SetScalar(NameStrings.ResActualAcqSampleInterval, m_macMeas.SampleInterval);

            // The channel power of the raw I/Q (peak volts), less the external gain.
            float[] iq = m_macMeas.IqRawDataV;
            double sum = 0;
            for (int i = 0; i < iq.Length; i++)
            {
                sum += iq[i] * (double)iq[i];
            }
            double power = 10 * Math.Log10(sum / (iq.Length / 2)) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
            // An absent external gain parameter leaves the power as measured.
            IRelativeAmplitudeParameter extGain = DataDictionary.SafeGet("ExtGainPreampDb") as IRelativeAmplitudeParameter;
            SetScalar(NameStrings.ResChannelPower, extGain != null ? power - extGain.Value : power);

            // The channel's frequency response: amplitude (dB), phase (degrees) and group delay (s) in each bin across the
            // symbol rate; the equalizer's impulse response in dB.
            float[] response = m_macMeas.ChannelFreqResponseV;
            // The response holds interleaved real and imaginary parts, so there is one bin per
            // pair and the bins span the symbol rate.
            int bins = response.Length / 2;
            float[] amplitude = new float[bins], phase = new float[bins], delay = new float[Math.Max(bins - 1, 0)];
            double binWidth = m_macMeas.SymbolRate / bins;
            for (int p = 0; p < bins; p++)
            {
                // 10·log10(re² + im²) is the power gain in dB. For example, re = 1 and im = 1
                // gives about 3.01 dB.
                amplitude[p] = (float)(10 * Math.Log10(response[2 * p] * (double)response[2 * p] + response[2 * p + 1] * (double)response[2 * p + 1]));
                phase[p] = (float)(Math.Atan2(response[2 * p + 1], response[2 * p]) * 180 / Math.PI);
                if (p > 0)
                {
                    // Group delay is the phase slope between neighboring bins, so there is one
                    // delay value fewer than bins. With 10 kHz bins and a phase drop of 3.6°, the
                    // delay is 3.6/360/10000 = 1 µs.
                    delay[p - 1] = (float)(-(phase[p] - phase[p - 1]) / 360 / binWidth);
                }
            }
            SetVector(StmEvmMeasurementEnum.AmpVsFreqV, amplitude);
            SetVector(StmEvmMeasurementEnum.PhaseVsFreqV, phase);
            SetVector(StmEvmMeasurementEnum.GroupDelayVsFreqV, delay);
            float[] impulse = new float[m_macMeas.ChannelImpulseResponseV.Length];
            for (int i = 0; i < impulse.Length; i++)
            {
                // Impulse values are magnitudes in dB. A zero value gives negative infinity.
                impulse[i] = (float)(20 * Math.Log10(Math.Abs(m_macMeas.ChannelImpulseResponseV[i])));
            }
            SetVector(StmEvmMeasurementEnum.CIRAmpVsTimeV, impulse);

            // Bit errors counted before or after the Reed-Solomon decoder (none but what the engine found).
            bool afterRS = Equals(DataDictionary.SafeGet<IEnumParameter>(NameStrings.BERCountType).Value, BERCountType.AfterRS);
            // Only the keys for the chosen count type are written, and those of the other type
            // keep their last values.
            SetScalar(afterRS ? NameStrings.ResBitNumberAfterRS : NameStrings.ResBitNumberBeforeRS, m_macMeas.BitCount);
            SetScalar(afterRS ? NameStrings.ResBitErrCountAfterRS : NameStrings.ResBitErrCountBeforeRS, m_macMeas.BitErrorCount);
            // With no counted bits, the BER is 0.
            SetScalar(afterRS ? NameStrings.ResBERAfterRS : NameStrings.ResBERBeforeRS, m_macMeas.BitCount > 0 ? m_macMeas.BitErrorCount / m_macMeas.BitCount : 0);
        }

        // With averaging on, each scalar is averaged over the average counter's results (the first result starts
        // afresh); the MER follows the averaged EVM, and the channel power is averaged as a power.
        private void Average()
        {
            if (!_averageState.Value)
            {
                return;
            }
            // A counter of 0 is treated as 1.
            int count = Math.Max(_averageCounter.Value, 1);
            foreach (string key in s_averagedKeys)
            {
                IDoubleParameter result = DataDictionary.SafeGet<IDoubleParameter>(key);
                result.Value = Averaging.DoAverage(result.Value, m_averaged[key] is double averaged ? averaged : 0, count, Averaging.AverageType.Scalar);
                m_averaged[key] = result.Value;
            }
            // The MER is recomputed from the averaged RMS EVM in percent. For example, 1% gives
            // −20·log10(0.01) = 40 dB.
            SetScalar(NameStrings.ResMerRms, -20 * Math.Log10(DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ResEvmRms).Value / 100));
            IDoubleParameter channelPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ResChannelPower);
            // The channel power is converted to milliwatts before averaging and back to dBm
            // afterward. For example, −10 dBm is averaged as 0.1 mW.
            m_powerAvg = Averaging.DoAverage(Math.Pow(10, channelPower.Value / 10), m_powerAvg, count, Averaging.AverageType.Scalar);
            channelPower.Value = 10 * Math.Log10(m_powerAvg);
        }

        private void SetVector(StmEvmMeasurementEnum index, float[] values)
        {
            // A null vector is stored as empty, and the read and fetch path then answers with the
            // placeholder.
            m_ResultsVectors[(int)index].Value = new SAListValue<float>(values ?? new float[0]);
        }

        private void SetScalar(string key, double value)
        {
            DataDictionary.SafeGet<IDoubleParameter>(key).Value = value;
        }

        private void SetPeak(string key, string positionKey, float[] values, bool largest)
        {
            // The search starts at the first element and replaces it only on a strictly larger (or
            // smaller) value, so ties keep the earliest symbol. For example, [1, 3, 3, 2] with
            // largest gives a peak of 3 at position 1.
            int position = 0;
            for (int i = 1; i < values.Length; i++)
            {
                if (largest ? values[i] > values[position] : values[i] < values[position])
                {
                    position = i;
                }
            }
            // An empty vector gives a NaN peak at position 0.
            SetScalar(key, values.Length > 0 ? values[position] : double.NaN);
            DataDictionary.SafeGet<IIntParameter>(positionKey).Value = position;
        }
    }
}
