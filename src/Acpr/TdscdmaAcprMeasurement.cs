/*
 * Runs a TD-SCDMA adjacent channel power measurement by pairing the inherited ACPR engine
 * (m_acprEngine) with a separate TD-SCDMA IQ acquisition engine. ConstructRelationWithMac must run
 * first: it creates the IQ engine and the setup assistant that every later method dereferences.
 * Initialize builds the completion handler, which PrepareResources attaches to the engine's
 * IQCompleted event and ReleaseResources detaches. OnSetup pushes the timeslot, filter,
 * carrier-frequency and trigger settings into the IQ engine. OnAcquisition then either starts the
 * IQ engine, whose completion runs the ACPR engine, or runs the ACPR engine directly.
 * ProcessCarrierResults swaps carrier powers for measured slot powers when a gated slot is active
 * and recomputes the totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using static BriroDor.MAC.Aclr;
using AverageModeSelection = BriroDor.MAC.Aclr.AverageModeSelection;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using MeasMode = BriroDor.Measurements.MeasMode;
using TriggerSource = BriroDor.Types.TriggerSource;

namespace BriroDor.Measurements.Acpr
{
    public class TdscdmaAcprMeasurement : AcprMeasurement
    {
        /// <summary>
        /// IQ engine created in ConstructRelationWithMac; it is null until then and again after
        /// Dispose.
        /// </summary>
        private TdscdmaIq m_acprTdIqEngine;
        /// <summary>
        /// Holds the ordered assignment operations that copy measurement state into the IQ engine;
        /// built once in ConstructRelationWithMac and run on every OnSetup.
        /// </summary>
        private SetupAssistant m_tdscdmaIqAcqSetupAssistant;
        /// <summary>
        /// Read only in OnSetup, where it must be true together with an active arbitrary sample
        /// rate to select the root-raised-cosine filter branch.
        /// </summary>
        private bool m_keyOfRRC;

        /// <summary>
        /// Passes TDSCDMA and 12 to the base, and also stores TDSCDMA in the inherited
        /// m_ampcorEnabledMeasMode field.
        /// </summary>
        public TdscdmaAcprMeasurement(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.TDSCDMA, 12)
        {
            m_ampcorEnabledMeasMode = MeasMode.TDSCDMA;
        }

        /// <summary>
        /// The IQ engine is disposed only on the managed path, but the reference is cleared on both
        /// paths before the base class runs its own dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_acprTdIqEngine != null)
                {
                    m_acprTdIqEngine.Dispose();
                }
            }
            m_acprTdIqEngine = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base call must come first because it creates the DataDictionary entries that the
        /// trigger-support flags and the phase noise parameter below modify.
        /// </summary>
        protected override void CreateDataObjects(StateFactoryManager manager)
        {
            base.CreateDataObjects(manager);

            // Disallow certain triggers from being chosen since the IQ 
            // Sweep measurement currently isn't built to support modulated signals
            // for these sources.
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary,
                TriggerSource.Video, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary,
                TriggerSource.FastRFBurst, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary,
                TriggerSource.IF, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary,
                TriggerSource.Wideband, false);

            // Until the TD-SCDMA Std changes, we need Thermal Noise enabled by default.
            IIntParameter phaseNoiseOptParam;
            // The "as" cast gives null when the entry is missing or has another type, and then the
            // method returns; no later step is skipped because this is the last one.
            phaseNoiseOptParam = base.DataDictionary["Phase Noise Opt"] as IIntParameter;
            if (phaseNoiseOptParam == null)
                return;

            // Value is copied from the new default so the current setting matches it right away,
            // not only after a later reset.
            phaseNoiseOptParam.DefaultValue = 2;
            phaseNoiseOptParam.Value = phaseNoiseOptParam.DefaultValue;
        }

        /// <summary>
        /// The base call runs first so the inherited parameters exist before they are overwritten
        /// with TD-SCDMA defaults. The handler is built once and kept, so PrepareResources and
        /// ReleaseResources add and remove the same instance.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            m_onIQCompletedEventHandler = EventHandlerFactory.Create(new EventHandler(OnIqCompleted), true);

            // DataDictionary
            _dataDictionary["ActiveIFDB"] =
              new ActiveIFDatabase(_dataDictionary, IFPathSelection.S2FL, false);

            // Only the compensation parameter is null-checked; the other five are dereferenced
            // directly, so they must exist in the dictionary.
            IBooleanParameter gateStateObj = base.DataDictionary.SafeGet<IBooleanParameter>("GateState");
            ITimeParameter gateViewSweepTimeParameter = base.DataDictionary.SafeGet<ITimeParameter>("GateViewSweepTime");
            ITimeParameter gateDelayTimeParameter = base.DataDictionary.SafeGet<ITimeParameter>("GateDelay");
            ITimeParameter gateLengthTimeParameter = base.DataDictionary.SafeGet<ITimeParameter>("GateLength");
            IEnumParameter gateSourceEnumParameter = base.DataDictionary.SafeGet<IEnumParameter>("GateSource");
            // tmf754 - remove global compensation option from TD-SCDMA
            IEnumParameter gateDelayCompensationEnumParam = base.DataDictionary.SafeGet<IEnumParameter>("GateDelayCompensation");

            //  new default values
            gateStateObj.DefaultValue = true;
            // Each default is set first and then copied into Value, so both the reset state and
            // the current state start from the TD-SCDMA values.
            gateStateObj.Value = gateStateObj.DefaultValue;
            // 0.005 s gives a 5 ms gate-view sweep; the gate delay below is also 5 ms.
            gateViewSweepTimeParameter.DefaultValue = 0.005;
            gateViewSweepTimeParameter.Value = gateViewSweepTimeParameter.DefaultValue;
            gateSourceEnumParameter.DefaultValue = TriggerSource.External1;
            gateSourceEnumParameter.Value = gateSourceEnumParameter.DefaultValue;
            gateDelayTimeParameter.DefaultValue = 0.005;
            gateDelayTimeParameter.Value = gateDelayTimeParameter.DefaultValue;
            // 0.0006625 s is a 662.5 µs gate length.
            gateLengthTimeParameter.DefaultValue = 0.0006625;
            gateLengthTimeParameter.Value = gateLengthTimeParameter.DefaultValue;
            // tmf754 - remove global compensation option from TD-SCDMA
            if (gateDelayCompensationEnumParam != null)
            {
                // Both default and current value become RBW, which applies only when this
                // measurement has the parameter.
                gateDelayCompensationEnumParam.DefaultValue = GateDelayCompensation.RBW;
                gateDelayCompensationEnumParam.Value = GateDelayCompensation.RBW;
            }

        }

        /// <summary>
        /// Raised when the IQ engine finishes. It copies the averaging state into the ACPR engine
        /// and runs it, so the ACPR result follows each IQ acquisition. The counter is passed one
        /// ahead: a stored count of 0 reaches the engine as 1. If the mode is neither Exp nor Rpt,
        /// AverageMode keeps whatever it held before.
        /// </summary>
        private void OnIqCompleted(object source, EventArgs args)
        {

            // Pass Data Acq params and assigned values.
            m_acprEngine.AverageCounter = _averageCounter.Value + 1;
            m_acprEngine.AverageNumber = _averageNumber.Value;

            if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exp)
            {
                m_acprEngine.AverageMode = AverageModeSelection.Exponential;
            }
            if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Rpt)
            {
                m_acprEngine.AverageMode = AverageModeSelection.Repeat;
            }
            m_acprEngine.Execute();
        }

        /// <summary>
        /// Swaps generic dependency infos for TD-SCDMA ones. The VBW/RBW ratio info is removed with
        /// no replacement, and the gate length info is replaced by one built with the names of four
        /// other dependency infos.
        /// </summary>
        protected override void AdjustDependencyInfosForDerivedClass(List<string> gaInstigators)
        {
            DependencyResolver.Remove(typeof(VbwRbwRatioDepInfo).Name);
            DependencyResolver.Remove(typeof(GateLengthDepInfo).Name);

            DependencyResolver.Remove(typeof(AcpSweepTimeDepInfo).Name);
            DependencyResolver.Add(new TdscdmaSweepTimeDepInfo(this, base.DataDictionary));

            // Registers the TD-SCDMA mode dependency infos with the same resolver and dictionary.
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(DependencyResolver,
                                                              base.DataDictionary, true, false, this);

            DependencyResolver.Add(new TdscdmaGateSourceDepInfo(base.DataDictionary, false));
            DependencyResolver.Add(new TdscdmaGateDelayDepInfo(base.DataDictionary, false));

            DependencyResolver.Add(new TdscdmaPeriodicTimerSyncSourceDepInfo(base.DataDictionary));
            DependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffDepInfo(base.DataDictionary));
            DependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffStateDepInfo(base.DataDictionary));
            DependencyResolver.Add(new TdscdmaFrameTrigPeriodDepInfo(base.DataDictionary));

            DependencyResolver.Add(new TdscdmaGateLengthDepInfo(base.DataDictionary,
                typeof(TdscdmaAnalysisTimeSlotDepInfo).Name,
                typeof(GateControlDepInfo).Name,
                typeof(GateDelayCompensationDepInfo).Name,
                typeof(RbwDepInfo).Name));

            // Adds the amplitude correction dependency infos after the TD-SCDMA ones.
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);

            // The instigator list is edited to match the resolver: each removed generic name is
            // replaced by its TD-SCDMA counterpart. List.Remove returns false without throwing
            // when a name is absent.
            gaInstigators.Remove(typeof(GateDelayDepInfo).Name);
            gaInstigators.Add(typeof(TdscdmaGateDelayDepInfo).Name);
            gaInstigators.Remove(typeof(GateSourceDepInfo).Name);
            gaInstigators.Add(typeof(TdscdmaGateSourceDepInfo).Name);

            gaInstigators.Remove(typeof(AcpSweepTimeDepInfo).Name);
            gaInstigators.Add(typeof(TdscdmaSweepTimeDepInfo).Name);

            // Radio device and analysis timeslot changes are added as instigators with no matching
            // removal.
            gaInstigators.Add(typeof(TdscdmaRadioDeviceDepInfo).Name);
            gaInstigators.Add(typeof(TdscdmaAnalysisTimeSlotDepInfo).Name);
        }

        /// <summary>
        /// The base call runs first, then the IQ engine is created by its type-name string and cast
        /// directly, which throws InvalidCastException if the factory returns another type. The
        /// observer and physics host are set before Initialize.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);

            MacFactory macFactory = MacMetaFactory.Create();

            IPhysicsRequestFactories physicsServices =
                InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // TD IQ acquisition engine
            m_acprTdIqEngine =
                (TdscdmaIq)macFactory.CreateMeasurement("BriroDor.MAC.TdscdmaIq", appName,
                "MeasScience");
            m_acprTdIqEngine.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            m_acprTdIqEngine.PhysicsServerLocation = physicsServices.HostName;
            m_acprTdIqEngine.Initialize();

            // The assistant's operations run in the order added here each time Run is called in
            // OnSetup.
            m_tdscdmaIqAcqSetupAssistant = new SetupAssistant(this, m_acprTdIqEngine);
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new AmpcorAssignOperation(m_tdscdmaIqAcqSetupAssistant, m_acprTdIqEngine.AmpcorHandler));
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_tdscdmaIqAcqSetupAssistant, m_acprTdIqEngine.MPAdapterAmpcorHandler));
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new TdscdmaIqSweepAssignOperation());
            // The RF input power range operation is added only when the instrument reports that
            // ranging is available.
            if (IoUtils.RFInputPowerRangingAvailable)
                m_tdscdmaIqAcqSetupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
        }

        /// <summary>
        /// The engine is enabled and prepared before the completion handler is attached, so no
        /// completion is handled before preparation ends.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            m_acprTdIqEngine.Enabled = true;
            m_acprTdIqEngine.PrepareResources();

            m_acprTdIqEngine.IQCompleted += m_onIQCompletedEventHandler;
        }
        /// <summary>
        /// The disable, release and unsubscribe happen under DisplaySyncRoot, so they cannot
        /// interleave with other code that takes the same lock.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            lock (DisplaySyncRoot)
            {
                m_acprTdIqEngine.Enabled = false;
                m_acprTdIqEngine.ReleaseResources();

                m_acprTdIqEngine.IQCompleted -= m_onIQCompletedEventHandler;
            }
        }

        /// <summary>
        /// All engine parameters are written while DataObject.SyncRoot is held, so the dictionary
        /// values read here form one consistent set. Setup is called after the lock is released.
        /// </summary>
        protected override void OnSetup()
        {
            base.OnSetup();
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // The assistant runs first; the assignments after it decide the final values of
                // any engine fields it also sets.
                m_tdscdmaIqAcqSetupAssistant.Run();

                // DiagnosticDatabase - SPOR is always applied.
                m_acprTdIqEngine.AmpcorHandler.ApplyCorrections = true;

                // set analysis timeslot into the engine
                int anasis_TS = (int)base.DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot").Value;
                // The analysis timeslot enum value is passed as its integer value.
                m_acprTdIqEngine.AnalysisTimeSlot = anasis_TS;
                // The RRC branch uses a 1.28 MHz IF bandwidth with a root-raised-cosine channel
                // filter, alpha 0.22. Otherwise automation is off, the IF bandwidth is 1.3 MHz and
                // the filter shape is Xdb.
                if (IFPathStateHelpers.IsArbitrarySampleRateActive(_dataDictionary) && m_keyOfRRC)
                {
                    m_acprTdIqEngine.ArbitrarySampleRate = true;
                    m_acprTdIqEngine.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_dataDictionary, false, false);
                    m_acprTdIqEngine.IFBW = 1.28e6;
                    m_acprTdIqEngine.ChannelFilterAlpha = 0.22;
                    m_acprTdIqEngine.ChannelFilterBandwidth = 0.8;
                    m_acprTdIqEngine.ChannelFilterShape = BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum.RootRaisedCosine;
                    m_acprTdIqEngine.RrcFilterIsUsed = true;
                }
                else
                {
                    m_acprTdIqEngine.ArbitrarySampleRate = false;
                    m_acprTdIqEngine.IFTypeAuto = IFAutomationType.IFAutomationOff;
                    m_acprTdIqEngine.IFBW = 1.3e6;
                    m_acprTdIqEngine.FilterShape = RBWType.Xdb;
                    m_acprTdIqEngine.RrcFilterIsUsed = false;
                }
                // asa136955 lower required noise floor for tdd acpr
                m_acprTdIqEngine.NoiseFloor = -80.0;

                // The carrier count is chosen by the selected radio device and used for both the
                // count and the frequency array length.
                m_acprTdIqEngine.CarrierNum = m_numberOfCarriers[(int)m_deviceSelection.Value].Value;

                // Sums the spacing of every active carrier, giving the total span they occupy.
                double spanSum = 0.0;
                for (int i = 0; i < m_numberOfCarriers[(int)m_deviceSelection.Value].Value; i++)
                {
                    spanSum += CarrierSpacing[i].Value;
                }

                //First, calculate the lowest carrier frequency:
                double lowestCarrier = CenterFrequency.Value - (spanSum / 2);
                // With zero carriers the array is empty and both loops are skipped.
                double[] carriers = new double[m_numberOfCarriers[(int)m_deviceSelection.Value].Value];

                // Each centre is the lower edge plus the spacings of all earlier carriers plus
                // half its own spacing. Example: centre 2010 MHz, two carriers of 1.6 MHz spacing:
                // spanSum 3.2, edge 2008.4, carrier 0 at 2009.2 and carrier 1 at 2010.8. The value
                // named lowestCarrier is therefore the lower edge of the span, not a carrier
                // centre.
                for (int i = 0; i < m_numberOfCarriers[(int)m_deviceSelection.Value].Value; i++)
                {
                    // asa59221; added delta if condition to fix inaccurate carrier
                    // center freq calculation for even number of carriers
                    double delta = 0.0;
                    for (int j = 0; j < i; j++)
                    {
                        delta += CarrierSpacing[j].Value;
                    }
                    carriers[i] = lowestCarrier + delta + (CarrierSpacing[i].Value / 2);
                }

                m_acprTdIqEngine.CenterFrequencies = carriers;
                // External gain is passed as negative attenuation.
                m_acprTdIqEngine.ExternalAtten = -(GetExtGainValue());

                // The switch below runs after this call, so its trigger source and level are the
                // last values this method writes.
                TriggerUtils.SetMacParametersForTdscdmaIqSweep(m_acprTdIqEngine, _dataDictionary);


                // tmf 764 - Trigger Source Selection is assumed to depend on the
                // TD power measurement for use with other E9840 Std X.X versions.
                // For Std 2.0, the TD power measurement is removed and the Trigger
                // Source Selection is dependent on the newly added tdGateSource.
                TriggerSource gateSourceVal = (TriggerSource)base.DataDictionary.SafeGet<IEnumParameter>("GateSource").Value;
                // The gate source decides the engine's trigger. ExternalArray uses
                // ExternalPositiveSlope with level element 1. RFBurst uses TuningLfFm with the
                // absolute RF burst level. Any other source except PeriodicTimer uses
                // ExternalArray with level element 0.
                switch (gateSourceVal)
                {
                    case TriggerSource.ExternalArray:
                        m_acprTdIqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalPositiveSlope;
                        m_acprTdIqEngine.TriggerLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                        break;
                    case TriggerSource.RFBurst:
                        m_acprTdIqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.TuningLfFm;
                        m_acprTdIqEngine.TriggerLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                        break;
                    // A periodic timer maps through its sync source: RefIn and Frame1 match the
                    // default and ExternalArray cases, and FRFBurst matches RFBurst. Any other
                    // sync source writes neither trigger source nor level.
                    case TriggerSource.PeriodicTimer:
                        IEnumParameter periodicTimerSyncSourceEnumParameter = DDUtil.NullCheck(_dataDictionary, "Periodic Timer Sync Source") as IEnumParameter;
                        if ((PeriodTrigSyncSource)periodicTimerSyncSourceEnumParameter.Value == PeriodTrigSyncSource.RefIn)
                        {
                            m_acprTdIqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalArray;
                            m_acprTdIqEngine.TriggerLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                        }
                        else if ((PeriodTrigSyncSource)periodicTimerSyncSourceEnumParameter.Value == PeriodTrigSyncSource.Frame1)
                        {
                            m_acprTdIqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalPositiveSlope;
                            m_acprTdIqEngine.TriggerLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                        }
                        else if ((PeriodTrigSyncSource)periodicTimerSyncSourceEnumParameter.Value == PeriodTrigSyncSource.FRFBurst)
                        {
                            m_acprTdIqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.TuningLfFm;
                            m_acprTdIqEngine.TriggerLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                        }
                        break;
                    default:
                        m_acprTdIqEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalArray;
                        m_acprTdIqEngine.TriggerLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                        break;
                }

                // Trigger delay state and value are copied last.
                m_acprTdIqEngine.TriggerDelayStateUI = base.DataDictionary.SafeGet<IBooleanParameter>("Trigger Delay State").Value;
                m_acprTdIqEngine.TriggerDelayUI = base.DataDictionary.SafeGet<IDoubleParameter>("Trigger Delay").Value;
            }
            m_acprTdIqEngine.Setup();

        }

        /// <summary>
        /// The IQ engine is used only when gating is on, the gate source is not a continuously
        /// synced periodic timer, the analysis timeslot is 1 or 2, and the platform's LOCanSweep
        /// entry is true. In that case the ACPR engine runs later from OnIqCompleted. Every other
        /// path runs the ACPR engine here at once, with the same averaging setup.
        /// </summary>
        protected override void OnAcquisition()
        {
            // tmf 1505, state based trigger; HT2560

            PeriodTrigSyncSource periodicTimerSyncSourceValue = (PeriodTrigSyncSource)_dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source").Value;

            if (GateState.Value && (((TriggerSource)GateSource.Value != TriggerSource.PeriodicTimer)
                || (periodicTimerSyncSourceValue != PeriodTrigSyncSource.Continuous)))
            {

                int anasisTS = (int)base.DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot").Value;
                // LOCanSweep is unboxed straight to bool, so the PlatformDatabase table must
                // contain that entry.
                System.Collections.Hashtable info = base.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                bool LOCanSweep = (bool)info["LOCanSweep"];
                if ((anasisTS == 1) || (anasisTS == 2))
                {
                    if (LOCanSweep)
                    {
                        m_acprTdIqEngine.Execute();
                    }
                    else
                    {

                        // Pass Data Acq params and assigned values.
                        m_acprEngine.AverageCounter = _averageCounter.Value + 1;
                        m_acprEngine.AverageNumber = _averageNumber.Value;

                        if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exp)
                        {
                            m_acprEngine.AverageMode = AverageModeSelection.Exponential;
                        }
                        if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Rpt)
                        {
                            m_acprEngine.AverageMode = AverageModeSelection.Repeat;
                        }
                        m_acprEngine.Execute();
                    }
                }
                else
                {
                    // Pass Data Acq params and assigned values.
                    m_acprEngine.AverageCounter = _averageCounter.Value + 1;
                    m_acprEngine.AverageNumber = _averageNumber.Value;

                    if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exp)
                    {
                        m_acprEngine.AverageMode = AverageModeSelection.Exponential;
                    }
                    if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Rpt)
                    {
                        m_acprEngine.AverageMode = AverageModeSelection.Repeat;
                    }
                    m_acprEngine.Execute();
                }
            }
            else
            {
                m_acprEngine.AverageCounter = _averageCounter.Value + 1;
                m_acprEngine.AverageNumber = _averageNumber.Value;

                if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exp)
                {
                    m_acprEngine.AverageMode = AverageModeSelection.Exponential;
                }
                if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Rpt)
                {
                    m_acprEngine.AverageMode = AverageModeSelection.Repeat;
                }
                m_acprEngine.Execute();
            }
        }

        /// <summary>
        /// For each channel, only the first entry named "Carrier" plus its index is used. Its raw
        /// powers are stored at index 6 plus the channel. When gating applies, slot 1 or 2 is
        /// analysed, the IQ engine marks that slot active and the raw power is above -60, the
        /// absolute power becomes the slot power. PSD is shifted by the same difference: slot -10
        /// against channel -13 gives diff 3, so PSD rises by 3. If any slot was replaced, totals
        /// and stored results are recomputed.
        /// </summary>
        protected override void ProcessCarrierResults(ArrayList resultsTable, int numberOfChannel)
        {

            bool isSlotActive = false;
            RadioDevice radioDevice = m_deviceSelection.Value;
            for (int Ich = 0; Ich < numberOfChannel; Ich++)
            {
                // Cast throws if any table entry is not an AcpChannelResults.
                foreach (AcpChannelResults channelResults in resultsTable.Cast<AcpChannelResults>().Where(channelResults => channelResults.Name == "Carrier" + Ich))
                {
                    // Save the raw data needed for the S mode.
                    m_absPowerResults[6 + Ich] = channelResults.AbsolutePower;
                    m_relPowerResults[6 + Ich] = channelResults.RelativePower;
                    m_absPsdResults[6 + Ich] = channelResults.AbsolutePsd;
                    m_relPsdResults[6 + Ich] = channelResults.RelativePsd;

                    // tmf 1505; state based trigger; HT2560

                    PeriodTrigSyncSource periodicTimerSyncSourceValue = (PeriodTrigSyncSource)_dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source").Value;

                    // The same gating test as OnAcquisition, but without the LOCanSweep check.
                    if (GateState.Value && (((TriggerSource)GateSource.Value != TriggerSource.PeriodicTimer)
                        || (periodicTimerSyncSourceValue != PeriodTrigSyncSource.Continuous)))
                    {

                        int anasisTS = (int)base.DataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot").Value;
                        if ((anasisTS == 1) || (anasisTS == 2))
                        {
                            if (m_acprTdIqEngine.SlotActiveState[Ich] && (m_absPowerResults[6 + Ich] > -60.0))
                            {
                                isSlotActive = true;

                                double diff = m_acprTdIqEngine.SlotPower[Ich] - channelResults.AbsolutePower;
                                channelResults.AbsolutePower = m_acprTdIqEngine.SlotPower[Ich];
                                channelResults.AbsolutePsd += diff;
                                // The reference carrier setting is 1-based, hence the minus one.
                                // With auto reference, the stored power and PSD references shift
                                // by the same diff. PreventResolve is raised around each write, so
                                // the write does not start resolution of that reference's
                                // dependency info.
                                if (m_acprEngine.ReferenceAutoMode && (Ich == this.m_referenceCarrierArray[(int)radioDevice].Value - 1))
                                {
                                    IAmplitudeParameterArray powerReferenceArray = base.DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
                                    PowerReferenceDepInfo.PreventResolve = true;
                                    powerReferenceArray[(int)radioDevice].Value += diff;
                                    PowerReferenceDepInfo.PreventResolve = false;
                                    IDoubleParameterArray psdReferenceArray = base.DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
                                    PsdReferenceDepInfo.PreventResolve = true;
                                    psdReferenceArray[(int)radioDevice].Value += diff;
                                    PsdReferenceDepInfo.PreventResolve = false;
                                }
                            }
                        }
                    }
                    // Stops after the first matching entry for this channel.
                    break;
                }
            }
            // Recompute total power if a slot is active
            if (isSlotActive)
            {
                // Totals are recomputed from the adjusted table, using the dictionary references
                // just shifted in auto mode or the engine's references otherwise.
                TdscdmaAclrUtil aclrUtil = new TdscdmaAclrUtil { ChannelResultsTable = resultsTable };

                if (m_acprEngine.ReferenceAutoMode)
                {
                    IAmplitudeParameterArray referenceCarrierPowerArray = base.DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
                    aclrUtil.ReferenceCarrierPower = referenceCarrierPowerArray[(int)radioDevice].Value;
                    IDoubleParameterArray psdReferenceArray = base.DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
                    aclrUtil.ReferenceCarrierPsd = psdReferenceArray[(int)radioDevice].Value;
                }
                else
                {
                    aclrUtil.ReferenceCarrierPower = m_acprEngine.ReferenceCarrierPower;
                    aclrUtil.ReferenceCarrierPsd = m_acprEngine.ReferenceCarrierPSD;
                }

                aclrUtil.Execute();

                m_totalCarrierPower = aclrUtil.TotalCarrierPower;
                m_referencePower = aclrUtil.ReferenceCarrierPower;
                m_totalCarrierPsd = aclrUtil.TotalCarrierPsd;
                m_referenceCarrierPsd = aclrUtil.ReferenceCarrierPsd;
                // This reassigns only the local parameter; the caller's own variable is unchanged.
                resultsTable = aclrUtil.ChannelResultsTable;

                // Refreshes the stored per-carrier results with the recomputed values, again using
                // the first matching entry per channel.
                for (int Ich = 0; Ich < numberOfChannel; Ich++)
                {
                    foreach (object tempResult in resultsTable)
                    {
                        AcpChannelResults tempChannelResults = (AcpChannelResults)tempResult;
                        if (tempChannelResults.Name != "Carrier" + Ich)
                        {
                            continue;
                        }
                        m_absPowerResults[6 + Ich] = tempChannelResults.AbsolutePower;
                        m_relPowerResults[6 + Ich] = tempChannelResults.RelativePower;
                        m_absPsdResults[6 + Ich] = tempChannelResults.AbsolutePsd;
                        m_relPsdResults[6 + Ich] = tempChannelResults.RelativePsd;
                        break;
                    }

                }
            }
        }


        /// <summary>
        /// The base abort runs before the IQ engine is aborted.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            base.OnAbort(lastState);
            m_acprTdIqEngine.Abort();
        }

        /// <summary>
        /// Trigger parameters come from a TriggerParamFactory that receives the BBIQ support flag
        /// of the measurement config and FRFBurst as its PeriodTrigSyncSource argument. The trigger
        /// event wiring is created afterwards over the same DataDictionary.
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(true, base.DataDictionary, base.ScpiName,
                                                       true, true, base.MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.FRFBurst, false, true, false), true);
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
        }


    }
}
