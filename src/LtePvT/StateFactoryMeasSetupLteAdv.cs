/*
 * Creates the extra PvT setup parameters for the LTE-Advanced case on top of
 * StateFactoryMeasSetup, whose constructor receives the data dictionary and the name
 * "MeasSetupParamsLteAdvStateFactory". Initialize runs the base setup first, then builds eight
 * parameters. Each gets its key, default, starting value, save/recall flags and a SCPI command
 * binding through SetScpiCommand. The parameters live in fields; two of them are protected so
 * subclasses can reach them.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
    [DesignerCategory("")]
    public class StateFactoryMeasSetupLteAdv : StateFactoryMeasSetup
    {
        /// <summary>
        /// Protected rather than private, so derived factories can read or change the
        /// component-carrier and RF frequency parameters.
        /// </summary>
        protected IEnumParameter m_currentComponentCarrier;

        protected IFrequencyParameter m_rfCF;

        /// <summary>
        /// These parameters are held only by this class. Five take their keys from
        /// NameStringMeasSetup; the two trace-state parameters use literal keys instead.
        /// </summary>
        private IBooleanParameter _spanAutoMan;
        private IBooleanParameter _autoTimingAdjust;
        private ITimeParameter _btsTransientPeriod;
        private IBooleanParameter _power70usRMSTraceState;
        private IBooleanParameter _burstTraceState;
        private IEnumParameter _fast70usRMSPowerState;
        private IBooleanParameter _debugDisableParallel;

        public StateFactoryMeasSetupLteAdv(IDataDictionary data)
            : base(data, "MeasSetupParamsLteAdvStateFactory") { }

        protected override void Initialize(IDataDictionary data)
        {
            // The base class's parameters are set up before this class adds its own.
            base.Initialize(data);

            // Starts on component carrier CC0. Its SCPI binding is the only one here that passes
            // two extra true arguments.
            m_currentComponentCarrier = new EnumParameter<LteAdvComponentCarrier>(true, null);
            m_currentComponentCarrier.Key = "Current Component Carrier";
            m_currentComponentCarrier.DefaultValue = LteAdvComponentCarrier.CC0;
            m_currentComponentCarrier.Value = m_currentComponentCarrier.DefaultValue;
            m_currentComponentCarrier.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(m_currentComponentCarrier, "[:SENSe]:PVTime:ULINk:CCARrier", true, true);

            _spanAutoMan = new BooleanParameter();
            _spanAutoMan.Key = NameStringMeasSetup.IbwAutoMan;
            _spanAutoMan.DefaultValue = true;
            _spanAutoMan.Value = true;
            _spanAutoMan.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(_spanAutoMan, "[:SENSe]:PVTime:BANDwidth:AUTO");

            _autoTimingAdjust = new BooleanParameter();
            _autoTimingAdjust.Key = NameStringMeasSetup.AutoTimingAdjust;
            _autoTimingAdjust.DefaultValue = true;
            _autoTimingAdjust.Value = true;
            _autoTimingAdjust.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(_autoTimingAdjust, "[:SENSe]:PVTime:TIMing:REFerence:AUTO");

            // This time parameter is in seconds. Its range is 1 µs (1e-6) to 100 µs (100e-6), the
            // step is 1 µs, RpgProvider gets 0.1 µs (1e-7), and NaN is rejected.
            _btsTransientPeriod = new TimeParameter();
            _btsTransientPeriod.Key = NameStringMeasSetup.BTSTransientPeriod;
            _btsTransientPeriod.FormatString = "{0:A3}s";
            _btsTransientPeriod.FormattedValue = "100 ns";
            _btsTransientPeriod.NanAllowed = false;
            _btsTransientPeriod.StepProvider = new ConstantStepProvider(1e-6);
            _btsTransientPeriod.RpgProvider = new ConstantStepProvider(1e-7);
            _btsTransientPeriod.Accuracy = AccuracyFactory.Fixed(7);
            // The default, 17 µs, lies inside the 1 µs to 100 µs range set just after it. Any new
            // default must stay within that range.
            _btsTransientPeriod.DefaultValue = 17e-6;
            _btsTransientPeriod.Value = _btsTransientPeriod.DefaultValue;
            _btsTransientPeriod.MaxValue = 100e-6;
            _btsTransientPeriod.MinValue = 1e-6;
            _btsTransientPeriod.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(_btsTransientPeriod, "[:SENSe]:PVTime:LIMit:TRANsient:DLINk");

            _power70usRMSTraceState = new BooleanParameter();
            // This key and the one for _burstTraceState are literals, not NameStringMeasSetup
            // constants. By default the 70 µs RMS trace starts off and the burst trace starts on.
            _power70usRMSTraceState.Key = "PVT_70usRMSTraceState";
            _power70usRMSTraceState.DisplayName = "Power70usRMSTraceState";
            _power70usRMSTraceState.DefaultValue = false;
            _power70usRMSTraceState.Value = _power70usRMSTraceState.DefaultValue;
            _power70usRMSTraceState.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(_power70usRMSTraceState, ":DISPlay:PVTime:VIEW1:WINDow:TRACe:POFF[:STATe]");

            _burstTraceState = new BooleanParameter();
            _burstTraceState.Key = "PVT_BurstTraceState";
            _burstTraceState.DisplayName = "BurstTraceState";
            _burstTraceState.DefaultValue = true;
            _burstTraceState.Value = _burstTraceState.DefaultValue;
            _burstTraceState.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(_burstTraceState, ":DISPlay:PVTime:VIEW1:WINDow:TRACe:BURSt[:STATe]");

            _fast70usRMSPowerState = new EnumParameter<OffPowerMeasRules>(true, null);
            _fast70usRMSPowerState.Key = NameStringMeasSetup.Fast70usRMSPowerState;
            // Starts on the Speed rule of OffPowerMeasRules.
            _fast70usRMSPowerState.DefaultValue = OffPowerMeasRules.Speed;
            _fast70usRMSPowerState.Value = _fast70usRMSPowerState.DefaultValue;
            _fast70usRMSPowerState.SaveRecallType = SaveRecallType.Persist | SaveRecallType.Session;
            SetScpiCommand(_fast70usRMSPowerState, "[:SENSe]:PVTime:POFF:MEAS:RULes");

            _debugDisableParallel = new BooleanParameter();
            _debugDisableParallel.Key = NameStringMeasSetup.DebugDisableParallel;
            _debugDisableParallel.DefaultValue = false;
            _debugDisableParallel.Value = false;
            // Unlike every other parameter in Initialize, this one has neither the Persist nor the
            // Session flag.
            _debugDisableParallel.SaveRecallType = SaveRecallType.None;
            SetScpiCommand(_debugDisableParallel, ":DIAGnostic:PVTime:PARAllel:DISAble");
        }
    }
}
