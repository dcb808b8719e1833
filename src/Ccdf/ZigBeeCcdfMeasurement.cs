/*
 * Adapts the CCDF measurement with 10 MHz defaults for the center frequency step and information
 * bandwidth. It registers a short-form trigger factory with IF Periodic, Line and GPS PPS marked
 * unsupported. After the base coupling, DoCoupleParameters copies the couple mode into the
 * center-frequency step state flag. No channel-plan serializer or DVB state is added.
 */
using BriroDor.Serialize;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class ZigBeeCcdfMeasurement:CcdfMeasurement
    {
        public ZigBeeCcdfMeasurement(IApplication app, MeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode) { }
        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);
            // Runs after the base call so the parameters it overrides already exist.
            _centerFreqStep.DefaultValue = 10e6;
            _infoBw.DefaultValue = 10e6;
            // Value is set too so the live bandwidth starts at 10 MHz, not just the default.
            _infoBw.Value = _infoBw.DefaultValue;
        }
        protected override  void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            TriggerParamFactory factory = new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ);
            // These sources are disabled before the factory joins the manager.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFPeriodic, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.GPSPPS, false);
            factoryManager.Add(factory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        protected override void DoCoupleParameters(bool coupleMode)
        {
            base.DoCoupleParameters(coupleMode);
            // A missing or differently typed entry leaves paramCFStep null, and the coupling
            // update is skipped.
            IBooleanParameter paramCFStep = DataDictionary["Center Frequency Step State"] as IBooleanParameter;
            if (paramCFStep != null)
            {
                paramCFStep.Value = coupleMode;
            }
        }


    }
}
