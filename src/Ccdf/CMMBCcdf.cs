/*
 * Adapts the shared CCDF measurement for CMMB digital video. The constructor registers a
 * channel-plan serializer under the DigitalVideo container type. InitializeDataObjects overrides
 * the base defaults to 8 MHz and adds common DVB state. CreateTriggerParams registers a trigger
 * factory with three sources marked unsupported. AddDependencyInfos stacks DVB and CMMB dependency
 * rules on top of the base ones.
 */
using BriroDor.Serialize;
using BriroDor.Measurements.Misc;

using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class CMMBCcdf : CcdfMeasurement
    {
        private DigitalVideoChanelPlanSerializer _chanPlanSerializer;

        public CMMBCcdf(IApplication app, MeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode)
        {
            // The cast to the concrete Keysight.SA.Data.DataDictionary throws InvalidCastException
            // if DataDictionary is any other implementation.
            _chanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.DigitalVideo, _chanPlanSerializer);
        }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            // The base call runs first because it leaves _centerFreqStep and _infoBw in place for
            // the lines below to override.
            base.InitializeDataObjects(factoryManager);
            _centerFreqStep.DefaultValue = 8e6;
            _infoBw.DefaultValue = 8e6;
            // Setting Value as well makes the current bandwidth start at 8 MHz, not just its
            // default.
            _infoBw.Value = _infoBw.DefaultValue;

            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override  void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            TriggerParamFactory factory = new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ);
            // IF Periodic, Line and GPS PPS are marked unsupported before the factory is handed to
            // the manager.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFPeriodic, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.GPSPPS, false);
            factoryManager.Add(factory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        protected override void AddDependencyInfos()
        {
            // Base rules are added first, then DVB-wide rules, then the CMMB-specific ones.
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            CMMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }
    }
}
