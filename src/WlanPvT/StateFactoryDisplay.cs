/*
 * Builds the display parameters of the PvT measurement: X and Y scale settings for an RF envelope
 * trace, separate X and Y sets for a rise trace and a fall trace, plus hold, limit-mask, trigger,
 * burst and ramp line flags, a view selector and a current-data flag. The constructor creates and
 * configures every parameter first. It then attaches reference-level step and knob providers that
 * read the matching scale-per-division parameter's live value, and finally calls SetupScpiCommand
 * to register each parameter's primary SCPI path and its aliases. The nested provider classes
 * compute the next value when the user steps or turns the knob.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Vsa.Interfaces;
using BriroDor.Application;

#pragma warning disable 1591

namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategoryAttribute("")]      
    public class StateFactoryDisplay : StateFactoryBase
    {
        /// <summary>
        /// Static knob resolution shared by every instance. Only m_XRefLevel_RfEnv uses it, as its
        /// RpgTicksPerRevolution, so changing it changes that one parameter in every instance built
        /// afterwards.
        /// </summary>
        private static int m_refLevelRpgRate = 24;

    #region Scope settings
       
        /// <summary>
        /// One impedance object, initialised to 50.0 in the constructor. It is assigned by
        /// reference only to m_YRefLevel_RfEnv, so later changes to it reach that parameter; the
        /// rise and fall Y references set InternalUnit instead.
        /// </summary>
        private IImpedanceParameter m_CommonImpedance;

        // X-axis Scale settings for RF Envelope Trace
        private ITimeParameter m_XRefLevel_RfEnv;
        /// <summary>
        /// RF envelope X scale per division. Unlike the rise and fall X scales, its value never
        /// drives the X reference step size, because m_XRefLevel_RfEnv keeps fixed linear
        /// providers.
        /// </summary>
        private ITimeParameter m_XScalePerDiv_RfEnv;
        private IEnumParameter m_XRefPosition_RfEnv;
        private IBooleanParameter m_XAutoScale_RfEnv;

        // Y-axis Scale settings for RF Envelope Trace
        private IAmplitudeParameter m_YRefLevel_RfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
        private IEnumParameter m_YRefPosition_RfEnv;
        private IBooleanParameter m_YAutoScale_RfEnv;

        // X-axis Scale settings for Rise/Fall Trace
        private ITimeParameter m_XRefLevel_Rise;
        /// <summary>
        /// Rise X scale per division. The providers attached to m_XRefLevel_Rise keep this object
        /// and read its Value on every step or knob tick.
        /// </summary>
        private ITimeParameter m_XScalePerDiv_Rise;
        private IEnumParameter m_XRefPosition_Rise;
        private IBooleanParameter m_XAutoScale_Rise;

        private ITimeParameter m_XRefLevel_Fall;
        private ITimeParameter m_XScalePerDiv_Fall;
        private IEnumParameter m_XRefPosition_Fall;
        private IBooleanParameter m_XAutoScale_Fall;

        // Y-axis Scale settings for Rise/Fall Trace
        private IAmplitudeParameter m_YRefLevel_Rise;
        /// <summary>
        /// Rise Y scale per division. Its live value sets the step size of m_YRefLevel_Rise through
        /// the reference-level providers.
        /// </summary>
        private IRelativeAmplitudeParameter m_YScalePerDiv_Rise;
        private IEnumParameter m_YRefPosition_Rise;
        private IBooleanParameter m_YAutoScale_Rise;

        private IAmplitudeParameter m_YRefLevel_Fall;
        private IRelativeAmplitudeParameter  m_YScalePerDiv_Fall;
        private IEnumParameter m_YRefPosition_Fall;
        private IBooleanParameter m_YAutoScale_Fall;

        // MaxHold And MinHold Display/Scale Options for RF Envelope Trace 
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;
        /// <summary>
        /// Never saved or recalled and given no SCPI path here, so it returns to its default of
        /// false each time the class is constructed.
        /// </summary>
        private IBooleanParameter m_DoYAutoScale_RfEnv;

        // Limit Line/ Trigger Line/ Burst Line/ Ramp Line Options
        private IBooleanParameter m_LimitMaskState;
        /// <summary>
        /// Like m_DoYAutoScale_RfEnv, this flag is not saved or recalled and has no SCPI command
        /// registered in this class.
        /// </summary>
        private IBooleanParameter m_AllowToShowLimitMask;
        private IBooleanParameter m_TriggerLineState;
        private IBooleanParameter m_BurstLineState;
        private IBooleanParameter m_RampLineState;

          /// <summary>
          /// Protected, and so are the SCPI setup method and the integer view switch, which lets
          /// derived classes reach the view selection. Both view parameters are registered under
          /// VIEW1, one taking the enumeration and one taking the number 1 or 2.
          /// </summary>
          protected IEnumParameter m_ViewSwitch;
          protected IIntParameter m_ViewSwitchNum;
          /// <summary>
          /// Registered under the SENSe subsystem rather than DISPlay, unlike every other parameter
          /// in this class.
          /// </summary>
          private IBooleanParameter m_CurrentData;

    #endregion

    #region Ctor
        /// <summary>
        /// The base name passed here identifies the state factory. Every field is assigned in the
        /// constructor, so the instance is fully configured before SetupScpiCommand runs at the
        /// end.
        /// </summary>
        public StateFactoryDisplay(IDataDictionary data, string measNode) : base("StateFactoryDisplay")
        {
            IAmplitudeUnitParameter unit = new AmplitudeUnitParameter((EnumDisplayNameDelegate)null);

            string NodeDisplay = ":DISPlay" + ":" + measNode;      

            #region Traces tab
             
        ///////////////////////////////////////////////////////////////////////////////////////
        ////            Traces Panel Parameters
        ///////////////////////////////////////////////////////////////////////////////////////

            // common settings for 3 views.
            // Common configuration for AmpazredB
            //
            m_CommonImpedance = new ImpedanceParameter();
            // The format prints the value followed by the ohm sign. Default and current value both
            // start at 50.0.
            m_CommonImpedance.Key = "PVT_CommonImpedance"; // for Rf Envelope trace
            m_CommonImpedance.FormatString = "{0:A5}Ω";
            m_CommonImpedance.DefaultValue = 50.0;
            m_CommonImpedance.Value = 50.0;

            // The X reference range is ±10 s for all three traces, and the Y reference range is
            // ±250 dBm, applied to both the RF envelope and the rise and fall Y references.
            const double UppLimitForXRefLevel = 10;
            const double LowLimitForXRefLevel = -10;
            const double UpLimitForDisplaySettings = 250;
            const double LowLimitForDisplaySettings = -250;
            // Y scale per division is limited to 0.1 through 20 dB for all three traces.
            const double MinValDiv = 0.1;//for Pdiv Y
            const double UppLimitForYScale = 20;
            // X scale per division for rise and fall is limited to 1 ns through 1 s. The RF
            // envelope X scale uses the literal 1 and c_stepNanoSec, which give the same bounds.
            const double UpLimitForXScale = 1.0;   // in seconds
            double LowLimitForXScale = 1.0 / 1e9;  // in seconds
            const double c_stepNanoSec = 1e-9;

            //
            // Setting for X-axis scale setup of RF Envelope trace
            //
            // X Ref level setting 
            m_XRefLevel_RfEnv = new TimeParameter();
            // RF envelope X reference, default 0 s within ±10 s. Its step and knob providers are
            // fixed linear sequences (2E-04 and 1E-06) and do not depend on the current scale per
            // division, unlike the rise and fall X references.
            m_XRefLevel_RfEnv.Key = "PVT_XRefLevel_RfEnv";  
            m_XRefLevel_RfEnv.DefaultValue = 0.0;
            m_XRefLevel_RfEnv.Value = m_XRefLevel_RfEnv.DefaultValue;
            m_XRefLevel_RfEnv.MaxValue = UppLimitForXRefLevel;
            m_XRefLevel_RfEnv.MinValue = LowLimitForXRefLevel;
            m_XRefLevel_RfEnv.DisplayName = "X Ref";
            m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(2E-04);
            m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(1E-06);
            // Only parameter given an explicit RpgTicksPerRevolution, taken from the static
            // m_refLevelRpgRate.
            m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_RfEnv.FormatString = "{0:A5}s";            
            m_XRefLevel_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;


            // X Scale Per div setting
           
            m_XScalePerDiv_RfEnv = new TimeParameter();
            // Range is 1 ns through 1 s with a default of 1 ms per division. Step keys use the
            // three-per-decade sequence, while the knob uses a linear 0.001 sequence.
            m_XScalePerDiv_RfEnv.Key = "PVT_XScalePerDiv_RfEnv";  
            m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
            m_XScalePerDiv_RfEnv.FormatString = "{0:A5}s"; 
            m_XScalePerDiv_RfEnv.MaxValue = 1;
            m_XScalePerDiv_RfEnv.MinValue = c_stepNanoSec;
            m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_XScalePerDiv_RfEnv.RpgProvider = new LinearSequenceProvider(0.001);
            m_XScalePerDiv_RfEnv.DefaultValue =0.001;
            m_XScalePerDiv_RfEnv.Value = m_XScalePerDiv_RfEnv.DefaultValue;           
            m_XScalePerDiv_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;
        

            // X Reference Position Setting 
            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(false, null);
            m_XRefPosition_RfEnv.Key = "PVT_XRefPosition_RfEnv";
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
            m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
            m_XRefPosition_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // X Auto Scale State Setting. 
            m_XAutoScale_RfEnv = new BooleanParameter();
            m_XAutoScale_RfEnv.Key = "PVT_XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayName = "Auto Scaling";
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true;
            m_XAutoScale_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument; // St PvT setting (not measurement setting)

            //
            // Setting for Y-axis scale setup of RF Envelope trace
            //
            // Y Ref Level Setting 
            m_YRefLevel_RfEnv = new AmplitudeParameter();
            m_YRefLevel_RfEnv.Key = "PVT_YRefLevel_RfEnv";
            m_YRefLevel_RfEnv.DisplayName = "Y Ref";
            m_YRefLevel_RfEnv.Impedance = m_CommonImpedance;
            m_YRefLevel_RfEnv.DefaultValue = 10.0;
            m_YRefLevel_RfEnv.Value = 10.0;
            m_YRefLevel_RfEnv.MaxValue = UpLimitForDisplaySettings;
            m_YRefLevel_RfEnv.MinValue = LowLimitForDisplaySettings;
            m_YRefLevel_RfEnv.FormatString = "{0:A5}dBm";            
            m_YRefLevel_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // Y Scale Per div setting
            m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            // Y scale per division, default 10 dB within 0.1 through 20. Step keys follow the
            // three-per-decade sequence and the knob a linear 0.1 sequence.
            m_YScalePerDiv_RfEnv.Key = "YScalePerDiv";  
            m_YScalePerDiv_RfEnv.DisplayName = "Y Scale/Div";
            m_YScalePerDiv_RfEnv.FormatString = "{0:A4}dB"; 
            m_YScalePerDiv_RfEnv.MaxValue = UppLimitForYScale;
            // For Pdiv, the lower limit should be 0.1.
            m_YScalePerDiv_RfEnv.MinValue = MinValDiv;
            m_YScalePerDiv_RfEnv.MinValue = MinValDiv;
            // PDiv is a 3-per-decade sequence.
            m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_YScalePerDiv_RfEnv.RpgProvider = new LinearSequenceProvider(0.1);

            m_YScalePerDiv_RfEnv.DefaultValue = 10.0;
            m_YScalePerDiv_RfEnv.Value = 10.0;  
            m_YScalePerDiv_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // Y Reference Position setting     
            m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(false, null);
            m_YRefPosition_RfEnv.Key = "PVT_YRefPosition_RfEnv";
            m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(YRefPosition.Top, "Top", "TOP", 0, true, true));
            m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(YRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, "Bottom", "BOTTom", 2, true, true));
            m_YRefPosition_RfEnv.DefaultValue = YRefPosition.Top;
            m_YRefPosition_RfEnv.Value = YRefPosition.Top;
            m_YRefPosition_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;

                           
            // Y Auto Scale State
            m_YAutoScale_RfEnv = new BooleanParameter();
            // Auto scaling for the RF envelope Y axis starts on and is saved with the instrument
            // state. In SetupScpiCommand it maps to the Y[:SCALe]:COUPle command.
            m_YAutoScale_RfEnv.Key = "PVT_YAutoScale_RfEnv";
            m_YAutoScale_RfEnv.DisplayName = "Auto Scaling";
            m_YAutoScale_RfEnv.DefaultValue = true;
            m_YAutoScale_RfEnv.Value = true;
            m_YAutoScale_RfEnv.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // MaxHold State
            m_MaxHoldState = new BooleanParameter();
            // Max hold and min hold both start off and are saved with the instrument state. They
            // map to the MAXHold and MINHold commands under VIEW1.
            m_MaxHoldState.Key = "PVT_MaxHoldState";
            m_MaxHoldState.DisplayName = "MaxHoldState";
            m_MaxHoldState.DefaultValue = false;
            m_MaxHoldState.Value = m_MaxHoldState.DefaultValue;
            m_MaxHoldState.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // MinHold State
            m_MinHoldState = new BooleanParameter();
            m_MinHoldState.Key = "PVT_MinHoldState";
            m_MinHoldState.DisplayName = "MinHoldState";
            m_MinHoldState.DefaultValue = false;
            m_MinHoldState.Value = m_MinHoldState.DefaultValue;
            m_MinHoldState.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // Whether be Y scale setting is relevant to the amplitude correction
            m_DoYAutoScale_RfEnv = new BooleanParameter();
            m_DoYAutoScale_RfEnv.Key = "PVT_DoYAutoScale_RfEnv";
            m_DoYAutoScale_RfEnv.DefaultValue = false;
            m_DoYAutoScale_RfEnv.Value = m_DoYAutoScale_RfEnv.DefaultValue;
            m_DoYAutoScale_RfEnv.SaveRecallType = WlanPvTSaveRecall.Not;
          
          //Limit Mask State
            m_LimitMaskState = new BooleanParameter();
            // The limit mask is the only line flag that defaults to true. Trigger, burst and ramp
            // lines below all default to false.
            m_LimitMaskState.Key = "PVT_LimitMaskState";
            m_LimitMaskState.DisplayName = "LimitMaskState";
            m_LimitMaskState.DefaultValue = true;
            m_LimitMaskState.Value = m_LimitMaskState.DefaultValue;
             m_LimitMaskState.SaveRecallType = WlanPvTSaveRecall.Instrument;
          
          //Allow to Show Limit Mask State. As addition flag to check whether should show Limit Mask. 
            m_AllowToShowLimitMask = new BooleanParameter();
            m_AllowToShowLimitMask.Key = "PVT_AllowToShowLimitMask";
            m_AllowToShowLimitMask.DisplayName = "AllowToShowLimitMask";
            m_AllowToShowLimitMask.DefaultValue = false;
            m_AllowToShowLimitMask.Value = m_AllowToShowLimitMask.DefaultValue;
            m_AllowToShowLimitMask.SaveRecallType = WlanPvTSaveRecall.Not;

            // Trigger Line State
            m_TriggerLineState = new BooleanParameter();
            // Trigger, burst and ramp line states are saved with the instrument. Each gets both a
            // VIEW1 window command and a fixed :DISPlay:PVTime alias.
            m_TriggerLineState.Key = "PVT_TriggerLineState";
            m_TriggerLineState.DisplayName = "TriggerLineState";
            m_TriggerLineState.DefaultValue = false;
            m_TriggerLineState.Value = m_TriggerLineState.DefaultValue;
            m_TriggerLineState.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // Burst Line State
            m_BurstLineState = new BooleanParameter();
            m_BurstLineState.Key = "PVT_BurstLineState";
            m_BurstLineState.DisplayName = "BurstLineState";
            m_BurstLineState.DefaultValue = false;
            m_BurstLineState.Value = m_BurstLineState.DefaultValue;
            m_BurstLineState.SaveRecallType = WlanPvTSaveRecall.Instrument;

            // Ramp Line State
            m_RampLineState = new BooleanParameter();
            m_RampLineState.Key = "PVT_RampLineState";
            m_RampLineState.DisplayName = "RampLineState";
            m_RampLineState.DefaultValue = false;
            m_RampLineState.Value = m_RampLineState.DefaultValue;
            m_RampLineState.SaveRecallType = WlanPvTSaveRecall.Instrument;
           
            //
            // Setting for the X-axis scale setup of the  Rise trace view
            //
            m_XRefLevel_Rise = new TimeParameter();////#1
            m_XRefLevel_Rise.Key = "PVT_XRefLevel_Rise";
            m_XRefLevel_Rise.CustomerVisible = true;
            m_XRefLevel_Rise.DefaultValue = 0.0;
            m_XRefLevel_Rise.DisabledErrorMessage = "";
            m_XRefLevel_Rise.DisplayName = "X Ref";
            m_XRefLevel_Rise.DynamicMax = null;
            m_XRefLevel_Rise.DynamicMin = null;
            m_XRefLevel_Rise.EntryQuantizer = null;
            m_XRefLevel_Rise.FormatString = "{0:A3}s";
            m_XRefLevel_Rise.MaxValue = UppLimitForXRefLevel;
            m_XRefLevel_Rise.MinValue = LowLimitForXRefLevel;
            m_XRefLevel_Rise.NanAllowed = false;
            m_XRefLevel_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XRefLevel_Rise.Value = 0.0;

            // Rise X scale defaults to 10 µs per division within 1 ns through 1 s. It steps with
            // six-per-decade providers for both keys and knob, where the RF envelope X scale uses
            // three per decade.
            m_XScalePerDiv_Rise = new TimeParameter();////#2
            m_XScalePerDiv_Rise.Key = "PVT_XScalePerDiv_Rise";
            m_XScalePerDiv_Rise.CustomerVisible = true;
            m_XScalePerDiv_Rise.DefaultValue = 1.0E-05;
            m_XScalePerDiv_Rise.DisabledErrorMessage = "";
            m_XScalePerDiv_Rise.DisplayName = "X Scale/Div";
            m_XScalePerDiv_Rise.DynamicMax = null;
            m_XScalePerDiv_Rise.DynamicMin = null;
            m_XScalePerDiv_Rise.EntryQuantizer = null;
            m_XScalePerDiv_Rise.FormatString = "{0:A3}s";
            m_XScalePerDiv_Rise.MaxValue = UpLimitForXScale;
            m_XScalePerDiv_Rise.MinValue = LowLimitForXScale;
            m_XScalePerDiv_Rise.NanAllowed = false;
            m_XScalePerDiv_Rise.RpgProvider = new SixPPDRpgProvider();
            m_XScalePerDiv_Rise.StepProvider = new SixPPDStepProvider();
            m_XScalePerDiv_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XScalePerDiv_Rise.Value = 1.0E-05;

             // Created with true and given no explicit members here, unlike the RF envelope
             // positions. The default is Center rather than Left.
             m_XRefPosition_Rise = new EnumParameter<XRefPosition>(true, null);////#3
            m_XRefPosition_Rise.DefaultValue = XRefPosition.Center;
            m_XRefPosition_Rise.Key = "PVT_XRefPosition_Rise";
            m_XRefPosition_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XRefPosition_Rise.Value = XRefPosition.Center;

            // Rise X auto scaling starts on and has WrapAround set and an empty display name. The
            // fall and Y auto-scale flags use the same settings.
            m_XAutoScale_Rise = new BooleanParameter();////#4
            m_XAutoScale_Rise.Key = "PVT_XAutoScale_Rise";
            m_XAutoScale_Rise.CustomerVisible = true;
            m_XAutoScale_Rise.DefaultValue = true;
            m_XAutoScale_Rise.DisabledErrorMessage = "";
            m_XAutoScale_Rise.DisplayName = "";
            m_XAutoScale_Rise.FormatProvider = null;
            m_XAutoScale_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XAutoScale_Rise.Value = true;
            m_XAutoScale_Rise.WrapAround = true;

            //
            // Setting for the X-axis scale setup of the Fall trace view
            //
            m_XRefLevel_Fall = new TimeParameter();////#1
            m_XRefLevel_Fall.Key = "PVT_XRefLevel_Fall";
            m_XRefLevel_Fall.CustomerVisible = true;
            m_XRefLevel_Fall.DefaultValue = 0.0;
            m_XRefLevel_Fall.DisabledErrorMessage = "";
            m_XRefLevel_Fall.DisplayName = "X Ref";
            m_XRefLevel_Fall.DynamicMax = null;
            m_XRefLevel_Fall.DynamicMin = null;
            m_XRefLevel_Fall.EntryQuantizer = null;
            m_XRefLevel_Fall.FormatString = "{0:A3}s";
            m_XRefLevel_Fall.MaxValue = UppLimitForXRefLevel;
            m_XRefLevel_Fall.MinValue = LowLimitForXRefLevel;
            m_XRefLevel_Fall.NanAllowed = false;
            m_XRefLevel_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XRefLevel_Fall.Value = 0.0;

            m_XScalePerDiv_Fall = new TimeParameter();////#2
            m_XScalePerDiv_Fall.Key = "PVT_XScalePerDiv_Fall";
            m_XScalePerDiv_Fall.CustomerVisible = true;
            m_XScalePerDiv_Fall.DefaultValue = 1.0E-05;
            m_XScalePerDiv_Fall.DisabledErrorMessage = "";
            m_XScalePerDiv_Fall.DisplayName = "X Scale/Div";
            m_XScalePerDiv_Fall.DynamicMax = null;
            m_XScalePerDiv_Fall.DynamicMin = null;
            m_XScalePerDiv_Fall.EntryQuantizer = null;
            m_XScalePerDiv_Fall.FormatString = "{0:A3}s";
            m_XScalePerDiv_Fall.MaxValue = UpLimitForXScale;
            m_XScalePerDiv_Fall.MinValue = LowLimitForXScale;
            m_XScalePerDiv_Fall.NanAllowed = false;
            m_XScalePerDiv_Fall.RpgProvider = new SixPPDRpgProvider();
            m_XScalePerDiv_Fall.StepProvider = new SixPPDStepProvider();
            m_XScalePerDiv_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XScalePerDiv_Fall.Value = 1.0E-05;

            m_XRefPosition_Fall = new EnumParameter<XRefPosition>(true, null);////#3
            m_XRefPosition_Fall.DefaultValue = XRefPosition.Center;
            m_XRefPosition_Fall.Key = "PVT_XRefPosition_Fall";
            m_XRefPosition_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XRefPosition_Fall.Value = XRefPosition.Center;

            m_XAutoScale_Fall = new BooleanParameter();////#4
            m_XAutoScale_Fall.Key = "PVT_XAutoScale_Fall";
            m_XAutoScale_Fall.CustomerVisible = true;
            m_XAutoScale_Fall.DefaultValue = true;
            m_XAutoScale_Fall.DisabledErrorMessage = "";
            m_XAutoScale_Fall.DisplayName = "";
            m_XAutoScale_Fall.FormatProvider = null;
            m_XAutoScale_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_XAutoScale_Fall.Value = true;
            m_XAutoScale_Fall.WrapAround = true;

            //
            // Setting for the Y-axis scale setup of the Rise trace view
            //
            m_YRefLevel_Rise = new AmplitudeParameter();////#1
            m_YRefLevel_Rise.Key = "PVT_YRefLevel_Rise";
            m_YRefLevel_Rise.CustomerVisible = true;
            m_YRefLevel_Rise.DefaultValue = 0.0;
            m_YRefLevel_Rise.DisabledErrorMessage = "";
            m_YRefLevel_Rise.DisplayName = "Y Ref";
            m_YRefLevel_Rise.DynamicMax = null;
            m_YRefLevel_Rise.DynamicMin = null;
            m_YRefLevel_Rise.EntryQuantizer = null;
            m_YRefLevel_Rise.FormatString = "{0:A5}dBm";
            m_YRefLevel_Rise.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_YRefLevel_Rise.MaxValue = UpLimitForDisplaySettings;
            m_YRefLevel_Rise.MinValue = LowLimitForDisplaySettings;
            m_YRefLevel_Rise.NanAllowed = false;
            m_YRefLevel_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YRefLevel_Rise.Value = 0.0;

            // Rise Y scale, 10 dB per division within 0.1 through 20. No step or knob provider is
            // set here, unlike the RF envelope Y scale.
            m_YScalePerDiv_Rise = new RelativeAmplitudeParameter();////#2
            m_YScalePerDiv_Rise.Key = "PVT_YScalePerDiv_Rise";
            m_YScalePerDiv_Rise.CustomerVisible = true;
            m_YScalePerDiv_Rise.DefaultValue = 10.0;
            m_YScalePerDiv_Rise.DisabledErrorMessage = "";
            m_YScalePerDiv_Rise.DisplayName = "Y Scale/Div";
            m_YScalePerDiv_Rise.DynamicMax = null;
            m_YScalePerDiv_Rise.DynamicMin = null;
            m_YScalePerDiv_Rise.EntryQuantizer = null;
            m_YScalePerDiv_Rise.FormatString = "{0:A5}dB";
            m_YScalePerDiv_Rise.MaxValue = UppLimitForYScale;
            m_YScalePerDiv_Rise.MinValue = MinValDiv;
            m_YScalePerDiv_Rise.NanAllowed = false;
            m_YScalePerDiv_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YScalePerDiv_Rise.Value = 10.0;

            // Rise and fall Y reference positions default to Top, matching the RF envelope Y
            // position.
            m_YRefPosition_Rise = new EnumParameter<YRefPosition>(true, null);////#3
            m_YRefPosition_Rise.DefaultValue = YRefPosition.Top;
            m_YRefPosition_Rise.Key = "PVT_YRefPosition_Rise";
            m_YRefPosition_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YRefPosition_Rise.Value = YRefPosition.Top;

            m_YAutoScale_Rise = new BooleanParameter();////#4
            m_YAutoScale_Rise.Key = "PVT_YAutoScale_Rise";
            m_YAutoScale_Rise.CustomerVisible = true;
            m_YAutoScale_Rise.DefaultValue = true;
            m_YAutoScale_Rise.DisabledErrorMessage = "";
            m_YAutoScale_Rise.DisplayName = "";
            m_YAutoScale_Rise.FormatProvider = null;
            m_YAutoScale_Rise.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YAutoScale_Rise.Value = true;
            m_YAutoScale_Rise.WrapAround = true;

            //
            // Setting for the Y-axis scale setup of the Fall trace view
            //
            m_YRefLevel_Fall = new AmplitudeParameter();////#1
            m_YRefLevel_Fall.Key = "PVT_YRefLevel_Fall";
            m_YRefLevel_Fall.CustomerVisible = true;
            m_YRefLevel_Fall.DefaultValue = 0.0;
            m_YRefLevel_Fall.DisabledErrorMessage = "";
            m_YRefLevel_Fall.DisplayName = "Y Ref";
            m_YRefLevel_Fall.DynamicMax = null;
            m_YRefLevel_Fall.DynamicMin = null;
            m_YRefLevel_Fall.EntryQuantizer = null;
            m_YRefLevel_Fall.FormatString = "{0:A5}dBm";
            m_YRefLevel_Fall.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_YRefLevel_Fall.MaxValue = UpLimitForDisplaySettings;
            m_YRefLevel_Fall.MinValue = LowLimitForDisplaySettings;
            m_YRefLevel_Fall.NanAllowed = false;
            m_YRefLevel_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YRefLevel_Fall.Value = 0.0;

            m_YScalePerDiv_Fall = new RelativeAmplitudeParameter();////#2
            m_YScalePerDiv_Fall.Key = "PVT_YScalePerDiv_Fall";
            m_YScalePerDiv_Fall.CustomerVisible = true;
            m_YScalePerDiv_Fall.DefaultValue = 10.0;
            m_YScalePerDiv_Fall.DisabledErrorMessage = "";
            m_YScalePerDiv_Fall.DisplayName = "Y Scale/Div";
            m_YScalePerDiv_Fall.DynamicMax = null;
            m_YScalePerDiv_Fall.DynamicMin = null;
            m_YScalePerDiv_Fall.EntryQuantizer = null;
            m_YScalePerDiv_Fall.FormatString = "{0:A5}dB";
            m_YScalePerDiv_Fall.MaxValue = UppLimitForYScale;
            m_YScalePerDiv_Fall.MinValue = MinValDiv;
            m_YScalePerDiv_Fall.NanAllowed = false;
            m_YScalePerDiv_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YScalePerDiv_Fall.Value = 10.0;

            m_YRefPosition_Fall = new EnumParameter<YRefPosition>(true, null);////#3
            m_YRefPosition_Fall.DefaultValue = YRefPosition.Top;
            m_YRefPosition_Fall.Key = "PVT_YRefPosition_Fall";
            m_YRefPosition_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YRefPosition_Fall.Value = YRefPosition.Top;

            m_YAutoScale_Fall = new BooleanParameter();////#4
            m_YAutoScale_Fall.Key = "PVT_YAutoScale_Fall";
            m_YAutoScale_Fall.CustomerVisible = true;
            m_YAutoScale_Fall.DefaultValue = true;
            m_YAutoScale_Fall.DisabledErrorMessage = "";
            m_YAutoScale_Fall.DisplayName = "";
            m_YAutoScale_Fall.FormatProvider = null;
            m_YAutoScale_Fall.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_YAutoScale_Fall.Value = true;
            m_YAutoScale_Fall.WrapAround = true;
        

            // View select (view1 or view2)
            // 
            m_ViewSwitch = new EnumParameter<ViewSelect>(true, null);
            m_ViewSwitch.DefaultValue = ViewSelect.Burst;
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.Value = ViewSelect.Burst;

           // View select(view1 or view2) using a number instead of string
            m_ViewSwitchNum = new IntParameter();
            m_ViewSwitchNum.DefaultValue = 1;
            m_ViewSwitchNum.Key = "ViewSwitchNum";
            m_ViewSwitchNum.MaxValue = 2;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;

            //
            // Query bool parameter whether it is in Current data mode
            //
            m_CurrentData = new BooleanParameter();
            m_CurrentData.CustomerVisible = true;
            m_CurrentData.DisplayName = "";
            m_CurrentData.FormatProvider = null;
            m_CurrentData.Key = "CurrentData";
            m_CurrentData.Value = true;
            m_CurrentData.DefaultValue = true;
            m_CurrentData.SaveRecallType = WlanPvTSaveRecall.Instrument;
            m_CurrentData.WrapAround = true;
               
           
            // This wiring must follow the creation of the scale parameters, because each provider
            // stores the object passed in; attaching it earlier would hand it a null field. One
            // step key moves the X reference by one whole division. For example, with 10 µs per
            // division, 0 becomes 10 µs or -10 µs.
            m_XRefLevel_Rise.StepProvider = new RefLevelStepProvider(m_XScalePerDiv_Rise);
            // Each knob tick moves a tenth of the current division. At 10 µs per division, 3 ticks
            // move the reference from 0 to 3 µs.
            m_XRefLevel_Rise.RpgProvider = new RefLevelRpgProvider(m_XScalePerDiv_Rise);

            m_XRefLevel_Fall.StepProvider = new RefLevelStepProvider(m_XScalePerDiv_Fall);
            m_XRefLevel_Fall.RpgProvider = new RefLevelRpgProvider(m_XScalePerDiv_Fall);

            // Y Ref level setting for Rise view
            m_YRefLevel_Rise.StepProvider = new RefLevelStepProvider(m_YScalePerDiv_Rise);
            m_YRefLevel_Rise.RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_Rise);

            // Y Ref level setting for Fall view
            m_YRefLevel_Fall.StepProvider = new RefLevelStepProvider(m_YScalePerDiv_Fall);
            m_YRefLevel_Fall.RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_Fall);
      


                // Y Ref level setting for RfEnvelope trace
               m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(m_YScalePerDiv_RfEnv);
               m_YRefLevel_RfEnv.RpgProvider = new RefLevelRpgProvider(m_YScalePerDiv_RfEnv);    
               

            // Set SCPI commands fro front panel commands.
            SetupScpiCommand(measNode);

            #endregion
        

        } // end of ctor

           /// <summary>
           /// Registers one primary command per parameter under ":DISPlay:&lt;node&gt;". RF
           /// envelope settings and the line flags go under VIEW1, rise under VIEW2:WINDow and fall
           /// under VIEW2:WINDow2. Aliases follow: the line flags use a fixed :DISPlay:PVTime path,
           /// and the traces use WINDow1, WINDow2 and WINDow3 without a view level. Bracketed nodes
           /// such as [:SCALe] are optional in SCPI, so the command is accepted with or without
           /// them.
           /// </summary>
           protected void SetupScpiCommand(string node)
        {
            // Rebuilt here from the argument rather than shared with the constructor. For a node
            // N, the first command below becomes ":DISPlay:N:VIEW1[:SELect]".
            string NodeDisplay = ":DISPlay" + ":" + node;
            SetScpiCommand(m_ViewSwitch, NodeDisplay + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSwitchNum, NodeDisplay + ":VIEW1:NSELect");

            // [:SENSe] is optional SCPI syntax, so ":N:CDATa" and ":SENSe:N:CDATa" reach the same
            // parameter.
            SetScpiCommand(m_CurrentData, "[:SENSe]:" + node + ":CDATa");

            // Each axis uses RLEVel for the reference value, PDIVision for the scale per division,
            // RPOSition for the reference position and COUPle for the auto-scale flag. The same
            // four-command layout repeats for every trace and axis.
            SetScpiCommand(m_XRefLevel_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScalePerDiv_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
            
            SetScpiCommand(m_YRefLevel_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScalePerDiv_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPosition_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScale_RfEnv, NodeDisplay + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
            
            SetScpiCommand(m_MaxHoldState, NodeDisplay + ":VIEW1:WINDow:TRACe:MAXHold[:STATe]");
            SetScpiCommand(m_MinHoldState, NodeDisplay + ":VIEW1:WINDow:TRACe:MINHold[:STATe]");
           
            // The limit mask and the line flags belong to the VIEW1 window only; the rise and fall
            // views get no line commands.
            SetScpiCommand(m_LimitMaskState, NodeDisplay + ":VIEW1:WINDow:LIMit:MASk");
            SetScpiCommand(m_TriggerLineState, NodeDisplay + ":VIEW1:WINDow:TRIGger[:STATe]");
            SetScpiCommand(m_BurstLineState, NodeDisplay + ":VIEW1:WINDow:BLINes[:STATe]");
            SetScpiCommand(m_RampLineState, NodeDisplay + ":VIEW1:WINDow:RAMP[:STATe]");

            // The rise trace uses the unnumbered WINDow under VIEW2, and the fall trace uses
            // WINDow2 under the same view.
            SetScpiCommand(m_XRefLevel_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScalePerDiv_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:X[:SCALe]:COUPle");

            SetScpiCommand(m_YRefLevel_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScalePerDiv_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPosition_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScale_Rise, NodeDisplay + ":VIEW2:WINDow:TRACe:Y[:SCALe]:COUPle");

           

                // These are the same eight settings as the rise block, but addressed through
                // WINDow2 and bound to the fall parameters.
                SetScpiCommand(m_XRefLevel_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel");
                SetScpiCommand(m_XScalePerDiv_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision");
                SetScpiCommand(m_XRefPosition_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition");
                SetScpiCommand(m_XAutoScale_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle");
                SetScpiCommand(m_YRefLevel_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");
                SetScpiCommand(m_YScalePerDiv_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");
                SetScpiCommand(m_YRefPosition_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");
                SetScpiCommand(m_YAutoScale_Fall, NodeDisplay + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");


    

            // These aliases ignore the node argument and always use :DISPlay:PVTime, so they are
            // the same whatever node the instance was built with.
            SetScpiCommandAlias(m_LimitMaskState, ":DISPlay:PVTime:LIMit:MASK");
            SetScpiCommandAlias(m_TriggerLineState, ":DISPlay:PVTime:TRIGger[:STATe]");
            SetScpiCommandAlias(m_BurstLineState,   ":DISPlay:PVTime:BLINes[:STATe]");
            SetScpiCommandAlias(m_RampLineState, ":DISPlay:PVTime:RAMP[:STATe]");

           // In the alias numbering, WINDow1 is the RF envelope, WINDow2 the rise trace and
           // WINDow3 the fall trace. The primary paths instead number windows within each view.
           SetScpiCommandAlias(m_XRefLevel_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:X[:SCALe]:RLEVel");
           SetScpiCommandAlias(m_XScalePerDiv_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:X[:SCALe]:PDIVision");
           SetScpiCommandAlias(m_XRefPosition_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:X[:SCALe]:RPOSition");
           SetScpiCommandAlias(m_XAutoScale_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:X[:SCALe]:COUPle");
          
           SetScpiCommandAlias(m_YRefLevel_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:Y[:SCALe]:RLEVel");
           SetScpiCommandAlias(m_YScalePerDiv_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:Y[:SCALe]:PDIVision");
           SetScpiCommandAlias(m_YRefPosition_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:Y[:SCALe]:RPOSition");
           SetScpiCommandAlias(m_YAutoScale_RfEnv,":DISPlay:"+node+":WINDow1:TRACe:Y[:SCALe]:COUPle");
   
        // The second alias window maps to the rise parameters, which are the primary VIEW2:WINDow
        // settings.
        SetScpiCommandAlias(m_XRefLevel_Rise,":DISPlay:"+node+":WINDow2:TRACe:X[:SCALe]:RLEVel");
        SetScpiCommandAlias(m_XScalePerDiv_Rise,":DISPlay:"+node+":WINDow2:TRACe:X[:SCALe]:PDIVision");
        SetScpiCommandAlias(m_XRefPosition_Rise,":DISPlay:"+node+":WINDow2:TRACe:X[:SCALe]:RPOSition");
        SetScpiCommandAlias(m_XAutoScale_Rise,":DISPlay:"+node+":WINDow2:TRACe:X[:SCALe]:COUPle");
        SetScpiCommandAlias(m_YRefLevel_Rise,":DISPlay:"+node+":WINDow2:TRACe:Y[:SCALe]:RLEVel");
        SetScpiCommandAlias(m_YScalePerDiv_Rise,":DISPlay:"+node+":WINDow2:TRACe:Y[:SCALe]:PDIVision");
        SetScpiCommandAlias(m_YRefPosition_Rise,":DISPlay:"+node+":WINDow2:TRACe:Y[:SCALe]:RPOSition");
        SetScpiCommandAlias(m_YAutoScale_Rise,":DISPlay:"+node+":WINDow2:TRACe:Y[:SCALe]:COUPle");
   
            // The third alias window maps to the fall parameters, which are the primary
            // VIEW2:WINDow2 settings.
            SetScpiCommandAlias(m_XRefLevel_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_XScalePerDiv_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_XRefPosition_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_XAutoScale_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:X[:SCALe]:COUPle");
            SetScpiCommandAlias(m_YRefLevel_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_YScalePerDiv_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_YRefPosition_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_YAutoScale_Fall, ":DISPlay:" + node + ":WINDow3:TRACe:Y[:SCALe]:COUPle");
      

            // Extra SENSe-side aliases cover three of the RF envelope X settings: reference value,
            // scale per division and reference position. No SENSe alias is registered for the X
            // auto-scale flag.
            SetScpiCommandAlias(m_XRefLevel_RfEnv, "[:SENSe]:PVTime:XSCale:XRValue");
            SetScpiCommandAlias(m_XScalePerDiv_RfEnv, "[:SENSe]:PVTime:XSCale:XPDivision");
            SetScpiCommandAlias(m_XRefPosition_RfEnv, "[:SENSe]:PVTime:XSCale:XRPosition");

        }
        #endregion

        #region Helpers for Scalex


        //******************************************************************
        // Helpers
        //******************************************************************

        /// <summary>
        /// This step generator implements X100 logligit steps
        /// </summary>
        [DesignerCategoryAttribute("")]
        public class ScalePdivRpgProvider : INumericStepProvider
        {
            public ScalePdivRpgProvider()
            {

            }
            #region INumericStepProvider Members

            /// <param name="curVal"></param>
            /// <param name="numTicks"></param>
            /// <returns></returns>
            public double GetNextValue(double curVal, int numTicks)
            {
                // The increment is a tenth of the current value, computed once per call, so the
                // change is linear in ticks rather than compounding. For example, 1 ms with 3
                // ticks gives 1.3 ms and with -3 ticks gives 0.7 ms. A value of 0 never moves, and
                // -10 ticks gives exactly 0.
                double interval = curVal / 10.0;
                double delta = numTicks * interval;
                return curVal + delta;
            }
            #endregion
        }

        /// <summary>
        /// Provides step for the Ref level for Left, Right
        /// </summary>
        [DesignerCategoryAttribute("")]
        public class RefLevelStepProvider : INumericStepProvider
        {


            #region Private Data Members

            /// <summary>
            /// Holds the scale parameter object itself, not a copy of its value, so later scale
            /// changes alter the step size.
            /// </summary>
            private IDoubleParameter m_ScaleDiv;
            #endregion

            #region Ctor
            /// <summary>
            /// ctor
            /// </summary>
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }
            #endregion

            #region INumericStepProvider Members
            /// <param name="curVal"></param>
            /// <param name="stepCount"></param>
            /// <returns></returns>
            public double GetNextValue(double curVal, int stepCount)
            {
                // The scale is read at the moment of the step, so a scale change made just before
                // the step takes effect immediately.
                double currentScaleDiv = m_ScaleDiv.Value;

                double retVal = 0;
                // Only the sign of stepCount is used: any negative count moves exactly one
                // division down, and any other count, including 0 and counts above 1, moves
                // exactly one division up. For example, with 10 dB per division, -3 steps from 5
                // dBm give -5 dBm. No clamp to MinValue or MaxValue is applied here.
                if (stepCount < 0)
                {
                    retVal = curVal - currentScaleDiv;
                }
                else
                {
                    retVal = curVal + currentScaleDiv;
                }

                return retVal;
            }

            #endregion
        }

        /// <summary>
        /// Provides step for the Ref level for Left, Right
        /// </summary>
        [DesignerCategoryAttribute("")]
        public class RefLevelRpgProvider : INumericStepProvider
        {


            #region Private Data Members

            /// <summary>
            /// Like the step provider, it keeps a reference to the scale parameter so the knob
            /// resolution tracks the current scale.
            /// </summary>
            private IDoubleParameter m_ScaleDiv;

            #endregion

            #region Ctor
            /// <summary>
            /// ctor
            /// </summary>
            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }
            #endregion

            #region INumericStepProvider Members
            /// <param name="curVal"></param>
            /// <param name="numTicks"></param>
            /// <returns></returns>
            public double GetNextValue(double curVal, int numTicks)
            {
                // The resolution is a tenth of the live scale per division, multiplied by the
                // signed tick count. At 10 dB per division, -4 ticks from 0 dBm give -4 dBm. The
                // result is not clamped to the parameter limits in this method.
                double interval = m_ScaleDiv.Value / 10.0;
                double delta = numTicks * interval;
                return curVal + delta;
            }
            #endregion
        }

        #endregion



    
    } // end of class StateFactoryDisplay    
} // end of namespace
