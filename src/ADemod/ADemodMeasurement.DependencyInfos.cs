/*
 * Wires an analog demodulation measurement into its dependency resolver. The set of registered
 * dependency infos depends on _demodType (am, fm, pm or fmstereo) and adds shared groups for
 * markers, filters, attenuation, front-end gain and view switching. It also fills the
 * analog-output support table and builds and configures the MAC analog-demod measurement, its
 * setup assistant, the IQ-acquisition ranging objects, the diagnostic parameter handlers and the
 * audio listen object. When the Y scale type changes, it updates the AF spectrum unit for the
 * current demod type. InitDependencyResolver must register everything before it calls Init, and
 * ConstructRelationWithMac has the call-order rule given in its own summary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;


using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;


using BriroDor.Common;

using BriroDor.Data;

using BriroDor.GPSA;

using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Utils;

using BriroDor.Physics;



using BriroDor.Types;
using System.Linq;

using BriroDor.Graph;


using ProductFeatureNames = BriroDor.InstConfiguration.ProductFeatureNames;
using Common.DR;
using Keysight.SA.Data;
using Agilent.Physics;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.ADemod
{
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        /// <summary>
        /// Calls AddDependencyInfo before _dependencyResolver.Init(), so Init runs only after every
        /// info for the current _demodType has been added.
        /// </summary>
        void InitDependencyResolver()
        {
            AddDependencyInfo();

            // initialize the resolver
            _dependencyResolver.Init();
        }

        /// <summary>
        /// Which infos are added depends on the value of _demodType when this runs, so _demodType
        /// must already be set. Several fields are also read from DataDictionary here and kept for
        /// later use.
        /// </summary>
        private void AddDependencyInfo()
        {
            // Trigger dependencies come first, through TriggerDepFactory, and are built on this
            // measurement's resolver and DataDictionary.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);

            // Each PureSuperiorDepInfo is bound to a DataDictionary entry by its string key. The
            // key must match the dictionary spelling exactly, including spaces as in "Center
            // Frequency Step State". Every use in this file passes false as the third argument.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AFResBWAuto", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AFStartFreq", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AFStopFreq", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Center Frequency Step State", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Center Frequency", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ChannelBW", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Span", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Resolution Bandwidth Auto", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average State", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "DemodTimeAuto", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ModulationType", false));

            //this dependency can be active under any demodtype
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // "View" is registered for all demod types, ahead of the type-specific blocks below.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "View", false));

            // am, fm and pm share the waveform, filter cutoff, SINAD bandwidth, reference-trace,
            // max/min/avg trace and group-delay infos. For fmstereo this whole block is skipped.
            if (_demodType == DemodType.am || _demodType == DemodType.fm || _demodType == DemodType.pm)
            {
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "LPFCutoffFrequency", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SINADBandwidth", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "HPFCutoffFrequency", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "DemodWaveformPoints", false));
                _dependencyResolver.Add(new RemoveTriggerJitterDepInfo(DataDictionary));
                _dependencyResolver.Add(new ShowReferenceTraceDepInfo(DataDictionary));
                _dependencyResolver.Add(new ReferenceTraceSourceDepInfo(DataDictionary));
                _dependencyResolver.Add(new DemodMaxTraceVisibleDepInfo(DataDictionary));
                _dependencyResolver.Add(new DemodMinTraceVisibleDepInfo(DataDictionary));
                _dependencyResolver.Add(new DemodAvgTraceVisibleDepInfo(DataDictionary));
                _dependencyResolver.Add(new DemodWaveformTimeDepInfo(DataDictionary));
                _dependencyResolver.Add(new DemodWaveformOffsetTimeDepInfo(DataDictionary));
                _dependencyResolver.Add(new ClearReferenceTraceDepInfo(DataDictionary));
                _dependencyResolver.Add(new CalcGroupDelayStateDepInfo(DataDictionary));
                _dependencyResolver.Add(new CalcGroupDelayTraceSourceDepInfo(DataDictionary));
            }
            // The fm and fmstereo branches exclude each other, and both register Deemphasis and
            // AnalogOutScaleAdjustFactor. fm also gets the signaling keys and the X scale keys
            // ending in 4 and 5. fmstereo gets BLER block count, reference deviation and the mono
            // and MPX bandwidths.
            if (_demodType == DemodType.fm)
            {
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Deemphasis", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AutoCarrierFrequency", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AnalogOutScaleAdjustFactor", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SignalingState", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SignalingToneFreq", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XReferenceLevel4", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XScalePerDiv4", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XReferencePosition4", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XReferenceLevel5", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XScalePerDiv5", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XReferencePosition5", false));
            }
            else if (_demodType == DemodType.fmstereo)
            {
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AnalogOutScaleAdjustFactor", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Deemphasis", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BLERBlockCount", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RefDeviation", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Mono Bandwidth", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "MPX Bandwidth", false));
            }

            // fm and pm are exclusive, so "AutoCarrierFrequency" is registered at most once per
            // measurement even though it appears here and in the fm block.
            if (_demodType == DemodType.pm)
            {
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AutoCarrierFrequency", false));
                _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AutoCarrierPhase", false));
            }

            // The distortion and modulation-rate metric states are registered for every demod
            // type.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "DistortionMetricState", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ModRateMetricState", false));

            _dependencyResolver.Add(new CenterFreqDepInfo(DataDictionary));
            _dependencyResolver.Add(new AfRbwDepInfo(DataDictionary));
            _dependencyResolver.Add(new CFStepDepInfo(DataDictionary));
            _dependencyResolver.Add(new RfRbwDepInfo(DataDictionary));
            _dependencyResolver.Add(new RfSpanDepInfo(DataDictionary));
            _dependencyResolver.Add(new ChannelBwDepInfo(DataDictionary));
            // RestartDepInfo is one of the few infos that receives the measurement itself (this)
            // as well as the dictionary.
            _dependencyResolver.Add(new RestartDepInfo(this, DataDictionary));

            _dependencyResolver.Add(new AFSpectrumStartDepInfo(DataDictionary));
            _dependencyResolver.Add(new AFSpectrumStopDepInfo(DataDictionary));
            _dependencyResolver.Add(new RFInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new RefLevelDepInfo(DataDictionary));

            // The resolver's StateLock is set to the measurement's _stateLock at this point,
            // before the marker loop and all later registrations.
            _dependencyResolver.StateLock = _stateLock;

            // Adds twelve markers, indices 0 through 11. Each gets six infos, so 72 marker
            // registrations in all. The single MarkerRefDepInfo follows after the loop.
            for (int i = 0; i < 12; i++)
            {
                _dependencyResolver.Add(new MarkerModeDepInfo(DataDictionary, i));
                _dependencyResolver.Add(new ADemodMarkerStateDepInfo(DataDictionary, i));
                _dependencyResolver.Add(new MarkerTraceDepInfo(DataDictionary, i));
                _dependencyResolver.Add(new MarkerXDepInfo(DataDictionary, i));
                _dependencyResolver.Add(new MarkerXFormatDepInfo(DataDictionary, i));
                _dependencyResolver.Add(new markerXAbsDepInfo(DataDictionary, i));
            }

            _dependencyResolver.Add(new MarkerRefDepInfo(DataDictionary));

            // The high-pass, low-pass and band-pass filter infos are added for every demod type,
            // unlike the cutoff-frequency keys, which are limited to am, fm and pm above.
            _dependencyResolver.Add(new HpFilterDepInfo(DataDictionary));
            _dependencyResolver.Add(new LpFilterDepInfo(DataDictionary));
            _dependencyResolver.Add(new BpFilterDepInfo(DataDictionary));

            _dependencyResolver.Add(new DemodTimeDepInfo(DataDictionary));

            // These infos are built from the _dataDictionary field, while most others use the
            // DataDictionary property.
            _dependencyResolver.Add(new RefOscDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtGainPreampDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(_dataDictionary));

            // RatioReferenceDepInfo is registered for all types. The value, state and set infos
            // below apply to non-fmstereo only.
            _dependencyResolver.Add(new RatioReferenceDepInfo(_dataDictionary, this));

            // For non-fmstereo types, pm adds the PM Y-axis unit and waveform trace unit infos,
            // and fm adds view switching and X-scale coupling. am gets neither, only the common
            // ratio reference and SINAD bandwidth infos. fmstereo instead gets
            // FMStereoSetRatioReferenceDepInfo alone.
            if (_demodType != DemodType.fmstereo)
            {
                if (_demodType == DemodType.pm)
                {
                    _dependencyResolver.Add(new YAxisUnitPMDepInfo(DataDictionary));
                    _dependencyResolver.Add(new DemodWfmTraceUnitPmDepInfo(DataDictionary));
                }

                if (_demodType == DemodType.fm)
                {
                    _dependencyResolver.Add(new ViewSwitchDepInfo(DataDictionary,this));
                    _dependencyResolver.Add(new XScaleCoupledDepInfo(DataDictionary, this));
                }

                _dependencyResolver.Add(new RatioReferenceValueDepInfo(DataDictionary, this));
                _dependencyResolver.Add(new RatioReferenceStateDepInfo(DataDictionary, this));
                _dependencyResolver.Add(new SetRatioReferenceDepInfo(DataDictionary, this));
                _dependencyResolver.Add(new SinadBwDepInfo(DataDictionary));

            }
            else
            {
                _dependencyResolver.Add(new FMStereoSetRatioReferenceDepInfo(DataDictionary, this));
            }


            _dependencyResolver.Add(new DetectorMetricStateDepInfo(DataDictionary));

            // Runs after the core registrations and before the front-end gain infos are
            // considered.
            GetReferenceOfExtGains();

            // The two checks are independent. Front-end gain and its abort/restart infos depend on
            // FeGainAvailable, while the range info for front-end gain depends on
            // AutoFeGainAvailable.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, _dependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, _dependencyResolver, this);
            }

            if (IoUtils.AutoFeGainAvailable())
            {
                _dependencyResolver.Add(new RangeDepInfoForFeGain(DataDictionary));
            }

            // Caches parameter references from DataDictionary into fields by key, so other members
            // can use them without looking them up again.
            _feGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            _feGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            _MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            _peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");                      
            

            // RequestInfoBwDepInfo is added before the MAC-specific and attenuation blocks, whose
            // type arrays name it.
            _dependencyResolver.Add(new RequestInfoBwDepInfo(DataDictionary));

            if (_demodType != DemodType.fmstereo)
            {
                // LowBandSwitchBypassDepInfo receives these info types as its restart list. The
                // MAC-specific infos are skipped for fmstereo.
                Type[] restartDepInfoArrayForMacAttributes = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqDepInfo), typeof(RequestInfoBwDepInfo) };
                MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, false, true,
                    new LowBandSwitchBypassDepInfo(DataDictionary, restartDepInfoArrayForMacAttributes));
            }

            // Attenuation infos are built from the center frequency, _reqInfoBw and internal
            // preamp parameters plus two type arrays. The first array ends with
            // InternalPreampOnOffDepInfo and the second with ElecAttenOnDepInfo. The last argument
            // is null.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, 
                DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                _reqInfoBw,
                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                new Type[] {typeof(CenterFreqDepInfo), typeof(RequestInfoBwDepInfo), typeof(InternalPreampOnOffDepInfo)},
                new Type[]{typeof(CenterFreqDepInfo), typeof(RequestInfoBwDepInfo), typeof(ElecAttenOnDepInfo)},
                null);
												
			// The pre-adjust auto-attenuation infos also take _reqInfoBw, and the abort/restart
			// infos take this measurement.
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, _reqInfoBw);

			AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // The name "ScpiViewSwitchDepInfo" is also passed to ADemodWpfViewSwitchDepInfo below,
            // so the two strings must stay identical.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("View"), "ScpiViewSwitchDepInfo"));
            
            
            // Keyed by Enum, so one map can hold either ADemodViews or ADemodViews_Stereo values.
            // If the demod type has no matching case, the map stays empty.
            Dictionary<Enum, string> viewMap = new Dictionary<Enum, string>();
            // need to add the view names maps

            switch (_demodType)
            {
                // am and pm share the same four views. fm adds AttackTime, shown as "Transient
                // Analysis".
                case DemodType.am:
                case DemodType.pm:
                    viewMap.Add(ADemodViews.Quad, "Quad");
                    viewMap.Add(ADemodViews.RfSpectrum, "RF Spectrum");
                    viewMap.Add(ADemodViews.Demod, "Demod Waveform");
                    viewMap.Add(ADemodViews.AfSpectrum, "AF Spectrum");
                    break;
                case DemodType.fm:
                    viewMap.Add(ADemodViews.Quad, "Quad");
                    viewMap.Add(ADemodViews.RfSpectrum, "RF Spectrum");
                    viewMap.Add(ADemodViews.Demod, "Demod Waveform");
                    viewMap.Add(ADemodViews.AfSpectrum, "AF Spectrum");
                    viewMap.Add(ADemodViews.AttackTime, "Transient Analysis");
                    break;
                // fmstereo uses the stereo view enum with seven entries, and its MPX view is
                // labelled "Quad".
                case DemodType.fmstereo:
                    viewMap.Add(ADemodViews_Stereo.MPX, "Quad");
                    viewMap.Add(ADemodViews_Stereo.Mono, "Mono (L+R)");
                    viewMap.Add(ADemodViews_Stereo.Stereo, "Stereo (L-R)");
                    viewMap.Add(ADemodViews_Stereo.Left, "Left");
                    viewMap.Add(ADemodViews_Stereo.Right, "Right");
                    viewMap.Add(ADemodViews_Stereo.NumericResults, "Results Summary");
                    viewMap.Add(ADemodViews_Stereo.RDS_RBDS, "RDS/RBDS");
                    break;
            }

            // Registered last. The object initializer sets MeasurementInfo, the "View" key and the
            // view-name table after construction.
            _dependencyResolver.Add(new ADemodWpfViewSwitchDepInfo(_dataDictionary, this, new string[] { "ScpiViewSwitchDepInfo" })
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = "View",
                ViewNameTable = viewMap
            });
        }

        /// <summary>
        /// Builds the "AnalogOutSupported" table, then registers output dependencies. If the table
        /// already exists, AudioMonitor, IFMonitor and CustomIQMode are turned off and every other
        /// mode keeps its level. If it does not exist, a new table starts with every mode
        /// unsupported and is added to the dictionary.
        /// </summary>
        protected override void AddSystemIOPropertyDepInfos()
        {
            MeasEnumSupportTable<AnalogOutMode> table;
            if (_dataDictionary.Contains("AnalogOutSupported"))
            {
                table = _dataDictionary["AnalogOutSupported"] as MeasEnumSupportTable<AnalogOutMode>;
                table[AnalogOutMode.AudioMonitor].SupportLevel = MeasEnumSupportLevel.MODE_NO_SUPPORT;
                table[AnalogOutMode.IFMonitor].SupportLevel = MeasEnumSupportLevel.MODE_NO_SUPPORT;
                table[AnalogOutMode.CustomIQMode].SupportLevel = MeasEnumSupportLevel.MODE_NO_SUPPORT;
            }
            else
            {
                table = new MeasEnumSupportTable<AnalogOutMode>(MeasEnumSupportLevel.MODE_NO_SUPPORT);                
                _dataDictionary.Add("AnalogOutSupported", table);
            }
            // In both branches NoAnalogOut and RDS end up fully supported.
            table[AnalogOutMode.NoAnalogOut].SupportLevel = MeasEnumSupportLevel.FULLY_SUPPORT;
            table[AnalogOutMode.RDS].SupportLevel = MeasEnumSupportLevel.FULLY_SUPPORT;

            // Output dependencies use RDS as the mode when demod audio hardware is present, and
            // NoAnalogOut otherwise.
            if (IoUtils.DemodAudioHwIsAvailable)
            {
                OutputDepFactory.AddDeps(this, _dependencyResolver, NoResultsBitsManager, AnalogOutMode.RDS);
            }
            else
            {
                OutputDepFactory.AddDeps(this, _dependencyResolver, NoResultsBitsManager, AnalogOutMode.NoAnalogOut);
            }
        }

        /// <summary>
        /// Construct the relationship with MAC.
        /// Warning： MUST call it after CreateAssets in local mode and call it when the PlatFormManager is created in the remote mode.
        /// </summary>
        public void ConstructRelationWithMac(string appName, System.Reflection.Assembly assembly)
        {
            IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var macFactory = MacMetaFactory.Create();
            // The MAC measurement name is appName plus the demod type. For example, appName
            // "ADemod" with fm gives "ADemod.fm". The result is cast to AnalogDemod.
            _macMeas = (AnalogDemod)macFactory.CreateMeasurement("BriroDor.MAC.AnalogDemod",
                appName + "." + _demodType.ToString(), assembly);

            _macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            _macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
            _macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            _macMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // fmstereo demodulates as FM but turns on stereo and RDS decoding. estimateStereoFreq
            // is set only in that branch. am, fm and pm turn both decoders off.
            switch (_demodType)
            {
                case DemodType.am:
                    _macMeas.ModulationFormat = AnalogModulation.AM;
                    _macMeas.enableFMStereo = false;
                    _macMeas.enableRDSDecode = false;
                    break;
                case DemodType.fm:
                    _macMeas.ModulationFormat = AnalogModulation.FM;
                    _macMeas.enableFMStereo = false;
                    _macMeas.enableRDSDecode = false;
                    break;
                case DemodType.pm:
                    _macMeas.ModulationFormat = AnalogModulation.PM;
                    _macMeas.enableFMStereo = false;
                    _macMeas.enableRDSDecode = false;
                    break;
                case DemodType.fmstereo:
                    _macMeas.ModulationFormat = AnalogModulation.FM;
                    _macMeas.enableFMStereo = true;
                    _macMeas.enableRDSDecode = true;
                    _macMeas.estimateStereoFreq = true;
                    break;
            }
            _macMeas.MeasName = _demodType.ToString();

            // Initialize is called only after the server location, database and modulation
            // settings above have been assigned.
            _macMeas.Initialize(null);

            // The setup assistant wraps this measurement and the initialized MAC measurement. An
            // RF input power range operation is added only when that ranging is available.
            _setupAssistant = new SetupAssistant(this, _macMeas);

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
            
            // Created with appName, "MeasScience" and the physics host name. The null check below
            // handles the case where no engine is returned.
            _commonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { physicsRequestFactories.HostName });
            // Auto ranging is enabled only when the IQ acquisition engine could be created. Front
            // end gain and RF input power ranging objects are built when available, and the
            // attenuator always.
            if (_commonIqAcq != null)
            {
                // With an engine present, the unconditional attenuator block always leaves
                // _isAutoRangingEnabled true at this point. Without an engine it becomes false.
                // Either way, fmstereo then forces it to false.
                _commonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                if (IoUtils.AutoFeGainAvailable())
                {
                    _autoFeGainMop = new AutoFeGain(_commonIqAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    _autoPowerRangingMop = new AutoPowerRanging(_commonIqAcq, DataDictionary);
                    _isAutoRangingEnabled = true;                    
                }
                {
                    _autoAtten = new AutoAttenuator(_commonIqAcq, _dataDictionary);
                    _isAutoRangingEnabled = true;
                }
            }
            else
            {
                _isAutoRangingEnabled = false;
            }

            //Analog demod uses it's own auto range mechanism.
            if (_demodType == DemodType.fmstereo)
            {
                _isAutoRangingEnabled = false;
            }
            
            // The three simulation parameters below all share OnSimulateParm_ValueChanged. The
            // other diagnostic flags each have their own handler.
            _simulateParm = DataDictionary["DiagDemodSim"] as IBooleanParameter;
            _simulateParm.ValueChanged += new EventHandler(OnSimulateParm_ValueChanged);

            _simulateData = DataDictionary.SafeGet<IIntParameter>("DiagSimData");
            _simulateData.ValueChanged += new EventHandler(OnSimulateParm_ValueChanged);

            _simulateGroupDelayT = DataDictionary.SafeGet<IDoubleParameter>("DiagSimDataGroupDelayT");
            _simulateGroupDelayT.ValueChanged += new EventHandler(OnSimulateParm_ValueChanged);

            _diagBebop = DataDictionary["DiagBebop"] as IBooleanParameter;
            _diagBebop.ValueChanged += new EventHandler(OnDiagBebop_ValueChanged);

            _diagSpeed = DataDictionary["DiagSpeed"] as IBooleanParameter;
            _diagSpeed.ValueChanged += new EventHandler(OnDiagSpeed_ValueChanged);

            _disableArbSample = DataDictionary["DisableArbitrarySample"] as IBooleanParameter;
            _disableArbSample.ValueChanged += new EventHandler(OnDisableArbSample_ValueChanged);

            // Matches the types that registered RemoveTriggerJitterDepInfo. For fmstereo,
            // _removeTrigJitter is not assigned here.
            if (_demodType == DemodType.am || _demodType == DemodType.fm || _demodType == DemodType.pm)
            {
                _removeTrigJitter = DataDictionary["RemoveTriggerJitterState"] as IBooleanParameter;
            }

            // The speaker parameter drives SpeakerOnOffChanged.
            _speaker = DataDictionary.SafeGet<IBooleanParameter>("SpeakerControl");
				_speaker.ValueChanged += new EventHandler(SpeakerOnOffChanged);

            // The listen object is built on the SA physics request factory and set active and
            // continuous, with this demod type and a flat RBW shape. _autoScale is created last
            // and receives this measurement.
            _listen = new AnalogDemodListen((PhysicsRequestFactory)physicsRequestFactories.SAPhysicsRequestFactory);
            _listen.Active = true;
            _listen.Continuous = true;
            _listen.DemodType = _demodType;
            _listen.RbwShape = RbwShape.Flat;
            _autoScale = new AutoScale(this);
        }

        /// <summary>
        /// A log Y scale selects the dB form of the AF spectrum unit, and any other scale type
        /// selects the linear form. For pm the choice also follows _yAxisUnitPM: Radian gives DbRad
        /// or Radian, and any other unit gives DbDeg or Degree. For example, pm with a log scale in
        /// degrees sets DbDeg. fmstereo has no case, so no unit changes.
        /// </summary>
        private void YScaleType_ValueChanged(object sender, EventArgs e)
        {
            if ((ScaleType)_yScaleType.Value == ScaleType.log)
            {
                switch (_demodType)
                {
                    case DemodType.am:
                        _afSpectrumUnitAm.Value = AfSpectrumUnitAM.DbAm;
                        break;
                    case DemodType.fm:
                        _afSpectrumUnitFm.Value = AfSpectrumUnitFM.DbHz;
                        break;
                    case DemodType.pm:
                        _afSpectrumUnitPm.Value = _yAxisUnitPM.Value.Equals(enumYAxisUnitPM.Radian)
                            ? AfSpectrumUnitPM.DbRad
                            : AfSpectrumUnitPM.DbDeg;                        
                        break;
                }
            }
            else
            {
                // The linear units are Percent for am and Hertz for fm.
                switch (_demodType)
                {
                    case DemodType.am:
                        _afSpectrumUnitAm.Value = AfSpectrumUnitAM.Percent; 
                        break;
                    case DemodType.fm:
                        _afSpectrumUnitFm.Value = AfSpectrumUnitFM.Hertz;                        
                        break;
                    case DemodType.pm:
                        _afSpectrumUnitPm.Value = _yAxisUnitPM.Value.Equals(enumYAxisUnitPM.Radian)
                            ? AfSpectrumUnitPM.Radian
                            : AfSpectrumUnitPM.Degree;                      
                        break;
                }
            }
        }        
    }
}
