/*
 * Specializes the LTE-Advanced SEM measurement for TDD by adding gate, trigger and periodic-timer
 * parameters, a gate dependency and TDD restart triggers. Each override runs the base step first
 * and then extends the shared data dictionary, dependency resolver or superiors list.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.LteAdv;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvCommon.Tdd;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Sem
{
    public class TddLteAdvSem : LteAdvSem
    {
        public TddLteAdvSem(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {

        }

        protected override void CreateStateFactories(StateFactoryManager stateFactoryManager)
        {
            base.CreateStateFactories(stateFactoryManager);
            // Runs after the base factories are created, so the TDD gate, trigger and timer
            // parameters are initialized in the already populated dictionary.
            TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);
            TddLteAdvUtils.InitializePeriodicTimerParameters(_dataDictionary);
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            TddLteAdvUtils.AddGateDependencyInfo(_dependencyResolver, _dataDictionary, false);
        }
        protected override List<string> CreateGeneralAbortAndRestartInfoSuperiors()
        {
            List<string> superiors = base.CreateGeneralAbortAndRestartInfoSuperiors();
            // Appends the TDD mode setup parameters to the base list so changing them also
            // triggers the general abort and restart.
            LteAdvUtils.AddTddModeSetupParamRestartInstigators(superiors);
            
            return superiors;
        }

    }
}
