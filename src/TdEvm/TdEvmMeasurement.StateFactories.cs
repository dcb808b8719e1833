/*
 * Builds the TdEvmMeasurement's parameter state. It creates a StateFactoryManager over
 * DataDictionary and ScpiExtender and adds factories to it in a fixed sequence: shared frequency,
 * EVM, diagnostic acquisition, trigger, attenuation and front-end gain, preselector, display,
 * markers, results, baseband IQ range and microwave path. Between those adds it looks up named
 * parameters by key and keeps typed references in fields for the rest of the partial class.
 * Trigger setup branches on a platform flag that decides both the offered trigger sources and the
 * default source.
 */
using System;
using System.Collections.Generic;

using BriroDor.Serialize;
using BriroDor.Dsp;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.Misc;
using BriroDor;
using Agilent.SAPhysics;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.TdEvm
{
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement,
                                    IYAutoScalingRequester, IXAutoScalingRequester
    {
        /// <summary>
        /// Called once per measurement to fill the partial class's fields. Field lookups are
        /// grouped after the factory adds they belong to. Keep new lookups below the matching
        /// manager.Add when moving code.
        /// </summary>
        private void CreateStateFactories()
        {
            // The manager is local to this method. Every factory below goes through it with a
            // second argument of true. It is built from the same DataDictionary that the field
            // lookups read, so registrations and lookups use one parameter store.
            StateFactoryManager manager = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Shared
            m_filterAlpha = DataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
            // Spectrum, analysis timeslot, slot frequency reference and uplink switch point are
            // kept together with filter alpha under the "Shared" group.
            m_spectrum = DataDictionary.SafeGet<IEnumParameter>("Spectrum");
            m_analysisTimeslot = DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_slotFreqRef = DataDictionary.SafeGet<IEnumParameter>("Slot Freq Ref");
            // Stored as an integer parameter, unlike the enum lookups just above it.
            m_uplinkSwitchPoint = DataDictionary.SafeGet<IIntParameter>("Uplink Switch Point");

            // Settings controls
            m_scrambleCode = DataDictionary.SafeGet<IIntParameter>("Scramble Code");
            // The settings controls start here. Each key string must match the dictionary entry
            // exactly, because the lookup is by name.
            m_uplinkPilot = DataDictionary.SafeGet<IIntParameter>("Uplink Pilot");
            m_timingRef = DataDictionary.SafeGet<IEnumParameter>("Timing Ref");
            // Seven integer parameters, one per key "TS 0" through "TS 6", each in its own field
            // rather than an array. Adding a slot means a new key and a new field.
            m_maxUserTS0 = DataDictionary.SafeGet<IIntParameter>("TS 0");
            m_maxUserTS1 = DataDictionary.SafeGet<IIntParameter>("TS 1");
            m_maxUserTS2 = DataDictionary.SafeGet<IIntParameter>("TS 2");
            m_maxUserTS3 = DataDictionary.SafeGet<IIntParameter>("TS 3");
            m_maxUserTS4 = DataDictionary.SafeGet<IIntParameter>("TS 4");
            m_maxUserTS5 = DataDictionary.SafeGet<IIntParameter>("TS 5");
            m_maxUserTS6 = DataDictionary.SafeGet<IIntParameter>("TS 6");
            // Two double thresholds, for slot and for channel. The channel threshold also has an
            // on/off boolean, fetched as "Active Ch Th State".
            m_activeSlotThreashold = DataDictionary.SafeGet<IDoubleParameter>("Active Slot Th");
            m_activeChannelThreashold = DataDictionary.SafeGet<IDoubleParameter>("Active Ch Th");
            m_syncType = DataDictionary.SafeGet<IEnumParameter>("Sync Type");
            m_hsdpa8psk = DataDictionary.SafeGet<IBooleanParameter>("HSDPA/8PSK");
            m_modScheme = DataDictionary.SafeGet<IBooleanParameter>("Modulation Scheme");
            m_activeChannelThreasholdState = DataDictionary.SafeGet<IBooleanParameter>("Active Ch Th State");
            m_evmResultIQOffset = DataDictionary.SafeGet<IEnumParameter>("EVM Result IQ Offset");
            // Two separate booleans, one for IQ imbalance compensation and one for its frequency
            // variant. Each can be read on its own.
            m_compensateIQImb = DataDictionary.SafeGet<IBooleanParameter>("CompensateIQImb");
            m_compensateIQImbFreq = DataDictionary.SafeGet<IBooleanParameter>("CompensateIQImbFreq");
            m_rrcFilter = DataDictionary.SafeGet<IBooleanParameter>("RRC Filter");
            // An enum array and not a single enum, so one modulation format is held per element.
            m_modFormatArray = DataDictionary.SafeGet<IEnumParameterArray>("Mod Format Array");
            m_normalize = DataDictionary.SafeGet<IBooleanParameter>("Normalize");
            m_spreadCodeLength = DataDictionary.SafeGet<IIntParameter>("Spread Code Length");
            m_codeChannel = DataDictionary.SafeGet<IIntParameter>("Code Channel");
            m_codeChanDet = DataDictionary.SafeGet<IBooleanParameter>("Code Channel Detection");
            // From here down to the phase shift array, per-element arrays are used: booleans for
            // code channel status, integers for midamble shifts, doubles for phase shifts. Code
            // Channel Detection and Phase Shift Detection are single booleans next to them.
            m_codeChanStatusArray = DataDictionary.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            m_midambleShiftNumberArray = DataDictionary.SafeGet<IIntParameterArray>("Midamble Shift Array");
            m_phaseShiftDetection = DataDictionary.SafeGet<IBooleanParameter>("Phase Shift Detection");
            m_phaseRotateNumberArray = DataDictionary.SafeGet<IDoubleParameterArray>("Phase Shift Array");
            // Uses the indexer with "as" instead of SafeGet. If the stored object is not an
            // IEnumParameter<RadioDevice>, the field ends up null, so code that reads
            // m_radioDevice has to allow for that.
            m_radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            m_multiCarrierDemod = DataDictionary.SafeGet<IBooleanParameter>("Multi-Carrier Demod");
            // Carrier number and carrier result are separate integer parameters, next to the
            // Multi-Carrier Demod switch.
            m_demodCarrierNumber = DataDictionary.SafeGet<IIntParameter>("Carrier Number");
            m_demodCarrierResult = DataDictionary.SafeGet<IIntParameter>("Carrier Result");
            // Same indexer-plus-"as" pattern as the radio device. The field is null when the entry
            // is not an IBooleanParameter.
            m_calcClimitsFailResult = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            m_FRCHannel = DataDictionary.SafeGet<IEnumParameter>("Fixed Reference Channel");

            // The shared frequency factory gets the dictionary, the parent application, the list
            // from BuildExcludeList and a true flag. It is the first factory added to the manager.
            manager.Add(new SharedFreqStateFactory(DataDictionary, _parentApp, BuildExcludeList(), true), true);
            // The EVM factory takes the platform, the dictionary and the SCPI subtree string for
            // its commands.
            manager.Add(new StateFactoryEvmTdscdma(m_platform, DataDictionary, "[:SENSe]:EVM"), true);

            // The average parameters are fetched after the EVM factory is added to the manager.
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            // Renames the average number's display label. Anything that shows this parameter's
            // DisplayName gets "Avg/Hold Number" instead of the key name.
            _averageNumber.DisplayName = "Avg/Hold Number";
            // Information bandwidth and the IF gain on/off and auto/manual booleans are read here
            // along with the averaging group.
            m_infoBw = DataDictionary.SafeGet<IFrequencyParameter>("InfoBw");
            m_ifGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            m_ifGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // vector data
            m_analysisSubframe = DataDictionary.SafeGet<IIntParameter>("Analysis Subframe");
            // The field named m_resultInterval holds the parameter stored under "Result Length".
            m_resultInterval = DataDictionary.SafeGet<IIntParameter>("Result Length");

            // Get all freq stuff
            m_centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            // Center frequency, its step and the step's on/off state are three separate
            // parameters.
            m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_centerFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");

            // Preamp
            m_internalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            // The preamp band is an enum parameter paired with the boolean preamp switch above it.
            m_internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

            // Scalar data
            m_emsEvmArray = DataDictionary.SafeGet<IDoubleParameterArray>("EMS EVM");
            // Scalar results are held as double arrays, one array per metric: EMS EVM, peak EVM,
            // rho, peak CDE and frequency error.
            m_peakEvmArray = DataDictionary.SafeGet<IDoubleParameterArray>("Peak EVM");
            m_rhoArray = DataDictionary.SafeGet<IDoubleParameterArray>("Rho");
            m_peakCdeArray = DataDictionary.SafeGet<IDoubleParameterArray>("Peak CDE");
            m_freqErrorArray = DataDictionary.SafeGet<IDoubleParameterArray>("Freq Error");

            // Diagnostic Acquisitions
            manager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName), true);
            // The diagnostic acquisition event handlers are built from the same dictionary and
            // ScpiName as the factory just added. The instance is kept in a field.
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

            // Reads a platform capability flag, passing false as the default. The result drives
            // both the trigger source list and the trigger default below.
            bool frameAlignEventAvailable = m_platform.SafeGet<bool>("Protocol FrameAligned Event Available", false);
            // Holds exactly one source in both branches, so the trigger factory is offered a
            // single-element array.
            TriggerSource[] trigSources;
            if (frameAlignEventAvailable)
            {
                // Frame Aligned event showed up on ESA X, and only recently on PXA.
                // We may never see it on MXA.
                // So, when not frameAlignedTrigSource is not available, default to the old
                //  logic that effectively trigs after (our waveform + FE pipe delays).
                trigSources = new TriggerSource[] { TriggerSource.ProtocolFrameAligned };
            }
            else
            {
                // Fallback when the platform flag is false.
                trigSources = new TriggerSource[] { TriggerSource.Immediate };
            }

            //  Trigger Params
            manager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
                trigSources), true);

            // After the trigger factory is registered, RF burst, demod and power sources are
            // marked unsupported for this measurement. Together with the single-element list
            // above, this narrows the trigger choices.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RfBurst, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Demod, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Power, false);
            // Trigger parameter events are wired to EventsManager and kept in a field.
            // BindTriggerLevelsToScalePerDiv is called right after this.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            BindTriggerLevelsToScalePerDiv();
            // Trigger dependencies are registered with the measurement's dependency resolver,
            // using the same dictionary as the factory.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);

            // The trigger source is fetched after the trigger factory and its dependencies are set
            // up.
            m_triggerSource = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            // The default starts as Immediate and is overridden only when the platform flag is
            // true. If the flag is true, the default and the current value are
            // ProtocolFrameAligned. If it is false, both are Immediate, which matches the
            // trigSources array chosen above.
            m_triggerSource.DefaultValue = TriggerSource.Immediate;
            if (frameAlignEventAvailable)
            {
                m_triggerSource.DefaultValue = TriggerSource.ProtocolFrameAligned;
            }
            // Copies the chosen default into the current value, so the starting state agrees with
            // the default just set.
            m_triggerSource.Value = m_triggerSource.DefaultValue;
            ((ISetting)m_triggerSource).SaveRecallType = (int)TriggerSource.ProtocolFrameAligned;

            // Atten
            manager.Add(new AttenParamFactory(DataDictionary), true);
            // Front-end gain state is registered right after the attenuation factory. Both use
            // only the dictionary.
            manager.Add(new FeGainStateFactory(DataDictionary), true);
            // The electrical and mechanical attenuation groups each pair a relative-amplitude
            // setting with a double holding an auto-calculated value.
            m_electricalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_enableElectricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            // The bypass boolean is separate from the electrical attenuation on/off state fetched
            // just above.
            m_elecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_mechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            DataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");

            // Front-end gain is a relative amplitude with an enum mode. The multiport adapter
            // preamp boolean is fetched next to it.
            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            // The key begins with an underscore, unlike its neighbours. Look it up exactly as
            // written.
            m_enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_elecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            // Both lookups use the indexer with "as", so either field is null when the stored
            // entry is not an IEnumParameter.
            m_preAdjustAtten = DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            m_optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            // Read with "as". The null check below depends on it.
            m_peakToMeanRatio = DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            if (m_peakToMeanRatio == null)
            {
                // Auto-ranging is turned off only when the peak-to-mean entry is not available as
                // an IRelativeAmplitudeParameter. Otherwise m_isAutoRangingEnabled keeps whatever
                // value it already had.
                m_isAutoRangingEnabled = false;
            }

            //  Preselector
            manager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // The preselector adjust frequency is fetched after the preselector factory is added,
            // and the preselector events are hooked to EventsManager next.
            m_preselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // Display
            manager.Add(new DisplayStateFactory(m_platform, ScpiName), true);
            // The view switch is held both as an enum and as an integer under a separate key.
            m_viewSwitch = DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            m_viewSwitchNum = DataDictionary.SafeGet<IIntParameter>("ViewSwitchNum");
            m_iqChips = DataDictionary.SafeGet<IIntParameter>("IqChips");
            m_chipOffset = DataDictionary.SafeGet<IIntParameter>("ChipOffset");
            m_interpolation = DataDictionary.SafeGet<IBooleanParameter>("Interpolation");
            m_fortyfiveDegRot = DataDictionary.SafeGet<IBooleanParameter>("45DegRot");
            m_fullVector = DataDictionary.SafeGet<IBooleanParameter>("FullVector");
            m_vecConstln = DataDictionary.SafeGet<IEnumParameter>("VecAndConstln");
            // The Y-axis display parameters form a grid of five traces: Mag, Phase, Evm, Cdp and
            // CapTimeDataTrace. Each trace has a per-division scale, a reference value, a
            // reference position enum and an auto boolean. Types differ by trace: the Cdp and
            // CapTimeDataTrace per-division values are relative amplitudes, the others are
            // doubles.
            m_yScaleDivMag = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleDivPhase = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleDivEvm = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleDivCdp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdp");
            m_yScaleDivCapTimeDataTrace = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCapTimeDataTrace");
            m_yScaleRefMag = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPhase = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefEvm = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefCdp = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefCdp");
            m_yScaleRefCapTimeDataTrace = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefCapTimeDataTrace");
            m_yScaleRefPosMag = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleRefPosPhase = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleRefPosEvm = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleRefPosCdp = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCdp");
            m_yScaleRefPosCapTimeDataTrace = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCapTimeDataTrace");
            m_yScaleAutoMag = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
            m_yScaleAutoPhase = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            m_yScaleAutoEvm = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            m_yScaleAutoCdp = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCdp");
            m_yScaleAutoCapTimeDataTrace = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCapTimeDataTrace");

            // The X-axis grid uses the same five traces and four roles. Here the Cdp division and
            // reference are integers and the CapTimeDataTrace ones are time parameters, while Mag,
            // Phase and Evm stay doubles.
            m_xScaleDivMag = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleDivPhase = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleDivEvm = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleDivCdp = DataDictionary.SafeGet<IIntParameter>("XScaleDivCdp");
            m_xScaleDivCapTimeDataTrace = DataDictionary.SafeGet<ITimeParameter>("XScaleDivCapTimeDataTrace");
            m_xScaleRefMag = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPhase = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefEvm = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefCdp = DataDictionary.SafeGet<IIntParameter>("XScaleRefCdp");
            m_xScaleRefCapTimeDataTrace = DataDictionary.SafeGet<ITimeParameter>("XScaleRefCapTimeDataTrace");
            m_xScaleRefPosMag = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleRefPosPhase = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleRefPosEvm = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleRefPosCdp = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCdp");
            m_xScaleRefPosCapTimeDataTrace = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCapTimeDataTrace");
            m_xScaleAutoMag = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_xScaleAutoPhase = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_xScaleAutoEvm = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_xScaleAutoCdp = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoCdp");
            m_xScaleAutoCapTimeDataTrace = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoCapTimeDataTrace");

            // markers
            m_markerDataHandler = new TdscdmaEvmMarkerDataHandler(DataDictionary);
            // The marker factory is given ExtendedDoubleParameterArray as both type arguments and
            // MarkerTrace.Evm, cast to Enum, as the trace argument.
            m_markerStateFactory = new TdscdmaEvmMarkerStateFactory(ScpiName,
                typeof(ExtendedDoubleParameterArray),
                typeof(ExtendedDoubleParameterArray),
                (Enum)MarkerTrace.Evm, m_markerDataHandler);
            // The marker factory is kept in a field and is also added to the manager.
            manager.Add(m_markerStateFactory, true);

            // Results
            manager.Add(new ResultStateFactory(m_platform), true);

            // Most metrics below come as an Avg/Max pair of separate parameters. Frequency error
            // uses frequency parameters and I/Q offset uses relative amplitudes; the rest are
            // doubles.
            m_rhoAvg = DataDictionary.SafeGet<IDoubleParameter>("Rho Avg");
            m_rhoMax = DataDictionary.SafeGet<IDoubleParameter>("Rho Max");
            m_rmsEvmAvg = DataDictionary.SafeGet<IDoubleParameter>("RMS EVM Avg");
            m_rmsEvmMax = DataDictionary.SafeGet<IDoubleParameter>("RMS EVM Max");
            m_peakEvmAvg = DataDictionary.SafeGet<IDoubleParameter>("Peak EVM Avg");
            m_peakEvmMax = DataDictionary.SafeGet<IDoubleParameter>("Peak EVM Max");
            m_magErrorAvg = DataDictionary.SafeGet<IDoubleParameter>("Mag Error Avg");
            m_magErrorMax = DataDictionary.SafeGet<IDoubleParameter>("Mag Error Max");
            m_peakMagErrorAvg = DataDictionary.SafeGet<IDoubleParameter>("Peak Mag Error Avg");
            m_peakMagErrorMax = DataDictionary.SafeGet<IDoubleParameter>("Peak Mag Error Max");
            m_phaseErrorAvg = DataDictionary.SafeGet<IDoubleParameter>("Phase Error Avg");
            m_phaseErrorMax = DataDictionary.SafeGet<IDoubleParameter>("Phase Error Max");
            m_peakPhaseErrorAvg = DataDictionary.SafeGet<IDoubleParameter>("Peak Phase Error Avg");
            m_peakPhaseErrorMax = DataDictionary.SafeGet<IDoubleParameter>("Peak Phase Error Max");
            m_peakCdeAvg = DataDictionary.SafeGet<IDoubleParameter>("Peak Cde Avg");
            m_peakCdeMax = DataDictionary.SafeGet<IDoubleParameter>("Peak Cde Max");
            m_peakActiveCdeAvg = DataDictionary.SafeGet<IDoubleParameter>("Peak Active Cde Avg");
            m_peakActiveCdeMax = DataDictionary.SafeGet<IDoubleParameter>("Peak Active Cde Max");
            m_freqErrorAvg = DataDictionary.SafeGet<IFrequencyParameter>("Frequency Error Avg");
            m_freqErrorMax = DataDictionary.SafeGet<IFrequencyParameter>("Frequency Error Max");

            m_iqOffsetAvg = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("I/Q Offset Avg");
            m_iqOffsetMax = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("I/Q Offset Max");
            m_quadErrorAvg = DataDictionary.SafeGet<IDoubleParameter>("Quad Error Avg");
            m_quadErrorMax = DataDictionary.SafeGet<IDoubleParameter>("Quad Error Max");
            m_gainImbalanceAvg = DataDictionary.SafeGet<IDoubleParameter>("Gain Imbalance Avg");
            m_gainImbalanceMax = DataDictionary.SafeGet<IDoubleParameter>("Gain Imbalance Max");
            m_timeOffsetAvg = DataDictionary.SafeGet<IDoubleParameter>("Time Offset Avg");
            m_timeOffsetMax = DataDictionary.SafeGet<IDoubleParameter>("Time Offset Max");

            // The code length and code index of the peak CDE and peak active CDE positions are
            // each stored as separate integer parameters.
            m_peakCdePosCodeLength = DataDictionary.SafeGet<IIntParameter>("Peak Cde Pos Code Length");
            m_peakCdePosCodeIndex = DataDictionary.SafeGet<IIntParameter>("Peak Cde Pos Code Index");
            m_peakActiveCdePosCodeLength = DataDictionary.SafeGet<IIntParameter>("Peak Active Cde Pos Code Length");
            m_peakActiveCdePosCodeIndex = DataDictionary.SafeGet<IIntParameter>("Peak Active Cde Pos Code Index");
            // Single-valued channel and power results sit next to the peak CDE value, length and
            // number parameters.
            m_numberOfActiveChannels = DataDictionary.SafeGet<IIntParameter>("Number Of Active Channels");
            m_totalDataPower = DataDictionary.SafeGet<IDoubleParameter>("Total Data Power");
            m_cdpInDbm = DataDictionary.SafeGet<IDoubleParameter>("Cdp In Dbm");
            m_cdpInDb = DataDictionary.SafeGet<IDoubleParameter>("Cdp In Db");
            m_cdeInDbm = DataDictionary.SafeGet<IDoubleParameter>("Cde In Dbm");
            m_cdeInDb = DataDictionary.SafeGet<IDoubleParameter>("Cde In Db");
            m_peakActiveCde = DataDictionary.SafeGet<IDoubleParameter>("Peak Active Cde");
            m_lengthPeakActiveCde = DataDictionary.SafeGet<IIntParameter>("Length Peak Active Cde");
            m_noPeakActiveCde = DataDictionary.SafeGet<IIntParameter>("No Peak Active Cde");
            m_peakCde = DataDictionary.SafeGet<IDoubleParameter>("Peak Cde");
            m_lengthPeakCde = DataDictionary.SafeGet<IIntParameter>("Length Peak Cde");
            m_noPeakCde = DataDictionary.SafeGet<IIntParameter>("No Peak Cde");
            m_noUser = DataDictionary.SafeGet<IIntParameter>("No User");
            // The MEAS/READ/FETC results are a list-parameter array of doubles. Invalid results
            // further down use the same type under their own key.
            m_resultsVectors = DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");

            // The IQ trace vector is the only list here typed as float. The other vectors in this
            // block are double lists.
            m_iqTraceVector = DataDictionary.SafeGet<SAListParameter<float>>("IQ Trace Vector");
            m_scalarResults = DataDictionary.SafeGet<SAListParameter<double>>("Scalar Results");
            // The key reads "Filterd Subframe Vector", as spelled in the dictionary.
            m_filterdSubframeVector = DataDictionary.SafeGet<SAListParameter<double>>("Filterd Subframe Vector");
            m_unnormalizedIqPolarVector = DataDictionary.SafeGet<SAListParameter<double>>("Unnormalized IQ Polar Vector");
            m_normalizedIqPolarVector = DataDictionary.SafeGet<SAListParameter<double>>("Normalized IQ Polar Vector");

            // From here to the time slot active flag vector, each result trace is a double list
            // parameter with one key per field.
            m_magErrorVector = DataDictionary.SafeGet<SAListParameter<double>>("Mag Error Vector");
            m_phaseErrorVector = DataDictionary.SafeGet<SAListParameter<double>>("Phase Error Vector");
            m_evmVector = DataDictionary.SafeGet<SAListParameter<double>>("EVM Vector");
            m_codeLengthVector = DataDictionary.SafeGet<SAListParameter<double>>("Code Length Vector");
            m_channelActiveFlagVector = DataDictionary.SafeGet<SAListParameter<double>>("Channel Active Flag Vector");
            m_unnormalizedCdpVector = DataDictionary.SafeGet<SAListParameter<double>>("Unnormalized CDP Vector");
            m_normalizedCdpVector = DataDictionary.SafeGet<SAListParameter<double>>("Normalized CDP Vector");
            m_normalizedCDEVector = DataDictionary.SafeGet<SAListParameter<double>>("Normalized CDE Vector");
            m_totalPowerVector = DataDictionary.SafeGet<SAListParameter<double>>("Total Power Vector");
            m_midamblePowerVector = DataDictionary.SafeGet<SAListParameter<double>>("Midamble Power Vector");
            m_dataPower1Vector = DataDictionary.SafeGet<SAListParameter<double>>("Data Power1 Vector");
            m_dataPower2Vector = DataDictionary.SafeGet<SAListParameter<double>>("Data Power2 Vector");
            m_timeOffsetVector = DataDictionary.SafeGet<SAListParameter<double>>("Time Offset Vector");
            m_passFailVector = DataDictionary.SafeGet<SAListParameter<double>>("Pass/Fail Vector");
            m_timeSlotActiveFlagVector = DataDictionary.SafeGet<SAListParameter<double>>("Time Slot Active Flag Vector");

            // Pass/fail is held both as a boolean here and as a vector above. The "Actural"
            // acquisition values follow, keyed with that spelling.
            m_passFail = DataDictionary.SafeGet<IBooleanParameter>("Pass/Fail Result");
            m_acturalAcqPoints = DataDictionary.SafeGet<IIntParameter>("Actural Acq Points");
            m_acturalAcqTime = DataDictionary.SafeGet<IDoubleParameter>("Actural Acq Time");
            m_acturalSampleInterval = DataDictionary.SafeGet<IDoubleParameter>("Actural Sample Interval");
            m_acturalIfbw = DataDictionary.SafeGet<IDoubleParameter>("Actural IFBW");

            m_iPolarVector = DataDictionary.SafeGet<SAListParameter<double>>("I Polar Trace");
            m_qPolarVector = DataDictionary.SafeGet<SAListParameter<double>>("Q Polar Trace");
            m_iFullPolarVector = DataDictionary.SafeGet<SAListParameter<double>>("I Full Polar Vector");
            m_qFullPolarVector = DataDictionary.SafeGet<SAListParameter<double>>("Q Polar Vector");
            m_capturedRf = DataDictionary.SafeGet<SAListParameter<double>>("Captured RF");
            // The display CDP vectors and the channel list vectors are separate double lists. Code
            // level, code index and the CDP/CDE values in dBm and dB each have their own key.
            m_displayCdpVector = DataDictionary.SafeGet<SAListParameter<double>>("Display CDP Vector");
            m_displayCdActiveFlagVector = DataDictionary.SafeGet<SAListParameter<double>>("Display CD Active Flag Vector");
            m_displayCdpBarWidthVector = DataDictionary.SafeGet<SAListParameter<double>>("Display CDP Bar Width Vector");
            m_channelListCodeLevelVector = DataDictionary.SafeGet<SAListParameter<double>>("Channel List Code Level Vector");
            m_channelListCodeIndexVector = DataDictionary.SafeGet<SAListParameter<double>>("Channel List Code Index Vector");
            m_channelListCdpInDbmVector = DataDictionary.SafeGet<SAListParameter<double>>("Channel List Cdp In Dbm Vector");
            m_channelListCdpInDbVector = DataDictionary.SafeGet<SAListParameter<double>>("Channel List Cdp In Db Vector");
            m_channelListCdeInDbVector = DataDictionary.SafeGet<SAListParameter<double>>("Channel List Cde In Db Vector");
            m_cdpMidambleShiftVector = DataDictionary.SafeGet<SAListParameter<double>>("Cdp Midamble Shift Vector");
            m_phaseShiftVector = DataDictionary.SafeGet<SAListParameter<double>>("Phase Shift Vector");
            // The key "PhaseShiftForChannel" does not follow the "... Vector" naming of the
            // surrounding keys.
            m_channelPhaseShiftVector = DataDictionary.SafeGet<SAListParameter<double>>("PhaseShiftForChannel");

            // Same type as the MEAS/READ/FETC results array.
            m_invalidResults = DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Invalid Results");

            // The baseband IQ range factory is added near the end with a false flag and the "EVM"
            // string.
            manager.Add(new BBIQRangeParamFactory(DataDictionary, false, "EVM"), true);

            // The microwave path state factory is the last registration, after all field lookups
            // are done.
            manager.Add(new MicrowavePathStateFactory(DataDictionary), true);
        }
    }
}
