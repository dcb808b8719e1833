/*
 * Builds a set of typed display parameters, wires each one to SCPI command paths, and marks most
 * of them for save/recall. Each parameter gets a key, bounds or an enum type, a default and
 * display formatting. The constructor runs a fixed sequence: create every field, initialize its
 * properties, register primary SCPI paths, register alias paths, then set the save/recall flags.
 * Every step after creation dereferences the fields, so that order must hold. The scale settings
 * come in three parallel groups (magnitude error, phase error, EVM), each mapped to one window of
 * view 2 in the primary SCPI tree and to its own numbered window in the alias tree.
 */
using BriroDor.Vsa.ExtensionFramework;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using BriroDor.Data;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// DesignerCategory from System.ComponentModel tags the class with the category string held in
    /// Mci.Common.Designtime.SACategoryName.
    /// </summary>
    [DesignerCategory(Mci.Common.Designtime.SACategoryName)]
    public class EdgeEvmDisplayStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region Constructor

        /// <summary>
        /// The base class receives this factory's name as a plain string. The body order matters:
        /// CreateDataObjects assigns every parameter field, and InitializeDataObjects, ConnectScpi,
        /// ConnectScpiAliases and ConnectRecall all read those fields, so running any of them first
        /// would dereference null.
        /// </summary>
        public EdgeEvmDisplayStateFactory() : base("EdgeEvmDisplayStateFactory")
        {
            // Instantiation and property setup are split, so a new parameter needs a line in each
            // method.
            CreateDataObjects();
            InitializeDataObjects();

            // SCPI binding comes after initialization, so the parameters handed to SetScpiCommand
            // already carry their keys, bounds and starting values.
            ConnectScpi();
            ConnectScpiAliases();
            // ConnectRecall runs last, so its SaveRecallType assignments replace any set earlier.
            // m_dispPointsPerSymbol is not touched there and keeps the None value set during
            // initialization.
            ConnectRecall();
        }

        #endregion // Constructor

        #region Data Objects

        /// <summary>
        /// Selected view as a BriroDor.Application.ViewSelectType, starting at Polar and bound to
        /// :DISPlay:EEVM:VIEW1[:SELect].
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_viewSwitch;
        /// <summary>
        /// Integer view number bounded to 1..3 with a start of 1, bound to
        /// :DISPlay:EEVM:VIEW1:NSELect. Nothing in this class links it to m_viewSwitch.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_viewSwitchNum;

        /// <summary>
        /// Y scale per division, one per window of view 2. Magnitude error and EVM carry a percent
        /// suffix, phase error a degree suffix.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_yScaleDivMagError;
        private Keysight.SA.Data.IDoubleParameter m_yScaleDivPhaseError;
        private Keysight.SA.Data.IDoubleParameter m_yScaleDivEvm;

        /// <summary>
        /// Y reference levels for the same three windows, with wider bounds than scale/div: ±500
        /// percent, or ±36000 degrees for phase.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_yScaleRefMagError;
        private Keysight.SA.Data.IDoubleParameter m_yScaleRefPhaseError;
        private Keysight.SA.Data.IDoubleParameter m_yScaleRefEvm;

        /// <summary>
        /// Y reference position per window, all typed by the YRefPositionIQ enum.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPosMagError;
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPosPhaseError;
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPosEvm;

        /// <summary>
        /// Y auto-coupling flags per window, bound to the :TRACe:Y[:SCALe]:COUPle leaf and starting
        /// true.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_yScaleAutoMagError;
        private Keysight.SA.Data.IBooleanParameter m_yScaleAutoPhaseError;
        private Keysight.SA.Data.IBooleanParameter m_yScaleAutoEvm;

        /// <summary>
        /// X scale per division for the three windows, expressed in Symbols by its suffix.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_xScaleDivMagError;
        private Keysight.SA.Data.IDoubleParameter m_xScaleDivPhaseError;
        private Keysight.SA.Data.IDoubleParameter m_xScaleDivEvm;

        /// <summary>
        /// X reference per window, bounded to 0..5000000 Symbols so it can never go negative.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_xScaleRefMagError;
        private Keysight.SA.Data.IDoubleParameter m_xScaleRefPhaseError;
        private Keysight.SA.Data.IDoubleParameter m_xScaleRefEvm;

        /// <summary>
        /// X reference position per window, typed by XRefPositionIQ, all starting at Left.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPosMagError;
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPosPhaseError;
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPosEvm;

        /// <summary>
        /// X auto-coupling flags per window, bound to :TRACe:X[:SCALe]:COUPle and starting true.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_xScaleAutoMagError;
        private Keysight.SA.Data.IBooleanParameter m_xScaleAutoPhaseError;
        private Keysight.SA.Data.IBooleanParameter m_xScaleAutoEvm;

        /// <summary>
        /// Polar trace choice as a VecConstlnType, bound to window 2 of view 1 rather than view 2.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_vecConstln;

        /// <summary>
        /// Time offset unit as a TimeOffsetUnitType, starting at Second.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_timeOffsetUnit;

        /// <summary>
        /// Symbol dots on/off, the one parameter registered under both a :DISPlay root and a
        /// [:SENSe] root.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_symbolDots;
        
        /// <summary>
        /// Symbol derotation on/off, starting on.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_iqSymbolDerotation;
        
        /// <summary>
        /// Max-hold and min-hold states, bound to the bare window of view 2 (window 1 by SCPI's
        /// default suffix).
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_maxHoldState;
        private Keysight.SA.Data.IBooleanParameter m_minHoldState;
        
        private Keysight.SA.Data.IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Display points per symbol, with a floor of 1 and excluded from save/recall.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_dispPointsPerSymbol;

        #endregion // Data Objects

        /// <summary>
        /// Only constructs the objects. Keys, bounds, defaults and formatting come from
        /// InitializeDataObjects, so a parameter created here without an entry there has no key.
        /// </summary>
        private void CreateDataObjects()
        {
            // Every EnumParameter here is typed by its enum and constructed with the same
            // argument, true.
            m_viewSwitch = new Keysight.SA.Data.EnumParameter<BriroDor.Application.ViewSelectType>(true);

            m_viewSwitchNum = new Keysight.SA.Data.IntParameter();

            m_yScaleDivMagError = new Keysight.SA.Data.DoubleParameter();
            m_yScaleDivPhaseError = new Keysight.SA.Data.DoubleParameter();
            m_yScaleDivEvm = new Keysight.SA.Data.DoubleParameter();

            m_yScaleRefMagError = new Keysight.SA.Data.DoubleParameter();
            m_yScaleRefPhaseError = new Keysight.SA.Data.DoubleParameter();
            m_yScaleRefEvm = new Keysight.SA.Data.DoubleParameter();

            // All three Y position parameters share YRefPositionIQ, so any value accepted by one
            // window is accepted by the others.
            m_yScaleRefPosMagError = new Keysight.SA.Data.EnumParameter<BriroDor.Types.YRefPositionIQ>(true);
            m_yScaleRefPosPhaseError = new Keysight.SA.Data.EnumParameter<BriroDor.Types.YRefPositionIQ>(true);
            m_yScaleRefPosEvm = new Keysight.SA.Data.EnumParameter<BriroDor.Types.YRefPositionIQ>(true);

            m_yScaleAutoMagError = new Keysight.SA.Data.BooleanParameter();
            m_yScaleAutoPhaseError = new Keysight.SA.Data.BooleanParameter();
            m_yScaleAutoEvm = new Keysight.SA.Data.BooleanParameter();

            m_xScaleDivMagError = new Keysight.SA.Data.DoubleParameter();
            m_xScaleDivPhaseError = new Keysight.SA.Data.DoubleParameter();
            m_xScaleDivEvm = new Keysight.SA.Data.DoubleParameter();

            m_xScaleRefMagError = new Keysight.SA.Data.DoubleParameter();
            m_xScaleRefPhaseError = new Keysight.SA.Data.DoubleParameter();
            m_xScaleRefEvm = new Keysight.SA.Data.DoubleParameter();

            // The X positions share XRefPositionIQ in the same way, separate from the Y enum.
            m_xScaleRefPosMagError = new Keysight.SA.Data.EnumParameter<BriroDor.Types.XRefPositionIQ>(true);
            m_xScaleRefPosPhaseError = new Keysight.SA.Data.EnumParameter<BriroDor.Types.XRefPositionIQ>(true);
            m_xScaleRefPosEvm = new Keysight.SA.Data.EnumParameter<BriroDor.Types.XRefPositionIQ>(true);

            m_xScaleAutoMagError = new Keysight.SA.Data.BooleanParameter();
            m_xScaleAutoPhaseError = new Keysight.SA.Data.BooleanParameter();
            m_xScaleAutoEvm = new Keysight.SA.Data.BooleanParameter();
            
            m_vecConstln = new Keysight.SA.Data.EnumParameter<BriroDor.Types.VecConstlnType>(true);

            m_timeOffsetUnit = new Keysight.SA.Data.EnumParameter<BriroDor.Types.TimeOffsetUnitType>(true);
            
            m_symbolDots = new Keysight.SA.Data.BooleanParameter();
            
            m_iqSymbolDerotation = new Keysight.SA.Data.BooleanParameter();

            m_maxHoldState = new Keysight.SA.Data.BooleanParameter();
            m_minHoldState = new Keysight.SA.Data.BooleanParameter();
            
            m_dirtyFlag = new Keysight.SA.Data.BooleanParameter();

            m_dispPointsPerSymbol = new Keysight.SA.Data.IntParameter();
        }

        /// <summary>
        /// Sets keys, bounds, defaults, starting values and display text for each parameter. The
        /// Key strings are all distinct here, so each parameter can be told apart by key.
        /// DefaultValue and Value are set separately, so a parameter can start at a value other
        /// than its default.
        /// </summary>
        private void InitializeDataObjects()
        {
            // ViewSwitch both defaults to and starts at Polar; WrapAround is set on this and the
            // other enum parameters.
            m_viewSwitch.Key = "ViewSwitch";
            m_viewSwitch.DefaultValue = BriroDor.Application.ViewSelectType.Polar;
            m_viewSwitch.Value = BriroDor.Application.ViewSelectType.Polar;
            m_viewSwitch.DisabledErrorMessage = "";
            m_viewSwitch.FormatProvider = null;
            m_viewSwitch.WrapAround = true;

            // Bounds 1..3 and a start of 1. Value is assigned after MinValue and MaxValue, and 1
            // lies inside them.
            m_viewSwitchNum.DefaultValue = 1;
            m_viewSwitchNum.Key = "ViewSwitchNum";
            m_viewSwitchNum.MaxValue = 3;
            m_viewSwitchNum.MinValue = 1;
            m_viewSwitchNum.Value = 1;

            m_yScaleDivMagError.DefaultValue = 1;
            m_yScaleDivMagError.DisabledErrorMessage = "";
            m_yScaleDivMagError.EntryQuantizer = null;
            m_yScaleDivMagError.FormatString = "{0:A3}";
            m_yScaleDivMagError.FormattedValue = "1.50 ";
            m_yScaleDivMagError.MaxValue = 50;
            m_yScaleDivMagError.MinValue = 0.1;
            m_yScaleDivMagError.Key = "YScaleDivMagErrorWindow";
            m_yScaleDivMagError.RpgTicksPerRevolution = 1;
            m_yScaleDivMagError.Value = 1;
            m_yScaleDivMagError.Accuracy = AccuracyFactory.Fixed(6);
            m_yScaleDivMagError.DisplayName = "Y Scale/Div";
            m_yScaleDivMagError.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivMagError.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivMagError.FormattedValueSuffix = "\u0025";

            m_yScaleDivPhaseError.DefaultValue = 1;
            m_yScaleDivPhaseError.DisabledErrorMessage = "";
            m_yScaleDivPhaseError.EntryQuantizer = null;
            m_yScaleDivPhaseError.FormatString = "{0:A4}";
            m_yScaleDivPhaseError.FormattedValue = "1.000 ";
            m_yScaleDivPhaseError.MaxValue = 3600;
            m_yScaleDivPhaseError.MinValue = 0.01;
            m_yScaleDivPhaseError.Key = "YScaleDivPhaseErrorWindow";
            m_yScaleDivPhaseError.RpgTicksPerRevolution = 1;
            m_yScaleDivPhaseError.Value = 0.5;
            m_yScaleDivPhaseError.Accuracy = AccuracyFactory.Fixed(6);
            m_yScaleDivPhaseError.DisplayName = "Y Scale/Div";
            m_yScaleDivPhaseError.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivPhaseError.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivPhaseError.FormattedValueSuffix = "\u00B0";

            // EVM scale/div shares the magnitude error bounds (0.1..50) and percent suffix, but
            // uses FormatString A4 where magnitude error uses A3.
            m_yScaleDivEvm.DefaultValue = 1;
            m_yScaleDivEvm.DisabledErrorMessage = "";
            m_yScaleDivEvm.EntryQuantizer = null;
            m_yScaleDivEvm.FormatString = "{0:A4}";
            m_yScaleDivEvm.FormattedValue = "1.000 ";
            m_yScaleDivEvm.MaxValue = 50;
            m_yScaleDivEvm.MinValue = 0.1;
            m_yScaleDivEvm.Key = "YScaleDivEvmWindow";
            m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivEvm.Value = 0.5;
            m_yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(6);
            m_yScaleDivEvm.DisplayName = "Y Scale/Div";
            m_yScaleDivEvm.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivEvm.FormattedValueSuffix = "\u0025";

            // Reference levels use AccuracyFactory.Fixed(2) where scale/div uses Fixed(6).
            // Magnitude error reference spans -500..500 percent with a start of 0.
            m_yScaleRefMagError.DefaultValue = 0;
            m_yScaleRefMagError.DisabledErrorMessage = "";
            m_yScaleRefMagError.EntryQuantizer = null;
            m_yScaleRefMagError.FormatString = "{0:A3}";
            m_yScaleRefMagError.FormattedValue = "0.00" + "";
            m_yScaleRefMagError.MaxValue = 500;
            m_yScaleRefMagError.MinValue = -500;
            m_yScaleRefMagError.Key = "YScaleRefMagErrorWindow";
            m_yScaleRefMagError.RpgTicksPerRevolution = 1;
            m_yScaleRefMagError.Value = 0;
            m_yScaleRefMagError.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefMagError.DisplayName = "Y Ref";
            m_yScaleRefMagError.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefMagError.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefMagError.FormattedValueSuffix = "\u0025";

            // Phase reference spans -36000..36000 degrees, ten times the phase scale/div ceiling,
            // with FormatString A6.
            m_yScaleRefPhaseError.DefaultValue = 0;
            m_yScaleRefPhaseError.DisabledErrorMessage = "";
            m_yScaleRefPhaseError.EntryQuantizer = null;
            m_yScaleRefPhaseError.FormatString = "{0:A6}";
            m_yScaleRefPhaseError.FormattedValue = "1.000 ";
            m_yScaleRefPhaseError.MaxValue = 36000;
            m_yScaleRefPhaseError.MinValue = -36000;
            m_yScaleRefPhaseError.Key = "YScaleRefPhaseErrorWindow";
            m_yScaleRefPhaseError.RpgTicksPerRevolution = 1;
            m_yScaleRefPhaseError.Value = 0;
            m_yScaleRefPhaseError.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefPhaseError.DisplayName = "Y Ref";
            m_yScaleRefPhaseError.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefPhaseError.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefPhaseError.FormattedValueSuffix = "\u00B0";

            // EVM reference mirrors the magnitude error reference: -500..500 percent, start 0,
            // Fixed(2).
            m_yScaleRefEvm.DefaultValue = 0;
            m_yScaleRefEvm.DisabledErrorMessage = "";
            m_yScaleRefEvm.EntryQuantizer = null;
            m_yScaleRefEvm.FormatString = "{0:A4}";
            m_yScaleRefEvm.FormattedValue = "1.000 ";
            m_yScaleRefEvm.MaxValue = 500;
            m_yScaleRefEvm.MinValue = -500;
            m_yScaleRefEvm.Key = "YScaleRefEvmWindow";
            m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefEvm.Value = 0;
            m_yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefEvm.DisplayName = "Y Ref";
            m_yScaleRefEvm.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefEvm.FormattedValueSuffix = "\u0025";

            // Magnitude and phase error Y reference positions default to and start at Top.
            m_yScaleRefPosMagError.DefaultValue = BriroDor.Types.YRefPositionIQ.Top;
            m_yScaleRefPosMagError.DisabledErrorMessage = "";
            m_yScaleRefPosMagError.FormatProvider = null;
            m_yScaleRefPosMagError.Key = "YScaleRefPosMagErrorWindow";
            m_yScaleRefPosMagError.Value = BriroDor.Types.YRefPositionIQ.Top;
            m_yScaleRefPosMagError.WrapAround = true;

            m_yScaleRefPosPhaseError.DefaultValue = BriroDor.Types.YRefPositionIQ.Top;
            m_yScaleRefPosPhaseError.DisabledErrorMessage = "";
            m_yScaleRefPosPhaseError.FormatProvider = null;
            m_yScaleRefPosPhaseError.Key = "YScaleRefPosPhaseErrorWindow";
            m_yScaleRefPosPhaseError.Value = BriroDor.Types.YRefPositionIQ.Top;
            m_yScaleRefPosPhaseError.WrapAround = true;

            // EVM differs from the two error windows: its Y reference position defaults to and
            // starts at Bottom.
            m_yScaleRefPosEvm.DefaultValue = BriroDor.Types.YRefPositionIQ.Bottom;
            m_yScaleRefPosEvm.DisabledErrorMessage = "";
            m_yScaleRefPosEvm.FormatProvider = null;
            m_yScaleRefPosEvm.Key = "YScaleRefPosEvmWindow";
            m_yScaleRefPosEvm.Value = BriroDor.Types.YRefPositionIQ.Bottom;
            m_yScaleRefPosEvm.WrapAround = true;

            // Each Y auto flag has a DefaultValue and Value of true, and "Off" is assigned as its
            // initial FormattedValue text.
            m_yScaleAutoMagError.DefaultValue = true;
            m_yScaleAutoMagError.DisabledErrorMessage = "";
            m_yScaleAutoMagError.FormatProvider = null;
            m_yScaleAutoMagError.FormattedValue = "Off";
            m_yScaleAutoMagError.Key = "YScaleAutoMagErrorWindow";
            m_yScaleAutoMagError.Value = true;
            m_yScaleAutoMagError.WrapAround = true;

            m_yScaleAutoPhaseError.DefaultValue = true;
            m_yScaleAutoPhaseError.DisabledErrorMessage = "";
            m_yScaleAutoPhaseError.FormatProvider = null;
            m_yScaleAutoPhaseError.FormattedValue = "Off";
            m_yScaleAutoPhaseError.Key = "YScaleAutoPhaseErrorWindow";
            m_yScaleAutoPhaseError.Value = true;
            m_yScaleAutoPhaseError.WrapAround = true;

            m_yScaleAutoEvm.DefaultValue = true;
            m_yScaleAutoEvm.DisabledErrorMessage = "";
            m_yScaleAutoEvm.FormatProvider = null;
            m_yScaleAutoEvm.FormattedValue = "Off";
            m_yScaleAutoEvm.Key = "YScaleAutoEvmWindow";
            m_yScaleAutoEvm.Value = true;
            m_yScaleAutoEvm.WrapAround = true;
            
            // X scale/div is bounded to 1..500000 Symbols with a default of 14.1 and Fixed(4).
            // Unlike the Y side, no step or RPG providers are assigned here.
            m_xScaleDivMagError.DefaultValue = (double)14.1;
            m_xScaleDivMagError.DisabledErrorMessage = "";
            m_xScaleDivMagError.EntryQuantizer = null;
            m_xScaleDivMagError.FormatString = "{0:A5}";
            m_xScaleDivMagError.FormattedValue = "1.000";
            m_xScaleDivMagError.MaxValue = 500000;
            m_xScaleDivMagError.MinValue = 1;
            m_xScaleDivMagError.Key = "XScaleDivMagErrorWindow";
            m_xScaleDivMagError.RpgTicksPerRevolution = 1;
            // Value is copied from DefaultValue rather than written as a literal, so editing the
            // default alone moves the start value too; both are 14.1 here.
            m_xScaleDivMagError.Value = m_xScaleDivMagError.DefaultValue;
            m_xScaleDivMagError.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivMagError.DisplayName = "X Scale/Div";
            m_xScaleDivMagError.FormattedValueSuffix = "Symbols";

            m_xScaleDivPhaseError.DefaultValue = (double)14.1;
            m_xScaleDivPhaseError.DisabledErrorMessage = "";
            m_xScaleDivPhaseError.EntryQuantizer = null;
            m_xScaleDivPhaseError.FormatString = "{0:A5}";
            m_xScaleDivPhaseError.FormattedValue = "1.000";
            m_xScaleDivPhaseError.MaxValue = 500000;
            m_xScaleDivPhaseError.MinValue = 1;
            m_xScaleDivPhaseError.Key = "XScaleDivPhaseErrorWindow";
            m_xScaleDivPhaseError.RpgTicksPerRevolution = 1;
            m_xScaleDivPhaseError.Value = m_xScaleDivPhaseError.DefaultValue;
            m_xScaleDivPhaseError.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivPhaseError.DisplayName = "X Scale/Div";
            m_xScaleDivPhaseError.FormattedValueSuffix = "Symbols";

            m_xScaleDivEvm.DefaultValue = (double)14.1;
            m_xScaleDivEvm.DisabledErrorMessage = "";
            m_xScaleDivEvm.EntryQuantizer = null;
            m_xScaleDivEvm.FormatString = "{0:A5}";
            m_xScaleDivEvm.FormattedValue = "1.000";
            m_xScaleDivEvm.MaxValue = 500000;
            m_xScaleDivEvm.MinValue = 1;
            m_xScaleDivEvm.Key = "XScaleDivEvmWindow";
            m_xScaleDivEvm.RpgTicksPerRevolution = 1;
            m_xScaleDivEvm.Value = m_xScaleDivEvm.DefaultValue;
            m_xScaleDivEvm.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivEvm.DisplayName = "X Scale/Div";
            m_xScaleDivEvm.FormattedValueSuffix = "Symbols";

            // X references span 0..5000000 Symbols, ten times the X scale/div ceiling, and all
            // start at 0.
            m_xScaleRefMagError.DefaultValue = 0;
            m_xScaleRefMagError.DisabledErrorMessage = "";
            m_xScaleRefMagError.EntryQuantizer = null;
            m_xScaleRefMagError.FormatString = "{0:A5}";
            m_xScaleRefMagError.FormattedValue = "0.000";
            m_xScaleRefMagError.MaxValue = 5000000;
            m_xScaleRefMagError.MinValue = 0;
            m_xScaleRefMagError.Key = "XScaleRefMagErrorWindow";
            m_xScaleRefMagError.RpgTicksPerRevolution = 1;
            m_xScaleRefMagError.Value = 0;
            m_xScaleRefMagError.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefMagError.DisplayName = "X Ref";
            m_xScaleRefMagError.FormattedValueSuffix = "Symbols";

            m_xScaleRefPhaseError.DefaultValue = 0;
            m_xScaleRefPhaseError.DisabledErrorMessage = "";
            m_xScaleRefPhaseError.EntryQuantizer = null;
            m_xScaleRefPhaseError.FormatString = "{0:A5}";
            m_xScaleRefPhaseError.FormattedValue = "1.000";
            m_xScaleRefPhaseError.MaxValue = 5000000;
            m_xScaleRefPhaseError.MinValue = 0;
            m_xScaleRefPhaseError.Key = "XScaleRefPhaseErrorWindow";
            m_xScaleRefPhaseError.RpgTicksPerRevolution = 1;
            m_xScaleRefPhaseError.Value = 0;
            m_xScaleRefPhaseError.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefPhaseError.DisplayName = "X Ref";
            m_xScaleRefPhaseError.FormattedValueSuffix = "Symbols";

            m_xScaleRefEvm.DefaultValue = 0;
            m_xScaleRefEvm.DisabledErrorMessage = "";
            m_xScaleRefEvm.EntryQuantizer = null;
            m_xScaleRefEvm.FormatString = "{0:A5}";
            m_xScaleRefEvm.FormattedValue = "1.000";
            m_xScaleRefEvm.MaxValue = 5000000;
            m_xScaleRefEvm.MinValue = 0;
            m_xScaleRefEvm.Key = "XScaleRefEvmWindow";
            m_xScaleRefEvm.RpgTicksPerRevolution = 1;
            m_xScaleRefEvm.Value = 0;
            m_xScaleRefEvm.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefEvm.DisplayName = "X Ref";
            m_xScaleRefEvm.FormattedValueSuffix = "Symbols";

            // All three X reference positions default to and start at Left.
            m_xScaleRefPosMagError.DefaultValue = BriroDor.Types.XRefPositionIQ.Left;
            m_xScaleRefPosMagError.DisabledErrorMessage = "";
            m_xScaleRefPosMagError.FormatProvider = null;
            m_xScaleRefPosMagError.Key = "XScaleRefPosMagErrorWindow";
            m_xScaleRefPosMagError.Value = BriroDor.Types.XRefPositionIQ.Left;
            m_xScaleRefPosMagError.WrapAround = true;

            m_xScaleRefPosPhaseError.DefaultValue = BriroDor.Types.XRefPositionIQ.Left;
            m_xScaleRefPosPhaseError.DisabledErrorMessage = "";
            m_xScaleRefPosPhaseError.FormatProvider = null;
            m_xScaleRefPosPhaseError.Key = "XScaleRefPosPhaseErrorWindow";
            m_xScaleRefPosPhaseError.Value = BriroDor.Types.XRefPositionIQ.Left;
            m_xScaleRefPosPhaseError.WrapAround = true;

            m_xScaleRefPosEvm.DefaultValue = BriroDor.Types.XRefPositionIQ.Left;
            m_xScaleRefPosEvm.DisabledErrorMessage = "";
            m_xScaleRefPosEvm.FormatProvider = null;
            m_xScaleRefPosEvm.Key = "XScaleRefPosEvmWindow";
            m_xScaleRefPosEvm.Value = BriroDor.Types.XRefPositionIQ.Left;
            m_xScaleRefPosEvm.WrapAround = true;

            // For the X auto flags, Value is assigned before DefaultValue, the reverse of the Y
            // flags; each ends with both true.
            m_xScaleAutoMagError.DisabledErrorMessage = "";
            m_xScaleAutoMagError.FormatProvider = null;
            m_xScaleAutoMagError.FormattedValue = "Off";
            m_xScaleAutoMagError.Key = "XScaleAutoMagErrorWindow";
            m_xScaleAutoMagError.Value = true;
            m_xScaleAutoMagError.WrapAround = true;
            m_xScaleAutoMagError.DefaultValue = true;

            m_xScaleAutoPhaseError.DisabledErrorMessage = "";
            m_xScaleAutoPhaseError.FormatProvider = null;
            m_xScaleAutoPhaseError.FormattedValue = "Off";
            m_xScaleAutoPhaseError.Key = "XScaleAutoPhaseErrorWindow";
            m_xScaleAutoPhaseError.Value = true;
            m_xScaleAutoPhaseError.WrapAround = true;
            m_xScaleAutoPhaseError.DefaultValue = true;

            m_xScaleAutoEvm.DisabledErrorMessage = "";
            m_xScaleAutoEvm.FormatProvider = null;
            m_xScaleAutoEvm.FormattedValue = "Off";
            m_xScaleAutoEvm.Key = "XScaleAutoEvmWindow";
            m_xScaleAutoEvm.Value = true;
            m_xScaleAutoEvm.WrapAround = true;
            m_xScaleAutoEvm.DefaultValue = true;
            
            // The polar trace choice defaults to and starts at VecAndConstln.
            m_vecConstln.DefaultValue = VecConstlnType.VecAndConstln;
            m_vecConstln.Key = "VectConstln";
            m_vecConstln.Value = VecConstlnType.VecAndConstln;

            // Time offset unit defaults to and starts at Second.
            m_timeOffsetUnit.DefaultValue = TimeOffsetUnitType.Second;
            m_timeOffsetUnit.Key = "TimeOffsetUnit";
            m_timeOffsetUnit.Value = TimeOffsetUnitType.Second;
            
            // Symbol dots default to and start at true.
            m_symbolDots.DefaultValue = true;
            m_symbolDots.Key = "SymbolDots";
            m_symbolDots.Value = true;

            // Derotation copies its start value from DefaultValue, so both are true.
            m_iqSymbolDerotation.DefaultValue = true;
            m_iqSymbolDerotation.Key = "IqSymbolDerotation";
            m_iqSymbolDerotation.Value = m_iqSymbolDerotation.DefaultValue;

            // Max hold and min hold both start off, each copying false from its DefaultValue.
            m_maxHoldState.DefaultValue = false;
            m_maxHoldState.Key = "MaxHoldState";
            m_maxHoldState.Value = m_maxHoldState.DefaultValue;
            
            m_minHoldState.DefaultValue = false;
            m_minHoldState.Key = "MinHoldState";
            m_minHoldState.Value = m_minHoldState.DefaultValue;
            
            // Only a lower bound of 1 is set here; no MaxValue is assigned.
            m_dispPointsPerSymbol.Key = "DispPointsPerSymbol";
            m_dispPointsPerSymbol.MinValue = 1;
            m_dispPointsPerSymbol.DefaultValue = 1;
            m_dispPointsPerSymbol.Value = 1;
            // SaveRecallType None keeps this parameter out of saved state, and ConnectRecall
            // leaves it alone.
            m_dispPointsPerSymbol.SaveRecallType = SaveRecallTypes.None;
        }

        #region Scpi

        /// <summary>
        /// Root nodes for the primary paths. In SCPI a bracketed node such as [:SCALe] is optional,
        /// so senders may omit it.
        /// </summary>
        private const string DispScpiText = ":DISPlay:EEVM";
        private const string CalcScpiText = ":CALCulate:EEVM";

        /// <summary>
        /// A digit appended after these nodes is the numeric suffix. A bare :WINDow with no digit
        /// means window 1 under SCPI's default suffix rule.
        /// </summary>
        private const string ViewScpiText = ":VIEW";
        private const string WindowScpiText = ":WINDow";

        /// <summary>
        /// X-axis leaves for reference level, per-division scale, reference position and coupling,
        /// appended after a window node.
        /// </summary>
        private const string XRefScpiText = ":TRACe:X[:SCALe]:RLEVel";
        private const string XPDivScpiText = ":TRACe:X[:SCALe]:PDIVision";
        private const string XRPosScpiText = ":TRACe:X[:SCALe]:RPOSition";
        private const string XAutoScpiText = ":TRACe:X[:SCALe]:COUPle";

        /// <summary>
        /// Y-axis leaves, parallel to the X set.
        /// </summary>
        private const string YRefScpiText = ":TRACe:Y[:SCALe]:RLEVel";
        private const string YPDivScpiText = ":TRACe:Y[:SCALe]:PDIVision";
        private const string YRPosScpiText = ":TRACe:Y[:SCALe]:RPOSition";
        private const string YAutoScpiText = ":TRACe:Y[:SCALe]:COUPle";

        /// <summary>
        /// [:SENSe] is optional under SCPI, so a path built on it also matches when the sender
        /// starts at :EEVM.
        /// </summary>
        private const string SenseScpiText = "[:SENSe]:EEVM";

        /// <summary>
        /// Primary paths place the three scale groups under view 2 and bind the view selection
        /// under VIEW1. For example, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" +
        /// YPDivScpiText gives :DISPlay:EEVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision.
        /// </summary>
        public void ConnectScpi()
        {
            // Both view parameters sit under VIEW1, one for selection by enum and one by number.
            SetScpiCommand(m_viewSwitch, DispScpiText + ":VIEW1[:SELect]");
            SetScpiCommand(m_viewSwitchNum, DispScpiText + ":VIEW1:NSELect");

            // Y Scale/Div
            SetScpiCommand(m_yScaleDivMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + YPDivScpiText);
            // Phase error maps to window 2 and EVM to window 3. Magnitude error, on the line
            // above, uses the bare :WINDow, which is window 1.
            SetScpiCommand(m_yScaleDivPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + YPDivScpiText);
            SetScpiCommand(m_yScaleDivEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + YPDivScpiText);

            // Ref
            SetScpiCommand(m_yScaleRefMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + YRefScpiText);
            // Reference levels follow the same window mapping, for example
            // :DISPlay:EEVM:VIEW2:WINDow3:TRACe:Y[:SCALe]:RLEVel for EVM.
            SetScpiCommand(m_yScaleRefPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + YRefScpiText);
            SetScpiCommand(m_yScaleRefEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + YRefScpiText);

            // Position
            SetScpiCommand(m_yScaleRefPosMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + YRPosScpiText);
            // Reference positions take enum values from YRefPositionIQ over the same three
            // windows.
            SetScpiCommand(m_yScaleRefPosPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + YRPosScpiText);
            SetScpiCommand(m_yScaleRefPosEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + YRPosScpiText);

            // Auto
            SetScpiCommand(m_yScaleAutoMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + YAutoScpiText);
            // Auto-coupling uses the COUPle leaf, e.g.
            // :DISPlay:EEVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle for phase error.
            SetScpiCommand(m_yScaleAutoPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + YAutoScpiText);
            SetScpiCommand(m_yScaleAutoEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + YAutoScpiText);
            
            // X Scale/Div
            SetScpiCommand(m_xScaleDivMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + XPDivScpiText);
            // The X parameters reuse the identical window mapping, swapping the Y leaves for their
            // X counterparts.
            SetScpiCommand(m_xScaleDivPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + XPDivScpiText);
            SetScpiCommand(m_xScaleDivEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + XPDivScpiText);

            // Ref
            SetScpiCommand(m_xScaleRefMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + XRefScpiText);
            // X reference, e.g. :DISPlay:EEVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel for phase
            // error.
            SetScpiCommand(m_xScaleRefPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + XRefScpiText);
            SetScpiCommand(m_xScaleRefEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + XRefScpiText);

            // Position
            SetScpiCommand(m_xScaleRefPosMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + XRPosScpiText);
            // X reference positions, typed by XRefPositionIQ, over the same three windows.
            SetScpiCommand(m_xScaleRefPosPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + XRPosScpiText);
            SetScpiCommand(m_xScaleRefPosEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + XRPosScpiText);

            // Auto
            SetScpiCommand(m_xScaleAutoMagError, DispScpiText + ViewScpiText + "2" + WindowScpiText + XAutoScpiText);
            // X auto-coupling; EVM resolves to :DISPlay:EEVM:VIEW2:WINDow3:TRACe:X[:SCALe]:COUPle.
            SetScpiCommand(m_xScaleAutoPhaseError, DispScpiText + ViewScpiText + "2" + WindowScpiText + "2" + XAutoScpiText);
            SetScpiCommand(m_xScaleAutoEvm, DispScpiText + ViewScpiText + "2" + WindowScpiText + "3" + XAutoScpiText);
            
            // The polar trace choice lives in view 1, window 2, giving
            // :DISPlay:EEVM:VIEW1:WINDow2:TRACe:POLar.
            SetScpiCommand(m_vecConstln, DispScpiText + ViewScpiText + "1" + WindowScpiText + "2" + ":TRACe:POLar");

            // Sits directly under the display root with no view or window node:
            // :DISPlay:EEVM:TEXT:TFUNit.
            SetScpiCommand(m_timeOffsetUnit, DispScpiText + ":TEXT:TFUNit");
            
            // Symbol dots get a primary path under :DISPlay:EEVM and an alias under [:SENSe]:EEVM,
            // both ending in :SDOTs[:STATe].
            SetScpiCommand(m_symbolDots, DispScpiText + ":SDOTs[:STATe]");
            SetScpiCommandAlias(m_symbolDots, SenseScpiText + ":SDOTs[:STATe]");

            // Derotation gets a primary path only, with no alias in either method.
            SetScpiCommand(m_iqSymbolDerotation, DispScpiText + ":SDERotation[:STATe]");

            // Hold states use view 2 with a bare :WINDow, so they share window 1 with the
            // magnitude error scale settings.
            SetScpiCommand(m_maxHoldState, DispScpiText + ViewScpiText + "2" + WindowScpiText + ":TRACe:MAXHold[:STATe]");
            SetScpiCommand(m_minHoldState, DispScpiText + ViewScpiText + "2" + WindowScpiText + ":TRACe:MINHold[:STATe]");
        }

        /// <summary>
        /// Aliases drop the view node and number the windows flatly: magnitude error is window 3,
        /// phase error 4, EVM 5. For example, the magnitude error Y scale/div alias is
        /// :DISPlay:EEVM:WINDow3:TRACe:Y[:SCALe]:PDIVision.
        /// </summary>
        public void ConnectScpiAliases()
        {
            // Y Scale/Div
            SetScpiCommandAlias(m_yScaleDivMagError, DispScpiText + WindowScpiText + "3" + YPDivScpiText);
            // Phase error and EVM take windows 4 and 5, continuing the numbering from magnitude
            // error's 3.
            SetScpiCommandAlias(m_yScaleDivPhaseError, DispScpiText + WindowScpiText + "4" + YPDivScpiText);
            SetScpiCommandAlias(m_yScaleDivEvm, DispScpiText + WindowScpiText + "5" + YPDivScpiText);

            // Ref
            SetScpiCommandAlias(m_yScaleRefMagError, DispScpiText + WindowScpiText + "3" + YRefScpiText);
            SetScpiCommandAlias(m_yScaleRefPhaseError, DispScpiText + WindowScpiText + "4" + YRefScpiText);
            SetScpiCommandAlias(m_yScaleRefEvm, DispScpiText + WindowScpiText + "5" + YRefScpiText);

            // Position
            SetScpiCommandAlias(m_yScaleRefPosMagError, DispScpiText + WindowScpiText + "3" + YRPosScpiText);
            SetScpiCommandAlias(m_yScaleRefPosPhaseError, DispScpiText + WindowScpiText + "4" + YRPosScpiText);
            SetScpiCommandAlias(m_yScaleRefPosEvm, DispScpiText + WindowScpiText + "5" + YRPosScpiText);

            // Auto
            SetScpiCommandAlias(m_yScaleAutoMagError, DispScpiText + WindowScpiText + "3" + YAutoScpiText);
            SetScpiCommandAlias(m_yScaleAutoPhaseError, DispScpiText + WindowScpiText + "4" + YAutoScpiText);
            SetScpiCommandAlias(m_yScaleAutoEvm, DispScpiText + WindowScpiText + "5" + YAutoScpiText);
            
            // X Scale/Div
            SetScpiCommandAlias(m_xScaleDivMagError, DispScpiText + WindowScpiText + "3" + XPDivScpiText);
            SetScpiCommandAlias(m_xScaleDivPhaseError, DispScpiText + WindowScpiText + "4" + XPDivScpiText);
            SetScpiCommandAlias(m_xScaleDivEvm, DispScpiText + WindowScpiText + "5" + XPDivScpiText);

            // Ref
            SetScpiCommandAlias(m_xScaleRefMagError, DispScpiText + WindowScpiText + "3" + XRefScpiText);
            SetScpiCommandAlias(m_xScaleRefPhaseError, DispScpiText + WindowScpiText + "4" + XRefScpiText);
            SetScpiCommandAlias(m_xScaleRefEvm, DispScpiText + WindowScpiText + "5" + XRefScpiText);

            // Position
            SetScpiCommandAlias(m_xScaleRefPosMagError, DispScpiText + WindowScpiText + "3" + XRPosScpiText);
            SetScpiCommandAlias(m_xScaleRefPosPhaseError, DispScpiText + WindowScpiText + "4" + XRPosScpiText);
            SetScpiCommandAlias(m_xScaleRefPosEvm, DispScpiText + WindowScpiText + "5" + XRPosScpiText);

            // Auto
            SetScpiCommandAlias(m_xScaleAutoMagError, DispScpiText + WindowScpiText + "3" + XAutoScpiText);
            SetScpiCommandAlias(m_xScaleAutoPhaseError, DispScpiText + WindowScpiText + "4" + XAutoScpiText);
            SetScpiCommandAlias(m_xScaleAutoEvm, DispScpiText + WindowScpiText + "5" + XAutoScpiText);
            
            // The polar trace alias keeps window 2, matching the window number of its primary path
            // in view 1.
            SetScpiCommandAlias(m_vecConstln, DispScpiText + WindowScpiText + "2" + ":TRACe:POLar");

            // Hold aliases use a bare :WINDow, matching the bare window of their primary paths.
            SetScpiCommandAlias(m_maxHoldState, DispScpiText + WindowScpiText + ":TRACe:MAXHold[:STATe]");
            SetScpiCommandAlias(m_minHoldState, DispScpiText + WindowScpiText + ":TRACe:MINHold[:STATe]");

        }

        #endregion

        #region Recall

        /// <summary>
        /// Sets save/recall flags parameter by parameter; any parameter not named here keeps
        /// whatever SaveRecallType it already had.
        /// </summary>
        public void ConnectRecall()
        {
            // The bitwise OR sets both the State and ShowState flags together on each listed
            // parameter.
            this.m_viewSwitch.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_viewSwitchNum.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Y Scale/Div
            this.m_yScaleDivMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleDivPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleDivEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Ref
            this.m_yScaleRefMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleRefPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleRefEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Position
            this.m_yScaleRefPosMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleRefPosPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleRefPosEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Auto
            this.m_yScaleAutoMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleAutoPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_yScaleAutoEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            
            // X Scale/Div
            this.m_xScaleDivMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleDivPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleDivEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Ref
            this.m_xScaleRefMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleRefPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleRefEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Position
            this.m_xScaleRefPosMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleRefPosPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleRefPosEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Auto
            this.m_xScaleAutoMagError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleAutoPhaseError.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_xScaleAutoEvm.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            
            // The polar trace choice gets the same two flags as the scale parameters.
            this.m_vecConstln.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // The time offset unit is saved and recalled with the same flag pair.
            this.m_timeOffsetUnit.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            
            // Derotation is flagged here, along with the hold states below.
            this.m_iqSymbolDerotation.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;

            // Both hold states get State and ShowState, so their on/off settings are kept with the
            // rest.
            this.m_maxHoldState.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
            this.m_minHoldState.SaveRecallType = SaveRecallTypes.State | SaveRecallTypes.ShowState;
        }

        #endregion

    }
}
