/*
 * Specializes the CCDF measurement for the MSR platform by overriding how it builds its parameter
 * factories, trigger parameters, trigger dependencies and information bandwidth default.
 */
using System.Collections;
using Common.DR;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Application;
using BriroDor.Measurements.StateFactories;
using BriroDor.Msr;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Ccdf
{
    public class MsrCcdf : CcdfMeasurement
    {
        public MsrCcdf(IApplication parent, MeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            // The base data objects are created first, then the trigger levels are bound, then the
            // shared-carrier factory is registered, so the added factory joins a manager that
            // already holds the base factories.
            base.InitializeDataObjects(factoryManager);
            BindTriggerLevelsToConstants();

            factoryManager.Add(new MsrSharedCarrierParamsStateFactory(this));
        }

        // Needs to be overridden to create trigger params according to MSR platform related policies
        protected override void CreateTriggerParams(StateFactoryManager factoryManager) 
        {
           
            // The trigger parameters are added to the manager before the event wrapper over the
            // same DataDictionary is created. The source list passed here is a one-element array
            // holding the TriggerSource default value.
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName,
                                                       true,  // hasPeriodTrigger
                                                       true,  // period might be top period
                                                       MeasConfig.SupportBBIQ,
                                                       new TriggerSource[1]
                ));


            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            
        }

        protected override void AddTriggerDependencyInfo( )
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
        }


        protected override double GetInfoBwDefault(Hashtable platformDB)
        {
            // Uses the largest information bandwidth found in the platform database as the
            // default.
            return InfoBwUtils.GetMaxInfoBW(platformDB, true, false);
        }
    }
}
