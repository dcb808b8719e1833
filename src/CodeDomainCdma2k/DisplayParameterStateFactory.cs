/*
 * Builds the display-scale, code-span, marker and view-selection parameters for the code domain
 * measurement. It gives them limits, defaults, formats and step sizes, and ties each one to a SCPI
 * command path and a state-only save/recall type. The constructor runs a fixed pipeline: allocate
 * the parameter objects, build the shared scale/div step provider, fill in their properties, index
 * them by key in a Hashtable, then walk two 5-by-4 view/window tables to compose SCPI paths and
 * set save/recall types. The link between these steps is string keys: an axis prefix plus a trace
 * name read from a table cell must reproduce the Key under which the parameter was stored.
 */
using System;
using System.Collections;	// for 'Hashtable'
using System.ComponentModel;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

// Instantiate this namespace so that we do not have to use 'BriroDor' as a prefix...
using BriroDor;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Instrument;
using BriroDor.Measurements;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    /// <summary>
    /// This class configures the data objects of CodeDomain measurement by setting
    /// their properties and connecting them to their SCPI commands.
    /// It will also register all of the data objects of the CodeDomain
    /// measurement for save and recall.
    /// </summary>
    [DesignerCategory("")]  // Prevent from appearing in Toolbox.
    public class DisplayParameterStateFactory : StateFactoryBase {
        #region Constants
        /// <summary>
        /// Row count of both trace-name tables and the bound of the outer loop in ConnectScpi and
        /// ConnectRecall. View numbers in the composed SCPI paths run from 1 to this value. The
        /// tables are declared with these constants as dimensions, so C# rejects at compile time an
        /// initializer whose row count differs. Changing this value therefore means adding or
        /// removing table rows as well.
        /// </summary>
        public const int MAX_NUM_OF_VIEWS = 5;
        /// <summary>
        /// Column count of both tables and the bound of the inner loop, so window numbers in the
        /// paths run from 1 to 4. In both tables the fourth column of every row holds NONE, so with
        /// the current contents no parameter is bound to a WINDow4 path.
        /// </summary>
        public const int MAX_NUM_OF_WINDOWS = 4;
        #endregion
        #region Data Members
        /// <summary>
        /// Root of every display SCPI path composed in ConnectScpi. These fragments are public and
        /// writable, and ConnectScpi reads them when it runs. The call made from the constructor
        /// uses the values given here; changing a field afterwards affects only a later explicit
        /// call of ConnectScpi.
        /// </summary>
        public string DispScpiText   = ":DISPlay:CDPower";
        /// <summary>
        /// Prefix for the two calculate-subsystem commands, code order and base code length. Unlike
        /// the display commands, these carry no view or window number.
        /// </summary>
        public string CalcScpiText   = ":CALCulate:CDPower";
        /// <summary>
        /// ViewScpiText and WindowScpiText are each followed by a 1-based index in ConnectScpi. For
        /// example, view index 2 and window index 0 give ":VIEW3" and ":WINDow1".
        /// </summary>
        public string ViewScpiText   = ":VIEW";
        public string WindowScpiText = ":WINDow";
        /// <summary>
        /// X-axis suffixes. ConnectScpi appends them only for cells of the symbol table; code
        /// domain cells receive none of these four. The text, including the bracketed optional
        /// node, is concatenated unchanged.
        /// </summary>
        public string XRefScpiText   = ":TRACe:X[:SCALe]:RLEVel"; 
        public string XPDivScpiText  = ":TRACe:X[:SCALe]:PDIVision"; 
        public string XRPosScpiText  = ":TRACe:X[:SCALe]:RPOSition"; 
        public string XAutoScpiText  = ":TRACe:X[:SCALe]:COUPle"; 
        /// <summary>
        /// Y-axis suffixes. Symbol-table cells get all four. Code-domain cells get only the
        /// reference level and per-division ones, so code domain traces have no per-window
        /// reference position or couple command.
        /// </summary>
        public string YRefScpiText   = ":TRACe:Y[:SCALe]:RLEVel";
        public string YPDivScpiText  = ":TRACe:Y[:SCALe]:PDIVision"; 
        public string YRPosScpiText  = ":TRACe:Y[:SCALe]:RPOSition";
        public string YAutoScpiText  = ":TRACe:Y[:SCALe]:COUPle";  
        /// <summary>
        /// Sixty ascending values, six per decade in the pattern 1, 1.5, 2, 3, 5, 7.5, running from
        /// 0.001 to 7.5e6. CreateStepProvider wraps them in an ExplicitSequence for the shared Y
        /// scale/div step provider. The list is far wider than any one parameter's limits: for the
        /// magnitude error Y scale (0.1 to 50), only the 17 entries from 0.1 through 50 lie inside
        /// the range. readonly fixes the array reference, not its elements, so entries can still be
        /// assigned.
        /// </summary>
        public readonly double[] scalePerDivTable = new double[]{0.001, 0.0015, 0.002, 0.003, 0.005, 0.0075, 0.01, 0.015, 0.02, 0.03, 0.05, 0.075, 0.1, 0.15, 0.2, 0.3, 0.5, 0.75, 1d, 1.5, 2d, 3d, 5d, 7.5, 10d, 15d, 20d, 30d, 50d, 75d, 100d, 150d, 200d, 300d, 500d, 750d, 1000d, 1500d, 2000d, 3000d, 5000d, 7500d, 10000d, 15000d, 20000d, 30000d, 50000d, 75000d, 100000d, 150000d, 200000d, 300000d, 500000d, 750000d, 1e+006, 1.5e+006, 2e+006, 3e+006, 5e+006, 7.5e+006};    
        /// <summary>
        /// Maps (view index, window index) to a code domain trace name, or NONE. Named cells are
        /// view 1 window 1, view 2 windows 1 and 2, view 4 window 1 and view 5 window 1; view 3 has
        /// none. Both Connect methods consult this table only when the symbol table holds NONE at
        /// the same position. No position is non-NONE in both tables, so that precedence decides
        /// nothing with the current contents.
        /// </summary>
        private readonly string[,] WinTableCodeDomain = new string[MAX_NUM_OF_VIEWS, MAX_NUM_OF_WINDOWS] { {DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.CodeDomainPower2, DisplayNameStrings.CodeDomainError, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.CodeDomainPower3, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.CodeDomainPower4, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE}   
                                                                                                         };
        /// <summary>
        /// Same shape for symbol-domain traces. View 3 windows 1 to 3 hold magnitude error, phase
        /// error and EVM, and views 4 and 5 hold a symbol power trace in window 2. Each trace name
        /// appears in exactly one cell of either table, so every axis parameter receives exactly
        /// one SCPI path. A name placed in two cells would hand the same parameter object two
        /// different paths.
        /// </summary>
        private readonly string[,] WinTableSymbol     = new string[MAX_NUM_OF_VIEWS, MAX_NUM_OF_WINDOWS] { {DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.MagErrorInSymbol, DisplayNameStrings.PhaseErrorInSymbol, DisplayNameStrings.EvmInSymbol, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.NONE, DisplayNameStrings.SymbolPower1, DisplayNameStrings.NONE, DisplayNameStrings.NONE},
                                                                                                           {DisplayNameStrings.NONE, DisplayNameStrings.SymbolPower2, DisplayNameStrings.NONE, DisplayNameStrings.NONE}   
                                                                                                         };
        /// <summary>
        /// Lookup from key string (axis prefix plus trace name, or a single name) to parameter
        /// object. InitParameterTable fills it, and ConnectScpi and ConnectRecall read it through
        /// casts to IParameter. A Hashtable returns null for a key it lacks. So a trace name in a
        /// window table with no matching entry yields a null parameter, and ConnectRecall then
        /// throws NullReferenceException when setting its SaveRecallType.
        /// </summary>
        private Hashtable _parameter = new Hashtable();

        #region State Variables
        // StateFactory Step Provider
        private Keysight.Ccl.Api.UI.ExplicitSequenceProvider _stepProviderScalePerDiv;

        /// <summary>
        /// Per-division Y scale for the five symbol-domain traces. These five and the five code
        /// domain per-division fields all receive the same step provider object in
        /// InitializeDataObjects.
        /// </summary>
        private IDoubleParameter _yScaleDivMagError; 
        private IDoubleParameter _yScaleDivPhaseError; 
        private IDoubleParameter _yScaleDivSymbolEvm; 
        private IDoubleParameter _yScaleDivSymbolPower1; 
        private IDoubleParameter _yScaleDivSymbolPower2; 
        private IDoubleParameter _yScaleRefMagError;
        private IDoubleParameter _yScaleRefPhaseError;
        private IDoubleParameter _yScaleRefSymbolEvm;
        private IDoubleParameter _yScaleRefSymbolPower1;
        private IDoubleParameter _yScaleRefSymbolPower2;       
        /// <summary>
        /// Enum-valued Y reference positions. Every one starts at Center except the EVM trace,
        /// which starts at Bottom.
        /// </summary>
        private IEnumParameter  _yScaleRefPosMagError;
        private IEnumParameter  _yScaleRefPosPhaseError;
        private IEnumParameter  _yScaleRefPosSymbolEvm;
        private IEnumParameter  _yScaleRefPosSymbolPower1;
        private IEnumParameter  _yScaleRefPosSymbolPower2;
        /// <summary>
        /// Y auto-couple flags, one per symbol trace. All start true, and ConnectScpi binds each to
        /// the COUPle path of its trace's window.
        /// </summary>
        private IBooleanParameter _yScaleAutoMagError;
        private IBooleanParameter _yScaleAutoPhaseError;
        private IBooleanParameter _yScaleAutoSymbolEvm;
        private IBooleanParameter _yScaleAutoSymbolPower1;
        private IBooleanParameter _yScaleAutoSymbolPower2;

        /// <summary>
        /// Code domain traces carry only per-division and reference-level Y settings. This matches
        /// the two Y commands that ConnectScpi composes for code domain cells.
        /// </summary>
        private IDoubleParameter  _yScaleDivCodeDomainPower1;        
        private IDoubleParameter  _yScaleDivCodeDomainPower2;    
        private IDoubleParameter  _yScaleDivCodeDomainPower3;    
        private IDoubleParameter  _yScaleDivCodeDomainPower4;    
        private IDoubleParameter  _yScaleDivCodeDomainError;        
        private IDoubleParameter  _yScaleRefCodeDomainPower1;
        private IDoubleParameter  _yScaleRefCodeDomainPower2;
        private IDoubleParameter  _yScaleRefCodeDomainPower3;
        private IDoubleParameter  _yScaleRefCodeDomainPower4;
        private IDoubleParameter  _yScaleRefCodeDomainError;

        /// <summary>
        /// X-axis settings exist only for the five symbol traces and mirror their Y set:
        /// per-division, reference level, reference position and couple. The loops reach them only
        /// through symbol-table cells.
        /// </summary>
        private IDoubleParameter _xScaleDivMagError; 
        private IDoubleParameter _xScaleDivPhaseError; 
        private IDoubleParameter _xScaleDivSymbolEvm; 
        private IDoubleParameter _xScaleDivSymbolPower1; 
        private IDoubleParameter _xScaleDivSymbolPower2; 
        private IDoubleParameter _xScaleRefMagError;
        private IDoubleParameter _xScaleRefPhaseError;
        private IDoubleParameter _xScaleRefSymbolEvm;
        private IDoubleParameter _xScaleRefSymbolPower1;
        private IDoubleParameter _xScaleRefSymbolPower2;       
        private IEnumParameter   _xScaleRefPosMagError;
        private IEnumParameter   _xScaleRefPosPhaseError;
        private IEnumParameter   _xScaleRefPosSymbolEvm;
        private IEnumParameter   _xScaleRefPosSymbolPower1;
        private IEnumParameter   _xScaleRefPosSymbolPower2;
        private IBooleanParameter _xScaleAutoMagError;
        private IBooleanParameter _xScaleAutoPhaseError;
        private IBooleanParameter _xScaleAutoSymbolEvm;
        private IBooleanParameter _xScaleAutoSymbolPower1;
        private IBooleanParameter _xScaleAutoSymbolPower2;
        //Code domain view
        private IIntParameter     _codeSpanStartCodeNumber;
        /// <summary>
        /// Start and stop are each pinned by equal minimum and maximum values (0 and 63) in
        /// InitializeDataObjects. The code span therefore stays fixed unless those limits are
        /// changed.
        /// </summary>
        private IIntParameter     _codeSpanStopCodeNumber;
        private IBooleanParameter _chipPowerComposite;
        private IEnumParameter    _codeOrder;
        private IIntParameter     _baseCodeLength;
        /// <summary>
        /// Enum counterpart of _baseCodeLength, typed by BaseCodeLengthType. It is entered in
        /// _parameter and marked state-only in ConnectRecall, but ConnectScpi assigns it no command
        /// path.
        /// </summary>
        private IEnumParameter    _baseCodeLengthFP;
        //Marer setting
        private IBooleanParameter _consolidatedMarker;
        //Display setting
        private IEnumParameter _viewSwitch;
        /// <summary>
        /// Numeric companion of _viewSwitch, limited to 1 through the number of ViewSelect names.
        /// Neither view-switch field goes into _parameter; both get their command and save/recall
        /// type directly in InitializeDataObjects.
        /// </summary>
        private IIntParameter _viewSwitchNum;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Runs six configuration steps, each depending on the ones before it; name is passed to
        /// StateFactoryBase. C# runs instance field initializers, including the two tables and the
        /// Hashtable, before the base constructor. So all of them exist when this body starts.
        /// </summary>
        public DisplayParameterStateFactory(string name) : base(name) {
            // Must come first. Every later step dereferences the parameter fields, which stay null
            // until they are allocated here, so moving this call down would cause
            // NullReferenceException.
            CreateDataObjects();
            // Builds _stepProviderScalePerDiv from scalePerDivTable. It must run before
            // InitializeDataObjects, which hands this field's current value to all ten Y scale/div
            // parameters. If it ran later, those parameters would be given null as their
            // StepProvider.
            CreateStepProvider();
            // Sets limits, defaults, keys, formats and step providers. Each Key set there is the
            // same prefix-plus-name concatenation that InitParameterTable stores under and that
            // the Connect methods rebuild. Editing the spelling on one side only breaks the
            // lookups.
            InitializeDataObjects();
            // Must run before both Connect calls, which find the axis parameters only through
            // _parameter. With the table still empty, every lookup would return null.
            InitParameterTable();
            // Composes view- and window-specific paths for the 50 axis parameters from the two
            // trace tables. It then binds the six view-independent code domain and marker
            // commands.
            ConnectScpi();
            // Walks the same table cells to mark the same parameters state-only for save/recall.
            // It also marks the code span, code order, both base code length fields and the
            // consolidated marker.
            ConnectRecall();
        }

        #endregion        

        #region Configuring State 

        /// <summary>
        /// Allocates one CCL parameter object per field, choosing the concrete class that matches
        /// the field's interface: DoubleParameter, IntParameter, BooleanParameter, or EnumParameter
        /// closed over the enum that holds its values. No property is set here; defaults, limits,
        /// keys and formats all come from InitializeDataObjects.
        /// </summary>
        private void CreateDataObjects() {
            //  Display setup data objects in code domain window

            // Y scale per division
            _yScaleDivMagError   = new DoubleParameter();
            _yScaleDivPhaseError = new DoubleParameter();
            _yScaleDivSymbolEvm  = new DoubleParameter();
            _yScaleDivSymbolPower1 = new DoubleParameter();            
            _yScaleDivSymbolPower2 = new DoubleParameter();            
                        
            // Y axis scale reference level
            _yScaleRefMagError   = new DoubleParameter();
            _yScaleRefPhaseError = new DoubleParameter();
            _yScaleRefSymbolEvm  = new DoubleParameter();
            _yScaleRefSymbolPower1 = new DoubleParameter(); 
            _yScaleRefSymbolPower2 = new DoubleParameter();
     
            // Y axis scale reference position
            _yScaleRefPosMagError   = new EnumParameter<YRefPosition>();
            _yScaleRefPosPhaseError = new EnumParameter<YRefPosition>();
            _yScaleRefPosSymbolEvm  = new EnumParameter<YRefPosition>();
            _yScaleRefPosSymbolPower1 = new EnumParameter<YRefPosition>();            
            _yScaleRefPosSymbolPower2 = new EnumParameter<YRefPosition>();
                     
            // Y axis scale auto couple
             _yScaleAutoMagError      = new BooleanParameter();
             _yScaleAutoPhaseError    = new BooleanParameter();
             _yScaleAutoSymbolEvm     = new BooleanParameter();
             _yScaleAutoSymbolPower1  = new BooleanParameter();
             _yScaleAutoSymbolPower2  = new BooleanParameter();

             // Y scale per division for code domain view 
             _yScaleDivCodeDomainPower1 = new DoubleParameter();
             _yScaleDivCodeDomainPower2 = new DoubleParameter();
             _yScaleDivCodeDomainPower3 = new DoubleParameter();
             _yScaleDivCodeDomainPower4 = new DoubleParameter();
             _yScaleDivCodeDomainError  = new DoubleParameter();
                        
             // Y axis scale reference level for code domain view
             _yScaleRefCodeDomainPower1 = new DoubleParameter();
             _yScaleRefCodeDomainPower2 = new DoubleParameter();
             _yScaleRefCodeDomainPower3 = new DoubleParameter();
             _yScaleRefCodeDomainPower4 = new DoubleParameter();
             _yScaleRefCodeDomainError = new DoubleParameter();
 
            // X scale divivsion
            _xScaleDivMagError  = new DoubleParameter();
            _xScaleDivPhaseError = new DoubleParameter();
            _xScaleDivSymbolEvm = new DoubleParameter();
            _xScaleDivSymbolPower1 = new DoubleParameter();            
            _xScaleDivSymbolPower2 = new DoubleParameter();            

            // X scale reference level 
            _xScaleRefMagError  = new DoubleParameter();
            _xScaleRefPhaseError = new DoubleParameter();
            _xScaleRefSymbolEvm = new DoubleParameter();
            _xScaleRefSymbolPower1 = new DoubleParameter(); 
            _xScaleRefSymbolPower2 = new DoubleParameter();

            // X scale reference position
            _xScaleRefPosMagError  = new EnumParameter<XRefPosition>();
            _xScaleRefPosPhaseError = new EnumParameter<XRefPosition>();
            _xScaleRefPosSymbolEvm = new EnumParameter<XRefPosition>();
            _xScaleRefPosSymbolPower1 = new EnumParameter<XRefPosition>();            
            _xScaleRefPosSymbolPower2 = new EnumParameter<XRefPosition>();

            // X scale auto 
            _xScaleAutoMagError   = new BooleanParameter();
            _xScaleAutoPhaseError = new BooleanParameter();
            _xScaleAutoSymbolEvm  = new BooleanParameter();
            _xScaleAutoSymbolPower1 = new BooleanParameter();            
            _xScaleAutoSymbolPower2 = new BooleanParameter();

            // Code domain view of display win
            _codeSpanStartCodeNumber = new IntParameter();
            _codeSpanStopCodeNumber  = new IntParameter();      
            _chipPowerComposite  = new BooleanParameter();
            // Code order takes its values from CodeOrderType. The FP base code length below takes
            // its values from BaseCodeLengthType.
            _codeOrder = new EnumParameter<CodeOrderType>();	           
            _baseCodeLength = new IntParameter();	

            _baseCodeLengthFP = new EnumParameter<BaseCodeLengthType>();	

            // consolidaded marker location
            _consolidatedMarker = new BooleanParameter();

            // Window Layout view 
            _viewSwitch = new EnumParameter<ViewSelect>();
            // The numeric view selection is a plain integer whose limits are set from the
            // ViewSelect name count during initialization.
            _viewSwitchNum = new IntParameter();
        }
        
        /// <summary>
        /// Creates the Step Provider objects. Not to be confused with the IStep type of
        /// objects that appear on the left sidebar.  This StepProvider is for the StateFactory.
        /// </summary>
        private void CreateStepProvider() {
            // Create the ExplicitSequence for Scale/Div
            ExplicitSequence stepTable = new ExplicitSequence(scalePerDivTable);

            //Create StepProvider from ExplicitSequence. This is the step provider for the StateFactory.
            _stepProviderScalePerDiv = new ExplicitSequenceProvider(stepTable);
        }

        /// <summary>
        /// Initialize the data objects, overriding the default CCL property values.
        /// This is the place when one might want to assign RpgProviders, DisplayNames, etc. for
        /// a StateFactory data object.
        /// </summary>
        private void InitializeDataObjects() {
            // Y axis scale per division : Meas Configure
            {            
                // Default and initial value are written as two separate literals with the same
                // number. A change of default therefore needs both lines edited. The X scale/div
                // blocks instead copy DefaultValue into Value.
                _yScaleDivMagError.DefaultValue = 0.2; 
                _yScaleDivMagError.DisabledErrorMessage = "";
                _yScaleDivMagError.EntryQuantizer = null;
                // Read as a .NET composite format, {0:F3} writes three decimals, so the default
                // 0.2 prints as 0.200. All Y settings in this method use F3, while the X settings
                // use F5.
                _yScaleDivMagError.FormatString = "{0:F3}";
                _yScaleDivMagError.FormattedValue = "1.50 ";
                // Limits 0.1 to 50. Of the 60 shared table values, the 17 from 0.1 up to 50 fall
                // within them.
                _yScaleDivMagError.MaxValue = 50d;
                _yScaleDivMagError.MinValue = 0.1;
                // This Key must equal the string InitParameterTable stores under and ConnectScpi
                // rebuilds: YScaleDiv followed by the MagErrorInSymbol name taken from view 3,
                // window 1 of WinTableSymbol. Any mismatch makes that lookup return null.
                _yScaleDivMagError.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol;
                _yScaleDivMagError.RpgTicksPerRevolution = 1;
                _yScaleDivMagError.Value = 0.2;
                _yScaleDivMagError.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivMagError.DisplayName = "Y Scale/Div";
                // Every Y scale/div parameter gets this same provider object, built from the
                // 60-value table. RpgProvider is a separate ConstantStepProvider(0.01) created per
                // parameter.
                _yScaleDivMagError.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivMagError.RpgProvider = new ConstantStepProvider(0.01);
                // Unit suffixes differ per trace: % for magnitude error and EVM, ° for phase
                // error, and dB or dBm for the power traces.
                _yScaleDivMagError.FormattedValueSuffix = "%";

                _yScaleDivPhaseError.DefaultValue = 0.1; 
                _yScaleDivPhaseError.DisabledErrorMessage = "";
                _yScaleDivPhaseError.EntryQuantizer = null;
                _yScaleDivPhaseError.FormatString = "{0:F3}";
                _yScaleDivPhaseError.FormattedValue = "1.000 ";
                // Phase error allows a much wider per-division range, 0.01 to 360. Its default of
                // 0.1 is ten times the minimum and prints as 0.100 under F3.
                _yScaleDivPhaseError.MaxValue = 360d;
                _yScaleDivPhaseError.MinValue = 0.01;
                _yScaleDivPhaseError.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol;
                _yScaleDivPhaseError.RpgTicksPerRevolution = 1;
                _yScaleDivPhaseError.Value = 0.1;
                _yScaleDivPhaseError.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivPhaseError.DisplayName = "Y Scale/Div";
                _yScaleDivPhaseError.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivPhaseError.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivPhaseError.FormattedValueSuffix = "°";

                // EVM shares magnitude error's 0.1 to 50 limits, but its default and initial value
                // of 0.1 sit exactly at MinValue.
                _yScaleDivSymbolEvm.DefaultValue = 0.1; 
                _yScaleDivSymbolEvm.DisabledErrorMessage = "";
                _yScaleDivSymbolEvm.EntryQuantizer = null;
                _yScaleDivSymbolEvm.FormatString = "{0:F3}";
                _yScaleDivSymbolEvm.FormattedValue = "1.000 ";
                _yScaleDivSymbolEvm.MaxValue = 50d;
                _yScaleDivSymbolEvm.MinValue = 0.1;
                _yScaleDivSymbolEvm.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol;
                _yScaleDivSymbolEvm.RpgTicksPerRevolution = 1;
                _yScaleDivSymbolEvm.Value = 0.1;
                _yScaleDivSymbolEvm.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivSymbolEvm.DisplayName = "Y Scale/Div";
                _yScaleDivSymbolEvm.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivSymbolEvm.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivSymbolEvm.FormattedValueSuffix = "%";

                // Symbol power defaults to 5 within 0.1 to 20. The 15 table values from 0.1
                // through 20 lie inside that range.
                _yScaleDivSymbolPower1.DefaultValue = 5d; 
                _yScaleDivSymbolPower1.DisabledErrorMessage = "";
                _yScaleDivSymbolPower1.EntryQuantizer = null;
                _yScaleDivSymbolPower1.FormatString = "{0:F3}";
                _yScaleDivSymbolPower1.FormattedValue = "1.50 ";
                _yScaleDivSymbolPower1.MaxValue = 20d;
                _yScaleDivSymbolPower1.MinValue = 0.1;
                _yScaleDivSymbolPower1.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1;
                _yScaleDivSymbolPower1.RpgTicksPerRevolution = 1;
                _yScaleDivSymbolPower1.Value = 5d;
                _yScaleDivSymbolPower1.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivSymbolPower1.DisplayName = "Y Scale/Div";
                _yScaleDivSymbolPower1.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivSymbolPower1.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivSymbolPower1.FormattedValueSuffix = "dB";

                _yScaleDivSymbolPower2.DefaultValue = 5d; 
                _yScaleDivSymbolPower2.DisabledErrorMessage = "";
                _yScaleDivSymbolPower2.EntryQuantizer = null;
                _yScaleDivSymbolPower2.FormatString = "{0:F3}";
                _yScaleDivSymbolPower2.FormattedValue = "1.50 ";
                _yScaleDivSymbolPower2.MaxValue = 20d;
                _yScaleDivSymbolPower2.MinValue = 0.1;
                _yScaleDivSymbolPower2.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2;
                _yScaleDivSymbolPower2.RpgTicksPerRevolution = 1;
                _yScaleDivSymbolPower2.Value = 5d;
                _yScaleDivSymbolPower2.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivSymbolPower2.DisplayName = "Y Scale/Div";
                _yScaleDivSymbolPower2.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivSymbolPower2.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivSymbolPower2.FormattedValueSuffix = "dB";                
            }

            // Y axis scale reference level : Meas Configure
            {
                // Y reference levels do not use the shared table. They step by a constant 0.5,
                // with a separate 0.01 RpgProvider, and magnitude error allows -500 to 500 around
                // a default of 0.
                _yScaleRefMagError.DefaultValue = 0d; 
                _yScaleRefMagError.DisabledErrorMessage = "";
                _yScaleRefMagError.EntryQuantizer = null;
                _yScaleRefMagError.FormatString = "{0:F3}";
                _yScaleRefMagError.FormattedValue = "0.00";
                _yScaleRefMagError.MaxValue = 500d;
                _yScaleRefMagError.MinValue = -500d;
                _yScaleRefMagError.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol;
                _yScaleRefMagError.RpgTicksPerRevolution = 1;
                _yScaleRefMagError.Value = 0d;
                _yScaleRefMagError.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefMagError.DisplayName = "Y Ref";
                // A constant step of 0.5 from the default 0 reaches the 500 limit after 1000
                // steps.
                _yScaleRefMagError.StepProvider = new ConstantStepProvider(0.5);
                _yScaleRefMagError.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleRefMagError.FormattedValueSuffix = "%";

                _yScaleRefPhaseError.DefaultValue = 0d; 
                _yScaleRefPhaseError.DisabledErrorMessage = "";
                _yScaleRefPhaseError.EntryQuantizer = null;
                _yScaleRefPhaseError.FormatString = "{0:F3}";
                _yScaleRefPhaseError.FormattedValue = "1.000 ";
                // Phase error reference is limited to -360 to 360, matching the degree suffix set
                // a few lines below.
                _yScaleRefPhaseError.MaxValue = 360d;
                _yScaleRefPhaseError.MinValue = -360d;
                _yScaleRefPhaseError.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol;
                _yScaleRefPhaseError.RpgTicksPerRevolution = 1;
                _yScaleRefPhaseError.Value = 0d;
                _yScaleRefPhaseError.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefPhaseError.DisplayName = "Y Ref";
                _yScaleRefPhaseError.StepProvider = new ConstantStepProvider(0.5);
                _yScaleRefPhaseError.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleRefPhaseError.FormattedValueSuffix = "°";
                
                // EVM reference uses the same symmetric ±500 limits as magnitude error.
                _yScaleRefSymbolEvm.DefaultValue = 0d; 
                _yScaleRefSymbolEvm.DisabledErrorMessage = "";
                _yScaleRefSymbolEvm.EntryQuantizer = null;
                _yScaleRefSymbolEvm.FormatString = "{0:F3}";
                _yScaleRefSymbolEvm.FormattedValue = "1.000 ";
                _yScaleRefSymbolEvm.MaxValue = 500d;
                _yScaleRefSymbolEvm.MinValue = -500d;
                _yScaleRefSymbolEvm.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol;
                _yScaleRefSymbolEvm.RpgTicksPerRevolution = 1;
                _yScaleRefSymbolEvm.Value = 0d;
                _yScaleRefSymbolEvm.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefSymbolEvm.DisplayName = "Y Ref";
                _yScaleRefSymbolEvm.StepProvider = new ConstantStepProvider(0.5);
                _yScaleRefSymbolEvm.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleRefSymbolEvm.FormattedValueSuffix = "%";

                _yScaleRefSymbolPower1.DefaultValue = 0d; 
                _yScaleRefSymbolPower1.DisabledErrorMessage = "";
                _yScaleRefSymbolPower1.EntryQuantizer = null;
                _yScaleRefSymbolPower1.FormatString = "{0:F3}";
                _yScaleRefSymbolPower1.FormattedValue = "1.000 ";
                // Both symbol power references are limited to ±250 and shown with a dBm suffix,
                // unlike the dB suffix of their per-division settings.
                _yScaleRefSymbolPower1.MaxValue = 250d;
                _yScaleRefSymbolPower1.MinValue = -250d;
                _yScaleRefSymbolPower1.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1;
                _yScaleRefSymbolPower1.RpgTicksPerRevolution = 1;
                _yScaleRefSymbolPower1.Value = 0d;
                _yScaleRefSymbolPower1.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefSymbolPower1.DisplayName = "Y Ref";
                _yScaleRefSymbolPower1.StepProvider = new ConstantStepProvider(0.5);
                _yScaleRefSymbolPower1.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleRefSymbolPower1.FormattedValueSuffix = "dBm";

                _yScaleRefSymbolPower2.DefaultValue = 0d; 
                _yScaleRefSymbolPower2.DisabledErrorMessage = "";
                _yScaleRefSymbolPower2.EntryQuantizer = null;
                _yScaleRefSymbolPower2.FormatString = "{0:F3}";
                _yScaleRefSymbolPower2.FormattedValue = "1.000 ";
                _yScaleRefSymbolPower2.MaxValue = 250d;
                _yScaleRefSymbolPower2.MinValue = -250d;
                _yScaleRefSymbolPower2.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2;
                _yScaleRefSymbolPower2.RpgTicksPerRevolution = 1;
                _yScaleRefSymbolPower2.Value = 0d;
                _yScaleRefSymbolPower2.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefSymbolPower2.DisplayName = "Y Ref";
                _yScaleRefSymbolPower2.StepProvider = new ConstantStepProvider(0.5);
                _yScaleRefSymbolPower2.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleRefSymbolPower2.FormattedValueSuffix = "dBm";
            }

            // Y axis scale reference position : Meas Configure
            {
                // Reference positions set only key, default, value and a few flags; no limits or
                // step providers apply to enum parameters here.
                _yScaleRefPosMagError.DefaultValue = YRefPosition.Center; 
                _yScaleRefPosMagError.DisabledErrorMessage = "";
                _yScaleRefPosMagError.FormatProvider = null;
                _yScaleRefPosMagError.Key      = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol;
                _yScaleRefPosMagError.Value = YRefPosition.Center;
                _yScaleRefPosMagError.WrapAround = true;

                _yScaleRefPosPhaseError.DefaultValue = YRefPosition.Center; 
                _yScaleRefPosPhaseError.DisabledErrorMessage = "";
                _yScaleRefPosPhaseError.FormatProvider = null;
                _yScaleRefPosPhaseError.Key      = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol;
                _yScaleRefPosPhaseError.Value = YRefPosition.Center;
                _yScaleRefPosPhaseError.WrapAround = true;

                // EVM is the only Y reference position that starts at Bottom rather than Center.
                _yScaleRefPosSymbolEvm.DefaultValue = YRefPosition.Bottom; 
                _yScaleRefPosSymbolEvm.DisabledErrorMessage = "";
                _yScaleRefPosSymbolEvm.FormatProvider = null;
                _yScaleRefPosSymbolEvm.Key      = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol;
                _yScaleRefPosSymbolEvm.Value = YRefPosition.Bottom;
                _yScaleRefPosSymbolEvm.WrapAround = true;

                _yScaleRefPosSymbolPower1.DefaultValue = YRefPosition.Center; 
                _yScaleRefPosSymbolPower1.DisabledErrorMessage = "";
                _yScaleRefPosSymbolPower1.FormatProvider = null;
                _yScaleRefPosSymbolPower1.Key      = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1;
                _yScaleRefPosSymbolPower1.Value = YRefPosition.Center;
                _yScaleRefPosSymbolPower1.WrapAround = true;

                _yScaleRefPosSymbolPower2.DefaultValue = YRefPosition.Center; 
                _yScaleRefPosSymbolPower2.DisabledErrorMessage = "";
                _yScaleRefPosSymbolPower2.FormatProvider = null;
                _yScaleRefPosSymbolPower2.Key      = DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2;
                _yScaleRefPosSymbolPower2.Value = YRefPosition.Center;
                _yScaleRefPosSymbolPower2.WrapAround = true;
            }

            // Y axis scale auto couple : Meas Configure
            {
                // Every Y couple flag starts true, assigned to both DefaultValue and Value.
                // ConnectScpi binds each to the :TRACe:Y[:SCALe]:COUPle path of its trace's
                // window.
                _yScaleAutoMagError.DefaultValue = true; 
                _yScaleAutoMagError.DisabledErrorMessage = "";
                _yScaleAutoMagError.FormatProvider = null;
                _yScaleAutoMagError.FormattedValue = "Off";
                _yScaleAutoMagError.Key      = DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol;
                _yScaleAutoMagError.Value = true;
                _yScaleAutoMagError.WrapAround = true;
                
                _yScaleAutoPhaseError.DefaultValue = true; 
                _yScaleAutoPhaseError.DisabledErrorMessage = "";
                _yScaleAutoPhaseError.FormatProvider = null;
                _yScaleAutoPhaseError.FormattedValue = "Off";
                _yScaleAutoPhaseError.Key      = DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol;
                _yScaleAutoPhaseError.Value = true;
                _yScaleAutoPhaseError.WrapAround = true;
                               
                _yScaleAutoSymbolEvm.DefaultValue = true; 
                _yScaleAutoSymbolEvm.DisabledErrorMessage = "";
                _yScaleAutoSymbolEvm.FormatProvider = null;
                _yScaleAutoSymbolEvm.FormattedValue = "Off";
                _yScaleAutoSymbolEvm.Key      = DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol;
                _yScaleAutoSymbolEvm.Value = true;
                _yScaleAutoSymbolEvm.WrapAround = true;
                
                _yScaleAutoSymbolPower1.DefaultValue = true; 
                _yScaleAutoSymbolPower1.DisabledErrorMessage = "";
                _yScaleAutoSymbolPower1.FormatProvider = null;
                _yScaleAutoSymbolPower1.FormattedValue = "Off";
                _yScaleAutoSymbolPower1.Key      = DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1;
                _yScaleAutoSymbolPower1.Value = true;
                _yScaleAutoSymbolPower1.WrapAround = true;
        
                _yScaleAutoSymbolPower2.DefaultValue = true; 
                _yScaleAutoSymbolPower2.DisabledErrorMessage = "";
                _yScaleAutoSymbolPower2.FormatProvider = null;
                _yScaleAutoSymbolPower2.FormattedValue = "Off";
                _yScaleAutoSymbolPower2.Key      = DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2;
                _yScaleAutoSymbolPower2.Value = true;
                _yScaleAutoSymbolPower2.WrapAround = true;
            }

            // Y scale per division for code domain view : Meas configure
            {
                // Code domain Y scale/div defaults to 10, double the symbol power default of 5. It
                // shares the 0.1 to 20 limits and the shared table step provider.
                _yScaleDivCodeDomainPower1.DefaultValue = 10d; 
                _yScaleDivCodeDomainPower1.DisabledErrorMessage = "";
                _yScaleDivCodeDomainPower1.EntryQuantizer = null;
                _yScaleDivCodeDomainPower1.FormatString = "{0:F3}";
                _yScaleDivCodeDomainPower1.FormattedValue = "1.50 ";
                _yScaleDivCodeDomainPower1.MaxValue = 20d;
                _yScaleDivCodeDomainPower1.MinValue = 0.1;
                // Built from the CodeDomainPower1 name in view 1, window 1 of WinTableCodeDomain.
                // ConnectScpi therefore binds this parameter to
                // :DISPlay:CDPower:VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision.
                _yScaleDivCodeDomainPower1.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1;
                _yScaleDivCodeDomainPower1.RpgTicksPerRevolution = 1;
                _yScaleDivCodeDomainPower1.Value = 10d;
                _yScaleDivCodeDomainPower1.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivCodeDomainPower1.DisplayName = "Y Scale/Div";
                _yScaleDivCodeDomainPower1.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivCodeDomainPower1.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";

                _yScaleDivCodeDomainPower2.DefaultValue = 10d; 
                _yScaleDivCodeDomainPower2.DisabledErrorMessage = "";
                _yScaleDivCodeDomainPower2.EntryQuantizer = null;
                _yScaleDivCodeDomainPower2.FormatString = "{0:F3}";
                _yScaleDivCodeDomainPower2.FormattedValue = "1.50 ";
                _yScaleDivCodeDomainPower2.MaxValue = 20d;
                _yScaleDivCodeDomainPower2.MinValue = 0.1;
                // CodeDomainPower2 sits in view 2, window 1, so its per-division path starts with
                // :DISPlay:CDPower:VIEW2:WINDow1.
                _yScaleDivCodeDomainPower2.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2;
                _yScaleDivCodeDomainPower2.RpgTicksPerRevolution = 1;
                _yScaleDivCodeDomainPower2.Value = 10d;
                _yScaleDivCodeDomainPower2.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivCodeDomainPower2.DisplayName = "Y Scale/Div";
                _yScaleDivCodeDomainPower2.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivCodeDomainPower2.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";

                _yScaleDivCodeDomainPower3.DefaultValue = 10d; 
                _yScaleDivCodeDomainPower3.DisabledErrorMessage = "";
                _yScaleDivCodeDomainPower3.EntryQuantizer = null;
                _yScaleDivCodeDomainPower3.FormatString = "{0:F3}";
                _yScaleDivCodeDomainPower3.FormattedValue = "1.50 ";
                _yScaleDivCodeDomainPower3.MaxValue = 20d;
                _yScaleDivCodeDomainPower3.MinValue = 0.1;
                // CodeDomainPower3 sits in view 4, window 1, so its path carries :VIEW4:WINDow1.
                _yScaleDivCodeDomainPower3.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3;
                _yScaleDivCodeDomainPower3.RpgTicksPerRevolution = 1;
                _yScaleDivCodeDomainPower3.Value = 10d;
                _yScaleDivCodeDomainPower3.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivCodeDomainPower3.DisplayName = "Y Scale/Div";
                _yScaleDivCodeDomainPower3.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivCodeDomainPower3.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";

                _yScaleDivCodeDomainPower4.DefaultValue = 10d; 
                _yScaleDivCodeDomainPower4.DisabledErrorMessage = "";
                _yScaleDivCodeDomainPower4.EntryQuantizer = null;
                _yScaleDivCodeDomainPower4.FormatString = "{0:F3}";
                _yScaleDivCodeDomainPower4.FormattedValue = "1.50 ";
                _yScaleDivCodeDomainPower4.MaxValue = 20d;
                _yScaleDivCodeDomainPower4.MinValue = 0.1;
                // CodeDomainPower4 sits in view 5, window 1, so its path carries :VIEW5:WINDow1.
                _yScaleDivCodeDomainPower4.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4;
                _yScaleDivCodeDomainPower4.RpgTicksPerRevolution = 1;
                _yScaleDivCodeDomainPower4.Value = 10d;
                _yScaleDivCodeDomainPower4.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivCodeDomainPower4.DisplayName = "Y Scale/Div";
                _yScaleDivCodeDomainPower4.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivCodeDomainPower4.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";

                _yScaleDivCodeDomainError.DefaultValue = 10d; 
                _yScaleDivCodeDomainError.DisabledErrorMessage = "";
                _yScaleDivCodeDomainError.EntryQuantizer = null;
                _yScaleDivCodeDomainError.FormatString = "{0:F3}";
                _yScaleDivCodeDomainError.FormattedValue = "1.50 ";
                _yScaleDivCodeDomainError.MaxValue = 20d;
                _yScaleDivCodeDomainError.MinValue = 0.1;
                // CodeDomainError occupies view 2, window 2. Its per-division command becomes
                // :DISPlay:CDPower:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision.
                _yScaleDivCodeDomainError.Key      = DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError;
                _yScaleDivCodeDomainError.RpgTicksPerRevolution = 1;
                _yScaleDivCodeDomainError.Value = 10d;
                _yScaleDivCodeDomainError.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleDivCodeDomainError.DisplayName = "Y Scale/Div";
                _yScaleDivCodeDomainError.StepProvider = _stepProviderScalePerDiv;
                _yScaleDivCodeDomainError.RpgProvider = new ConstantStepProvider(0.01);
                _yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
            }

            // Y axis scale reference level for code domain view : Meas Configure
            {
                // Code domain reference levels step more coarsely than the symbol-domain ones: 10
                // per step with a 0.5 RpgProvider, against 0.5 and 0.01.
                _yScaleRefCodeDomainPower1.DefaultValue = 0d; 
                _yScaleRefCodeDomainPower1.DisabledErrorMessage = "";
                _yScaleRefCodeDomainPower1.EntryQuantizer = null;
                _yScaleRefCodeDomainPower1.FormatString = "{0:F3}";
                _yScaleRefCodeDomainPower1.FormattedValue = "1.000 ";
                _yScaleRefCodeDomainPower1.MaxValue = 250d;
                _yScaleRefCodeDomainPower1.MinValue = -250d;
                _yScaleRefCodeDomainPower1.Key      = DisplayNameStrings.YScaleRef +DisplayNameStrings.CodeDomainPower1;
                _yScaleRefCodeDomainPower1.RpgTicksPerRevolution = 1;
                _yScaleRefCodeDomainPower1.Value = 0d;
                _yScaleRefCodeDomainPower1.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefCodeDomainPower1.DisplayName = "Y Ref";
                // With a step of 10 across the -250 to 250 range, 50 steps cover the whole span.
                _yScaleRefCodeDomainPower1.StepProvider = new ConstantStepProvider(10d);
                _yScaleRefCodeDomainPower1.RpgProvider = new ConstantStepProvider(0.5);
                _yScaleRefCodeDomainPower1.FormattedValueSuffix = "dB";

                _yScaleRefCodeDomainPower2.DefaultValue = 0d; 
                _yScaleRefCodeDomainPower2.DisabledErrorMessage = "";
                _yScaleRefCodeDomainPower2.EntryQuantizer = null;
                _yScaleRefCodeDomainPower2.FormatString = "{0:F3}";
                _yScaleRefCodeDomainPower2.FormattedValue = "1.000 ";
                _yScaleRefCodeDomainPower2.MaxValue = 250d;
                _yScaleRefCodeDomainPower2.MinValue = -250d;
                _yScaleRefCodeDomainPower2.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2;
                _yScaleRefCodeDomainPower2.RpgTicksPerRevolution = 1;
                _yScaleRefCodeDomainPower2.Value = 0d;
                _yScaleRefCodeDomainPower2.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefCodeDomainPower2.DisplayName = "Y Ref";
                _yScaleRefCodeDomainPower2.StepProvider = new ConstantStepProvider(10d);
                _yScaleRefCodeDomainPower2.RpgProvider = new ConstantStepProvider(0.5);
                _yScaleRefCodeDomainPower2.FormattedValueSuffix = "dB";

                _yScaleRefCodeDomainPower3.DefaultValue = 0d; 
                _yScaleRefCodeDomainPower3.DisabledErrorMessage = "";
                _yScaleRefCodeDomainPower3.EntryQuantizer = null;
                _yScaleRefCodeDomainPower3.FormatString = "{0:F3}";
                _yScaleRefCodeDomainPower3.FormattedValue = "1.000 ";
                _yScaleRefCodeDomainPower3.MaxValue = 250d;
                _yScaleRefCodeDomainPower3.MinValue = -250d;
                _yScaleRefCodeDomainPower3.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3;
                _yScaleRefCodeDomainPower3.RpgTicksPerRevolution = 1;
                _yScaleRefCodeDomainPower3.Value = 0d;
                _yScaleRefCodeDomainPower3.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefCodeDomainPower3.DisplayName = "Y Ref";
                _yScaleRefCodeDomainPower3.StepProvider = new ConstantStepProvider(10d);
                _yScaleRefCodeDomainPower3.RpgProvider = new ConstantStepProvider(0.5);
                _yScaleRefCodeDomainPower3.FormattedValueSuffix = "dB";

                _yScaleRefCodeDomainPower4.DefaultValue = 0d; 
                _yScaleRefCodeDomainPower4.DisabledErrorMessage = "";
                _yScaleRefCodeDomainPower4.EntryQuantizer = null;
                _yScaleRefCodeDomainPower4.FormatString = "{0:F3}";
                _yScaleRefCodeDomainPower4.FormattedValue = "1.000 ";
                _yScaleRefCodeDomainPower4.MaxValue = 250d;
                _yScaleRefCodeDomainPower4.MinValue = -250d;
                _yScaleRefCodeDomainPower4.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4;
                _yScaleRefCodeDomainPower4.RpgTicksPerRevolution = 1;
                _yScaleRefCodeDomainPower4.Value = 0d;
                _yScaleRefCodeDomainPower4.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefCodeDomainPower4.DisplayName = "Y Ref";
                _yScaleRefCodeDomainPower4.StepProvider = new ConstantStepProvider(10d);
                _yScaleRefCodeDomainPower4.RpgProvider = new ConstantStepProvider(0.5);
                _yScaleRefCodeDomainPower4.FormattedValueSuffix = "dB";

                _yScaleRefCodeDomainError.DefaultValue = 0d; 
                _yScaleRefCodeDomainError.DisabledErrorMessage = "";
                _yScaleRefCodeDomainError.EntryQuantizer = null;
                _yScaleRefCodeDomainError.FormatString = "{0:F3}";
                _yScaleRefCodeDomainError.FormattedValue = "1.000 ";
                _yScaleRefCodeDomainError.MaxValue = 250d;
                _yScaleRefCodeDomainError.MinValue = -250d;
                _yScaleRefCodeDomainError.Key      = DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError;
                _yScaleRefCodeDomainError.RpgTicksPerRevolution = 1;
                _yScaleRefCodeDomainError.Value = 0d;
                _yScaleRefCodeDomainError.Accuracy = AccuracyFactory.Fixed(2);
                _yScaleRefCodeDomainError.DisplayName = "Y Ref";
                _yScaleRefCodeDomainError.StepProvider = new ConstantStepProvider(10d);
                _yScaleRefCodeDomainError.RpgProvider = new ConstantStepProvider(0.5);
                _yScaleRefCodeDomainError.FormattedValueSuffix = "dB";
            }

            // X scale divivsion : Meas Configure
            {
                // X scale/div starts at 2.3 for the three error traces and 11.9 for the two symbol
                // power traces. All five share limits of 0.1 to 500000.
                _xScaleDivMagError.DefaultValue = 2.3; 
                _xScaleDivMagError.DisabledErrorMessage = "";
                _xScaleDivMagError.EntryQuantizer = null;
                // {0:F5} writes five decimals, so the default 2.3 prints as 2.30000.
                _xScaleDivMagError.FormatString = "{0:F5}";
                _xScaleDivMagError.FormattedValue = "1.000";
                _xScaleDivMagError.MaxValue = 500000d;
                _xScaleDivMagError.MinValue = 0.1;
                _xScaleDivMagError.Key      = DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol;
                _xScaleDivMagError.RpgTicksPerRevolution = 1;
                // Value is copied from DefaultValue rather than repeated as a literal. Editing the
                // default above therefore also changes the initial value.
                _xScaleDivMagError.Value = _xScaleDivMagError.DefaultValue;
                _xScaleDivMagError.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleDivMagError.DisplayName = "X Scale/Div";
                // X per-division uses a constant step of 1, not the shared table. The RpgProvider
                // step is 0.1 for the error traces and 0.01 for the symbol power traces.
                _xScaleDivMagError.StepProvider = new ConstantStepProvider(1d);
                _xScaleDivMagError.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleDivMagError.FormattedValueSuffix = "symb";

                _xScaleDivPhaseError.DefaultValue = 2.3; 
                _xScaleDivPhaseError.DisabledErrorMessage = "";
                _xScaleDivPhaseError.EntryQuantizer = null;
                _xScaleDivPhaseError.FormatString = "{0:F5}";
                _xScaleDivPhaseError.FormattedValue = "1.000";
                _xScaleDivPhaseError.MaxValue = 500000d;
                _xScaleDivPhaseError.MinValue = 0.1;
                _xScaleDivPhaseError.Key      = DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol;
                _xScaleDivPhaseError.RpgTicksPerRevolution = 1;
                _xScaleDivPhaseError.Value = _xScaleDivPhaseError.DefaultValue;
                _xScaleDivPhaseError.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleDivPhaseError.DisplayName = "X Scale/Div";
                _xScaleDivPhaseError.StepProvider = new ConstantStepProvider(1d);
                _xScaleDivPhaseError.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleDivPhaseError.FormattedValueSuffix = "symb";

                _xScaleDivSymbolEvm.DefaultValue = 2.3; 
                _xScaleDivSymbolEvm.DisabledErrorMessage = "";
                _xScaleDivSymbolEvm.EntryQuantizer = null;
                _xScaleDivSymbolEvm.FormatString = "{0:F5}";
                _xScaleDivSymbolEvm.FormattedValue = "1.000";
                _xScaleDivSymbolEvm.MaxValue = 500000d;
                _xScaleDivSymbolEvm.MinValue = 0.1;
                _xScaleDivSymbolEvm.Key      = DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol;
                _xScaleDivSymbolEvm.RpgTicksPerRevolution = 1;
                _xScaleDivSymbolEvm.Value = _xScaleDivSymbolEvm.DefaultValue;
                _xScaleDivSymbolEvm.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleDivSymbolEvm.DisplayName = "X Scale/Div";
                _xScaleDivSymbolEvm.StepProvider = new ConstantStepProvider(1d);
                _xScaleDivSymbolEvm.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleDivSymbolEvm.FormattedValueSuffix = "symb";

                // Symbol power traces default to 11.9 per division, unlike the 2.3 of the error
                // traces.
                _xScaleDivSymbolPower1.DefaultValue = 11.9; 
                _xScaleDivSymbolPower1.DisabledErrorMessage = "";
                _xScaleDivSymbolPower1.EntryQuantizer = null;
                _xScaleDivSymbolPower1.FormatString = "{0:F5}";
                _xScaleDivSymbolPower1.FormattedValue = "1.000";
                _xScaleDivSymbolPower1.MaxValue = 500000d;
                _xScaleDivSymbolPower1.MinValue = 0.1;
                _xScaleDivSymbolPower1.Key      = DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1;
                _xScaleDivSymbolPower1.RpgTicksPerRevolution = 1;
                _xScaleDivSymbolPower1.Value = _xScaleDivSymbolPower1.DefaultValue;
                _xScaleDivSymbolPower1.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleDivSymbolPower1.DisplayName = "X Scale/Div";
                _xScaleDivSymbolPower1.StepProvider = new ConstantStepProvider(1d);
                _xScaleDivSymbolPower1.RpgProvider = new ConstantStepProvider(0.01);
                _xScaleDivSymbolPower1.FormattedValueSuffix = "symb";

                _xScaleDivSymbolPower2.DefaultValue = 11.9; 
                _xScaleDivSymbolPower2.DisabledErrorMessage = "";
                _xScaleDivSymbolPower2.EntryQuantizer = null;
                _xScaleDivSymbolPower2.FormatString = "{0:F5}";
                _xScaleDivSymbolPower2.FormattedValue = "1.000";
                _xScaleDivSymbolPower2.MaxValue = 500000d;
                _xScaleDivSymbolPower2.MinValue = 0.1;
                _xScaleDivSymbolPower2.Key      = DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2;
                _xScaleDivSymbolPower2.RpgTicksPerRevolution = 1;
                _xScaleDivSymbolPower2.Value = _xScaleDivSymbolPower2.DefaultValue;
                _xScaleDivSymbolPower2.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleDivSymbolPower2.DisplayName = "X Scale/Div";
                _xScaleDivSymbolPower2.StepProvider = new ConstantStepProvider(1d);
                _xScaleDivSymbolPower2.RpgProvider = new ConstantStepProvider(0.01);
                _xScaleDivSymbolPower2.FormattedValueSuffix = "symb";
            }
            
            // X scale reference level : Meas Configure
            {
                // X reference levels run from 0 to 5e6 with no negative side, unlike every Y
                // reference. All of them start at 0.
                _xScaleRefMagError.DefaultValue = 0d; 
                _xScaleRefMagError.DisabledErrorMessage = "";
                _xScaleRefMagError.EntryQuantizer = null;
                _xScaleRefMagError.FormatString = "{0:F5}";
                _xScaleRefMagError.FormattedValue = "0.000";
                _xScaleRefMagError.MaxValue = 5e+006;
                _xScaleRefMagError.MinValue = 0d;
                _xScaleRefMagError.Key      = DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol;
                _xScaleRefMagError.RpgTicksPerRevolution = 1;
                _xScaleRefMagError.Value = 0d;
                _xScaleRefMagError.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleRefMagError.DisplayName = "X Ref";
                _xScaleRefMagError.StepProvider = new ConstantStepProvider(1d);
                _xScaleRefMagError.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleRefMagError.FormattedValueSuffix = "symb";

                _xScaleRefPhaseError.DefaultValue = 0d; 
                _xScaleRefPhaseError.DisabledErrorMessage = "";
                _xScaleRefPhaseError.EntryQuantizer = null;
                _xScaleRefPhaseError.FormatString = "{0:F5}";
                _xScaleRefPhaseError.FormattedValue = "1.000";
                _xScaleRefPhaseError.MaxValue = 5e+006;
                _xScaleRefPhaseError.MinValue = 0d;
                _xScaleRefPhaseError.Key      = DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol;
                _xScaleRefPhaseError.RpgTicksPerRevolution = 1;
                _xScaleRefPhaseError.Value = 0d;
                _xScaleRefPhaseError.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleRefPhaseError.DisplayName = "X Ref";
                _xScaleRefPhaseError.StepProvider = new ConstantStepProvider(1d);
                _xScaleRefPhaseError.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleRefPhaseError.FormattedValueSuffix = "symb";
                
                _xScaleRefSymbolEvm.DefaultValue = 0d; 
                _xScaleRefSymbolEvm.DisabledErrorMessage = "";
                _xScaleRefSymbolEvm.EntryQuantizer = null;
                _xScaleRefSymbolEvm.FormatString = "{0:F5}";
                _xScaleRefSymbolEvm.FormattedValue = "1.000";
                _xScaleRefSymbolEvm.MaxValue = 5e+006;
                _xScaleRefSymbolEvm.MinValue = 0d;
                _xScaleRefSymbolEvm.Key      = DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol;
                _xScaleRefSymbolEvm.RpgTicksPerRevolution = 1;
                _xScaleRefSymbolEvm.Value = 0d;
                _xScaleRefSymbolEvm.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleRefSymbolEvm.DisplayName = "X Ref";
                _xScaleRefSymbolEvm.StepProvider = new ConstantStepProvider(1d);
                _xScaleRefSymbolEvm.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleRefSymbolEvm.FormattedValueSuffix = "symb";

                _xScaleRefSymbolPower1.DefaultValue = 0d; 
                _xScaleRefSymbolPower1.DisabledErrorMessage = "";
                _xScaleRefSymbolPower1.EntryQuantizer = null;
                _xScaleRefSymbolPower1.FormatString = "{0:F5}";
                _xScaleRefSymbolPower1.FormattedValue = "1.000";
                _xScaleRefSymbolPower1.MaxValue = 5e+006;
                _xScaleRefSymbolPower1.MinValue = 0d;
                _xScaleRefSymbolPower1.Key      = DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1;
                _xScaleRefSymbolPower1.RpgTicksPerRevolution = 1;
                _xScaleRefSymbolPower1.Value = 0d;
                _xScaleRefSymbolPower1.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleRefSymbolPower1.DisplayName = "X Ref";
                _xScaleRefSymbolPower1.StepProvider = new ConstantStepProvider(1d);
                _xScaleRefSymbolPower1.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleRefSymbolPower1.FormattedValueSuffix = "symb";

                _xScaleRefSymbolPower2.DefaultValue = 0d; 
                _xScaleRefSymbolPower2.DisabledErrorMessage = "";
                _xScaleRefSymbolPower2.EntryQuantizer = null;
                _xScaleRefSymbolPower2.FormatString = "{0:F5}";
                _xScaleRefSymbolPower2.FormattedValue = "1.000";
                _xScaleRefSymbolPower2.MaxValue = 5e+006;
                _xScaleRefSymbolPower2.MinValue = 0d;
                _xScaleRefSymbolPower2.Key      = DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2;
                _xScaleRefSymbolPower2.RpgTicksPerRevolution = 1;
                _xScaleRefSymbolPower2.Value = 0d;
                _xScaleRefSymbolPower2.Accuracy = AccuracyFactory.Fixed(3);
                _xScaleRefSymbolPower2.DisplayName = "X Ref";
                _xScaleRefSymbolPower2.StepProvider = new ConstantStepProvider(1d);
                _xScaleRefSymbolPower2.RpgProvider = new ConstantStepProvider(0.1);
                _xScaleRefSymbolPower2.FormattedValueSuffix = "symb";
            }

            // X scale reference position: Meas Configure
            {
                // Every X reference position starts at Left.
                _xScaleRefPosMagError.DefaultValue = XRefPosition.Left; 
                _xScaleRefPosMagError.DisabledErrorMessage = "";
                _xScaleRefPosMagError.FormatProvider = null;
                _xScaleRefPosMagError.Key      = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol;
                _xScaleRefPosMagError.Value = XRefPosition.Left;
                _xScaleRefPosMagError.WrapAround = true;
                
                _xScaleRefPosPhaseError.DefaultValue = XRefPosition.Left; 
                _xScaleRefPosPhaseError.DisabledErrorMessage = "";
                _xScaleRefPosPhaseError.FormatProvider = null;
                _xScaleRefPosPhaseError.Key      = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol;
                _xScaleRefPosPhaseError.Value = XRefPosition.Left;
                _xScaleRefPosPhaseError.WrapAround = true;

                _xScaleRefPosSymbolEvm.DefaultValue = XRefPosition.Left; 
                _xScaleRefPosSymbolEvm.DisabledErrorMessage = "";
                _xScaleRefPosSymbolEvm.FormatProvider = null;
                _xScaleRefPosSymbolEvm.Key      = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol;
                _xScaleRefPosSymbolEvm.Value = XRefPosition.Left;
                _xScaleRefPosSymbolEvm.WrapAround = true;

                _xScaleRefPosSymbolPower1.DefaultValue = XRefPosition.Left; 
                _xScaleRefPosSymbolPower1.DisabledErrorMessage = "";
                _xScaleRefPosSymbolPower1.FormatProvider = null;
                _xScaleRefPosSymbolPower1.Key      = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1;
                _xScaleRefPosSymbolPower1.Value = XRefPosition.Left;
                _xScaleRefPosSymbolPower1.WrapAround = true;
                
                _xScaleRefPosSymbolPower2.DefaultValue = XRefPosition.Left; 
                _xScaleRefPosSymbolPower2.DisabledErrorMessage = "";
                _xScaleRefPosSymbolPower2.FormatProvider = null;
                _xScaleRefPosSymbolPower2.Key      = DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2;
                _xScaleRefPosSymbolPower2.Value = XRefPosition.Left;
                _xScaleRefPosSymbolPower2.WrapAround = true;
            }
            
            // X scale auto
            {
                // DefaultValue is assigned last here, after Value, whereas other blocks set it
                // first. Both are true, so the final pair is the same as for the Y couple flags.
                _xScaleAutoMagError.DisabledErrorMessage = "";
                _xScaleAutoMagError.FormatProvider = null;
                _xScaleAutoMagError.FormattedValue = "Off";
                _xScaleAutoMagError.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol;
                _xScaleAutoMagError.Value = true;
                _xScaleAutoMagError.WrapAround = true;
               _xScaleAutoMagError.DefaultValue = true;
               
                _xScaleAutoPhaseError.DisabledErrorMessage = "";
                _xScaleAutoPhaseError.FormatProvider = null;
                _xScaleAutoPhaseError.FormattedValue = "Off";
                _xScaleAutoPhaseError.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol;
                _xScaleAutoPhaseError.Value = true;
                _xScaleAutoPhaseError.WrapAround = true;
               _xScaleAutoPhaseError.DefaultValue = true;

                _xScaleAutoSymbolEvm.DisabledErrorMessage = "";
                _xScaleAutoSymbolEvm.FormatProvider = null;
                _xScaleAutoSymbolEvm.FormattedValue = "Off";
                _xScaleAutoSymbolEvm.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol;
                _xScaleAutoSymbolEvm.Value = true;
                _xScaleAutoSymbolEvm.WrapAround = true;
               _xScaleAutoSymbolEvm.DefaultValue = true;

                _xScaleAutoSymbolPower1.DisabledErrorMessage = "";
                _xScaleAutoSymbolPower1.FormatProvider = null;
                _xScaleAutoSymbolPower1.FormattedValue = "Off";
                _xScaleAutoSymbolPower1.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1;
                _xScaleAutoSymbolPower1.Value = true;
                _xScaleAutoSymbolPower1.WrapAround = true;
               _xScaleAutoSymbolPower1.DefaultValue = true;
               
                _xScaleAutoSymbolPower2.DisabledErrorMessage = "";
                _xScaleAutoSymbolPower2.FormatProvider = null;
                _xScaleAutoSymbolPower2.FormattedValue = "Off";
                _xScaleAutoSymbolPower2.Key = DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2;
                _xScaleAutoSymbolPower2.Value = true;
                _xScaleAutoSymbolPower2.WrapAround = true;
               _xScaleAutoSymbolPower2.DefaultValue = true;
               
            }

            // Code Span
            {                        
                // Code span keys join CodeSpan with StartCodeNumber or StopCodeNumber. ConnectScpi
                // binds these fields directly to :DISPlay:CDPower:CDOMain:SPAN:STARt and :STOP,
                // with no view or window number.
                _codeSpanStartCodeNumber.Key      = DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber;
                _codeSpanStartCodeNumber.DisplayName = "Start";
                _codeSpanStartCodeNumber.FormatString = "{0:D}";
                // MinValue and MaxValue are both 0, so the start code can only hold 0.
                _codeSpanStartCodeNumber.MaxValue = 0;
                _codeSpanStartCodeNumber.MinValue = 0; 
                _codeSpanStartCodeNumber.DefaultValue = 0;
                _codeSpanStartCodeNumber.Value = 0;

                _codeSpanStopCodeNumber.Key      = DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber;
                _codeSpanStopCodeNumber.DisplayName = "Stop";
                _codeSpanStopCodeNumber.FormatString = "{0:D}";
                // (1<<6)-1 is 64-1 = 63. With minimum and maximum equal, the stop code is held at
                // 63, so the span covers codes 0 through 63, which is 64 codes. That equals the
                // default _baseCodeLength of 64.
                _codeSpanStopCodeNumber.MaxValue = (1<<6)-1; //63
                _codeSpanStopCodeNumber.MinValue = (1<<6)-1;
                _codeSpanStopCodeNumber.DefaultValue = (1<<6)-1;
                _codeSpanStopCodeNumber.Value = (1<<6)-1;                
            }

            // Chip power composite 
            {
                // Chip power composite starts true and is later bound to
                // :DISPlay:CDPower:CPOWer[:STATe].
                _chipPowerComposite.DisabledErrorMessage = "";
                _chipPowerComposite.FormatProvider = null;
                _chipPowerComposite.FormattedValue = "On";
                _chipPowerComposite.Key      = DisplayNameStrings.ChipPowerComposite;
                _chipPowerComposite.Value = true;
                _chipPowerComposite.WrapAround = true;
                _chipPowerComposite.DefaultValue = true;
            }
            
            // Code Type 
            {
                // Only Key, default and value are set for the code order; all other properties
                // keep their library defaults. The command path is :CALCulate:CDPower:WCODe:ORDer.
                _codeOrder.Key        = DisplayNameStrings.CodeOrder;
                _codeOrder.DefaultValue = CodeOrderType.HADMRD;
                _codeOrder.Value        = CodeOrderType.HADMRD;
            }

            // BaseCodeLength
            {
                // Base code length is an integer from 64 to 128 that starts at 64. It is bound to
                // :CALCulate:CDPower:WCODe:BASE.
                _baseCodeLength.Key        = DisplayNameStrings.BaseCodeLength;
                _baseCodeLength.FormatString = "{0:D}";
                _baseCodeLength.MaxValue = 128;
                _baseCodeLength.MinValue = 64;
                _baseCodeLength.DefaultValue = 64;
                _baseCodeLength.Value        = 64;
            }

            // BaseCodeLengthFP
            {
                // Only Key, default and value are set. This object is entered in _parameter and
                // marked state-only later, but it gets no command path in this class.
                _baseCodeLengthFP.Key        = DisplayNameStrings.BaseCodeLengthFP;
                _baseCodeLengthFP.DefaultValue = BaseCodeLengthType.CODELEVEL6;
                _baseCodeLengthFP.Value        = BaseCodeLengthType.CODELEVEL6;
            }
            
            // Consolidated marker
            {                
                // Consolidated marker starts true and is bound to
                // :DISPlay:CDPower:MARKer:CONSolidated in ConnectScpi.
                _consolidatedMarker.DisabledErrorMessage = "";
                _consolidatedMarker.FormatProvider = null;
                _consolidatedMarker.FormattedValue = "On";
                _consolidatedMarker.Key = DisplayNameStrings.ConsolidatedMarker;
                _consolidatedMarker.Value = true;
                _consolidatedMarker.WrapAround = true;
                _consolidatedMarker.DefaultValue = true;
            }

            // Window Layout 
            {
                // The view selection uses a NameStrings key and is not added to _parameter.
                // Neither Connect method touches it, so its save/recall type and command are set
                // right here instead.
                _viewSwitch.Key = NameStrings.ViewSwitch;
                _viewSwitch.DefaultValue = ViewSelect.CdpAndMetricsView;
                _viewSwitch.Value        = ViewSelect.CdpAndMetricsView;
                _viewSwitch.DisabledErrorMessage = "";
                _viewSwitch.FormatProvider = null;
                _viewSwitch.WrapAround = true;
                _viewSwitch.SaveRecallType = SaveRecallType.StateOnly;
                // The path is a fixed literal with VIEW1. It is not composed from DispScpiText or
                // ViewScpiText, so editing those fields does not change it.
                SetScpiCommand(_viewSwitch, ":DISPlay:CDPower:VIEW1[:SELect]");

                _viewSwitchNum.DefaultValue = 1;
                _viewSwitchNum.Key      = NameStrings.ViewSwitchNum;
                // Enum.GetNames returns one name per ViewSelect member, so the upper limit tracks
                // the enum. For example, with five names the range is 1 to 5, and adding a member
                // raises the limit without editing this line.
                _viewSwitchNum.MaxValue = (Enum.GetNames(typeof(ViewSelect))).Length;
                _viewSwitchNum.MinValue = 1;
                _viewSwitchNum.Value    = 1;
                _viewSwitchNum.SaveRecallType = SaveRecallType.StateOnly;
                // Numeric select command under the same fixed VIEW1 prefix as the enum command
                // above.
                SetScpiCommand(_viewSwitchNum, ":DISPlay:CDPower:VIEW1:NSELect");
           }
        }

        /// <summary>
        /// Indexes every axis, code span, code order, base code length and marker parameter by the
        /// same string that InitializeDataObjects set as its Key. This lets the Connect methods
        /// rebuild a key from a table cell and find the object. Hashtable assignment replaces an
        /// existing entry, so two combinations that produce the same string would leave only the
        /// later object reachable.
        /// </summary>
        private void InitParameterTable() 
        {                       
            // Y axis scale per division
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol]   = _yScaleDivMagError;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleDivPhaseError;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol]        = _yScaleDivSymbolEvm;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1]       = _yScaleDivSymbolPower1;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2]       = _yScaleDivSymbolPower2;
            
            // Y axis scale reference level
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol]   = _yScaleRefMagError;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleRefPhaseError;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol]        = _yScaleRefSymbolEvm;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1]       = _yScaleRefSymbolPower1;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2]       = _yScaleRefSymbolPower2;  
         
            // Y axis scale reference position
            _parameter[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol]   = _yScaleRefPosMagError;
            _parameter[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleRefPosPhaseError;
            _parameter[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol]        = _yScaleRefPosSymbolEvm;
            _parameter[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1]       = _yScaleRefPosSymbolPower1;
            _parameter[DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2]       = _yScaleRefPosSymbolPower2;

            // Y axis scale auto couple
            _parameter[DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol]   = _yScaleAutoMagError;
            _parameter[DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol] = _yScaleAutoPhaseError;
            _parameter[DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol]        = _yScaleAutoSymbolEvm;
            _parameter[DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1]       = _yScaleAutoSymbolPower1;
            _parameter[DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2]       = _yScaleAutoSymbolPower2;

            // Y scale per division for code domain view 
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1] = _yScaleDivCodeDomainPower1;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2] = _yScaleDivCodeDomainPower2;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3] = _yScaleDivCodeDomainPower3;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4] = _yScaleDivCodeDomainPower4;
            _parameter[DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError]  = _yScaleDivCodeDomainError;

            // Y axis scale reference level for code domain view
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1] = _yScaleRefCodeDomainPower1;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2] = _yScaleRefCodeDomainPower2;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3] = _yScaleRefCodeDomainPower3;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4] = _yScaleRefCodeDomainPower4;
            _parameter[DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError]  = _yScaleRefCodeDomainError;

            // X scale divivsion
            _parameter[DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol]   = _xScaleDivMagError;
            _parameter[DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleDivPhaseError;
            _parameter[DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol]        = _xScaleDivSymbolEvm;
            _parameter[DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1]       = _xScaleDivSymbolPower1;
            _parameter[DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2]       = _xScaleDivSymbolPower2;

            // X scale reference level 
            _parameter[DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol]   = _xScaleRefMagError;
            _parameter[DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleRefPhaseError;
            _parameter[DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol]        = _xScaleRefSymbolEvm;
            _parameter[DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1]       = _xScaleRefSymbolPower1;
            _parameter[DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2]       = _xScaleRefSymbolPower2;  

            // X scale reference position
            _parameter[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol]   = _xScaleRefPosMagError;
            _parameter[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleRefPosPhaseError;
            _parameter[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol]        = _xScaleRefPosSymbolEvm;
            _parameter[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1]       = _xScaleRefPosSymbolPower1;
            _parameter[DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2]       = _xScaleRefPosSymbolPower2;

            // X scale auto couple
            _parameter[DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol]   = _xScaleAutoMagError;
            _parameter[DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol] = _xScaleAutoPhaseError;
            _parameter[DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol]        = _xScaleAutoSymbolEvm;
            _parameter[DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1]       = _xScaleAutoSymbolPower1;
            _parameter[DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2]       = _xScaleAutoSymbolPower2;
            
            // Code domain parameter
            _parameter[DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber]    = _codeSpanStartCodeNumber;
            _parameter[DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber]     = _codeSpanStopCodeNumber;
            _parameter[DisplayNameStrings.ChipPowerComposite]                               = _chipPowerComposite;
            _parameter[DisplayNameStrings.CodeOrder]	                                    = _codeOrder;
            _parameter[DisplayNameStrings.BaseCodeLength]	                                = _baseCodeLength;
            _parameter[DisplayNameStrings.BaseCodeLengthFP]	                                = _baseCodeLengthFP;
            
            // consolidaded marker
            _parameter[DisplayNameStrings.ConsolidatedMarker] = _consolidatedMarker;
        }
        #endregion
      
        #region Mulit scpi connection        
        /// <summary>
        /// Use this method to connect SCPI and StateFactory data objects only for
        /// multi scpi case
        /// </summary>
        public void ConnectScpi () {
            // Connect State Data Objects to Channel connections :
            string       DispScpiTxt;
            // Path strings and the name are declared once and overwritten on every matching cell;
            // a value from an earlier cell is never reused.
            string       scpiXRef, scpiXPDiv, scpiXRPos, scpiXAuto; 
            string       scpiYRef, scpiYPDiv, scpiYRPos, scpiYAuto; 
            string       viewTxt, windowTxt;
            string       nameStr;

            // Outer loop over views 0 through 4. The view fragment is built once per view and
            // shared by its four windows.
            for (int i = 0; i < MAX_NUM_OF_VIEWS; i++) {
                // Paths number views from 1, so index 0 yields :VIEW1.
                viewTxt = (i+1).ToString();
                windowTxt = ViewScpiText + viewTxt;
                
                for (int j = 0; j < MAX_NUM_OF_WINDOWS; j++) {
                    string winNumTxt = (j+1).ToString();
                    string winTxt = WindowScpiText + winNumTxt;
                    // Full prefix for one cell. For example, view index 2 and window index 1 give
                    // :DISPlay:CDPower:VIEW3:WINDow2, the phase error cell, which then gets
                    // :TRACe:X[:SCALe]:RLEVel and the seven other suffixes appended.
                    DispScpiTxt = DispScpiText+windowTxt+winTxt;

                    // String != compares contents, so any cell equal to NONE counts as empty.
                    // Symbol cells are tested first. Cells that are NONE in both tables, including
                    // every window 4 and view 3 window 4, are skipped.
                    if (WinTableSymbol[i, j] != DisplayNameStrings.NONE) {
                        scpiXRef  = DispScpiTxt+XRefScpiText;   
                        scpiXPDiv = DispScpiTxt+XPDivScpiText;  
                        scpiXRPos = DispScpiTxt+XRPosScpiText;  
                        scpiXAuto = DispScpiTxt+XAutoScpiText;  
                                                                     
                        scpiYRef  = DispScpiTxt+YRefScpiText;   
                        scpiYPDiv = DispScpiTxt+YPDivScpiText;  
                        scpiYRPos = DispScpiTxt+YRPosScpiText;  
                        scpiYAuto = DispScpiTxt+YAutoScpiText; 
                        
                        // The trace name from the cell drives all eight key lookups, and each must
                        // match a key stored in InitParameterTable exactly.
                        nameStr = WinTableSymbol[i, j];
                        string refKeyXStr     = DisplayNameStrings.XScaleRef    + nameStr;
                        string perDivKeyXStr  = DisplayNameStrings.XScaleDiv    + nameStr;
                        string refPosKeyXStr  = DisplayNameStrings.XScaleRefPos + nameStr;
                        string autoKeyXStr    = DisplayNameStrings.XScaleAuto   + nameStr;
                        string refKeyYStr     = DisplayNameStrings.YScaleRef    + nameStr; 
                        string perDivKeyYStr  = DisplayNameStrings.YScaleDiv    + nameStr;
                        string refPosKeyYStr  = DisplayNameStrings.YScaleRefPos + nameStr;                           
                        string autoKeyYStr    = DisplayNameStrings.YScaleAuto   + nameStr;
                                        
                        // Eight bindings per symbol cell; the five symbol cells give 40, one for
                        // every X and Y setting of the symbol traces.
                        SetScpiCommand( (IParameter)_parameter[refKeyXStr],    scpiXRef  );
                        SetScpiCommand( (IParameter)_parameter[perDivKeyXStr], scpiXPDiv );
                        SetScpiCommand( (IParameter)_parameter[refPosKeyXStr], scpiXRPos );
                        SetScpiCommand( (IParameter)_parameter[autoKeyXStr],   scpiXAuto );                         
                        SetScpiCommand( (IParameter)_parameter[refKeyYStr],    scpiYRef  );
                        SetScpiCommand( (IParameter)_parameter[perDivKeyYStr], scpiYPDiv );
                        SetScpiCommand( (IParameter)_parameter[refPosKeyYStr], scpiYRPos );
                        SetScpiCommand( (IParameter)_parameter[autoKeyYStr],   scpiYAuto ); 
                     } else if (WinTableCodeDomain[i,j] != DisplayNameStrings.NONE ) { 
                        // Code domain cells get only Y reference and per-division commands. The
                        // five cells give 10 bindings, each carrying that cell's view and window
                        // prefix.
                        scpiYRef  = DispScpiTxt + YRefScpiText;   
                        scpiYPDiv = DispScpiTxt + YPDivScpiText;           
                      
                        nameStr = WinTableCodeDomain[i,j];
                        string refKeyYStr     = DisplayNameStrings.YScaleRef + nameStr; 
                        string perDivKeyYStr  = DisplayNameStrings.YScaleDiv + nameStr;
                                        
                        SetScpiCommand( (IParameter)_parameter[refKeyYStr],    scpiYRef );
                        SetScpiCommand( (IParameter)_parameter[perDivKeyYStr], scpiYPDiv ); 
                     }                               
                }
            }
             
            // Code domain window
            SetScpiCommand(_codeSpanStartCodeNumber, DispScpiText+":CDOMain:SPAN:STARt");
            // These six commands are bound once, after the loops, to paths with no view or window
            // number.
            SetScpiCommand(_codeSpanStopCodeNumber,  DispScpiText+":CDOMain:SPAN:STOP");     
            SetScpiCommand(_chipPowerComposite,  DispScpiText+":CPOWer[:STATe]");                     
            // Code order and base code length use the calculate-subsystem prefix instead of the
            // display one.
            SetScpiCommand(_codeOrder, CalcScpiText + ":WCODe:ORDer");
            SetScpiCommand(_baseCodeLength, CalcScpiText + ":WCODe:BASE");
            SetScpiCommand(_consolidatedMarker, DispScpiText + ":MARKer:CONSolidated");
        }

        /// <summary>
        /// Use this method to connect range with data objects only for multi scpi case
        /// </summary>
        public void ConnectRecall () {
            // Repeats ConnectScpi's traversal and key building, so it reaches the same 50 axis
            // parameters. Any change to the tables or the key scheme affects both methods alike.
            string nameStr;
            // One value, StateOnly, is applied to every parameter this method touches.
            SaveRecallType saveStateOnlyType = SaveRecallType.StateOnly;
            
            // Connect containers with data objects
            for (int i = 0; i < MAX_NUM_OF_VIEWS; i++) {
                for (int j = 0; j < MAX_NUM_OF_WINDOWS; j++) {
                    // Same precedence as ConnectScpi: symbol table first, then code domain. If a
                    // key is missing, the cast yields null and the property assignment below
                    // throws NullReferenceException.
                    if (WinTableSymbol[i,j] != DisplayNameStrings.NONE ) { 
                        nameStr = WinTableSymbol[i,j];
                        string refKeyXStr     = DisplayNameStrings.XScaleRef + nameStr;
                        string perDivKeyXStr  = DisplayNameStrings.XScaleDiv + nameStr;
                        string refPosKeyXStr  = DisplayNameStrings.XScaleRefPos + nameStr;
                        string autoKeyXStr    = DisplayNameStrings.XScaleAuto + nameStr;
                        string refKeyYStr     = DisplayNameStrings.YScaleRef + nameStr; 
                        string perDivKeyYStr  = DisplayNameStrings.YScaleDiv + nameStr;
                        string refPosKeyYStr  = DisplayNameStrings.YScaleRefPos + nameStr;                           
                        string autoKeyYStr    = DisplayNameStrings.YScaleAuto + nameStr;
                                        
                        ((IParameter)_parameter[refKeyXStr]).SaveRecallType    = saveStateOnlyType;
                        ((IParameter)_parameter[perDivKeyXStr]).SaveRecallType = saveStateOnlyType;
                        ((IParameter)_parameter[refPosKeyXStr]).SaveRecallType = saveStateOnlyType;
                        ((IParameter)_parameter[autoKeyXStr]).SaveRecallType   = saveStateOnlyType;                         
                        ((IParameter)_parameter[refKeyYStr]).SaveRecallType    = saveStateOnlyType;
                        ((IParameter)_parameter[perDivKeyYStr]).SaveRecallType = saveStateOnlyType;
                        ((IParameter)_parameter[refPosKeyYStr]).SaveRecallType = saveStateOnlyType;
                        ((IParameter)_parameter[autoKeyYStr]).SaveRecallType   = saveStateOnlyType; 
                     } else if (WinTableCodeDomain[i,j] != DisplayNameStrings.NONE ) { 
                        // Code domain cells mark only the two Y settings they own, matching the
                        // two commands ConnectScpi bound for them.
                        nameStr = WinTableCodeDomain[i,j];
                        string refKeyYStr     = DisplayNameStrings.YScaleRef + nameStr; 
                        string perDivKeyYStr  = DisplayNameStrings.YScaleDiv + nameStr;

                        ((IParameter)_parameter[refKeyYStr]).SaveRecallType    = saveStateOnlyType;
                        ((IParameter)_parameter[perDivKeyYStr]).SaveRecallType = saveStateOnlyType;
                     }                               
                }
            }
           
            // Code domain window
            _codeSpanStartCodeNumber.SaveRecallType = saveStateOnlyType;
            // Settings outside the window tables are marked directly by field, without going
            // through _parameter.
            _codeSpanStopCodeNumber.SaveRecallType  = saveStateOnlyType;      
            _chipPowerComposite.SaveRecallType  = saveStateOnlyType;     
            _codeOrder.SaveRecallType = saveStateOnlyType;	             
            _baseCodeLength.SaveRecallType = saveStateOnlyType;	             
            // _baseCodeLengthFP is included here although ConnectScpi binds no command for it.
            _baseCodeLengthFP.SaveRecallType = saveStateOnlyType;	           
            
            // consolidaded marker location
            _consolidatedMarker.SaveRecallType = saveStateOnlyType;
        }               
        #endregion  
             
    }
}
