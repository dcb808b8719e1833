/*
 * Builds and configures the display-side parameters of a code-domain measurement, and binds each
 * one to a SCPI command path. The parameters cover the view selector, X/Y scaling for the I/Q
 * error magnitude, phase and EVM traces, Y scaling for the slot EVM, peak CDE, frequency error and
 * CDP traces, code-span limits, and I/Q trace options. The constructor stores the SCPI subsystem
 * name and then calls Initialize. Initialize first creates every parameter object, then sets keys,
 * ranges, defaults, formatting and step providers, and only then registers SCPI paths. Under the
 * WPF UI, a second set of paths rooted at ":DISPlay:RHO" is registered after the first.
 */
using System;
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Utils;

namespace BriroDor.Measurements.WcdmaRho
{
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        protected const int WINDOW_NUMBER = 3;

        #region Variables

        protected const double DoubleParameterMax = 9.9e37;
        protected const double DoubleParameterMin = -9.9e37;

        /// <summary>
        /// Selects which view is shown. It defaults to IQPolar and is bound to the VIEW1[:SELect]
        /// command.
        /// </summary>
        protected IEnumParameter m_ViewSwitch;
        /// <summary>
        /// Numeric form of the view selection. Initialize clamps it to 1–6 with a default of 1, and
        /// binds it to VIEW1:NSELect.
        /// </summary>
        protected IIntParameter m_ViewSwitchNum;

        protected IDoubleParameterArray m_yScaleDiv;
        protected IDoubleParameterArray m_yScaleRef;
        protected IEnumParameterArray m_yScaleRefPos;
        protected IBooleanParameterArray m_yScaleAuto;

        /// <summary>
        /// The I/Q error traces each get a full X and Y scale set of their own: magnitude, phase
        /// and EVM. Each set has a per-division value, a reference level, a reference position and
        /// an auto-couple flag. Three helper methods register these sets under different window
        /// anchors.
        /// </summary>
        protected IDoubleParameter m_yScaleDivMag;
        protected IDoubleParameter m_yScaleDivPhase;
        protected IDoubleParameter m_yScaleDivEvm;
        protected IDoubleParameter m_yScaleRefMag;
        protected IDoubleParameter m_yScaleRefPhase;
        protected IDoubleParameter m_yScaleRefEvm;
        protected IEnumParameter m_yScaleRefPosMag;
        protected IEnumParameter m_yScaleRefPosPhase;
        protected IEnumParameter m_yScaleRefPosEvm;
        protected IBooleanParameter m_yScaleAutoMag;
        protected IBooleanParameter m_yScaleAutoPhase;
        protected IBooleanParameter m_yScaleAutoEvm;

        protected IDoubleParameterArray m_xScaleDiv;
        protected IDoubleParameterArray m_xScaleRef;
        protected IEnumParameterArray m_xScaleRefPos;
        protected IBooleanParameterArray m_xScaleAuto;

        protected IDoubleParameter m_xScaleDivMag;
        protected IDoubleParameter m_xScaleDivPhase;
        protected IDoubleParameter m_xScaleDivEvm;
        protected IDoubleParameter m_xScaleRefMag;
        protected IDoubleParameter m_xScaleRefPhase;
        protected IDoubleParameter m_xScaleRefEvm;
        protected IEnumParameter m_xScaleRefPosMag;
        protected IEnumParameter m_xScaleRefPosPhase;
        protected IEnumParameter m_xScaleRefPosEvm;
        protected IBooleanParameter m_xScaleAutoMag;
        protected IBooleanParameter m_xScaleAutoPhase;
        protected IBooleanParameter m_xScaleAutoEvm;

        /// <summary>
        /// Y-axis scaling for the slot-based traces (EVM, peak CDE, frequency error) and for CDP.
        /// CDP has only a reference level and a per-division value, with no position or auto flag.
        /// </summary>
        private IRelativeAmplitudeParameter m_yScaleRefCdeCde;
        private IDoubleParameter m_yScaleRefCdeEvm;
        private IFrequencyParameter m_yScaleRefCdeFreq;
        private IRelativeAmplitudeParameter m_yScaleRefCdp;

        private IRelativeAmplitudeParameter m_yScaleDivCdeCde;
        private IDoubleParameter m_yScaleDivCdeEvm;
        private IFrequencyParameter m_yScaleDivCdeFreq;
        private IRelativeAmplitudeParameter m_yScaleDivCdp;

        private IEnumParameter m_yScaleRefPosCdeCde;
        private IEnumParameter m_yScaleRefPosCdeEvm;
        private IEnumParameter m_yScaleRefPosCdeFreq;

        private IBooleanParameter m_yScaleAutoCdeCde;
        private IBooleanParameter m_yScaleAutoCdeEvm;
        private IBooleanParameter m_yScaleAutoCdeFreq;

        /// <summary>
        /// Code-domain span limits and the expand flag. The span bounds are 0–448 for the start and
        /// 63–511 for the stop.
        /// </summary>
        private IIntParameter m_StartCodeNumber;
        private IIntParameter m_StopCodeNumber;
        private IBooleanParameter m_Expand;

        /// <summary>
        /// I/Q trace options, all registered under the VIEW1:WINDow2:TRACe branch, or WINDow2:TRACe
        /// in the WPF set.
        /// </summary>
        protected IIntParameter m_ChipOffset;
        protected IIntParameter m_IqChips;
        protected IBooleanParameter m_Interpolation;
        protected IBooleanParameter m_FortyfiveDegRot;
        protected IBooleanParameter m_FullVector;
        protected IEnumParameter m_VecConstln;
        protected IDoubleParameter m_XDelta;

        /// <summary>
        /// Text-view time offset unit and points-per-chip setting. Initialize gives them defaults
        /// but sets no bounds.
        /// </summary>
        private IEnumParameter m_TimeOffsetUnit;
        private IIntParameter m_PointsPerChip;

        /// <summary>
        /// SCPI subsystem node inserted after ":DISPlay:". It is read by SetScpiCommands during
        /// Initialize, so it must be set before Initialize runs.
        /// </summary>
        private string m_ScpiName;
        #endregion

        #region Constructor

