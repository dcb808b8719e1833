/*
 * Specializes McCcdf for LTE-Advanced. It adds the shared carrier-parameter factory and builds the
 * trigger parameters with a single default trigger source. It also layers the LTE-Advanced
 * mode-setup restart dependencies onto the base dependency graph. When the radio device changes on
 * a BuiltInPhase instrument that reports the protocol frame-aligned event, the trigger source may
 * be forced to ExternalFrame1, and the measurement is restarted in all cases. The
 * information-bandwidth default is fixed at 6 MHz.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Measurements.Misc;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.LteAdv;
using Misc = Agilent.Common.Misc;
using ArrayUtil = Agilent.Common.Data.ArrayUtil;

namespace BriroDor.Measurements.Ccdf
{
    public class LteAdvCcdf : McCcdf
    {
        public LteAdvCcdf(IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        { }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);
            // Runs after base setup, so the carrier parameters are added alongside the parameters
            // the base already created.
            factoryManager.Add(new BriroDor.Measurements.LteAdvCommon.LteAdvSharedCarrierParamsStateFactory(this, true, true), true);
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The trigger-source list holds only default(TriggerSource), and the periodic-timer
            // sync source is ExternalFrame1. TddLteAdvCcdf passes true as the first argument where
            // this passes false.
            factoryManager.Add(new TriggerParamFactory(false, base.DataDictionary, ScpiName,
               true, true, MeasConfig.SupportBBIQ, new TriggerSource[] { default(TriggerSource) },
               PeriodTrigSyncSource.ExternalFrame1, false, true, false), true);

            // TriggerParamEvents is built from the data dictionary after the trigger factory has
            // been added to the manager.
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, this.EventsManager);
        }

        protected override void RadioDeviceValueChanged(object sender, EventArgs e)
        {
            var radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            var triggerSource = _dataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // A missing platform-database entry reads as false, given the false default passed to
            // SafeGet.
            bool protEvtAvailable = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            bool isBuiltInPhase = LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.BuiltInPhase;
            bool extTriggerAvailable = platformDatabase.SafeGet<bool>("External1 Trigger Available", false, true);

            // Off BuiltInPhase instruments, or without the frame-aligned event, the trigger source
            // is left as it is.
            if (protEvtAvailable && isBuiltInPhase)
            {
                switch (radioDevice.Value)
                {
                    // BTS and any device other than UE share this branch. If the External1 trigger
                    // is available, the source is kept. Otherwise value and default are both
                    // forced to ExternalFrame1.
                    case BriroDor.Types.RadioDevice.BTS:
                    default:
                        if (extTriggerAvailable == true)
                            break;
                        TriggerUtils.SetAllTrigSrcValues(triggerSource, new TriggerSource[] { TriggerSource.ExternalFrame1, TriggerSource.ExternalFrame1 });
                        TriggerUtils.SetAllTrigSrcDefaultValues(triggerSource, new TriggerSource[] { TriggerSource.ExternalFrame1, TriggerSource.ExternalFrame1 });
                        break;

                    // UE always forces ExternalFrame1, whether or not the External1 trigger is
                    // available.
                    case BriroDor.Types.RadioDevice.UE:
                        TriggerUtils.SetAllTrigSrcValues(triggerSource, new TriggerSource[] { TriggerSource.ExternalFrame1, TriggerSource.ExternalFrame1 });
                        TriggerUtils.SetAllTrigSrcDefaultValues(triggerSource, new TriggerSource[] { TriggerSource.ExternalFrame1, TriggerSource.ExternalFrame1 });
                        break;
                }
            }

            // Restarts even when no trigger setting changed.
            AbortAndRestart();
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // Base dependencies first, then the LTE-Advanced mode-setup restart rules on top of
            // them.
            LteAdvUtils.AddModeSetupParamRestartDepInfos(_dataDictionary, _dependencyResolver);
        }

        protected override void AdjustDependencyInfosForDerivedMeas(System.Collections.Generic.List<string> instigators)
        {
            base.AdjustDependencyInfosForDerivedMeas(instigators);
            LteAdvUtils.AddModeSetupParamRestartInstigators(instigators);
        }

        protected override double GetInfoBwDefault(Hashtable platformDB)
        {
            // 6 MHz regardless of platformDB, unlike McCcdf, which asks the platform for its
            // maximum.
            return 6 * 1000 * 1000;
        }
    }
}
