/*
 * Creates the zone span parameters of a swept measurement and sets up storage for the settings of
 * two zones. The constructor reads frequency and span limits from the platform database in state.
 * It then builds on/off flags, a zone center and a zone span with their limits and stepping, and
 * runtime flags kept out of save and recall. Last, it builds a list of setting keys and two
 * tables, Top and Bottom, that map every key to null, stores all three in state and binds SCPI
 * commands to center and span.
 */
using System; 
using System.ComponentModel; 
using System.Collections.Generic; 
using System.Collections;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Physics;
using Agilent.TMFramework.InstrumentIO;

namespace BriroDor.GPSA
{
    [DesignerCategory("")]
    public class ZoneSpanParamFactory : StateFactoryBase
    {
        public ZoneSpanParamFactory(GPSAMeasurement gpsaMeas, IDataDictionary state) : base("ZoneSpanParamFactory")
        {
            m_state = state;
            // Each platform entry is unboxed with a cast, so a missing key or a value not stored
            // as a boxed double throws here and construction fails.
            m_platform = state.SafeGet<Hashtable>("PlatformDatabase");
            double SpanMax = (double)m_platform["SpanMax"];
            double SpanMin = (double)m_platform["SpanMin"];
            double SpanDefault = (double)m_platform["SpanDefault"];
            double FreqMin = (double)m_platform["FreqMin"];
            double FreqMax = (double)m_platform["FreqMax"];
            double CFdefault = (double)m_platform["CFDefault"];

            // These three view flags start off and leave SaveRecallType unset, unlike the runtime
            // flags further down.
            m_zoneSpanOn = new BooleanParameter(); 
            m_zoneSpanOn.Key = "ZoneSpanViewOn";
            m_zoneSpanOn.Value = m_zoneSpanOn.DefaultValue = false;

            m_zoneSpanZoomWindowOn = new BooleanParameter();
            m_zoneSpanZoomWindowOn.Key = "ZoneSpanZoomWindowOn";
            m_zoneSpanZoomWindowOn.Value = m_zoneSpanZoomWindowOn.DefaultValue = false;

            m_InitialZoneSpanViewSwitch = new BooleanParameter();
            m_InitialZoneSpanViewSwitch.Key = "InitialZoneSpanViewSwitch";
            m_InitialZoneSpanViewSwitch.Value = m_InitialZoneSpanViewSwitch.DefaultValue = false;
 
            // zone center and zone span
            m_zoneCenter = new FrequencyParameter();
            m_zoneCenter.Key = "ZoneCenter";
            m_zoneCenter.DisplayName = "Zone Center";
            m_zoneCenter.FormatString = "{0:A13}Hz";
            m_zoneCenter.FormattedValue = "1.000 Hz";
            m_zoneCenter.Accuracy = AccuracyFactory.Complex(12);
            // Limits sit 5 inside the platform range. With FreqMin 0 and FreqMax 10e9, the zone
            // center may range from 5 to 10e9 - 5.
            m_zoneCenter.MaxValue = FreqMax - 5;  
            m_zoneCenter.MinValue = FreqMin + 5;     
            m_zoneCenter.Value = m_zoneCenter.DefaultValue = CFdefault;  
            m_zoneCenter.StepProvider = new CFStepProvider(state, null, true);
            m_zoneCenter.RpgProvider = new ParamStepProvider(state, "Span", 0.005);
            m_zoneCenter.RpgTicksPerRevolution = 160;
            // The parameter starts disabled, and while disabled it carries the common disabled
            // message as its error text.
            m_zoneCenter.DefaultEnableState = false;
            m_zoneCenter.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.IDS_PARAM_DISABLED);

            m_zoneSpan = new FrequencyParameter();
            m_zoneSpan.Key = "ZoneSpan";
            m_zoneSpan.DisplayName = "Zone Span";
            m_zoneSpan.FormatString = "{0:A4}Hz";
            m_zoneSpan.FormattedValue = "1.000 Hz";
            // Zone span uses the same platform span limits as read for the main span.
            m_zoneSpan.MaxValue = SpanMax;
            m_zoneSpan.MinValue = SpanMin;
            m_zoneSpan.StepProvider = new SpanGroup.SpanStepProvider(state);
            m_zoneSpan.RpgProvider = new SpanGroup.SpanRpgProvider(state);
            m_zoneSpan.RpgTicksPerRevolution = 160;
            m_zoneSpan.EntryQuantizer = new SpanEvenQuantizer(m_zoneSpan);
            // Value is 10% of what it would be for full span since it's zoomed in.
            if(SpanDefault != 0.0)
                m_zoneSpan.Value = m_zoneSpan.DefaultValue = SpanDefault / 10.0;
            else
                m_zoneSpan.Value = m_zoneSpan.DefaultValue = 2.0E+09;
            // The step provider in effect is this one, built with true, because it replaces the
            // one assigned before the default was set.
            m_zoneSpan.StepProvider = new SpanGroup.SpanStepProvider(state, true);
            m_zoneSpan.RpgProvider = new SpanGroup.SpanRpgProvider(state);
            m_zoneSpan.RpgTicksPerRevolution = 160;
            m_zoneSpan.DefaultEnableState = false;
            m_zoneSpan.DisabledErrorMessage =
                ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.IDS_PARAM_DISABLED);
            
