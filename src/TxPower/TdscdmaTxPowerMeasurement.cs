/*
 * Builds the TD-SCDMA transmit power measurement on the generic TxPowerMeas, swapping in TD-SCDMA
 * versions of the setup helper, defaults, trigger options and dependency rules. InitializeSetupMac
 * creates the IQ and swept acquisition engines, picks one gain-control operation and passes them
 * to TdscdmaSetupMac. InitializeOtherDataObjects sets the parameter defaults.
 * AdjustDependencyInfosForChildMeas registers the dependency infos that keep parameters consistent
 * and restart the measurement. A Radio Device change handler switches averaging and trigger
 * sources between BTS and MS settings and then restarts the measurement.
 */
using System;
using System.Collections.Generic;

using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.MacBasis;
using MacTdscdma = BriroDor.MAC.TdScdma;

using Keysight.SA.Data;
using BriroDor.Utils;
using Xsa.Measurement.Core;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Types;


namespace BriroDor.Measurements.TxPower
{
    public class TdscdmaTxPowerMeasurement : TxPowerMeas
    {
      public TdscdmaTxPowerMeasurement(BriroDor.Application.IApplication app, MeasConfig measConfig)
            : base(app, measConfig, MeasMode.TDSCDMA)
        {
            this.DisplayName = "Transmit Power";
            m_ampcorEnabledMeasMode = MeasMode.TDSCDMA;
            // Stores a wideband ActiveIFDatabase under the ActiveIFDB key of this measurement's
            // data dictionary.
            this._dataDictionary["ActiveIFDB"] = new BriroDor.Utils.ActiveIFDatabase(_dataDictionary,
                IFPathSelection.Wideband, false);
        }

        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
            // TdscdmaSetupMac.SetupMeasParameter also sets this flag on every method setup.
            m_MacMeas.MeasModeIsTDSCDMA = true;
        }//end of ConstructRelationWithMac


        protected override void OnSetup()
        {
            //Turn Bar Display On For TDSCDMA
            IBooleanParameter barGraphState = _dataDictionary["TXP_BarGraphState"] as IBooleanParameter;            
            IBooleanParameter barDisplayStateMeas = _dataDictionary["TXP_TdscdmaTxpBarDisplay"] as IBooleanParameter;
            
            // The bar graph is forced on only while the TXP_TdscdmaTxpBarDisplay flag is false.
            // The flag is then set true, so later setups leave the bar graph state as the user
            // left it.
            if (barDisplayStateMeas != null)
            {
                if (!barDisplayStateMeas.Value)
                {
                    if (barGraphState != null)
                    {
                        barGraphState.Value = true; //Here we do not go through the set method, so we'll be explicit for now.
                    }
                    barDisplayStateMeas.Value = true; //measurement state indicating graph needs to be <on> when measurement is activated
                }
            }

            // Runs before base.OnSetup, so the base setup sees the adjusted step provider.
            CenterFrequencyRpgStepProvider.AdjustCenterFrequencyRpgStepProvider(this._dataDictionary);

            base.OnSetup();
        }//end of OnSetup

