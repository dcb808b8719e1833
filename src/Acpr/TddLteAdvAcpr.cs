using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using BriroDor.Common;
using Xsa;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using Agilent.TMFramework;
using BriroDor.InternalSource;
using BriroDor.Measurements.MultiCarrier;
using BriroDor.LteAdv;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.LteAdv;
using Xsa.Measurement.Core;
using BriroDor.MacUtilities;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Measurements.LteAdvCommon.Tdd;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// LTE-Advanced TDD ACPR measurement; adds gate, trigger and periodic timer setup and TDD
    /// restart dependencies on top of the common ACPR behaviour.
    /// </summary>
    public class TddLteAdvAcpr : LteAdvAcpr
    {        
        public TddLteAdvAcpr(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.TDDLTEADV)
        {

        }       

        protected override void InitLimitPreset(IApplication parent)
        {
            _limitPreset = new LteAdvTDDLimitPreset(parent, _dataDictionary);
        }

        protected override void CreateDataObjects(StateFactoryManager manager)
        {
            base.CreateDataObjects(manager);

            // Must follow base.CreateDataObjects so the TDD gate, trigger and timer objects are
            // added alongside the common ones in the same dictionary.
            TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);

            TddLteAdvUtils.InitializePeriodicTimerParameters(_dataDictionary);

            //Note - from the base class, it calls other utility to add the common
            //variables to data dictionary. From this class, we can add in additional
            //data objects - which are specific for TDD.

            applyCarrierConfig.CallbackDelegate = new Action(() =>
            {
                _limitPreset.LimitPresetAcp();
            });                       


        }
        
        //From StateFactoryBase, following protected override function is called if user wants to share
        //particular data objects from a derived class so that its Restart/Update functions are fired.
        //From current design, Constructor of derived class is called after current Default constructor 
        //so CreateSharedStates(...) from derived class will be called before current CreateSharedStates(...)
        protected override void CreateSpecificDataObjects(StateFactoryManager manager)
        {
            // Registered as shared so its Restart and Update functions are fired for the TDD state
            // objects.
            manager.Add(new LteAdvTDDAcprStateFactory(), true);
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos(); //Add common ones first, and then add more.         
            // TDD mode setup parameters are made restart dependencies after the common ones are
            // added.
            LteAdvUtils.AddTddModeSetupParamRestartDepInfos(this.DataDictionary, this.DependencyResolver);            
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Runs after base.Initialize so the TDD dependency info builds on the resolver the
            // base prepared.
            TddLteAdvUtils.InitializeDependencyInfo(_dependencyResolver);
        }

        protected override void AdjustDependencyInfosForDerivedClass(List<string> gaInstigators)
        {
            base.AdjustDependencyInfosForDerivedClass(gaInstigators);
            TddLteAdvUtils.AddGateDependencyInfo(_dependencyResolver, _dataDictionary, false);
            // TDD setup parameters are also listed as instigators so changing them takes effect.
            LteAdvUtils.AddTddModeSetupParamRestartInstigators(gaInstigators);
        }    
    }
}
