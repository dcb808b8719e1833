/*
 * Specialises LPSMeasurement for GSM. CreateStateFactory and AddDependencyInfos call the base
 * first and then extend it. State setup replaces the time/frequency factory with one built with
 * false and adds the GSM mode parameter factory. CreateTriggerParams does not call the base; it
 * builds its own trigger factory and trigger events.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.DisplayCore;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;
using DRControls = Common.DR.Controls;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.Common;
using AgilentCG = BriroDor.DisplayCore.ColorGroup;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using SAGraph = BriroDor.Measurements.Common.Graph;
using SAContext = BriroDor.Application.IApplication;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.ListPowerStep
{
    public class GsmListPowerStep : LPSMeasurement
    {
        public GsmListPowerStep(string name, SAContext app, IMeasConfig measConfig)
            : base(name, app, measConfig)
        {
            
        }

        #region Factory Functions

        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            base.CreateStateFactory(factoryManager);
                // Removes the factory the base registered under FACTORY_NAME before the
                // replacement is added under that factory's type.
                factoryManager.Remove(StateFactoryTimeFreq.FACTORY_NAME);
                factoryManager.Add(
                    new StateFactoryTimeFreq(DataDictionary, false), true);

            // Registers GsmModeParamFactory after the base factories, so GSM mode parameters join
            // the base parameter set.
            factoryManager.Add(new GsmModeParamFactory(this), true);
        }

        protected override void CreateTriggerParams(
        StateFactoryManager factoryManager)
        {
            // The arguments are passed positionally as they stand; the trigger source array holds
            // a single element left at its default value.
            factoryManager.Add(
                new TriggerParamFactory(
                    true,
                    DataDictionary,
                    ScpiName,
                    true,
                    true,
                    MeasConfig.SupportBBIQ,
                    new TriggerSource[1],
                    PeriodTrigSyncSource.RFBurst,
                    false,
                    true,
                    false),
                true);

            // The trigger events object is built from the same DataDictionary and the
            // measurement's EventsManager.
            _triggerParamEvents = new TriggerParamEvents(
                DataDictionary, EventsManager);
        }

        #endregion

        #region DependencyInfo

        protected override void AddDependencyInfos()
        {
            // The base dependency infos are added first, and the GSM ones are then added to the
            // same DependencyResolver.
            base.AddDependencyInfos();

            // Add GSM dependency infos
            GsmModeDepFactory.AddDeps(DependencyResolver, DataDictionary);
        }

        #endregion
    }
}