        /// <summary>
        /// Gain control is chosen in this order: front-end gain switching if available, else RF
        /// input power ranging on the IQ engine, else an auto attenuator on the swept engine. At
        /// most one of autoAttenMop and autoPowerRangingMop is created; the other stays null.
        /// </summary>
        override protected void InitializeSetupMac(MacFactory factory, String appName)
        {
            IPhysicsRequestFactories objectFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            BriroDor.Measurements.MeasurementOperation.AutoAttenuator autoAttenMop = null;
            BriroDor.Measurements.MeasurementOperation.AutoPowerRanging autoPowerRangingMop = null;

            //autoGain method: support ext gain, don't support power ranging
            IMacSyncEngine autoGainEngine = null;

            // Both acquisition engines are created by class name through the MAC factory, with the
            // physics host name as argument. If either comes back null, the else branch below
            // takes over.
            _commonIQAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName,
                "MeasScience", new Object[] { objectFactory.HostName });
            _commonSweptAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName,
                "MeasScience", new Object[] { objectFactory.HostName });


            if (_commonIQAcq != null && _commonSweptAcq != null)
            {
                // Both engines report array updates to this measurement's ArrayManagerObserver.
                _commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                _commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                //If FE Gain Switch Available
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new BriroDor.Measurements.MeasurementOperation.AutoFeGain(_commonSweptAcq, DataDictionary);
                    autoGainEngine = _commonSweptAcq;
                }
                //else if power ranging available
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    autoPowerRangingMop = new BriroDor.Measurements.MeasurementOperation.AutoPowerRanging(_commonIQAcq, DataDictionary);
                    autoGainEngine = _commonIQAcq;

                    AssertUtil.DebugAssert("Unable to create autoPowerRangingMop in ChpMeas.", autoPowerRangingMop != null);
                }
                else
                {
                    //Create AutoAttenuator for this measurement.
                    autoAttenMop =
                            new BriroDor.Measurements.MeasurementOperation.AutoAttenuator(_commonSweptAcq, DataDictionary);
                    autoGainEngine = _commonSweptAcq;

                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in ChpMeas.", autoAttenMop != null);
                }

                m_SetupMac = new TdscdmaSetupMac(m_MacMeas, autoGainEngine, autoAttenMop, AutoFeGainMop, this._dataDictionary, autoPowerRangingMop);
            }
            else
            {
                // Without both engines, auto attenuation is turned off and a plain SetupMac built
                // from the data dictionary alone is used, so none of the TD-SCDMA timing or filter
                // setup runs.
                IBooleanParameter curParam = this._dataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
                curParam.Value = false;

                m_SetupMac = new SetupMac(this._dataDictionary);
            }
        }//end of InitializeSetupMac

        protected override void InitializeOtherDataObjects()
        {
            _viewAdapter.InitializeDisplayTitle("Transmit Power",
                 MeasurementViewAdapter.DisplayTitleScpi.meas_name);

            m_restartPendingState = false;

            //Set the TxP-specific default values here, everything else should be
            //initialized based on the values in the measurement configuration file
            IEnumParameter measMethodParam = _dataDictionary.SafeGet<IEnumParameter>("TXP_MeasMethod");
            // Only Value is set for the method, so its DefaultValue stays whatever the
            // configuration file gave it.
            measMethodParam.Value = MeasMethod.SingleTimeSlot;

            //Here we set the default value of IF Gain to off.
            IBooleanParameter ifGainParam = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            IBooleanParameter ifGainAutoParam = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // Setting DefaultValue and then copying it into Value makes the current and preset
            // values agree: IF gain off, IF gain auto on, sweep time 725E-6.
            ifGainParam.DefaultValue = false;
            ifGainParam.Value = ifGainParam.DefaultValue;

            ifGainAutoParam.DefaultValue = true;
            ifGainAutoParam.Value = ifGainAutoParam.DefaultValue;

            //Set the default values of SweepTime
            ITimeParameter times = _dataDictionary.SafeGet<ITimeParameter>("TXP_SweepTime");
            times.DefaultValue = 725E-6;
            times.Value = times.DefaultValue;

            IFrequencyParameter infoBwParam = _dataDictionary["TXP_InfoBw"] as IFrequencyParameter;
            // Uses the same condition and values as IfbwDepInfo.FirstChange, so this default
            // matches the value restored there. TXP_InfoBw must hold a frequency parameter, or the
            // as-cast yields null and the assignment throws NullReferenceException.
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable && TdscdmaSetupMac.SWITCH_OF_RRC)
            {
                //Use RRC
               infoBwParam.DefaultValue = 1.28E6;
            }
            else
            {
               //Don't use RRC
               infoBwParam.DefaultValue = 1300E3;
            }

            infoBwParam.Value = infoBwParam.DefaultValue;
        
            
        }//end of InitializeOtherDataObjects


        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // The direct cast throws InvalidCastException if the entry has another type. The
            // handler is attached only when the lookup yields a non-null parameter.
            IEnumParameter<RadioDevice> radioDevicePar = (IEnumParameter<RadioDevice>)(object)
               _dataDictionary["Radio Device"];

            if (radioDevicePar != null)
            {
                radioDevicePar.ValueChanged += new EventHandler(TdscdmaRadioDeviceValueChanged);
            }
        }//end of InitializeEvents

        protected override void  InitializeStateFactory()
        {
            // Set before the base call so the name is already in place while base initialisation
            // runs; AddTriggerParamFactory passes the same name to the trigger factory.
            base.ScpiName = "TXPower";
            base.InitializeStateFactory();
        }

        /// <summary>
        /// Registers a trigger factory whose source array holds only External1, then marks three
        /// more trigger sources as unsupported for this measurement.
        /// </summary>
        protected override void AddTriggerParamFactory(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(
            this._dataDictionary,
            base.ScpiName,
            true,  //IfBwAffectNoiseDone -> no effect on rbw/trigdelay states
            true,  //supportsMeasTriggerSource
            this.MeasConfig.SupportBBIQ,
            new TriggerSource[] { TriggerSource.External1 },
            PeriodTrigSyncSource.PeriodTrigger,
            false, //m_updateUnsettleTimeForPowerChanges->no effect on rbw/trigdelay states
            true, //SupportsPeriodTrigger
            false), //supports RFBurstAlignment

            true);
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary,TriggerSource.VideoOrExtTrig1AndRFBurst,false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary, TriggerSource.Ext2, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary, TriggerSource.ProtocolEvent, false);

            // The events object is built from the same data dictionary after the support flags are
            // set.
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary,
             base.EventsManager);
        }//end of AddTriggerParamFactory

        protected override void AdjustDependencyInfosForChildMeas()
        {
            //Modify Mode Dependencies
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(_dependencyResolver, DataDictionary, true, true, this);

            //Restart
            _dependencyResolver.Add(new TdscdmaTxpRestartDepInfo(this));
            
            //IfBW 
            _dependencyResolver.Add(new IfbwDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfbwTypeDepInfo(DataDictionary));

            // Ties averaging state to Radio Device, matching the averaging-off-in-MS rule that
            // TdscdmaRadioDeviceValueChanged also applies.
            _dependencyResolver.Add(new TdscdmaAverageStateDepInfo(DataDictionary));

            //Measuremnt Time
            _dependencyResolver.Add(new MeasTimeDepInfo(DataDictionary));

            _dependencyResolver.Add(new IFGainDepInfo(DataDictionary));

            _dependencyResolver.Add(new IFGainAutoDepInfo(DataDictionary));

            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));

            // The type array names the two external gain infos registered just above.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[]{
                typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo)}));

            //Sweep Time
            _dependencyResolver.Add(new TdscdmaSweepTimeDepInfo(DataDictionary));

            _dependencyResolver.Add(new DirtyMarkerDepInfo(DataDictionary, this));

            //Use measuremtn specific TXP Dependency Info instead of default
            _dependencyResolver.Remove(typeof(MeasMethodDepInfo).Name);
            // Replaces the generic info removed by its type name on the line above, so only the
            // TD-SCDMA variant handles the measurement method.
            _dependencyResolver.Add(new TdscdmaMeasMethodDepInfo(DataDictionary));

        }

        /// <summary>
        /// Runs on every Radio Device change. BTS and any unlisted value turn averaging on in
        /// always-averaging mode and set both trigger source entries to RFBurst; MS turns averaging
        /// off in single mode. Missing averaging and RF burst level parameters are skipped, and
        /// AbortAndRestart runs at the end in every case, even when Radio Device itself is missing.
        /// </summary>
        private void TdscdmaRadioDeviceValueChanged(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            IEnumParameter<TriggerSource> extTrigSrc = _dataDictionary["TriggerSource"] as IEnumParameter<TriggerSource>;
            IBooleanParameter avgState = _dataDictionary["Average State"] as IBooleanParameter;
            IExpRepeatParameter avgMode = _dataDictionary["Average Mode"] as IExpRepeatParameter;

            if (radioDevice != null)
            {
                switch (radioDevice.Value)
                {
                    case RadioDevice.BTS:
                    default:
                    {// In BTS mode, bts should be at RFburst, MS should trigger RFburst, 
                        // Average state is on
                        if (avgState != null)
                        {
                            avgState.Value = true;
                        }
                        if (avgMode != null)
                        {
                            avgMode.Value = ExpRepeatParameter.ExpRepeat.AlwaysAveraging;
                        }
                        TriggerUtils.SetAllTrigSrcValues(extTrigSrc,new TriggerSource[]{TriggerSource.RFBurst,TriggerSource.RFBurst});
                    }
                    break;

                    case RadioDevice.MS:
                    {// In MS mode, bts should be at either RFburst or External, MS should trigger at External,
                        // Average state is off
                        if (avgState != null)
                        {
                            avgState.Value = false;
                        }
                        if (avgMode != null)
                        {
                            avgMode.Value = ExpRepeatParameter.ExpRepeat.Single;
                        }
      
                        System.Collections.Hashtable platformDatabase = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                        bool frameAlignEventIsAvailable = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
                        if (frameAlignEventIsAvailable) //only if the feature of RF burst alignment is available.
                        {
                            //To be consistent with XSA, the trigger is still rfburst even though it is called Protocol Frame Aligned
                            TriggerUtils.SetAllTrigSrcValues(extTrigSrc, new TriggerSource[]{TriggerSource.ProtocolFrameAligned,
                        TriggerSource.ProtocolFrameAligned});
                        }
                        else
                        {
                          // Without the frame-aligned event, the trigger sources become Video and
                          // Ext1OrRFBurst, and the RF burst trigger level is switched to absolute
                          // at -60.
                          TriggerUtils.SetAllTrigSrcValues(extTrigSrc,new TriggerSource[]{TriggerSource.Video,
                        TriggerSource.Ext1OrRFBurst});
                            IEnumParameter triggerType = _dataDictionary["RFBurst Trigger Level Type"] as IEnumParameter;
                            IAmplitudeParameter triggerLevel = _dataDictionary["RFBurst Trigger Level Abs"] as IAmplitudeParameter;
                            if (triggerType != null)
                            {
                                triggerType.Value = RfBurstTriggerLevelType.Absolute;
                            }

                            if (triggerLevel != null)
                            {
                                triggerLevel.Value = -60;
                            }
                        }
                    }

                    break;
                }//end of switch
            }//end of if radioDevice is not null

            AbortAndRestart();
        }//end of TdscdmaRadioDeviceValueChanged


    }//end of class TdscdmaTxPowerMeasurement


}//end of BriroDor.Measurements.TxPower
