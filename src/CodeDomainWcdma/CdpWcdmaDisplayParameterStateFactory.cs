/*
 * Creates and configures the display settings of a WCDMA code-domain measurement, then binds them
 * to SCPI command paths and to a save/recall type. The constructor runs a fixed sequence. It
 * allocates every parameter, then gives each its key, limits, units and defaults. Next it enters
 * the scale, code-span and composite parameters into _parameterTable under those same keys, and
 * last it wires SCPI and recall. ConnectScpi and ConnectRecall find scale parameters only by
 * rebuilding keys from a scale prefix and a trace name read from the view/window tables, so the
 * table must be filled first. The reported UI presentation decides which pair of window tables is
 * used and whether window-numbered WPF paths are added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// An empty DesignerCategory tells Visual Studio not to open this class in a designer view; it
    /// has no effect on runtime behavior.
    /// </summary>
    [DesignerCategory("")]
    public class CdpWcdmaDisplayParameterStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Root node of every per-view window path built in SetViewWindowSCPI; for view 3, window 1
        /// the prefix becomes ":DISPlay:CDPower:VIEW3:WINDow1". SetupWindowScpisWpf, the code-span
        /// bindings and the view-switch bindings write the same root out as literal text. Changing
        /// this constant alone therefore moves only the per-view paths.
        /// </summary>
        public const string DispScpiText = ":DISPlay:CDPower";
        /// <summary>
        /// Root of the calculation commands; the two composite-boundary bindings in ConnectScpi
        /// write this prefix out as literal text rather than building on the constant.
        /// </summary>
        public const string CalcScpiText = ":CALCulate:CDPower";
        /// <summary>
        /// Followed by a 1-based view number, the row index plus one, so the six table rows become
        /// VIEW1 to VIEW6.
        /// </summary>
        public const string ViewScpiText = ":VIEW";
        /// <summary>
        /// Followed by a 1-based window number, the column index plus one, giving WINDow1 to
        /// WINDow4 in the per-view paths. The WPF paths write ":WINDow" themselves and number it 1
        /// to 10 from GetWindowScpiCreationInfos.
        /// </summary>
        public const string WindowScpiText = ":WINDow";

        /// <summary>
        /// X-axis suffixes appended after the window node, paired in this order with the XScaleRef,
        /// XScaleDiv, XScaleRefPos and XScaleAuto key prefixes. The bracketed [:SCALe] is SCPI
        /// notation for an optional node, so a command may include or omit it.
        /// </summary>
        public const string XRefScpiText = ":TRACe:X[:SCALe]:RLEVel";
        public const string XPDivScpiText = ":TRACe:X[:SCALe]:PDIVision";
        public const string XRPosScpiText = ":TRACe:X[:SCALe]:RPOSition";
        public const string XAutoScpiText = ":TRACe:X[:SCALe]:COUPle";
        /// <summary>
        /// Y-axis counterparts, paired with the YScaleRef, YScaleDiv, YScaleRefPos and YScaleAuto
        /// prefixes. Code-domain windows use only the reference-level and per-division suffixes,
        /// because those traces have only Ref and Div parameters.
        /// </summary>
        public const string YRefScpiText = ":TRACe:Y[:SCALe]:RLEVel";
        public const string YPDivScpiText = ":TRACe:Y[:SCALe]:PDIVision";
        public const string YRPosScpiText = ":TRACe:Y[:SCALe]:RPOSition";
        public const string YAutoScpiText = ":TRACe:Y[:SCALe]:COUPle";

        /// <summary>
        /// Row count of all four window tables and the outer loop bound in SetViewWindowSCPI and
        /// ConnectRecall. A table with fewer rows makes those loops throw IndexOutOfRangeException,
        /// and extra rows in a larger table are never read.
        /// </summary>
        public const int MAX_NUM_OF_VIEWS = 6;
        /// <summary>
        /// Column count of the window tables and the inner loop bound; column c is window c+1 of a
        /// view, so a narrower table also throws IndexOutOfRangeException in the loops.
        /// </summary>
        public const int MAX_NUM_OF_WINDOWS = 4;

        /// <summary>
        /// Grid of code-domain traces for the Win32 layout: row r is view r+1, column c is window
        /// c+1. Each non-NONE cell names the trace whose Y reference and Y per-division parameters
        /// get that view/window path. View 1 window 1 shows CodeDomainPower1, view 2 windows 1 and
        /// 2 show CodeDomainPower2 and CodeDomainError, and views 4 and 5 window 1 show powers 3
        /// and 4. A cell is consulted only when the same cell of WinTableSymbol is NONE.
        /// </summary>
        private readonly string[,] WinTableCodeDomain = new string[,]
            {
                { DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.CodeDomainPower2, DisplayNameStrings.CodeDomainError, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.CodeDomainPower3, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.CodeDomainPower4, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE }
            };

        /// <summary>
        /// Symbol-domain grid with the same row/column meaning; each non-NONE cell binds all eight
        /// X and Y scale parameters of the named trace. View 3 holds magnitude error, phase error
        /// and EVM in windows 1 to 3, views 4 and 5 hold symbol powers 1 and 2 in window 2, and
        /// view 6 holds symbol power 3 in window 1. It is checked before the code-domain table, so
        /// a name here wins for that cell.
        /// </summary>
        private readonly string[,] WinTableSymbol = new string[,]
            {
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.MagErrorInSymbol, DisplayNameStrings.PhaseErrorInSymbol, DisplayNameStrings.EvmInSymbol, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.SymbolPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.SymbolPower2, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.SymbolPower3, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE }
            };

        /// <summary>
        /// WPF variant of the code-domain grid. It has the same occupied cells, but every power
        /// cell names CodeDomainPower1. That one trace's Y scale parameters therefore receive the
        /// paths of window 1 in views 1, 2, 4 and 5, while the CodeDomainPower2 to 4 parameters
        /// receive no per-view path on this route.
        /// </summary>
        private readonly string[,] WinTableCodeDomainWpf = new string[,]
            {
                { DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.CodeDomainError, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE }
            };

        /// <summary>
        /// WPF variant of the symbol grid: magnitude error, phase error and EVM stay in view 3. The
        /// three symbol-power cells all name SymbolPower1, binding that trace to view 4 window 2,
        /// view 5 window 2 and view 6 window 1, and leaving SymbolPower2 and 3 without per-view
        /// paths here.
        /// </summary>
        private readonly string[,] WinTableSymbolWpf = new string[,]
            {
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.MagErrorInSymbol, DisplayNameStrings.PhaseErrorInSymbol, DisplayNameStrings.EvmInSymbol, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.SymbolPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.NONE, DisplayNameStrings.SymbolPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE },
                { DisplayNameStrings.SymbolPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE }
            };

        /// <summary>
        /// Describes one window of the WPF layout: its number in the ":WINDow" node, the trace name
        /// appended to every key prefix, and the prefix/suffix pairs to bind. All properties have
        /// private setters, so an instance cannot change after construction.
        /// </summary>
        private class WindowScpiCreationInfo
        {
            /// <summary>
            /// Stores its arguments as given; a null pair list is accepted and means the window
            /// binds no parameters.
            /// </summary>
            public WindowScpiCreationInfo(
                int index,
                string windowKey, 
                IEnumerable<WindowParamKeyAndScpiTextPair> windowParamKeyAndScpiTextPairs)
            {
                Index = index;
                WindowKey = windowKey;
                WindowParamKeyAndScpiTextPairs = windowParamKeyAndScpiTextPairs;
            }

            /// <summary>
            /// Number written after ":DISPlay:CDPower:WINDow" and the value returned for this
            /// window by GetWindowKeyAndIndexMapping.
            /// </summary>
            public int Index { get; private set; }

            /// <summary>
            /// Trace name concatenated after each ParamKeyBase to form a _parameterTable key, and
            /// the dictionary key in GetWindowKeyAndIndexMapping.
            /// </summary>
            public string WindowKey { get; private set; }

            /// <summary>
            /// Null for windows with no scale parameters; SetupWindowScpisWpf tests for null and
            /// skips such entries rather than enumerating them.
            /// </summary>
            public IEnumerable<WindowParamKeyAndScpiTextPair> WindowParamKeyAndScpiTextPairs { get; private set; }
        }

        /// <summary>
        /// Pairs a key prefix with a SCPI suffix, so one list can be shared by every window that
        /// carries the same kind of trace.
        /// </summary>
        private class WindowParamKeyAndScpiTextPair
        {
            public WindowParamKeyAndScpiTextPair(
                string paramKeyBase,
                string scpiTextBase)
            {
                ParamKeyBase = paramKeyBase;
                ScpiTextBase = scpiTextBase;
            }

            /// <summary>
            /// Key prefix such as DisplayNameStrings.XScaleRef; the window's trace name is appended
            /// to it to reach a _parameterTable key.
            /// </summary>
            public string ParamKeyBase { get; private set; }

            /// <summary>
            /// Command suffix such as XRefScpiText, appended to the window node to form the full
            /// path.
            /// </summary>
            public string ScpiTextBase { get; private set; }
        }

        /// <summary>
        /// View selector bound to ":DISPlay:CDPower:VIEW1[:SELect]" during initialization. It is
        /// not entered in _parameterTable, so the key-based lookups never reach it and
        /// ConnectRecall leaves it alone.
        /// </summary>
        private IEnumParameter _viewSwitch;
        /// <summary>
        /// Numeric form of the view selection, bound to the NSELect path and limited to the range 1
        /// through the count of ViewSelect names.
        /// </summary>
        private IIntParameter _viewSwitchNum;

        //Y Scale Div
        private IDoubleParameter _yScaleDivMagError;
        private IDoubleParameter _yScaleDivPhaseError;
        private IDoubleParameter _yScaleDivSymbolEvm;
        private IDoubleParameter _yScaleDivSymbolPower1;
        private IDoubleParameter _yScaleDivSymbolPower2;
        private IDoubleParameter _yScaleDivSymbolPower3;

        //Y Scale Ref
        private IDoubleParameter _yScaleRefMagError;
        private IDoubleParameter _yScaleRefPhaseError;
        private IDoubleParameter _yScaleRefSymbolEvm;
        private IDoubleParameter _yScaleRefSymbolPower1;
        private IDoubleParameter _yScaleRefSymbolPower2;
        private IDoubleParameter _yScaleRefSymbolPower3;

        //Y Scale Ref Position
        private IEnumParameter _yScaleRefPosMagError;
        private IEnumParameter _yScaleRefPosPhaseError;
        private IEnumParameter _yScaleRefPosSymbolEvm;
        private IEnumParameter _yScaleRefPosSymbolPower1;
        private IEnumParameter _yScaleRefPosSymbolPower2;
        private IEnumParameter _yScaleRefPosSymbolPower3;

        //Y Scale Auto
        private IBooleanParameter _yScaleAutoMagError;
        private IBooleanParameter _yScaleAutoPhaseError;
        private IBooleanParameter _yScaleAutoSymbolEvm;
        private IBooleanParameter _yScaleAutoSymbolPower1;
        private IBooleanParameter _yScaleAutoSymbolPower2;
        private IBooleanParameter _yScaleAutoSymbolPower3;

        //Code Domain Y Scale Div
        private IDoubleParameter _yScaleDivCodeDomainPower1;
        private IDoubleParameter _yScaleDivCodeDomainPower2;
        private IDoubleParameter _yScaleDivCodeDomainPower3;
        private IDoubleParameter _yScaleDivCodeDomainPower4;
        /// <summary>
        /// Code-domain traces get only Div and Ref parameters. This matches the two-entry pair list
        /// used for them in GetWindowScpiCreationInfos and the two bindings per code-domain cell in
        /// SetViewWindowSCPI.
        /// </summary>
        private IDoubleParameter _yScaleDivCodeDomainError;
        //Code Domain Y Scale Ref
        private IDoubleParameter _yScaleRefCodeDomainPower1;
        private IDoubleParameter _yScaleRefCodeDomainPower2;
        private IDoubleParameter _yScaleRefCodeDomainPower3;
        private IDoubleParameter _yScaleRefCodeDomainPower4;
        private IDoubleParameter _yScaleRefCodeDomainError;


        //X Scale Div
        private IDoubleParameter _xScaleDivMagError;
        private IDoubleParameter _xScaleDivPhaseError;
        private IDoubleParameter _xScaleDivSymbolEvm;
        private IDoubleParameter _xScaleDivSymbolPower1;
        private IDoubleParameter _xScaleDivSymbolPower2;
        private IDoubleParameter _xScaleDivSymbolPower3;

        //X Scale Ref
        private IDoubleParameter _xScaleRefMagError;
        private IDoubleParameter _xScaleRefPhaseError;
        private IDoubleParameter _xScaleRefSymbolEvm;
        private IDoubleParameter _xScaleRefSymbolPower1;
        private IDoubleParameter _xScaleRefSymbolPower2;
        private IDoubleParameter _xScaleRefSymbolPower3;

        //X Scale Ref Position
        private IEnumParameter _xScaleRefPosMagError;
        private IEnumParameter _xScaleRefPosPhaseError;
        private IEnumParameter _xScaleRefPosSymbolEvm;
        private IEnumParameter _xScaleRefPosSymbolPower1;
        private IEnumParameter _xScaleRefPosSymbolPower2;
        private IEnumParameter _xScaleRefPosSymbolPower3;

        //X Scale Auto
        private IBooleanParameter _xScaleAutoMagError;
        private IBooleanParameter _xScaleAutoPhaseError;
        private IBooleanParameter _xScaleAutoSymbolEvm;
        private IBooleanParameter _xScaleAutoSymbolPower1;
        private IBooleanParameter _xScaleAutoSymbolPower2;
        private IBooleanParameter _xScaleAutoSymbolPower3;

        // Code Span
        private IIntParameter _codeSpanStartCodeNumber;
        /// <summary>
        /// Stop code of the displayed code span; its limits sit 63 codes above those of the start
        /// code.
        /// </summary>
        private IIntParameter _codeSpanStopCodeNumber;
        /// <summary>
        /// Expand flag of the code span. It is entered in _parameterTable, but ConnectScpi gives it
        /// no path and ConnectRecall does not change its save/recall type.
        /// </summary>
        private IBooleanParameter _codeSpanExpand;

        // composite boundary
        private IBooleanParameter _codeDomainComposite;
        /// <summary>
        /// Symbol rate for the composite boundary setting, held as an integer in symbols per
        /// second.
        /// </summary>
        private IIntParameter _codeDomainCompositeSymbolRate;
        /// <summary>
        /// Chip power composite flag, bound to ":DISPlay:CDPower:CPOWer[:STATe]" in ConnectScpi.
        /// </summary>
        private IBooleanParameter _chipPowerComposite;

        /// <summary>
        /// Maps key strings (a scale prefix plus a trace name, or a single key for the code-span
        /// and composite settings) to parameters. The Hashtable stores values as object, so every
        /// reader casts back with as and gets null for a missing key or a wrong type.
        /// </summary>
        private Hashtable _parameterTable = new Hashtable();
        /// <summary>
        /// Returns the live table rather than a copy, so a caller that adds or replaces entries
        /// changes what this class's later lookups and other callers see.
        /// </summary>
        public Hashtable ParameterTable
        {
            get { return _parameterTable; }
        }

        /// <summary>
        /// The order below is required. Parameters must exist before they are configured, and
        /// _parameterTable must be filled before ConnectScpi and ConnectRecall, which find every
        /// scale parameter only through it. The step provider passed in becomes the StepProvider of
        /// all eleven Y scale/div parameters: six symbol traces and five code-domain traces.
        /// </summary>
        public CdpWcdmaDisplayParameterStateFactory(ExplicitSequenceProvider yScalePDivStepProvider)
            : base("CdpWcdmaDisplayParameterStateFactory")
        {
            // Create all data objects
            CreateDataObjects();

            //Initialize data objects
            InitializeDataObjects(yScalePDivStepProvider);
            // Initialize the parameter table.
            InitParameterTable();

            // Binds SCPI paths; the per-view/window scale paths depend on the UI presentation
            // reported while this constructor runs.
            ConnectScpi();
            // Writes the NoRecall save/recall type to the scale, code-span and composite
            // parameters; it throws if any expected key is missing from _parameterTable.
            ConnectRecall();
        }

        #region Create DataObjects
        /// <summary>
        /// Allocates every parameter with no configuration. The enum parameters are typed by
        /// ViewSelect, WcdmaEnums.YRefPosition or WcdmaEnums.XRefPosition, which fixes the values
        /// each can hold.
        /// </summary>
        private void CreateDataObjects()
        {   
            _viewSwitch = new EnumParameter<ViewSelect>(true);
            // The integer view number is a separate object from the enum selector, and nothing in
            // this class links the two values.
            _viewSwitchNum = new IntParameter();

            //Y Scale Div
            _yScaleDivMagError = new DoubleParameter();
            _yScaleDivPhaseError = new DoubleParameter();
            _yScaleDivSymbolEvm = new DoubleParameter();
            _yScaleDivSymbolPower1 = new DoubleParameter();
            _yScaleDivSymbolPower2 = new DoubleParameter();
            _yScaleDivSymbolPower3 = new DoubleParameter();
            //Y Scale Ref
            _yScaleRefMagError = new DoubleParameter();
            _yScaleRefPhaseError = new DoubleParameter();
            _yScaleRefSymbolEvm = new DoubleParameter();
            _yScaleRefSymbolPower1 = new DoubleParameter();
            _yScaleRefSymbolPower2 = new DoubleParameter();
            _yScaleRefSymbolPower3 = new DoubleParameter();
            //Y Scale Ref Position
            _yScaleRefPosMagError = new EnumParameter<WcdmaEnums.YRefPosition>(true);
            _yScaleRefPosPhaseError = new EnumParameter<WcdmaEnums.YRefPosition>(true);
            _yScaleRefPosSymbolEvm = new EnumParameter<WcdmaEnums.YRefPosition>(true);
            _yScaleRefPosSymbolPower1 = new EnumParameter<WcdmaEnums.YRefPosition>(true);
            _yScaleRefPosSymbolPower2 = new EnumParameter<WcdmaEnums.YRefPosition>(true);
            _yScaleRefPosSymbolPower3 = new EnumParameter<WcdmaEnums.YRefPosition>(true);
            //Y Scale Auto
            _yScaleAutoMagError = new BooleanParameter();
            _yScaleAutoPhaseError = new BooleanParameter();
            _yScaleAutoSymbolEvm = new BooleanParameter();
            _yScaleAutoSymbolPower1 = new BooleanParameter();
            _yScaleAutoSymbolPower2 = new BooleanParameter();
            _yScaleAutoSymbolPower3 = new BooleanParameter();

            //Code Domain Y Scale Div
            _yScaleDivCodeDomainPower1 = new DoubleParameter();
            _yScaleDivCodeDomainPower2 = new DoubleParameter();
            _yScaleDivCodeDomainPower3 = new DoubleParameter();
            _yScaleDivCodeDomainPower4 = new DoubleParameter();
            _yScaleDivCodeDomainError = new DoubleParameter();
            //Code Domain Y Scale Ref
            _yScaleRefCodeDomainPower1 = new DoubleParameter();
            _yScaleRefCodeDomainPower2 = new DoubleParameter();
            _yScaleRefCodeDomainPower3 = new DoubleParameter();
            _yScaleRefCodeDomainPower4 = new DoubleParameter();
            _yScaleRefCodeDomainError = new DoubleParameter();

            //X Scale Div
            _xScaleDivMagError = new DoubleParameter();
            _xScaleDivPhaseError = new DoubleParameter();
            _xScaleDivSymbolEvm = new DoubleParameter();
            _xScaleDivSymbolPower1 = new DoubleParameter();
            _xScaleDivSymbolPower2 = new DoubleParameter();
            _xScaleDivSymbolPower3 = new DoubleParameter();
            //X Scale Ref
            _xScaleRefMagError = new DoubleParameter();
            _xScaleRefPhaseError = new DoubleParameter();
            _xScaleRefSymbolEvm = new DoubleParameter();
            _xScaleRefSymbolPower1 = new DoubleParameter();
            _xScaleRefSymbolPower2 = new DoubleParameter();
            _xScaleRefSymbolPower3 = new DoubleParameter();
            //X Scale Ref Position
            _xScaleRefPosMagError = new EnumParameter<WcdmaEnums.XRefPosition>(true);
            _xScaleRefPosPhaseError = new EnumParameter<WcdmaEnums.XRefPosition>(true);
            _xScaleRefPosSymbolEvm = new EnumParameter<WcdmaEnums.XRefPosition>(true);
            _xScaleRefPosSymbolPower1 = new EnumParameter<WcdmaEnums.XRefPosition>(true);
            _xScaleRefPosSymbolPower2 = new EnumParameter<WcdmaEnums.XRefPosition>(true);
            _xScaleRefPosSymbolPower3 = new EnumParameter<WcdmaEnums.XRefPosition>(true);
            //X Scale Auto
            _xScaleAutoMagError = new BooleanParameter();
            _xScaleAutoPhaseError = new BooleanParameter();
            _xScaleAutoSymbolEvm = new BooleanParameter();
            _xScaleAutoSymbolPower1 = new BooleanParameter();
            _xScaleAutoSymbolPower2 = new BooleanParameter();
            _xScaleAutoSymbolPower3 = new BooleanParameter();

            // CodeSpan
            _codeSpanStartCodeNumber = new IntParameter();
            _codeSpanStopCodeNumber = new IntParameter();
            _codeSpanExpand = new BooleanParameter();

            //Composite Chip Power
            _codeDomainComposite = new BooleanParameter();
            _codeDomainCompositeSymbolRate = new IntParameter();
            _chipPowerComposite = new BooleanParameter();
        }
        #endregion

        #region Initialize the Parameters.
        /// <summary>
        /// Gives each parameter its key, limits, default, current value, units and formatting. Each
        /// key is a scale prefix plus a trace name, the same strings InitParameterTable uses, so a
        /// key changed here must change there too. Scale/div and reference parameters of one trace
        /// share units: percent for magnitude error and EVM, degrees for phase error, dB for power
        /// and code-domain traces, and symbols for every X-axis setting.
        /// </summary>
        private void InitializeDataObjects(ExplicitSequenceProvider yScalePDivStepProvider)
        {
            _viewSwitch.Key = NameStrings.ViewSwitch;
            // The selector starts on CdpAndMetricsView, both as default and as current value.
            _viewSwitch.DefaultValue = (ViewSelect)ViewSelect.CdpAndMetricsView;
            _viewSwitch.Value = (ViewSelect)ViewSelect.CdpAndMetricsView;
            _viewSwitch.DisabledErrorMessage = "";
            _viewSwitch.FormatProvider = null;
            _viewSwitch.WrapAround = true;

            // The view switch is bound here rather than in ConnectScpi. It therefore gets its path
            // whatever the UI presentation, and even when no presentation service is found.
            SetScpiCommand(_viewSwitch, ":DISPlay:CDPower:VIEW1[:SELect]");

            _viewSwitchNum.DefaultValue = 1;
            _viewSwitchNum.Key = NameStrings.ViewSwitchNum;
            // The upper limit follows the size of ViewSelect: with N names the accepted range is 1
            // to N. Adding a name to the enum widens the range without an edit here.
            _viewSwitchNum.MaxValue = Enum.GetNames(typeof(ViewSelect)).Length;
            _viewSwitchNum.MinValue = 1;
            _viewSwitchNum.Value = 1;

            SetScpiCommand(_viewSwitchNum, ":DISPlay:CDPower:VIEW1:NSELect");

            // Magnitude-error Y scale/div: 0.1 to 50 percent per division, starting at 1.0 and
            // shown with two decimals.
            _yScaleDivMagError.DefaultValue = 1.0;
            _yScaleDivMagError.DisabledErrorMessage = "";
            _yScaleDivMagError.EntryQuantizer = null;
            _yScaleDivMagError.FormatString = "{0:F2}";
            _yScaleDivMagError.FormattedValue = "1.50 ";
            _yScaleDivMagError.MaxValue = 50.0;
            _yScaleDivMagError.MinValue = 0.1;
            _yScaleDivMagError.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol;
            _yScaleDivMagError.RpgTicksPerRevolution = 1;
            _yScaleDivMagError.Value = 1.0;
            // Fixed(6) accuracy is used here and for phase error and EVM, against Fixed(2) for
            // every power and code-domain scale/div.
            _yScaleDivMagError.Accuracy = AccuracyFactory.Fixed(6);
            _yScaleDivMagError.DisplayName = "Y Scale/Div";
            // Step values come from the provider passed to the constructor and are shared with the
            // other ten Y scale/div parameters; the RPG provider uses a constant 0.01 step.
            _yScaleDivMagError.StepProvider = yScalePDivStepProvider;
            _yScaleDivMagError.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivMagError.FormattedValueSuffix = "%";

            // Phase-error Y scale/div: 0.01 to 360 degrees, starting at 0.5. Its lower limit is
            // ten times finer than that of the percent-based traces.
            _yScaleDivPhaseError.DefaultValue = 0.5;
            _yScaleDivPhaseError.DisabledErrorMessage = "";
            _yScaleDivPhaseError.EntryQuantizer = null;
            _yScaleDivPhaseError.FormatString = "{0:F2}";
            _yScaleDivPhaseError.FormattedValue = "1.000 ";
            _yScaleDivPhaseError.MaxValue = 360.0;
            _yScaleDivPhaseError.MinValue = 0.01;
            _yScaleDivPhaseError.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol;
            _yScaleDivPhaseError.RpgTicksPerRevolution = 1;
            _yScaleDivPhaseError.Value = 0.5;
            _yScaleDivPhaseError.Accuracy = AccuracyFactory.Fixed(6);
            _yScaleDivPhaseError.DisplayName = "Y Scale/Div";
            _yScaleDivPhaseError.StepProvider = yScalePDivStepProvider;
            _yScaleDivPhaseError.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivPhaseError.FormattedValueSuffix = "°";

            // EVM Y scale/div shares the magnitude-error range of 0.1 to 50 percent but starts at
            // 0.5 instead of 1.0.
            _yScaleDivSymbolEvm.DefaultValue = 0.5;
            _yScaleDivSymbolEvm.DisabledErrorMessage = "";
            _yScaleDivSymbolEvm.EntryQuantizer = null;
            _yScaleDivSymbolEvm.FormatString = "{0:F2}";
            _yScaleDivSymbolEvm.FormattedValue = "1.000 ";
            _yScaleDivSymbolEvm.MaxValue = 50.0;
            _yScaleDivSymbolEvm.MinValue = 0.1;
            _yScaleDivSymbolEvm.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol;
            _yScaleDivSymbolEvm.RpgTicksPerRevolution = 1;
            _yScaleDivSymbolEvm.Value = 0.5;
            _yScaleDivSymbolEvm.Accuracy = AccuracyFactory.Fixed(6);
            _yScaleDivSymbolEvm.DisplayName = "Y Scale/Div";
            _yScaleDivSymbolEvm.StepProvider = yScalePDivStepProvider;
            _yScaleDivSymbolEvm.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivSymbolEvm.FormattedValueSuffix = "%";

            // Symbol power 1 Y scale/div: 0.1 to 20 dB, starting at 5.0. Symbol powers 2 and 3
            // below repeat this configuration under their own keys.
            _yScaleDivSymbolPower1.DefaultValue = 5.0;
            _yScaleDivSymbolPower1.DisabledErrorMessage = "";
            _yScaleDivSymbolPower1.EntryQuantizer = null;
            _yScaleDivSymbolPower1.FormatString = "{0:A3}";
            _yScaleDivSymbolPower1.FormattedValue = "1.50 ";
            _yScaleDivSymbolPower1.MaxValue = 20.0;
            _yScaleDivSymbolPower1.MinValue = 0.1;
            _yScaleDivSymbolPower1.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1;
            _yScaleDivSymbolPower1.RpgTicksPerRevolution = 1;
            _yScaleDivSymbolPower1.Value = 5.0;
            _yScaleDivSymbolPower1.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivSymbolPower1.DisplayName = "Y Scale/Div";
            _yScaleDivSymbolPower1.StepProvider = yScalePDivStepProvider;
            _yScaleDivSymbolPower1.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivSymbolPower1.FormattedValueSuffix = "dB";

            // Same limits, default and providers as symbol power 1; only the key differs.
            _yScaleDivSymbolPower2.DefaultValue = 5.0;
            _yScaleDivSymbolPower2.DisabledErrorMessage = "";
            _yScaleDivSymbolPower2.EntryQuantizer = null;
            _yScaleDivSymbolPower2.FormatString = "{0:A3}";
            _yScaleDivSymbolPower2.FormattedValue = "1.50 ";
            _yScaleDivSymbolPower2.MaxValue = 20.0;
            _yScaleDivSymbolPower2.MinValue = 0.1;
            _yScaleDivSymbolPower2.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2;
            _yScaleDivSymbolPower2.RpgTicksPerRevolution = 1;
            _yScaleDivSymbolPower2.Value = 5.0;
            _yScaleDivSymbolPower2.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivSymbolPower2.DisplayName = "Y Scale/Div";
            _yScaleDivSymbolPower2.StepProvider = yScalePDivStepProvider;
            _yScaleDivSymbolPower2.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivSymbolPower2.FormattedValueSuffix = "dB";

            // Same again for symbol power 3; a change to one symbol-power block usually has to be
            // made in all three.
            _yScaleDivSymbolPower3.DefaultValue = 5.0;
            _yScaleDivSymbolPower3.DisabledErrorMessage = "";
            _yScaleDivSymbolPower3.EntryQuantizer = null;
            _yScaleDivSymbolPower3.FormatString = "{0:A3}";
            _yScaleDivSymbolPower3.FormattedValue = "1.50 ";
            _yScaleDivSymbolPower3.MaxValue = 20.0;
            _yScaleDivSymbolPower3.MinValue = 0.1;
            _yScaleDivSymbolPower3.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower3;
            _yScaleDivSymbolPower3.RpgTicksPerRevolution = 1;
            _yScaleDivSymbolPower3.Value = 5.0;
            _yScaleDivSymbolPower3.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivSymbolPower3.DisplayName = "Y Scale/Div";
            _yScaleDivSymbolPower3.StepProvider = yScalePDivStepProvider;
            _yScaleDivSymbolPower3.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivSymbolPower3.FormattedValueSuffix = "dB";

            // Y reference values start at 0 and step by a constant 0.5; magnitude error allows
            // −100 to 100 percent.
            _yScaleRefMagError.DefaultValue = 0.0;
            _yScaleRefMagError.DisabledErrorMessage = "";
            _yScaleRefMagError.EntryQuantizer = null;
            _yScaleRefMagError.FormatString = "{0:F2}";
            _yScaleRefMagError.FormattedValue = "0.00";
            _yScaleRefMagError.MaxValue = 100.0;
            _yScaleRefMagError.MinValue = -100.0;
            _yScaleRefMagError.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol;
            _yScaleRefMagError.RpgTicksPerRevolution = 1;
            _yScaleRefMagError.Value = 0.0;
            _yScaleRefMagError.DisplayName = "Y Ref";
            _yScaleRefMagError.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefMagError.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefMagError.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefMagError.FormattedValueSuffix = "%";

            // The phase-error reference spans a full turn in each direction, −360 to 360 degrees.
            _yScaleRefPhaseError.DefaultValue = 0.0;
            _yScaleRefPhaseError.DisabledErrorMessage = "";
            _yScaleRefPhaseError.EntryQuantizer = null;
            _yScaleRefPhaseError.FormatString = "{0:F2}";
            _yScaleRefPhaseError.FormattedValue = "1.000 ";
            _yScaleRefPhaseError.MaxValue = 360.0;
            _yScaleRefPhaseError.MinValue = -360.0;
            _yScaleRefPhaseError.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol;
            _yScaleRefPhaseError.RpgTicksPerRevolution = 1;
            _yScaleRefPhaseError.Value = 0.0;
            _yScaleRefPhaseError.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefPhaseError.DisplayName = "Y Ref";
            _yScaleRefPhaseError.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefPhaseError.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefPhaseError.FormattedValueSuffix = "°";

            // The EVM reference uses the same ±100 percent range as magnitude error.
            _yScaleRefSymbolEvm.DefaultValue = 0.0;
            _yScaleRefSymbolEvm.DisabledErrorMessage = "";
            _yScaleRefSymbolEvm.EntryQuantizer = null;
            _yScaleRefSymbolEvm.FormatString = "{0:F2}";
            _yScaleRefSymbolEvm.FormattedValue = "1.000 ";
            _yScaleRefSymbolEvm.MaxValue = 100.0;
            _yScaleRefSymbolEvm.MinValue = -100.0;
            _yScaleRefSymbolEvm.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol;
            _yScaleRefSymbolEvm.RpgTicksPerRevolution = 1;
            _yScaleRefSymbolEvm.Value = 0.0;
            _yScaleRefSymbolEvm.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefSymbolEvm.DisplayName = "Y Ref";
            _yScaleRefSymbolEvm.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefSymbolEvm.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefSymbolEvm.FormattedValueSuffix = "%";

            // Power references allow −250 to 250 dB. The same range applies to symbol powers 2 and
            // 3 and to every code-domain reference below.
            _yScaleRefSymbolPower1.DefaultValue = 0.0;
            _yScaleRefSymbolPower1.DisabledErrorMessage = "";
            _yScaleRefSymbolPower1.EntryQuantizer = null;
            _yScaleRefSymbolPower1.FormatString = "{0:A3}";
            _yScaleRefSymbolPower1.FormattedValue = "1.000 ";
            _yScaleRefSymbolPower1.MaxValue = 250.0;
            _yScaleRefSymbolPower1.MinValue = -250.0;
            _yScaleRefSymbolPower1.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1;
            _yScaleRefSymbolPower1.RpgTicksPerRevolution = 1;
            _yScaleRefSymbolPower1.Value = 0.0;
            _yScaleRefSymbolPower1.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefSymbolPower1.DisplayName = "Y Ref";
            _yScaleRefSymbolPower1.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefSymbolPower1.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefSymbolPower1.FormattedValueSuffix = "dB";

            _yScaleRefSymbolPower2.DefaultValue = 0.0;
            _yScaleRefSymbolPower2.DisabledErrorMessage = "";
            _yScaleRefSymbolPower2.EntryQuantizer = null;
            _yScaleRefSymbolPower2.FormatString = "{0:A3}";
            _yScaleRefSymbolPower2.FormattedValue = "1.000 ";
            _yScaleRefSymbolPower2.MaxValue = 250.0;
            _yScaleRefSymbolPower2.MinValue = -250.0;
            _yScaleRefSymbolPower2.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2;
            _yScaleRefSymbolPower2.RpgTicksPerRevolution = 1;
            _yScaleRefSymbolPower2.Value = 0.0;
            _yScaleRefSymbolPower2.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefSymbolPower2.DisplayName = "Y Ref";
            _yScaleRefSymbolPower2.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefSymbolPower2.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefSymbolPower2.FormattedValueSuffix = "dB";

            _yScaleRefSymbolPower3.DefaultValue = 0.0;
            _yScaleRefSymbolPower3.DisabledErrorMessage = "";
            _yScaleRefSymbolPower3.EntryQuantizer = null;
            _yScaleRefSymbolPower3.FormatString = "{0:A3}";
            _yScaleRefSymbolPower3.FormattedValue = "1.000 ";
            _yScaleRefSymbolPower3.MaxValue = 250.0;
            _yScaleRefSymbolPower3.MinValue = -250.0;
            _yScaleRefSymbolPower3.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower3;
            _yScaleRefSymbolPower3.RpgTicksPerRevolution = 1;
            _yScaleRefSymbolPower3.Value = 0.0;
            _yScaleRefSymbolPower3.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefSymbolPower3.DisplayName = "Y Ref";
            _yScaleRefSymbolPower3.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefSymbolPower3.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefSymbolPower3.FormattedValueSuffix = "dB";

            // The Y reference position defaults to Center for every symbol trace except EVM.
            _yScaleRefPosMagError.DefaultValue = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosMagError.DisabledErrorMessage = "";
            _yScaleRefPosMagError.FormatProvider = null;
            _yScaleRefPosMagError.Key = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol;
            _yScaleRefPosMagError.Value = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosMagError.WrapAround = true;

            _yScaleRefPosPhaseError.DefaultValue = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosPhaseError.DisabledErrorMessage = "";
            _yScaleRefPosPhaseError.FormatProvider = null;
            _yScaleRefPosPhaseError.Key = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol;
            _yScaleRefPosPhaseError.Value = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosPhaseError.WrapAround = true;

            // EVM is the only symbol trace anchored at Bottom by default, as both default and
            // starting value.
            _yScaleRefPosSymbolEvm.DefaultValue = WcdmaEnums.YRefPosition.Bottom;
            _yScaleRefPosSymbolEvm.DisabledErrorMessage = "";
            _yScaleRefPosSymbolEvm.FormatProvider = null;
            _yScaleRefPosSymbolEvm.Key = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol;
            _yScaleRefPosSymbolEvm.Value = WcdmaEnums.YRefPosition.Bottom;
            _yScaleRefPosSymbolEvm.WrapAround = true;

            _yScaleRefPosSymbolPower1.DefaultValue = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosSymbolPower1.DisabledErrorMessage = "";
            _yScaleRefPosSymbolPower1.FormatProvider = null;
            _yScaleRefPosSymbolPower1.Key = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1;
            _yScaleRefPosSymbolPower1.Value = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosSymbolPower1.WrapAround = true;

            _yScaleRefPosSymbolPower2.DefaultValue = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosSymbolPower2.DisabledErrorMessage = "";
            _yScaleRefPosSymbolPower2.FormatProvider = null;
            _yScaleRefPosSymbolPower2.Key = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2;
            _yScaleRefPosSymbolPower2.Value = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosSymbolPower2.WrapAround = true;

            _yScaleRefPosSymbolPower3.DefaultValue = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosSymbolPower3.DisabledErrorMessage = "";
            _yScaleRefPosSymbolPower3.FormatProvider = null;
            _yScaleRefPosSymbolPower3.Key = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower3;
            _yScaleRefPosSymbolPower3.Value = WcdmaEnums.YRefPosition.Center;
            _yScaleRefPosSymbolPower3.WrapAround = true;

            // Every X and Y auto-couple flag starts true, as both default and current value.
            _yScaleAutoMagError.DefaultValue = true;
            _yScaleAutoMagError.DisabledErrorMessage = "";
            _yScaleAutoMagError.FormatProvider = null;
            _yScaleAutoMagError.FormattedValue = "Off";
            _yScaleAutoMagError.Key = DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol;
            _yScaleAutoMagError.Value = true;
            _yScaleAutoMagError.WrapAround = true;

            _yScaleAutoPhaseError.DefaultValue = true;
            _yScaleAutoPhaseError.DisabledErrorMessage = "";
            _yScaleAutoPhaseError.FormatProvider = null;
            _yScaleAutoPhaseError.FormattedValue = "Off";
            _yScaleAutoPhaseError.Key = DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol;
            _yScaleAutoPhaseError.Value = true;
            _yScaleAutoPhaseError.WrapAround = true;

            _yScaleAutoSymbolEvm.DefaultValue = true;
            _yScaleAutoSymbolEvm.DisabledErrorMessage = "";
            _yScaleAutoSymbolEvm.FormatProvider = null;
            _yScaleAutoSymbolEvm.FormattedValue = "Off";
            _yScaleAutoSymbolEvm.Key = DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol;
            _yScaleAutoSymbolEvm.Value = true;
            _yScaleAutoSymbolEvm.WrapAround = true;

            _yScaleAutoSymbolPower1.DefaultValue = true;
            _yScaleAutoSymbolPower1.DisabledErrorMessage = "";
            _yScaleAutoSymbolPower1.FormatProvider = null;
            _yScaleAutoSymbolPower1.FormattedValue = "Off";
            _yScaleAutoSymbolPower1.Key = DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1;
            _yScaleAutoSymbolPower1.Value = true;
            _yScaleAutoSymbolPower1.WrapAround = true;

            _yScaleAutoSymbolPower2.DefaultValue = true;
            _yScaleAutoSymbolPower2.DisabledErrorMessage = "";
            _yScaleAutoSymbolPower2.FormatProvider = null;
            _yScaleAutoSymbolPower2.FormattedValue = "Off";
            _yScaleAutoSymbolPower2.Key = DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2;
            _yScaleAutoSymbolPower2.Value = true;
            _yScaleAutoSymbolPower2.WrapAround = true;

            _yScaleAutoSymbolPower3.DefaultValue = true;
            _yScaleAutoSymbolPower3.DisabledErrorMessage = "";
            _yScaleAutoSymbolPower3.FormatProvider = null;
            _yScaleAutoSymbolPower3.FormattedValue = "Off";
            _yScaleAutoSymbolPower3.Key = DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower3;
            _yScaleAutoSymbolPower3.Value = true;
            _yScaleAutoSymbolPower3.WrapAround = true;

            // Code-domain power Y scale/div: 0.1 to 20 dB, starting at 10 dB, twice the 5 dB
            // default of the symbol-power traces. Powers 2 to 4 and the code-domain error below
            // repeat this configuration.
            _yScaleDivCodeDomainPower1.DefaultValue = 10.0;
            _yScaleDivCodeDomainPower1.DisabledErrorMessage = "";
            _yScaleDivCodeDomainPower1.EntryQuantizer = null;
            _yScaleDivCodeDomainPower1.FormatString = "{0:A3}";
            _yScaleDivCodeDomainPower1.FormattedValue = "1.50 ";
            _yScaleDivCodeDomainPower1.MaxValue = 20.0;
            _yScaleDivCodeDomainPower1.MinValue = 0.1;
            _yScaleDivCodeDomainPower1.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1;
            _yScaleDivCodeDomainPower1.RpgTicksPerRevolution = 1;
            _yScaleDivCodeDomainPower1.Value = 10.0;
            _yScaleDivCodeDomainPower1.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivCodeDomainPower1.DisplayName = "Y Scale/Div";
            _yScaleDivCodeDomainPower1.StepProvider = yScalePDivStepProvider;
            _yScaleDivCodeDomainPower1.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";
 
            _yScaleDivCodeDomainPower2.DefaultValue = 10.0;
            _yScaleDivCodeDomainPower2.DisabledErrorMessage = "";
            _yScaleDivCodeDomainPower2.EntryQuantizer = null;
            _yScaleDivCodeDomainPower2.FormatString = "{0:A3}";
            _yScaleDivCodeDomainPower2.FormattedValue = "1.50 ";
            _yScaleDivCodeDomainPower2.MaxValue = 20.0;
            _yScaleDivCodeDomainPower2.MinValue = 0.1;
            _yScaleDivCodeDomainPower2.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2;
            _yScaleDivCodeDomainPower2.RpgTicksPerRevolution = 1;
            _yScaleDivCodeDomainPower2.Value = 10.0;
            _yScaleDivCodeDomainPower2.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivCodeDomainPower2.DisplayName = "Y Scale/Div";
            _yScaleDivCodeDomainPower2.StepProvider = yScalePDivStepProvider;
            _yScaleDivCodeDomainPower2.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";
            
            _yScaleDivCodeDomainPower3.DefaultValue = 10.0;
            _yScaleDivCodeDomainPower3.DisabledErrorMessage = "";
            _yScaleDivCodeDomainPower3.EntryQuantizer = null;
            _yScaleDivCodeDomainPower3.FormatString = "{0:A3}";
            _yScaleDivCodeDomainPower3.FormattedValue = "1.50 ";
            _yScaleDivCodeDomainPower3.MaxValue = 20.0;
            _yScaleDivCodeDomainPower3.MinValue = 0.1;
            _yScaleDivCodeDomainPower3.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3;
            _yScaleDivCodeDomainPower3.RpgTicksPerRevolution = 1;
            _yScaleDivCodeDomainPower3.Value = 10.0;
            _yScaleDivCodeDomainPower3.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivCodeDomainPower3.DisplayName = "Y Scale/Div";
            _yScaleDivCodeDomainPower3.StepProvider = yScalePDivStepProvider;
            _yScaleDivCodeDomainPower3.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";
                        
            _yScaleDivCodeDomainPower4.DefaultValue = 10.0;
            _yScaleDivCodeDomainPower4.DisabledErrorMessage = "";
            _yScaleDivCodeDomainPower4.EntryQuantizer = null;
            _yScaleDivCodeDomainPower4.FormatString = "{0:A3}";
            _yScaleDivCodeDomainPower4.FormattedValue = "1.50 ";
            _yScaleDivCodeDomainPower4.MaxValue = 20.0;
            _yScaleDivCodeDomainPower4.MinValue = 0.1;
            _yScaleDivCodeDomainPower4.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4;
            _yScaleDivCodeDomainPower4.RpgTicksPerRevolution = 1;
            _yScaleDivCodeDomainPower4.Value = 10.0;
            _yScaleDivCodeDomainPower4.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivCodeDomainPower4.DisplayName = "Y Scale/Div";
            _yScaleDivCodeDomainPower4.StepProvider = yScalePDivStepProvider;
            _yScaleDivCodeDomainPower4.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";
            
            // Code-domain error uses the same dB scale as the power traces, including the 10 dB
            // default and the shared step provider.
            _yScaleDivCodeDomainError.DefaultValue = 10.0;
            _yScaleDivCodeDomainError.DisabledErrorMessage = "";
            _yScaleDivCodeDomainError.EntryQuantizer = null;
            _yScaleDivCodeDomainError.FormatString = "{0:A3}";
            _yScaleDivCodeDomainError.FormattedValue = "1.50 ";
            _yScaleDivCodeDomainError.MaxValue = 20.0;
            _yScaleDivCodeDomainError.MinValue = 0.1;
            _yScaleDivCodeDomainError.Key = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError;
            _yScaleDivCodeDomainError.RpgTicksPerRevolution = 1;
            _yScaleDivCodeDomainError.Value = 10.0;
            _yScaleDivCodeDomainError.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleDivCodeDomainError.DisplayName = "Y Scale/Div";
            _yScaleDivCodeDomainError.StepProvider = yScalePDivStepProvider;
            _yScaleDivCodeDomainError.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
            
            // Code-domain Y references share the symbol-power range of −250 to 250 dB and the 0.5
            // step.
            _yScaleRefCodeDomainPower1.DefaultValue = 0.0;
            _yScaleRefCodeDomainPower1.DisabledErrorMessage = "";
            _yScaleRefCodeDomainPower1.EntryQuantizer = null;
            _yScaleRefCodeDomainPower1.FormatString = "{0:A3}";
            _yScaleRefCodeDomainPower1.FormattedValue = "1.000 ";
            _yScaleRefCodeDomainPower1.MaxValue = 250.0;
            _yScaleRefCodeDomainPower1.MinValue = -250.0;
            _yScaleRefCodeDomainPower1.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1;
            _yScaleRefCodeDomainPower1.RpgTicksPerRevolution = 1;
            _yScaleRefCodeDomainPower1.Value = 0.0;
            _yScaleRefCodeDomainPower1.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefCodeDomainPower1.DisplayName = "Y Ref";
            _yScaleRefCodeDomainPower1.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefCodeDomainPower1.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefCodeDomainPower1.FormattedValueSuffix = "dB";

            _yScaleRefCodeDomainPower2.DefaultValue = 0.0;
            _yScaleRefCodeDomainPower2.DisabledErrorMessage = "";
            _yScaleRefCodeDomainPower2.EntryQuantizer = null;
            _yScaleRefCodeDomainPower2.FormatString = "{0:A3}";
            _yScaleRefCodeDomainPower2.FormattedValue = "1.000 ";
            _yScaleRefCodeDomainPower2.MaxValue = 250.0;
            _yScaleRefCodeDomainPower2.MinValue = -250.0;
            _yScaleRefCodeDomainPower2.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2;
            _yScaleRefCodeDomainPower2.RpgTicksPerRevolution = 1;
            _yScaleRefCodeDomainPower2.Value = 0.0;
            _yScaleRefCodeDomainPower2.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefCodeDomainPower2.DisplayName = "Y Ref";
            _yScaleRefCodeDomainPower2.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefCodeDomainPower2.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefCodeDomainPower2.FormattedValueSuffix = "dB";

            _yScaleRefCodeDomainPower3.DefaultValue = 0.0;
            _yScaleRefCodeDomainPower3.DisabledErrorMessage = "";
            _yScaleRefCodeDomainPower3.EntryQuantizer = null;
            _yScaleRefCodeDomainPower3.FormatString = "{0:A3}";
            _yScaleRefCodeDomainPower3.FormattedValue = "1.000 ";
            _yScaleRefCodeDomainPower3.MaxValue = 250.0;
            _yScaleRefCodeDomainPower3.MinValue = -250.0;
            _yScaleRefCodeDomainPower3.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3;
            _yScaleRefCodeDomainPower3.RpgTicksPerRevolution = 1;
            _yScaleRefCodeDomainPower3.Value = 0.0;
            _yScaleRefCodeDomainPower3.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefCodeDomainPower3.DisplayName = "Y Ref";
            _yScaleRefCodeDomainPower3.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefCodeDomainPower3.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefCodeDomainPower3.FormattedValueSuffix = "dB";
            
            _yScaleRefCodeDomainPower4.DefaultValue = 0.0;
            _yScaleRefCodeDomainPower4.DisabledErrorMessage = "";
            _yScaleRefCodeDomainPower4.EntryQuantizer = null;
            _yScaleRefCodeDomainPower4.FormatString = "{0:A3}";
            _yScaleRefCodeDomainPower4.FormattedValue = "1.000 ";
            _yScaleRefCodeDomainPower4.MaxValue = 250.0;
            _yScaleRefCodeDomainPower4.MinValue = -250.0;
            _yScaleRefCodeDomainPower4.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4;
            _yScaleRefCodeDomainPower4.RpgTicksPerRevolution = 1;
            _yScaleRefCodeDomainPower4.Value = 0.0;
            _yScaleRefCodeDomainPower4.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefCodeDomainPower4.DisplayName = "Y Ref";
            _yScaleRefCodeDomainPower4.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefCodeDomainPower4.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefCodeDomainPower4.FormattedValueSuffix = "dB";
            
            _yScaleRefCodeDomainError.DefaultValue = 0.0;
            _yScaleRefCodeDomainError.DisabledErrorMessage = "";
            _yScaleRefCodeDomainError.EntryQuantizer = null;
            _yScaleRefCodeDomainError.FormatString = "{0:A3}";
            _yScaleRefCodeDomainError.FormattedValue = "1.000 ";
            _yScaleRefCodeDomainError.MaxValue = 250.0;
            _yScaleRefCodeDomainError.MinValue = -250.0;
            _yScaleRefCodeDomainError.Key = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError;
            _yScaleRefCodeDomainError.RpgTicksPerRevolution = 1;
            _yScaleRefCodeDomainError.Value = 0.0;
            _yScaleRefCodeDomainError.Accuracy = AccuracyFactory.Fixed(2);
            _yScaleRefCodeDomainError.DisplayName = "Y Ref";
            _yScaleRefCodeDomainError.StepProvider = new ConstantStepProvider(0.5);
            _yScaleRefCodeDomainError.RpgProvider = new ConstantStepProvider(0.01);
            _yScaleRefCodeDomainError.FormattedValueSuffix = "dB";

            // X scale/div for the magnitude, phase and EVM traces: 0.1 to 500,000 symbols per
            // division, defaulting to 0.9.
            _xScaleDivMagError.DefaultValue = 0.9;
            _xScaleDivMagError.DisabledErrorMessage = "";
            _xScaleDivMagError.EntryQuantizer = null;
            _xScaleDivMagError.FormatString = "{0:A5}";
            _xScaleDivMagError.FormattedValue = "1.000";
            _xScaleDivMagError.MaxValue = 500000.0;
            _xScaleDivMagError.MinValue = 0.1;
            _xScaleDivMagError.Key = DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol;
            _xScaleDivMagError.RpgTicksPerRevolution = 1;
            // In the X scale/div blocks Value copies DefaultValue, so editing the default also
            // moves the starting value. The other blocks repeat the literal, and there both lines
            // must change together.
            _xScaleDivMagError.Value = _xScaleDivMagError.DefaultValue;
            // X scale parameters get Fixed(4) accuracy and no step or RPG provider, unlike every Y
            // scale/div and Y reference parameter.
            _xScaleDivMagError.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleDivMagError.DisplayName = "X Scale/Div";
            _xScaleDivMagError.FormattedValueSuffix = "Symbols";

            _xScaleDivPhaseError.DefaultValue = 0.9;
            _xScaleDivPhaseError.DisabledErrorMessage = "";
            _xScaleDivPhaseError.EntryQuantizer = null;
            _xScaleDivPhaseError.FormatString = "{0:A5}";
            _xScaleDivPhaseError.FormattedValue = "1.000";
            _xScaleDivPhaseError.MaxValue = 500000.0;
            _xScaleDivPhaseError.MinValue = 0.1;
            _xScaleDivPhaseError.Key = DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol;
            _xScaleDivPhaseError.RpgTicksPerRevolution = 1;
            _xScaleDivPhaseError.Value = _xScaleDivPhaseError.DefaultValue;
            _xScaleDivPhaseError.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleDivPhaseError.DisplayName = "X Scale/Div";
            _xScaleDivPhaseError.FormattedValueSuffix = "Symbols";

            _xScaleDivSymbolEvm.DefaultValue = 0.9;
            _xScaleDivSymbolEvm.DisabledErrorMessage = "";
            _xScaleDivSymbolEvm.EntryQuantizer = null;
            _xScaleDivSymbolEvm.FormatString = "{0:A5}";
            _xScaleDivSymbolEvm.FormattedValue = "1.000";
            _xScaleDivSymbolEvm.MaxValue = 500000.0;
            _xScaleDivSymbolEvm.MinValue = 0.1;
            _xScaleDivSymbolEvm.Key = DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol;
            _xScaleDivSymbolEvm.RpgTicksPerRevolution = 1;
            _xScaleDivSymbolEvm.Value = _xScaleDivSymbolEvm.DefaultValue;
            _xScaleDivSymbolEvm.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleDivSymbolEvm.DisplayName = "X Scale/Div";
            _xScaleDivSymbolEvm.FormattedValueSuffix = "Symbols";

            // Symbol-power traces default to 16 symbols per division instead of 0.9, with the same
            // 0.1 to 500,000 limits.
            _xScaleDivSymbolPower1.DefaultValue = 16.0;
            _xScaleDivSymbolPower1.DisabledErrorMessage = "";
            _xScaleDivSymbolPower1.EntryQuantizer = null;
            _xScaleDivSymbolPower1.FormatString = "{0:A5}";
            _xScaleDivSymbolPower1.FormattedValue = "1.000";
            _xScaleDivSymbolPower1.MaxValue = 500000.0;
            _xScaleDivSymbolPower1.MinValue = 0.1;
            _xScaleDivSymbolPower1.Key = DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1;
            _xScaleDivSymbolPower1.RpgTicksPerRevolution = 1;
            _xScaleDivSymbolPower1.Value = _xScaleDivSymbolPower1.DefaultValue;
            _xScaleDivSymbolPower1.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleDivSymbolPower1.DisplayName = "X Scale/Div";
            _xScaleDivSymbolPower1.FormattedValueSuffix = "Symbols";

            _xScaleDivSymbolPower2.DefaultValue = 16.0;
            _xScaleDivSymbolPower2.DisabledErrorMessage = "";
            _xScaleDivSymbolPower2.EntryQuantizer = null;
            _xScaleDivSymbolPower2.FormatString = "{0:A5}";
            _xScaleDivSymbolPower2.FormattedValue = "1.000";
            _xScaleDivSymbolPower2.MaxValue = 500000.0;
            _xScaleDivSymbolPower2.MinValue = 0.1;
            _xScaleDivSymbolPower2.Key = DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2;
            _xScaleDivSymbolPower2.RpgTicksPerRevolution = 1;
            _xScaleDivSymbolPower2.Value = _xScaleDivSymbolPower2.DefaultValue;
            _xScaleDivSymbolPower2.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleDivSymbolPower2.DisplayName = "X Scale/Div";
            _xScaleDivSymbolPower2.FormattedValueSuffix = "Symbols";

            _xScaleDivSymbolPower3.DefaultValue = 16.0;
            _xScaleDivSymbolPower3.DisabledErrorMessage = "";
            _xScaleDivSymbolPower3.EntryQuantizer = null;
            _xScaleDivSymbolPower3.FormatString = "{0:A5}";
            _xScaleDivSymbolPower3.FormattedValue = "1.000";
            _xScaleDivSymbolPower3.MaxValue = 500000.0;
            _xScaleDivSymbolPower3.MinValue = 0.1;
            _xScaleDivSymbolPower3.Key = DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower3;
            _xScaleDivSymbolPower3.RpgTicksPerRevolution = 1;
            _xScaleDivSymbolPower3.Value = _xScaleDivSymbolPower3.DefaultValue;
            _xScaleDivSymbolPower3.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleDivSymbolPower3.DisplayName = "X Scale/Div";
            _xScaleDivSymbolPower3.FormattedValueSuffix = "Symbols";

            // X references are non-negative, 0 to 5,000,000 symbols, ten times the X scale/div
            // upper limit, and start at 0 for all six symbol traces.
            _xScaleRefMagError.DefaultValue = 0.0;
            _xScaleRefMagError.DisabledErrorMessage = "";
            _xScaleRefMagError.EntryQuantizer = null;
            _xScaleRefMagError.FormatString = "{0:A5}";
            _xScaleRefMagError.FormattedValue = "0.000";
            _xScaleRefMagError.MaxValue = 5000000.0;
            _xScaleRefMagError.MinValue = 0.0;
            _xScaleRefMagError.Key = DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol;
            _xScaleRefMagError.RpgTicksPerRevolution = 1;
            _xScaleRefMagError.Value = 0.0;
            _xScaleRefMagError.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleRefMagError.DisplayName = "X Ref";
            _xScaleRefMagError.FormattedValueSuffix = "Symbols";

            _xScaleRefPhaseError.DefaultValue = 0.0;
            _xScaleRefPhaseError.DisabledErrorMessage = "";
            _xScaleRefPhaseError.EntryQuantizer = null;
            _xScaleRefPhaseError.FormatString = "{0:A5}";
            _xScaleRefPhaseError.FormattedValue = "1.000";
            _xScaleRefPhaseError.MaxValue = 5000000.0;
            _xScaleRefPhaseError.MinValue = 0.0;
            _xScaleRefPhaseError.Key = DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol;
            _xScaleRefPhaseError.RpgTicksPerRevolution = 1;
            _xScaleRefPhaseError.Value = 0.0;
            _xScaleRefPhaseError.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleRefPhaseError.DisplayName = "X Ref";
            _xScaleRefPhaseError.FormattedValueSuffix = "Symbols";

            _xScaleRefSymbolEvm.DefaultValue = 0.0;
            _xScaleRefSymbolEvm.DisabledErrorMessage = "";
            _xScaleRefSymbolEvm.EntryQuantizer = null;
            _xScaleRefSymbolEvm.FormatString = "{0:A5}";
            _xScaleRefSymbolEvm.FormattedValue = "1.000";
            _xScaleRefSymbolEvm.MaxValue = 5000000.0;
            _xScaleRefSymbolEvm.MinValue = 0.0;
            _xScaleRefSymbolEvm.Key = DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol;
            _xScaleRefSymbolEvm.RpgTicksPerRevolution = 1;
            _xScaleRefSymbolEvm.Value = 0.0;
            _xScaleRefSymbolEvm.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleRefSymbolEvm.DisplayName = "X Ref";
            _xScaleRefSymbolEvm.FormattedValueSuffix = "Symbols";

            _xScaleRefSymbolPower1.DefaultValue = 0.0;
            _xScaleRefSymbolPower1.DisabledErrorMessage = "";
            _xScaleRefSymbolPower1.EntryQuantizer = null;
            _xScaleRefSymbolPower1.FormatString = "{0:A5}";
            _xScaleRefSymbolPower1.FormattedValue = "1.000";
            _xScaleRefSymbolPower1.MaxValue = 5000000.0;
            _xScaleRefSymbolPower1.MinValue = 0.0;
            _xScaleRefSymbolPower1.Key = DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1;
            _xScaleRefSymbolPower1.RpgTicksPerRevolution = 1;
            _xScaleRefSymbolPower1.Value = 0.0;
            _xScaleRefSymbolPower1.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleRefSymbolPower1.DisplayName = "X Ref";
            _xScaleRefSymbolPower1.FormattedValueSuffix = "Symbols";

            _xScaleRefSymbolPower2.DefaultValue = 0.0;
            _xScaleRefSymbolPower2.DisabledErrorMessage = "";
            _xScaleRefSymbolPower2.EntryQuantizer = null;
            _xScaleRefSymbolPower2.FormatString = "{0:A5}";
            _xScaleRefSymbolPower2.FormattedValue = "1.000";
            _xScaleRefSymbolPower2.MaxValue = 5000000.0;
            _xScaleRefSymbolPower2.MinValue = 0.0;
            _xScaleRefSymbolPower2.Key = DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2;
            _xScaleRefSymbolPower2.RpgTicksPerRevolution = 1;
            _xScaleRefSymbolPower2.Value = 0.0;
            _xScaleRefSymbolPower2.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleRefSymbolPower2.DisplayName = "X Ref";
            _xScaleRefSymbolPower2.FormattedValueSuffix = "Symbols";

            _xScaleRefSymbolPower3.DefaultValue = 0.0;
            _xScaleRefSymbolPower3.DisabledErrorMessage = "";
            _xScaleRefSymbolPower3.EntryQuantizer = null;
            _xScaleRefSymbolPower3.FormatString = "{0:A5}";
            _xScaleRefSymbolPower3.FormattedValue = "1.000";
            _xScaleRefSymbolPower3.MaxValue = 5000000.0;
            _xScaleRefSymbolPower3.MinValue = 0.0;
            _xScaleRefSymbolPower3.Key = DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower3;
            _xScaleRefSymbolPower3.RpgTicksPerRevolution = 1;
            _xScaleRefSymbolPower3.Value = 0.0;
            _xScaleRefSymbolPower3.Accuracy = AccuracyFactory.Fixed(4);
            _xScaleRefSymbolPower3.DisplayName = "X Ref";
            _xScaleRefSymbolPower3.FormattedValueSuffix = "Symbols";

            // Every X reference position starts at Left.
            _xScaleRefPosMagError.DefaultValue = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosMagError.DisabledErrorMessage = "";
            _xScaleRefPosMagError.FormatProvider = null;
            _xScaleRefPosMagError.Key = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol;
            _xScaleRefPosMagError.Value = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosMagError.WrapAround = true;

            _xScaleRefPosPhaseError.DefaultValue = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosPhaseError.DisabledErrorMessage = "";
            _xScaleRefPosPhaseError.FormatProvider = null;
            _xScaleRefPosPhaseError.Key = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol;
            _xScaleRefPosPhaseError.Value = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosPhaseError.WrapAround = true;

            _xScaleRefPosSymbolEvm.DefaultValue = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolEvm.DisabledErrorMessage = "";
            _xScaleRefPosSymbolEvm.FormatProvider = null;
            _xScaleRefPosSymbolEvm.Key = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol;
            _xScaleRefPosSymbolEvm.Value = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolEvm.WrapAround = true;

            _xScaleRefPosSymbolPower1.DefaultValue = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolPower1.DisabledErrorMessage = "";
            _xScaleRefPosSymbolPower1.FormatProvider = null;
            _xScaleRefPosSymbolPower1.Key = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1;
            _xScaleRefPosSymbolPower1.Value = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolPower1.WrapAround = true;

            _xScaleRefPosSymbolPower2.DefaultValue = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolPower2.DisabledErrorMessage = "";
            _xScaleRefPosSymbolPower2.FormatProvider = null;
            _xScaleRefPosSymbolPower2.Key = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2;
            _xScaleRefPosSymbolPower2.Value = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolPower2.WrapAround = true;

            _xScaleRefPosSymbolPower3.DefaultValue = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolPower3.DisabledErrorMessage = "";
            _xScaleRefPosSymbolPower3.FormatProvider = null;
            _xScaleRefPosSymbolPower3.Key = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower3;
            _xScaleRefPosSymbolPower3.Value = WcdmaEnums.XRefPosition.Left;
            _xScaleRefPosSymbolPower3.WrapAround = true;

            // X auto-couple flags mirror the Y ones and are true by default for all six symbol
            // traces.
            _xScaleAutoMagError.DefaultValue = true;
            _xScaleAutoMagError.DisabledErrorMessage = "";
            _xScaleAutoMagError.FormatProvider = null;
            _xScaleAutoMagError.FormattedValue = "Off";
            _xScaleAutoMagError.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol;
            _xScaleAutoMagError.Value = true;
            _xScaleAutoMagError.WrapAround = true;

            _xScaleAutoPhaseError.DefaultValue = true;
            _xScaleAutoPhaseError.DisabledErrorMessage = "";
            _xScaleAutoPhaseError.FormatProvider = null;
            _xScaleAutoPhaseError.FormattedValue = "Off";
            _xScaleAutoPhaseError.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol;
            _xScaleAutoPhaseError.Value = true;
            _xScaleAutoPhaseError.WrapAround = true;

            _xScaleAutoSymbolEvm.DefaultValue = true;
            _xScaleAutoSymbolEvm.DisabledErrorMessage = "";
            _xScaleAutoSymbolEvm.FormatProvider = null;
            _xScaleAutoSymbolEvm.FormattedValue = "Off";
            _xScaleAutoSymbolEvm.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol;
            _xScaleAutoSymbolEvm.Value = true;
            _xScaleAutoSymbolEvm.WrapAround = true;

            _xScaleAutoSymbolPower1.DefaultValue = true;
            _xScaleAutoSymbolPower1.DisabledErrorMessage = "";
            _xScaleAutoSymbolPower1.FormatProvider = null;
            _xScaleAutoSymbolPower1.FormattedValue = "Off";
            _xScaleAutoSymbolPower1.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1;
            _xScaleAutoSymbolPower1.Value = true;
            _xScaleAutoSymbolPower1.WrapAround = true;

            _xScaleAutoSymbolPower2.DefaultValue = true;
            _xScaleAutoSymbolPower2.DisabledErrorMessage = "";
            _xScaleAutoSymbolPower2.FormatProvider = null;
            _xScaleAutoSymbolPower2.FormattedValue = "Off";
            _xScaleAutoSymbolPower2.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2;
            _xScaleAutoSymbolPower2.Value = true;
            _xScaleAutoSymbolPower2.WrapAround = true;

            _xScaleAutoSymbolPower3.DefaultValue = true;
            _xScaleAutoSymbolPower3.DisabledErrorMessage = "";
            _xScaleAutoSymbolPower3.FormatProvider = null;
            _xScaleAutoSymbolPower3.FormattedValue = "Off";
            _xScaleAutoSymbolPower3.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower3;
            _xScaleAutoSymbolPower3.Value = true;
            _xScaleAutoSymbolPower3.WrapAround = true;

            //code span
            _codeSpanStartCodeNumber.Key = DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber;
            // Code span start runs 0 to 448, default 0, while the stop code runs 63 to 511. Each
            // limit is the other's shifted by 63: 448 + 63 = 511 and 0 + 63 = 63. No check between
            // the two current values is made in this class.
            _codeSpanStartCodeNumber.DisplayName = "Start";
            _codeSpanStartCodeNumber.FormatString = "{0:D}";
            _codeSpanStartCodeNumber.MaxValue = 448;
            _codeSpanStartCodeNumber.MinValue = 0;
            _codeSpanStartCodeNumber.DefaultValue = 0;
            _codeSpanStartCodeNumber.Value = 0;

            _codeSpanStopCodeNumber.Key = DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber;
            _codeSpanStopCodeNumber.DisplayName = "Stop";
            _codeSpanStopCodeNumber.FormatString = "{0:D}";
            _codeSpanStopCodeNumber.MaxValue = 511;
            _codeSpanStopCodeNumber.MinValue = 63;
            // Start 0 with stop 511 gives the full 0 to 511 range when the parameters are first
            // created.
            _codeSpanStopCodeNumber.DefaultValue = 511;
            _codeSpanStopCodeNumber.Value = 511;

            // Expand starts off; only its key, text and flag are configured.
            _codeSpanExpand.DisabledErrorMessage = "";
            _codeSpanExpand.FormatProvider = null;
            _codeSpanExpand.FormattedValue = "Off";
            _codeSpanExpand.Key = DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand;
            _codeSpanExpand.Value = false;
            _codeSpanExpand.WrapAround = true;
            _codeSpanExpand.DefaultValue = false;

            //CodeDomainComposite
            _codeDomainComposite.DisabledErrorMessage = "";
            // The composite boundary flag starts on, with its formatted text set to match.
            _codeDomainComposite.FormatProvider = null;
            _codeDomainComposite.FormattedValue = "On";
            _codeDomainComposite.Key = DisplayNameStrings.CodeDomainComposite;
            _codeDomainComposite.Value = true;
            _codeDomainComposite.WrapAround = true;
            _codeDomainComposite.DefaultValue = true;

            // Composite boundary symbol rate: 7,500 to 960,000 symbols per second, default 15,000,
            // displayed with an "sps" suffix.
            _codeDomainCompositeSymbolRate.Key = DisplayNameStrings.CodeDomainCompositeSymbolRate;
            _codeDomainCompositeSymbolRate.FormatString = "{0:A4}";
            _codeDomainCompositeSymbolRate.FormattedValueSuffix = "sps";
            _codeDomainCompositeSymbolRate.MaxValue = 960000;
            _codeDomainCompositeSymbolRate.MinValue = 7500;
            _codeDomainCompositeSymbolRate.DefaultValue = 15000;
            _codeDomainCompositeSymbolRate.Value = 15000;

            // The chip power composite flag starts on, like the code-domain composite flag.
            _chipPowerComposite.DisabledErrorMessage = "";
            _chipPowerComposite.FormatProvider = null;
            _chipPowerComposite.FormattedValue = "On";
            _chipPowerComposite.Key = DisplayNameStrings.ChipPowerComposite;
            _chipPowerComposite.Value = true;
            _chipPowerComposite.WrapAround = true;
            _chipPowerComposite.DefaultValue = true;
        }
        #endregion

        /// <summary>
        /// Fills _parameterTable so later code can find a parameter from a scale prefix plus a
        /// trace name, 64 entries in all. The Hashtable indexer overwrites on a repeated key
        /// instead of throwing. If two concatenations ever produced the same string, the later
        /// parameter would silently replace the earlier one. The view switch parameters are not
        /// entered.
        /// </summary>
        private void InitParameterTable()
        {
            // Each key is built the same way as the Key property set on that parameter, e.g.
            // YScaleDiv + MagErrorInSymbol for _yScaleDivMagError; the twenty-four symbol-trace Y
            // entries come first.
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol] = _yScaleDivMagError;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleDivPhaseError;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol] = _yScaleDivSymbolEvm;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1] = _yScaleDivSymbolPower1;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2] = _yScaleDivSymbolPower2;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower3] = _yScaleDivSymbolPower3;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol] = _yScaleRefMagError;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleRefPhaseError;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol] = _yScaleRefSymbolEvm;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1] = _yScaleRefSymbolPower1;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2] = _yScaleRefSymbolPower2;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower3] = _yScaleRefSymbolPower3;
            _parameterTable[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol] = _yScaleRefPosMagError;
            _parameterTable[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleRefPosPhaseError;
            _parameterTable[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol] = _yScaleRefPosSymbolEvm;
            _parameterTable[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1] = _yScaleRefPosSymbolPower1;
            _parameterTable[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2] = _yScaleRefPosSymbolPower2;
            _parameterTable[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower3] = _yScaleRefPosSymbolPower3;
            _parameterTable[DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol] = _yScaleAutoMagError;
            _parameterTable[DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleAutoPhaseError;
            _parameterTable[DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol] = _yScaleAutoSymbolEvm;
            _parameterTable[DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1] = _yScaleAutoSymbolPower1;
            _parameterTable[DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2] = _yScaleAutoSymbolPower2;
            _parameterTable[DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower3] = _yScaleAutoSymbolPower3;

            // Ten code-domain entries, Div and Ref for powers 1 to 4 and for the error trace;
            // these are the only keys the code-domain lookups build.
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1] = _yScaleDivCodeDomainPower1;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2] = _yScaleDivCodeDomainPower2;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3] = _yScaleDivCodeDomainPower3;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4] = _yScaleDivCodeDomainPower4;
            _parameterTable[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError] = _yScaleDivCodeDomainError;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1] = _yScaleRefCodeDomainPower1;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2] = _yScaleRefCodeDomainPower2;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3] = _yScaleRefCodeDomainPower3;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4] = _yScaleRefCodeDomainPower4;
            _parameterTable[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError] = _yScaleRefCodeDomainError;

            // Twenty-four X entries for the six symbol traces, one per prefix. Code-domain traces
            // have none, which is why their windows bind only Y paths.
            _parameterTable[DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol] = _xScaleDivMagError;
            _parameterTable[DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleDivPhaseError;
            _parameterTable[DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol] = _xScaleDivSymbolEvm;
            _parameterTable[DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1] = _xScaleDivSymbolPower1;
            _parameterTable[DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2] = _xScaleDivSymbolPower2;
            _parameterTable[DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower3] = _xScaleDivSymbolPower3;
            _parameterTable[DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol] = _xScaleRefMagError;
            _parameterTable[DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleRefPhaseError;
            _parameterTable[DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol] = _xScaleRefSymbolEvm;
            _parameterTable[DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1] = _xScaleRefSymbolPower1;
            _parameterTable[DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2] = _xScaleRefSymbolPower2;
            _parameterTable[DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower3] = _xScaleRefSymbolPower3;
            _parameterTable[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol] = _xScaleRefPosMagError;
            _parameterTable[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleRefPosPhaseError;
            _parameterTable[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol] = _xScaleRefPosSymbolEvm;
            _parameterTable[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1] = _xScaleRefPosSymbolPower1;
            _parameterTable[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2] = _xScaleRefPosSymbolPower2;
            _parameterTable[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower3] = _xScaleRefPosSymbolPower3;
            _parameterTable[DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol] = _xScaleAutoMagError;
            _parameterTable[DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleAutoPhaseError;
            _parameterTable[DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol] = _xScaleAutoSymbolEvm;
            _parameterTable[DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1] = _xScaleAutoSymbolPower1;
            _parameterTable[DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2] = _xScaleAutoSymbolPower2;
            _parameterTable[DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower3] = _xScaleAutoSymbolPower3;

            //Code Span
            _parameterTable[DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber] = _codeSpanStartCodeNumber;
            // Code-span and composite settings sit under single keys with no trace suffix.
            // ConnectScpi and ConnectRecall reach them through their fields, not through the
            // table.
            _parameterTable[DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber] = _codeSpanStopCodeNumber;
            _parameterTable[DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand] = _codeSpanExpand;

            //Composite Chip Power
            _parameterTable[DisplayNameStrings.CodeDomainComposite] = _codeDomainComposite;
            _parameterTable[DisplayNameStrings.CodeDomainCompositeSymbolRate] = _codeDomainCompositeSymbolRate;
            _parameterTable[DisplayNameStrings.ChipPowerComposite] = _chipPowerComposite;
        }

        /// <summary>
        /// Binds SCPI command paths. WPF uses the WPF tables plus the window-numbered paths, any
        /// other reported presentation uses the Win32 tables, and a missing service skips both. The
        /// code-span and composite paths below are bound in every case. Calling this again repeats
        /// every SetScpiCommand call.
        /// </summary>
        public void ConnectScpi()
        {

            // A null result skips all scale-path binding but not the fixed paths after the if
            // block.
            var presentationInfo = InstrumentServiceProvider.GetService<IPresentation>();
            if (presentationInfo != null)
            {
                switch (presentationInfo.CurrentPresentation)
                {
                    // WPF first binds the per-view paths from the WPF tables, then the paths keyed
                    // only by window number. Parameters of the traces in both lists are passed to
                    // SetScpiCommand under both forms.
                    case UiType.Wpf:
                        SetViewWindowSCPI(WinTableSymbolWpf, WinTableCodeDomainWpf);
                        SetupWindowScpisWpf();
                        break;
                    // Win32, Both and any unlisted presentation value share the Win32 tables and
                    // get no window-numbered paths.
                    case UiType.Win32:
                    case UiType.Both:
                    default:
                        SetViewWindowSCPI(WinTableSymbol, WinTableCodeDomain);
                        break;
                }
            }

            // Start and stop have fixed paths under the code-domain span node; the expand flag is
            // not bound.
            SetScpiCommand(_codeSpanStartCodeNumber, ":DISPlay:CDPower:CDOMain:SPAN:STARt");
            SetScpiCommand(_codeSpanStopCodeNumber, ":DISPlay:CDPower:CDOMain:SPAN:STOP");
            // The two composite-boundary settings use the calculation subsystem, while chip power
            // composite sits under the display node.
            SetScpiCommand(_codeDomainComposite, ":CALCulate:CDPower:SBOundary:COMPosite");
            SetScpiCommand(_codeDomainCompositeSymbolRate, ":CALCulate:CDPower:SBOundary:SRATe");
            SetScpiCommand(_chipPowerComposite, ":DISPlay:CDPower:CPOWer[:STATe]");
        }

        /// <summary>
        /// Walks every view/window cell and binds the scale parameters of the trace named there. A
        /// symbol-trace cell binds all eight X and Y paths. Otherwise a code-domain cell binds only
        /// Y reference level and per-division, and a cell that is NONE in both tables binds
        /// nothing. Each name becomes a key by prepending the scale prefixes, so it must be a trace
        /// with those entries in _parameterTable.
        /// </summary>
        private void SetViewWindowSCPI(string[,] winTableSymbol, string[,] winTableCodeDomain)
        {
            string windowScpiString, viewScpiString, viewScpiText, windowScpiText, scpiObjText;
            string winNameTemp;
            string XRefKeyText, XPDivKeyText, XRPosKeyText, XAutoKeyText, YRefKeyText, YPDivKeyText, YRPosKeyText, YAutoKeyText;
            string XRefScpiFullText, XPDivScpiFullText, XRPosScpiFullText, XAutoScpiFullText, YRefScpiFullText, YPDivScpiFullText, YRPosScpiFullText, YAutoScpiFullText;

            // Row i maps to view i+1 and column j to window j+1, so both tables need at least six
            // rows and four columns.
            for (int i = 0; i < MAX_NUM_OF_VIEWS; i++)
            {
                viewScpiText = (i + 1).ToString();
                viewScpiString = ViewScpiText + viewScpiText;
                for (int j = 0; j < MAX_NUM_OF_WINDOWS; j++)
                {
                    windowScpiText = (j + 1).ToString();
                    windowScpiString = WindowScpiText + windowScpiText;
                    // For i = 2, j = 0 this yields ":DISPlay:CDPower:VIEW3:WINDow1". The suffixes
                    // below extend it to, for example,
                    // ":DISPlay:CDPower:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel".
                    scpiObjText = DispScpiText + viewScpiString + windowScpiString;
                    // Cells are compared against the literal "NONE", so the tables' empty-cell
                    // constant must hold exactly that text for a cell to count as empty. The
                    // symbol table is tested first, which gives it precedence for the cell.
                    if (winTableSymbol[i, j] != "NONE")
                    {
                        // One full path per axis setting for this cell, built in the same order as
                        // the keys below so each path meets its matching key.
                        XRefScpiFullText = scpiObjText + XRefScpiText;
                        XPDivScpiFullText = scpiObjText + XPDivScpiText;
                        XRPosScpiFullText = scpiObjText + XRPosScpiText;
                        XAutoScpiFullText = scpiObjText + XAutoScpiText;
                        YRefScpiFullText = scpiObjText + YRefScpiText;
                        YPDivScpiFullText = scpiObjText + YPDivScpiText;
                        YRPosScpiFullText = scpiObjText + YRPosScpiText;
                        YAutoScpiFullText = scpiObjText + YAutoScpiText;

                        // For view 3, window 1 of WinTableSymbol this is MagErrorInSymbol.
                        // XRefKeyText then becomes XScaleRef + MagErrorInSymbol, the key of
                        // _xScaleRefMagError.
                        winNameTemp = winTableSymbol[i, j];
                        XRefKeyText = DisplayNameStrings.XScaleRef + winNameTemp;
                        XPDivKeyText = DisplayNameStrings.XScaleDiv + winNameTemp;
                        XRPosKeyText = DisplayNameStrings.XScaleRefPos + winNameTemp;
                        XAutoKeyText = DisplayNameStrings.XScaleAuto + winNameTemp;
                        YRefKeyText = DisplayNameStrings.YScaleRef + winNameTemp;
                        YPDivKeyText = DisplayNameStrings.YScaleDiv + winNameTemp;
                        YRPosKeyText = DisplayNameStrings.YScaleRefPos + winNameTemp;
                        YAutoKeyText = DisplayNameStrings.YScaleAuto + winNameTemp;

                        // A key absent from the table gives null from the Hashtable and again from
                        // the as cast, and that null is what SetScpiCommand receives.
                        SetScpiCommand(_parameterTable[XRefKeyText] as IParameter, XRefScpiFullText);
                        SetScpiCommand(_parameterTable[XPDivKeyText] as IParameter, XPDivScpiFullText);
                        SetScpiCommand(_parameterTable[XRPosKeyText] as IParameter, XRPosScpiFullText);
                        SetScpiCommand(_parameterTable[XAutoKeyText] as IParameter, XAutoScpiFullText);
                        SetScpiCommand(_parameterTable[YRefKeyText] as IParameter, YRefScpiFullText);
                        SetScpiCommand(_parameterTable[YPDivKeyText] as IParameter, YPDivScpiFullText);
                        SetScpiCommand(_parameterTable[YRPosKeyText] as IParameter, YRPosScpiFullText);
                        SetScpiCommand(_parameterTable[YAutoKeyText] as IParameter, YAutoScpiFullText);
                    }
                    else if (winTableCodeDomain[i, j] != "NONE")
                    {
                        // Code-domain cells build only the two Y paths, since no X,
                        // reference-position or auto entries exist for these traces.
                        YRefScpiFullText = scpiObjText + YRefScpiText;
                        YPDivScpiFullText = scpiObjText + YPDivScpiText;

                        // For view 2, window 2 of the Win32 table this is CodeDomainError. It
                        // binds _yScaleRefCodeDomainError to
                        // ":DISPlay:CDPower:VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel".
                        winNameTemp = winTableCodeDomain[i, j];
                        YRefKeyText = DisplayNameStrings.YScaleRef + winNameTemp;
                        YPDivKeyText = DisplayNameStrings.YScaleDiv + winNameTemp;

                        SetScpiCommand(_parameterTable[YRefKeyText] as IParameter, YRefScpiFullText);
                        SetScpiCommand(_parameterTable[YPDivKeyText] as IParameter, YPDivScpiFullText);
                    }
                }
            }
        }

        /// <summary>
        /// Binds paths of the form ":DISPlay:CDPower:WINDow&lt;n&gt;" plus a trace suffix, with no
        /// view node, for the windows listed by GetWindowScpiCreationInfos. It runs only for the
        /// WPF presentation, after SetViewWindowSCPI, so the listed traces' parameters get both
        /// per-view and per-window paths passed to SetScpiCommand.
        /// </summary>
        private void SetupWindowScpisWpf()
        {
            // A fresh array of window descriptions is built on each call.
            var windowInfos = GetWindowScpiCreationInfos();
            foreach (var info in windowInfos)
            {
                int windowIndex = info.Index;
                // The root is written as literal text rather than from DispScpiText and
                // WindowScpiText; index 4 gives ":DISPlay:CDPower:WINDow4".
                string baseNodeText = ":DISPlay:CDPower:WINDow" + windowIndex;
                string paramKeySuffix = info.WindowKey;

                // Windows 2, 7, 9 and 10 carry no pairs and bind nothing here.
                if (info.WindowParamKeyAndScpiTextPairs != null)
                {
                    // Each pair becomes a key and a path. For window 4 with MagErrorInSymbol, the
                    // XScaleRef pair gives key XScaleRef + MagErrorInSymbol and path
                    // ":DISPlay:CDPower:WINDow4:TRACe:X[:SCALe]:RLEVel". ToList forces the lazy
                    // Select before ForEach runs the bindings.
                    info.WindowParamKeyAndScpiTextPairs
                        .Select(kvp => new
                        {
                            ParamKey = kvp.ParamKeyBase + paramKeySuffix,
                            ScpiText = baseNodeText + kvp.ScpiTextBase
                        })
                        .ToList()
                        .ForEach(a => SetScpiCommand(_parameterTable[a.ParamKey] as IParameter, a.ScpiText));
                }
            }
        }

        /// <summary>
        /// Lists the ten WPF windows in order, with window numbers 1 to 10, trace names and the
        /// pairs to bind. Symbol windows get all eight X and Y pairs, code-domain windows the two Y
        /// pairs, and the metrics, polar and bit windows none. SetupWindowScpisWpf and
        /// GetWindowKeyAndIndexMapping both call this method, so they share one numbering.
        /// </summary>
        private static WindowScpiCreationInfo[] GetWindowScpiCreationInfos()
        {
            // Pairs are listed in the same order as the key and path pairs built in
            // SetViewWindowSCPI.
            WindowParamKeyAndScpiTextPair[] winSymbolParams =
                new WindowParamKeyAndScpiTextPair[]
                {
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.XScaleRef, XRefScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.XScaleDiv, XPDivScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.XScaleRefPos, XRPosScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.XScaleAuto, XAutoScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.YScaleRef, YRefScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.YScaleDiv, YPDivScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.YScaleRefPos, YRPosScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.YScaleAuto, YAutoScpiText)
                };

            // Only Y reference-level and per-division pairs, matching the two parameters each
            // code-domain trace has.
            WindowParamKeyAndScpiTextPair[] codeDomainPowWinParams =
                new WindowParamKeyAndScpiTextPair[]
                {
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.YScaleRef, YRefScpiText),
                    new WindowParamKeyAndScpiTextPair(DisplayNameStrings.YScaleDiv, YPDivScpiText)
                };

            // Among the power traces only SymbolPower1 and CodeDomainPower1 appear, so the other
            // power traces get no window-numbered path. The literal keys of windows 2, 7, 9 and 10
            // serve only as dictionary keys and are never used for a parameter lookup.
            WindowScpiCreationInfo[] info =
                new WindowScpiCreationInfo[]
                {
                    new WindowScpiCreationInfo(1, DisplayNameStrings.CodeDomainPower1, codeDomainPowWinParams),
                    new WindowScpiCreationInfo(2, "CodeDomainPowerMetrics", null),
                    new WindowScpiCreationInfo(3, DisplayNameStrings.CodeDomainError, codeDomainPowWinParams),
                    new WindowScpiCreationInfo(4, DisplayNameStrings.MagErrorInSymbol, winSymbolParams),
                    new WindowScpiCreationInfo(5, DisplayNameStrings.PhaseErrorInSymbol, winSymbolParams),
                    new WindowScpiCreationInfo(6, DisplayNameStrings.EvmInSymbol, winSymbolParams),
                    new WindowScpiCreationInfo(7, "IQErrorMetrics", null),
                    new WindowScpiCreationInfo(8, DisplayNameStrings.SymbolPower1, winSymbolParams),
                    new WindowScpiCreationInfo(9, "Polar", null),
                    new WindowScpiCreationInfo(10, "DemodBits", null)
                };

            return info;
        }

        /// <summary>
        /// Maps each WPF window's trace name to its window number, e.g. MagErrorInSymbol to 4.
        /// Windows with no bound parameters are included too, such as "Polar" to 9.
        /// </summary>
        public static IDictionary<string, int> GetWindowKeyAndIndexMapping()
        {
            var info = GetWindowScpiCreationInfos();

            // ToDictionary throws ArgumentException on a repeated key, so every WindowKey in the
            // list must stay distinct.
            return info.ToDictionary(
                i => i.WindowKey,
                i => i.Index);
        }

        /// <summary>
        /// Sets the save/recall type of the scale parameters named in the Win32 tables, plus
        /// code-span start and stop and the three composite settings. It reads WinTableSymbol and
        /// WinTableCodeDomain directly, whatever the presentation. Together they name all six
        /// symbol traces and all five code-domain traces, so every scale parameter in
        /// _parameterTable is covered. The view switch parameters and the code-span expand flag
        /// keep their save/recall type.
        /// </summary>
        public void ConnectRecall()
        {
            string winNameTemp;
            string XRefKeyText, XPDivKeyText, XRPosKeyText, XAutoKeyText, YRefKeyText, YPDivKeyText, YRPosKeyText, YAutoKeyText;

            // Value written to each SaveRecallType assignment below.
            int NoRecall = 22;

            // Same row/column walk and symbol-first precedence as SetViewWindowSCPI, so the
            // occupied cells select the same parameters in both methods.
            for (int i = 0; i < MAX_NUM_OF_VIEWS; i++)
            {
                for (int j = 0; j < MAX_NUM_OF_WINDOWS; j++)
                {
                    // Compared against the literal "NONE", exactly as in SetViewWindowSCPI.
                    if (WinTableSymbol[i, j] != "NONE")
                    {
                        // Each of the eight keys below is looked up and cast twice with as. A
                        // missing key, or a parameter that is not an ISetting, turns into null,
                        // and the assignment then throws NullReferenceException during
                        // construction.
                        winNameTemp = WinTableSymbol[i, j];
                        XRefKeyText = DisplayNameStrings.XScaleRef + winNameTemp;
                        XPDivKeyText = DisplayNameStrings.XScaleDiv + winNameTemp;
                        XRPosKeyText = DisplayNameStrings.XScaleRefPos + winNameTemp;
                        XAutoKeyText = DisplayNameStrings.XScaleAuto + winNameTemp;
                        YRefKeyText = DisplayNameStrings.YScaleRef + winNameTemp;
                        YPDivKeyText = DisplayNameStrings.YScaleDiv + winNameTemp;
                        YRPosKeyText = DisplayNameStrings.YScaleRefPos + winNameTemp;
                        YAutoKeyText = DisplayNameStrings.YScaleAuto + winNameTemp;

                        ((_parameterTable[XRefKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[XPDivKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[XRPosKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[XAutoKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[YRefKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[YPDivKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[YRPosKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[YAutoKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                    }

                    else if (WinTableCodeDomain[i, j] != "NONE")
                    {
                        // Code-domain traces have only Y reference and per-division entries, so
                        // only those two are marked.
                        winNameTemp = WinTableCodeDomain[i, j];
                        YRefKeyText = DisplayNameStrings.YScaleRef + winNameTemp;
                        // After the loops, code-span start and stop and the three composite
                        // settings are marked through their fields, using the same double cast and
                        // the same null behavior.
                        YPDivKeyText = DisplayNameStrings.YScaleDiv + winNameTemp;

                        ((_parameterTable[YRefKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                        ((_parameterTable[YPDivKeyText] as IParameter) as ISetting).SaveRecallType = NoRecall;
                    }
                }
            }

            ((_codeSpanStartCodeNumber as IParameter) as ISetting).SaveRecallType = NoRecall;
            ((_codeSpanStopCodeNumber as IParameter) as ISetting).SaveRecallType = NoRecall;

            ((_codeDomainComposite as IParameter) as ISetting).SaveRecallType = NoRecall;
            ((_codeDomainCompositeSymbolRate as IParameter) as ISetting).SaveRecallType = NoRecall;
            ((_chipPowerComposite as IParameter) as ISetting).SaveRecallType = NoRecall;
        }
    }
}
