/*
 * Builds and configures the display parameters for one measurement. They cover the selected view
 * and window number, X and Y axis scale settings for three trace windows (Evm, Mag and Phase), and
 * trace options such as chip offset, I/Q chip count, m_FortyfiveDegRot, full vector and polar
 * mode. The constructor stores the SCPI name and calls Initialize. Initialize creates every
 * parameter object, then gives each one its key, range, default, starting value, display format
 * and step providers. It ends by calling SetScpiCommands, which binds each parameter to a command
 * path under ":DISPlay:" plus that name. XScaleStepRule, one of the public static tables at the
 * end, is given to every X scale and X reference parameter as its predefined steps.
 */
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{    
    /// <summary>
    /// This class hold the settings associated with the graph area display
    /// </summary>
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Number of trace windows. It is the upper bound of m_ViewSwitchNum and matches the three
        /// window groups, WINDow1 to WINDow3, that SetScpiCommands binds under VIEW2.
        /// </summary>
        protected const int WINDOW_NUMBER = 3;

        #region Fields

        /// <summary>
        /// Selected view. It starts and resets to ViewSelect.IQPolar and is bound to the
        /// VIEW1[:SELect] command.
        /// </summary>
        protected IEnumParameter m_ViewSwitch;
        /// <summary>
        /// Window selector within the view, limited to 1..WINDOW_NUMBER and starting at 1.
        /// </summary>
        protected IIntParameter m_ViewSwitchNum;        
        protected IDoubleParameterArray m_yScaleDiv;
        protected IDoubleParameterArray m_yScaleRef;        
        protected IEnumParameterArray m_yScaleRefPos;
        protected IBooleanParameterArray m_yScaleAuto;
        /// <summary>
        /// Per-window Y axis settings. Each Evm/Mag/Phase trio holds one kind of setting, and
        /// SetScpiCommands maps Evm to WINDow1, Mag to WINDow2 and Phase to WINDow3.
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
        /// <summary>
        /// Per-window X axis settings, grouped the same way as the Y fields. Initialize gives all
        /// three windows identical X ranges, defaults and step tables.
        /// </summary>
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
        /// Private flag keyed "Code Domain Expand". It starts false and, unlike the protected
        /// fields, gets no command binding in SetScpiCommands.
        /// </summary>
        private IBooleanParameter m_Expand;

        /// <summary>
        /// Chip offset, an integer from 0 to 1535 that starts at 0.
        /// </summary>
        protected IIntParameter m_ChipOffset;
        /// <summary>
        /// I/Q chip count, an integer from 1 to 1536 that starts at its maximum.
        /// </summary>
        protected IIntParameter m_IqChips;
        protected IBooleanParameter m_FortyfiveDegRot;
        protected IBooleanParameter m_FullVector;
        protected IEnumParameter m_VecConstln;        
        /// <summary>
        /// Double parameter keyed "X Delta" with a default of 1. It gets no range, format or
        /// command binding here.
        /// </summary>
        protected IDoubleParameter m_XDelta;
        /// <summary>
        /// Time offset unit. It starts as TimeOffsetUnit.Second and is bound under the VIEW1 TEXT
        /// node.
        /// </summary>
        private IEnumParameter m_TimeOffsetUnit;
        /// <summary>
        /// Integer keyed "Points/Chip", starting at 8. It has no range and no command binding.
        /// </summary>
        private IIntParameter m_PointsPerChip;

        /// <summary>
        /// Held so that Initialize can pass it to SetScpiCommands once all parameters exist.
        /// </summary>
        private string m_ScpiName;
        #endregion        

        #region Construction
        /// <summary>
        /// m_ScpiName is assigned before Initialize runs because Initialize ends by building
        /// command paths from it. If the two lines were swapped, the name would still be null, and
        /// C# string concatenation would turn ":DISPlay:" + null into ":DISPlay:". Every path would
        /// then read ":DISPlay::VIEW1..." with an empty name node.
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName)
            : base("DisplayStateFactory")
        {            
            m_ScpiName = scpiName;                
            Initialize();
        }
        
        /// <summary>
        /// Works in three phases: construct every parameter object, configure each one, then bind
        /// commands. Configuration must follow construction because each property write
        /// dereferences the field. SetScpiCommands must come last so it receives the created
        /// objects rather than null references.
        /// </summary>
        private void Initialize()
        {
            // All objects are created in this single block, so every field below is non-null
            // before any property on it is written.
            m_ViewSwitch = new EnumParameter<ViewSelect>(true, null);
            m_ViewSwitchNum = new IntParameter();            
            m_yScaleDivEvm = new DoubleParameter();
            m_yScaleDivMag = new DoubleParameter();
            m_yScaleDivPhase = new DoubleParameter();
            m_yScaleRefEvm = new DoubleParameter();
            m_yScaleRefMag = new DoubleParameter();
            m_yScaleRefPhase = new DoubleParameter();
            m_yScaleRefPosEvm = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosMag = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosPhase = new EnumParameter<YRefPosition>(true, null);
            m_yScaleAutoEvm = new BooleanParameter();
            m_yScaleAutoMag = new BooleanParameter();
            m_yScaleAutoPhase = new BooleanParameter();
            m_xScaleDivEvm = new DoubleParameter();
            m_xScaleDivMag = new DoubleParameter();
            m_xScaleDivPhase = new DoubleParameter();
            m_xScaleRefEvm = new DoubleParameter();
            m_xScaleRefMag = new DoubleParameter();
            m_xScaleRefPhase = new DoubleParameter();
            m_xScaleRefPosEvm = new EnumParameter<XRefPosition>(true, null);
            m_xScaleRefPosMag = new EnumParameter<XRefPosition>(true, null);
            m_xScaleRefPosPhase = new EnumParameter<XRefPosition>(true, null);
            m_xScaleAutoEvm = new BooleanParameter();
            m_xScaleAutoMag = new BooleanParameter();
            m_xScaleAutoPhase = new BooleanParameter();            
            m_IqChips = new IntParameter();
            m_ChipOffset = new IntParameter();            
            m_FortyfiveDegRot = new BooleanParameter();
            m_FullVector = new BooleanParameter();
            m_VecConstln = new EnumParameter<VecConstlnEnum>(true, null);           
            m_XDelta = new DoubleParameter();
            m_Expand = new BooleanParameter();
            m_TimeOffsetUnit = new EnumParameter<TimeOffsetUnit>(true, null);
            m_PointsPerChip = new IntParameter();

            // Value is set equal to DefaultValue here and throughout, so a freshly built factory
            // already matches its default state.
            m_ViewSwitch.DefaultValue = ViewSelect.IQPolar;
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.Value = ViewSelect.IQPolar;

            // Window number starts at 1 and may range up to WINDOW_NUMBER, so valid values are 1,
            // 2 and 3.
            m_ViewSwitchNum.DefaultValue = 1;
            m_ViewSwitchNum.Key = "ViewSwitchNum";
            m_ViewSwitchNum.MaxValue = WINDOW_NUMBER;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;
#region EVM            
            //EVM Y axis scale
            m_yScaleDivEvm.DefaultValue = 0.50;
            // Evm Y scale per division is limited to 0.10..50 and shown with two decimals and a %
            // suffix. The step key moves by 0.5 and each Rpg tick by 0.01, at one tick per
            // revolution. From the default 0.50, one step up gives 1.00 and one tick up gives
            // 0.51.
            m_yScaleDivEvm.DisabledErrorMessage = "";
            m_yScaleDivEvm.EntryQuantizer = null;
            m_yScaleDivEvm.FormatString = "{0:F2}";
            m_yScaleDivEvm.MaxValue = 50;
            m_yScaleDivEvm.MinValue = 0.10;
            m_yScaleDivEvm.Key = "YScaleDivEvm";
            m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivEvm.DefaultValue = 0.50;
            m_yScaleDivEvm.Value = 0.50;
            m_yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivEvm.DisplayName = "Y Scale/Div";
            m_yScaleDivEvm.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivEvm.FormattedValueSuffix = "%";

            // Evm Y reference level spans -500..500 and starts at 0.0. It steps 1.0 per key and
            // 0.1 per Rpg tick, with a % suffix.
            m_yScaleRefEvm.DefaultValue = 0.0;
            m_yScaleRefEvm.DisabledErrorMessage = "";
            m_yScaleRefEvm.EntryQuantizer = null;
            m_yScaleRefEvm.FormatString = "{0:A4}";
            m_yScaleRefEvm.MaxValue = 500;
            m_yScaleRefEvm.MinValue = -500;
            m_yScaleRefEvm.Key = "YScaleRefEvm";
            m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefEvm.Value = 0.0;
            m_yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefEvm.DisplayName = "Y Ref";
            m_yScaleRefEvm.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefEvm.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleRefEvm.FormattedValueSuffix = "%";

            // The Evm window anchors its Y reference at Bottom, whereas the Mag and Phase windows
            // use Center.
            m_yScaleRefPosEvm.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosEvm.DisabledErrorMessage = "";
            m_yScaleRefPosEvm.FormatProvider = null;
            m_yScaleRefPosEvm.Key = "YScaleRefPosEvm";
            m_yScaleRefPosEvm.Value = YRefPosition.Bottom;
                        
            // Auto scaling starts true for both axes of all three windows. Each auto flag sets
            // WrapAround, as do the X reference position parameters.
            m_yScaleAutoEvm.DefaultValue = true;
            m_yScaleAutoEvm.DisabledErrorMessage = "";
            m_yScaleAutoEvm.FormatProvider = null;
            m_yScaleAutoEvm.FormattedValue = "Off";
            m_yScaleAutoEvm.Key = "YScaleAutoEvm";
            m_yScaleAutoEvm.Value = true;
            m_yScaleAutoEvm.WrapAround = true;

            //EVM X axis scale
            m_xScaleDivEvm.DefaultValue = 153.5; 
            // Evm X scale per division is in chips, ranges 1..500000 and starts at 153.5. The step
            // key uses XScaleStepRule as its predefined steps rather than a fixed increment, while
            // each Rpg tick moves by 10.0. The default 153.5 lies between the table's 150 and 200
            // entries.
            m_xScaleDivEvm.DisabledErrorMessage = "";
            m_xScaleDivEvm.EntryQuantizer = null;
            m_xScaleDivEvm.FormatString = "{0:F5}";
            m_xScaleDivEvm.MaxValue = 500000;
            m_xScaleDivEvm.MinValue = 1;
            m_xScaleDivEvm.Key = "XScaleDivEvm";
            m_xScaleDivEvm.Value = 153.5;
            m_xScaleDivEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_xScaleDivEvm.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleDivEvm.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivEvm.DisplayName = "X Scale/Div";
            m_xScaleDivEvm.FormattedValueSuffix = "chips";

            // Evm X reference is in chips and ranges 0..5e6. That upper bound equals the largest
            // XScaleStepRule entry, so the step table reaches the whole range. Accuracy is
            // Fixed(1) here, against Fixed(2) on the scale-per-division parameters.
            m_xScaleRefEvm.DisabledErrorMessage = "";
            m_xScaleRefEvm.EntryQuantizer = null;
            m_xScaleRefEvm.FormatString = "{0:F5}";
            m_xScaleRefEvm.MaxValue = 5e6;
            m_xScaleRefEvm.MinValue = 0.0;
            m_xScaleRefEvm.DefaultValue = 0.0;
            m_xScaleRefEvm.Value = 0.0;
            m_xScaleRefEvm.Key = "XScaleRefEvm";
            m_xScaleRefEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_xScaleRefEvm.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleRefEvm.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefEvm.DisplayName = "X Ref";
            m_xScaleRefEvm.FormattedValueSuffix = "chips";

            // The X reference is anchored at Left in all three windows. WrapAround is set on these
            // X position parameters but not on the Y position parameters.
            m_xScaleRefPosEvm.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosEvm.DisabledErrorMessage = "";
            m_xScaleRefPosEvm.FormatProvider = null;
            m_xScaleRefPosEvm.Key = "XScaleRefPosEvm";
            m_xScaleRefPosEvm.Value = XRefPosition.Left;
            m_xScaleRefPosEvm.WrapAround = true;

            m_xScaleAutoEvm.DefaultValue = true;
            m_xScaleAutoEvm.DisabledErrorMessage = "";
            m_xScaleAutoEvm.FormatProvider = null;
            m_xScaleAutoEvm.FormattedValue = "Off";
            m_xScaleAutoEvm.Key = "XScaleAutoEvm";
            m_xScaleAutoEvm.Value = true;
            m_xScaleAutoEvm.WrapAround = true;
#endregion
            
#region MAG            
  
            //MAG Y axis scale
            m_yScaleDivMag.DefaultValue = 1.0;
            // Mag Y scale per division shares Evm's 0.1..50 range, % suffix and 0.5/0.01 steps,
            // but starts at 1.0 instead of 0.50.
            m_yScaleDivMag.DisabledErrorMessage = "";
            m_yScaleDivMag.EntryQuantizer = null;
            m_yScaleDivMag.FormatString = "{0:F2}";
            m_yScaleDivMag.MaxValue = 50;
            m_yScaleDivMag.MinValue = 0.1;
            m_yScaleDivMag.Key = "YScaleDivMag";
            m_yScaleDivMag.RpgTicksPerRevolution = 1;
            m_yScaleDivMag.Value = 1.0;
            m_yScaleDivMag.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivMag.DisplayName = "Y Scale/Div";
            m_yScaleDivMag.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivMag.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivMag.FormattedValueSuffix = "%";

            // Mag Y reference mirrors Evm's: -500..500 around 0 with a % suffix, stepping 1.0 per
            // key and 0.1 per Rpg tick.
            m_yScaleRefMag.DefaultValue = 0.0;
            m_yScaleRefMag.DisabledErrorMessage = "";
            m_yScaleRefMag.EntryQuantizer = null;
            m_yScaleRefMag.FormatString = "{0:A4}";
            m_yScaleRefMag.MaxValue = 500;
            m_yScaleRefMag.MinValue = -500;
            m_yScaleRefMag.Key = "YScaleRefMag";
            m_yScaleRefMag.RpgTicksPerRevolution = 1;
            m_yScaleRefMag.Value = 0.0;
            m_yScaleRefMag.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefMag.DisplayName = "Y Ref";
            m_yScaleRefMag.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefMag.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleRefMag.FormattedValueSuffix = "%";

            // Mag centers its Y reference, unlike Evm's Bottom.
            m_yScaleRefPosMag.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosMag.DisabledErrorMessage = "";
            m_yScaleRefPosMag.FormatProvider = null;
            m_yScaleRefPosMag.Key = "YScaleRefPosMag";
            m_yScaleRefPosMag.Value = YRefPosition.Center;
            
            m_yScaleAutoMag.DefaultValue = true;
            m_yScaleAutoMag.DisabledErrorMessage = "";
            m_yScaleAutoMag.FormatProvider = null;
            m_yScaleAutoMag.FormattedValue = "Off";
            m_yScaleAutoMag.Key = "YScaleAutoMag";
            m_yScaleAutoMag.Value = true;
            m_yScaleAutoMag.WrapAround = true;

            //MAG X axis scale
            m_xScaleDivMag.DefaultValue = 153.5;
            // Mag X settings repeat the Evm X values exactly. The three X groups are separate
            // copies, so changing one window's X range or steps means editing each copy.
            m_xScaleDivMag.DisabledErrorMessage = "";
            m_xScaleDivMag.EntryQuantizer = null;
            m_xScaleDivMag.FormatString = "{0:F5}";
            m_xScaleDivMag.MaxValue = 500000;
            m_xScaleDivMag.MinValue = 1;
            m_xScaleDivMag.Key = "XScaleDivMag";
            m_xScaleDivMag.Value = 153.5;
            m_xScaleDivMag.Accuracy = AccuracyFactory.Fixed(2);
            m_xScaleDivMag.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleDivMag.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivMag.DisplayName = "X Scale/Div";
            m_xScaleDivMag.FormattedValueSuffix = "chips";

            // Of the three X reference parameters, only this Mag one also sets
            // RpgTicksPerRevolution to 1.
            m_xScaleRefMag.DisabledErrorMessage = "";
            m_xScaleRefMag.EntryQuantizer = null;
            m_xScaleRefMag.FormatString = "{0:F5}";
            m_xScaleRefMag.MaxValue = 5e6;
            m_xScaleRefMag.MinValue = 0.0;
            m_xScaleRefMag.Key = "XScaleRefMag";
            m_xScaleRefMag.RpgTicksPerRevolution = 1;
            m_xScaleRefMag.DefaultValue = 0.0;
            m_xScaleRefMag.Value = 0.0;
            m_xScaleRefMag.Accuracy = AccuracyFactory.Fixed(1);
            m_xScaleRefMag.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleRefMag.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefMag.DisplayName = "X Ref";
            m_xScaleRefMag.FormattedValueSuffix = "chips";

            m_xScaleRefPosMag.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosMag.DisabledErrorMessage = "";
            m_xScaleRefPosMag.FormatProvider = null;
            m_xScaleRefPosMag.Key = "XScaleRefPosMag";
            m_xScaleRefPosMag.Value = XRefPosition.Left;
            m_xScaleRefPosMag.WrapAround = true;

            m_xScaleAutoMag.DefaultValue = true;
            m_xScaleAutoMag.DisabledErrorMessage = "";
            m_xScaleAutoMag.FormatProvider = null;
            m_xScaleAutoMag.FormattedValue = "Off";
            m_xScaleAutoMag.Key = "XScaleAutoMag";
            m_xScaleAutoMag.Value = true;
            m_xScaleAutoMag.WrapAround = true;
#endregion
            
#region PHASE
            //PHASE Y axis scale
            m_yScaleDivPhase.DefaultValue = 0.50;
            // Phase Y scale per division is in degrees and ranges 0.01..360 rather than 0.1..50.
            // It keeps the 0.50 start, the 0.5 key step and the 0.01 Rpg tick.
            m_yScaleDivPhase.DisabledErrorMessage = "";
            m_yScaleDivPhase.EntryQuantizer = null;
            m_yScaleDivPhase.FormatString = "{0:F2}";
            m_yScaleDivPhase.MaxValue = 360;
            m_yScaleDivPhase.MinValue = 0.01;
            m_yScaleDivPhase.Key = "YScaleDivPhase";
            m_yScaleDivPhase.RpgTicksPerRevolution = 1;
            m_yScaleDivPhase.Value = 0.50;
            m_yScaleDivPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivPhase.DisplayName = "Y Scale/Div";
            m_yScaleDivPhase.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivPhase.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivPhase.FormattedValueSuffix = "°";

            // Phase Y reference spans -36000..36000 degrees, which is 100 full turns either way.
            // Unlike the other two windows, its Rpg tick is 0.01 and its format string is {0:F2}.
            m_yScaleRefPhase.DefaultValue = 0.0;
            m_yScaleRefPhase.DisabledErrorMessage = "";
            m_yScaleRefPhase.EntryQuantizer = null;
            m_yScaleRefPhase.FormatString = "{0:F2}";
            m_yScaleRefPhase.MaxValue = 36000;
            m_yScaleRefPhase.MinValue = -36000;
            m_yScaleRefPhase.Key = "YScaleRefPhase";
            m_yScaleRefPhase.RpgTicksPerRevolution = 1;
            m_yScaleRefPhase.Value = 0.0;
            m_yScaleRefPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefPhase.DisplayName = "Y Ref";
            m_yScaleRefPhase.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefPhase.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefPhase.FormattedValueSuffix = "°";

            // Phase centers its Y reference, as Mag does.
            m_yScaleRefPosPhase.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosPhase.DisabledErrorMessage = "";
            m_yScaleRefPosPhase.FormatProvider = null;
            m_yScaleRefPosPhase.Key = "YScaleRefPosPhase";
            m_yScaleRefPosPhase.Value = YRefPosition.Center;            

            m_yScaleAutoPhase.DefaultValue = true;
            m_yScaleAutoPhase.DisabledErrorMessage = "";
            m_yScaleAutoPhase.FormatProvider = null;
            m_yScaleAutoPhase.FormattedValue = "Off";
            m_yScaleAutoPhase.Key = "YScaleAutoPhase";
            m_yScaleAutoPhase.Value = true;
            m_yScaleAutoPhase.WrapAround = true;            
            
            //PHASE X axis scale
            m_xScaleDivPhase.DefaultValue = 153.5;
            // Phase X scale repeats the Evm and Mag X values: 1..500000 chips starting at 153.5,
            // with XScaleStepRule steps and a 10.0 Rpg tick.
            m_xScaleDivPhase.DisabledErrorMessage = "";
            m_xScaleDivPhase.EntryQuantizer = null;
            m_xScaleDivPhase.FormatString = "{0:F5}";
            m_xScaleDivPhase.MaxValue = 500000;
            m_xScaleDivPhase.MinValue = 1;
            m_xScaleDivPhase.Key = "XScaleDivPhase";
            m_xScaleDivPhase.Value = 153.5;
            m_xScaleDivPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_xScaleDivPhase.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleDivPhase.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivPhase.DisplayName = "X Scale/Div";
            m_xScaleDivPhase.FormattedValueSuffix = "chips";

            // Phase X reference matches the Evm X reference: 0..5e6 chips starting at 0.0, with
            // one fixed decimal.
            m_xScaleRefPhase.DisabledErrorMessage = "";
            m_xScaleRefPhase.EntryQuantizer = null;
            m_xScaleRefPhase.FormatString = "{0:F5}";
            m_xScaleRefPhase.MaxValue = 5e6;
            m_xScaleRefPhase.MinValue = 0.0;
            m_xScaleRefPhase.DefaultValue = 0.0;
            m_xScaleRefPhase.Value = 0.0;
            m_xScaleRefPhase.Key = "XScaleRefPhase";
            m_xScaleRefPhase.Accuracy = AccuracyFactory.Fixed(1);
            m_xScaleRefPhase.StepProvider = new PredefinedStepProvider(XScaleStepRule);
            m_xScaleRefPhase.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefPhase.DisplayName = "X Ref";
            m_xScaleRefPhase.FormattedValueSuffix = "chips";

            m_xScaleRefPosPhase.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosPhase.DisabledErrorMessage = "";
            m_xScaleRefPosPhase.FormatProvider = null;
            m_xScaleRefPosPhase.Key = "XScaleRefPosPhase";
            m_xScaleRefPosPhase.Value = XRefPosition.Left;
            m_xScaleRefPosPhase.WrapAround = true;

            m_xScaleAutoPhase.DefaultValue = true;
            m_xScaleAutoPhase.DisabledErrorMessage = "";
            m_xScaleAutoPhase.FormatProvider = null;
            m_xScaleAutoPhase.FormattedValue = "Off";
            m_xScaleAutoPhase.Key = "XScaleAutoPhase";
            m_xScaleAutoPhase.Value = true;
            m_xScaleAutoPhase.WrapAround = true;
#endregion

            // Only key, default and value are set for the expand flag, so it gets no range, format
            // or step settings here.
            m_Expand.Key = "Code Domain Expand";
            m_Expand.DefaultValue = false;
            m_Expand.Value = false;            
                                                            
            // Time offset unit starts at seconds. It is the only setting bound under a TEXT node
            // rather than a TRACe node.
            m_TimeOffsetUnit.Key = "Time Offset Unit";
            m_TimeOffsetUnit.DefaultValue = TimeOffsetUnit.Second;

            m_TimeOffsetUnit.Value = TimeOffsetUnit.Second;     
                                    
            // Points per chip starts at 8 and has no range set in this class.
            m_PointsPerChip.Key = "Points/Chip";
            m_PointsPerChip.DefaultValue = 8;
            m_PointsPerChip.Value = 8; 
                        
            // Chip offset stays within 0..1535. It steps 10 per key and 1 per Rpg tick, and prints
            // as an integer followed by "chips".
            m_ChipOffset.DefaultValue = 0;
            m_ChipOffset.Value = 0;
            m_ChipOffset.MaxValue = 1535;
            m_ChipOffset.MinValue = 0;
            m_ChipOffset.Key = "ChipOffset";
            m_ChipOffset.FormatString = "{0:D}";
            m_ChipOffset.DisplayName = "Chip Offset";
            m_ChipOffset.FormattedValueSuffix = "chips";
            m_ChipOffset.StepProvider = new ConstantStepProvider(10.0);
            m_ChipOffset.RpgProvider = new ConstantStepProvider(1.0);

            // I/Q chip count starts at its maximum of 1536, one more than the chip offset's upper
            // bound. It steps like the chip offset: 10 per key and 1 per Rpg tick.
            m_IqChips.DefaultValue = 1536;
            m_IqChips.Value = 1536;
            m_IqChips.MaxValue = 1536;
            m_IqChips.MinValue = 1;
            m_IqChips.FormatString = "{0:D}";
            m_IqChips.Key = "IqChips";
            m_IqChips.DisplayName = "I/Q Chips";
            m_IqChips.FormattedValueSuffix = "chips";
            m_IqChips.StepProvider = new ConstantStepProvider(10.0);
            m_IqChips.RpgProvider = new ConstantStepProvider(1.0);

            // m_FortyfiveDegRot starts false. It and m_FullVector are the only parameters given
            // SaveRecallType.Setup, and both set Value without setting a DefaultValue.
            m_FortyfiveDegRot.DisabledErrorMessage = "";
            m_FortyfiveDegRot.FormatProvider = null;
            m_FortyfiveDegRot.FormattedValue = "Off";
            m_FortyfiveDegRot.Key = "45DegRot";
            m_FortyfiveDegRot.SaveRecallType = SaveRecallType.Setup;
            m_FortyfiveDegRot.Value = false;
            m_FortyfiveDegRot.WrapAround = true;

            m_FullVector.DisabledErrorMessage = "";
            m_FullVector.FormatProvider = null;
            m_FullVector.FormattedValue = "Off";
            m_FullVector.Key = "FullVector";
            m_FullVector.SaveRecallType = SaveRecallType.Setup;
            m_FullVector.Value = false;
            m_FullVector.WrapAround = true;

            // Polar trace mode starts at VecAndConstln and is bound to the TRACe:POLar command.
            m_VecConstln.DefaultValue = VecConstlnEnum.VecAndConstln;
            m_VecConstln.Key = "VecAndConstln";
            m_VecConstln.Value = VecConstlnEnum.VecAndConstln;

            // Value is copied from DefaultValue, so changing the default of 1 also changes the
            // starting value with no second edit.
            m_XDelta.Key = "X Delta";
            m_XDelta.DefaultValue = 1;
            m_XDelta.Value = m_XDelta.DefaultValue;

            // Must stay the final step, because SetScpiCommand receives the parameter objects,
            // which exist only after the constructions above.
            SetScpiCommands(m_ScpiName);
        }

        /// <summary>
        /// Binds each parameter to a command path built from ":DISPlay:" plus scpiName. VIEW1
        /// carries the view-wide settings, and VIEW2's WINDow1, WINDow2 and WINDow3 carry the Evm,
        /// Mag and Phase axis settings. Bracketed nodes are optional in SCPI syntax. For example,
        /// with scpiName "RHO", m_yScaleDivMag is bound to
        /// ":DISPlay:RHO:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision".
        /// </summary>
        private void SetScpiCommands(string scpiName)
        {
            string cmdRootVar = ":DISPlay:" + scpiName;
            SetScpiCommand(m_ChipOffset, cmdRootVar + ":VIEW1:WINDow:TRACe:COFFset");
            SetScpiCommand(m_FortyfiveDegRot, cmdRootVar + ":VIEW1:WINDow:TRACe:ROTQpi[:STATe]");
            SetScpiCommand(m_IqChips, cmdRootVar + ":VIEW1:WINDow:TRACe:IQCHips");
            SetScpiCommand(m_FullVector, cmdRootVar + ":VIEW1:WINDow:TRACe:FVECtor[:STATe]");
            SetScpiCommand(m_VecConstln, cmdRootVar + ":VIEW1:WINDow:TRACe:POLar");
            SetScpiCommand(m_ViewSwitch, cmdRootVar + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSwitchNum, cmdRootVar + ":VIEW1:NSELect");
            SetScpiCommand(m_TimeOffsetUnit, cmdRootVar + ":VIEW1:WINDow:TEXT:TFUNit");

            // scpiBase is reassigned for each window. Each block binds the same eight leaves
            // (COUPle, RPOSition, RLEVel and PDIVision for X, then for Y), so only the window
            // number and the field suffix differ between blocks.
            string scpiBase = cmdRootVar + ":VIEW2:WINDow1:TRACe";
            SetScpiCommand(m_xScaleAutoEvm, scpiBase + ":X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosEvm, scpiBase + ":X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefEvm, scpiBase + ":X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivEvm, scpiBase + ":X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoEvm, scpiBase + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosEvm, scpiBase + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefEvm, scpiBase + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivEvm, scpiBase + ":Y[:SCALe]:PDIVision");

            // Second window: the Mag fields.
            scpiBase = cmdRootVar + ":VIEW2:WINDow2:TRACe";
            SetScpiCommand(m_xScaleAutoMag, scpiBase + ":X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosMag, scpiBase + ":X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefMag, scpiBase + ":X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivMag, scpiBase + ":X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoMag, scpiBase + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosMag, scpiBase + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefMag, scpiBase + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivMag, scpiBase + ":Y[:SCALe]:PDIVision");

            // Third window: the Phase fields, the last of WINDOW_NUMBER windows.
            scpiBase = cmdRootVar + ":VIEW2:WINDow3:TRACe";
            SetScpiCommand(m_xScaleAutoPhase, scpiBase + ":X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosPhase, scpiBase + ":X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPhase, scpiBase + ":X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivPhase, scpiBase + ":X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoPhase, scpiBase + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosPhase, scpiBase + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPhase, scpiBase + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivPhase, scpiBase + ":Y[:SCALe]:PDIVision");
        }
        #endregion
        /// <summary>
        /// Ascending step values given to every X scale and X reference parameter, running from 0
        /// to 5e6. The top entry equals the X reference maximum. From 10 upward each decade holds
        /// 1, 1.5, 2, 3, 5 and 7.5 multiples, while below 10 there are only 0, 1, 2, 3 and 5.
        /// </summary>
        public static readonly double[] XScaleStepRule = new double[] { 0, 1, 2, 3, 5, 10, 15, 20, 30, 50,
                                                     75, 100, 150, 200, 300, 500, 750,
                                                     1e3, 1.5e3, 2e3, 3e3, 5e3, 7.5e3,
                                                     1e4, 1.5e4, 2e4, 3e4, 5e4, 7.5e4,
                                                     1e5, 1.5e5, 2e5, 3e5, 5e5, 7.5e5,
                                                     1e6, 1.5e6, 2e6, 3e6, 5e6
                                                   };

        /// <summary>
        /// Ascending table like XScaleStepRule, but with no 0 entry. The 1, 1.5, 2, 3, 5, 7.5
        /// pattern carries down to the 0.1 decade, so it starts at 0.1 and still ends at 5e6.
        /// </summary>
        public static readonly double[] XScaleDoubleStepRule = new double[]{0.1, 0.15, 0.2, 0.3, 0.5, 0.75, 1, 1.5, 2, 3, 5, 7.5,
                                                     10, 15, 20, 30, 50, 75, 100, 150, 200, 300, 500, 750,
                                                     1e3, 1.5e3, 2e3, 3e3, 5e3, 7.5e3,
                                                     1e4, 1.5e4, 2e4, 3e4, 5e4, 7.5e4,
                                                     1e5, 1.5e5, 2e5, 3e5, 5e5, 7.5e5,
                                                     1e6, 1.5e6, 2e6, 3e6, 5e6
                                                   };

        /// <summary>
        /// Short ascending value lists: XScaleCdpBts runs from 64 to 512 and XScaleCdpMs from 75 to
        /// 256.
        /// </summary>
        public static readonly double[] XScaleCdpBts = new double[] { 64, 100, 150, 200, 300, 500, 512 };
        public static readonly double[] XScaleCdpMs = new double[] { 75, 100, 150, 200, 256 };
        /// <summary>
        /// Ascending list from 0.1 to 50. The decades from 0.1 and from 1 follow 1, 2, 2.5, 5,
        /// while the decade from 10 has only 10, 20 and 50.
        /// </summary>
        public static readonly double[] YScaleCdeEvm = new double[] { 0.1, 0.2, 0.25, 0.5, 1, 2, 2.5, 5, 10, 20, 50};

                            
    }    
}
