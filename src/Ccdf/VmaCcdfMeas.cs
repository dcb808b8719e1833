/*
 * Adapts the CCDF measurement with 10 MHz defaults and no channel-plan serializer. It builds its
 * trigger factory through the long-form constructor. When parameters are coupled or uncoupled, it
 * also drives the center-frequency step state flag to match.
 */
using BriroDor.Serialize;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class VmaCcdfMeas:CcdfMeasurement
    {
        public VmaCcdfMeas(IApplication app, MeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode) { }
        protected override void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);
            // The base call comes first so these two parameters exist before their defaults change
            // to 10 MHz.
            _centerFreqStep.DefaultValue = 10e6;
            _infoBw.DefaultValue = 10e6;
            _infoBw.Value = _infoBw.DefaultValue;
        }
        protected override  void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // new TriggerSource[1] is a one-element array holding the enum's default value.
            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        protected override void DoCoupleParameters(bool coupleMode)
        {
            base.DoCoupleParameters(coupleMode);
            // If the entry is not an IBooleanParameter, as gives null and the step-state update is
            // skipped.
            IBooleanParameter paramCFStep = DataDictionary["Center Frequency Step State"] as IBooleanParameter;
            if (paramCFStep != null)
            {
                paramCFStep.Value = coupleMode;
            }
        }


    }
}
