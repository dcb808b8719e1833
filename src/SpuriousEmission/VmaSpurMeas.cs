/*
 * Changes the trigger setup of the spurious emission measurement through two overrides. One
 * registers the trigger parameter factory with fixed options and then creates the trigger event
 * handler; the other adds the trigger dependencies.
 */
using Xsa.Measurement.Core;
using BriroDor.Application;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Types;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// VMA Spur Measurement class
    /// </summary>
    public class VmaSpurMeas : SpuriousEmissionMeasurement
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>       
        public VmaSpurMeas(BriroDor.Application.IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        #endregion

        protected override void AddTriggerParameFactory(StateFactoryManager manager)
        {
            // new TriggerSource[1] is a one-element array whose only entry is the enum's default
            // value. The trigger events object below is created only after this factory has been
            // added.
            manager.Add(new TriggerParamFactory(true, DataDictionary,
                    ScpiName, true, true, MeasConfig.SupportBBIQ,
                    new TriggerSource[1], PeriodTrigSyncSource.Internal, false, true, false), true);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
        }
    }
}
