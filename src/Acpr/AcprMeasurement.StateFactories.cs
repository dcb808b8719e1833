/*
 * Builds the ACPR measurement's parameter set. CreateDataObjects adds a sequence of state
 * factories to the manager. After each group it reads back the DataDictionary entries those
 * factories supply and caches them in fields. Along the way it overrides defaults and current
 * values per MeasurementMode, attaches SCPI commands, queries and aliases, and wires marker
 * actions to the marker data handler. CreatePowerRefTypeStateFactory is a virtual hook that
 * supplies the power reference type factory, and is called only when UsePowerReferenceTypeEnum is
 * true.
 */
#pragma warning disable 1591

namespace BriroDor.Measurements.Acpr
{
    using System;
    using System.Windows.Forms;
    using BriroDor.Application;
    using Keysight.SA.Data;
    using BriroDor.GpsaEngine;
    using BriroDor.Instrument.Shared;
    using BriroDor.Measurements;
    using BriroDor.Measurements.Misc;
    using BriroDor.Types;
    using BriroDor.GpsaEngine.Scpi;
    using Agilent.TMFrameworkInternal.InstrumentIO;
    using PreselAlgo = BriroDor.Types.PreselAlgo;
    using BriroDor.Vsa.Interfaces;
    using BriroDor.Utils;
    using NamedGateSource = BriroDor.GpsaEngine.Scpi.NamedGateSource;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Vsa.Assets;

    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        #region Non-Public Methods

