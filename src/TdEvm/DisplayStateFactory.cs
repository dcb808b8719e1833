/*
 * Builds and configures a measurement's display settings. These cover which view is shown, X and Y
 * scaling for five trace windows (magnitude error, phase error, EVM, CDP and a capture-time
 * trace), I/Q plot options and annotation switches. Each setting is a parameter object with a key,
 * range, default, format and step behavior. The constructor builds five-slot parameter arrays in
 * InitializeArray, binds most per-window fields to slots of those arrays by WINDOW_NAME index and
 * creates the rest as standalone parameters. Initialize then fills in every setting, and
 * SetScpiCommands attaches command paths under a prefix built from scpiName. Binding needs the
 * sized arrays and Initialize needs every field assigned, so this call order must stay.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using BriroDor.MacUtilities;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using System.Windows.Forms;
using System.Drawing;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.TdEvm
{
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        #region ctor/initialize

        /// <summary>
        /// The string passed to the base constructor names this factory. scpiName becomes the node
        /// placed after :DISPlay: in every command path that SetScpiCommands binds.
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName)
            : base("DisplayStateFactory")
        {
            // ViewSwitch picks the view by enum choice and ViewSwitchNum picks it by number. Each
            // gets its own VIEW1 command path in SetScpiCommands.
            m_ViewSwitch = new EnumParameter<ViewSelect>(true);
            m_ViewSwitchNum = new IntParameter();
            // InitializeArray has to run here, before the lines that index m_yScaleDiv,
            // m_xScaleRef and the other arrays. Those fields are null until it creates them, and
            // the slots only exist once it sets each Size to five.
            InitializeArray();
            m_IqChips = new IntParameter();
            m_ChipOffset = new IntParameter();
            m_Interpolation = new BooleanParameter();
            m_FortyfiveDegRot = new BooleanParameter();
            m_FullVector = new BooleanParameter();
            m_VecConstln = new EnumParameter<VecConstlnEnum>(true);
            m_ScreenAnnoOn = new BooleanParameter();
            m_TraceAnnoOn = new BooleanParameter();
            m_GraticuleOn = new BooleanParameter();
            m_XDelta = new DoubleParameter();
            m_yScalePerDivisionMag = new RelativeAmplitudeParameter();
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            // The magnitude, phase and EVM Y scale/div fields take slots 0, 1 and 2 of
            // m_yScaleDiv. The CDP and capture-time fields on the next two lines are typed as
            // relative-amplitude parameters and built as new objects, so slots 3 and 4 of
            // m_yScaleDiv are not the objects those two fields hold.
            m_yScaleDivMag = m_yScaleDiv[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_yScaleDivPhase = m_yScaleDiv[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_yScaleDivEvm = m_yScaleDiv[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_yScaleDivCdp = new RelativeAmplitudeParameter();
            m_yScaleDivCapTimeDataTrace = new RelativeAmplitudeParameter();
            // Slots 0 to 3 of m_yScaleRef back the magnitude, phase, EVM and CDP Y reference
            // fields. The capture-time Y reference is a standalone DoubleParameter, so slot 4 is a
            // different object from m_yScaleRefCapTimeDataTrace.
            m_yScaleRefMag = m_yScaleRef[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_yScaleRefPhase = m_yScaleRef[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_yScaleRefEvm = m_yScaleRef[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_yScaleRefCdp = m_yScaleRef[(int)WINDOW_NAME.CDP_WINDOW];
            m_yScaleRefCapTimeDataTrace = new DoubleParameter();
            // Y reference position and Y auto are taken from the arrays for all five windows,
            // indexes 0 to 4 in WINDOW_NAME order, so each of those array slots has a named field.
            m_yScaleRefPosMag = m_yScaleRefPos[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_yScaleRefPosPhase = m_yScaleRefPos[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_yScaleRefPosEvm = m_yScaleRefPos[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_yScaleRefPosCdp = m_yScaleRefPos[(int)WINDOW_NAME.CDP_WINDOW];
            m_yScaleRefPosCapTimeDataTrace = m_yScaleRefPos[(int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW];
            m_yScaleAutoMag = m_yScaleAuto[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_yScaleAutoPhase = m_yScaleAuto[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_yScaleAutoEvm = m_yScaleAuto[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_yScaleAutoCdp = m_yScaleAuto[(int)WINDOW_NAME.CDP_WINDOW];
            m_yScaleAutoCapTimeDataTrace = m_yScaleAuto[(int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW];
            // X scale/div is array-backed only for the three error windows. The CDP field is a
            // fresh IntParameter and the capture-time field a fresh TimeParameter. X reference
            // below follows the same split.
            m_xScaleDivMag = m_xScaleDiv[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_xScaleDivPhase = m_xScaleDiv[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_xScaleDivEvm = m_xScaleDiv[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_xScaleDivCdp = new IntParameter();
            m_xScaleDivCapTimeDataTrace = new TimeParameter();
            m_xScaleRefMag = m_xScaleRef[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_xScaleRefPhase = m_xScaleRef[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_xScaleRefEvm = m_xScaleRef[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_xScaleRefCdp = new IntParameter();
            m_xScaleRefCapTimeDataTrace = new TimeParameter();
            // X reference position and X auto, like their Y counterparts, are bound for all five
            // windows, including CDP at index 3 and the capture-time trace at index 4.
            m_xScaleRefPosMag = m_xScaleRefPos[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_xScaleRefPosPhase = m_xScaleRefPos[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_xScaleRefPosEvm = m_xScaleRefPos[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_xScaleRefPosCdp = m_xScaleRefPos[(int)WINDOW_NAME.CDP_WINDOW];
            m_xScaleRefPosCapTimeDataTrace = m_xScaleRefPos[(int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW];
            m_xScaleAutoMag = m_xScaleAuto[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            m_xScaleAutoPhase = m_xScaleAuto[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            m_xScaleAutoEvm = m_xScaleAuto[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            m_xScaleAutoCdp = m_xScaleAuto[(int)WINDOW_NAME.CDP_WINDOW];
            m_xScaleAutoCapTimeDataTrace = m_xScaleAuto[(int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW];
            // Initialize dereferences every field assigned above, so it must follow them.
            // SetScpiCommands comes last, after every parameter has its key and range.
            Initialize();
            SetScpiCommands(scpiName);
        }

        /// <summary>
        /// Sets the key, range, default and starting value, text format and step providers of each
        /// display parameter. Most numeric blocks set EntryQuantizer to null near the top and
        /// assign a FixedAccuracyQuantizer at the end. The last assignment is the one that stays,
        /// so keep that final line when editing a block.
        /// </summary>
        private void Initialize()
        {
            // The view starts on the I/Q polar choice, both as its default and as its current
            // value.
            m_ViewSwitch.DefaultValue = ViewSelect.IQPolar;
            m_ViewSwitch.DisabledErrorMessage = "";
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.Value = ViewSelect.IQPolar;

            // The numeric view is limited to 1 through 5 and starts at 1. These are the bounds on
            // the parameter that the VIEW1:NSELect path is bound to.
            m_ViewSwitchNum.DefaultValue = 1;
            m_ViewSwitchNum.Key = "ViewSwitchNum";
            m_ViewSwitchNum.MaxValue = 5;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;

            // The I/Q plot type starts with vectors and constellation shown together. Its Key is
            // "VecAndConstln", not the field name.
            m_VecConstln.DefaultValue = VecConstlnEnum.VecAndConstln;
            m_VecConstln.Key = "VecAndConstln";
            m_VecConstln.Value = VecConstlnEnum.VecAndConstln;

            // Value is read back from DefaultValue, so changing the default of 5 also changes the
            // starting value.
            m_yScalePerDivisionMag.DefaultValue = 5;
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";

            // A new AmplitudeParameter is assigned here, replacing the one made in the constructor
            // before any setting reaches it. Its internal unit is volts, and it starts at its
            // default of 0.1 V.
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            m_yScalePerDivisionIQ.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.Volts;
            m_yScalePerDivisionIQ.DefaultValue = 0.1;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;

            // Magnitude-error Y scale/div runs from 0.1 to 100 per division with a % suffix and
            // starts at the 0.1 minimum. FormatString F2 shows two decimals (0.1 prints as
            // "0.10"), while Accuracy and the final quantizer are built with one decimal.
            m_yScaleDivMag.DefaultValue = 0.1;
            m_yScaleDivMag.DisabledErrorMessage = "";
            m_yScaleDivMag.EntryQuantizer = null;
            m_yScaleDivMag.FormatString = "{0:F2}";
            m_yScaleDivMag.FormattedValue = "1.50 ";
            m_yScaleDivMag.MaxValue = 100;
            m_yScaleDivMag.MinValue = 0.1;
            m_yScaleDivMag.Key = "YScaleDivMag";
            m_yScaleDivMag.RpgTicksPerRevolution = 1;
            m_yScaleDivMag.Value = 0.1;
            m_yScaleDivMag.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleDivMag.DisplayName = "Y Scale/Div";
            m_yScaleDivMag.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivMag.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleDivMag.FormattedValueSuffix = "%";
            // This replaces the null set at the start of the block, so the parameter ends with a
            // one-decimal entry quantizer, the same as its Accuracy.
            m_yScaleDivMag.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Phase-error Y scale/div follows the magnitude block with two differences: the upper
            // bound is 1000 rather than 100, and the suffix is a degree sign.
            m_yScaleDivPhase.DefaultValue = 0.1;
            m_yScaleDivPhase.DisabledErrorMessage = "";
            m_yScaleDivPhase.EntryQuantizer = null;
            m_yScaleDivPhase.FormatString = "{0:F2}";
            m_yScaleDivPhase.FormattedValue = "1.000 ";
            m_yScaleDivPhase.MaxValue = 1000;
            m_yScaleDivPhase.MinValue = 0.1;
            m_yScaleDivPhase.Key = "YScaleDivPhase";
            m_yScaleDivPhase.RpgTicksPerRevolution = 1;
            m_yScaleDivPhase.Value = 0.1;
            m_yScaleDivPhase.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleDivPhase.DisplayName = "Y Scale/Div";
            m_yScaleDivPhase.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivPhase.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleDivPhase.FormattedValueSuffix = "°";
            m_yScaleDivPhase.EntryQuantizer = new FixedAccuracyQuantizer(1);


            // EVM Y scale/div matches the magnitude block in range (0.1 to 100) and % suffix. It
            // differs only in key and in the preset FormattedValue text.
            m_yScaleDivEvm.DefaultValue = 0.1;
            m_yScaleDivEvm.DisabledErrorMessage = "";
            m_yScaleDivEvm.EntryQuantizer = null;
            m_yScaleDivEvm.FormatString = "{0:F2}";
            m_yScaleDivEvm.FormattedValue = "1.000 ";
            m_yScaleDivEvm.MaxValue = 100;
            m_yScaleDivEvm.MinValue = 0.1;
            m_yScaleDivEvm.Key = "YScaleDivEvm";
            m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivEvm.Value = 0.1;
            m_yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleDivEvm.DisplayName = "Y Scale/Div";
            m_yScaleDivEvm.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivEvm.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleDivEvm.FormattedValueSuffix = "%";
            m_yScaleDivEvm.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // CDP Y scale/div ranges from 0.1 to 50. Its DefaultValue is 10 but its starting Value
            // is 0.1, so the start and the default are not the same. No suffix is set; the dB text
            // sits inside the format string itself.
            m_yScaleDivCdp.DefaultValue = 10;
            m_yScaleDivCdp.DisabledErrorMessage = "";
            m_yScaleDivCdp.EntryQuantizer = null;
            m_yScaleDivCdp.FormatString = "{0:A4}dB";
            m_yScaleDivCdp.FormattedValue = "1.000 ";
            m_yScaleDivCdp.MaxValue = 50;
            m_yScaleDivCdp.MinValue = 0.1;
            m_yScaleDivCdp.Key = "YScaleDivCdp";
            m_yScaleDivCdp.RpgTicksPerRevolution = 1;
            m_yScaleDivCdp.Value = 0.1;
            m_yScaleDivCdp.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleDivCdp.DisplayName = "Y Scale/Div";
            m_yScaleDivCdp.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivCdp.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleDivCdp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // The capture-time Y scale/div uses the same numbers as CDP: a range of 0.1 to 50,
            // DefaultValue 10, starting Value 0.1, and dB written into the format string.
            m_yScaleDivCapTimeDataTrace.DefaultValue = 10;
            m_yScaleDivCapTimeDataTrace.DisabledErrorMessage = "";
            m_yScaleDivCapTimeDataTrace.EntryQuantizer = null;
            m_yScaleDivCapTimeDataTrace.FormatString = "{0:A4}dB";
            m_yScaleDivCapTimeDataTrace.FormattedValue = "1.000 ";
            m_yScaleDivCapTimeDataTrace.MaxValue = 50;
            m_yScaleDivCapTimeDataTrace.MinValue = 0.1;
            m_yScaleDivCapTimeDataTrace.Key = "YScaleDivCapTimeDataTrace";
            m_yScaleDivCapTimeDataTrace.RpgTicksPerRevolution = 1;
            m_yScaleDivCapTimeDataTrace.Value = 0.1;
            m_yScaleDivCapTimeDataTrace.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleDivCapTimeDataTrace.DisplayName = "Y Scale/Div";
            m_yScaleDivCapTimeDataTrace.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivCapTimeDataTrace.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleDivCapTimeDataTrace.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // The magnitude-error Y reference spans 0 to 1000 % and starts at 0. The preset text
            // "0.00" is what F2 produces for 0.
            m_yScaleRefMag.DefaultValue = 0;
            m_yScaleRefMag.DisabledErrorMessage = "";
            m_yScaleRefMag.EntryQuantizer = null;
            m_yScaleRefMag.FormatString = "{0:F2}";
            m_yScaleRefMag.FormattedValue = "0.00";
            m_yScaleRefMag.MaxValue = 1000;
            m_yScaleRefMag.MinValue = 0;
            m_yScaleRefMag.Key = "YScaleRefMag";
            m_yScaleRefMag.RpgTicksPerRevolution = 1;
            m_yScaleRefMag.Value = 0;
            m_yScaleRefMag.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleRefMag.DisplayName = "Y Ref";
            m_yScaleRefMag.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefMag.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleRefMag.FormattedValueSuffix = "%";
            m_yScaleRefMag.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // The phase and EVM Y references repeat the range of 0 to 1000, so none of the three
            // error windows takes a negative reference. They differ only in suffix: degrees for
            // phase and % for EVM.
            m_yScaleRefPhase.DefaultValue = 0;
            m_yScaleRefPhase.DisabledErrorMessage = "";
            m_yScaleRefPhase.EntryQuantizer = null;
            m_yScaleRefPhase.FormatString = "{0:F2}";
            m_yScaleRefPhase.FormattedValue = "1.000 ";
            m_yScaleRefPhase.MaxValue = 1000;
            m_yScaleRefPhase.MinValue = 0;
            m_yScaleRefPhase.Key = "YScaleRefPhase";
            m_yScaleRefPhase.RpgTicksPerRevolution = 1;
            m_yScaleRefPhase.Value = 0;
            m_yScaleRefPhase.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleRefPhase.DisplayName = "Y Ref";
            m_yScaleRefPhase.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefPhase.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleRefPhase.FormattedValueSuffix = "°";
            m_yScaleRefPhase.EntryQuantizer = new FixedAccuracyQuantizer(1);

            m_yScaleRefEvm.DefaultValue = 0;
            m_yScaleRefEvm.DisabledErrorMessage = "";
            m_yScaleRefEvm.EntryQuantizer = null;
            m_yScaleRefEvm.FormatString = "{0:F2}";
            m_yScaleRefEvm.FormattedValue = "1.000 ";
            m_yScaleRefEvm.MaxValue = 1000;
            m_yScaleRefEvm.MinValue = 0;
            m_yScaleRefEvm.Key = "YScaleRefEvm";
            m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefEvm.Value = 0;
            m_yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleRefEvm.DisplayName = "Y Ref";
            m_yScaleRefEvm.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefEvm.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleRefEvm.FormattedValueSuffix = "%";
            m_yScaleRefEvm.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // The CDP Y reference, in dB, is the first whose range goes below zero: -1000 to 1000,
            // starting at 0.
            m_yScaleRefCdp.DefaultValue = 0;
            m_yScaleRefCdp.DisabledErrorMessage = "";
            m_yScaleRefCdp.EntryQuantizer = null;
            m_yScaleRefCdp.FormatString = "{0:F2}";
            m_yScaleRefCdp.FormattedValue = "1.000 ";
            m_yScaleRefCdp.MaxValue = 1000;
            m_yScaleRefCdp.MinValue = -1000;
            m_yScaleRefCdp.Key = "YScaleRefCdp";
            m_yScaleRefCdp.RpgTicksPerRevolution = 1;
            m_yScaleRefCdp.Value = 0;
            m_yScaleRefCdp.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleRefCdp.DisplayName = "Y Ref";
            m_yScaleRefCdp.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefCdp.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleRefCdp.FormattedValueSuffix = "dB";
            m_yScaleRefCdp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // The capture-time Y reference also spans -1000 to 1000 but carries a dBm suffix, an
            // absolute level, while CDP uses relative dB.
            m_yScaleRefCapTimeDataTrace.DefaultValue = 0;
            m_yScaleRefCapTimeDataTrace.DisabledErrorMessage = "";
            m_yScaleRefCapTimeDataTrace.EntryQuantizer = null;
            m_yScaleRefCapTimeDataTrace.FormatString = "{0:F2}";
            m_yScaleRefCapTimeDataTrace.FormattedValue = "1.000 ";
            m_yScaleRefCapTimeDataTrace.MaxValue = 1000;
            m_yScaleRefCapTimeDataTrace.MinValue = -1000;
            m_yScaleRefCapTimeDataTrace.Key = "YScaleRefCapTimeDataTrace";
            m_yScaleRefCapTimeDataTrace.RpgTicksPerRevolution = 1;
            m_yScaleRefCapTimeDataTrace.Value = 0;
            m_yScaleRefCapTimeDataTrace.Accuracy = AccuracyFactory.Fixed(1);
            m_yScaleRefCapTimeDataTrace.DisplayName = "Y Ref";
            m_yScaleRefCapTimeDataTrace.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefCapTimeDataTrace.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_yScaleRefCapTimeDataTrace.FormattedValueSuffix = "dBm";
            m_yScaleRefCapTimeDataTrace.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Y reference positions differ by window: magnitude and phase start Middle, EVM Top,
            // and CDP and capture time Bottom. EasyCreateEnumParameterArray was given Middle, so
            // EVM, CDP and capture time are the ones these blocks move away from that choice. Each
            // position wraps around.
            m_yScaleRefPosMag.DefaultValue = YRefPosition.Middle;
            m_yScaleRefPosMag.DisabledErrorMessage = "";
            m_yScaleRefPosMag.FormatProvider = null;
            m_yScaleRefPosMag.Key = "YScaleRefPosMag";
            m_yScaleRefPosMag.Value = YRefPosition.Middle;
            m_yScaleRefPosMag.WrapAround = true;

            m_yScaleRefPosPhase.DefaultValue = YRefPosition.Middle;
            m_yScaleRefPosPhase.DisabledErrorMessage = "";
            m_yScaleRefPosPhase.FormatProvider = null;
            m_yScaleRefPosPhase.Key = "YScaleRefPosPhase";
            m_yScaleRefPosPhase.Value = YRefPosition.Middle;
            m_yScaleRefPosPhase.WrapAround = true;

            m_yScaleRefPosEvm.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosEvm.DisabledErrorMessage = "";
            m_yScaleRefPosEvm.FormatProvider = null;
            m_yScaleRefPosEvm.Key = "YScaleRefPosEvm";
            m_yScaleRefPosEvm.Value = YRefPosition.Top;
            m_yScaleRefPosEvm.WrapAround = true;

            m_yScaleRefPosCdp.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosCdp.DisabledErrorMessage = "";
            m_yScaleRefPosCdp.FormatProvider = null;
            m_yScaleRefPosCdp.Key = "YScaleRefPosCdp";
            m_yScaleRefPosCdp.Value = YRefPosition.Bottom;
            m_yScaleRefPosCdp.WrapAround = true;

            m_yScaleRefPosCapTimeDataTrace.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosCapTimeDataTrace.DisabledErrorMessage = "";
            m_yScaleRefPosCapTimeDataTrace.FormatProvider = null;
            m_yScaleRefPosCapTimeDataTrace.Key = "YScaleRefPosCapTimeDataTrace";
            m_yScaleRefPosCapTimeDataTrace.Value = YRefPosition.Bottom;
            m_yScaleRefPosCapTimeDataTrace.WrapAround = true;

            // All five Y auto flags start true. Unlike the X auto blocks further down, these set
            // no DefaultValue of their own; InitializeArray gave m_yScaleAuto DefaultValue true at
            // array level.
            m_yScaleAutoMag.DisabledErrorMessage = "";
            m_yScaleAutoMag.FormatProvider = null;
            m_yScaleAutoMag.FormattedValue = "Off";
            m_yScaleAutoMag.Key = "YScaleAutoMag";
            m_yScaleAutoMag.Value = true;
            m_yScaleAutoMag.WrapAround = true;

            m_yScaleAutoPhase.DisabledErrorMessage = "";
            m_yScaleAutoPhase.FormatProvider = null;
            m_yScaleAutoPhase.FormattedValue = "Off";
            m_yScaleAutoPhase.Key = "YScaleAutoPhase";
            m_yScaleAutoPhase.Value = true;
            m_yScaleAutoPhase.WrapAround = true;

            m_yScaleAutoEvm.DisabledErrorMessage = "";
            m_yScaleAutoEvm.FormatProvider = null;
            m_yScaleAutoEvm.FormattedValue = "Off";
            m_yScaleAutoEvm.Key = "YScaleAutoEvm";
            m_yScaleAutoEvm.Value = true;
            m_yScaleAutoEvm.WrapAround = true;

            m_yScaleAutoCdp.DisabledErrorMessage = "";
            m_yScaleAutoCdp.FormatProvider = null;
            m_yScaleAutoCdp.FormattedValue = "Off";
            m_yScaleAutoCdp.Key = "YScaleAutoCdp";
            m_yScaleAutoCdp.Value = true;
            m_yScaleAutoCdp.WrapAround = true;

            m_yScaleAutoCapTimeDataTrace.DisabledErrorMessage = "";
            m_yScaleAutoCapTimeDataTrace.FormatProvider = null;
            m_yScaleAutoCapTimeDataTrace.FormattedValue = "Off";
            m_yScaleAutoCapTimeDataTrace.Key = "YScaleAutoCapTimeDataTrace";
            m_yScaleAutoCapTimeDataTrace.Value = true;
            m_yScaleAutoCapTimeDataTrace.WrapAround = true;

            // X scale/div for the three error windows starts at 84.8 chips, which is 848 / 10, a
            // tenth of the 848 chips that m_IqChips starts at. The range is 0.1 to 1000, shown
            // with one decimal by F1. Nothing here derives 84.8 from m_IqChips, so changing one
            // leaves the other as it is.
            m_xScaleDivMag.DefaultValue = 84.8;
            m_xScaleDivMag.DisabledErrorMessage = "";
            m_xScaleDivMag.EntryQuantizer = null;
            m_xScaleDivMag.FormatString = "{0:F1}";
            m_xScaleDivMag.FormattedValue = "1.000";
            m_xScaleDivMag.MaxValue = 1000;
            m_xScaleDivMag.MinValue = 0.1;
            m_xScaleDivMag.Key = "XScaleDivMag";
            m_xScaleDivMag.RpgTicksPerRevolution = 1;
            m_xScaleDivMag.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivMag.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_xScaleDivMag.Value = 84.8;
            m_xScaleDivMag.Accuracy = AccuracyFactory.Fixed(1);
            m_xScaleDivMag.DisplayName = "X Scale/Div";
            m_xScaleDivMag.FormattedValueSuffix = "chips";
            m_xScaleDivMag.EntryQuantizer = new FixedAccuracyQuantizer(1);

            m_xScaleDivPhase.DefaultValue = 84.8;
            m_xScaleDivPhase.DisabledErrorMessage = "";
            m_xScaleDivPhase.EntryQuantizer = null;
            m_xScaleDivPhase.FormatString = "{0:F1}";
            m_xScaleDivPhase.FormattedValue = "1.000";
            m_xScaleDivPhase.MaxValue = 1000;
            m_xScaleDivPhase.MinValue = 0.1;
            m_xScaleDivPhase.Key = "XScaleDivPhase";
            m_xScaleDivPhase.RpgTicksPerRevolution = 1;
            m_xScaleDivPhase.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivPhase.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_xScaleDivPhase.Value = 84.8;
            m_xScaleDivPhase.Accuracy = AccuracyFactory.Fixed(1);
            m_xScaleDivPhase.DisplayName = "X Scale/Div";
            m_xScaleDivPhase.FormattedValueSuffix = "chips";
            m_xScaleDivPhase.EntryQuantizer = new FixedAccuracyQuantizer(1);

            m_xScaleDivEvm.DefaultValue = 84.8;
            m_xScaleDivEvm.DisabledErrorMessage = "";
            m_xScaleDivEvm.EntryQuantizer = null;
            m_xScaleDivEvm.FormatString = "{0:F1}";
            m_xScaleDivEvm.FormattedValue = "1.000";
            m_xScaleDivEvm.MaxValue = 1000;
            m_xScaleDivEvm.MinValue = 0.1;
            m_xScaleDivEvm.Key = "XScaleDivEvm";
            m_xScaleDivEvm.RpgTicksPerRevolution = 1;
            m_xScaleDivEvm.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivEvm.RpgProvider = new TdscdmaDigitStepProvider(1);
            m_xScaleDivEvm.Value = 84.8;
            m_xScaleDivEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_xScaleDivEvm.DisplayName = "X Scale/Div";
            m_xScaleDivEvm.FormattedValueSuffix = "chips";
            m_xScaleDivEvm.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // CDP X scale/div is a whole number from 1 to 16, formatted with D, and starts at the
            // maximum of 16. The StepProvider moves it by a constant 5 and the RpgProvider by 1.
            m_xScaleDivCdp.DefaultValue = 16;
            m_xScaleDivCdp.DisabledErrorMessage = "";
            m_xScaleDivCdp.EntryQuantizer = null;
            m_xScaleDivCdp.FormatString = "{0:D}";
            m_xScaleDivCdp.FormattedValue = "1";
            m_xScaleDivCdp.MaxValue = 16;
            m_xScaleDivCdp.MinValue = 1;
            m_xScaleDivCdp.Key = "XScaleDivCdp";
            m_xScaleDivCdp.RpgTicksPerRevolution = 1;
            m_xScaleDivCdp.StepProvider = new ConstantStepProvider(5);
            m_xScaleDivCdp.RpgProvider = new ConstantStepProvider(1);
            m_xScaleDivCdp.Value = 16;
            m_xScaleDivCdp.DisplayName = "X Scale/Div";
            m_xScaleDivCdp.FormattedValueSuffix = "";

            // Capture-time X scale/div is a time from 0.0001 s (100 µs) to 0.01 s (10 ms), a
            // factor of 100, and starts at the minimum. Accuracy, the quantizer and the
            // RpgProvider are all built with 4.
            m_xScaleDivCapTimeDataTrace.DefaultValue = 0.0001;
            m_xScaleDivCapTimeDataTrace.FormatString = "{0:A4}s";
            m_xScaleDivCapTimeDataTrace.FormattedValue = "-10.000 s";
            m_xScaleDivCapTimeDataTrace.MaxValue = 0.01;
            m_xScaleDivCapTimeDataTrace.MinValue = 0.0001;
            m_xScaleDivCapTimeDataTrace.Key = "XScaleDivCapTimeDataTrace";
            m_xScaleDivCapTimeDataTrace.RpgTicksPerRevolution = 1;
            m_xScaleDivCapTimeDataTrace.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivCapTimeDataTrace.RpgProvider = new TdscdmaDigitStepProvider(4);
            m_xScaleDivCapTimeDataTrace.Value = 0.0001;
            m_xScaleDivCapTimeDataTrace.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivCapTimeDataTrace.DisplayName = "X Scale/Div";
            m_xScaleDivCapTimeDataTrace.EntryQuantizer = new FixedAccuracyQuantizer(4);

            // X reference for the error windows is in whole chips from 0 to 1000. F0 prints no
            // decimals, and Accuracy, the quantizer and both step providers are built with 0.
            m_xScaleRefMag.DefaultValue = 0;
            m_xScaleRefMag.DisabledErrorMessage = "";
            m_xScaleRefMag.EntryQuantizer = null;
            m_xScaleRefMag.FormatString = "{0:F0}";
            m_xScaleRefMag.FormattedValue = "0";
            m_xScaleRefMag.MaxValue = 1000;
            m_xScaleRefMag.MinValue = 0;
            m_xScaleRefMag.Key = "XScaleRefMag";
            m_xScaleRefMag.RpgTicksPerRevolution = 1;
            m_xScaleRefMag.Value = 0;
            m_xScaleRefMag.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleRefMag.StepProvider = new TdscdmaThreePPDStepProvider(0);
            m_xScaleRefMag.RpgProvider = new TdscdmaDigitStepProvider(0);
            m_xScaleRefMag.DisplayName = "X Ref";
            m_xScaleRefMag.FormattedValueSuffix = "chips";
            m_xScaleRefMag.EntryQuantizer = new FixedAccuracyQuantizer(0);

            m_xScaleRefPhase.DefaultValue = 0;
            m_xScaleRefPhase.DisabledErrorMessage = "";
            m_xScaleRefPhase.EntryQuantizer = null;
            m_xScaleRefPhase.FormatString = "{0:F0}";
            m_xScaleRefPhase.FormattedValue = "0";
            m_xScaleRefPhase.MaxValue = 1000;
            m_xScaleRefPhase.MinValue = 0;
            m_xScaleRefPhase.Key = "XScaleRefPhase";
            m_xScaleRefPhase.RpgTicksPerRevolution = 1;
            m_xScaleRefPhase.StepProvider = new TdscdmaThreePPDStepProvider(0);
            m_xScaleRefPhase.RpgProvider = new TdscdmaDigitStepProvider(0);
            m_xScaleRefPhase.Value = 0;
            m_xScaleRefPhase.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleRefPhase.DisplayName = "X Ref";
            m_xScaleRefPhase.FormattedValueSuffix = "chips";
            m_xScaleRefPhase.EntryQuantizer = new FixedAccuracyQuantizer(0);
            
            m_xScaleRefEvm.DefaultValue = 0;
            m_xScaleRefEvm.DisabledErrorMessage = "";
            m_xScaleRefEvm.EntryQuantizer = null;
            m_xScaleRefEvm.FormatString = "{0:F0}";
            m_xScaleRefEvm.FormattedValue = "0";
            m_xScaleRefEvm.MaxValue = 1000;
            m_xScaleRefEvm.MinValue = 0;
            m_xScaleRefEvm.Key = "XScaleRefEvm";
            m_xScaleRefEvm.RpgTicksPerRevolution = 1;
            m_xScaleRefEvm.StepProvider = new TdscdmaThreePPDStepProvider(0);
            m_xScaleRefEvm.RpgProvider = new TdscdmaDigitStepProvider(0);
            m_xScaleRefEvm.Value = 0;
            m_xScaleRefEvm.Accuracy = AccuracyFactory.Fixed(0);
            m_xScaleRefEvm.DisplayName = "X Ref";
            m_xScaleRefEvm.FormattedValueSuffix = "chips";
            m_xScaleRefEvm.EntryQuantizer = new FixedAccuracyQuantizer(0);

            // CDP X reference runs from 0 to 16 in integers, one lower than the CDP X scale/div
            // minimum of 1. It uses the same steps of 5 and 1.
            m_xScaleRefCdp.DefaultValue = 0;
            m_xScaleRefCdp.DisabledErrorMessage = "";
            m_xScaleRefCdp.EntryQuantizer = null;
            m_xScaleRefCdp.FormatString = "{0:D}";
            m_xScaleRefCdp.FormattedValue = "1";
            m_xScaleRefCdp.MaxValue = 16;
            m_xScaleRefCdp.MinValue = 0;
            m_xScaleRefCdp.Key = "XScaleRefCdp";
            m_xScaleRefCdp.RpgTicksPerRevolution = 1;
            m_xScaleRefCdp.StepProvider = new ConstantStepProvider(5);
            m_xScaleRefCdp.RpgProvider = new ConstantStepProvider(1);
            m_xScaleRefCdp.Value = 0;
            m_xScaleRefCdp.DisplayName = "X Ref";
            m_xScaleRefCdp.FormattedValueSuffix = "";

            // Capture-time X reference is a time from 0 to 0.06 s (60 ms) starting at 0, with
            // four-decimal accuracy like the capture-time X scale/div.
            m_xScaleRefCapTimeDataTrace.DefaultValue = 0;
            m_xScaleRefCapTimeDataTrace.FormatString = "{0:A4}s";
            m_xScaleRefCapTimeDataTrace.FormattedValue = "-10.000 s";
            m_xScaleRefCapTimeDataTrace.MaxValue = 0.06;
            m_xScaleRefCapTimeDataTrace.MinValue = 0;
            m_xScaleRefCapTimeDataTrace.Key = "XScaleRefCapTimeDataTrace";
            m_xScaleRefCapTimeDataTrace.RpgTicksPerRevolution = 1;
            m_xScaleRefCapTimeDataTrace.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefCapTimeDataTrace.RpgProvider = new TdscdmaDigitStepProvider(4);
            m_xScaleRefCapTimeDataTrace.Value = 0;
            m_xScaleRefCapTimeDataTrace.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefCapTimeDataTrace.DisplayName = "X Ref";
            m_xScaleRefCapTimeDataTrace.EntryQuantizer = new FixedAccuracyQuantizer(4);

            // Every X reference position starts Left, the same choice that
            // EasyCreateEnumParameterArray was given for m_xScaleRefPos.
            m_xScaleRefPosMag.DefaultValue = XRefPositionIQ.Left;
            m_xScaleRefPosMag.DisabledErrorMessage = "";
            m_xScaleRefPosMag.FormatProvider = null;
            m_xScaleRefPosMag.Key = "XScaleRefPosMag";
            m_xScaleRefPosMag.Value = XRefPositionIQ.Left;
            m_xScaleRefPosMag.WrapAround = true;

            m_xScaleRefPosPhase.DefaultValue = XRefPositionIQ.Left;
            m_xScaleRefPosPhase.DisabledErrorMessage = "";
            m_xScaleRefPosPhase.FormatProvider = null;
            m_xScaleRefPosPhase.Key = "XScaleRefPosPhase";
            m_xScaleRefPosPhase.Value = XRefPositionIQ.Left;
            m_xScaleRefPosPhase.WrapAround = true;

            m_xScaleRefPosEvm.DefaultValue = XRefPositionIQ.Left;
            m_xScaleRefPosEvm.DisabledErrorMessage = "";
            m_xScaleRefPosEvm.FormatProvider = null;
            m_xScaleRefPosEvm.Key = "XScaleRefPosEvm";
            m_xScaleRefPosEvm.Value = XRefPositionIQ.Left;
            m_xScaleRefPosEvm.WrapAround = true;

            m_xScaleRefPosCapTimeDataTrace.DefaultValue = XRefPositionIQ.Left;
            m_xScaleRefPosCapTimeDataTrace.DisabledErrorMessage = "";
            m_xScaleRefPosCapTimeDataTrace.FormatProvider = null;
            m_xScaleRefPosCapTimeDataTrace.Key = "XScaleRefPosCapTimeDataTrace";
            m_xScaleRefPosCapTimeDataTrace.Value = XRefPositionIQ.Left;
            m_xScaleRefPosCapTimeDataTrace.WrapAround = true;

            m_xScaleRefPosCdp.DefaultValue = XRefPositionIQ.Left;
            m_xScaleRefPosCdp.DisabledErrorMessage = "";
            m_xScaleRefPosCdp.FormatProvider = null;
            m_xScaleRefPosCdp.Key = "XScaleRefPosCdp";
            m_xScaleRefPosCdp.Value = XRefPositionIQ.Left;
            m_xScaleRefPosCdp.WrapAround = true;

            // X auto flags start true. Unlike the Y auto blocks, each one sets DefaultValue true
            // itself as its last step.
            m_xScaleAutoMag.DisabledErrorMessage = "";
            m_xScaleAutoMag.FormatProvider = null;
            m_xScaleAutoMag.FormattedValue = "Off";
            m_xScaleAutoMag.Key = "XScaleAutoMag";
            m_xScaleAutoMag.Value = true;
            m_xScaleAutoMag.WrapAround = true;
            m_xScaleAutoMag.DefaultValue = true;

            m_xScaleAutoPhase.DisabledErrorMessage = "";
            m_xScaleAutoPhase.FormatProvider = null;
            m_xScaleAutoPhase.FormattedValue = "Off";
            m_xScaleAutoPhase.Key = "XScaleAutoPhase";
            m_xScaleAutoPhase.Value = true;
            m_xScaleAutoPhase.WrapAround = true;
            m_xScaleAutoPhase.DefaultValue = true;

            m_xScaleAutoEvm.DisabledErrorMessage = "";
            m_xScaleAutoEvm.FormatProvider = null;
            m_xScaleAutoEvm.FormattedValue = "Off";
            m_xScaleAutoEvm.Key = "XScaleAutoEvm";
            m_xScaleAutoEvm.Value = true;
            m_xScaleAutoEvm.WrapAround = true;
            m_xScaleAutoEvm.DefaultValue = true;

            m_xScaleAutoCdp.DisabledErrorMessage = "";
            m_xScaleAutoCdp.FormatProvider = null;
            m_xScaleAutoCdp.FormattedValue = "Off";
            m_xScaleAutoCdp.Key = "XScaleAutoCdp";
            m_xScaleAutoCdp.Value = true;
            m_xScaleAutoCdp.WrapAround = true;
            m_xScaleAutoCdp.DefaultValue = true;

            m_xScaleAutoCapTimeDataTrace.DisabledErrorMessage = "";
            m_xScaleAutoCapTimeDataTrace.FormatProvider = null;
            m_xScaleAutoCapTimeDataTrace.FormattedValue = "Off";
            m_xScaleAutoCapTimeDataTrace.Key = "XScaleAutoCapTimeDataTrace";
            m_xScaleAutoCapTimeDataTrace.Value = true;
            m_xScaleAutoCapTimeDataTrace.WrapAround = true;
            m_xScaleAutoCapTimeDataTrace.DefaultValue = true;

            // The I/Q points offset runs from 0 to 847 chips, one less than the 848 maximum of
            // m_IqChips. Both use a step of 10 and an RpgProvider step of 1.
            m_ChipOffset.DefaultValue = 0;
            m_ChipOffset.Value = 0;
            m_ChipOffset.MaxValue = 847;
            m_ChipOffset.MinValue = 0;
            m_ChipOffset.Key = "ChipOffset";
            m_ChipOffset.FormatString = "{0:D}";
            m_ChipOffset.DisplayName = "I/Q Points Offset";
            m_ChipOffset.FormattedValueSuffix = "chips";
            m_ChipOffset.StepProvider = new ConstantStepProvider(10);
            m_ChipOffset.RpgProvider = new ConstantStepProvider(1);

            // The I/Q points run from 1 to 848 chips and start at the maximum of 848. A count of
            // zero falls below MinValue.
            m_IqChips.DefaultValue = 848;
            m_IqChips.Value = 848;
            m_IqChips.MaxValue = 848;
            m_IqChips.MinValue = 1;
            m_IqChips.FormatString = "{0:D}";
            m_IqChips.Key = "IqChips";
            m_IqChips.DisplayName = "I/Q Points";
            m_IqChips.FormattedValueSuffix = "chips";
            m_IqChips.StepProvider = new ConstantStepProvider(10);
            m_IqChips.RpgProvider = new ConstantStepProvider(1);

            // The interpolation, 45-degree rotation and full-vector flags all start off and are
            // marked SaveRecallType.Settings.
            m_Interpolation.DisabledErrorMessage = "";
            m_Interpolation.FormatProvider = null;
            m_Interpolation.FormattedValue = "Off";
            m_Interpolation.Key = "Interpolation";
            m_Interpolation.SaveRecallType = SaveRecallType.Settings;
            m_Interpolation.DefaultValue = false;
            m_Interpolation.Value = false;
            m_Interpolation.WrapAround = true;

            m_FortyfiveDegRot.DisabledErrorMessage = "";
            m_FortyfiveDegRot.FormatProvider = null;
            m_FortyfiveDegRot.FormattedValue = "Off";
            // The key is "45DegRot", which starts with a digit and is not the field name.
            m_FortyfiveDegRot.Key = "45DegRot";
            m_FortyfiveDegRot.SaveRecallType = SaveRecallType.Settings;
            m_FortyfiveDegRot.DefaultValue = false;
            m_FortyfiveDegRot.Value = false;
            m_FortyfiveDegRot.WrapAround = true;

            m_FullVector.DisabledErrorMessage = "";
            m_FullVector.FormatProvider = null;
            m_FullVector.FormattedValue = "Off";
            m_FullVector.Key = "FullVector";
            m_FullVector.SaveRecallType = SaveRecallType.Settings;
            m_FullVector.DefaultValue = false;
            m_FullVector.Value = false;
            m_FullVector.WrapAround = true;

            // The X Delta key contains a space, and the value starts at its default of 1.0. No
            // range or format is set for it here.
            m_XDelta.Key = "X Delta";
            m_XDelta.DefaultValue = 1.0;
            m_XDelta.Value = m_XDelta.DefaultValue;

            // Screen annotation and graticule start on, and trace annotation starts off. All three
            // keys begin with "Cdp", and all three are saved as settings.
            m_ScreenAnnoOn.DisabledErrorMessage = "";
            m_ScreenAnnoOn.FormatProvider = null;
            m_ScreenAnnoOn.FormattedValue = "On";
            m_ScreenAnnoOn.Key = "Cdp Screen Annotation On";
            m_ScreenAnnoOn.SaveRecallType = SaveRecallType.Settings;
            m_ScreenAnnoOn.DefaultValue = true;
            m_ScreenAnnoOn.Value = true;
            m_ScreenAnnoOn.WrapAround = true;

            m_TraceAnnoOn.DisabledErrorMessage = "";
            m_TraceAnnoOn.FormatProvider = null;
            m_TraceAnnoOn.FormattedValue = "On";
            m_TraceAnnoOn.Key = "Cdp Trace Annotation On";
            m_TraceAnnoOn.SaveRecallType = SaveRecallType.Settings;
            m_TraceAnnoOn.DefaultValue = false;
            m_TraceAnnoOn.Value = false;
            m_TraceAnnoOn.WrapAround = true;

            m_GraticuleOn.DisabledErrorMessage = "";
            m_GraticuleOn.FormatProvider = null;
            m_GraticuleOn.FormattedValue = "On";
            m_GraticuleOn.Key = "Cdp Graticule On";
            m_GraticuleOn.SaveRecallType = SaveRecallType.Settings;
            m_GraticuleOn.DefaultValue = true;
            m_GraticuleOn.Value = true;
            m_GraticuleOn.WrapAround = true;
        }
        
        /// <summary>
        /// Creates the eight per-window arrays that the constructor indexes: X and Y scale/div,
        /// reference, reference position and auto. Each array gets a key, save/recall type Settings
        /// and a Size of five, one slot per WINDOW_NAME value.
        /// </summary>
        private void InitializeArray()
        {
            // The m_yScaleRefPos and m_xScaleRefPos objects made here are replaced below by typed
            // arrays from EasyCreateEnumParameterArray. Only those later objects get keys and
            // sizes.
            m_yScaleDiv = new DoubleParameterArray();
            m_yScaleRef = new DoubleParameterArray();
            m_yScaleRefPos = new EnumParameterArray();
            m_yScaleAuto = new BooleanParameterArray();
            m_xScaleDiv = new DoubleParameterArray();
            m_xScaleRef = new DoubleParameterArray();
            m_xScaleRefPos = new EnumParameterArray();
            m_xScaleAuto = new BooleanParameterArray();

            // Array-wide bounds of ±9.9E37 are deliberately wide. The narrower per-field ranges
            // are set in Initialize, for example 0.1 to 100 for magnitude Y scale/div.
            m_yScaleDiv.MaximumValue = (double)DoubleParameterMax;
            m_yScaleDiv.MinimumValue = (double)DoubleParameterMin;
            m_yScaleDiv.Key = "YScaleDiv";
            // CAP_TIME_DATA_TRACE_WINDOW is 4, so Size is 5 and valid indexes are 0 to 4. A window
            // added to WINDOW_NAME gets a slot only if it is not placed after the value named in
            // these Size lines.
            m_yScaleDiv.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_yScaleDiv.SaveRecallType = SaveRecallType.Settings;

            m_yScaleRef.MaximumValue = (double)DoubleParameterMax;
            m_yScaleRef.MinimumValue = (double)DoubleParameterMin;
            m_yScaleRef.Key = "YScaleRef";
            m_yScaleRef.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_yScaleRef.SaveRecallType = SaveRecallType.Settings;

            // The typed factory is given Middle as its starting choice. Each window's own position
            // is then set in Initialize.
            m_yScaleRefPos = EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Middle, true);
            m_yScaleRefPos.Key = "YScaleRefPos";
            m_yScaleRefPos.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_yScaleRefPos.SaveRecallType = SaveRecallType.Settings;
            
            // This loop runs after Size is set, so it covers all five slots. In each slot it ranks
            // Bottom 0, Middle 1 and Top 2 in member order.
            for (int i = 0; i < m_yScaleRefPos.Size; i++)
            {
                m_yScaleRefPos[i].Members[YRefPosition.Bottom].Order = 0;
                m_yScaleRefPos[i].Members[YRefPosition.Middle].Order = 1;
                m_yScaleRefPos[i].Members[YRefPosition.Top].Order = 2;
            }

            // Y auto defaults to true for the whole array.
            m_yScaleAuto.DefaultValue = true;
            m_yScaleAuto.Key = "YScaleAuto";
            m_yScaleAuto.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_yScaleAuto.SaveRecallType = SaveRecallType.Settings;

            m_xScaleDiv.MaximumValue = (double)DoubleParameterMax;
            m_xScaleDiv.MinimumValue = (double)DoubleParameterMin;
            m_xScaleDiv.Key = "XScaleDiv";
            m_xScaleDiv.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_xScaleDiv.SaveRecallType = SaveRecallType.Settings;

            m_xScaleRef.MaximumValue = (double)DoubleParameterMax;
            m_xScaleRef.MinimumValue = (double)DoubleParameterMin;
            m_xScaleRef.Key = "XScaleRef";
            m_xScaleRef.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_xScaleRef.SaveRecallType = SaveRecallType.Settings;

            // X positions use XRefPositionIQ, with Left as the starting choice passed to the
            // factory.
            m_xScaleRefPos = EnumParameterArray<XRefPositionIQ>.EasyCreateEnumParameterArray(XRefPositionIQ.Left, true);
            m_xScaleRefPos.Key = "XScaleRefPos";
            m_xScaleRefPos.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_xScaleRefPos.SaveRecallType = SaveRecallType.Settings;

            // Ranks Left 0, Middle 1 and Right 2 in each of the five slots. Like the Y loop, it
            // follows the Size assignment so that every slot exists.
            for (int i = 0; i < m_xScaleRefPos.Size; i++)
            {
                m_xScaleRefPos[i].Members[XRefPositionIQ.Left].Order = 0;
                m_xScaleRefPos[i].Members[XRefPositionIQ.Middle].Order = 1;
                m_xScaleRefPos[i].Members[XRefPositionIQ.Right].Order = 2;
            }

	        // X auto defaults to true at array level.
	        m_xScaleAuto.DefaultValue = true;
            m_xScaleAuto.Key = "XScaleAuto";
            m_xScaleAuto.Size = ((int)WINDOW_NAME.CAP_TIME_DATA_TRACE_WINDOW) + 1;
            m_xScaleAuto.SaveRecallType = SaveRecallType.Settings;
        }

        /// <summary>
        /// Builds every command path from the :DISPlay: root plus scpiName. With scpiName "EVM",
        /// m_IqChips gets :DISPlay:EVM:IQPoints and m_yScaleDivMag gets
        /// :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision. Upper-case letters mark the SCPI
        /// short form and bracketed nodes are optional, so :DISP:EVM:VIEW2:WIND1:TRAC:Y:PDIV names
        /// the same setting.
        /// </summary>
        private void SetScpiCommands(string scpiName)
        {
            string scpiHeader = ":DISPlay:" + scpiName;
            // I/Q plot settings sit directly under the header, with the points offset as a child
            // of IQPoints.
            SetScpiCommand(m_IqChips, scpiHeader + ":IQPoints");
            SetScpiCommand(m_ChipOffset, scpiHeader + ":IQPoints:OFFSet");
            SetScpiCommand(m_FortyfiveDegRot, scpiHeader + ":ROTation[:STATe]");
	        SetScpiCommand(m_Interpolation, scpiHeader + ":INTerpolate[:STATe]");
			SetScpiCommand(m_FullVector, scpiHeader + ":FVECtor[:STATe]");
			SetScpiCommand(m_VecConstln, scpiHeader + ":IQPType");			
            // normal trace command
            SetScpiCommand(m_ViewSwitch, ":DISPlay:" + scpiName + ":VIEW1[:SELect]");
			// Numeric view selection shares the VIEW1 node with the enum selection on the line
			// above.
			SetScpiCommand(m_ViewSwitchNum, ":DISPlay:" + scpiName + ":VIEW1:NSELect");

            // measurement result
            SetScpiCommand(m_yScaleDivMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            // Window paths follow WINDOW_NAME: VIEW2 WINDow1, WINDow2 and WINDow3 are magnitude
            // error, phase error and EVM. VIEW3 WINDow1 is CDP, and VIEW4 WINDow1 is the
            // capture-time trace. Every Y and X group below keeps that same order.
            SetScpiCommand(m_yScaleDivPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleDivEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleDivCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleDivCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            // RLEVel binds the Y reference values, including the CDP and capture-time ones whose
            // ranges go down to -1000.
            SetScpiCommand(m_yScaleRefMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            // RPOSition binds the enum reference positions (Bottom, Middle, Top), one per window.
            SetScpiCommand(m_yScaleRefPosMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPosPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPosEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPosCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPosCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");

            // COUPle binds the auto flags, one per window.
            SetScpiCommand(m_yScaleAutoMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleAutoPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleAutoEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleAutoCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleAutoCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");

            // The X paths mirror the Y paths with X in place of Y. Here the CDP X scale/div is the
            // integer field and the capture-time one is the time field.
            SetScpiCommand(m_xScaleDivMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_xScaleDivPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_xScaleDivEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_xScaleDivCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_xScaleDivCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:PDIVision");

            // X reference also uses the RLEVel keyword. It is bound to chips for the error
            // windows, an integer for CDP and seconds for the capture trace.
            SetScpiCommand(m_xScaleRefMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleRefPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleRefEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleRefCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleRefCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:RLEVel");

            // X positions use RPOSition, with Left, Middle and Right as the choices.
            SetScpiCommand(m_xScaleRefPosMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPosPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPosEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPosCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPosCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");

            // X auto flags use COUPle, the same keyword as the Y auto flags.
            SetScpiCommand(m_xScaleAutoMag, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleAutoPhase, ":DISPlay:" + scpiName + ":VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleAutoEvm, ":DISPlay:" + scpiName + ":VIEW2:WINDow3:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleAutoCdp, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleAutoCapTimeDataTrace, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");
        }
        #endregion

        #region Parameters
        // scpi command just appended in normal trace
		protected IEnumParameter m_ViewSwitch;
		/// <summary>
		/// Numeric counterpart of m_ViewSwitch, limited to 1 through 5.
		/// </summary>
		protected IIntParameter m_ViewSwitchNum;
        /// <summary>
        /// Per-division settings kept outside the window arrays: a relative-amplitude one starting
        /// at 5 and a volts-based one starting at 0.1.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScalePerDivisionMag;
        protected IAmplitudeParameter m_yScalePerDivisionIQ;

		/// <summary>
		/// Five-slot arrays indexed by WINDOW_NAME. Most of the per-window Y fields below hold
		/// their slots.
		/// </summary>
		protected IDoubleParameterArray m_yScaleDiv;
		protected IDoubleParameterArray m_yScaleRef;
		protected IEnumParameterArray m_yScaleRefPos;
		protected IBooleanParameterArray m_yScaleAuto;
        
        // measurement result
        protected IDoubleParameter m_yScaleDivMag;
        /// <summary>
        /// Magnitude-error group: these fields and m_yScaleDivMag come from slot 0 of the Y arrays.
        /// </summary>
        protected IDoubleParameter m_yScaleRefMag;
        protected IEnumParameter m_yScaleRefPosMag;
        protected IBooleanParameter m_yScaleAutoMag;

        protected IDoubleParameter m_yScaleDivPhase;
        protected IDoubleParameter m_yScaleRefPhase;
        protected IEnumParameter m_yScaleRefPosPhase;
        protected IBooleanParameter m_yScaleAutoPhase;

        protected IDoubleParameter m_yScaleDivEvm;
        protected IDoubleParameter m_yScaleRefEvm;
        protected IEnumParameter m_yScaleRefPosEvm;
        protected IBooleanParameter m_yScaleAutoEvm;

        /// <summary>
        /// CDP group: Y scale/div is a standalone relative-amplitude parameter, and the other three
        /// come from slot 3.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScaleDivCdp;
        protected IDoubleParameter m_yScaleRefCdp;
        protected IEnumParameter m_yScaleRefPosCdp;
        protected IBooleanParameter m_yScaleAutoCdp;

        /// <summary>
        /// Capture-time group: scale/div and reference are standalone, while position and auto come
        /// from slot 4.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScaleDivCapTimeDataTrace;
        protected IDoubleParameter m_yScaleRefCapTimeDataTrace;
        protected IEnumParameter m_yScaleRefPosCapTimeDataTrace;
        protected IBooleanParameter m_yScaleAutoCapTimeDataTrace;

        /// <summary>
        /// X counterparts of the Y arrays, with the same size and indexing.
        /// </summary>
        protected IDoubleParameterArray m_xScaleDiv;
		protected IDoubleParameterArray m_xScaleRef;
		protected IEnumParameterArray m_xScaleRefPos;
		protected IBooleanParameterArray m_xScaleAuto;

        protected IDoubleParameter m_xScaleDivMag;
        protected IDoubleParameter m_xScaleRefMag;
        protected IEnumParameter m_xScaleRefPosMag;
        protected IBooleanParameter m_xScaleAutoMag;

        protected IDoubleParameter m_xScaleDivPhase;
        protected IDoubleParameter m_xScaleRefPhase;
        protected IEnumParameter m_xScaleRefPosPhase;
        protected IBooleanParameter m_xScaleAutoPhase;

        protected IDoubleParameter m_xScaleDivEvm;
        protected IDoubleParameter m_xScaleRefEvm;
        protected IEnumParameter m_xScaleRefPosEvm;
        protected IBooleanParameter m_xScaleAutoEvm;

        /// <summary>
        /// CDP X settings are integers (1 to 16 for scale/div, 0 to 16 for reference) and are not
        /// array slots.
        /// </summary>
        protected IIntParameter m_xScaleDivCdp;
        protected IIntParameter m_xScaleRefCdp;
        protected IEnumParameter m_xScaleRefPosCdp;
        protected IBooleanParameter m_xScaleAutoCdp;

        /// <summary>
        /// Capture-time X settings are times in seconds and are also outside the arrays.
        /// </summary>
        protected ITimeParameter m_xScaleDivCapTimeDataTrace;
        protected ITimeParameter m_xScaleRefCapTimeDataTrace;
        protected IEnumParameter m_xScaleRefPosCapTimeDataTrace;
        protected IBooleanParameter m_xScaleAutoCapTimeDataTrace;

        /// <summary>
        /// I/Q display settings: the offset runs from 0 to 847 chips and the point count from 1 to
        /// 848 chips.
        /// </summary>
        protected IIntParameter m_ChipOffset;
        protected IIntParameter m_IqChips;
        protected IBooleanParameter m_Interpolation;
        protected IBooleanParameter m_FortyfiveDegRot;
        protected IBooleanParameter m_FullVector;
        protected IEnumParameter m_VecConstln;
        protected IDoubleParameter m_XDelta;
        protected IBooleanParameter m_ScreenAnnoOn;
        protected IBooleanParameter m_TraceAnnoOn;
        protected IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// Equals the number of WINDOW_NAME values, 5. The arrays take their Size from
        /// CAP_TIME_DATA_TRACE_WINDOW + 1 instead of this constant.
        /// </summary>
        protected const int WINDOW_NUMBER = 5;
        /// <summary>
        /// Bounds given to every double array in InitializeArray.
        /// </summary>
        protected const double DoubleParameterMax = (double)9.9E37;
        protected const double DoubleParameterMin = (double)-9.9E37;
        #endregion

        /// <summary>
        /// Each value's ordinal is an array index, from MAG_ERROR_WINDOW at 0 to
        /// CAP_TIME_DATA_TRACE_WINDOW at 4. Reordering the values changes which slot each named
        /// field in the constructor takes.
        /// </summary>
        protected enum WINDOW_NAME { MAG_ERROR_WINDOW, PHASE_ERROR_WINDOW, EVM_ERROR_WINDOW, CDP_WINDOW, CAP_TIME_DATA_TRACE_WINDOW}
    }
}
