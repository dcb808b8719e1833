/*
 * Adapts the CCDF measurement for DVB-T/H style digital video. It registers the channel-plan
 * serializer and sets 8 MHz defaults for the center frequency step and information bandwidth. It
 * adds common DVB state and disables the IF Periodic, Line and GPS PPS trigger sources. Its
 * dependencies reuse the center-frequency limit rule defined with the cable CCDF class, followed
 * by DVB and DVB_TH rules.
 */
using BriroDor.Serialize;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;



namespace BriroDor.Measurements.Ccdf
{
    public class DigitalVideoCcdf : CcdfMeasurement
    {
        private DigitalVideoChanelPlanSerializer _chanPlanSerializer;

        public DigitalVideoCcdf(IApplication app, MeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode)
        {
            // Throws InvalidCastException if DataDictionary is not the concrete Keysight.SA.Data
            // type.
            _chanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.DigitalVideo, _chanPlanSerializer);
        }

        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            // The base call supplies the parameters whose defaults are overridden next.
            base.InitializeDataObjects(factoryManager);
            _centerFreqStep.DefaultValue = 8e6;
            _infoBw.DefaultValue = 8e6;
            // Value follows the new 8 MHz default so the current setting matches it.
            _infoBw.Value = _infoBw.DefaultValue;

            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override  void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            TriggerParamFactory factory = new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFPeriodic, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.GPSPPS, false);
            factoryManager.Add(factory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // Shares DigitalVideoCcdfCFMinMaxDepInfo, so input-port changes on the RF path reset
            // the center-frequency limits and default here too.
            _dependencyResolver.Add(new DigitalVideoCcdfCFMinMaxDepInfo(DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }

    }
}