        /// <summary>
        /// The base class receives a fixed factory name. scpiName decides the root of every non-WPF
        /// SCPI path built in SetScpiCommands.
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName)
            : base("DisplayStateFactory")
        {
            // This assignment must come before Initialize. Initialize ends by calling
            // SetScpiCommands(m_ScpiName), which would otherwise build paths from a null name.
            m_ScpiName = scpiName;
            Initialize();
        }

        #endregion

        #region Initialize

        // Initialize all variables.
        private void Initialize()
        {
            // Creation phase: every field is instantiated here before any property is set below.
            // The configuration block dereferences each field, so a field left out here would
            // throw a NullReferenceException there.
            m_ViewSwitch = new EnumParameter<ViewSelect>
                (true, null);

            m_ViewSwitchNum = new IntParameter();

            m_yScaleDivEvm = new DoubleParameter();
            m_yScaleDivMag = new DoubleParameter();
            m_yScaleDivPhase = new DoubleParameter();

            m_yScaleRefEvm = new DoubleParameter();
            m_yScaleRefMag = new DoubleParameter();
            m_yScaleRefPhase = new DoubleParameter();

            m_yScaleRefPosEvm = new EnumParameter<YRefPosition>
                (true, null);

            m_yScaleRefPosMag = new EnumParameter<YRefPosition>
                (true, null);

            m_yScaleRefPosPhase = new EnumParameter<YRefPosition>
                (true, null);

            m_yScaleAutoEvm = new BooleanParameter();
            m_yScaleAutoMag = new BooleanParameter();
            m_yScaleAutoPhase = new BooleanParameter();

            m_xScaleDivEvm = new DoubleParameter();
            m_xScaleDivMag = new DoubleParameter();
            m_xScaleDivPhase = new DoubleParameter();

            m_xScaleRefEvm = new DoubleParameter();
            m_xScaleRefMag = new DoubleParameter();
            m_xScaleRefPhase = new DoubleParameter();

            m_xScaleRefPosEvm = new EnumParameter<XRefPosition>
                (true, null);

            m_xScaleRefPosMag = new EnumParameter<XRefPosition>
                (true, null);

            m_xScaleRefPosPhase = new EnumParameter<XRefPosition>
                (true, null);

            m_xScaleAutoEvm = new BooleanParameter();
            m_xScaleAutoMag = new BooleanParameter();
            m_xScaleAutoPhase = new BooleanParameter();

            m_yScaleRefCdeCde = new RelativeAmplitudeParameter();
            m_yScaleRefCdeEvm = new DoubleParameter();
            m_yScaleRefCdeFreq = new FrequencyParameter();
            m_yScaleRefCdp = new RelativeAmplitudeParameter();

            m_yScaleDivCdeCde = new RelativeAmplitudeParameter();
            m_yScaleDivCdeEvm = new DoubleParameter();
            m_yScaleDivCdeFreq = new FrequencyParameter();
            m_yScaleDivCdp = new RelativeAmplitudeParameter();

            m_yScaleRefPosCdeCde = new EnumParameter<YRefPosition>
                (true, null);

            m_yScaleRefPosCdeEvm = new EnumParameter<YRefPosition>
                (true, null);

            m_yScaleRefPosCdeFreq = new EnumParameter<YRefPosition>
                (true, null);

            m_yScaleAutoCdeCde = new BooleanParameter();
            m_yScaleAutoCdeEvm = new BooleanParameter();
            m_yScaleAutoCdeFreq = new BooleanParameter();

            m_StartCodeNumber = new IntParameter();
            m_StopCodeNumber = new IntParameter();

            m_ChipOffset = new IntParameter();
            m_IqChips = new IntParameter();
            m_Interpolation = new BooleanParameter();
            m_FortyfiveDegRot = new BooleanParameter();
            m_FullVector = new BooleanParameter();
            m_VecConstln = new EnumParameter<VecConstlnEnum>
                (true, null);
            m_XDelta = new DoubleParameter();

            m_Expand = new BooleanParameter();

            m_TimeOffsetUnit = new EnumParameter<TimeOffsetUnit>
                (true, null);

            m_PointsPerChip = new IntParameter();


            // DefaultValue and Value are set to the same value throughout this method, so a
            // freshly built factory already matches its reset state.
            m_ViewSwitch.DefaultValue = ViewSelect.IQPolar;
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.Value = ViewSelect.IQPolar;

            // MaxValue 6 and MinValue 1 bound the numeric view index. Value starts at 1 to match
            // DefaultValue.
            m_ViewSwitchNum.DefaultValue = 1;
            m_ViewSwitchNum.Key = "ViewSwitchNum";
            m_ViewSwitchNum.MaxValue = 6;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;

            // Y Scale/Div for the magnitude error trace, in percent. It runs from 0.1 to 50,
            // defaults to 1.0, and is shown with two fixed decimals. StepProvider is built with
            // 0.5 and RpgProvider with 0.01.
            m_yScaleDivMag.DefaultValue = 1.0;
            m_yScaleDivMag.DisabledErrorMessage = ""; 
            m_yScaleDivMag.EntryQuantizer = null;
            m_yScaleDivMag.FormatString = "{0:A3}";
            m_yScaleDivMag.MaxValue = 50.0;
            m_yScaleDivMag.MinValue = .1;
            m_yScaleDivMag.Key = "YScaleDivMag";
            m_yScaleDivMag.RpgTicksPerRevolution = 1;
            m_yScaleDivMag.Value = 1.0;
            m_yScaleDivMag.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivMag.DisplayName = "Y Scale/Div";
            m_yScaleDivMag.StepProvider = new ConstantStepProvider(.5);
            m_yScaleDivMag.RpgProvider = new ConstantStepProvider(.01);
            m_yScaleDivMag.FormattedValueSuffix = "%";

            // Y Scale/Div for the phase error trace, in degrees. It runs from 0.01 to 360 with a
            // default of 0.5.
            m_yScaleDivPhase.DefaultValue = .5;
            m_yScaleDivPhase.DisabledErrorMessage = ""; 
            m_yScaleDivPhase.EntryQuantizer = null;
            m_yScaleDivPhase.FormatString = "{0:A4}";
            m_yScaleDivPhase.MaxValue = 360;
            m_yScaleDivPhase.MinValue = .01;
            m_yScaleDivPhase.Key = "YScaleDivPhase";
            m_yScaleDivPhase.RpgTicksPerRevolution = 1;
            m_yScaleDivPhase.Value = .5;
            m_yScaleDivPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivPhase.DisplayName = "Y Scale/Div";
            m_yScaleDivPhase.StepProvider = new ConstantStepProvider(.5);
            m_yScaleDivPhase.RpgProvider = new ConstantStepProvider(.01);
            m_yScaleDivPhase.FormattedValueSuffix = "°";

            // Y Scale/Div for the EVM trace, in percent. The 0.1–50 range matches magnitude, but
            // the default is 0.5 instead of 1.0.
            m_yScaleDivEvm.DefaultValue = .5;
            m_yScaleDivEvm.DisabledErrorMessage = ""; 
            m_yScaleDivEvm.EntryQuantizer = null;
            m_yScaleDivEvm.FormatString = "{0:A4}";
            m_yScaleDivEvm.MaxValue = 50;
            m_yScaleDivEvm.MinValue = .1;
            m_yScaleDivEvm.Key = "YScaleDivEvm";
            m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivEvm.DefaultValue = .5;
            m_yScaleDivEvm.Value = .5;
            m_yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivEvm.DisplayName = "Y Scale/Div";
            m_yScaleDivEvm.StepProvider = new ConstantStepProvider(.5);
            m_yScaleDivEvm.RpgProvider = new ConstantStepProvider(.01);
            m_yScaleDivEvm.FormattedValueSuffix = "%";

            // Y reference level for magnitude error, in percent, limited to ±500 with a default of
            // 0.
            m_yScaleRefMag.DefaultValue = 0.0;
            m_yScaleRefMag.DisabledErrorMessage = ""; 
            m_yScaleRefMag.EntryQuantizer = null;
            m_yScaleRefMag.FormatString = "{0:A3}";
            m_yScaleRefMag.MaxValue = 500.0;
            m_yScaleRefMag.MinValue = -500.0;
            m_yScaleRefMag.Key = "YScaleRefMag";
            m_yScaleRefMag.RpgTicksPerRevolution = 1;
            m_yScaleRefMag.Value = 0.0;
            m_yScaleRefMag.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefMag.DisplayName = "Y Ref";
            m_yScaleRefMag.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefMag.RpgProvider = new ConstantStepProvider(.1);
            m_yScaleRefMag.FormattedValueSuffix = "%";

            // Y reference level for phase error, in degrees. The ±36000 limit equals ±100 full
            // turns, since 36000 / 360 = 100.
            m_yScaleRefPhase.DefaultValue = 0.0;
            m_yScaleRefPhase.DisabledErrorMessage = ""; 
            m_yScaleRefPhase.EntryQuantizer = null;
            m_yScaleRefPhase.FormatString = "{0:A6}";
            m_yScaleRefPhase.MaxValue = 36000.0;
            m_yScaleRefPhase.MinValue = -36000.0;
            m_yScaleRefPhase.Key = "YScaleRefPhase";
            m_yScaleRefPhase.RpgTicksPerRevolution = 1;
            m_yScaleRefPhase.Value = 0.0;
            m_yScaleRefPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefPhase.DisplayName = "Y Ref";
            m_yScaleRefPhase.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefPhase.RpgProvider = new ConstantStepProvider(.01);
            m_yScaleRefPhase.FormattedValueSuffix = "°";

            // Y reference level for EVM, with the same ±500 percent bounds and step settings as
            // magnitude.
            m_yScaleRefEvm.DefaultValue = 0.0;
            m_yScaleRefEvm.DisabledErrorMessage = ""; 
            m_yScaleRefEvm.EntryQuantizer = null;
            m_yScaleRefEvm.FormatString = "{0:A4}";
            m_yScaleRefEvm.MaxValue = 500.0;
            m_yScaleRefEvm.MinValue = -500.0;
            m_yScaleRefEvm.Key = "YScaleRefEvm";
            m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefEvm.Value = 0.0;
            m_yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefEvm.DisplayName = "Y Ref";
            m_yScaleRefEvm.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefEvm.RpgProvider = new ConstantStepProvider(.1);
            m_yScaleRefEvm.FormattedValueSuffix = "%";

            // Reference positions: magnitude and phase anchor their reference at Center, while EVM
            // defaults to Bottom.
            m_yScaleRefPosMag.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosMag.DisabledErrorMessage = ""; 
            m_yScaleRefPosMag.FormatProvider = null;
            m_yScaleRefPosMag.Key = "YScaleRefPosMag";
            m_yScaleRefPosMag.Value = YRefPosition.Center;

            m_yScaleRefPosPhase.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosPhase.DisabledErrorMessage = ""; 
            m_yScaleRefPosPhase.FormatProvider = null;
            m_yScaleRefPosPhase.Key = "YScaleRefPosPhase";
            m_yScaleRefPosPhase.Value = YRefPosition.Center;

            m_yScaleRefPosEvm.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosEvm.DisabledErrorMessage = ""; 
            m_yScaleRefPosEvm.FormatProvider = null;
            m_yScaleRefPosEvm.Key = "YScaleRefPosEvm";
            m_yScaleRefPosEvm.Value = YRefPosition.Bottom;

            // Y auto-couple flags for the three I/Q error traces. Each starts true with WrapAround
            // enabled, and each maps to a Y[:SCALe]:COUPle command.
            m_yScaleAutoMag.DefaultValue = true;
            m_yScaleAutoMag.DisabledErrorMessage = ""; 
            m_yScaleAutoMag.FormatProvider = null;
            m_yScaleAutoMag.FormattedValue = "Off";
            m_yScaleAutoMag.Key = "YScaleAutoMag";
            m_yScaleAutoMag.Value = true;
            m_yScaleAutoMag.WrapAround = true;

            m_yScaleAutoPhase.DefaultValue = true;
            m_yScaleAutoPhase.DisabledErrorMessage = ""; 
            m_yScaleAutoPhase.FormatProvider = null;
            m_yScaleAutoPhase.FormattedValue = "Off";
            m_yScaleAutoPhase.Key = "YScaleAutoPhase";
            m_yScaleAutoPhase.Value = true;
            m_yScaleAutoPhase.WrapAround = true;

            m_yScaleAutoEvm.DefaultValue = true;
            m_yScaleAutoEvm.DisabledErrorMessage = ""; 
            m_yScaleAutoEvm.FormatProvider = null;
            m_yScaleAutoEvm.FormattedValue = "Off";
            m_yScaleAutoEvm.Key = "YScaleAutoEvm";
            m_yScaleAutoEvm.Value = true;
            m_yScaleAutoEvm.WrapAround = true;

            // X Scale/Div for magnitude, in chips, with a range of 64–38400 and a default of 3840.
            // The step keys use the XScaleStepRule table, in which 3840 lies between the entries
            // 3000 and 5000.
            m_xScaleDivMag.DefaultValue = 3840.0;
            m_xScaleDivMag.DisabledErrorMessage = ""; 
            m_xScaleDivMag.EntryQuantizer = null;
            m_xScaleDivMag.FormatString = "{0:F5}";
            m_xScaleDivMag.MaxValue = 38400.0;
            m_xScaleDivMag.MinValue = 64.0;
            m_xScaleDivMag.Key = "XScaleDivMag";
            m_xScaleDivMag.Value = 3840.0;
            m_xScaleDivMag.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleDivMag.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleDivMag.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivMag.DisplayName = "X Scale/Div";
            m_xScaleDivMag.FormattedValueSuffix = "chips";

            // The phase X Scale/Div uses the same bounds, default and step table as magnitude.
            m_xScaleDivPhase.DefaultValue = 3840.0;
            m_xScaleDivPhase.DisabledErrorMessage = ""; 
            m_xScaleDivPhase.EntryQuantizer = null;
            m_xScaleDivPhase.FormatString = "{0:F5}";
            m_xScaleDivPhase.MaxValue = 38400.0;
            m_xScaleDivPhase.MinValue = 64.0;
            m_xScaleDivPhase.Key = "XScaleDivPhase";
            m_xScaleDivPhase.Value = 3840.0;
            m_xScaleDivPhase.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleDivPhase.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleDivPhase.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivPhase.DisplayName = "X Scale/Div";
            m_xScaleDivPhase.FormattedValueSuffix = "chips";

            // The EVM X Scale/Div uses the same bounds, default and step table as magnitude.
            m_xScaleDivEvm.DefaultValue = 3840.0;
            m_xScaleDivEvm.DisabledErrorMessage = ""; 
            m_xScaleDivEvm.EntryQuantizer = null;
            m_xScaleDivEvm.FormatString = "{0:F5}";
            m_xScaleDivEvm.MaxValue = 38400.0;
            m_xScaleDivEvm.MinValue = 64.0;
            m_xScaleDivEvm.Key = "XScaleDivEvm";
            m_xScaleDivEvm.Value = 3840.0;
            m_xScaleDivEvm.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleDivEvm.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleDivEvm.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivEvm.DisplayName = "X Scale/Div";
            m_xScaleDivEvm.FormattedValueSuffix = "chips";

            // X reference for magnitude, in chips, from 0 to 5,000,000. That upper bound equals
            // the last entry of XScaleStepRule, which is also the step table used here.
            m_xScaleRefMag.DisabledErrorMessage = "";
            m_xScaleRefMag.EntryQuantizer = null;
            m_xScaleRefMag.FormatString = "{0:F5}";
            m_xScaleRefMag.MaxValue = 5000000.0;
            m_xScaleRefMag.MinValue = 0.0;
            m_xScaleRefMag.Key = "XScaleRefMag";
            m_xScaleRefMag.RpgTicksPerRevolution = 1;
            m_xScaleRefMag.DefaultValue = 0.0;
            m_xScaleRefMag.Value = 0.0;
            m_xScaleRefMag.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleRefMag.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleRefMag.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefMag.DisplayName = "X Ref";
            m_xScaleRefMag.FormattedValueSuffix = "chips";

            // The phase X reference copies the magnitude X reference settings. Only the order of
            // assignments differs.
            m_xScaleRefPhase.DisabledErrorMessage = "";
            m_xScaleRefPhase.EntryQuantizer = null;
            m_xScaleRefPhase.FormatString = "{0:F5}";
            m_xScaleRefPhase.MaxValue = 5000000.0;
            m_xScaleRefPhase.MinValue = 0.0;
            m_xScaleRefPhase.DefaultValue = 0.0;
            m_xScaleRefPhase.Value = 0.0;
            m_xScaleRefPhase.Key = "XScaleRefPhase";
            m_xScaleRefPhase.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleRefPhase.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleRefPhase.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefPhase.DisplayName = "X Ref";
            m_xScaleRefPhase.FormattedValueSuffix = "chips";

            // The EVM X reference copies the magnitude X reference settings.
            m_xScaleRefEvm.DisabledErrorMessage = "";
            m_xScaleRefEvm.EntryQuantizer = null;
            m_xScaleRefEvm.FormatString = "{0:F5}";
            m_xScaleRefEvm.MaxValue = 5000000.0;
            m_xScaleRefEvm.MinValue = 0.0;
            m_xScaleRefEvm.DefaultValue = 0.0;
            m_xScaleRefEvm.Value = 0.0;
            m_xScaleRefEvm.Key = "XScaleRefEvm";
            m_xScaleRefEvm.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleRefEvm.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleRefEvm.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefEvm.DisplayName = "X Ref";
            m_xScaleRefEvm.FormattedValueSuffix = "chips";

            // X reference positions default to Left for all three I/Q error traces. WrapAround is
            // set on each.
            m_xScaleRefPosMag.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosMag.DisabledErrorMessage = ""; 
            m_xScaleRefPosMag.FormatProvider = null;
            m_xScaleRefPosMag.Key = "XScaleRefPosMag";
            m_xScaleRefPosMag.Value = XRefPosition.Left;
            m_xScaleRefPosMag.WrapAround = true;

            m_xScaleRefPosPhase.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosPhase.DisabledErrorMessage = ""; 
            m_xScaleRefPosPhase.FormatProvider = null;
            m_xScaleRefPosPhase.Key = "XScaleRefPosPhase";
            m_xScaleRefPosPhase.Value = XRefPosition.Left;
            m_xScaleRefPosPhase.WrapAround = true;

            m_xScaleRefPosEvm.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosEvm.DisabledErrorMessage = ""; 
            m_xScaleRefPosEvm.FormatProvider = null;
            m_xScaleRefPosEvm.Key = "XScaleRefPosEvm";
            m_xScaleRefPosEvm.Value = XRefPosition.Left;
            m_xScaleRefPosEvm.WrapAround = true;

            // X auto-couple flags, set up the same way as the Y flags above.
            m_xScaleAutoMag.DefaultValue = true;
            m_xScaleAutoMag.DisabledErrorMessage = ""; 
            m_xScaleAutoMag.FormatProvider = null;
            m_xScaleAutoMag.FormattedValue = "Off";
            m_xScaleAutoMag.Key = "XScaleAutoMag";
            m_xScaleAutoMag.Value = true;
            m_xScaleAutoMag.WrapAround = true;

            m_xScaleAutoPhase.DefaultValue = true;
            m_xScaleAutoPhase.DisabledErrorMessage = ""; 
            m_xScaleAutoPhase.FormatProvider = null;
            m_xScaleAutoPhase.FormattedValue = "Off";
            m_xScaleAutoPhase.Key = "XScaleAutoPhase";
            m_xScaleAutoPhase.Value = true;
            m_xScaleAutoPhase.WrapAround = true;

            m_xScaleAutoEvm.DefaultValue = true;
            m_xScaleAutoEvm.DisabledErrorMessage = "";
            m_xScaleAutoEvm.FormatProvider = null;
            m_xScaleAutoEvm.FormattedValue = "Off";
            m_xScaleAutoEvm.Key = "XScaleAutoEvm";
            m_xScaleAutoEvm.Value = true;
            m_xScaleAutoEvm.WrapAround = true;

            // Code span start, 0–448 in steps of 1. 448 = 511 − 63, so the latest start still
            // leaves a 64-code window ending at the maximum stop of 511.
            m_StartCodeNumber.Key = "Code Span Start Code Number";
            m_StartCodeNumber.MaxValue = 448;
            m_StartCodeNumber.MinValue = 0;
            m_StartCodeNumber.DefaultValue = 0;
            m_StartCodeNumber.Value = 0;
            m_StartCodeNumber.FormatString = "{0:D}";
            m_StartCodeNumber.StepProvider = new ConstantStepProvider(1);
            m_StartCodeNumber.RpgProvider = new ConstantStepProvider(1);
            m_StartCodeNumber.DisplayName = "Code Span Start Code Number";

            // Code span stop, 63–511, defaulting to 511. Together with the start default of 0, the
            // initial span covers codes 0 through 511.
            m_StopCodeNumber.Key = "Code Span Stop Code Number";
            m_StopCodeNumber.MaxValue = 511;
            m_StopCodeNumber.MinValue = 63;
            m_StopCodeNumber.DefaultValue = 511;
            m_StopCodeNumber.Value = 511;
            m_StopCodeNumber.FormatString = "{0:D}";
            m_StopCodeNumber.StepProvider = new ConstantStepProvider(1);
            m_StopCodeNumber.RpgProvider = new ConstantStepProvider(1);
            m_StopCodeNumber.DisplayName = "Code Span Stop Code Number";

            // Code-domain expand flag, off by default. It gets no SCPI command in this class.
            m_Expand.Key = "Code Domain Expand";
            m_Expand.DefaultValue = false;
            m_Expand.Value = false;

            // Reference level for the slot EVM trace, ±500 percent. The "{0:F2}" format plus the
            // "%" suffix would show 12.5 as "12.50" followed by the suffix.
            m_yScaleRefCdeEvm.Key = "Y Scale Ref CDE/EVM";
            m_yScaleRefCdeEvm.MaxValue = 500.0;
            m_yScaleRefCdeEvm.MinValue = -500.0;
            m_yScaleRefCdeEvm.DefaultValue = 0d;
            m_yScaleRefCdeEvm.Value = 0d;
            m_yScaleRefCdeEvm.FormatString = "{0:F2}"; 
            m_yScaleRefCdeEvm.FormattedValueSuffix = "%";
            m_yScaleRefCdeEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefCdeEvm.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefCdeEvm.RpgProvider = new ConstantStepProvider(1.0);

            // Reference level for the peak CDE trace, ±250 dB. The unit is part of the format
            // string itself, so under .NET composite formatting −3.5 reads "−3.50dB".
            m_yScaleRefCdeCde.Key = "Y Scale Ref CDE/CDE";
            m_yScaleRefCdeCde.MaxValue = 250.0;
            m_yScaleRefCdeCde.MinValue = -250.0;
            m_yScaleRefCdeCde.DefaultValue = 0d;
            m_yScaleRefCdeCde.Value = 0d;
            m_yScaleRefCdeCde.FormatString = "{0:F2}dB";
            m_yScaleRefCdeCde.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefCdeCde.StepProvider = new ConstantStepProvider(0.15);
            m_yScaleRefCdeCde.RpgProvider = new ConstantStepProvider(0.01);

            // Reference level for the frequency error trace, in hertz, limited to ±4.3214E9.
            // Accuracy is fixed at zero decimals.
            m_yScaleRefCdeFreq.Key = "Y Scale Ref CDE/FreqError";
            m_yScaleRefCdeFreq.MaxValue = 4.3214E9;
            m_yScaleRefCdeFreq.MinValue = -4.3214E9;
            m_yScaleRefCdeFreq.DefaultValue = 0d;
            m_yScaleRefCdeFreq.Value = 0d;
            m_yScaleRefCdeFreq.FormatString = "{0:A2}Hz";
            m_yScaleRefCdeFreq.Accuracy = AccuracyFactory.Fixed(0);
            m_yScaleRefCdeFreq.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefCdeFreq.RpgProvider = new ConstantStepProvider(10.0);

            // Reference level for the CDP trace, ±250 dB. It has the same format as the CDE
            // reference but a larger StepProvider value, 0.5 instead of 0.15.
            m_yScaleRefCdp.Key = "Y Scale Ref CDP";
            m_yScaleRefCdp.MaxValue = 250.0;
            m_yScaleRefCdp.MinValue = -250.0;
            m_yScaleRefCdp.DefaultValue = 0d;
            m_yScaleRefCdp.Value = 0d;
            m_yScaleRefCdp.FormatString = "{0:F2}dB";
            m_yScaleRefCdp.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefCdp.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCdp.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefCdp.DisplayName = "Y Ref";

            //Cde...

            m_yScaleDivCdeEvm.Key = "Y Scale Div CDE/EVM";
            // Per-division value for slot EVM, 0.1–50 percent with a default of 0.5. Its step keys
            // use the YScaleCdeEvm table, whose entries also run from 0.1 to 50.
            m_yScaleDivCdeEvm.MaxValue = 50.0;
            m_yScaleDivCdeEvm.MinValue = .1;
            m_yScaleDivCdeEvm.DefaultValue = .5;
            m_yScaleDivCdeEvm.Value = .5;
            m_yScaleDivCdeEvm.FormatString = "{0:F2}"; 
            m_yScaleDivCdeEvm.FormattedValueSuffix = "%";
            m_yScaleDivCdeEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivCdeEvm.RpgProvider = new ConstantStepProvider(.01);
            m_yScaleDivCdeEvm.StepProvider = new PredefinedStepProvider(YScaleCdeEvm);
            m_yScaleDivCdeEvm.DisplayName = "Y Scale/Div";

            // Per-division value for peak CDE, 0.1–20 dB, defaulting to the first YScaleCdeEvm
            // entry (0.1). That table continues past this 20 dB maximum up to 50.
            m_yScaleDivCdeCde.Key = "Y Scale/Div CDE";
            m_yScaleDivCdeCde.MaxValue = 20.0;
            m_yScaleDivCdeCde.MinValue = .1;
            m_yScaleDivCdeCde.DefaultValue = .1;
            m_yScaleDivCdeCde.Value = .1;
            m_yScaleDivCdeCde.FormatString = "{0:F2}dB";
            m_yScaleDivCdeCde.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivCdeCde.RpgProvider = new ConstantStepProvider(.01);
            m_yScaleDivCdeCde.StepProvider = new PredefinedStepProvider(YScaleCdeEvm);

            // Per-division value for frequency error, 1 Hz to 1E9 Hz. It steps through
            // XScaleDoubleStepRule, which spans 0.1 to 5,000,000, so both ends of that table fall
            // inside or below this range.
            m_yScaleDivCdeFreq.Key = "Y Scale Div CDE/FreqError";
            m_yScaleDivCdeFreq.MaxValue = 1.0E9;
            m_yScaleDivCdeFreq.MinValue = 1;
            m_yScaleDivCdeFreq.DefaultValue = 1;
            m_yScaleDivCdeFreq.Value = 1;
            m_yScaleDivCdeFreq.FormatString = "{0:A4}Hz";
            m_yScaleDivCdeFreq.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivCdeFreq.RpgProvider = new ConstantStepProvider(1);
            m_yScaleDivCdeFreq.StepProvider = new PredefinedStepProvider(XScaleDoubleStepRule);

            // Per-division value for CDP, 0.1–20 dB, default 10. The "{0:F1}dB" format renders the
            // default as "10.0dB".
            m_yScaleDivCdp.Key = "Y Scale Div CDP";
            m_yScaleDivCdp.MaxValue = 20.0;
            m_yScaleDivCdp.MinValue = .1;
            m_yScaleDivCdp.DefaultValue = 10;
            m_yScaleDivCdp.Value = 10;
            m_yScaleDivCdp.FormatString = "{0:F1}dB";
            m_yScaleDivCdp.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleDivCdp.StepProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCdp.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCdp.DisplayName = "Y Scale/Div";

            //Pos...

            m_yScaleRefPosCdeEvm.Key = "Y Scale RefPos CDE/EVM";
            // Y reference positions for the slot traces: EVM at Bottom, peak CDE at Top and
            // frequency error at Center.
            m_yScaleRefPosCdeEvm.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosCdeEvm.Value = YRefPosition.Bottom;

            m_yScaleRefPosCdeCde.Key = "Y Scale RefPos CDE";
            m_yScaleRefPosCdeCde.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCdeCde.Value = YRefPosition.Top;

            m_yScaleRefPosCdeFreq.Key = "Y Scale RefPos CDE/FreqError";
            m_yScaleRefPosCdeFreq.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosCdeFreq.Value = YRefPosition.Center;

            //Auto...

            m_yScaleAutoCdeEvm.Key = "Y Scale Auto CDE/EVM";
            // Y auto-couple flags for the slot traces, all starting true. They bind to the COUPle
            // commands in the slot helper methods.
            m_yScaleAutoCdeEvm.DefaultValue = true;
            m_yScaleAutoCdeEvm.Value = true;

            m_yScaleAutoCdeCde.Key = "Y Scale Auto CDE";
            m_yScaleAutoCdeCde.DefaultValue = true;
            m_yScaleAutoCdeCde.Value = true;

            m_yScaleAutoCdeFreq.Key = "Y Scale Auto CDE/FreqError";
            m_yScaleAutoCdeFreq.DefaultValue = true;
            m_yScaleAutoCdeFreq.Value = true;

            // Time offset unit for the text view, defaulting to Chip. It is bound to TFUNit in
            // both SCPI sets.
            m_TimeOffsetUnit.Key = "Time Offset Unit";
            m_TimeOffsetUnit.DefaultValue = TimeOffsetUnit.Chip;
            m_TimeOffsetUnit.Value = TimeOffsetUnit.Chip;

            // Points per chip defaults to 8. No bounds or SCPI command are set for it here.
            m_PointsPerChip.Key = "Points/Chip";
            m_PointsPerChip.DefaultValue = 8;
            m_PointsPerChip.Value = 8;

            // Chip offset into the I/Q trace, 0–5120 chips. StepProvider is built with 10 and
            // RpgProvider with 1.
            m_ChipOffset.DefaultValue = 0;
            m_ChipOffset.Value = 0;

            m_ChipOffset.MaxValue = 5120;
            m_ChipOffset.MinValue = 0;

            m_ChipOffset.Key = "ChipOffset";
            m_ChipOffset.FormatString = "{0:D}";
            m_ChipOffset.DisplayName = "Chip Offset";
            m_ChipOffset.FormattedValueSuffix = "chips";

            m_ChipOffset.StepProvider = new ConstantStepProvider(10);
            m_ChipOffset.RpgProvider = new ConstantStepProvider(1);

            // Number of chips shown in the I/Q trace, 1–5120, defaulting to 2560, which is half
            // the maximum. Its step settings match the chip offset.
            m_IqChips.DefaultValue = 2560;
            m_IqChips.Value = 2560;
            m_IqChips.MaxValue = 5120;
            m_IqChips.MinValue = 1;
            m_IqChips.FormatString = "{0:D}";
            m_IqChips.Key = "IqChips";
            m_IqChips.DisplayName = "I/Q Chips";
            m_IqChips.FormattedValueSuffix = "chips";

            m_IqChips.StepProvider = new ConstantStepProvider(10);
            m_IqChips.RpgProvider = new ConstantStepProvider(1);

            // The three I/Q trace booleans (interpolation, 45-degree rotation, full vector) start
            // false. They are saved and recalled as AmpCorrectableState, and get no DefaultValue
            // here.
            m_Interpolation.DisabledErrorMessage = ""; 
            m_Interpolation.FormatProvider = null;
            m_Interpolation.FormattedValue = "Off";
            m_Interpolation.Key = "Interpolation";
            m_Interpolation.SaveRecallType = SaveRecallType.AmpCorrectableState;
            m_Interpolation.Value = false;
            m_Interpolation.WrapAround = true;

            m_FortyfiveDegRot.DisabledErrorMessage = ""; 
            m_FortyfiveDegRot.FormatProvider = null;
            m_FortyfiveDegRot.FormattedValue = "Off";
            m_FortyfiveDegRot.Key = "45DegRot";
            m_FortyfiveDegRot.SaveRecallType = SaveRecallType.AmpCorrectableState;
            m_FortyfiveDegRot.Value = false;
            m_FortyfiveDegRot.WrapAround = true;

            m_FullVector.DisabledErrorMessage = ""; 
            m_FullVector.FormatProvider = null;
            m_FullVector.FormattedValue = "Off";
            m_FullVector.Key = "FullVector";
            m_FullVector.SaveRecallType = SaveRecallType.AmpCorrectableState;
            m_FullVector.Value = false;
            m_FullVector.WrapAround = true;

            // Polar trace mode, defaulting to VecAndConstln. It is bound to the TRACe:POLar
            // command.
            m_VecConstln.DefaultValue = VecConstlnEnum.VecAndConstln;
            m_VecConstln.Key = "VecAndConstln";
            m_VecConstln.Value = VecConstlnEnum.VecAndConstln;

            // Value is copied from DefaultValue, so both stay 1.0 unless the default line changes.
            m_XDelta.Key = "X Delta";
            m_XDelta.DefaultValue = 1.0;
            m_XDelta.Value = m_XDelta.DefaultValue;

            // SCPI registration runs last because every parameter must already have its key and
            // limits set when it is bound.
            SetScpiCommands(m_ScpiName);

            // When the UI type is WPF, a second path set is registered on top of the first. For
            // scpiName "RHO", ChipOffset then has both ":DISPlay:RHO:VIEW1:WINDow2:TRACe:COFFset"
            // and ":DISPlay:RHO:WINDow2:TRACe:COFFset".
            if (EnumUtils.CurrentUiType == UiType.Wpf) {
                SetScpiCommandsWpf();
            }
        }

        /// <summary>
        /// Builds every non-WPF path under ":DISPlay:&lt;scpiName&gt;". Bracketed nodes such as
        /// "[:STATe]" follow the SCPI convention for optional path elements.
        /// </summary>
        private void SetScpiCommands(string scpiName) {
            // For scpiName "RHO", the subsystem is ":DISPlay:RHO". All paths below are appended to
            // it.
            string subsystem = ":DISPlay:" + scpiName;

            // The I/Q trace options all live under VIEW1:WINDow2:TRACe.
            SetScpiCommand(m_ChipOffset, subsystem + ":VIEW1:WINDow2:TRACe:COFFset");
            SetScpiCommand(m_FortyfiveDegRot, subsystem + ":VIEW1:WINDow2:TRACe:ROTQpi[:STATe]");
            // Interpolation gets a SCPI path only when the subsystem name differs from "RHO". The
            // WPF set never registers it either.
            if (scpiName != "RHO") {
                SetScpiCommand(m_Interpolation, subsystem + ":VIEW1:WINDow2:TRACe:INTPolation[:STATe]");
            }
            SetScpiCommand(m_IqChips, subsystem + ":VIEW1:WINDow2:TRACe:IQCHips");
            SetScpiCommand(m_FullVector, subsystem + ":VIEW1:WINDow2:TRACe:FVECtor[:STATe]");
            SetScpiCommand(m_VecConstln, subsystem + ":VIEW1:WINDow2:TRACe:POLar");

            // View selection is bound both by enum (SELect) and by number (NSELect).
            SetScpiCommand(m_ViewSwitch, subsystem + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSwitchNum, subsystem + ":VIEW1:NSELect");

            // The three I/Q error traces take windows 1, 2 and 3 of VIEW2, in the order EVM,
            // magnitude, phase.
            SetIQErrorEvmXYScaleParametersScpi(subsystem + ":VIEW2:WINDow1");
            SetIQErrorMagXYScaleParametersSCPI(subsystem + ":VIEW2:WINDow2");
            SetIQErrorPhaseXYScaleParametersScpi(subsystem + ":VIEW2:WINDow3");

            // The slot traces sit in VIEW6. EVM uses the bare ":WINDow" node, while peak CDE and
            // frequency error use WINDow2 and WINDow3. Slot EVM reference, for example, becomes
            // ":DISPlay:RHO:VIEW6:WINDow:TRACe:Y[:SCALe]:RLEVel".
            SetSlotEvmYScaleParametersScpi(subsystem +   ":VIEW6:WINDow");
            SetSlotPeakCdeYScaleParametersScpi(subsystem + ":VIEW6:WINDow2");
            SetSlotFreqErrorYScaleParametersScpi(subsystem + ":VIEW6:WINDow3");

            // CDP scaling is bound under VIEW3 with the bare ":WINDow" node.
            SetCdpYScaleParametersScpi(subsystem +   ":VIEW3:WINDow");

            SetScpiCommand(m_ViewSwitch, subsystem + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSwitchNum, subsystem + ":VIEW1:NSELect");

            // Code span limits are bound under CDOMain:SPAN, outside the VIEW hierarchy.
            SetScpiCommand(m_StartCodeNumber, subsystem + ":CDOMain:SPAN:STARt");
            SetScpiCommand(m_StopCodeNumber, subsystem + ":CDOMain:SPAN:STOP");

            // Time offset unit is bound under VIEW1's bare window, in its TEXT branch.
            SetScpiCommand(m_TimeOffsetUnit, subsystem + ":VIEW1:WINDow:TEXT:TFUNit");
        }

        /// <summary>
        /// WPF path set. It drops the VIEW level and numbers windows directly, and it is always
        /// rooted at ":DISPlay:RHO" whatever scpiName was passed.
        /// </summary>
        private void SetScpiCommandsWpf() {
            string baseScpi = ":DISPlay:RHO";

            SetScpiCommand(m_ChipOffset, baseScpi + ":WINDow2:TRACe:COFFset");
            SetScpiCommand(m_FortyfiveDegRot, baseScpi + ":WINDow2:TRACe:ROTQpi[:STATe]");
            SetScpiCommand(m_IqChips, baseScpi + ":WINDow2:TRACe:IQCHips");
            SetScpiCommand(m_FullVector, baseScpi + ":WINDow2:TRACe:FVECtor[:STATe]");
            SetScpiCommand(m_VecConstln, baseScpi + ":WINDow2:TRACe:POLar");

            // Window numbering in the WPF set: 3–5 for the I/Q error traces, 6 for CDP and 10–12
            // for the slot traces. The same helpers are reused with these anchors.
            SetIQErrorEvmXYScaleParametersScpi(baseScpi + ":WINDow3");
            SetIQErrorMagXYScaleParametersSCPI(baseScpi + ":WINDow4");
            SetIQErrorPhaseXYScaleParametersScpi(baseScpi + ":WINDow5");
            SetCdpYScaleParametersScpi(baseScpi + ":WINDow6");

            SetSlotEvmYScaleParametersScpi(baseScpi + ":WINDow10");
            SetSlotPeakCdeYScaleParametersScpi(baseScpi + ":WINDow11");
            SetSlotFreqErrorYScaleParametersScpi(baseScpi + ":WINDow12");

            // Under WPF, the time offset unit moves to ":DISPlay:RHO:TEXT:TFUNit", with no window
            // node.
            SetScpiCommand(m_TimeOffsetUnit, baseScpi + ":TEXT:TFUNit");
        }

        /// <summary>
        /// CDP binds only its reference level (RLEVel) and per-division value (PDIVision) under the
        /// given anchor.
        /// </summary>
        private void SetCdpYScaleParametersScpi(string anchSlot) {
            SetScpiCommand(m_yScaleRefCdp, anchSlot + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivCdp, anchSlot + ":TRACe:Y[:SCALe]:PDIVision");
        }

        /// <summary>
        /// Binds the frequency error Y scale to the anchor. RLEVel, PDIVision, RPOSition and COUPle
        /// map to the reference, per-division, position and auto fields. The two sibling slot
        /// helpers use the same four-command pattern.
        /// </summary>
        private void SetSlotFreqErrorYScaleParametersScpi(string anchSlot) {
            SetScpiCommand(m_yScaleRefCdeFreq, anchSlot + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivCdeFreq, anchSlot + ":TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleRefPosCdeFreq, anchSlot + ":TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleAutoCdeFreq, anchSlot + ":TRACe:Y[:SCALe]:COUPle");
        }

        /// <summary>
        /// The same four Y commands, bound to the peak CDE fields.
        /// </summary>
        private void SetSlotPeakCdeYScaleParametersScpi(string anchSlot) {
            SetScpiCommand(m_yScaleRefCdeCde, anchSlot + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivCdeCde, anchSlot + ":TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleRefPosCdeCde, anchSlot + ":TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleAutoCdeCde, anchSlot + ":TRACe:Y[:SCALe]:COUPle");
        }

        /// <summary>
        /// The same four Y commands, bound to the slot EVM fields.
        /// </summary>
        private void SetSlotEvmYScaleParametersScpi(string anchSlot) {
            SetScpiCommand(m_yScaleRefCdeEvm, anchSlot + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivCdeEvm, anchSlot + ":TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleRefPosCdeEvm, anchSlot + ":TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleAutoCdeEvm, anchSlot + ":TRACe:Y[:SCALe]:COUPle");
        }

        /// <summary>
        /// Binds both axes for the phase error trace: four X commands, then four Y commands, all
        /// appended to the given window anchor.
        /// </summary>
        private void SetIQErrorPhaseXYScaleParametersScpi(string anchIqError) {
            SetScpiCommand(m_xScaleAutoPhase, anchIqError + ":TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosPhase, anchIqError + ":TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPhase, anchIqError + ":TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivPhase, anchIqError + ":TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoPhase, anchIqError + ":TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosPhase, anchIqError + ":TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPhase, anchIqError + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivPhase, anchIqError + ":TRACe:Y[:SCALe]:PDIVision");
        }

        /// <summary>
        /// Binds both axes for magnitude error with the same eight-command layout as the phase
        /// helper.
        /// </summary>
        private void SetIQErrorMagXYScaleParametersSCPI(string anchIqError) {
            SetScpiCommand(m_xScaleAutoMag, anchIqError + ":TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosMag, anchIqError + ":TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefMag, anchIqError + ":TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivMag, anchIqError + ":TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoMag, anchIqError + ":TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosMag, anchIqError + ":TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefMag, anchIqError + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivMag, anchIqError + ":TRACe:Y[:SCALe]:PDIVision");
        }

        /// <summary>
        /// Binds both axes for EVM with the same eight-command layout. Under VIEW2 it receives
        /// WINDow1.
        /// </summary>
        private void SetIQErrorEvmXYScaleParametersScpi(string anchIqError) {
            SetScpiCommand(m_xScaleAutoEvm, anchIqError + ":TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosEvm, anchIqError + ":TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefEvm, anchIqError + ":TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivEvm, anchIqError + ":TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoEvm, anchIqError + ":TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosEvm, anchIqError + ":TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefEvm, anchIqError + ":TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivEvm, anchIqError + ":TRACe:Y[:SCALe]:PDIVision");
        }

        #endregion

        #region Step providers

        /// <summary>
        /// Value tables handed to PredefinedStepProvider. They are static, so every factory
        /// instance shares them, and readonly fixes only the array reference, not its elements.
        /// XScaleStepRule runs from 0 to 5,000,000 in a 1-1.5-2-3-5-7.5 style progression.
        /// </summary>
        public static readonly double[] XScaleStepRule = { 0, 1, 2, 3, 5, 10, 15, 20, 30, 50, 75, 100, 150, 200, 300, 500, 750, 1000, 1500, 2000, 3000, 5000, 7500, 10000, 15000, 20000, 30000, 50000, 75000, 100000, 150000, 200000, 300000, 500000, 750000, 1000000, 1500000, 2000000, 3000000, 5000000 };
        /// <summary>
        /// Same progression as XScaleStepRule, but it starts at 0.1 instead of 0, which gives
        /// fractional steps at the low end.
        /// </summary>
        public static readonly double[] XScaleDoubleStepRule = { .1, .15, .2, .3, .5, .75, 1, 1.5, 2, 3, 5, 7.5, 10, 15, 20, 30, 50, 75, 100, 150, 200, 300, 500, 750, 1000, 1500, 2000, 3000, 5000, 7500, 10000, 15000, 20000, 30000, 50000, 75000, 100000, 150000, 200000, 300000, 500000, 750000, 1000000, 1500000, 2000000, 3000000, 5000000 };
        /// <summary>
        /// Short ascending tables, 64 to 512 and 75 to 256, declared alongside the step rules.
        /// </summary>
        public static readonly double[] XScaleCdpBts = { 64,100,150,200,300,500,512 };
        public static readonly double[] XScaleCdpMs = { 75,100,150,200,256 };
        /// <summary>
        /// Step values for the slot EVM and peak CDE per-division parameters, 0.1 through 50 in a
        /// 1-2-2.5-5 progression.
        /// </summary>
        public static readonly double[] YScaleCdeEvm = { .1, .2, .25, .5, 1, 2, 2.5, 5, 10, 20, 50 };

        #endregion
    }
}
