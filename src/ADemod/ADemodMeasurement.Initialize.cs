/*
 * Sets up one analog demodulation measurement: window layout parameters, a help context, an
 * optional store-reference action, state factories and the parameters they expose, change
 * handlers, result buffers and serializers. Nearly every choice branches on _demodType (Am, Fm,
 * Pm, FmStereo) or on the exact ScpiName string. The DataDictionary is the shared store. Factories
 * are added through a StateFactoryManager, then fields cache lookups from the dictionary and
 * attach handlers. Lookups follow the Add calls before them, and serializers come last so they see
 * the finished dictionary and the limits factory field.
 */
namespace BriroDor.Measurements.ADemod
{
    using System;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.Instrument;
    using BriroDor.Measurements.Misc;
    using BriroDor.MAC.PhysicsEnums;
    using BriroDor.Physics;
    using BriroDor.Types;
    using BriroDor.Vsa;
    using BriroDor.Utils;
    using BriroDor.Dsp;
    using Port = BriroDor.Instrument.Port;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Application;
    using ScpiCommandSet = Keysight.SA.Application.ScpiCommandSet;

    /// <summary>
    /// AM Demod Measurement class
    /// </summary>
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        /// <summary>
        /// Calls base.Initialize first, then builds all per-type state. It reads _demodType and
        /// ScpiName throughout, and those two values decide which parameters, fields and handlers
        /// exist once this returns.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The display title is set right after base initialization and before any view
            // parameter is registered, using DisplayName with the SCPI-suffix title style.
            this._viewAdapter.InitializeDisplayTitle(this.DisplayName, MeasurementViewAdapter.DisplayTitleScpi.ScpiSuffix);

