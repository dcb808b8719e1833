/*
 * Builds the parameter objects for power-versus-time results and the settings around them, and
 * registers them as a state factory named ResultsStateFactory. The constructor first creates and
 * configures each object in InitializeComponent: format, limits, default value and SCPI binding.
 * It then calls ConfigureComponent, which gives every object except m_ifbw its PVT_ key. Every
 * object is marked SaveRecallTypes.Setting, and the amplitude and time results start at -999 until
 * something writes them.
 */
using System.Windows.Forms;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Its fields are assigned only in InitializeComponent, so they stay null until the constructor
    /// has run it.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryResults : StateFactoryBase
    {
        /// <summary>
        /// Customer-visible frequency parameter keyed "freq" in InitializeComponent;
        /// ConfigureComponent leaves that key unchanged, and no default value is set for it.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_ifbw;
        /// <summary>
        /// Integer parameters formatted with {0:D} and shown as "0" initially; no default or limits
        /// are set for them here.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_displayStartPoint;
        /// <summary>
        /// Hidden time parameter formatted as seconds; unlike the time results below, it gets no
        /// -999 default.
        /// </summary>
        private Keysight.SA.Data.ITimeParameter m_captureTime;
        /// <summary>
        /// dBm parameter limited to -999..999 with default and starting value -999; it is hidden
        /// from the customer, unlike the four power results.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_maxPwrInLastAcqOrAutoAtten;
        private Keysight.SA.Data.IIntParameter m_numOfSlotsInTrace;
        /// <summary>
        /// Mean, off, max and min power share one setup: dBm, range -999..999, NaN not allowed,
        /// default and starting value -999.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_meanPower;
        private Keysight.SA.Data.IAmplitudeParameter m_offPower;
        private Keysight.SA.Data.IAmplitudeParameter m_maxPower;
        private Keysight.SA.Data.IAmplitudeParameter m_minPower;
        /// <summary>
        /// Time results with default and starting value -999 and no min or max set. Seven of them
        /// get only a SCPI query under :DIAGnostic:PVTime and no command; the rest have both set to
        /// null.
        /// </summary>
        private Keysight.SA.Data.ITimeParameter m_burstWidthTime;
        private Keysight.SA.Data.ITimeParameter m_triggerDiffTime;
        private Keysight.SA.Data.ITimeParameter m_rampUpTime;
        private Keysight.SA.Data.ITimeParameter m_rampDownTime;
        private Keysight.SA.Data.ITimeParameter m_triggerTime;
        private Keysight.SA.Data.ITimeParameter m_burstStartTime;
        private Keysight.SA.Data.ITimeParameter m_burstStopTime;
        private Keysight.SA.Data.ITimeParameter m_rampUpStartTime;
        private Keysight.SA.Data.ITimeParameter m_rampUpStopTime;
        private Keysight.SA.Data.ITimeParameter m_rampDownStartTime;
        private Keysight.SA.Data.ITimeParameter m_rampDownStopTime;

        public StateFactoryResults(BriroDor.InstInterfaces.IDataDictionary data)
            : base("ResultsStateFactory")
        {
            // Must run first: it creates every field that ConfigureComponent dereferences, so
            // swapping the two calls throws NullReferenceException.
            InitializeComponent();
            ConfigureComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates all twenty objects before configuring any of them. For double-valued results,
        /// DefaultValue is assigned before Value is copied from it, so each starts at -999.
        /// FormattedValue is set as literal text, for example "-999.00 dBm" or "0.00 s", and is not
        /// derived from Value here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ifbw = new Keysight.SA.Data.FrequencyParameter(); 
            this.m_displayStartPoint = new Keysight.SA.Data.IntParameter(); 
            this.m_captureTime = new Keysight.SA.Data.TimeParameter(); 
            this.m_maxPwrInLastAcqOrAutoAtten = new Keysight.SA.Data.AmplitudeParameter(); 
            this.m_numOfSlotsInTrace = new Keysight.SA.Data.IntParameter(); 
            this.m_meanPower = new Keysight.SA.Data.AmplitudeParameter();
            this.m_offPower = new Keysight.SA.Data.AmplitudeParameter();
            this.m_maxPower = new Keysight.SA.Data.AmplitudeParameter();
            this.m_minPower = new Keysight.SA.Data.AmplitudeParameter();
            this.m_burstWidthTime = new Keysight.SA.Data.TimeParameter();
            this.m_triggerDiffTime = new Keysight.SA.Data.TimeParameter();
            this.m_rampUpTime = new Keysight.SA.Data.TimeParameter();
            this.m_rampDownTime = new Keysight.SA.Data.TimeParameter();
            this.m_triggerTime = new Keysight.SA.Data.TimeParameter();
            this.m_burstStartTime = new Keysight.SA.Data.TimeParameter();
            this.m_burstStopTime = new Keysight.SA.Data.TimeParameter();
            this.m_rampUpStartTime = new Keysight.SA.Data.TimeParameter();
            this.m_rampUpStopTime = new Keysight.SA.Data.TimeParameter();
            this.m_rampDownStartTime = new Keysight.SA.Data.TimeParameter();
            this.m_rampDownStopTime = new Keysight.SA.Data.TimeParameter();

            // 
            // m_ifbw 
            // 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_ifbw)).CustomerVisible = true; 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_ifbw)).DisabledErrorMessage = ""; 
            ((Keysight.SA.Data.IDataObject)(this.m_ifbw)).DisplayName = ""; 
            ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_ifbw)).DynamicMax = null; 
            ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_ifbw)).DynamicMin = null; 
            ((Keysight.SA.Data.INumericParameter)(this.m_ifbw)).EntryQuantizer = null; 
            ((Keysight.SA.Data.IDataObject)(this.m_ifbw)).FormatString = "{0:A5}Hz"; 
            ((Keysight.SA.Data.IParameter)(this.m_ifbw)).FormattedValue = "0.0000 Hz"; 
            ((Keysight.SA.Data.ISetting)(this.m_ifbw)).Key = "freq"; 
            ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_ifbw)).NanAllowed = false; 
            ((Keysight.SA.Data.ISetting)(this.m_ifbw)).SaveRecallType = Data.SaveRecallTypes.Setting; 
            _scpiExtender.SetScpiCommand(this.m_ifbw, null); 
            _scpiExtender.SetScpiQuery(this.m_ifbw, null); 
            // 
            // m_captureTime 
            // 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_captureTime)).CustomerVisible = false; 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_captureTime)).DisabledErrorMessage = ""; 
            ((Keysight.SA.Data.IDataObject)(this.m_captureTime)).DisplayName = ""; 
            ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_captureTime)).DynamicMax = null; 
            ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_captureTime)).DynamicMin = null; 
            ((Keysight.SA.Data.INumericParameter)(this.m_captureTime)).EntryQuantizer = null; 
            ((Keysight.SA.Data.IDataObject)(this.m_captureTime)).FormatString = "{0:A3}s"; 
            ((Keysight.SA.Data.IParameter)(this.m_captureTime)).FormattedValue = "0.00 s"; 
            ((Keysight.SA.Data.ISetting)(this.m_captureTime)).Key = ""; 
            ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_captureTime)).NanAllowed = false; 
            ((Keysight.SA.Data.ISetting)(this.m_captureTime)).SaveRecallType = Data.SaveRecallTypes.Setting; 
            _scpiExtender.SetScpiCommand(this.m_captureTime, null); 
            _scpiExtender.SetScpiQuery(this.m_captureTime, null);
            // 
            // m_maxPwrInLastAcqOrAutoAtten 
            // 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_maxPwrInLastAcqOrAutoAtten)).CustomerVisible = false; 
            ((Keysight.SA.Data.IParameter<double>)(this.m_maxPwrInLastAcqOrAutoAtten)).DefaultValue = -999d; 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_maxPwrInLastAcqOrAutoAtten)).DisabledErrorMessage = ""; 
            ((Keysight.SA.Data.IDataObject)(this.m_maxPwrInLastAcqOrAutoAtten)).DisplayName = "MaxPwrInLastAcqOrAutoAtten"; 
            ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_maxPwrInLastAcqOrAutoAtten)).DynamicMax = null; 
            ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_maxPwrInLastAcqOrAutoAtten)).DynamicMin = null; 
            ((Keysight.SA.Data.INumericParameter)(this.m_maxPwrInLastAcqOrAutoAtten)).EntryQuantizer = null; 
            ((Keysight.SA.Data.IDataObject)(this.m_maxPwrInLastAcqOrAutoAtten)).FormatString = "{0:A5}dBm"; 
            ((Keysight.SA.Data.IParameter)(this.m_maxPwrInLastAcqOrAutoAtten)).FormattedValue = "-999.00 dBm"; 
            ((Keysight.SA.Data.IAmplitudeBaseParameter)(this.m_maxPwrInLastAcqOrAutoAtten)).InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm; 
            ((Keysight.SA.Data.ISetting)(this.m_maxPwrInLastAcqOrAutoAtten)).Key = ""; 
            ((Keysight.SA.Data.INumericParameter<double>)(this.m_maxPwrInLastAcqOrAutoAtten)).MaxValue = 999d; 
            ((Keysight.SA.Data.INumericParameter<double>)(this.m_maxPwrInLastAcqOrAutoAtten)).MinValue = -999d; 
            ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_maxPwrInLastAcqOrAutoAtten)).NanAllowed = false; 
            ((Keysight.SA.Data.ISetting)(this.m_maxPwrInLastAcqOrAutoAtten)).SaveRecallType = Data.SaveRecallTypes.Setting; 
            _scpiExtender.SetScpiCommand(this.m_maxPwrInLastAcqOrAutoAtten, null); 
            _scpiExtender.SetScpiQuery(this.m_maxPwrInLastAcqOrAutoAtten, null); 
            ((Keysight.SA.Data.IParameter<double>)(this.m_maxPwrInLastAcqOrAutoAtten)).Value = -999d;
            // 
            // m_displayStartPoint 
            // 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_displayStartPoint)).CustomerVisible = true; 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_displayStartPoint)).DisabledErrorMessage = ""; 
            ((Keysight.SA.Data.IDataObject)(this.m_displayStartPoint)).DisplayName = ""; 
            ((Keysight.SA.Data.INumericParameter)(this.m_displayStartPoint)).EntryQuantizer = null; 
            ((Keysight.SA.Data.IDataObject)(this.m_displayStartPoint)).FormatString = "{0:D}"; 
            ((Keysight.SA.Data.IParameter)(this.m_displayStartPoint)).FormattedValue = "0"; 
            ((Keysight.SA.Data.ISetting)(this.m_displayStartPoint)).Key = "";
            ((Keysight.SA.Data.ISetting)(this.m_displayStartPoint)).SaveRecallType = Data.SaveRecallTypes.Setting; 
            _scpiExtender.SetScpiCommand(this.m_displayStartPoint, null); 
            _scpiExtender.SetScpiQuery(this.m_displayStartPoint, null); 
            // 
            // m_numOfSlotsInTrace 
            // 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_numOfSlotsInTrace)).CustomerVisible = true; 
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_numOfSlotsInTrace)).DisabledErrorMessage = ""; 
            ((Keysight.SA.Data.IDataObject)(this.m_numOfSlotsInTrace)).DisplayName = ""; 
            ((Keysight.SA.Data.INumericParameter)(this.m_numOfSlotsInTrace)).EntryQuantizer = null; 
            ((Keysight.SA.Data.IDataObject)(this.m_numOfSlotsInTrace)).FormatString = "{0:D}"; 
            ((Keysight.SA.Data.IParameter)(this.m_numOfSlotsInTrace)).FormattedValue = "0"; 
            ((Keysight.SA.Data.ISetting)(this.m_numOfSlotsInTrace)).Key = "";
            ((Keysight.SA.Data.ISetting)(this.m_numOfSlotsInTrace)).SaveRecallType = Data.SaveRecallTypes.Setting; 
            _scpiExtender.SetScpiCommand(this.m_numOfSlotsInTrace, null); 
            _scpiExtender.SetScpiQuery(this.m_numOfSlotsInTrace, null);

            // 
            // m_meanPower
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_meanPower)).CustomerVisible = true;
                ((Keysight.SA.Data.IParameter<double>)(this.m_meanPower)).DefaultValue = -999d;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_meanPower)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_meanPower)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_meanPower)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_meanPower)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_meanPower)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_meanPower)).FormatString = "{0:A5}dBm";
                ((Keysight.SA.Data.IParameter)(this.m_meanPower)).FormattedValue = "-999.00 dBm";
                ((Keysight.SA.Data.IAmplitudeBaseParameter)(this.m_meanPower)).InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
                ((Keysight.SA.Data.ISetting)(this.m_meanPower)).Key = "";
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_meanPower)).MaxValue = 999d;
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_meanPower)).MinValue = -999d;
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_meanPower)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_meanPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_meanPower, null);
                _scpiExtender.SetScpiQuery(this.m_meanPower, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_meanPower)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_meanPower)).DefaultValue;

            // 
            // m_OffPower
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_offPower)).CustomerVisible = true;
                ((Keysight.SA.Data.IParameter<double>)(this.m_offPower)).DefaultValue = -999d;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_offPower)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_offPower)).DisplayName = "r";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_offPower)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_offPower)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_offPower)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_offPower)).FormatString = "{0:A5}dBm";
                ((Keysight.SA.Data.IParameter)(this.m_offPower)).FormattedValue = "-999.00 dBm";
                ((Keysight.SA.Data.IAmplitudeBaseParameter)(this.m_offPower)).InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
                ((Keysight.SA.Data.ISetting)(this.m_offPower)).Key = "";
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_offPower)).MaxValue = 999d;
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_offPower)).MinValue = -999d;
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_offPower)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_offPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_offPower, null);
                _scpiExtender.SetScpiQuery(this.m_offPower, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_offPower)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_offPower)).DefaultValue;

            // 
            // m_maxPower
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_maxPower)).CustomerVisible = true;
                ((Keysight.SA.Data.IParameter<double>)(this.m_maxPower)).DefaultValue = -999d;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_maxPower)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_maxPower)).DisplayName = "r";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_maxPower)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_maxPower)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_maxPower)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_maxPower)).FormatString = "{0:A5}dBm";
                ((Keysight.SA.Data.IParameter)(this.m_maxPower)).FormattedValue = "-999.00 dBm";
                ((Keysight.SA.Data.IAmplitudeBaseParameter)(this.m_maxPower)).InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
                ((Keysight.SA.Data.ISetting)(this.m_maxPower)).Key = "";
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_maxPower)).MaxValue = 999d;
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_maxPower)).MinValue = -999d;
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_maxPower)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_maxPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_maxPower, null);
                _scpiExtender.SetScpiQuery(this.m_maxPower, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_maxPower)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_maxPower)).DefaultValue;

            // 
            // m_minPower
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_minPower)).CustomerVisible = true;
                ((Keysight.SA.Data.IParameter<double>)(this.m_minPower)).DefaultValue = -999d;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_minPower)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_minPower)).DisplayName = "r";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_minPower)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_minPower)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_minPower)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_minPower)).FormatString = "{0:A5}dBm";
                ((Keysight.SA.Data.IParameter)(this.m_minPower)).FormattedValue = "-999.00 dBm";
                ((Keysight.SA.Data.IAmplitudeBaseParameter)(this.m_minPower)).InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
                ((Keysight.SA.Data.ISetting)(this.m_minPower)).Key = "";
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_minPower)).MaxValue = 999d;
                ((Keysight.SA.Data.INumericParameter<double>)(this.m_minPower)).MinValue = -999d;
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_minPower)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_minPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_minPower, null);
                _scpiExtender.SetScpiQuery(this.m_minPower, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_minPower)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_minPower)).DefaultValue;

            // 
            // m_BurstWidthTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_burstWidthTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_burstWidthTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_burstWidthTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_burstWidthTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_burstWidthTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_burstWidthTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_burstWidthTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_burstWidthTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_burstWidthTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_burstWidthTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_burstWidthTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_burstWidthTime, null);
                _scpiExtender.SetScpiQuery(this.m_burstWidthTime, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_burstWidthTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_burstWidthTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_burstWidthTime)).DefaultValue;

            // 
            // m_TriggerDiffTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_triggerDiffTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_triggerDiffTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_triggerDiffTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_triggerDiffTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_triggerDiffTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_triggerDiffTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_triggerDiffTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_triggerDiffTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_triggerDiffTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_triggerDiffTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_triggerDiffTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_triggerDiffTime, ":DIAGnostic:PVTime:TRIGger:DIFFerence");
                ((Keysight.SA.Data.IParameter<double>)(this.m_triggerDiffTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_triggerDiffTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_triggerDiffTime)).DefaultValue;

            // 
            // m_RampUpTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampUpTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampUpTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_rampUpTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampUpTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampUpTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_rampUpTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_rampUpTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_rampUpTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_rampUpTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_rampUpTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_rampUpTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_rampUpTime, ":DIAGnostic:PVTime:RAMP:UP:TIMe");
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpTime)).DefaultValue;

            // 
            // m_RampDownTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampDownTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampDownTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_rampDownTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampDownTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampDownTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_rampDownTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_rampDownTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_rampDownTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_rampDownTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_rampDownTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_rampDownTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_rampDownTime, ":DIAGnostic:PVTime:RAMP:DOWN:TIMe");
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownTime)).DefaultValue;

            // 
            // m_TriggerTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_triggerTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_triggerTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_triggerTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_triggerTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_triggerTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_triggerTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_triggerTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_triggerTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_triggerTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_triggerTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_triggerTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_triggerTime, null);
                _scpiExtender.SetScpiQuery(this.m_triggerTime, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_triggerTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_triggerTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_triggerTime)).DefaultValue;

            // 
            // m_BurstStartTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_burstStartTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_burstStartTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_burstStartTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_burstStartTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_burstStartTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_burstStartTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_burstStartTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_burstStartTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_burstStartTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_burstStartTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_burstStartTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_burstStartTime, null);
                _scpiExtender.SetScpiQuery(this.m_burstStartTime, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_burstStartTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_burstStartTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_burstStartTime)).DefaultValue;

            // 
            // m_BurstStopTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_burstStopTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_burstStopTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_burstStopTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_burstStopTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_burstStopTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_burstStopTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_burstStopTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_burstStopTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_burstStopTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_burstStopTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_burstStopTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiCommand(this.m_burstStopTime, null);
                _scpiExtender.SetScpiQuery(this.m_burstStopTime, null);
                ((Keysight.SA.Data.IParameter<double>)(this.m_burstStopTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_burstStopTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_burstStopTime)).DefaultValue;

            // 
            // m_RampUpStartTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampUpStartTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampUpStartTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_rampUpStartTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampUpStartTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampUpStartTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_rampUpStartTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_rampUpStartTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_rampUpStartTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_rampUpStartTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_rampUpStartTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_rampUpStartTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_rampUpStartTime, ":DIAGnostic:PVTime:RAMP:UP:STARt");
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpStartTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpStartTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpStartTime)).DefaultValue;

            // 
            // m_RampUpStopTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampUpStopTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampUpStopTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_rampUpStopTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampUpStopTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampUpStopTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_rampUpStopTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_rampUpStopTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_rampUpStopTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_rampUpStopTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_rampUpStopTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_rampUpStopTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_rampUpStopTime, ":DIAGnostic:PVTime:RAMP:UP:STOP");
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpStopTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpStopTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_rampUpStopTime)).DefaultValue;

            // 
            // m_RampDownStartTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampDownStartTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampDownStartTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_rampDownStartTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampDownStartTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampDownStartTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_rampDownStartTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_rampDownStartTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_rampDownStartTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_rampDownStartTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_rampDownStartTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_rampDownStartTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_rampDownStartTime, ":DIAGnostic:PVTime:RAMP:DOWN:STARt");
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownStartTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownStartTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownStartTime)).DefaultValue;

            // 
            // m_RampDownStopTime
            // 
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampDownStopTime)).CustomerVisible = true;
                ((Keysight.SA.Data.IScpiFactoryObject)(this.m_rampDownStopTime)).DisabledErrorMessage = "";
                ((Keysight.SA.Data.IDataObject)(this.m_rampDownStopTime)).DisplayName = "";
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampDownStopTime)).DynamicMax = null;
                ((Keysight.SA.Data.IDynamicMinMax<double, IDoubleParameter>)(this.m_rampDownStopTime)).DynamicMin = null;
                ((Keysight.SA.Data.INumericParameter)(this.m_rampDownStopTime)).EntryQuantizer = null;
                ((Keysight.SA.Data.IDataObject)(this.m_rampDownStopTime)).FormatString = "{0:A3}s";
                ((Keysight.SA.Data.IParameter)(this.m_rampDownStopTime)).FormattedValue = "0.00 s";
                ((Keysight.SA.Data.ISetting)(this.m_rampDownStopTime)).Key = "";
                ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_rampDownStopTime)).NanAllowed = false;
                ((Keysight.SA.Data.ISetting)(this.m_rampDownStopTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
                _scpiExtender.SetScpiQuery(this.m_rampDownStopTime, ":DIAGnostic:PVTime:RAMP:DOWN:STOP");
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownStopTime)).DefaultValue = -999d;
                ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownStopTime)).Value = ((Keysight.SA.Data.IParameter<double>)(this.m_rampDownStopTime)).DefaultValue;

        }

        /// <summary>
        /// Replaces the empty keys left by InitializeComponent with PVT_ names for nineteen of the
        /// twenty objects. It sets SaveRecallType to Setting again, which InitializeComponent had
        /// already set.
        /// </summary>
        private void ConfigureComponent()
        {
            ((Keysight.SA.Data.ISetting)(this.m_displayStartPoint)).Key = "PVT_DisplayStartPoint";
            ((Keysight.SA.Data.ISetting)(this.m_displayStartPoint)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_captureTime)).Key = "PVT_CaptureTime";
            ((Keysight.SA.Data.ISetting)(this.m_captureTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_maxPwrInLastAcqOrAutoAtten)).Key = "PVT_MaxPwrInLastAcqOrAutoAtten"; 
            ((Keysight.SA.Data.ISetting)(this.m_maxPwrInLastAcqOrAutoAtten)).SaveRecallType = Data.SaveRecallTypes.Setting; 
            ((Keysight.SA.Data.ISetting)(this.m_numOfSlotsInTrace)).Key = "PVT_NumOfSlotsInTrace"; 
            ((Keysight.SA.Data.ISetting)(this.m_numOfSlotsInTrace)).SaveRecallType = Data.SaveRecallTypes.Setting;

            ((Keysight.SA.Data.ISetting)(this.m_meanPower)).Key = "PVT_MeanPower";
            ((Keysight.SA.Data.ISetting)(this.m_meanPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_offPower)).Key = "PVT_OffPower";
            ((Keysight.SA.Data.ISetting)(this.m_offPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_maxPower)).Key = "PVT_MaxPower";
            ((Keysight.SA.Data.ISetting)(this.m_maxPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_minPower)).Key = "PVT_MinPower";
            ((Keysight.SA.Data.ISetting)(this.m_minPower)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_burstWidthTime)).Key = "PVT_BurstWidthTime";
            ((Keysight.SA.Data.ISetting)(this.m_burstWidthTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_triggerDiffTime)).Key = "PVT_TriggerDiff";
            ((Keysight.SA.Data.ISetting)(this.m_triggerDiffTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_rampUpTime)).Key = "PVT_RampUp";
            ((Keysight.SA.Data.ISetting)(this.m_rampUpTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_rampDownTime)).Key = "PVT_RampDown";
            ((Keysight.SA.Data.ISetting)(this.m_rampDownTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_triggerTime)).Key = "PVT_TriggerTime";
            ((Keysight.SA.Data.ISetting)(this.m_triggerTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_burstStartTime)).Key = "PVT_BurstStart";
            ((Keysight.SA.Data.ISetting)(this.m_burstStartTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_burstStopTime)).Key = "PVT_BurstStop";
            ((Keysight.SA.Data.ISetting)(this.m_burstStopTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_rampUpStartTime)).Key = "PVT_RampUpStart";
            ((Keysight.SA.Data.ISetting)(this.m_rampUpStartTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_rampUpStopTime)).Key = "PVT_RampUpStop";
            ((Keysight.SA.Data.ISetting)(this.m_rampUpStopTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_rampDownStartTime)).Key = "PVT_RampDownStart";
            ((Keysight.SA.Data.ISetting)(this.m_rampDownStartTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
            ((Keysight.SA.Data.ISetting)(this.m_rampDownStopTime)).Key = "PVT_RampDownStop";
            ((Keysight.SA.Data.ISetting)(this.m_rampDownStopTime)).SaveRecallType = Data.SaveRecallTypes.Setting;
        }
        #endregion
    }
}