            // not saved or recalled
            m_zoneSpanDisconnectEvents = new BooleanParameter();
            m_zoneSpanDisconnectEvents.Key = "ZoneSpanDisconnectEvents";
            m_zoneSpanDisconnectEvents.Value = m_zoneSpanDisconnectEvents.DefaultValue = false;
            m_zoneSpanDisconnectEvents.SaveRecallType = SaveRecallType.None;

            m_ZoneSpanDataUpdate = new BooleanParameter();
            m_ZoneSpanDataUpdate.Key = "ZoneSpanDataUpdate";
            m_ZoneSpanDataUpdate.Value = m_ZoneSpanDataUpdate.DefaultValue = false;
            m_ZoneSpanDataUpdate.SaveRecallType = SaveRecallType.None;

            m_ZoneSpanDisplayUpdate = new BooleanParameter();
            m_ZoneSpanDisplayUpdate.Key = "ZoneSpanDisplayUpdate";
            m_ZoneSpanDisplayUpdate.Value = m_ZoneSpanDisplayUpdate.DefaultValue = false;
            m_ZoneSpanDisplayUpdate.SaveRecallType = SaveRecallType.None;

            m_PreviewZoneSpanViewState = new BooleanParameter();
            m_PreviewZoneSpanViewState.Key = "PreviewZoneSpanViewOnState";
            m_PreviewZoneSpanViewState.Value = m_PreviewZoneSpanViewState.DefaultValue = false;
            m_PreviewZoneSpanViewState.SaveRecallType = SaveRecallType.None;

            m_PreviewZoneSpanZoomWindowOnState = new BooleanParameter();
            m_PreviewZoneSpanZoomWindowOnState.Key = "PreviewZoneSpanZoomWindowOnState";
            m_PreviewZoneSpanZoomWindowOnState.Value = m_PreviewZoneSpanZoomWindowOnState.DefaultValue = false;
            m_PreviewZoneSpanZoomWindowOnState.SaveRecallType = SaveRecallType.None;

            m_ZoneSpanForceUpdate = new BooleanParameter();
            m_ZoneSpanForceUpdate.Key = "ZoneSpanForceUpdate";
            m_ZoneSpanForceUpdate.Value = m_ZoneSpanDisplayUpdate.DefaultValue = false;
            m_ZoneSpanForceUpdate.SaveRecallType = SaveRecallType.None;

            m_ZoneSpanZeroSpanLockout = new BooleanParameter();
            m_ZoneSpanZeroSpanLockout.Key = "ZoneSpanZeroSpanLockout";
            m_ZoneSpanZeroSpanLockout.Value = m_ZoneSpanZeroSpanLockout.DefaultValue = false;
            m_ZoneSpanZeroSpanLockout.SaveRecallType = SaveRecallType.None;

