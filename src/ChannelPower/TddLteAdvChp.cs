/*
 * TDD variant of the LTE-Advanced channel power measurement, created with MeasMode.TDDLTEADV. Each
 * override first runs the base step and then adds the TDD pieces. Gate, trigger and periodic timer
 * parameters follow the state factories. TDD mode setup parameters join the abort-and-restart list
 * and the dependency set. Gate dependencies follow gate hold-off, and TDD dependency info follows
 * resolver initialization.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.LteAdv;
using BriroDor.Measurements.LteAdvCommon.Tdd;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.ChannelPower
{
    public class TddLteAdvChp : LteAdvChp
    {
        #region CON/DES

        public TddLteAdvChp(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.TDDLTEADV)
        {
        }
        #endregion

        #region Initialize
        /// <summary>Create state factory.</summary>
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            base.CreateStateFactories(factoryManager);
            // These run after the base factories have been registered and act on the shared
            // _dataDictionary.
            TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);
            TddLteAdvUtils.InitializePeriodicTimerParameters(_dataDictionary);
        }
        #endregion

        protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
        {
            base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
            LteAdvUtils.AddTddModeSetupParamRestartInstigators(abortAndRestartInstigators);
        }

        protected override void AddGateHoldOffDependencyInfo()
        {
            base.AddGateHoldOffDependencyInfo();
            TddLteAdvUtils.AddGateDependencyInfo(_dependencyResolver, _dataDictionary, false);
        }
        protected override void AddDependencyInfo()
        {
            base.AddDependencyInfo();
            LteAdvUtils.AddTddModeSetupParamRestartDepInfos(_dataDictionary, _dependencyResolver);
        }
        protected override void InitDependencyResolver()
        {
            base.InitDependencyResolver();
            TddLteAdvUtils.InitializeDependencyInfo(_dependencyResolver);
        }
    }
}