            // Registers the view layout parameters for the current type. Each IntParameter is
            // keyed by its view or table name and holds an integer range taken from enum casts.
            // Value and DefaultValue both start at the lowest member, so a new measurement opens
            // on the first layout. Any _demodType not listed registers no view parameters.
            switch (_demodType)
            {
                // Am falls through to Pm, so both get the same seven entries: the Quad selector,
                // three presentation parameters and three marker tables.
                case DemodType.Am:
                case DemodType.Pm:
                    // The Quad selector spans Quad1 through Quad4 by enum value. SaveRecallType is
                    // 0 here, as in every entry this switch adds.
                    this.ViewAdapter.Add("Quad", new IntParameter()
                    {
                        Key = "Quad",
                        MinValue = (int)BriroDor.Types.Quad.Quad1,
                        MaxValue = (int)BriroDor.Types.Quad.Quad4,
                        DefaultValue = (int)BriroDor.Types.Quad.Quad1,
                        Value = (int)BriroDor.Types.Quad.Quad1,
                        SaveRecallType = 0
                    });

                    // Presentation ranges run from Normal to Full. The demodulated waveform and AF
                    // spectrum entries below repeat this exact pattern.
                    this.ViewAdapter.Add("RF Spectrum", new IntParameter()
                    {
                        Key = "RF Spectrum",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Full,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("Demod Waveform", new IntParameter()
                    {
                        Key = "Demod Waveform",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Full,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("AF Spectrum", new IntParameter()
                    {
                        Key = "AF Spectrum",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Full,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    // Marker table parameters range from Table.None to Table.All and start at
                    // None.
                    this.ViewAdapter.Add("RfSpectrumMarkerTable", new IntParameter()
                    {
                        Key = "RfSpectrumMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("DemodWfmMarkerTable", new IntParameter()
                    {
                        Key = "DemodWfmMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("AfSpectrumMarkerTable", new IntParameter()
                    {
                        Key = "AfSpectrumMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });
                    break;

                // Fm registers the same entries as Am and Pm plus a Transient Analysis view and
                // its marker table, nine entries in total.
                case DemodType.Fm:

                    this.ViewAdapter.Add("Quad", new IntParameter()
                    {
                        Key = "Quad",
                        MinValue = (int)BriroDor.Types.Quad.Quad1,
                        MaxValue = (int)BriroDor.Types.Quad.Quad4,
                        DefaultValue = (int)BriroDor.Types.Quad.Quad1,
                        Value = (int)BriroDor.Types.Quad.Quad1,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("RF Spectrum", new IntParameter()
                    {
                        Key = "RF Spectrum",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Full,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("Demod Waveform", new IntParameter()
                    {
                        Key = "Demod Waveform",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Full,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("AF Spectrum", new IntParameter()
                    {
                        Key = "AF Spectrum",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Full,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    // MinValue and MaxValue are both Presentation.Normal, so this parameter's
                    // range admits only that one value.
                    this.ViewAdapter.Add("Transient Analysis", new IntParameter()
                    {
                        Key = "Transient Analysis",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = (int)BriroDor.Types.Presentation.Normal,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("RfSpectrumMarkerTable", new IntParameter()
                    {
                        Key = "RfSpectrumMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("DemodWfmMarkerTable", new IntParameter()
                    {
                        Key = "DemodWfmMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("AfSpectrumMarkerTable", new IntParameter()
                    {
                        Key = "AfSpectrumMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });

                    // This fourth marker table pairs with the Transient Analysis view; only the Fm
                    // case registers it.
                    this.ViewAdapter.Add("TransientAnalysisMarkerTable", new IntParameter()
                    {
                        Key = "TransientAnalysisMarkerTable",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.All,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });
                    break;

                // FmStereo has its own set of seven entries: Quad, four channel views (mono,
                // stereo, left, right) and two summary entries.
                case DemodType.FmStereo:
                    this.ViewAdapter.Add("Quad", new IntParameter()
                    {
                        Key = "Quad",
                        MinValue = (int)BriroDor.Types.Quad.Quad1,
                        MaxValue = (int)BriroDor.Types.Quad.Quad4,
                        DefaultValue = (int)BriroDor.Types.Quad.Quad1,
                        Value = (int)BriroDor.Types.Quad.Quad1,
                        SaveRecallType = 0
                    });

                    // The channel views use a literal upper bound of 3 instead of an enum member.
                    // The lower bound and starting value stay Presentation.Normal, as in the other
                    // cases.
                    this.ViewAdapter.Add("Mono (L+R)", new IntParameter()
                    {
                        Key = "Mono (L+R)",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = 3,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("Stereo (L-R)", new IntParameter()
                    {
                        Key = "Stereo (L-R)",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = 3,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("Left", new IntParameter()
                    {
                        Key = "Left",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = 3,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("Right", new IntParameter()
                    {
                        Key = "Right",
                        MinValue = (int)BriroDor.Types.Presentation.Normal,
                        MaxValue = 3,
                        DefaultValue = (int)BriroDor.Types.Presentation.Normal,
                        Value = (int)BriroDor.Types.Presentation.Normal,
                        SaveRecallType = 0
                    });

                    // Results Summary and RDS/RBDS have MinValue equal to MaxValue at Table.None,
                    // so only that one value is in range.
                    this.ViewAdapter.Add("Results Summary", new IntParameter()
                    {
                        Key = "Results Summary",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.None,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });

                    this.ViewAdapter.Add("RDS/RBDS", new IntParameter()
                    {
                        Key = "RDS/RBDS",
                        MinValue = (int)BriroDor.Types.Table.None,
                        MaxValue = (int)BriroDor.Types.Table.None,
                        DefaultValue = (int)BriroDor.Types.Table.None,
                        Value = (int)BriroDor.Types.Table.None,
                        SaveRecallType = 0
                    });
                    break;
            }

            // Chooses the help context id by type, using the numbers exactly as given. There is no
            // default branch, so a type not listed leaves _helpContext unchanged.
            switch (_demodType)
            {
                case DemodType.Am:
                    this._helpContext = 27218;
                    break;
                case DemodType.Fm:
                    this._helpContext = 27219;
                    break;
                case DemodType.Pm:
                    this._helpContext = 27220;
                    break;
                case DemodType.FmStereo:
                    this._helpContext = 27240;
                    break;
            }

            // The store-reference action is created only for Am, Fm and Pm. For FmStereo, this
            // method sets neither _storeRefTrace nor a "StoreRefTrace" dictionary entry.
            if (_demodType == DemodType.Am || _demodType == DemodType.Fm || _demodType == DemodType.Pm)
            {
                // The immediate action has no method or SCPI parameters. Invoking it calls
                // StoreRefTrace directly through CallbackDelegate.
                this._storeRefTrace = new ImmediateAction();
                this._storeRefTrace.CustomerVisible = true;
                this._storeRefTrace.DisabledErrorMessage = "";
                this._storeRefTrace.IsArray = false;
                this._storeRefTrace.MethodParameters = null;
                this._storeRefTrace.ScpiParameters = null;
                this._storeRefTrace.CallbackDelegate = (Action)this.StoreRefTrace;

                // The SCPI command is bound only under WPF presentation, but the action is added
                // to the DataDictionary either way. For ScpiName "AM" the command string becomes
                // ":CALCulate:AM:STORe:REFerence".
                if (ADemodUtils.IsWpfPresentation())
                {
                    this.ScpiExtender.SetImmediateActionCommand(this._storeRefTrace, ":CALCulate:" + this.ScpiName + ":STORe:REFerence");
                }

                this.DataDictionary.Add("StoreRefTrace", this._storeRefTrace);
            }

            // Every state factory is added inside this using block. The manager is disposed when
            // the block ends, after the last Add and every lookup below, so any new Add call
            // belongs inside it.
            using (StateFactoryManager stateFactoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
            {
                // The indexer assignment replaces any existing "ActiveIFDB" entry instead of
                // failing on a duplicate key. It is set before the first factory is added, on IF
                // path 1.
                this.DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(this.DataDictionary, IFPathSelection.Path1, false);

                // Every Add in this block passes true as its second argument.
                stateFactoryManager.Add(new AttenParamFactory(this.DataDictionary), true);

                // Attenuator and Gain State
                stateFactoryManager.Add(new FeGainStateFactory(this.DataDictionary), true);

                // DefaultValue and Value are both forced to false, so a later reset to default
                // does not turn "UseMechAttenAuto" back on.
                this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
                this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

                // These attenuation lookups run after the attenuator and gain factories were
                // added. Moving them above those Add calls would change what the dictionary holds
                // when they run.
                this._electricalAtten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
                this._autoCalcElecAtten = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                this._enableElectricalAtten = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
                this._elecAttBypass = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
                this._mechanicalAtten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
                this._autoCalcMechAtten = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
                this._enforceAutoAtten = this.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
                this._elecAttenAvailable = this.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
                // Uses the indexer with an as-cast instead of SafeGet. An entry that is not an
                // IEnumParameter gives null, and the check below handles that case.
                this._preAdjustAtten = this.DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
                if (_preAdjustAtten == null)
                {
                    // The fallback builds a standalone PreAdjustAttenMethod parameter so the two
                    // assignments below always have a target. It lives only in the field and is
                    // not added to the DataDictionary.
                    this._preAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true, null);
                }

                // Default and current value are both set to Standard, whether the parameter came
                // from the dictionary or from the fallback.
                this._preAdjustAtten.DefaultValue = PreAdjustAttenMethod.Standard;
                this._preAdjustAtten.Value = PreAdjustAttenMethod.Standard;

                // Both lookups use as-casts, and a null from either switches auto-ranging off.
                // This method never sets _isAutoRangingEnabled to true, so otherwise it keeps its
                // earlier value.
                this._peakToMeanRatio = this.DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
                this._optAttenMinClip = this.DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
                if (this._peakToMeanRatio == null || this._optAttenMinClip == null)
                {
                    this._isAutoRangingEnabled = false;
                }

                // Amplitude State
                stateFactoryManager.Add(new AmplitudeStateFactory(this.DataDictionary, this.ScpiName), true);

                // The internal preamp parameter is cached after the amplitude factory has been
                // added.
                this._internalPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

                // The AF spectrum Y scale type is watched only for Am, Fm and Pm. The null check
                // attaches YScaleType_ValueChanged only when the lookup returned a parameter.
                if (_demodType == DemodType.Am || _demodType == DemodType.Fm || _demodType == DemodType.Pm)
                {
                    this._yScaleType = this.DataDictionary.SafeGet<IEnumParameter>("AF Spectrum Y Scale Type");
                    if (_yScaleType != null)
                    {
                        _yScaleType.ValueChanged += YScaleType_ValueChanged;
                    }
                }

                // Am and Fm each watch their own AF spectrum unit parameter. Both, like the Pm
                // branch below, attach the same AfSpectrumTraceUnit_ValueChanged handler.
                if (_demodType == DemodType.Am)
                {
                    this._afSpectrumUnitAm = this.DataDictionary.SafeGet<IEnumParameter>("AfSpectrumUnitAM");
                    if (_afSpectrumUnitAm != null)
                    {
                        this._afSpectrumUnitAm.ValueChanged += this.AfSpectrumTraceUnit_ValueChanged;
                    }
                }

                if (_demodType == DemodType.Fm)
                {
                    this._afSpectrumUnitFm = this.DataDictionary.SafeGet<IEnumParameter>("AfSpectrumUnitFM");
                    if (_afSpectrumUnitFm != null)
                    {
                        this._afSpectrumUnitFm.ValueChanged += this.AfSpectrumTraceUnit_ValueChanged;
                    }
                }

                // Pm also caches a second and third reference level and a second scale per
                // division. It watches the Y axis unit and the demodulated waveform unit through
                // their own handlers.
                if (_demodType == DemodType.Pm)
                {
                    this._referenceLevel2 = this.DataDictionary.SafeGet<IParameter>("ReferenceLevel2");
                    this._scaleDiv2 = this.DataDictionary.SafeGet<IParameter>("YScalePerDiv2");
                    this._referenceLevel3 = this.DataDictionary.SafeGet<IParameter>("ReferenceLevel3");

                    this._yAxisUnitPM = this.DataDictionary.SafeGet<IEnumParameter>("YAxisUnit");
                    if (_yAxisUnitPM != null)
                    {
                        this._yAxisUnitPM.ValueChanged += this.YAxisUnitPM_ValueChanged;
                    }

                    this._demodWfmUnitPm = this.DataDictionary.SafeGet<IEnumParameter>("DemodWaveformUnitPM");
                    if (_demodWfmUnitPm != null)
                    {
                        this._demodWfmUnitPm.ValueChanged += this.DemodWfmTraceUnit_ValueChanged;
                    }

                    this._afSpectrumUnitPm = this.DataDictionary.SafeGet<IEnumParameter>("AfSpectrumUnitPM");
                    if (_afSpectrumUnitPm != null)
                    {
                        this._afSpectrumUnitPm.ValueChanged += this.AfSpectrumTraceUnit_ValueChanged;
                    }
                }

                // Measurement setup factory state factory
                stateFactoryManager.Add(new MeasSetupStateFactory(this.DataDictionary, this.ScpiName), true);

                // The carrier power margin is read for every type, after the measurement setup
                // factory has been added.
                this._carrierPowerMargin = this.DataDictionary.SafeGet<IDoubleParameter>("CarrierPowerMargin");

                // Filter cutoffs, SINAD bandwidth, reference trace and group delay parameters are
                // cached only for Am, Fm and Pm. For FmStereo these fields are not assigned here.
                if (_demodType == DemodType.Am || _demodType == DemodType.Fm || _demodType == DemodType.Pm)
                {
                    this._sinadCalBw = this.DataDictionary.SafeGet<IFrequencyParameter>("SINADBandwidth");
                    this._lpCutoffFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("LPFCutoffFrequency");
                    this._hpCutoffFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("HPFCutoffFrequency");
                    this._refTraceSource = this.DataDictionary.SafeGet<IEnumParameter>("RefTraceSource");

                    this._isRefTraceEmpty = this.DataDictionary.SafeGet<IBooleanParameter>("IsRefTraceEmpty");
                    this._calcGroupDelayState = this.DataDictionary.SafeGet<IBooleanParameter>("CalcGroupDelayState");
                    this._calcGroupDelayTraceSource = this.DataDictionary.SafeGet<IEnumParameter>("GroupDelayTraceSource");
                }

                // The signaling state and tone frequency are Fm only. The analog out scale adjust
                // factor just below is shared by Fm and FmStereo.
                if (_demodType == DemodType.Fm)
                {
                    this._signalingState = this.DataDictionary.SafeGet<IBooleanParameter>("SignalingState");
                    this._signalingToneFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("SignalingToneFreq");
                }

                if (_demodType == DemodType.Fm || _demodType == DemodType.FmStereo)
                {
                    this._analogOutAdjFactor = this.DataDictionary.SafeGet<IDoubleParameter>("AnalogOutScaleAdjustFactor");
                }

                // Bandwith State factory
                stateFactoryManager.Add(new BandwidthStateFactory(this.DataDictionary, this.ScpiName), true);
                // The bandwidth fields follow the bandwidth factory Add. _reqInfoBw is later
                // passed, with _centerFreq, to SubscribeToFrequencyChangeEvents.
                this._channelBw = this.DataDictionary.SafeGet<IFrequencyParameter>("ChannelBW");
                this._reqInfoBw = this.DataDictionary.SafeGet<IFrequencyParameter>("RequestInfoBandwidth");
                this._afRbw = this.DataDictionary.SafeGet<IFrequencyParameter>("AFResBW");

                // Frequency State Factory
                stateFactoryManager.Add(new FrequencyStateFactory(this.DataDictionary, this.ScpiName, (BriroDor.Application.ApplicationBase)this.ParentApplication), true);

                // The center frequency is cached here and used near the end of the method to
                // subscribe to frequency changes.
                this._centerFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");

                // span
                stateFactoryManager.Add(new SpanStateFactory(this.DataDictionary, this.ScpiName), true);

                // Sweep Control State Factory
                stateFactoryManager.Add(new SweepControlStateFactory(this.DataDictionary, this.ScpiName), true);

                // Display State Factory
                stateFactoryManager.Add(new ViewDisplayStateFactory(this.DataDictionary, this.ScpiName), true);

                // Trigger State Factory
                var triggerStateFactory = new TriggerParamFactory(this.DataDictionary, this.ScpiName, this.MeasConfig.SupportBBIQ);

                // This call sits between building the trigger factory, which receives
                // MeasConfig.SupportBBIQ, and adding it to the manager. It marks Bbiq as a trigger
                // source this measurement does not support.
                TriggerUtils.SetMeasurementSupportsTriggerSource(this.DataDictionary, TriggerSource.Bbiq, false);
                stateFactoryManager.Add(triggerStateFactory, true);
                // Trigger event wiring is created after the trigger factory Add and is tied to
                // this measurement's EventsManager.
                this._triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);

                // Marker State Factory
                stateFactoryManager.Add(new MarkerStateFactory(this.DataDictionary, this.ScpiName), true);

                // Marker X and Y arrays
                this._markerX = this.DataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerX");
                // Each element of the absolute marker X array gets its own subscription, so a
                // change to any single marker raises MarkerXAbsValueChanged. The same per-element
                // pattern follows for the Y, mode, trace and reference arrays.
                this._markerXAbs = this.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXAbs");
                foreach (IDoubleParameter item in this._markerXAbs)
                {
                    item.ValueChanged += this.MarkerXAbsValueChanged;
                }

                this._markerY = this.DataDictionary.SafeGet<ISwitchableParameterArray>("MarkerY");

                foreach (ISwitchableParameter item in this._markerY)
                {
                    item.ValueChanged += this.MarkerY_ValueChanged;
                }

                this._markerMode = this.DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode");

                foreach (IEnumParameter item in this._markerMode)
                {
                    item.ValueChanged += this.MarkerMode_ValueChanged;
                    // Mode elements also hook DataTouched to the same handler, so
                    // MarkerMode_ValueChanged runs on either event from any marker.
                    item.DataTouched += this.MarkerMode_ValueChanged;
                }

                this._markerTrace = this.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceNum");

                foreach (IEnumParameter enumValue in this._markerTrace)
                {
                    enumValue.ValueChanged += this.MarkerTrace_ValueChanged;
                }

                this._markerRef = this.DataDictionary.SafeGet<IIntParameterArray>("MarkerRef");
                foreach (IIntParameter intValue in this._markerRef)
                {
                    intValue.ValueChanged += this.MarkerRef_ValueChanged;
                }

                if (_demodType == DemodType.Am || _demodType == DemodType.Fm || _demodType == DemodType.Pm)
                {
                    // The X and Y delta flag arrays are cached only for Am, Fm and Pm.
                    this._markerXDeltaFlag = this.DataDictionary.SafeGet<IBooleanParameterArray>("MarkerXDeltaFlag");
                    this._markerYDeltaFlag = this.DataDictionary.SafeGet<IBooleanParameterArray>("MarkerYDeltaFlag");
                }

                // The diagnostic acquisition factory is added with null as its third argument.
                stateFactoryManager.Add(new DiagAcqParamFactory(this.DataDictionary, this.ScpiName, null), true);

                // Configure the possible diag-acq-params event handlers
                this._diagAcqParamsEvents = new DiagAcqParamEventHandlers(this.DataDictionary, this.ScpiName);
                // The handler group is configured (post location, cable input) before
                // UpdateDiagAcqData is routed to DiagDataAcqParamGroup_UpdateDiagAcqData.
                this._diagAcqParamsEvents.PhysicsSourceLocationType = LocationType.Post;
                this._diagAcqParamsEvents.SignalInput = SignalInput.Cable;
                this._diagAcqParamsEvents.UpdateDiagAcqData += this.DiagDataAcqParamGroup_UpdateDiagAcqData;

                // Results State factory.
                if (_demodType == DemodType.Am || _demodType == DemodType.Fm || _demodType == DemodType.Pm)
                {
                    // The result factory and the sample interval, sample count and raw data fields
                    // exist only for Am, Fm and Pm. The microwave path factory is added at the end
                    // of the same block.
                    stateFactoryManager.Add(new ResultStateFactory(this.DataDictionary, this.ScpiName), true);

                    this._sampleInterval_PreDemod = this.DataDictionary.SafeGet<ITimeParameter>("PreDemodActualSampleInterval");
                    this._sampleInterval_PostDemod = this.DataDictionary.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");
                    this._numberOfSamples_PreDemod = this.DataDictionary.SafeGet<IIntParameter>("PreDemodActualNumberOfSamples");
                    this._numberOfSamples_PostDemod = this.DataDictionary.SafeGet<IIntParameter>("PostDemodActualNumberOfSamples");

                    this._iqRawDataTrace = this.DataDictionary.SafeGet<SAListParameter<float>>("IqRawDataTrace");
                    this._demodRawDataTrace = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodRawDataTrace");

                    stateFactoryManager.Add(new MicrowavePathStateFactory(this.DataDictionary, false, true), true);
                }

                // Transient Analysis - Envelope result tables
                if (_demodType == DemodType.Fm)
                {
                    // Fm-only block. It sets up the RF envelope trace, the attack time display
                    // factory, the limits factory and limit handler, and handlers for the
                    // post-demod interval and limit display.
                    this._rfEnvelopeTrace = this.DataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");

                    // Attack and Decay level display state factory
                    stateFactoryManager.Add(new AttackTimeDisplayStateFactory(this.DataDictionary), true);

                    // limit line state factory
                    this._limitsStateFactory = new LimitsStateFactory(this.DataDictionary, this.ScpiName, true);
                    // The limits factory is kept in _limitsStateFactory because the limit
                    // serializer near the end is built from it. Only Fm assigns this field in this
                    // method.
                    stateFactoryManager.Add(_limitsStateFactory, true);

                    // limit lines
                    this._limitHandler = new ADemodLimitHandler(this.DataDictionary, this, (int)LimitTestType.LimitTypeTabular, this._limitLineXArray,
                                                                   this._limitLineYArray, this._limitLineXDisplayArray, this._limitLineYDisplayArray);
                    // The limit type, display, upper and X arrays are looked up after the limit
                    // handler has been constructed.
                    this._limitType = this.DataDictionary.SafeGet<IEnumParameterArray>("LimitType");
                    this._limitDisplay = this.DataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
                    this._limitUpper = this.DataDictionary.SafeGet<IListParameterArray>("LimitUpper");
                    this._limitX = this.DataDictionary.SafeGet<IListParameterArray>("LimitX");

                    // _sampleInterval_PostDemod is assigned in the results block above, which also
                    // runs for Fm, so it is set before this subscription. Only Fm subscribes to
                    // it.
                    this._sampleInterval_PostDemod.ValueChanged += this.SampleInterval_PostDemod_ValueChanged;

                    // The loop is bounded by the handler's NumLimits, so LimitDisplay must hold at
                    // least that many elements. The same LimitDisplay_ValueChanged handler is
                    // attached at each index.
                    for (int i = 0; i < this._limitHandler.NumLimits; i++)
                    {
                        this._limitDisplay[i].ValueChanged += this.LimitDisplay_ValueChanged;
                    }
                }

                // Trace State Factory
                stateFactoryManager.Add(new TraceResultStateFactory(this.DataDictionary, this.ScpiName), true);

                #region Results

                // These trace buffers are cached for every type. X axes are double lists and Y
                // traces are float lists.
                this._rfSpectrumX = this.DataDictionary.SafeGet<SAListParameter<double>>("RFSpectrumX");
                this._afSpectrumX = this.DataDictionary.SafeGet<SAListParameter<double>>("AFSpectrumX");

                this._rfSpectrumY = this.DataDictionary.SafeGet<SAListParameter<float>>("RFSpectrumY");
                this._afSpectrumY = this.DataDictionary.SafeGet<SAListParameter<float>>("AFSpectrumY");
                this._demodTraceX = this.DataDictionary.SafeGet<SAListParameter<double>>("DemodTraceX");
                this._demodTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodTraceY");
                this._refDemodTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("RefDemodTraceY");
                this._demodMaxTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodMaxTraceY");
                this._demodMinTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodMinTraceY");
                this._demodAvgTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodAvgTraceY");

                // Type-specific buffers are chosen by an exact, case-sensitive match on ScpiName,
                // not by _demodType. A ScpiName of "am" would skip this lookup.
                if (this.ScpiName == "AM")
                {
                    this._afSpectrumYInDbcPerHz = this.DataDictionary.SafeGet<SAListParameter<float>>("AFSpectrumYInDbcPerHz");
                }

                // PM adds degree-unit copies of the AF spectrum and of the demodulated trace with
                // its max, min and average variants.
                if (this.ScpiName == "PM")
                {
                    this._afSpectrumYInDeg = this.DataDictionary.SafeGet<SAListParameter<float>>("AFSpectrumYInDeg");
                    this._demodTraceYInDeg = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodTraceYInDeg");
                    this._demodMaxTraceYInDeg = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodMaxTraceYInDeg");
                    this._demodMinTraceYInDeg = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodMinTraceYInDeg");
                    this._demodAvgTraceYInDeg = this.DataDictionary.SafeGet<SAListParameter<float>>("DemodAvgTraceYInDeg");
                }

                // FMSTereo caches four spectrum Y traces. For each of mono, stereo, left and right
                // it also caches a demodulated trace with max, min and average variants, twenty
                // fields in all.
                if (this.ScpiName == "FMSTereo")
                {
                    this._monoSpectrumY = this.DataDictionary.SafeGet<SAListParameter<float>>("MonoSpectrumY");
                    this._stereoSpectrumY = this.DataDictionary.SafeGet<SAListParameter<float>>("StereoSpectrumY");
                    this._lSpectrumY = this.DataDictionary.SafeGet<SAListParameter<float>>("LSpectrumY");
                    this._rSpectrumY = this.DataDictionary.SafeGet<SAListParameter<float>>("RSpectrumY");
                    this._monoDemodTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("MonoDemodTraceY");
                    this._monoDemodMaxTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("MonoDemodMaxTraceY");
                    this._monoDemodMinTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("MonoDemodMinTraceY");
                    this._monoDemodAvgTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("MonoDemodAvgTraceY");
                    this._stereoDemodTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("StereoDemodTraceY");
                    this._stereoDemodMaxTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("StereoDemodMaxTraceY");
                    this._stereoDemodMinTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("StereoDemodMinTraceY");
                    this._stereoDemodAvgTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("StereoDemodAvgTraceY");
                    this._lDemodTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("LDemodTraceY");
                    this._lDemodMaxTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("LDemodMaxTraceY");
                    this._lDemodMinTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("LDemodMinTraceY");
                    this._lDemodAvgTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("LDemodAvgTraceY");
                    this._rDemodTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("RDemodTraceY");
                    this._rDemodMaxTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("RDemodMaxTraceY");
                    this._rDemodMinTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("RDemodMinTraceY");
                    this._rDemodAvgTraceY = this.DataDictionary.SafeGet<SAListParameter<float>>("RDemodAvgTraceY");
                }

                #endregion Results
            }

            // Read/fetch handling is built after the using block. FMSTereo passes 27 with
            // UpdateMeasReadFetchData_FMStereo. Every other ScpiName uses UpdateMeasReadFetchData
            // and passes 13 under WPF presentation, 12 otherwise.
            if (this.ScpiName != "FMSTereo")
            {
                this._measReadFetch = new MeasReadFetch(this.ScpiName, ADemodUtils.IsWpfPresentation() ? 13 : 12, true, this.UpdateMeasReadFetchData);
            }
            else
            {
                this._measReadFetch = new MeasReadFetch(this.ScpiName, 27, true, this.UpdateMeasReadFetchData_FMStereo);
            }

            // The results object combines a double array manager and a float measurement array
            // manager. It is stored under "Metrics", replacing any earlier entry with that key.
            this._results = new ADemodResults(GetArrayManager<double>(), this.GetArrayManagerMeas<float>());

            this.DataDictionary["Metrics"] = this._results;

            // The subscription uses _centerFreq and _reqInfoBw, both fetched inside the using
            // block, so this call must stay after it. InitDependencyResolver runs next.
            this.SubscribeToFrequencyChangeEvents(this._centerFreq, this._reqInfoBw);
            this.InitDependencyResolver();

            // _optAttenMinClip is null when the as-cast above found no matching entry, which is
            // also the case that disabled auto-ranging. The DataTouched handler is attached only
            // when the parameter exists.
            if (this._optAttenMinClip != null)
            {
                this._optAttenMinClip.DataTouched += this.optAttenMinClip_DataTouched;
            }

            // A single trace type list is shared by the result serializer and the trace
            // serializer.
            string[] traceTypes = { "Center Frequency UI" };

            // Both serializers take the shared state lock, the DataDictionary cast to its concrete
            // type, the application SCPI name and this measurement's SCPI name. The result
            // serializer is registered as the command-set container.
            ADemodMeasResultSerializer amDemodMeasResSerializer = new ADemodMeasResultSerializer(this._stateLock, traceTypes, (Keysight.SA.Data.DataDictionary)this._dataDictionary,
                                                                this.ParentApplication.ApplicationInfo.ScpiName, this.ScpiName);

            this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.CommandSet, amDemodMeasResSerializer);

            // The trace serializer is kept in a field as well as being registered as the array
            // container.
            this._ademodTraceSerializer = new ADemodTraceSerializer(this._stateLock, traceTypes, (Keysight.SA.Data.DataDictionary)this._dataDictionary,
                                                                this.ParentApplication.ApplicationInfo.ScpiName, this.ScpiName);

            this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.Array, this._ademodTraceSerializer);

            // The limit serializer is built from _limitsStateFactory, which this method assigns
            // only for Fm. It is registered as the single-value container.
            this._ademodLimitSerializer = new ADemodLimitSerializer(this._limitsStateFactory, this.ScpiName, this);
            this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.SingleValue, this._ademodLimitSerializer);
            // The continuous-mode store flag is set as the last step, after all serializers are
            // registered.
            this._continuousModeStore = true;
        }
    }
}
