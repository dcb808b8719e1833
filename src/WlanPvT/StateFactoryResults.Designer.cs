#region Using directives

using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.MAC.PhysicsEnums;

#endregion

namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class StateFactoryResults : StateFactoryBase
    {
        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFFilterShape;
        private IIntParameter m_DisplayStartPoint;
        private ITimeParameter m_CaptureTime;
        private IAmplitudeParameter m_MaxPwrInLastAcqOrAutoAtten;
        private IIntParameter m_NumOfSlotsInTrace;
        private IAmplitudeParameter m_MeanPower;
        private IAmplitudeParameter m_OffPower;
        private IAmplitudeParameter m_MaxPower;
        private IAmplitudeParameter m_MinPower;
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
        private IAmplitudeParameter m_PowerOnStartLevel;
        private IAmplitudeParameter m_PowerOnStopLevel;
        private IAmplitudeParameter m_PowerDownStartLevel;
        private IAmplitudeParameter m_PowerDownStopLevel;

        public StateFactoryResults(IDataDictionary data)
            : base("ResultsStateFactory")
        {
            InitializeComponent();
            ConfigureComponent();
        }
        
        private void InitializeComponent()
        {
            this.m_IFBW = new FrequencyParameter();
            this.m_IFFilterShape = new EnumParameter<RBWType>(false, null);
            this.m_DisplayStartPoint = new IntParameter();
            this.m_CaptureTime = new TimeParameter();
            this.m_MaxPwrInLastAcqOrAutoAtten = new AmplitudeParameter();
            this.m_NumOfSlotsInTrace = new IntParameter();
            this.m_MeanPower = new AmplitudeParameter();
            this.m_OffPower = new AmplitudeParameter();
            this.m_MaxPower = new AmplitudeParameter();
            this.m_MinPower = new AmplitudeParameter();
            this.m_BurstWidthTime = new TimeParameter();
            this.m_TriggerDiffTime = new TimeParameter();
            this.m_RampUpTime = new TimeParameter();
            this.m_RampDownTime = new TimeParameter();
            this.m_TriggerTime = new TimeParameter();
            this.m_BurstStartTime = new TimeParameter();
            this.m_BurstStopTime = new TimeParameter();
            this.m_RampUpStartTime = new TimeParameter();
            this.m_RampUpStopTime = new TimeParameter();
            this.m_RampDownStartTime = new TimeParameter();
            this.m_RampDownStopTime = new TimeParameter();
            this.m_PowerOnStartLevel = new AmplitudeParameter();
            this.m_PowerOnStopLevel = new AmplitudeParameter();
            this.m_PowerDownStartLevel = new AmplitudeParameter();
            this.m_PowerDownStopLevel = new AmplitudeParameter();
            // 
            // m_IFBW
            // 
            this.m_IFBW.CustomerVisible = true;
            this.m_IFBW.DisabledErrorMessage = "";
            this.m_IFBW.DisplayName = "";
            this.m_IFBW.DynamicMax = null;
            this.m_IFBW.DynamicMin = null;
            this.m_IFBW.EntryQuantizer = null;
            this.m_IFBW.FormatString = "{0:A5}Hz";
            this.m_IFBW.FormattedValue = "0.0000 Hz";
            this.m_IFBW.Key = "freq";
            this.m_IFBW.NanAllowed = false;
            this.m_IFBW.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_IFBW, null);
            this._scpiExtender.SetScpiQuery(this.m_IFBW, null);
            // 
            // m_CaptureTime
            // 
            this.m_CaptureTime.CustomerVisible = false;
            this.m_CaptureTime.DisabledErrorMessage = "";
            this.m_CaptureTime.DisplayName = "";
            this.m_CaptureTime.DynamicMax = null;
            this.m_CaptureTime.DynamicMin = null;
            this.m_CaptureTime.EntryQuantizer = null;
            this.m_CaptureTime.FormatString = "{0:A3}s";
            this.m_CaptureTime.FormattedValue = "0.00 s";
            this.m_CaptureTime.Key = "";
            this.m_CaptureTime.NanAllowed = false;
            this.m_CaptureTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_CaptureTime, null);
            this._scpiExtender.SetScpiQuery(this.m_CaptureTime, null);
            // 
            // m_MaxPwrInLastAcqOrAutoAtten
            // 
            this.m_MaxPwrInLastAcqOrAutoAtten.CustomerVisible = false;
            this.m_MaxPwrInLastAcqOrAutoAtten.DefaultValue = -999;
            this.m_MaxPwrInLastAcqOrAutoAtten.DisabledErrorMessage = "";
            this.m_MaxPwrInLastAcqOrAutoAtten.DisplayName = "MaxPwrInLastAcqOrAutoAtten";
            this.m_MaxPwrInLastAcqOrAutoAtten.DynamicMax = null;
            this.m_MaxPwrInLastAcqOrAutoAtten.DynamicMin = null;
            this.m_MaxPwrInLastAcqOrAutoAtten.EntryQuantizer = null;
            this.m_MaxPwrInLastAcqOrAutoAtten.FormatString = "{0:A5}dBm";
            this.m_MaxPwrInLastAcqOrAutoAtten.FormattedValue = "-999.00 dBm";
            this.m_MaxPwrInLastAcqOrAutoAtten.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_MaxPwrInLastAcqOrAutoAtten.Key = "";
            this.m_MaxPwrInLastAcqOrAutoAtten.MaxValue = 999;
            this.m_MaxPwrInLastAcqOrAutoAtten.MinValue = -999;
            this.m_MaxPwrInLastAcqOrAutoAtten.NanAllowed = false;
            this.m_MaxPwrInLastAcqOrAutoAtten.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_MaxPwrInLastAcqOrAutoAtten, null);
            this._scpiExtender.SetScpiQuery(this.m_MaxPwrInLastAcqOrAutoAtten, null);
            this.m_MaxPwrInLastAcqOrAutoAtten.Value = -999;
            // 
            // m_DisplayStartPoint
            // 
            this.m_DisplayStartPoint.CustomerVisible = true;
            this.m_DisplayStartPoint.DisabledErrorMessage = "";
            this.m_DisplayStartPoint.DisplayName = "";
            this.m_DisplayStartPoint.EntryQuantizer = null;
            this.m_DisplayStartPoint.FormatString = "{0:D}";
            this.m_DisplayStartPoint.FormattedValue = "0";
            this.m_DisplayStartPoint.Key = "";
            this.m_DisplayStartPoint.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_DisplayStartPoint, null);
            this._scpiExtender.SetScpiQuery(this.m_DisplayStartPoint, null);
            // 
            // m_NumOfSlotsInTrace
            // 
            this.m_NumOfSlotsInTrace.CustomerVisible = true;
            this.m_NumOfSlotsInTrace.DisabledErrorMessage = "";
            this.m_NumOfSlotsInTrace.DisplayName = "";
            this.m_NumOfSlotsInTrace.EntryQuantizer = null;
            this.m_NumOfSlotsInTrace.FormatString = "{0:D}";
            this.m_NumOfSlotsInTrace.FormattedValue = "0";
            this.m_NumOfSlotsInTrace.Key = "";
            this.m_NumOfSlotsInTrace.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_NumOfSlotsInTrace, null);
            this._scpiExtender.SetScpiQuery(this.m_NumOfSlotsInTrace, null);
            // 
            // m_MeanPower
            // 
            this.m_MeanPower.CustomerVisible = true;
            this.m_MeanPower.DefaultValue = -999;
            this.m_MeanPower.DisabledErrorMessage = "";
            this.m_MeanPower.DisplayName = "";
            this.m_MeanPower.DynamicMax = null;
            this.m_MeanPower.DynamicMin = null;
            this.m_MeanPower.EntryQuantizer = null;
            this.m_MeanPower.FormatString = "{0:A5}dBm";
            this.m_MeanPower.FormattedValue = "-999.00 dBm";
            this.m_MeanPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_MeanPower.Key = "";
            this.m_MeanPower.MaxValue = 999;
            this.m_MeanPower.MinValue = -999;
            this.m_MeanPower.NanAllowed = true;
            this.m_MeanPower.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_MeanPower, null);
            this._scpiExtender.SetScpiQuery(this.m_MeanPower, null);
            this.m_MeanPower.Value = this.m_MeanPower.DefaultValue;
            // 
            // m_OffPower
            // 
            this.m_OffPower.CustomerVisible = true;
            this.m_OffPower.DefaultValue = -999;
            this.m_OffPower.DisabledErrorMessage = "";
            this.m_OffPower.DisplayName = "r";
            this.m_OffPower.DynamicMax = null;
            this.m_OffPower.DynamicMin = null;
            this.m_OffPower.EntryQuantizer = null;
            this.m_OffPower.FormatString = "{0:A5}dBm";
            this.m_OffPower.FormattedValue = "-999.00 dBm";
            this.m_OffPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_OffPower.Key = "";
            this.m_OffPower.MaxValue = 999;
            this.m_OffPower.MinValue = -999;
            this.m_OffPower.NanAllowed = true;
            this.m_OffPower.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_OffPower, null);
            this._scpiExtender.SetScpiQuery(this.m_OffPower, null);
            this.m_OffPower.Value = this.m_OffPower.DefaultValue;
            // 
            // m_MaxPower
            // 
            this.m_MaxPower.CustomerVisible = true;
            this.m_MaxPower.DefaultValue = -999;
            this.m_MaxPower.DisabledErrorMessage = "";
            this.m_MaxPower.DisplayName = "r";
            this.m_MaxPower.DynamicMax = null;
            this.m_MaxPower.DynamicMin = null;
            this.m_MaxPower.EntryQuantizer = null;
            this.m_MaxPower.FormatString = "{0:A5}dBm";
            this.m_MaxPower.FormattedValue = "-999.00 dBm";
            this.m_MaxPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_MaxPower.Key = "";
            this.m_MaxPower.MaxValue = 999;
            this.m_MaxPower.MinValue = -999;
            this.m_MaxPower.NanAllowed = true;
            this.m_MaxPower.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_MaxPower, null);
            this._scpiExtender.SetScpiQuery(this.m_MaxPower, null);
            this.m_MaxPower.Value = this.m_MaxPower.DefaultValue;
            // 
            // m_MinPower
            // 
            this.m_MinPower.CustomerVisible = true;
            this.m_MinPower.DefaultValue = -999;
            this.m_MinPower.DisabledErrorMessage = "";
            this.m_MinPower.DisplayName = "r";
            this.m_MinPower.DynamicMax = null;
            this.m_MinPower.DynamicMin = null;
            this.m_MinPower.EntryQuantizer = null;
            this.m_MinPower.FormatString = "{0:A5}dBm";
            this.m_MinPower.FormattedValue = "-999.00 dBm";
            this.m_MinPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_MinPower.Key = "";
            this.m_MinPower.MaxValue = 999;
            this.m_MinPower.MinValue = -999;
            this.m_MinPower.NanAllowed = true;
            this.m_MinPower.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_MinPower, null);
            this._scpiExtender.SetScpiQuery(this.m_MinPower, null);
            this.m_MinPower.Value = this.m_MinPower.DefaultValue;
            // 
            // m_BurstWidthTime
            // 
            this.m_BurstWidthTime.CustomerVisible = true;
            this.m_BurstWidthTime.DisabledErrorMessage = "";
            this.m_BurstWidthTime.DisplayName = "";
            this.m_BurstWidthTime.DynamicMax = null;
            this.m_BurstWidthTime.DynamicMin = null;
            this.m_BurstWidthTime.EntryQuantizer = null;
            this.m_BurstWidthTime.FormatString = "{0:A3}s";
            this.m_BurstWidthTime.FormattedValue = "0.00 s";
            this.m_BurstWidthTime.Key = "";
            this.m_BurstWidthTime.NanAllowed = true;
            this.m_BurstWidthTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_BurstWidthTime, null);
            this._scpiExtender.SetScpiQuery(this.m_BurstWidthTime, null);
            this.m_BurstWidthTime.DefaultValue = -999;
            this.m_BurstWidthTime.Value = this.m_BurstWidthTime.DefaultValue;
            // 
            // m_TriggerDiffTime
            // 
            this.m_TriggerDiffTime.CustomerVisible = true;
            this.m_TriggerDiffTime.DisabledErrorMessage = "";
            this.m_TriggerDiffTime.DisplayName = "";
            this.m_TriggerDiffTime.DynamicMax = null;
            this.m_TriggerDiffTime.DynamicMin = null;
            this.m_TriggerDiffTime.EntryQuantizer = null;
            this.m_TriggerDiffTime.FormatString = "{0:A3}s";
            this.m_TriggerDiffTime.FormattedValue = "0.00 s";
            this.m_TriggerDiffTime.Key = "";
            this.m_TriggerDiffTime.NanAllowed = true;
            this.m_TriggerDiffTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_TriggerDiffTime, ":DIAGnostic:PVTime:TRIGger:DIFFerence");
            this.m_TriggerDiffTime.DefaultValue = -999;
            this.m_TriggerDiffTime.Value = this.m_TriggerDiffTime.DefaultValue;
            // 
            // m_RampUpTime
            // 
            this.m_RampUpTime.CustomerVisible = true;
            this.m_RampUpTime.DisabledErrorMessage = "";
            this.m_RampUpTime.DisplayName = "";
            this.m_RampUpTime.DynamicMax = null;
            this.m_RampUpTime.DynamicMin = null;
            this.m_RampUpTime.EntryQuantizer = null;
            this.m_RampUpTime.FormatString = "{0:A3}s";
            this.m_RampUpTime.FormattedValue = "0.00 s";
            this.m_RampUpTime.Key = "";
            this.m_RampUpTime.NanAllowed = true;
            this.m_RampUpTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_RampUpTime, ":DIAGnostic:PVTime:RAMP:UP:TIMe");
            this.m_RampUpTime.DefaultValue = -999;
            this.m_RampUpTime.Value = this.m_RampUpTime.DefaultValue;
            // 
            // m_RampDownTime
            // 
            this.m_RampDownTime.CustomerVisible = true;
            this.m_RampDownTime.DisabledErrorMessage = "";
            this.m_RampDownTime.DisplayName = "";
            this.m_RampDownTime.DynamicMax = null;
            this.m_RampDownTime.DynamicMin = null;
            this.m_RampDownTime.EntryQuantizer = null;
            this.m_RampDownTime.FormatString = "{0:A3}s";
            this.m_RampDownTime.FormattedValue = "0.00 s";
            this.m_RampDownTime.Key = "";
            this.m_RampDownTime.NanAllowed = true;
            this.m_RampDownTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_RampDownTime, ":DIAGnostic:PVTime:RAMP:DOWN:TIMe");
            this.m_RampDownTime.DefaultValue = -999;
            this.m_RampDownTime.Value = this.m_RampDownTime.DefaultValue;
            // 
            // m_TriggerTime
            // 
            this.m_TriggerTime.CustomerVisible = true;
            this.m_TriggerTime.DisabledErrorMessage = "";
            this.m_TriggerTime.DisplayName = "";
            this.m_TriggerTime.DynamicMax = null;
            this.m_TriggerTime.DynamicMin = null;
            this.m_TriggerTime.EntryQuantizer = null;
            this.m_TriggerTime.FormatString = "{0:A3}s";
            this.m_TriggerTime.FormattedValue = "0.00 s";
            this.m_TriggerTime.Key = "";
            this.m_TriggerTime.NanAllowed = false;
            this.m_TriggerTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_TriggerTime, null);
            this._scpiExtender.SetScpiQuery(this.m_TriggerTime, null);
            this.m_TriggerTime.DefaultValue = -999;
            this.m_TriggerTime.Value = this.m_TriggerTime.DefaultValue;
            // 
            // m_BurstStartTime
            // 
            this.m_BurstStartTime.CustomerVisible = true;
            this.m_BurstStartTime.DisabledErrorMessage = "";
            this.m_BurstStartTime.DisplayName = "";
            this.m_BurstStartTime.DynamicMax = null;
            this.m_BurstStartTime.DynamicMin = null;
            this.m_BurstStartTime.EntryQuantizer = null;
            this.m_BurstStartTime.FormatString = "{0:A3}s";
            this.m_BurstStartTime.FormattedValue = "0.00 s";
            this.m_BurstStartTime.Key = "";
            this.m_BurstStartTime.NanAllowed = false;
            this.m_BurstStartTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_BurstStartTime, null);
            this._scpiExtender.SetScpiQuery(this.m_BurstStartTime, null);
            this.m_BurstStartTime.DefaultValue = -999;
            this.m_BurstStartTime.Value = this.m_BurstStartTime.DefaultValue;
            // 
            // m_BurstStopTime
            // 
            this.m_BurstStopTime.CustomerVisible = true;
            this.m_BurstStopTime.DisabledErrorMessage = "";
            this.m_BurstStopTime.DisplayName = "";
            this.m_BurstStopTime.DynamicMax = null;
            this.m_BurstStopTime.DynamicMin = null;
            this.m_BurstStopTime.EntryQuantizer = null;
            this.m_BurstStopTime.FormatString = "{0:A3}s";
            this.m_BurstStopTime.FormattedValue = "0.00 s";
            this.m_BurstStopTime.Key = "";
            this.m_BurstStopTime.NanAllowed = false;
            this.m_BurstStopTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_BurstStopTime, null);
            this._scpiExtender.SetScpiQuery(this.m_BurstStopTime, null);
            this.m_BurstStopTime.DefaultValue = -999;
            this.m_BurstStopTime.Value = this.m_BurstStopTime.DefaultValue;
            // 
            // m_RampUpStartTime
            // 
            this.m_RampUpStartTime.CustomerVisible = true;
            this.m_RampUpStartTime.DisabledErrorMessage = "";
            this.m_RampUpStartTime.DisplayName = "";
            this.m_RampUpStartTime.DynamicMax = null;
            this.m_RampUpStartTime.DynamicMin = null;
            this.m_RampUpStartTime.EntryQuantizer = null;
            this.m_RampUpStartTime.FormatString = "{0:A3}s";
            this.m_RampUpStartTime.FormattedValue = "0.00 s";
            this.m_RampUpStartTime.Key = "";
            this.m_RampUpStartTime.NanAllowed = false;
            this.m_RampUpStartTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_RampUpStartTime, ":DIAGnostic:PVTime:RAMP:UP:STARt");
            this.m_RampUpStartTime.DefaultValue = -999;
            this.m_RampUpStartTime.Value = this.m_RampUpStartTime.DefaultValue;
            // 
            // m_RampUpStopTime
            // 
            this.m_RampUpStopTime.CustomerVisible = true;
            this.m_RampUpStopTime.DisabledErrorMessage = "";
            this.m_RampUpStopTime.DisplayName = "";
            this.m_RampUpStopTime.DynamicMax = null;
            this.m_RampUpStopTime.DynamicMin = null;
            this.m_RampUpStopTime.EntryQuantizer = null;
            this.m_RampUpStopTime.FormatString = "{0:A3}s";
            this.m_RampUpStopTime.FormattedValue = "0.00 s";
            this.m_RampUpStopTime.Key = "";
            this.m_RampUpStopTime.NanAllowed = false;
            this.m_RampUpStopTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_RampUpStopTime, ":DIAGnostic:PVTime:RAMP:UP:STOP");
            this.m_RampUpStopTime.DefaultValue = -999;
            this.m_RampUpStopTime.Value = this.m_RampUpStopTime.DefaultValue;
            // 
            // m_RampDownStartTime
            // 
            this.m_RampDownStartTime.CustomerVisible = true;
            this.m_RampDownStartTime.DisabledErrorMessage = "";
            this.m_RampDownStartTime.DisplayName = "";
            this.m_RampDownStartTime.DynamicMax = null;
            this.m_RampDownStartTime.DynamicMin = null;
            this.m_RampDownStartTime.EntryQuantizer = null;
            this.m_RampDownStartTime.FormatString = "{0:A3}s";
            this.m_RampDownStartTime.FormattedValue = "0.00 s";
            this.m_RampDownStartTime.Key = "";
            this.m_RampDownStartTime.NanAllowed = false;
            this.m_RampDownStartTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_RampDownStartTime, ":DIAGnostic:PVTime:RAMP:DOWN:STARt");
            this.m_RampDownStartTime.DefaultValue = -999;
            this.m_RampDownStartTime.Value = this.m_RampDownStartTime.DefaultValue;
            // 
            // m_RampDownStopTime
            // 
            this.m_RampDownStopTime.CustomerVisible = true;
            this.m_RampDownStopTime.DisabledErrorMessage = "";
            this.m_RampDownStopTime.DisplayName = "";
            this.m_RampDownStopTime.DynamicMax = null;
            this.m_RampDownStopTime.DynamicMin = null;
            this.m_RampDownStopTime.EntryQuantizer = null;
            this.m_RampDownStopTime.FormatString = "{0:A3}s";
            this.m_RampDownStopTime.FormattedValue = "0.00 s";
            this.m_RampDownStopTime.Key = "";
            this.m_RampDownStopTime.NanAllowed = false;
            this.m_RampDownStopTime.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiQuery(this.m_RampDownStopTime, ":DIAGnostic:PVTime:RAMP:DOWN:STOP");
            this.m_RampDownStopTime.DefaultValue = -999;
            this.m_RampDownStopTime.Value = this.m_RampDownStopTime.DefaultValue;
            // 
            // m_PowerOnStartLevel
            // 
            this.m_PowerOnStartLevel.CustomerVisible = true;
            this.m_PowerOnStartLevel.DefaultValue = -999;
            this.m_PowerOnStartLevel.DisabledErrorMessage = "";
            this.m_PowerOnStartLevel.DisplayName = "";
            this.m_PowerOnStartLevel.DynamicMax = null;
            this.m_PowerOnStartLevel.DynamicMin = null;
            this.m_PowerOnStartLevel.EntryQuantizer = null;
            this.m_PowerOnStartLevel.FormatString = "{0:A5}dBm";
            this.m_PowerOnStartLevel.FormattedValue = "-999.00 dBm";
            this.m_PowerOnStartLevel.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_PowerOnStartLevel.Key = "";
            this.m_PowerOnStartLevel.MaxValue = 999;
            this.m_PowerOnStartLevel.MinValue = -999;
            this.m_PowerOnStartLevel.NanAllowed = true;
            this.m_PowerOnStartLevel.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_PowerOnStartLevel, null);
            this._scpiExtender.SetScpiQuery(this.m_PowerOnStartLevel, null);
            this.m_PowerOnStartLevel.Value = this.m_PowerOnStartLevel.DefaultValue;
            // 
            // m_PowerOnStopLevel
            // 
            this.m_PowerOnStopLevel.CustomerVisible = true;
            this.m_PowerOnStopLevel.DefaultValue = -999;
            this.m_PowerOnStopLevel.DisabledErrorMessage = "";
            this.m_PowerOnStopLevel.DisplayName = "";
            this.m_PowerOnStopLevel.DynamicMax = null;
            this.m_PowerOnStopLevel.DynamicMin = null;
            this.m_PowerOnStopLevel.EntryQuantizer = null;
            this.m_PowerOnStopLevel.FormatString = "{0:A5}dBm";
            this.m_PowerOnStopLevel.FormattedValue = "-999.00 dBm";
            this.m_PowerOnStopLevel.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_PowerOnStopLevel.Key = "";
            this.m_PowerOnStopLevel.MaxValue = 999;
            this.m_PowerOnStopLevel.MinValue = -999;
            this.m_PowerOnStopLevel.NanAllowed = true;
            this.m_PowerOnStopLevel.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_PowerOnStopLevel, null);
            this._scpiExtender.SetScpiQuery(this.m_PowerOnStopLevel, null);
            this.m_PowerOnStopLevel.Value = this.m_PowerOnStopLevel.DefaultValue;
            // 
            // m_PowerDownStartLevel
            // 
            this.m_PowerDownStartLevel.CustomerVisible = true;
            this.m_PowerDownStartLevel.DefaultValue = -999;
            this.m_PowerDownStartLevel.DisabledErrorMessage = "";
            this.m_PowerDownStartLevel.DisplayName = "";
            this.m_PowerDownStartLevel.DynamicMax = null;
            this.m_PowerDownStartLevel.DynamicMin = null;
            this.m_PowerDownStartLevel.EntryQuantizer = null;
            this.m_PowerDownStartLevel.FormatString = "{0:A5}dBm";
            this.m_PowerDownStartLevel.FormattedValue = "-999.00 dBm";
            this.m_PowerDownStartLevel.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_PowerDownStartLevel.Key = "";
            this.m_PowerDownStartLevel.MaxValue = 999;
            this.m_PowerDownStartLevel.MinValue = -999;
            this.m_PowerDownStartLevel.NanAllowed = true;
            this.m_PowerDownStartLevel.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_PowerDownStartLevel, null);
            this._scpiExtender.SetScpiQuery(this.m_PowerDownStartLevel, null);
            this.m_PowerDownStartLevel.Value = this.m_PowerDownStartLevel.DefaultValue;
            // 
            // m_PowerDownStopLevel
            // 
            this.m_PowerDownStopLevel.CustomerVisible = true;
            this.m_PowerDownStopLevel.DefaultValue = -999;
            this.m_PowerDownStopLevel.DisabledErrorMessage = "";
            this.m_PowerDownStopLevel.DisplayName = "";
            this.m_PowerDownStopLevel.DynamicMax = null;
            this.m_PowerDownStopLevel.DynamicMin = null;
            this.m_PowerDownStopLevel.EntryQuantizer = null;
            this.m_PowerDownStopLevel.FormatString = "{0:A5}dBm";
            this.m_PowerDownStopLevel.FormattedValue = "-999.00 dBm";
            this.m_PowerDownStopLevel.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_PowerDownStopLevel.Key = "";
            this.m_PowerDownStopLevel.MaxValue = 999;
            this.m_PowerDownStopLevel.MinValue = -999;
            this.m_PowerDownStopLevel.NanAllowed = true;
            this.m_PowerDownStopLevel.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.None;
            this._scpiExtender.SetScpiCommand(this.m_PowerDownStopLevel, null);
            this._scpiExtender.SetScpiQuery(this.m_PowerDownStopLevel, null);
            this.m_PowerDownStopLevel.Value = this.m_PowerDownStopLevel.DefaultValue;
        }
        
        private void ConfigureComponent()
        {
            this.m_IFBW.Key = "PVT_InfoBwResult";
            this.m_IFBW.SaveRecallType = SettingSaveRecallType.None;
            this.m_DisplayStartPoint.Key = "PVT_DisplayStartPoint";
            this.m_DisplayStartPoint.SaveRecallType = SettingSaveRecallType.None;
            this.m_CaptureTime.Key = "PVT_CaptureTime";
            this.m_CaptureTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_MaxPwrInLastAcqOrAutoAtten.Key = "PVT_MaxPwrInLastAcqOrAutoAtten";
            this.m_MaxPwrInLastAcqOrAutoAtten.SaveRecallType = SettingSaveRecallType.None;
            this.m_NumOfSlotsInTrace.Key = "PVT_NumOfSlotsInTrace";
            this.m_NumOfSlotsInTrace.SaveRecallType = SettingSaveRecallType.None;
            this.m_MeanPower.Key = "PVT_MeanPower";
            this.m_MeanPower.SaveRecallType = SettingSaveRecallType.None;
            this.m_OffPower.Key = "PVT_OffPower";
            this.m_OffPower.SaveRecallType = SettingSaveRecallType.None;
            this.m_MaxPower.Key = "PVT_MaxPower";
            this.m_MaxPower.SaveRecallType = SettingSaveRecallType.None;
            this.m_MinPower.Key = "PVT_MinPower";
            this.m_MinPower.SaveRecallType = SettingSaveRecallType.None;
            this.m_BurstWidthTime.Key = "PVT_BurstWidthTime";
            this.m_BurstWidthTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_TriggerDiffTime.Key = "PVT_TriggerDiff";
            this.m_TriggerDiffTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_RampUpTime.Key = "PVT_RampUp";
            this.m_RampUpTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_RampDownTime.Key = "PVT_RampDown";
            this.m_RampDownTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_TriggerTime.Key = "PVT_TriggerTime";
            this.m_TriggerTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_BurstStartTime.Key = "PVT_BurstStart";
            this.m_BurstStartTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_BurstStopTime.Key = "PVT_BurstStop";
            this.m_BurstStopTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_RampUpStartTime.Key = "PVT_RampUpStart";
            this.m_RampUpStartTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_RampUpStopTime.Key = "PVT_RampUpStop";
            this.m_RampUpStopTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_RampDownStartTime.Key = "PVT_RampDownStart";
            this.m_RampDownStartTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_RampDownStopTime.Key = "PVT_RampDownStop";
            this.m_RampDownStopTime.SaveRecallType = SettingSaveRecallType.None;
            this.m_PowerOnStartLevel.Key = "PVT_PowerOnStartLevel";
            this.m_PowerOnStartLevel.SaveRecallType = SettingSaveRecallType.None;
            this.m_PowerOnStopLevel.Key = "PVT_PowerOnStopLevel";
            this.m_PowerOnStopLevel.SaveRecallType = SettingSaveRecallType.None;
            this.m_PowerDownStartLevel.Key = "PVT_PowerDownStartLevel";
            this.m_PowerDownStartLevel.SaveRecallType = SettingSaveRecallType.None;
            this.m_PowerDownStopLevel.Key = "PVT_PowerDownStopLevel";
            this.m_PowerDownStopLevel.SaveRecallType = SettingSaveRecallType.None;
        }
    }
}
