/*
 * Adapts the shared CCDF measurement for DTMB digital video, in the same shape as the other
 * digital video CCDF classes. It registers a channel-plan serializer and sets 8 MHz defaults for
 * the center frequency step and information bandwidth. It adds common DVB state, disables three
 * trigger sources, and appends DVB then DTMB dependency rules after the base rules.
 */
using BriroDor.Serialize;
using BriroDor.Measurements.Misc;

using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class DTMBCcdf : CcdfMeasurement
    {
        private DigitalVideoChanelPlanSerializer _chanPlanSerializer;

        public DTMBCcdf(IApplication app, MeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode)
        {
            // The serializer needs the concrete Keysight.SA.Data dictionary type, so a different
            // IDataDictionary implementation would make this cast throw.
            _chanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.DigitalVideo, _chanPlanSerializer);
        }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            // The base call must precede the default overrides, since it supplies _centerFreqStep
            // and _infoBw.
            base.InitializeDataObjects(factoryManager);
            _centerFreqStep.DefaultValue = 8e6;
            _infoBw.DefaultValue = 8e6;
            // Value is copied from the new default so the live bandwidth is 8 MHz from the start.
            _infoBw.Value = _infoBw.DefaultValue;
            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override  void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            TriggerParamFactory factory = new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ);
            
            // These three sources are switched off in the dictionary before the factory is
            // registered with the manager.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFPeriodic, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.GPSPPS, false);
            factoryManager.Add(factory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        protected override void AddDependencyInfos()
        {
            // Order is base, then shared DVB rules, then DTMB-specific rules.
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DTMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }
    }
}
