/*
 * Creates and configures the result parameters of a power-versus-time measurement: powers, burst
 * and ramp timings, per-slot and per-subframe lists, and pass/fail flags. The constructor runs
 * InitializeComponent first and ConfigureComponent second, and that order matters. The first pass
 * builds each parameter and sets its format, unit and starting value. Most results start at NaN
 * with NaN allowed, so an unmeasured result reads as NaN. The second pass then assigns the
 * dictionary keys and save/recall types, replacing the empty keys set earlier.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using System;

namespace BriroDor.Measurements.LtePvT
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryResults : StateFactoryBase
    {
        /// <summary>
        /// Keeps the key "freq" from initialization, because ConfigureComponent never re-keys it;
        /// m_IFFilterShape is only constructed.
        /// </summary>
        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFFilterShape;
        private IIntParameter m_DisplayStartPoint;
        private ITimeParameter m_CaptureTime;

        /// <summary>
        /// Its default is NaN, but NaN is not allowed, so initialization sets the value explicitly
        /// to -999.
        /// </summary>
        private IAmplitudeParameter m_MaxPwrInLastAcqOrAutoAtten;
        private IIntParameter m_NumOfSlotsInTrace;
        private IAmplitudeParameter m_MeanPower;
        private IAmplitudeParameter m_OffPower;
        /// <summary>
        /// Of the power results, only this one gets explicit bounds, -999 to 999.
        /// </summary>
        private IAmplitudeParameter m_MaxPower;
        private IAmplitudeParameter m_MinPower;
        private IAmplitudeParameter m_MeanPowerSecond;
        private IAmplitudeParameter m_OffPowerAfter;
        private ITimeParameter m_BurstWidthTime;
        private ITimeParameter m_TriggerDiffTime;
        private ITimeParameter m_RampUpTime;
        private ITimeParameter m_RampDownTime;
        private ITimeParameter m_TriggerTime;
        private ITimeParameter m_BurstStartTime;
        private ITimeParameter m_BurstStopTime;
        private ITimeParameter m_RampUpStartTime;
        private ITimeParameter m_RampUpStopTime;
        private ITimeParameter m_RampDownStartTime;
        private ITimeParameter m_RampDownStopTime;
        /// <summary>
        /// These four lists start empty, have save/recall type None, and get their keys at creation
        /// rather than in ConfigureComponent.
        /// </summary>
        private SAListParameter<double> m_SlotAvgPwrScpi;
        private SAListParameter<double> m_SlotWidthScpi;
        private SAListParameter<double> m_SubframeAvgPwrScpi;
        private SAListParameter<double> m_SubframeWidthScpi;
        /// <summary>
        /// The three fail flags start false and keep their DevicePropertyNoRecall type, since
        /// ConfigureComponent does not touch them.
        /// </summary>
        private IBooleanParameter m_rampUpTimeFail;
        private IBooleanParameter m_rampDownTimeFail;
        private IBooleanParameter m_offPowerFail;
        private ITimeParameter _offPowerTime;
        private IAmplitudeParameter _minOffPower;
        public StateFactoryResults(IDataDictionary data)
            : base("ResultsStateFactory")
        {
            // ConfigureComponent must run after this call: it dereferences the parameters created
            // here and overwrites their keys and save/recall types.
            InitializeComponent();
            ConfigureComponent();
        }
        /// <summary>
        /// Builds every parameter. Each one gets a format string such as "{0:A3}s" or "{0:A5}dBm",
        /// plus a default and a starting value. Some parameters get explicit null SCPI command and
        /// query bindings. Only the trigger difference, ramp times and ramp start/stop times are
        /// given SCPI query paths.
        /// </summary>
        private void InitializeComponent()
        {
            m_IFBW = new FrequencyParameter();
            m_IFFilterShape = new EnumParameter<BriroDor.MAC.PhysicsEnums.RBWType>(false);
            m_DisplayStartPoint = new IntParameter();
            m_CaptureTime = new TimeParameter();
            m_MaxPwrInLastAcqOrAutoAtten = new AmplitudeParameter();
            m_NumOfSlotsInTrace = new IntParameter();
            m_MeanPower = new AmplitudeParameter();
            m_OffPower = new AmplitudeParameter();
            m_MeanPowerSecond = new AmplitudeParameter();
            m_OffPowerAfter = new AmplitudeParameter();
            m_MaxPower = new AmplitudeParameter();
            m_MinPower = new AmplitudeParameter();
            m_BurstWidthTime = new TimeParameter();
            m_TriggerDiffTime = new TimeParameter();
            m_RampUpTime = new TimeParameter();
            m_RampDownTime = new TimeParameter();
            m_TriggerTime = new TimeParameter();
            m_BurstStartTime = new TimeParameter();
            m_BurstStopTime = new TimeParameter();
            m_RampUpStartTime = new TimeParameter();
            m_RampUpStopTime = new TimeParameter();
            m_RampDownStartTime = new TimeParameter();
            m_RampDownStopTime = new TimeParameter();
            m_SlotAvgPwrScpi = new SAListParameter<double>();
            m_SlotWidthScpi = new SAListParameter<double>();
            m_SubframeAvgPwrScpi = new SAListParameter<double>();
            m_SubframeWidthScpi = new SAListParameter<double>();

           

            // Frequency related
            m_IFBW.CustomerVisible = true;
            m_IFBW.DisabledErrorMessage = "";
            m_IFBW.DisplayName = "";
            m_IFBW.DynamicMax = null;
            m_IFBW.DynamicMin = null;
            m_IFBW.EntryQuantizer = null;
            m_IFBW.FormatString = "{0:A5}Hz";
            m_IFBW.Value = 0;
            m_IFBW.Key = "freq";
            m_IFBW.NanAllowed = false;
            m_IFBW.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_IFBW, null);
            _scpiExtender.SetScpiQuery(m_IFBW, null);

            m_CaptureTime.CustomerVisible = false;
            m_CaptureTime.DisabledErrorMessage = "";
            m_CaptureTime.DisplayName = "";
            m_CaptureTime.DynamicMax = null;
            m_CaptureTime.DynamicMin = null;
            m_CaptureTime.EntryQuantizer = null;
            m_CaptureTime.FormatString = "{0:A3}s";
            m_CaptureTime.Value = 0;
            m_CaptureTime.Key = "";
            m_CaptureTime.NanAllowed = false;
            m_CaptureTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_CaptureTime, null);
            _scpiExtender.SetScpiQuery(m_CaptureTime, null);

            m_MaxPwrInLastAcqOrAutoAtten.CustomerVisible = false;
            m_MaxPwrInLastAcqOrAutoAtten.DefaultValue = Double.NaN;
            m_MaxPwrInLastAcqOrAutoAtten.DisabledErrorMessage = "";
            m_MaxPwrInLastAcqOrAutoAtten.DisplayName = "MaxPwrInLastAcqOrAutoAtten";
            m_MaxPwrInLastAcqOrAutoAtten.DynamicMax = null;
            m_MaxPwrInLastAcqOrAutoAtten.DynamicMin = null;
            m_MaxPwrInLastAcqOrAutoAtten.EntryQuantizer = null;
            m_MaxPwrInLastAcqOrAutoAtten.FormatString = "{0:A5}dBm";
            m_MaxPwrInLastAcqOrAutoAtten.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_MaxPwrInLastAcqOrAutoAtten.Key = "";
            m_MaxPwrInLastAcqOrAutoAtten.NanAllowed = false;
            m_MaxPwrInLastAcqOrAutoAtten.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_MaxPwrInLastAcqOrAutoAtten, null);
            _scpiExtender.SetScpiQuery(m_MaxPwrInLastAcqOrAutoAtten, null);
            m_MaxPwrInLastAcqOrAutoAtten.Value = -999;

            m_DisplayStartPoint.CustomerVisible = true;
            m_DisplayStartPoint.DisabledErrorMessage = "";
            m_DisplayStartPoint.DisplayName = "";
            m_DisplayStartPoint.EntryQuantizer = null;
            m_DisplayStartPoint.FormatString = "{0:D}";
            m_DisplayStartPoint.Value =0;
            m_DisplayStartPoint.Key = "";
            m_DisplayStartPoint.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_DisplayStartPoint, null);
            _scpiExtender.SetScpiQuery(m_DisplayStartPoint, null);

            m_NumOfSlotsInTrace.CustomerVisible = true;
            m_NumOfSlotsInTrace.DisabledErrorMessage = "";
            m_NumOfSlotsInTrace.DisplayName = "";
            m_NumOfSlotsInTrace.EntryQuantizer = null;
            m_NumOfSlotsInTrace.FormatString = "{0:D}";
            m_NumOfSlotsInTrace.Value =0;
            m_NumOfSlotsInTrace.Key = "";
            m_NumOfSlotsInTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_NumOfSlotsInTrace, null);
            _scpiExtender.SetScpiQuery(m_NumOfSlotsInTrace, null);

            m_MeanPower.CustomerVisible = true;
            m_MeanPower.DefaultValue = Double.NaN;
            m_MeanPower.DisabledErrorMessage = "";
            m_MeanPower.DisplayName = "";
            m_MeanPower.DynamicMax = null;
            m_MeanPower.DynamicMin = null;
            m_MeanPower.EntryQuantizer = null;
            m_MeanPower.FormatString = "{0:A5}dBm";
            m_MeanPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_MeanPower.Key = "";
            m_MeanPower.NanAllowed = true;
            m_MeanPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_MeanPower, null);
            _scpiExtender.SetScpiQuery(m_MeanPower, null);
            m_MeanPower.Value = m_MeanPower.DefaultValue;

            m_MeanPowerSecond.CustomerVisible = true;
            m_MeanPowerSecond.DefaultValue = Double.NaN;
            m_MeanPowerSecond.DisabledErrorMessage = "";
            m_MeanPowerSecond.DisplayName = "";
            m_MeanPowerSecond.DynamicMax = null;
            m_MeanPowerSecond.DynamicMin = null;
            m_MeanPowerSecond.EntryQuantizer = null;
            m_MeanPowerSecond.FormatString = "{0:A5}dBm";
            m_MeanPowerSecond.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_MeanPowerSecond.Key = "";
            m_MeanPowerSecond.NanAllowed = true;
            m_MeanPowerSecond.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_MeanPowerSecond, null);
            _scpiExtender.SetScpiQuery(m_MeanPowerSecond, null);
            m_MeanPowerSecond.Value = m_MeanPowerSecond.DefaultValue;

            m_OffPower.CustomerVisible = true;
            m_OffPower.DefaultValue = Double.NaN;
            m_OffPower.DisabledErrorMessage = "";
            m_OffPower.DisplayName = "r";
            m_OffPower.DynamicMax = null;
            m_OffPower.DynamicMin = null;
            m_OffPower.EntryQuantizer = null;
            m_OffPower.FormatString = "{0:A5}dBm";
            m_OffPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_OffPower.Key = "";
            m_OffPower.NanAllowed = true;
            m_OffPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_OffPower, null);
            _scpiExtender.SetScpiQuery(m_OffPower, null);
            m_OffPower.Value = m_OffPower.DefaultValue;

            m_OffPowerAfter.CustomerVisible = true;
            m_OffPowerAfter.DefaultValue = Double.NaN;
            m_OffPowerAfter.DisabledErrorMessage = "";
            m_OffPowerAfter.DisplayName = "r";
            m_OffPowerAfter.DynamicMax = null;
            m_OffPowerAfter.DynamicMin = null;
            m_OffPowerAfter.EntryQuantizer = null;
            m_OffPowerAfter.FormatString = "{0:A5}dBm";
            m_OffPowerAfter.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_OffPowerAfter.Key = "";
            m_OffPowerAfter.NanAllowed = true;
            m_OffPowerAfter.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_OffPowerAfter, null);
            _scpiExtender.SetScpiQuery(m_OffPowerAfter, null);
            m_OffPowerAfter.Value = m_OffPowerAfter.DefaultValue;

            m_MaxPower.CustomerVisible = true;
            m_MaxPower.DefaultValue = Double.NaN;
            m_MaxPower.DisabledErrorMessage = "";
            m_MaxPower.DisplayName = "r";
            m_MaxPower.DynamicMax = null;
            m_MaxPower.DynamicMin = null;
            m_MaxPower.EntryQuantizer = null;
            m_MaxPower.FormatString = "{0:A5}dBm";
            m_MaxPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_MaxPower.Key = "";
            m_MaxPower.MaxValue = 999;
            m_MaxPower.MinValue = -999;
            m_MaxPower.NanAllowed = true;
            m_MaxPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_MaxPower, null);
            _scpiExtender.SetScpiQuery(m_MaxPower, null);
            m_MaxPower.Value = m_MaxPower.DefaultValue;

            m_MinPower.CustomerVisible = true;
            m_MinPower.DefaultValue = Double.NaN;
            m_MinPower.DisabledErrorMessage = "";
            m_MinPower.DisplayName = "r";
            m_MinPower.DynamicMax = null;
            m_MinPower.DynamicMin = null;
            m_MinPower.EntryQuantizer = null;
            m_MinPower.FormatString = "{0:A5}dBm";
            m_MinPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            m_MinPower.Key = "";
            m_MinPower.NanAllowed = true;
            m_MinPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_MinPower, null);
            _scpiExtender.SetScpiQuery(m_MinPower, null);
            m_MinPower.Value = m_MinPower.DefaultValue;

            m_BurstWidthTime.CustomerVisible = true;
            m_BurstWidthTime.DisabledErrorMessage = "";
            m_BurstWidthTime.DisplayName = "";
            m_BurstWidthTime.DynamicMax = null;
            m_BurstWidthTime.DynamicMin = null;
            m_BurstWidthTime.EntryQuantizer = null;
            m_BurstWidthTime.FormatString = "{0:A3}s";
            m_BurstWidthTime.Key = "";
            m_BurstWidthTime.NanAllowed = true;
            m_BurstWidthTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_BurstWidthTime, null);
            _scpiExtender.SetScpiQuery(m_BurstWidthTime,null);
            m_BurstWidthTime.DefaultValue = Double.NaN;
            m_BurstWidthTime.Value = m_BurstWidthTime.DefaultValue;

            m_TriggerDiffTime.CustomerVisible = true;
            m_TriggerDiffTime.DisabledErrorMessage = "";
            m_TriggerDiffTime.DisplayName = "";
            m_TriggerDiffTime.DynamicMax = null;
            m_TriggerDiffTime.DynamicMin = null;
            m_TriggerDiffTime.EntryQuantizer = null;
            m_TriggerDiffTime.FormatString = "{0:A3}s";
            m_TriggerDiffTime.Key = "";
            m_TriggerDiffTime.NanAllowed = true;
            m_TriggerDiffTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_TriggerDiffTime, ":DIAGnostic:PVTime:TRIGger:DIFFerence");
            m_TriggerDiffTime.DefaultValue = Double.NaN;
            m_TriggerDiffTime.Value = m_TriggerDiffTime.DefaultValue;

            m_RampUpTime.CustomerVisible = true;
            m_RampUpTime.DisabledErrorMessage = "";
            m_RampUpTime.DisplayName = "";
            m_RampUpTime.DynamicMax = null;
            m_RampUpTime.DynamicMin = null;
            m_RampUpTime.EntryQuantizer = null;
            m_RampUpTime.FormatString = "{0:A3}s";
            m_RampUpTime.Key = "";
            m_RampUpTime.NanAllowed = true;
            m_RampUpTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_RampUpTime,":DIAGnostic:PVTime:RAMP:UP:TIMe");
            m_RampUpTime.DefaultValue = Double.NaN;
            m_RampUpTime.Value = m_RampUpTime.DefaultValue;

            m_RampDownTime.CustomerVisible = true;
            m_RampDownTime.DisabledErrorMessage = "";
            m_RampDownTime.DisplayName = "";
            m_RampDownTime.DynamicMax = null;
            m_RampDownTime.DynamicMin = null;
            m_RampDownTime.EntryQuantizer = null;
            m_RampDownTime.FormatString = "{0:A3}s";
            m_RampDownTime.Key = "";
            m_RampDownTime.NanAllowed = true;
            m_RampDownTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_RampDownTime,":DIAGnostic:PVTime:RAMP:DOWN:TIMe");
            m_RampDownTime.DefaultValue = Double.NaN;
            m_RampDownTime.Value = m_RampDownTime.DefaultValue;

            m_TriggerTime.CustomerVisible = true;
            m_TriggerTime.DisabledErrorMessage = "";
            m_TriggerTime.DisplayName = "";
            m_TriggerTime.DynamicMax = null;
            m_TriggerTime.DynamicMin = null;
            m_TriggerTime.EntryQuantizer = null;
            m_TriggerTime.FormatString = "{0:A3}s";
            m_TriggerTime.Key = "";
            m_TriggerTime.NanAllowed = true;
            m_TriggerTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_TriggerTime, null);
            _scpiExtender.SetScpiQuery(m_TriggerTime, null);
            m_TriggerTime.DefaultValue = Double.NaN;
            m_TriggerTime.Value = m_TriggerTime.DefaultValue;

            m_BurstStartTime.CustomerVisible = true;
            m_BurstStartTime.DisabledErrorMessage = "";
            m_BurstStartTime.DisplayName = "";
            m_BurstStartTime.DynamicMax = null;
            m_BurstStartTime.DynamicMin = null;
            m_BurstStartTime.EntryQuantizer = null;
            m_BurstStartTime.FormatString = "{0:A3}s";
            m_BurstStartTime.Key = "";
            m_BurstStartTime.NanAllowed = true;
            m_BurstStartTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_BurstStartTime, null);
            _scpiExtender.SetScpiQuery(m_BurstStartTime, null);
            m_BurstStartTime.DefaultValue = Double.NaN;
            m_BurstStartTime.Value = m_BurstStartTime.DefaultValue;

            m_BurstStopTime.CustomerVisible = true;
            m_BurstStopTime.DisabledErrorMessage = "";
            m_BurstStopTime.DisplayName = "";
            m_BurstStopTime.DynamicMax = null;
            m_BurstStopTime.DynamicMin = null;
            m_BurstStopTime.EntryQuantizer = null;
            m_BurstStopTime.FormatString = "{0:A3}s";
            m_BurstStopTime.Key = "";
            m_BurstStopTime.NanAllowed = true;
            m_BurstStopTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiCommand(m_BurstStopTime, null);
            _scpiExtender.SetScpiQuery(m_BurstStopTime, null);
            m_BurstStopTime.DefaultValue = Double.NaN;
            m_BurstStopTime.Value = m_BurstStopTime.DefaultValue;

            m_RampUpStartTime.CustomerVisible = true;
            m_RampUpStartTime.DisabledErrorMessage = "";
            m_RampUpStartTime.DisplayName = "";
            m_RampUpStartTime.DynamicMax = null;
            m_RampUpStartTime.DynamicMin = null;
            m_RampUpStartTime.EntryQuantizer = null;
            m_RampUpStartTime.FormatString = "{0:A3}s";
            m_RampUpStartTime.Key = "";
            m_RampUpStartTime.NanAllowed = true;
            m_RampUpStartTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_RampUpStartTime, ":DIAGnostic:PVTime:RAMP:UP:STARt");
            m_RampUpStartTime.DefaultValue = Double.NaN;
            m_RampUpStartTime.Value = m_RampUpStartTime.DefaultValue;

            m_RampUpStopTime.CustomerVisible = true;
            m_RampUpStopTime.DisabledErrorMessage = "";
            m_RampUpStopTime.DisplayName = "";
            m_RampUpStopTime.DynamicMax = null;
            m_RampUpStopTime.DynamicMin = null;
            m_RampUpStopTime.EntryQuantizer = null;
            m_RampUpStopTime.FormatString = "{0:A3}s";
            m_RampUpStopTime.Key = "";
            m_RampUpStopTime.NanAllowed = true;
            m_RampUpStopTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_RampUpStopTime, ":DIAGnostic:PVTime:RAMP:UP:STOP");
            m_RampUpStopTime.DefaultValue = Double.NaN;
            m_RampUpStopTime.Value = m_RampUpStopTime.DefaultValue;

            m_RampDownStartTime.CustomerVisible = true;
            m_RampDownStartTime.DisabledErrorMessage = "";
            m_RampDownStartTime.DisplayName = "";
            m_RampDownStartTime.DynamicMax = null;
            m_RampDownStartTime.DynamicMin = null;
            m_RampDownStartTime.EntryQuantizer = null;
            m_RampDownStartTime.FormatString = "{0:A3}s";
            m_RampDownStartTime.Key = "";
            m_RampDownStartTime.NanAllowed = true;
            m_RampDownStartTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_RampDownStartTime, ":DIAGnostic:PVTime:RAMP:DOWN:STARt");
            m_RampDownStartTime.DefaultValue = Double.NaN;
            m_RampDownStartTime.Value = m_RampDownStartTime.DefaultValue;

            m_RampDownStopTime.CustomerVisible = true;
            m_RampDownStopTime.DisabledErrorMessage = "";
            m_RampDownStopTime.DisplayName = "";
            m_RampDownStopTime.DynamicMax = null;
            m_RampDownStopTime.DynamicMin = null;
            m_RampDownStopTime.EntryQuantizer = null;
            m_RampDownStopTime.FormatString = "{0:A3}s";
            m_RampDownStopTime.Key = "";
            m_RampDownStopTime.NanAllowed = true;
            m_RampDownStopTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _scpiExtender.SetScpiQuery(m_RampDownStopTime, ":DIAGnostic:PVTime:RAMP:DOWN:STOP");
            m_RampDownStopTime.DefaultValue = Double.NaN;
            m_RampDownStopTime.Value = m_RampDownStopTime.DefaultValue;
            
            m_SlotAvgPwrScpi.Key = "PVT_SlotAvgPwrScpi";
            m_SlotAvgPwrScpi.CustomerVisible = true;
            m_SlotAvgPwrScpi.DisabledErrorMessage = "";
            m_SlotAvgPwrScpi.DisplayName = "";
            m_SlotAvgPwrScpi.FormatProvider = null;
            m_SlotAvgPwrScpi.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_SlotAvgPwrScpi.Value = new SAListValue<double>(new double[] { });

            m_SlotWidthScpi.Key = "PVT_SlotWidthScpi";
            m_SlotWidthScpi.CustomerVisible = true;
            m_SlotWidthScpi.DisabledErrorMessage = "";
            m_SlotWidthScpi.DisplayName = "";
            m_SlotWidthScpi.FormatProvider = null;
            m_SlotWidthScpi.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_SlotWidthScpi.Value = new SAListValue<double>(new double[] { });

            m_SubframeAvgPwrScpi.Key = "PVT_SubframePwrScpi";
            m_SubframeAvgPwrScpi.CustomerVisible = true;
            m_SubframeAvgPwrScpi.DisabledErrorMessage = "";
            m_SubframeAvgPwrScpi.DisplayName = "";
            m_SubframeAvgPwrScpi.FormatProvider = null;
            m_SubframeAvgPwrScpi.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_SubframeAvgPwrScpi.Value = new SAListValue<double>(new double[] { });

            m_SubframeWidthScpi.Key = "PVT_SubframeWidthScpi";
            m_SubframeWidthScpi.CustomerVisible = true;
            m_SubframeWidthScpi.DisabledErrorMessage = "";
            m_SubframeWidthScpi.DisplayName = "";
            m_SubframeWidthScpi.FormatProvider = null;
            m_SubframeWidthScpi.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_SubframeWidthScpi.Value = new SAListValue<double>(new double[] { });

            

            m_rampUpTimeFail = new BooleanParameter();
            m_rampUpTimeFail.Key = "PVT_RampUp_Fail";
            m_rampUpTimeFail.DefaultValue = false;
            m_rampUpTimeFail.Value = false;
            m_rampUpTimeFail.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;

            m_rampDownTimeFail = new BooleanParameter();
            m_rampDownTimeFail.Key = "PVT_RampDown_Fail";
            m_rampDownTimeFail.DefaultValue = false;
            m_rampDownTimeFail.Value = false;
            m_rampDownTimeFail.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;

            m_offPowerFail = new BooleanParameter();
            m_offPowerFail.Key = "PVT_OffPower_Fail";
            m_offPowerFail.DefaultValue = false;
            m_offPowerFail.Value = false;
            m_offPowerFail.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;


            _offPowerTime = new TimeParameter();
            _offPowerTime.CustomerVisible = true;
            _offPowerTime.DisabledErrorMessage = "";
            _offPowerTime.DisplayName = "";
            _offPowerTime.DynamicMax = null;
            _offPowerTime.DynamicMin = null;
            _offPowerTime.EntryQuantizer = null;
            _offPowerTime.FormatString = "{0:A3}s";
            _offPowerTime.Key = "";
            _offPowerTime.NanAllowed = true;
            _offPowerTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _offPowerTime.DefaultValue = Double.NaN;
            _offPowerTime.Value = _offPowerTime.DefaultValue;

            _minOffPower = new AmplitudeParameter();

            _minOffPower.NanAllowed = true;
            _minOffPower.Key = "PVT_MinOffPower";
            _minOffPower.DefaultValue = Double.NaN;
            _minOffPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            _minOffPower.Value = Double.NaN;
        }
        /// <summary>
        /// Assigns the final key of each parameter, typically prefixed "PVT_", and sets save/recall
        /// to None for most results.
        /// </summary>
        private void ConfigureComponent()
        {
            m_DisplayStartPoint.Key = "PVT_DisplayStartPoint";
            m_DisplayStartPoint.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_CaptureTime.Key = "PVT_CaptureTime";
            m_CaptureTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MaxPwrInLastAcqOrAutoAtten.Key = "PVT_MaxPwrInLastAcqOrAutoAtten";
            // This parameter keeps DevicePropertyNoRecall, unlike the other results re-typed in
            // this method.
            m_MaxPwrInLastAcqOrAutoAtten.SaveRecallType = Keysight.SA.Data.SaveRecallType.DevicePropertyNoRecall;
            m_NumOfSlotsInTrace.Key = "PVT_NumOfSlotsInTrace";
            m_NumOfSlotsInTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_MeanPower.Key = "PVT_MeanPower";
            m_MeanPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MeanPowerSecond.Key = "PVT_MeanPowerSecond";
            m_MeanPowerSecond.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_OffPower.Key = "PVT_OffPower";
            m_OffPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_OffPowerAfter.Key = "PVT_OffPowerAfter";
            m_OffPowerAfter.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_MaxPower.Key = "PVT_MaxPower";
            m_MaxPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_MinPower.Key = "PVT_MinPower";
            m_MinPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_BurstWidthTime.Key = "PVT_BurstWidthTime";
            m_BurstWidthTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            // The trigger difference and the ramp parameters below keep their SCPI queries from
            // initialization; only the key and save/recall type change here.
            m_TriggerDiffTime.Key = "PVT_TriggerDiff";
            m_TriggerDiffTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_RampUpTime.Key = "PVT_RampUp";
            m_RampUpTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_RampDownTime.Key = "PVT_RampDown";
            m_RampDownTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_TriggerTime.Key = "PVT_TriggerTime";
            m_TriggerTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 
           
            m_BurstStartTime.Key = "PVT_BurstStart";
            m_BurstStartTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_BurstStopTime.Key = "PVT_BurstStop";
            m_BurstStopTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_RampUpStartTime.Key = "PVT_RampUpStart";
            m_RampUpStartTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_RampUpStopTime.Key = "PVT_RampUpStop";
            m_RampUpStopTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_RampDownStartTime.Key = "PVT_RampDownStart";
            m_RampDownStartTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None; 

            m_RampDownStopTime.Key = "PVT_RampDownStop";
            m_RampDownStopTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // _minOffPower is not re-keyed here; its "PVT_MinOffPower" key comes from
            // initialization.
            _offPowerTime.Key = "PVT_OffPowerTime";
            _offPowerTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
        }

    }
}