        /// <summary>
        /// This function is expected to be overridden by LTE ADV and Custom ACP, all created data must be created here.
        /// </summary>
        /// <param name="manager"></param>
        protected virtual void CreateDataObjects(StateFactoryManager manager)
        {
            // The last constructor argument is true only in SAMS mode. Every Add in this method
            // passes true as its second argument.
            manager.Add(new AcprFreqSpanParamStateFactory(DataDictionary, ParentApplication, MeasurementMode, MeasurementMode == MeasMode.SAMS), true);
            manager.Add(new AcprAmptdYScaleParamStateFactory(DataDictionary, MeasurementMode), true);
            if (MeasurementMode == MeasMode.SAMS) 
            {
                // Only SAMS mode gets the shared amplitude factory. It takes four null arguments
                // plus the Y scale per-division key.
                manager.Add(new SharedAmplitudeStateFactory(DataDictionary, null, null, null, null, Names.YScalePerDiv), true);
            }

            manager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // The events object is built after the preselector factory is added, so it is
            // constructed against a dictionary that already holds the preselector entries. It is
            // kept in _preselectorEvents.
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            manager.Add(new MicrowavePathStateFactory(DataDictionary), true);

            if (MeasurementMode == MeasMode.SAMS) 
            {
                // The local ESC parameters and their events exist only in SAMS mode. Other modes
                // leave _escMeasLocalParamEvents as it was.
                manager.Add(new EscMeasLocalParamFactory(this, _dataDictionary), true);
                _escMeasLocalParamEvents = new EscMeasLocalParamEvents(this, DataDictionary, EventsManager);
            }

            manager.Add(new AttenParamFactory(DataDictionary), true);
            manager.Add(new FeGainStateFactory(DataDictionary), true);


            // Mechanical atten auto is forced off. Both DefaultValue and Value are written, so a
            // preset and the present state agree; most overrides below follow the same pair
            // pattern.
            DataDictionary.SafeGet<IBooleanParameter>(Names.UseMechAttenAuto).DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>(Names.UseMechAttenAuto).Value = false;

            // Auto ranging is turned off only when all three mechanisms are absent: no front end
            // gain, no RF input power ranging and no attenuator. If any one is available, the
            // setting from the factory is kept.
            if ((!IoUtils.FeGainAvailable()) && (!IoUtils.RFInputPowerRangingAvailable) && (!IoUtils.AttenIsAvailable))
            {
                DataDictionary.SafeGet<IBooleanParameter>(Names._IsAutoAttenEnabled).DefaultValue = false;
                DataDictionary.SafeGet<IBooleanParameter>(Names._IsAutoAttenEnabled).Value = false;
            }

            if (MeasurementMode == MeasMode.SAMS)
            {
                // The SAMS defaults are applied after the auto-atten changes above, so any value
                // SetDefaultValuesForSAMS writes is the last one set here.
                AttenParamFactory.SetDefaultValuesForSAMS(DataDictionary);
            }

            // The attenuation and ranging parameters are cached in fields for later use. The
            // fields read through the indexer with an as cast become null when the entry has
            // another type.
            m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>(Names._IsAutoAttenEnabled);
            m_mechAtten = DataDictionary[Names.MechanicalAtten] as IRelativeAmplitudeParameter;
            m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>(Names.AutoCalcMechAttenValue);
            m_mechAttenAuto = DataDictionary[Names.MechanicalAttenAuto] as IBooleanParameter;
            m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>(Names.AutoCalcElecAttenValue);
            m_mechAttenStep = DataDictionary[Names.MechanicalAttenStepSize] as IRelativeAmplitudeParameter;
            m_mechAttenStepEnum = DataDictionary[Names.MechanicalAttenStepEnum] as IEnumParameter;
            // Several keys in this block are literal strings rather than Names constants. They
            // must match the registered keys character for character.
            m_enforceAutoAtten = DataDictionary["_EnforceAutoAtten"] as IBooleanParameter;
            m_peakToMeanRatio = DataDictionary[Names.PeakToMeanRatioForStandard] as IRelativeAmplitudeParameter;
            m_optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            m_rfInputRange = DataDictionary["RF Input Range"] as IBooleanParameter;
            m_FeGain = DataDictionary[Names.FrontendGain] as IRelativeAmplitudeParameter;
            m_FeGainMode = DataDictionary[Names.FrontendGainMode] as IEnumParameter;
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            // The view factories come before the bar graph lookups that read their entries.
            manager.Add(new AcprViewDetectorParamStateFactory(), true);
            manager.Add(new AcprViewSelectionCommonStateFactory(), true);
            m_barGraph = DataDictionary[Names.AcpBarGraph] as IBooleanParameter;
            m_storedBarGraphState = DataDictionary[Names.AcpStoredBarGraphState] as IBooleanParameter;

            manager.Add(new DetectorParamFactory(ScpiName, null), true);
            manager.Add(new AcprTraceDetectorParamStateFactory(), true);
            m_detectorAuto = DataDictionary[Names.DetectorAuto] as IBooleanParameter;
            m_detectorMode = DataDictionary[Names.Detector] as IEnumParameter;
            
            // The detector defaults to positive peak, overwriting whatever the detector factory
            // set. The alias lets the ACPR-specific SCPI detector path reach the same parameter.
            m_detectorMode.DefaultValue = Detector.PosPeak;
            m_detectorMode.Value = Detector.PosPeak;
            ScpiExtender.SetScpiAlias(m_detectorMode, "[:SENSe]:ACPR:SWEep:DETector[:FUNCtion]", true, true);
            m_traceTypeArray = DataDictionary[Names.AcpTraceTypeArray] as IEnumParameterArray;

            manager.Add(new SweptCommonParamFactory(DataDictionary, ScpiName), true);
            manager.Add(new AcprBandwidthParamStateFactory(DataDictionary, MeasurementMode), true);

            // RBW gets the ACPower BANDwidth command and query plus three alias spellings (BWIDth
            // and both SWEep forms). All four paths therefore address one parameter.
            this.ResBW = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            ScpiExtender.SetScpiCommand(this.ResBW, "[:SENSe]:ACPower:BANDwidth[:RESolution]");
            ScpiExtender.SetScpiQuery(this.ResBW, "[:SENSe]:ACPower:BANDwidth[:RESolution]");
            ScpiExtender.SetScpiAlias(this.ResBW, "[:SENSe]:ACPower:BWIDth[:RESolution]", true, true);
            ScpiExtender.SetScpiAlias(this.ResBW, "[:SENSe]:ACPower:SWEep:BANDwidth[:RESolution]", true, true);
            ScpiExtender.SetScpiAlias(this.ResBW, "[:SENSe]:ACPower:SWEep:BWIDth[:RESolution]", true, true);

            // The hardware RBW is a separate entry from the user-facing RBW above and gets no SCPI
            // binding here.
            ResBwHw = DataDictionary.SafeGet<IFrequencyParameter>("AcpResolutionBandwidthHW");

            // RBW auto repeats the RBW pattern, with :AUTO appended to the command, the query and
            // each alias.
            var resBWAuto = DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            ScpiExtender.SetScpiCommand(resBWAuto, "[:SENSe]:ACPower:BANDwidth[:RESolution]:AUTO");
            ScpiExtender.SetScpiQuery(resBWAuto, "[:SENSe]:ACPower:BANDwidth[:RESolution]:AUTO");
            ScpiExtender.SetScpiAlias(resBWAuto, "[:SENSe]:ACPower:BWIDth[:RESolution]:AUTO", true, true);
            ScpiExtender.SetScpiAlias(resBWAuto, "[:SENSe]:ACPower:SWEep:BANDwidth[:RESolution]:AUTO", true, true);
            ScpiExtender.SetScpiAlias(resBWAuto, "[:SENSe]:ACPower:SWEep:BWIDth[:RESolution]:AUTO", true, true);

            VideoBW = DataDictionary[Names.VideoBandwidth] as IFrequencyParameter;
            VideoBwAutoState = DataDictionary["Video Bandwidth Auto"] as IBooleanParameter;




            // Filter shape and filter bandwidth are read with SafeGet.
            m_filterType = DataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            FilterBw = DataDictionary.SafeGet<IEnumParameter>(Names.AcpFilterBandwidth);

            m_VbwRbwRatio = DataDictionary[Names.AcpVbwRbwRatio] as IDoubleParameter;
            m_VbwRbwRatioAuto = DataDictionary[Names.AcpVbwRbwRatioAuto] as IBooleanParameter;

            // If the dictionary holds no radio device entry, or one of another type, a local
            // parameter is built. It has AUT as both default and value, wraps around, and is saved
            // as an app setting. It is not added to DataDictionary here.
            m_deviceSelection = DataDictionary[Names.RadioDevice] as IEnumParameter<RadioDevice>;
            if (m_deviceSelection == null)
            {
                m_deviceSelection = new EnumParameter<RadioDevice>(true);
                m_deviceSelection.AllowReentrantCalls = false;
                m_deviceSelection.CustomerVisible = true;
                m_deviceSelection.DefaultValue = RadioDevice.AUT;
                m_deviceSelection.DisabledErrorMessage = "";
                m_deviceSelection.FormatProvider = null;
                m_deviceSelection.Key = Names.RadioDevice;
                m_deviceSelection.Value = RadioDevice.AUT;
                m_deviceSelection.WrapAround = true;
                m_deviceSelection.SaveRecallType = SaveRecallType.AppSetting;
            }
            // A new index parameter is created on every call. It starts at 0 and is excluded from
            // save and recall.
            _radioDeviceIndex = new IntParameter() { Key = Names.RadioDeviceIndex, SaveRecallType = SaveRecallType.Ignore, DefaultValue = 0, Value = 0 };

            if (MeasurementMode == MeasMode.SAMS)
            {
                // Other modes leave m_is97BandClass unchanged.
                m_is97BandClass = DataDictionary[Names.Is97d98dBandClass] as IEnumParameter;
            }

            manager.Add(new AcprMeasSetupParamStateFactory(DataDictionary, MeasurementMode), true);

            // These measurement setup lookups depend on AcprMeasSetupParamStateFactory, which is
            // added just above.
            this.MeasurementMethod = DataDictionary.SafeGet<IEnumParameter>(Names.AcpMeasurementMethod);
            m_measurementType = DataDictionary[Names.AcpMeasurementType] as IEnumParameter;
            m_limitTest = DataDictionary[Names.AcpLimitTest] as IBooleanParameter;
            m_psdUnit = DataDictionary[Names.PsdUnit] as IEnumParameter;

            manager.Add(new PhaseNoiseOptionStateFactory(DataDictionary, this.ScpiName, false), true);
            // The default phase noise option depends on the mode. SAMS, TDSCDMA and CDMA1XEVDO get
            // medium. WCDMA through NR5G get higher; for example, MSR ends with Value equal to
            // (int)PhaseNoiseOption.HigherPhaseNoise. The DigitalVideo through Vma group keeps the
            // factory's setting.
            var phsNoiseOpt = DataDictionary.SafeGet<IIntParameter>(Names.PhaseNoiseOpt);

            switch (MeasurementMode)
            {
                case MeasMode.SAMS:
                case MeasMode.TDSCDMA:
                case MeasMode.CDMA1XEVDO:
                    phsNoiseOpt.DefaultValue = (int)PhaseNoiseOption.MedPhaseNoise;
                    // Value is copied from the just-set default, so both hold the same option.
                    phsNoiseOpt.Value = phsNoiseOpt.DefaultValue;
                    break;
                case MeasMode.WCDMA:
                case MeasMode.WiMAXOFDMA:
                case MeasMode.CDMA2K:
                case MeasMode.MSR:
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    phsNoiseOpt.DefaultValue = (int)PhaseNoiseOption.HigherPhaseNoise;
                    phsNoiseOpt.Value = phsNoiseOpt.DefaultValue;
                    break;
                case MeasMode.DigitalVideo:
                case MeasMode.DTMB:
                case MeasMode.ISDBT:
                case MeasMode.CMMB:
                case MeasMode.DigitalCATV:
                case MeasMode.ZigBee:
                case MeasMode.Vma:
                    break;
                default:
                    // An unlisted mode only reaches a debug assertion that names the mode. The
                    // phase noise option is left untouched.
                    AssertUtil.DebugAssert("AcprMeasurement.CreateDataObjects",
                        false, "Unknown MeasMode: " + MeasurementMode);
                    break;
            }

            // The carrier arrays are sized through MAX_NUM_OF_CARRIERS and cached right after
            // their factory is added.
            manager.Add(new AcprCarrierParamStateFactory(DataDictionary, MeasurementMode, MAX_NUM_OF_CARRIERS), true);
            m_numberOfCarriers = DataDictionary[Names.AcpNumberOfCarriers] as IIntParameterArray;
            m_referenceCarrierArray = DataDictionary[Names.AcpReferenceCarrierArray] as IIntParameterArray;
            m_referenceCarrierModeArray = DataDictionary[Names.AcpReferenceCarrierModeArray] as IBooleanParameterArray;
            m_referenceCarrierFrequencyArray = DataDictionary[Names.AcpReferenceCarrierFrequencyArray] as IFrequencyParameterArray;
            m_referenceCarrierFrequencyStateArray = DataDictionary[Names.AcpReferenceCarrierFrequencyStateArray] as IBooleanParameterArray;
            // The power reference type factory is optional and comes from the virtual hook, so a
            // subclass can supply its own.
            if (UsePowerReferenceTypeEnum)
            {
                manager.Add(CreatePowerRefTypeStateFactory(), true);
            }
            manager.Add(new AcprOffsetLimitsParamStateFactory(DataDictionary, MeasurementMode), true);
            // Binding runs immediately after the offset limit factory, because it works with the
            // entries that factory adds. The inner offsets follow the same order, but only when
            // SupportNonContiguous is set.
            BindOffsetLimitParameters();
            if (SupportNonContiguous)
            {
                manager.Add(new AcprInnerOffsetLimitsParamStateFactory(DataDictionary, MeasurementMode), true);
                BindInnerOffsetLimitParameters();
            }

            // The trigger parameters are created before the support levels are set, because the
            // TriggerUtils calls that follow operate on DataDictionary.
            this.CreateTriggerParams(manager);

            // In every mode the timer zero-span source is shown but disabled. WCDMA additionally
            // hides P1 completely and shows P2 disabled.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                                                             TriggerSource.TimerZeroSpan,
                                                             TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            if (this.MeasurementMode == MeasMode.WCDMA)
            {
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                                                     TriggerSource.P1,
                                                     TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                                                     TriggerSource.P2,
                                                     TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            }

            m_peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>(Names.DetectedPeakPowerLevelRFBurstRel);

            var tgrSrc = DataDictionary.SafeGet<IEnumParameter>(Names.TriggerSource);
            // The ACPR-specific trigger source path is added as an alias of the shared trigger
            // source.
            ScpiExtender.SetScpiAlias(tgrSrc, "[:SENSe]:ACPR:TRIGger:SOURce", true, true);

            // The holdoff time is fetched once before the mode branches. WiMAX OFDMA and the final
            // branch write it, while CDMA1XEVDO leaves it unchanged.
            var timeParameter = DataDictionary[Names.GateFrameSyncHoldoff] as ITimeParameter;
            if (MeasurementMode == MeasMode.WiMAXOFDMA)
            {
                //update default values
                var periodSyncSrc = (IEnumParameter)DDUtil.NullCheck(DataDictionary, Names.PeriodicTimerSyncSource);
                // For WiMAX OFDMA, the sync source, the period (0.005 s), holdoff state on and
                // holdoff time (1000E-6 s) are each written as both default and value.
                periodSyncSrc.DefaultValue = PeriodTrigSyncSource.SubframeTriggerSignal;
                periodSyncSrc.Value = PeriodTrigSyncSource.SubframeTriggerSignal;
                var  periodTimerPeriod = (ITimeParameter)DDUtil.NullCheck(DataDictionary, Names.PeriodicTimerPeriod);
                periodTimerPeriod.DefaultValue = 0.005d;
                periodTimerPeriod.Value = 0.005d;
                var fSyncHoldoffState = DataDictionary[Names.GateFrameSyncHoldoffState] as IBooleanParameter;
                fSyncHoldoffState.DefaultValue = true;
                fSyncHoldoffState.Value = true;
                timeParameter.DefaultValue = 1000E-6;
                timeParameter.Value = 1000E-6;
            }
            else if (MeasurementMode == MeasMode.CDMA1XEVDO)
            {
                // For CDMA1XEVDO, the timer period and the marker-transition sync source are
                // written. Holdoff state and time keep their factory values.
                var periodTimerPeriod = (ITimeParameter)DDUtil.NullCheck(DataDictionary, Names.PeriodicTimerPeriod);
                periodTimerPeriod.DefaultValue = 26.6666666666666667E-3;
                periodTimerPeriod.Value = 26.6666666666666667E-3;
                var periodSyncSrc = DataDictionary.SafeGet<IEnumParameter>(Names.PeriodicTimerSyncSource);
                periodSyncSrc.DefaultValue = PeriodTrigSyncSource.MarkerTransition;
                periodSyncSrc.Value = PeriodTrigSyncSource.MarkerTransition;
            }
            else
            {
                // Every other mode sets the frame sync holdoff to 4.0E-3 s.
                timeParameter.DefaultValue = 4.0E-3;
                timeParameter.Value = 4.0E-3;
            }

            manager.Add(new AcprSweepControlParamStateFactory(DataDictionary, MeasurementMode, this), true);

            // The sweep points entry is read from the dictionary while the arguments are
            // evaluated, before the gate factory is added. The gate events object is then built
            // over the resulting entries.
            manager.Add(new GateParamFactory(DataDictionary, ScpiName, false,
                                             DataDictionary.SafeGet<IIntParameter>(Names.SweepPoints), true, true, false, true), true);
            m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);
            // For WiMAX OFDMA, gate source, delay, length and view sweep time change only their
            // DefaultValue. Their current values stay as before until a preset. Gate delay
            // compensation is the only one here that also gets its Value.
            if (MeasurementMode == MeasMode.WiMAXOFDMA)
            {
                //update default values
                var gtSrc = DataDictionary.SafeGet<IEnumParameter>(Names.GateSource);
                gtSrc.DefaultValue = TriggerSource.Frame;
                var gatedDelayTime = DataDictionary.SafeGet<ITimeParameter>(Names.GateDelay);
                gatedDelayTime.DefaultValue = 71.0E-6;
                var gatedLengthTime = DataDictionary.SafeGet<ITimeParameter>(Names.GateLength);
                gatedLengthTime.DefaultValue = 50.0E-6;
                var gateViewSweepTime = DataDictionary.SafeGet<ITimeParameter>(Names.GateViewSweepTime);
                gateViewSweepTime.DefaultValue = 5.0E-3;
                var gDelayComp = DataDictionary.SafeGet<IEnumParameter>(Names.GateDelayCompensation);
                gDelayComp.DefaultValue = GateDelayCompensation.Sweep;
                gDelayComp.Value = GateDelayCompensation.Sweep;
            }
            // The marker handler must exist before the marker factory and the delegates below,
            // because both reference m_markerDataHandler.
            CreateMarkerDataHandler();
            manager.Add(new AcprMarkerParamStateFactory(m_markerDataHandler, DataDictionary), true);