            // Data dictionary for store the objects's information
            List<string> zoneParamList = new List<string>();
            zoneParamList.Add("Center Frequency");
            zoneParamList.Add("Span");
            zoneParamList.Add("Start Frequency UI");
            zoneParamList.Add("Stop Frequency UI");
            zoneParamList.Add("Resolution Band Width");
            zoneParamList.Add("Gaussian3dBRbw");
            zoneParamList.Add("Video Bandwidth");
            zoneParamList.Add("Video Bandwidth Resolution Bandwidth Ratio");
            zoneParamList.Add("Span Rbw Ratio");
            zoneParamList.Add("Sweep Time");
            zoneParamList.Add("FftWidth");
            zoneParamList.Add("YRefValue");
            zoneParamList.Add("YScalePerDiv");
            zoneParamList.Add("NormalizeRefLevel");
            zoneParamList.Add("NormalizeRefPosition");
            zoneParamList.Add("Mechanical Atten");
            zoneParamList.Add("Mechanical Atten Step Size");
            zoneParamList.Add("Electrical Atten");
            zoneParamList.Add("Max Mixer Level");
            zoneParamList.Add("GateViewSweepTime");
            zoneParamList.Add("GateDelay");
            zoneParamList.Add("GateLength");
            zoneParamList.Add("GateHoldoff");
            zoneParamList.Add("Center Frequency Step");
            zoneParamList.Add("Sweep Points");
            zoneParamList.Add("Phase Noise Opt");
            zoneParamList.Add("RbwMode");
            zoneParamList.Add("VbwMode");
            zoneParamList.Add("VbwRbwRatioMode");
            zoneParamList.Add("SpanRbwRatioMode");
            zoneParamList.Add("Sweep Time Auto");
            zoneParamList.Add("SweepTypeRuleAuto");
            zoneParamList.Add("SweepTypeMode");
            zoneParamList.Add("FftWidthAuto");
            zoneParamList.Add("Mechanical Atten Auto");
            zoneParamList.Add("Electrical Atten State");
            zoneParamList.Add("Average Type Auto");
            zoneParamList.Add("Swept IF Gain Auto");
            zoneParamList.Add("FftIFGainAuto");
            zoneParamList.Add("Adc Dither Auto");
            zoneParamList.Add("Phase Noise Opt Auto");
            zoneParamList.Add("GateState");
            zoneParamList.Add("GateView");
            zoneParamList.Add("GateHoldoffAuto");
            zoneParamList.Add("Center Frequency Step State");
            zoneParamList.Add("NormalizeState");
            zoneParamList.Add("Sweep Time Auto Rule");
            zoneParamList.Add("SweepTypeUI");
            zoneParamList.Add("SweepTypeRule");
            zoneParamList.Add("Resolution Bandwidth Shape");
            zoneParamList.Add("Resolution Bandwidth Filter Bandwidth");
            zoneParamList.Add("Y Scale Type");
            zoneParamList.Add("Internal Preamp Mode");
            zoneParamList.Add("Average Type");
            zoneParamList.Add("Swept IF Gain");
            zoneParamList.Add("FftIFGain");
            zoneParamList.Add("Adc Dither");
            zoneParamList.Add("GateMethod");
            zoneParamList.Add("GateSource");
            zoneParamList.Add("GateControl");
            zoneParamList.Add("GateDelayCompensation");
            zoneParamList.Add("GatePolarity");
            zoneParamList.Add("TriggerSource");
		    zoneParamList.Add("Periodic Timer Sync Source");
		    zoneParamList.Add("Input Port");
            zoneParamList.Add("ExtMixBand");
            zoneParamList.Add("External Array Trigger Level");
            zoneParamList.Add("External Array Trigger Level0");
            zoneParamList.Add("External Array Trigger Level1");
            zoneParamList.Add("External Array Trigger Level2");
            zoneParamList.Add("External Array Trigger Level3");

            // ZoneSavedTraces joins the setting keys, so each zone table gets a slot for it
            // alongside the settings.
            zoneParamList.Add("ZoneSavedTraces");

            // Each table starts with a ZoneSpanTableName entry of Top or Bottom, which tells the
            // two tables apart.
            Dictionary<string,object> zoneTableTop = new Dictionary<string,object>();
            Dictionary<string,object> zoneTableBottom = new Dictionary<string,object>();

            zoneTableTop.Add("ZoneSpanTableName", "Top");
            zoneTableBottom.Add("ZoneSpanTableName", "Bottom");

            // Dictionary.Add throws ArgumentException on a repeated key, so the list must hold no
            // duplicates and must not contain ZoneSpanTableName. Each entry starts null.
            foreach (string paramName in zoneParamList)
            {
                zoneTableTop.Add(paramName, null);
                zoneTableBottom.Add(paramName, null);
            }
            
            // save necessary information into state
            state["ZoneParamList"] = zoneParamList;
            state["ZoneSaveTop"] = zoneTableTop;
            state["ZoneSaveBottom"] = zoneTableBottom;
            // SCPI binding comes last, after both parameters it uses have been created.
            ConnectScpi();
        }

		/// <summary>
		/// In SCPI notation the brackets mark SENSe as an optional node, so each command is
		/// accepted with or without it. These bind zone span and zone center to remote commands.
		/// </summary>
		private void ConnectScpi()
		{
            SetScpiCommand(m_zoneSpan, "[:SENSe]:FREQuency:ZSPan:SPAN");
            SetScpiCommand(m_zoneCenter, "[:SENSe]:FREQuency:ZSPan:CENTer");
		}
            
        /// <summary>
        /// Limits were copied into locals once in the constructor, so later changes to this table
        /// do not alter limits already set on the parameters.
        /// </summary>
        private Hashtable m_platform;
        private IDataDictionary m_state;
        private IBooleanParameter m_zoneSpanOn;
        private IBooleanParameter m_zoneSpanZoomWindowOn;
        private IBooleanParameter m_InitialZoneSpanViewSwitch;
        private IFrequencyParameter m_zoneCenter;
        private IFrequencyParameter m_zoneSpan;
        private IBooleanParameter m_zoneSpanDisconnectEvents;
        private IBooleanParameter m_ZoneSpanDataUpdate;
        private IBooleanParameter m_ZoneSpanDisplayUpdate;
        private IBooleanParameter m_PreviewZoneSpanViewState;
        private IBooleanParameter m_PreviewZoneSpanZoomWindowOnState;
        private IBooleanParameter m_ZoneSpanForceUpdate;
        private IBooleanParameter m_ZoneSpanZeroSpanLockout;
    }
} // BriroDor.GPSA