            // Each marker action gets a callback into the handler and an immediate-action SCPI
            // command. All-off uses the <> suffix, while the search actions use <12>.
            m_markerAllOff.CallbackDelegate = new Action(m_markerDataHandler.MarkerAllOff);
            this.ScpiExtender.SetImmediateActionCommand(m_markerAllOff, ":CALCulate:ACPower:MARKer<>:AOFF");
            m_markerMax.CallbackDelegate = new AcprMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerMax);
            this.ScpiExtender.SetImmediateActionCommand(m_markerMax, ":CALCulate:ACPower:MARKer<12>:MAXimum");
            m_markerNextLower.CallbackDelegate = new AcprMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerNextLower);
            this.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:ACPower:MARKer<12>:MAXimum:NEXT");
            m_markerNextLeft.CallbackDelegate = new AcprMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerNextLeft);
            this.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, ":CALCulate:ACPower:MARKer<12>:MAXimum:LEFT");
            m_markerNextRight.CallbackDelegate = new AcprMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerNextRight);
            this.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, ":CALCulate:ACPower:MARKer<12>:MAXimum:RIGHt");
            m_markerMin.CallbackDelegate = new AcprMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerMin);
            this.ScpiExtender.SetImmediateActionCommand(m_markerMin, ":CALCulate:ACPower:MARKer<12>:MINimum");
            m_markerPkToPk.CallbackDelegate = new AcprMarkerDataHandler.PeakSearchDelegate(m_markerDataHandler.MarkerPkToPk);
            this.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, ":CALCulate:ACPower:MARKer<12>:PTPeak");

            // The action objects are registered under their action names, so other code can find
            // them through DataDictionary.
            DataDictionary.Add(Names.AllOffAction, m_markerAllOff);
            DataDictionary.Add(Names.PeakSearchAction, m_markerMax);
            DataDictionary.Add(Names.NextPeakAction, m_markerNextLower);
            DataDictionary.Add(Names.NextPeakLeftAction, m_markerNextLeft);
            DataDictionary.Add(Names.NextPeakRightAction, m_markerNextRight);
            DataDictionary.Add(Names.MinSearchAction, m_markerMin);
            DataDictionary.Add(Names.PeakToPeakAction, m_markerPkToPk);

            // The misc factory takes only the mode. The limit result, noise acquisition and offset
            // type entries are read after it is added.
            manager.Add(new AcprMiscParamStateFactory(MeasurementMode), true);
            m_limitTestResult = DataDictionary[Names.AcpLimitTestResult] as IBooleanParameter;
            m_noisePowAcqNeeded = DataDictionary[Names.AcpNoisePowerAcquisitionNeeded] as IBooleanParameter;
            m_offsetType = DataDictionary[Names.AcpOffsetType] as IEnumParameter;

            // The result and zero-span traces get their keys here and are excluded from save and
            // recall. They are not added to DataDictionary in this method.
            m_resultTraceArray.Key = Names.ResultTraceArray;
            m_resultTraceArray.SaveRecallType = SaveRecallType.Ignore;

            m_zeroSpanTrace.Key = Names.ZeroSpanTrace;
            m_zeroSpanTrace.SaveRecallType = SaveRecallType.Ignore;

            m_zeroSpanSyncTrace.Key = Names.ZeroSpanSyncTrace;
            m_zeroSpanSyncTrace.SaveRecallType = SaveRecallType.Ignore;

            // The reference oscillator and input path parameters are cached last. They are read
            // with as casts, so a mismatched type gives null.
            m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
            m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            m_rfSignalInput = DataDictionary[Names.RfSignalInput] as IEnumParameter;
            m_inputCoupling = DataDictionary[Names.InputCoupling] as IEnumParameter;
        }

        /// <summary>
        /// Default hook, used by CreateDataObjects only when UsePowerReferenceTypeEnum is true. An
        /// override's returned factory is added to the manager in its place.
        /// </summary>
        protected virtual StateFactoryBase CreatePowerRefTypeStateFactory()
        {
            return new AcprPowerReferenceTypeStateFactory(this.ScpiName);
        }
        #endregion
    }
}

#pragma warning restore 1591
