/*
 * Builds the display-scale settings for a set of views and windows, then attaches SCPI command
 * paths to them under :DISPlay:CDPower:MS, with aliases under :DISPlay:TCDPower. Each trace kind
 * shown in a window gets its own X and/or Y reference, per-division, reference-position and
 * auto-couple parameter. The trace kinds are symbol power 1 and 2, magnitude error, phase error,
 * EVM, code domain power 1 to 4 and code domain error. The constructor runs five steps in a fixed
 * order: create the parameter objects, set their keys, ranges and defaults, enter the scale
 * parameters in a string-keyed Hashtable, walk two view-by-window layout tables to register SCPI
 * paths, and mark parameters for save/recall. Every lookup in the last two steps uses a key made
 * from an RLNameStringDisplay prefix plus a trace name, so those keys must match the ones entered
 * in the table.
 */
using System;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Application;
using BriroDor.Application;
using System.Collections;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    #region Coordinates 
    /// <summary>
    /// Holds every display parameter as a field, created and wired once in the constructor; the
    /// empty DesignerCategory keeps Visual Studio from opening a component designer for the class.
    /// The axis-scale parameters are reachable by key through ParameterTable, while m_CodeOrder and
    /// m_PageAction are protected so derived classes can use them directly.
    /// </summary>
    [DesignerCategory("")]
    public class RLDisplayStateFactory : StateFactoryBase
	{
        /// <summary>
        /// Row count of both layout tables and bound of the outer loops in ConnectScpi and
        /// ConnectRecall; row i becomes :VIEW&lt;i+1&gt;, so views run from VIEW1 to VIEW5. The
        /// 1..5 range of m_ViewSwitchNum is written as separate literals, so changing this constant
        /// does not move that range.
        /// </summary>
        public const int MAX_NUM_OF_VIEWS = 5;
        /// <summary>
        /// Column count of the layout tables and bound of the inner loops; column j becomes
        /// :WINDow&lt;j+1&gt;, giving WINDow1 to WINDow4 in every view.
        /// </summary>
        public const int MAX_NUM_OF_WINDOWS = 4;

        #region IEnumParameters
        /// <summary>
        /// Selected view as an RLViewSelect value; its only SCPI path is the fixed VIEW1[:SELect]
        /// one set in InitializeDataObjects, and it is not entered in ParameterTable.
        /// </summary>
        private IEnumParameter  m_ViewSwitch;
        /// <summary>
        /// Numeric form of the view selection, bounded 1..5; like m_ViewSwitch it has its own key
        /// and SCPI path and is not entered in ParameterTable.
        /// </summary>
        private IIntParameter   m_ViewSwitchNum;

        #region IEnumParameters --- Y and X Axis Controls Parameters
        //Y Axis Controls
        private IBooleanParameter   m_YScaleAutoSymbolPower1Changable;
        /// <summary>
        /// Together with the SymbolPower1 flag above, these flags are keyed YScaleAutoChangeable
        /// plus a trace name and start true; they are not entered in ParameterTable and get no SCPI
        /// path in this class.
        /// </summary>
        private IBooleanParameter   m_YScaleAutoSymbolPower2Changable;
        private IBooleanParameter   m_YScaleAutoMagErrorChangeable;
        private IBooleanParameter   m_YScaleAutoPhaseErrorChangeable;
        private IBooleanParameter   m_YScaleAutoSymbolEvmChangeable;

        /// <summary>
        /// Y per-division and reference level for the two symbol power traces. ParameterTable holds
        /// them under YScaleDiv or YScaleRef plus SymbolPower1 or SymbolPower2, and ConnectScpi
        /// reaches them that way for VIEW4 WINDow2 and VIEW5 WINDow2, the cells WinTableSymbol
        /// gives those traces.
        /// </summary>
        private IDoubleParameter    m_yScaleDivSymbolPower1;
        private IDoubleParameter    m_yScaleDivSymbolPower2;
        private IDoubleParameter    m_yScaleRefSymbolPower1;
        private IDoubleParameter    m_yScaleRefSymbolPower2;
        private IEnumParameter      m_yScaleRefPosChipPower;
        /// <summary>
        /// Y reference positions of the symbol power traces, as YRefPosition values; ConnectScpi
        /// binds them to :TRACe:Y[:SCALe]:RPOSition of their window.
        /// </summary>
        private IEnumParameter      m_yScaleRefPosSymbolPower1;
        private IEnumParameter      m_yScaleRefPosSymbolPower2;
        private IBooleanParameter   m_yScaleAutoChipPower;
        /// <summary>
        /// Auto-couple state of the symbol power Y axes; ConnectScpi binds them to
        /// :TRACe:Y[:SCALe]:COUPle and ConnectRecall gives them SaveRecallType 2 together with the
        /// other seven scale controls of the same window.
        /// </summary>
        private IBooleanParameter   m_yScaleAutoSymbolPower1;
        private IBooleanParameter   m_yScaleAutoSymbolPower2;

        /// <summary>
        /// Y scale controls for the three error traces that WinTableSymbol puts in VIEW3 windows 1
        /// to 3: magnitude error, phase error and EVM, keyed with the trace names MagErrorInSymbol,
        /// PhaseErrorInSymbol and EvmInSymbol.
        /// </summary>
        private IDoubleParameter    m_yScaleDivMagError;
        private IDoubleParameter    m_yScaleDivPhaseError;
        private IDoubleParameter    m_yScaleDivSymbolEvm;
        private IDoubleParameter    m_yScaleRefMagError;
        private IDoubleParameter    m_yScaleRefPhaseError;
        private IDoubleParameter    m_yScaleRefSymbolEvm;
        /// <summary>
        /// Reference positions of the error traces; their starting values differ per trace in
        /// InitializeDataObjects: Center for magnitude and phase error, Bottom for EVM.
        /// </summary>
        private IEnumParameter      m_yScaleRefPosMagError;
        private IEnumParameter      m_yScaleRefPosPhaseError;
        private IEnumParameter      m_yScaleRefPosSymbolEvm;
        /// <summary>
        /// Auto-couple flags of the error traces, each starting true and bound to the COUPle
        /// command of its VIEW3 window.
        /// </summary>
        private IBooleanParameter   m_yScaleAutoMagError;
        private IBooleanParameter   m_yScaleAutoPhaseError;
        private IBooleanParameter   m_yScaleAutoSymbolEvm;

        /// <summary>
        /// Y controls for the four code domain power traces and the code domain error trace. Code
        /// domain windows get only reference, per-division and auto-couple commands, so these three
        /// kinds are the ones ConnectScpi looks up for them.
        /// </summary>
        private IDoubleParameter    m_yScaleDivCodeDomainPower1;
        private IDoubleParameter    m_yScaleDivCodeDomainPower2;
        private IDoubleParameter    m_yScaleDivCodeDomainPower3;
        private IDoubleParameter    m_yScaleDivCodeDomainPower4;
        private IDoubleParameter    m_yScaleDivCodeDomainError;
        /// <summary>
        /// Code domain Y reference levels, keyed YScaleRef plus the trace name; ConnectScpi binds
        /// each to :TRACe:Y[:SCALe]:RLEVel and ConnectRecall marks each for save/recall.
        /// </summary>
        private IDoubleParameter    m_yScaleRefCodeDomainPower1;
        private IDoubleParameter    m_yScaleRefCodeDomainPower2;
        private IDoubleParameter    m_yScaleRefCodeDomainPower3;
        private IDoubleParameter    m_yScaleRefCodeDomainPower4;
        private IDoubleParameter    m_yScaleRefCodeDomainError;
        /// <summary>
        /// Code domain auto-couple flags; ConnectScpi binds them to COUPle, while ConnectRecall
        /// leaves their SaveRecallType unchanged.
        /// </summary>
        private IBooleanParameter   m_yScaleAutoCodeDomainPower1;
        private IBooleanParameter   m_yScaleAutoCodeDomainPower2;
        private IBooleanParameter   m_yScaleAutoCodeDomainPower3;
        private IBooleanParameter   m_yScaleAutoCodeDomainPower4;
        private IBooleanParameter   m_yScaleAutoCodeDomainError;
        private IEnumParameter      m_yScaleRefPosCodeDomainPower1;
        private IEnumParameter      m_yScaleRefPosCodeDomainPower2;
        private IEnumParameter      m_yScaleRefPosCodeDomainPower3;
        private IEnumParameter      m_yScaleRefPosCodeDomainPower4;
        private IEnumParameter      m_yScaleRefPosCodeDomainError;

        //X Axis Controls
        private IBooleanParameter   m_XScaleAutoSymbolPower1Changeable;
        /// <summary>
        /// X-axis counterparts of the Y changeable flags, keyed XScaleAutoChangeable plus a trace
        /// name, starting true and kept out of ParameterTable like the Y ones.
        /// </summary>
        private IBooleanParameter   m_XScaleAutoSymbolPower2Changeable;
        private IBooleanParameter   m_XScaleAutoMagErrorChangeable;
        private IBooleanParameter   m_XScaleAutoPhaseErrorChangeable;
        private IBooleanParameter   m_XScaleAutoSymbolEvmChangeable;

        /// <summary>
        /// X scale controls exist only for the symbol-based traces, because ConnectScpi gives code
        /// domain windows no X commands; each trace has per-division, reference, reference position
        /// and auto-couple.
        /// </summary>
        private IDoubleParameter    m_xScaleDivSymbolPower1;
        private IDoubleParameter    m_xScaleDivSymbolPower2;
        private IDoubleParameter    m_xScaleRefSymbolPower1;
        private IDoubleParameter    m_xScaleRefSymbolPower2;
        private IEnumParameter      m_xScaleRefPosChipPower;
        private IEnumParameter      m_xScaleRefPosSymbolPower1;
        private IEnumParameter      m_xScaleRefPosSymbolPower2;
        private IBooleanParameter   m_xScaleAutoChipPower;
        private IBooleanParameter   m_xScaleAutoSymbolPower1;
        private IBooleanParameter   m_xScaleAutoSymbolPower2;

        /// <summary>
        /// X scale controls of the error traces. Their reference level range starts at 0, while the
        /// symbol power X reference also allows negative values down to -100000.
        /// </summary>
        private IDoubleParameter    m_xScaleDivMagError;
        private IDoubleParameter    m_xScaleDivPhaseError;
        private IDoubleParameter    m_xScaleDivSymbolEvm;
        private IDoubleParameter    m_xScaleRefMagError;
        private IDoubleParameter    m_xScaleRefPhaseError;
        private IDoubleParameter    m_xScaleRefSymbolEvm;
        /// <summary>
        /// X reference positions of the error traces, all starting at XRefPosition.Left and bound
        /// to :TRACe:X[:SCALe]:RPOSition.
        /// </summary>
        private IEnumParameter      m_xScaleRefPosMagError;
        private IEnumParameter      m_xScaleRefPosPhaseError;
        private IEnumParameter      m_xScaleRefPosSymbolEvm;
        private IBooleanParameter   m_xScaleAutoMagError;
        private IBooleanParameter   m_xScaleAutoPhaseError;
        private IBooleanParameter   m_xScaleAutoSymbolEvm;

        /// <summary>
        /// Start and stop code numbers of the code span, bounded 0..448 and 0..511. ConnectRecall
        /// marks both for save/recall, and neither gets an SCPI path in this class.
        /// </summary>
        private IIntParameter       m_codeSpanStartCodeNumber  = null;
        private IIntParameter       m_codeSpanStopCodeNumber   = null;
        /// <summary>
        /// Code span expand flag, keyed CodeSpan plus Expand, starting false.
        /// </summary>
        private IBooleanParameter   m_codeSpanExpand;

        /// <summary>
        /// Composite switch of the code domain display and the symbol rate shown with it, formatted
        /// with the suffix sps. Both are entered in ParameterTable under their own
        /// RLNameStringDisplay keys and marked for save/recall.
        /// </summary>
        private IBooleanParameter   m_codeDomainComposite;
        private IIntParameter       m_codeDomainCompositeSymbolRate;

        /// <summary>
        /// Chip power composite switch, starting true. Unlike the window scale controls, it gets
        /// fixed SCPI paths in InitializeDataObjects rather than paths built in the layout loop.
        /// </summary>
        private IBooleanParameter   m_chipPowerComposite;

        #endregion IEnumParameters --- Code Offset Parmeters

        /// <summary>
        /// Code order choice, protected so derived classes can read or change it; bound to
        /// :CALCulate:CDPower:MS:WCODe:ORDer and its TCDPower alias.
        /// </summary>
        protected IEnumParameter    m_CodeOrder;
        /// <summary>
        /// IQ combined state, starting false, with SCPI path
        /// CALCulate:CDPower:MS:IQ:COMBined[:STATe].
        /// </summary>
        private IBooleanParameter   m_IQCombined;

        /// <summary>
        /// Demodulated bits format; only its Key and Value are set, with no DefaultValue and no
        /// SCPI path.
        /// </summary>
        private IEnumParameter      m_DemodBitFormat;
        /// <summary>
        /// Paging direction, protected like m_CodeOrder and starting at PagingType.PrevPage.
        /// </summary>
        protected IEnumParameter    m_PageAction;
        
        /// <summary>
        /// Bound to DISPlay:CDPower:MS:MARKer:CONSolidated with a TCDPower alias; starts true.
        /// </summary>
        private IBooleanParameter   m_ConsolidatedMarker;   // show markers for all traces in the same window

        #endregion IEnumParameters

        //Setting Parameter Hash Table. for accessing the parameter using the key in the same window
        private Hashtable m_parameterTable = new Hashtable();
        /// <summary>
        /// Returns the live Hashtable itself, not a copy, so a caller can add, replace or remove
        /// entries. ConnectScpi and ConnectRecall read the table only during construction, so later
        /// edits do not re-run that wiring.
        /// </summary>
        public Hashtable ParameterTable
        {
            get { return m_parameterTable; }
        }

        /// <summary>
        /// The order of the five calls matters. InitParameterTable reads the fields
        /// CreateDataObjects assigns, and ConnectScpi and ConnectRecall cast table entries found by
        /// key, so both must come after InitParameterTable. The SCPI strings and layout tables are
        /// instance field initializers, which C# runs before the base constructor, so they are
        /// already set here.
        /// </summary>
        public RLDisplayStateFactory()
            : base("CdpWcdmaDisplayParameterStateFactory")
        {
            // Allocates every parameter object; before this call all parameter fields are null,
            // and each later step dereferences them.
            CreateDataObjects();
            // Sets keys, ranges, defaults, formatting and the fixed SCPI paths. The keys set here
            // are built from the same prefix and trace-name concatenations that InitParameterTable
            // uses as table keys.
            InitializeDataObjects();
            // Must come before both Connect steps, which find their parameters only through this
            // table.
            InitParameterTable();
            // Registers per-window SCPI paths and aliases using the layout tables and the filled
            // ParameterTable.
            ConnectScpi();
            // Marks window scale, code span and composite parameters with SaveRecallType 2,
            // walking the same layout tables as ConnectScpi.
            ConnectRecall();
        }

        #region Scpi Declaration
        //Scpi Commands
        public string DispScpiText = ":DISPlay:CDPower:MS";
        /// <summary>
        /// These prefix strings are public, non-readonly fields, but they are read only during
        /// construction. Assigning them afterwards changes no registered command, because each path
        /// was concatenated into a new string when it was registered. Every path built from
        /// DispScpiText gets a twin built from this alias prefix.
        /// </summary>
        public string DispAliasScpiText = ":DISPlay:TCDPower";
        /// <summary>
        /// Calculation prefixes; only m_CodeOrder uses them here, appending :WCODe:ORDer.
        /// </summary>
        public string CalcScpiText = ":CALCulate:CDPower:MS";
        public string CalcAliasScpiText = ":CALCulate:TCDPower";
        /// <summary>
        /// Joined with 1-based numbers in ConnectScpi: row i gives :VIEW&lt;i+1&gt; and column j
        /// gives :WINDow&lt;j+1&gt;. For example, i=2 and j=0 give
        /// :DISPlay:CDPower:MS:VIEW3:WINDow1.
        /// </summary>
        public string ViewScpiText = ":VIEW";
        public string WindowScpiText = ":WINDow";
        /// <summary>
        /// X reference-level suffix, appended to a view/window prefix and bound to the XScaleRef
        /// parameter of that window's trace. The bracketed [:SCALe] node is kept in the string and
        /// passed to SetScpiCommand as written.
        /// </summary>
        public string XRefScpiText = ":TRACe:X[:SCALe]:RLEVel";
        /// <summary>
        /// Per-division suffix, bound to the XScaleDiv parameter of the window's trace.
        /// </summary>
        public string XPDivScpiText = ":TRACe:X[:SCALe]:PDIVision";
        /// <summary>
        /// Reference-position suffix, bound to the XScaleRefPos parameter.
        /// </summary>
        public string XRPosScpiText = ":TRACe:X[:SCALe]:RPOSition";
        /// <summary>
        /// Auto-couple suffix, bound to the XScaleAuto boolean.
        /// </summary>
        public string XAutoScpiText = ":TRACe:X[:SCALe]:COUPle";

        /// <summary>
        /// Y-axis suffixes, matched to the YScaleRef, YScaleDiv, YScaleRefPos and YScaleAuto keys;
        /// code domain windows use all of them except RPOSition.
        /// </summary>
        public string YRefScpiText = ":TRACe:Y[:SCALe]:RLEVel";
        public string YPDivScpiText = ":TRACe:Y[:SCALe]:PDIVision";
        public string YRPosScpiText = ":TRACe:Y[:SCALe]:RPOSition";
        public string YAutoScpiText = ":TRACe:Y[:SCALe]:COUPle";

        //WinTable refers to whether a window on the display
        //contains a group of trace elements that uses x,y axis, or currently usues a special use y axis
        private readonly string[,] WinTableCodeDomain = new string[MAX_NUM_OF_VIEWS, MAX_NUM_OF_WINDOWS] {   { RLNameStringDisplay.CodeDomainPower1, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                                { RLNameStringDisplay.CodeDomainPower2, RLNameStringDisplay.CodeDomainError, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                                { RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                                { RLNameStringDisplay.CodeDomainPower3, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                                { RLNameStringDisplay.CodeDomainPower4, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE} };
        /// <summary>
        /// WinTableCodeDomain above and WinTableSymbol here are view-by-window layouts: each cell
        /// names the trace in that window, or RLNameStringDisplay.NONE. Code domain power 1 to 4
        /// sit in window 1 of VIEW1, VIEW2, VIEW4 and VIEW5, with code domain error in VIEW2
        /// WINDow2. The three error traces fill VIEW3 windows 1 to 3, and symbol power 1 and 2 are
        /// in window 2 of VIEW4 and VIEW5. The loops read only MAX_NUM_OF_VIEWS rows, so the extra
        /// all-NONE last row here is never read. Any trace name placed in a cell needs every key
        /// form the loops build registered in InitParameterTable.
        /// </summary>
        private readonly string[,] WinTableSymbol = new string[MAX_NUM_OF_VIEWS + 1, MAX_NUM_OF_WINDOWS] {    { RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                              { RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                              { RLNameStringDisplay.MagErrorInSymbol, RLNameStringDisplay.PhaseErrorInSymbol, RLNameStringDisplay.EvmInSymbol, RLNameStringDisplay.NONE},
                                                                                                              { RLNameStringDisplay.NONE, RLNameStringDisplay.SymbolPower1, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                              { RLNameStringDisplay.NONE, RLNameStringDisplay.SymbolPower2, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE},
                                                                                                              { RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE, RLNameStringDisplay.NONE}};
        #endregion

        #region Ctor
        /// <summary>
        /// Allocates every parameter with no settings. Enum parameters are typed by their enum
        /// (RLViewSelect, YRefPosition, XRefPosition, CodeOrder, DemodBitsFormatType, PagingType)
        /// and constructed with the argument true. Nothing is keyed or bounded until
        /// InitializeDataObjects runs.
        /// </summary>
        private void CreateDataObjects()
        {
            // The generic argument fixes RLViewSelect as the value type of the view switch.
            m_ViewSwitch = new EnumParameter<RLViewSelect>(true);
            m_ViewSwitchNum = new IntParameter();
            
            #region y-axis controls
            //Y Axis Controls
            m_YScaleAutoSymbolPower1Changable = new BooleanParameter();
            m_YScaleAutoSymbolPower2Changable = new BooleanParameter();
            m_YScaleAutoMagErrorChangeable = new BooleanParameter();
            m_YScaleAutoPhaseErrorChangeable = new BooleanParameter();
            m_YScaleAutoSymbolEvmChangeable = new BooleanParameter();
            
            m_yScaleDivSymbolPower1 = new DoubleParameter();
            m_yScaleDivSymbolPower2 = new DoubleParameter();
            m_yScaleRefSymbolPower1 = new DoubleParameter();
            m_yScaleRefSymbolPower2 = new DoubleParameter();
            // Y reference positions are typed YRefPosition, while the X ones below use
            // XRefPosition, so values cannot be exchanged between the two axes.
            m_yScaleRefPosChipPower = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosSymbolPower1 = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosSymbolPower2 = new EnumParameter<YRefPosition>(true);
            m_yScaleAutoChipPower = new BooleanParameter();
            m_yScaleAutoSymbolPower1 = new BooleanParameter();
            m_yScaleAutoSymbolPower2 = new BooleanParameter();
            
            m_yScaleDivMagError = new DoubleParameter();
            m_yScaleDivPhaseError = new DoubleParameter();
            m_yScaleDivSymbolEvm = new DoubleParameter();
            m_yScaleRefMagError = new DoubleParameter();
            m_yScaleRefPhaseError = new DoubleParameter();
            m_yScaleRefSymbolEvm = new DoubleParameter();
            m_yScaleRefPosMagError = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosPhaseError = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosSymbolEvm = new EnumParameter<YRefPosition>(true);
            m_yScaleAutoMagError = new BooleanParameter();
            m_yScaleAutoPhaseError = new BooleanParameter();
            m_yScaleAutoSymbolEvm = new BooleanParameter();

            // Code domain controls: per-division, reference level, auto-couple and reference
            // position for the four power traces and the error trace.
            m_yScaleDivCodeDomainPower1 = new DoubleParameter();
            m_yScaleDivCodeDomainPower2 = new DoubleParameter();
            m_yScaleDivCodeDomainPower3 = new DoubleParameter();
            m_yScaleDivCodeDomainPower4 = new DoubleParameter();
            m_yScaleDivCodeDomainError = new DoubleParameter();
            m_yScaleRefCodeDomainPower1 = new DoubleParameter();
            m_yScaleRefCodeDomainPower2 = new DoubleParameter();
            m_yScaleRefCodeDomainPower3 = new DoubleParameter();
            m_yScaleRefCodeDomainPower4 = new DoubleParameter();
            m_yScaleRefCodeDomainError = new DoubleParameter();
            m_yScaleAutoCodeDomainPower1 = new BooleanParameter();
            m_yScaleAutoCodeDomainPower2 = new BooleanParameter();
            m_yScaleAutoCodeDomainPower3 = new BooleanParameter();
            m_yScaleAutoCodeDomainPower4 = new BooleanParameter();
            m_yScaleAutoCodeDomainError = new BooleanParameter();
            m_yScaleRefPosCodeDomainPower1 = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosCodeDomainPower2 = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosCodeDomainPower3 = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosCodeDomainPower4 = new EnumParameter<YRefPosition>(true);
            m_yScaleRefPosCodeDomainError = new EnumParameter<YRefPosition>(true);
            #endregion y-axis controls

            #region x-axis controls
            //X Axis Controls
            m_XScaleAutoSymbolPower1Changeable = new BooleanParameter();
            m_XScaleAutoSymbolPower2Changeable = new BooleanParameter();
            m_XScaleAutoMagErrorChangeable = new BooleanParameter();
            m_XScaleAutoPhaseErrorChangeable = new BooleanParameter();
            m_XScaleAutoSymbolEvmChangeable = new BooleanParameter();

            // X controls mirror the Y ones for the symbol-based traces, with no code domain
            // counterparts.
            m_xScaleDivSymbolPower1 = new DoubleParameter();
            m_xScaleDivSymbolPower2 = new DoubleParameter();
            m_xScaleRefSymbolPower1 = new DoubleParameter();
            m_xScaleRefSymbolPower2 = new DoubleParameter();
            // X reference positions use the XRefPosition enum instead of YRefPosition.
            m_xScaleRefPosChipPower = new EnumParameter<XRefPosition>(true);
            m_xScaleRefPosSymbolPower1 = new EnumParameter<XRefPosition>(true);
            m_xScaleRefPosSymbolPower2 = new EnumParameter<XRefPosition>(true);
            m_xScaleAutoChipPower = new BooleanParameter();
            m_xScaleAutoSymbolPower1 = new BooleanParameter();
            m_xScaleAutoSymbolPower2 = new BooleanParameter();

            m_xScaleDivMagError = new DoubleParameter();
            m_xScaleDivPhaseError = new DoubleParameter();
            m_xScaleDivSymbolEvm = new DoubleParameter();
            m_xScaleRefMagError = new DoubleParameter();
            m_xScaleRefPhaseError = new DoubleParameter();
            m_xScaleRefSymbolEvm = new DoubleParameter();
            m_xScaleRefPosMagError = new EnumParameter<XRefPosition>(true);
            m_xScaleRefPosPhaseError = new EnumParameter<XRefPosition>(true);
            m_xScaleRefPosSymbolEvm = new EnumParameter<XRefPosition>(true);
            m_xScaleAutoMagError = new BooleanParameter();
            m_xScaleAutoPhaseError = new BooleanParameter();
            m_xScaleAutoSymbolEvm = new BooleanParameter();
            #endregion x-axis controls

            #region code offset            
            // Code span start and stop are integer parameters and the expand flag is a boolean;
            // all three are keyed with the CodeSpan prefix in InitializeDataObjects.
            m_codeSpanStartCodeNumber = new IntParameter();
            m_codeSpanStopCodeNumber  = new IntParameter();
            m_codeSpanExpand          = new BooleanParameter();
            #endregion code offset

            #region Composite
            // The composite symbol rate is an integer parameter; InitializeDataObjects gives it a
            // key, format and suffix but no range or value.
            m_codeDomainComposite           = new BooleanParameter();
            m_codeDomainCompositeSymbolRate = new IntParameter();

            m_chipPowerComposite = new BooleanParameter();
            #endregion Composite

            // Protected enum parameters are created here like the private ones.
            m_CodeOrder  = new EnumParameter<CodeOrder>(true);
            m_IQCombined = new BooleanParameter();

            // Bits format enum parameter; typed by DemodBitsFormatType.
            m_DemodBitFormat = new EnumParameter<DemodBitsFormatType>(true);

            // Paging enum parameter, typed by PagingType.
            m_PageAction = new EnumParameter<PagingType>(true);

            // Consolidated marker parameter
            m_ConsolidatedMarker = new BooleanParameter();
        }

        /// <summary>
        /// Gives each parameter its key, range, default, formatting and step providers. It also
        /// registers SCPI paths for the parameters not tied to a layout window: view selection,
        /// chip power composite, code order, IQ combined and consolidated marker. The per-window
        /// scale parameters get their paths later in ConnectScpi. Keys are built as
        /// RLNameStringDisplay prefix plus trace name, the same concatenations InitParameterTable
        /// uses as Hashtable keys.
        /// </summary>
        private void InitializeDataObjects()
        {
            #region ViewSwitch
            // The view switch key is a plain string literal rather than an RLNameStringDisplay
            // concatenation, and it starts at RLViewSelect.CDPandMetric.
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.DefaultValue = RLViewSelect.CDPandMetric;
            m_ViewSwitch.Value = RLViewSelect.CDPandMetric;
            m_ViewSwitch.DisabledErrorMessage = "";
            m_ViewSwitch.FormatProvider = null;
            m_ViewSwitch.WrapAround = true;
            // Builds :DISPlay:CDPower:MS:VIEW1[:SELect]; the view number is fixed at 1 here, not
            // taken from the loop used for axis commands.
            SetScpiCommand(m_ViewSwitch, DispScpiText + ViewScpiText + "1" + "[:SELect]");
            // Alias path :DISPlay:TCDPower:VIEW1[:SELect] for the same parameter.
            SetScpiCommandAlias(m_ViewSwitch, DispAliasScpiText + ViewScpiText + "1" + "[:SELect]");
            // DefaultValue and Value are set separately here and throughout this method; each
            // parameter in this method has its starting value assigned explicitly.
            m_ViewSwitchNum.DefaultValue = 1;
            m_ViewSwitchNum.Key = "ViewSwitchNum";
            // The range 1..5 equals MAX_NUM_OF_VIEWS but is written as literals.
            m_ViewSwitchNum.MaxValue = 5;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;
            // Builds :DISPlay:CDPower:MS:VIEW1:NSELect, again with view 1 fixed.
            SetScpiCommand(m_ViewSwitchNum, DispScpiText + ViewScpiText + "1" + ":NSELect");
            SetScpiCommandAlias(m_ViewSwitchNum, DispAliasScpiText + ViewScpiText + "1" + ":NSELect");
            #endregion ViewSwitch

            #region y-axis controls
            #region Symbol Power 1
            // Symbol power 1 Y per-division in dB: 0.1..20, starting at 10. The step provider uses
            // 10 and the RPG provider 0.5, so one step of 10 from the default lands exactly on
            // MaxValue 20.
            m_yScaleDivSymbolPower1.DefaultValue = 10.0;
            m_yScaleDivSymbolPower1.DisabledErrorMessage = "";
            m_yScaleDivSymbolPower1.EntryQuantizer = null;
            // A is not a standard .NET numeric format specifier, so how {0:A3} renders depends on
            // the formatter in use; the error and code domain Y controls use F2, F3 or F4 instead.
            m_yScaleDivSymbolPower1.FormatString = "{0:A3}";
            m_yScaleDivSymbolPower1.FormattedValue = "1.50 ";
            m_yScaleDivSymbolPower1.MaxValue = 20;
            m_yScaleDivSymbolPower1.MinValue = 0.1;
            m_yScaleDivSymbolPower1.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower1;
            m_yScaleDivSymbolPower1.RpgTicksPerRevolution = 1;
            m_yScaleDivSymbolPower1.Value = 10.0;
            m_yScaleDivSymbolPower1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleDivSymbolPower1.DisplayName = "Y Scale/Div";
            // Two providers with different sizes: the constant step provider with 10.0 and the RPG
            // provider with 0.5.
            m_yScaleDivSymbolPower1.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivSymbolPower1.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleDivSymbolPower1.FormattedValueSuffix = "dB";
            #endregion

            #region Symbol Power 2                       
            // Same settings as symbol power 1 apart from the Key, so the two traces can be scaled
            // independently.
            m_yScaleDivSymbolPower2.DefaultValue = 10.0;
            m_yScaleDivSymbolPower2.DisabledErrorMessage = "";
            m_yScaleDivSymbolPower2.EntryQuantizer = null;
            m_yScaleDivSymbolPower2.FormatString = "{0:A3}";
            m_yScaleDivSymbolPower2.FormattedValue = "1.50 ";
            m_yScaleDivSymbolPower2.MaxValue = 20;
            m_yScaleDivSymbolPower2.MinValue = 0.1;
            m_yScaleDivSymbolPower2.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower2;
            m_yScaleDivSymbolPower2.RpgTicksPerRevolution = 1;
            m_yScaleDivSymbolPower2.Value = 10.0;
            m_yScaleDivSymbolPower2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleDivSymbolPower2.DisplayName = "Y Scale/Div";
            m_yScaleDivSymbolPower2.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivSymbolPower2.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleDivSymbolPower2.FormattedValueSuffix = "dB";
            #endregion

            #region MagError
            // Magnitude error per-division in percent: 0.1..50, starting at 1.0, with RPG step 0.1
            // and Accuracy Fixed(6).
            m_yScaleDivMagError.DefaultValue = 1.0;
            m_yScaleDivMagError.DisabledErrorMessage = "";
            m_yScaleDivMagError.EntryQuantizer = null;
            m_yScaleDivMagError.FormatString = "{0:F2}";
            m_yScaleDivMagError.FormattedValue = "1.50 ";
            m_yScaleDivMagError.MaxValue = 50.0;
            m_yScaleDivMagError.MinValue = 0.1;
            m_yScaleDivMagError.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.MagErrorInSymbol;
            m_yScaleDivMagError.RpgTicksPerRevolution = 1;
            m_yScaleDivMagError.Value = 1.0;
            m_yScaleDivMagError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6);
            m_yScaleDivMagError.DisplayName = "Y Scale/Div";
            m_yScaleDivMagError.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivMagError.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivMagError.FormattedValueSuffix = "%";
            #endregion

            #region Phase Error
            // Phase error per-division in degrees: 0.01..36000, starting at 0.5; its minimum is
            // the smallest of the Y per-division controls.
            m_yScaleDivPhaseError.DefaultValue = 0.5;
            m_yScaleDivPhaseError.DisabledErrorMessage = "";
            m_yScaleDivPhaseError.EntryQuantizer = null;
            m_yScaleDivPhaseError.FormatString = "{0:F2}";
            m_yScaleDivPhaseError.FormattedValue = "1.000 ";
            // MaxValue 36000 with the ° suffix set below.
            m_yScaleDivPhaseError.MaxValue = 36000;
            m_yScaleDivPhaseError.MinValue = 0.01;
            m_yScaleDivPhaseError.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol;
            m_yScaleDivPhaseError.RpgTicksPerRevolution = 1;
            m_yScaleDivPhaseError.Value = 0.5;
            m_yScaleDivPhaseError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6);
            m_yScaleDivPhaseError.DisplayName = "Y Scale/Div";
            m_yScaleDivPhaseError.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivPhaseError.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleDivPhaseError.FormattedValueSuffix = "°";
            #endregion

            #region Symbol EVM
            // EVM per-division in percent: 0.1..50, starting at 0.5.
            m_yScaleDivSymbolEvm.DefaultValue = 0.5;
            m_yScaleDivSymbolEvm.DisabledErrorMessage = "";
            m_yScaleDivSymbolEvm.EntryQuantizer = null;
            m_yScaleDivSymbolEvm.FormatString = "{0:F2}";
            m_yScaleDivSymbolEvm.FormattedValue = "1.000 ";
            m_yScaleDivSymbolEvm.MaxValue = 50;
            m_yScaleDivSymbolEvm.MinValue = 0.1;
            m_yScaleDivSymbolEvm.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.EvmInSymbol;
            m_yScaleDivSymbolEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivSymbolEvm.Value = 0.5;
            m_yScaleDivSymbolEvm.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6);
            m_yScaleDivSymbolEvm.DisplayName = "Y Scale/Div";
            m_yScaleDivSymbolEvm.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivSymbolEvm.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleDivSymbolEvm.FormattedValueSuffix = "%";
            #endregion

            #region Symbol Power 1
            // Symbol power Y reference level in dBm, -250..250, starting at 0, with format {0:F3}.
            m_yScaleRefSymbolPower1.DefaultValue = 0.0;
            m_yScaleRefSymbolPower1.DisabledErrorMessage = "";
            m_yScaleRefSymbolPower1.EntryQuantizer = null;
            m_yScaleRefSymbolPower1.FormatString = "{0:F3}";
            m_yScaleRefSymbolPower1.FormattedValue = "1.000 ";
            m_yScaleRefSymbolPower1.MaxValue = 250.0;
            m_yScaleRefSymbolPower1.MinValue = -250.0;
            m_yScaleRefSymbolPower1.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower1;
            m_yScaleRefSymbolPower1.RpgTicksPerRevolution = 1;
            m_yScaleRefSymbolPower1.Value = 0.0;
            m_yScaleRefSymbolPower1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleRefSymbolPower1.DisplayName = "Y Ref";
            m_yScaleRefSymbolPower1.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefSymbolPower1.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefSymbolPower1.FormattedValueSuffix = "dBm";
            #endregion

            #region Symbol Power 2
            // Same bounds and suffix as symbol power 1; only the Key differs.
            m_yScaleRefSymbolPower2.DefaultValue = 0.0;
            m_yScaleRefSymbolPower2.DisabledErrorMessage = "";
            m_yScaleRefSymbolPower2.EntryQuantizer = null;
            m_yScaleRefSymbolPower2.FormatString = "{0:F3}";
            m_yScaleRefSymbolPower2.FormattedValue = "1.000 ";
            m_yScaleRefSymbolPower2.MaxValue = 250.0;
            m_yScaleRefSymbolPower2.MinValue = -250.0;
            m_yScaleRefSymbolPower2.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower2;
            m_yScaleRefSymbolPower2.RpgTicksPerRevolution = 1;
            m_yScaleRefSymbolPower2.Value = 0.0;
            m_yScaleRefSymbolPower2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleRefSymbolPower2.DisplayName = "Y Ref";
            m_yScaleRefSymbolPower2.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefSymbolPower2.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefSymbolPower2.FormattedValueSuffix = "dBm";
            #endregion

            #region MagError
            // Magnitude error reference in percent, -500..500, with step 1.0 and RPG step 0.05.
            m_yScaleRefMagError.DefaultValue = 0.0;
            m_yScaleRefMagError.DisabledErrorMessage = "";
            m_yScaleRefMagError.EntryQuantizer = null;
            m_yScaleRefMagError.FormatString = "{0:F2}";
            m_yScaleRefMagError.FormattedValue = "0.00";
            m_yScaleRefMagError.MaxValue = 500;
            m_yScaleRefMagError.MinValue = -500;
            m_yScaleRefMagError.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.MagErrorInSymbol;
            m_yScaleRefMagError.RpgTicksPerRevolution = 1;
            m_yScaleRefMagError.Value = 0.0;
            m_yScaleRefMagError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleRefMagError.DisplayName = "Y Ref";
            m_yScaleRefMagError.StepProvider = new ConstantStepProvider(1.0);
            m_yScaleRefMagError.RpgProvider = new ConstantStepProvider(0.05);
            m_yScaleRefMagError.FormattedValueSuffix = "%";
            #endregion

            #region Phase Error
            // Phase error reference in degrees, -36000..36000, with step 0.5 and RPG step 0.125.
            m_yScaleRefPhaseError.DefaultValue = 0.0;
            m_yScaleRefPhaseError.DisabledErrorMessage = "";
            m_yScaleRefPhaseError.EntryQuantizer = null;
            m_yScaleRefPhaseError.FormatString = "{0:F2}";
            m_yScaleRefPhaseError.FormattedValue = "1.000 ";
            m_yScaleRefPhaseError.MaxValue = 36000;
            m_yScaleRefPhaseError.MinValue = -36000;
            m_yScaleRefPhaseError.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.PhaseErrorInSymbol;
            m_yScaleRefPhaseError.RpgTicksPerRevolution = 1;
            m_yScaleRefPhaseError.Value = 0.0;
            m_yScaleRefPhaseError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleRefPhaseError.DisplayName = "Y Ref";
            m_yScaleRefPhaseError.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefPhaseError.RpgProvider = new ConstantStepProvider(0.125);
            m_yScaleRefPhaseError.FormattedValueSuffix = "°";
            #endregion

            #region Symbol EVM
            // EVM reference in percent, -500..500, with step and RPG step both 0.5.
            m_yScaleRefSymbolEvm.DefaultValue = 0.0;
            m_yScaleRefSymbolEvm.DisabledErrorMessage = "";
            m_yScaleRefSymbolEvm.EntryQuantizer = null;
            m_yScaleRefSymbolEvm.FormatString = "{0:F2}";
            m_yScaleRefSymbolEvm.FormattedValue = "1.000 ";
            m_yScaleRefSymbolEvm.MaxValue = 500;
            m_yScaleRefSymbolEvm.MinValue = -500;
            m_yScaleRefSymbolEvm.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.EvmInSymbol;
            m_yScaleRefSymbolEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefSymbolEvm.Value = 0.0;
            m_yScaleRefSymbolEvm.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_yScaleRefSymbolEvm.DisplayName = "Y Ref";
            m_yScaleRefSymbolEvm.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefSymbolEvm.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefSymbolEvm.FormattedValueSuffix = "%";
            #endregion

            #region ChipPower
            m_yScaleRefPosChipPower.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosChipPower.DisabledErrorMessage = "";
            m_yScaleRefPosChipPower.FormatProvider = null;
            m_yScaleRefPosChipPower.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.ChipPower;
            m_yScaleRefPosChipPower.Value = YRefPosition.Top;
            m_yScaleRefPosChipPower.WrapAround = true;
            #endregion

            #region Symbol Power 1            
            // Symbol power traces start with YRefPosition.Top.
            m_yScaleRefPosSymbolPower1.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosSymbolPower1.DisabledErrorMessage = "";
            m_yScaleRefPosSymbolPower1.FormatProvider = null;
            m_yScaleRefPosSymbolPower1.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.SymbolPower1;
            m_yScaleRefPosSymbolPower1.Value = YRefPosition.Top;
            m_yScaleRefPosSymbolPower1.WrapAround = true;
            #endregion

            #region Symbol Power 2            
            m_yScaleRefPosSymbolPower2.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosSymbolPower2.DisabledErrorMessage = "";
            m_yScaleRefPosSymbolPower2.FormatProvider = null;
            m_yScaleRefPosSymbolPower2.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.SymbolPower2;
            m_yScaleRefPosSymbolPower2.Value = YRefPosition.Top;
            m_yScaleRefPosSymbolPower2.WrapAround = true;
            #endregion

            #region MagError            
            // Magnitude and phase error start centred: YRefPosition.Center.
            m_yScaleRefPosMagError.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosMagError.DisabledErrorMessage = "";
            m_yScaleRefPosMagError.FormatProvider = null;
            m_yScaleRefPosMagError.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.MagErrorInSymbol;
            m_yScaleRefPosMagError.Value = YRefPosition.Center;
            m_yScaleRefPosMagError.WrapAround = true;
            #endregion

            #region PhaseError            
            m_yScaleRefPosPhaseError.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosPhaseError.DisabledErrorMessage = "";
            m_yScaleRefPosPhaseError.FormatProvider = null;
            m_yScaleRefPosPhaseError.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol;
            m_yScaleRefPosPhaseError.Value = YRefPosition.Center;
            m_yScaleRefPosPhaseError.WrapAround = true;
            #endregion

            #region Symbol EVM            
            // EVM starts at YRefPosition.Bottom, the only Y reference position here that is
            // neither Top nor Center.
            m_yScaleRefPosSymbolEvm.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosSymbolEvm.DisabledErrorMessage = "";
            m_yScaleRefPosSymbolEvm.FormatProvider = null;
            m_yScaleRefPosSymbolEvm.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.EvmInSymbol;
            m_yScaleRefPosSymbolEvm.Value = YRefPosition.Bottom;
            m_yScaleRefPosSymbolEvm.WrapAround = true;
            #endregion

            #region Symbol Power 1 Changeable
            // Changeable flags start true and only get a key built from YScaleAutoChangeable plus
            // the trace name.
            m_YScaleAutoSymbolPower1Changable.DefaultValue = true;
            m_YScaleAutoSymbolPower1Changable.DisabledErrorMessage = "";
            m_YScaleAutoSymbolPower1Changable.Key = RLNameStringDisplay.YScaleAutoChangeable + RLNameStringDisplay.SymbolPower1;
            m_YScaleAutoSymbolPower1Changable.Value = true;
            #endregion

            #region Symbol Power 2 Changeable
            m_YScaleAutoSymbolPower2Changable.DefaultValue = true;
            m_YScaleAutoSymbolPower2Changable.DisabledErrorMessage = "";
            m_YScaleAutoSymbolPower2Changable.Key = RLNameStringDisplay.YScaleAutoChangeable + RLNameStringDisplay.SymbolPower2;
            m_YScaleAutoSymbolPower2Changable.Value = true;
            #endregion

            #region MagError Changeable
            m_YScaleAutoMagErrorChangeable.DefaultValue = true;
            m_YScaleAutoMagErrorChangeable.DisabledErrorMessage = "";
            m_YScaleAutoMagErrorChangeable.Key = RLNameStringDisplay.YScaleAutoChangeable + RLNameStringDisplay.MagErrorInSymbol;
            m_YScaleAutoMagErrorChangeable.Value = true;
            #endregion

            #region Phase Error Changeable
            m_YScaleAutoPhaseErrorChangeable.DefaultValue = true;
            m_YScaleAutoPhaseErrorChangeable.DisabledErrorMessage = "";
            m_YScaleAutoPhaseErrorChangeable.Key = RLNameStringDisplay.YScaleAutoChangeable + RLNameStringDisplay.PhaseErrorInSymbol;
            m_YScaleAutoPhaseErrorChangeable.Value = true;
            #endregion

            #region Symbol EVM Changeable
            m_YScaleAutoSymbolEvmChangeable.DefaultValue = true;
            m_YScaleAutoSymbolEvmChangeable.DisabledErrorMessage = "";
            m_YScaleAutoSymbolEvmChangeable.Key = RLNameStringDisplay.YScaleAutoChangeable + RLNameStringDisplay.EvmInSymbol;
            m_YScaleAutoSymbolEvmChangeable.Value = true;
            #endregion
                        
            #region ChipPower
            m_yScaleAutoChipPower.DefaultValue = true;
            m_yScaleAutoChipPower.DisabledErrorMessage = "";
            m_yScaleAutoChipPower.FormatProvider = null;
            m_yScaleAutoChipPower.FormattedValue = "Off";
            m_yScaleAutoChipPower.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.ChipPower;
            m_yScaleAutoChipPower.Value = true;
            m_yScaleAutoChipPower.WrapAround = true;
            #endregion

            #region Symbol Power 1
            // Auto-couple flags of the symbol traces start true; ConnectScpi later binds each to
            // its window's COUPle command.
            m_yScaleAutoSymbolPower1.DefaultValue = true;
            m_yScaleAutoSymbolPower1.DisabledErrorMessage = "";
            m_yScaleAutoSymbolPower1.FormatProvider = null;
            m_yScaleAutoSymbolPower1.FormattedValue = "Off";
            m_yScaleAutoSymbolPower1.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower1;
            m_yScaleAutoSymbolPower1.Value = true;
            m_yScaleAutoSymbolPower1.WrapAround = true;
            #endregion

            #region Symbol Power 2
            m_yScaleAutoSymbolPower2.DefaultValue = true;
            m_yScaleAutoSymbolPower2.DisabledErrorMessage = "";
            m_yScaleAutoSymbolPower2.FormatProvider = null;
            m_yScaleAutoSymbolPower2.FormattedValue = "Off";
            m_yScaleAutoSymbolPower2.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower2;
            m_yScaleAutoSymbolPower2.Value = true;
            m_yScaleAutoSymbolPower2.WrapAround = true;
            #endregion

            #region MagError
            m_yScaleAutoMagError.DefaultValue = true;
            m_yScaleAutoMagError.DisabledErrorMessage = "";
            m_yScaleAutoMagError.FormatProvider = null;
            m_yScaleAutoMagError.FormattedValue = "Off";
            m_yScaleAutoMagError.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.MagErrorInSymbol;
            m_yScaleAutoMagError.Value = true;
            m_yScaleAutoMagError.WrapAround = true;
            #endregion

            #region Phase Error
            m_yScaleAutoPhaseError.DefaultValue = true;
            m_yScaleAutoPhaseError.DisabledErrorMessage = "";
            m_yScaleAutoPhaseError.FormatProvider = null;
            m_yScaleAutoPhaseError.FormattedValue = "Off";
            m_yScaleAutoPhaseError.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol;
            m_yScaleAutoPhaseError.Value = true;
            m_yScaleAutoPhaseError.WrapAround = true;
            #endregion

            #region Symbol EVM
            m_yScaleAutoSymbolEvm.DefaultValue = true;
            m_yScaleAutoSymbolEvm.DisabledErrorMessage = "";
            m_yScaleAutoSymbolEvm.FormatProvider = null;
            m_yScaleAutoSymbolEvm.FormattedValue = "Off";
            m_yScaleAutoSymbolEvm.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.EvmInSymbol;
            m_yScaleAutoSymbolEvm.Value = true;
            m_yScaleAutoSymbolEvm.WrapAround = true;
            #endregion

            #region Code Domain Power 1
            // Code domain power Y per-division in dB: 0.1..20, formatted {0:F4} with Accuracy
            // Fixed(3) and RPG step 0.1.
            m_yScaleDivCodeDomainPower1.DefaultValue = 10.0;
            m_yScaleDivCodeDomainPower1.DisabledErrorMessage = "";
            m_yScaleDivCodeDomainPower1.EntryQuantizer = null;
            // F4 shows four decimals while Accuracy is Fixed(3); the two are configured
            // separately.
            m_yScaleDivCodeDomainPower1.FormatString = "{0:F4}";
            m_yScaleDivCodeDomainPower1.FormattedValue = "1.50 ";
            m_yScaleDivCodeDomainPower1.MaxValue = 20;
            m_yScaleDivCodeDomainPower1.MinValue = 0.1;
            m_yScaleDivCodeDomainPower1.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower1;
            m_yScaleDivCodeDomainPower1.RpgTicksPerRevolution = 1;
            m_yScaleDivCodeDomainPower1.Value = 10.0;
            m_yScaleDivCodeDomainPower1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleDivCodeDomainPower1.DisplayName = "Y Scale/Div";
            m_yScaleDivCodeDomainPower1.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivCodeDomainPower1.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 2
            m_yScaleDivCodeDomainPower2.DefaultValue = 10.0;
            m_yScaleDivCodeDomainPower2.DisabledErrorMessage = "";
            m_yScaleDivCodeDomainPower2.EntryQuantizer = null;
            m_yScaleDivCodeDomainPower2.FormatString = "{0:F4}";
            m_yScaleDivCodeDomainPower2.FormattedValue = "1.50 ";
            m_yScaleDivCodeDomainPower2.MaxValue = 20;
            m_yScaleDivCodeDomainPower2.MinValue = 0.1;
            m_yScaleDivCodeDomainPower2.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower2;
            m_yScaleDivCodeDomainPower2.RpgTicksPerRevolution = 1;
            m_yScaleDivCodeDomainPower2.Value = 10.2;
            m_yScaleDivCodeDomainPower2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleDivCodeDomainPower2.DisplayName = "Y Scale/Div";
            m_yScaleDivCodeDomainPower2.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivCodeDomainPower2.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 3
            m_yScaleDivCodeDomainPower3.DefaultValue = 10.0;
            m_yScaleDivCodeDomainPower3.DisabledErrorMessage = "";
            m_yScaleDivCodeDomainPower3.EntryQuantizer = null;
            m_yScaleDivCodeDomainPower3.FormatString = "{0:F4}";
            m_yScaleDivCodeDomainPower3.FormattedValue = "1.500 ";
            m_yScaleDivCodeDomainPower3.MaxValue = 20;
            m_yScaleDivCodeDomainPower3.MinValue = 0.1;
            m_yScaleDivCodeDomainPower3.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower3;
            m_yScaleDivCodeDomainPower3.RpgTicksPerRevolution = 1;
            m_yScaleDivCodeDomainPower3.Value = 10.3;
            m_yScaleDivCodeDomainPower3.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleDivCodeDomainPower3.DisplayName = "Y Scale/Div";
            m_yScaleDivCodeDomainPower3.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivCodeDomainPower3.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 4
            m_yScaleDivCodeDomainPower4.DefaultValue = 10.0;
            m_yScaleDivCodeDomainPower4.DisabledErrorMessage = "";
            m_yScaleDivCodeDomainPower4.EntryQuantizer = null;
            m_yScaleDivCodeDomainPower4.FormatString = "{0:F4}";
            m_yScaleDivCodeDomainPower4.FormattedValue = "1.50 ";
            m_yScaleDivCodeDomainPower4.MaxValue = 20;
            m_yScaleDivCodeDomainPower4.MinValue = 0.1;
            m_yScaleDivCodeDomainPower4.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower4;
            m_yScaleDivCodeDomainPower4.RpgTicksPerRevolution = 1;
            m_yScaleDivCodeDomainPower4.Value = 10.4;
            m_yScaleDivCodeDomainPower4.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleDivCodeDomainPower4.DisplayName = "Y Scale/Div";
            m_yScaleDivCodeDomainPower4.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivCodeDomainPower4.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Error
            m_yScaleDivCodeDomainError.DefaultValue = 10.0;
            m_yScaleDivCodeDomainError.DisabledErrorMessage = "";
            m_yScaleDivCodeDomainError.EntryQuantizer = null;
            m_yScaleDivCodeDomainError.FormatString = "{0:F4}";
            m_yScaleDivCodeDomainError.FormattedValue = "1.50 ";
            m_yScaleDivCodeDomainError.MaxValue = 20;
            m_yScaleDivCodeDomainError.MinValue = 0.1;
            m_yScaleDivCodeDomainError.Key = RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainError;
            m_yScaleDivCodeDomainError.RpgTicksPerRevolution = 1;
            m_yScaleDivCodeDomainError.Value = 10.5;
            m_yScaleDivCodeDomainError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleDivCodeDomainError.DisplayName = "Y Scale/Div";
            m_yScaleDivCodeDomainError.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleDivCodeDomainError.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 1
            // Code domain Y reference in dB, -250..250, formatted {0:F3}.
            m_yScaleRefCodeDomainPower1.DefaultValue = 0.0;
            m_yScaleRefCodeDomainPower1.DisabledErrorMessage = "";
            m_yScaleRefCodeDomainPower1.EntryQuantizer = null;
            m_yScaleRefCodeDomainPower1.FormatString = "{0:F3}";
            m_yScaleRefCodeDomainPower1.FormattedValue = "1.000 ";
            m_yScaleRefCodeDomainPower1.MaxValue = 250.0;
            m_yScaleRefCodeDomainPower1.MinValue = -250.0;
            m_yScaleRefCodeDomainPower1.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower1;
            m_yScaleRefCodeDomainPower1.RpgTicksPerRevolution = 1;
            m_yScaleRefCodeDomainPower1.Value = 0.1;
            m_yScaleRefCodeDomainPower1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower1.DisplayName = "Y Ref";
            m_yScaleRefCodeDomainPower1.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefCodeDomainPower1.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCodeDomainPower1.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 2
            m_yScaleRefCodeDomainPower2.DefaultValue = 0.0;
            m_yScaleRefCodeDomainPower2.DisabledErrorMessage = "";
            m_yScaleRefCodeDomainPower2.EntryQuantizer = null;
            m_yScaleRefCodeDomainPower2.FormatString = "{0:F3}";
            m_yScaleRefCodeDomainPower2.FormattedValue = "1.000 ";
            m_yScaleRefCodeDomainPower2.MaxValue = 250.0;
            m_yScaleRefCodeDomainPower2.MinValue = -250.0;
            m_yScaleRefCodeDomainPower2.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower2;
            m_yScaleRefCodeDomainPower2.RpgTicksPerRevolution = 1;
            m_yScaleRefCodeDomainPower2.Value = 0.2;
            m_yScaleRefCodeDomainPower2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower2.DisplayName = "Y Ref";
            m_yScaleRefCodeDomainPower2.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefCodeDomainPower2.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCodeDomainPower2.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 3
            m_yScaleRefCodeDomainPower3.DefaultValue = 0.0;
            m_yScaleRefCodeDomainPower3.DisabledErrorMessage = "";
            m_yScaleRefCodeDomainPower3.EntryQuantizer = null;
            m_yScaleRefCodeDomainPower3.FormatString = "{0:F3}";
            m_yScaleRefCodeDomainPower3.FormattedValue = "1.000 ";
            m_yScaleRefCodeDomainPower3.MaxValue = 250.0;
            m_yScaleRefCodeDomainPower3.MinValue = -250.0;
            m_yScaleRefCodeDomainPower3.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower3;
            m_yScaleRefCodeDomainPower3.RpgTicksPerRevolution = 1;
            m_yScaleRefCodeDomainPower3.Value = 0.3;
            m_yScaleRefCodeDomainPower3.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower3.DisplayName = "Y Ref";
            m_yScaleRefCodeDomainPower3.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefCodeDomainPower3.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCodeDomainPower3.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 4
            m_yScaleRefCodeDomainPower4.DefaultValue = 0.0;
            m_yScaleRefCodeDomainPower4.DisabledErrorMessage = "";
            m_yScaleRefCodeDomainPower4.EntryQuantizer = null;
            m_yScaleRefCodeDomainPower4.FormatString = "{0:F3}";
            m_yScaleRefCodeDomainPower4.FormattedValue = "1.000 ";
            m_yScaleRefCodeDomainPower4.MaxValue = 250.0;
            m_yScaleRefCodeDomainPower4.MinValue = -250.0;
            m_yScaleRefCodeDomainPower4.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower4;
            m_yScaleRefCodeDomainPower4.RpgTicksPerRevolution = 1;
            m_yScaleRefCodeDomainPower4.Value = 0.4;
            m_yScaleRefCodeDomainPower4.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower4.DisplayName = "Y Ref";
            m_yScaleRefCodeDomainPower4.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefCodeDomainPower4.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCodeDomainPower4.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Error
            m_yScaleRefCodeDomainError.DefaultValue = 0.0;
            m_yScaleRefCodeDomainError.DisabledErrorMessage = "";
            m_yScaleRefCodeDomainError.EntryQuantizer = null;
            m_yScaleRefCodeDomainError.FormatString = "{0:F3}";
            m_yScaleRefCodeDomainError.FormattedValue = "1.000 ";
            m_yScaleRefCodeDomainError.MaxValue = 250.0;
            m_yScaleRefCodeDomainError.MinValue = -250.0;
            m_yScaleRefCodeDomainError.Key = RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainError;
            m_yScaleRefCodeDomainError.RpgTicksPerRevolution = 1;
            m_yScaleRefCodeDomainError.Value = 0.5;
            m_yScaleRefCodeDomainError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainError.DisplayName = "Y Ref";
            m_yScaleRefCodeDomainError.StepProvider = new ConstantStepProvider(10.0);
            m_yScaleRefCodeDomainError.RpgProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCodeDomainError.FormattedValueSuffix = "dB";
            #endregion

            #region Code Domain Power 1
            // Code domain auto-couple flags start true; this is the third control ConnectScpi
            // binds for code domain windows.
            m_yScaleAutoCodeDomainPower1.DefaultValue = true;
            m_yScaleAutoCodeDomainPower1.DisabledErrorMessage = "";
            m_yScaleAutoCodeDomainPower1.FormatProvider = null;
            m_yScaleAutoCodeDomainPower1.FormattedValue = "Off";
            m_yScaleAutoCodeDomainPower1.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower1;
            m_yScaleAutoCodeDomainPower1.Value = true;
            m_yScaleAutoCodeDomainPower1.WrapAround = true;
            #endregion

            #region Code Domain Power 2
            m_yScaleAutoCodeDomainPower2.DefaultValue = true;
            m_yScaleAutoCodeDomainPower2.DisabledErrorMessage = "";
            m_yScaleAutoCodeDomainPower2.FormatProvider = null;
            m_yScaleAutoCodeDomainPower2.FormattedValue = "Off";
            m_yScaleAutoCodeDomainPower2.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower2;
            m_yScaleAutoCodeDomainPower2.Value = true;
            m_yScaleAutoCodeDomainPower2.WrapAround = true;
            #endregion

            #region Code Domain Power 3
            m_yScaleAutoCodeDomainPower3.DefaultValue = true;
            m_yScaleAutoCodeDomainPower3.DisabledErrorMessage = "";
            m_yScaleAutoCodeDomainPower3.FormatProvider = null;
            m_yScaleAutoCodeDomainPower3.FormattedValue = "Off";
            m_yScaleAutoCodeDomainPower3.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower3;
            m_yScaleAutoCodeDomainPower3.Value = true;
            m_yScaleAutoCodeDomainPower3.WrapAround = true;
            #endregion

            #region Code Domain Power 4
            m_yScaleAutoCodeDomainPower4.DefaultValue = true;
            m_yScaleAutoCodeDomainPower4.DisabledErrorMessage = "";
            m_yScaleAutoCodeDomainPower4.FormatProvider = null;
            m_yScaleAutoCodeDomainPower4.FormattedValue = "Off";
            m_yScaleAutoCodeDomainPower4.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower4;
            m_yScaleAutoCodeDomainPower4.Value = true;
            m_yScaleAutoCodeDomainPower4.WrapAround = true;
            #endregion

            #region Code Domain Error
            m_yScaleAutoCodeDomainError.DefaultValue = true;
            m_yScaleAutoCodeDomainError.DisabledErrorMessage = "";
            m_yScaleAutoCodeDomainError.FormatProvider = null;
            m_yScaleAutoCodeDomainError.FormattedValue = "Off";
            m_yScaleAutoCodeDomainError.Key = RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainError;
            m_yScaleAutoCodeDomainError.Value = true;
            m_yScaleAutoCodeDomainError.WrapAround = true;
            #endregion            

            #region Code Domain Power 1            
            // Code domain reference positions start at YRefPosition.Top.
            m_yScaleRefPosCodeDomainPower1.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower1.DisabledErrorMessage = "";
            m_yScaleRefPosCodeDomainPower1.FormatProvider = null;
            m_yScaleRefPosCodeDomainPower1.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.CodeDomainPower1;
            m_yScaleRefPosCodeDomainPower1.Value = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower1.WrapAround = true;
            #endregion

            #region Code Domain Power 2            
            m_yScaleRefPosCodeDomainPower2.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower2.DisabledErrorMessage = "";
            m_yScaleRefPosCodeDomainPower2.FormatProvider = null;
            m_yScaleRefPosCodeDomainPower2.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.CodeDomainPower2;
            m_yScaleRefPosCodeDomainPower2.Value = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower2.WrapAround = true;
            #endregion

            #region Code Domain Power 3            
            m_yScaleRefPosCodeDomainPower3.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower3.DisabledErrorMessage = "";
            m_yScaleRefPosCodeDomainPower3.FormatProvider = null;
            m_yScaleRefPosCodeDomainPower3.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.CodeDomainPower3;
            m_yScaleRefPosCodeDomainPower3.Value = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower3.WrapAround = true;
            #endregion

            #region Code Domain Power 4            
            m_yScaleRefPosCodeDomainPower4.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower4.DisabledErrorMessage = "";
            m_yScaleRefPosCodeDomainPower4.FormatProvider = null;
            m_yScaleRefPosCodeDomainPower4.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.CodeDomainPower4;
            m_yScaleRefPosCodeDomainPower4.Value = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower4.WrapAround = true;
            #endregion

            #region Code Domain Error            
            m_yScaleRefPosCodeDomainError.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCodeDomainError.DisabledErrorMessage = "";
            m_yScaleRefPosCodeDomainError.FormatProvider = null;
            m_yScaleRefPosCodeDomainError.Key = RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.CodeDomainError;
            m_yScaleRefPosCodeDomainError.Value = YRefPosition.Top;
            m_yScaleRefPosCodeDomainError.WrapAround = true;
            #endregion            
            #endregion y-axis controls

            #region x-axis controls
            #region Symbol Power 1
            // 100 * 0.64 - 0.01 evaluates to 63.99 (64 - 0.01) symbols per division; the next
            // lines then copy DefaultValue into Value, so both start equal.
            m_xScaleDivSymbolPower1.DefaultValue = 100 * 0.64 - 0.01;
            m_xScaleDivSymbolPower1.DisabledErrorMessage = "";
            m_xScaleDivSymbolPower1.EntryQuantizer = null;
            m_xScaleDivSymbolPower1.FormatString = "{0:F2}";
            m_xScaleDivSymbolPower1.FormattedValue = "1.00";
            m_xScaleDivSymbolPower1.MaxValue = 100000;
            m_xScaleDivSymbolPower1.MinValue = 0.1;
            m_xScaleDivSymbolPower1.Key = RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower1;
            m_xScaleDivSymbolPower1.RpgTicksPerRevolution = 1;
            // X controls use ThreePPDStepProvider instead of the constant step providers on the Y
            // axis, and no RPG provider is set for them.
            m_xScaleDivSymbolPower1.StepProvider = new ThreePPDStepProvider();
            // Copying DefaultValue rather than repeating the literal keeps the starting value tied
            // to the default expression above.
            m_xScaleDivSymbolPower1.Value = m_xScaleDivSymbolPower1.DefaultValue;
            m_xScaleDivSymbolPower1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleDivSymbolPower1.DisplayName = "X Scale/Div";
            m_xScaleDivSymbolPower1.FormattedValueSuffix = "symbols";
            #endregion

            #region Symbol Power 2
            m_xScaleDivSymbolPower2.DefaultValue = 100 * 0.64 - 0.01;
            m_xScaleDivSymbolPower2.DisabledErrorMessage = "";
            m_xScaleDivSymbolPower2.EntryQuantizer = null;
            m_xScaleDivSymbolPower2.FormatString = "{0:F2}";
            m_xScaleDivSymbolPower2.FormattedValue = "1.000";
            m_xScaleDivSymbolPower2.MaxValue = 100000;
            m_xScaleDivSymbolPower2.MinValue = 0.1;
            m_xScaleDivSymbolPower2.Key = RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower2;
            m_xScaleDivSymbolPower2.RpgTicksPerRevolution = 1;
            m_xScaleDivSymbolPower2.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivSymbolPower2.Value = m_xScaleDivSymbolPower2.DefaultValue;
            m_xScaleDivSymbolPower2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleDivSymbolPower2.DisplayName = "X Scale/Div";
            m_xScaleDivSymbolPower2.FormattedValueSuffix = "symbols";
            #endregion

            #region MagError
            // Error trace X per-division: 0.1..500000 symbols, starting at 6, a wider maximum than
            // the symbol power X controls.
            m_xScaleDivMagError.DefaultValue = 6.0;
            m_xScaleDivMagError.DisabledErrorMessage = "";
            m_xScaleDivMagError.EntryQuantizer = null;
            m_xScaleDivMagError.FormatString = "{0:F2}";
            m_xScaleDivMagError.FormattedValue = "1.000";
            m_xScaleDivMagError.MaxValue = 500000;
            m_xScaleDivMagError.MinValue = 0.1;
            m_xScaleDivMagError.Key = RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.MagErrorInSymbol;
            m_xScaleDivMagError.RpgTicksPerRevolution = 1;
            m_xScaleDivMagError.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivMagError.Value = m_xScaleDivMagError.DefaultValue;
            m_xScaleDivMagError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleDivMagError.DisplayName = "X Scale/Div";
            m_xScaleDivMagError.FormattedValueSuffix = "Symbols";
            #endregion

            #region Phase Error
            m_xScaleDivPhaseError.DefaultValue = 6.0;
            m_xScaleDivPhaseError.DisabledErrorMessage = "";
            m_xScaleDivPhaseError.EntryQuantizer = null;
            m_xScaleDivPhaseError.FormatString = "{0:F2}";
            m_xScaleDivPhaseError.FormattedValue = "1.000";
            m_xScaleDivPhaseError.MaxValue = 500000;
            m_xScaleDivPhaseError.MinValue = 0.1;
            m_xScaleDivPhaseError.Key = RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol;
            m_xScaleDivPhaseError.RpgTicksPerRevolution = 1;
            m_xScaleDivPhaseError.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivPhaseError.Value = m_xScaleDivPhaseError.DefaultValue;
            m_xScaleDivPhaseError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleDivPhaseError.DisplayName = "X Scale/Div";
            m_xScaleDivPhaseError.FormattedValueSuffix = "Symbols";
            #endregion

            #region Symbol EVM
            m_xScaleDivSymbolEvm.DefaultValue = 6.0;
            m_xScaleDivSymbolEvm.DisabledErrorMessage = "";
            m_xScaleDivSymbolEvm.EntryQuantizer = null;
            m_xScaleDivSymbolEvm.FormatString = "{0:F2}";
            m_xScaleDivSymbolEvm.FormattedValue = "1.000";
            m_xScaleDivSymbolEvm.MaxValue = 500000;
            m_xScaleDivSymbolEvm.MinValue = 0.1;
            m_xScaleDivSymbolEvm.Key = RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.EvmInSymbol;
            m_xScaleDivSymbolEvm.RpgTicksPerRevolution = 1;
            m_xScaleDivSymbolEvm.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivSymbolEvm.Value = m_xScaleDivSymbolEvm.DefaultValue;
            m_xScaleDivSymbolEvm.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleDivSymbolEvm.DisplayName = "X Scale/Div";
            m_xScaleDivSymbolEvm.FormattedValueSuffix = "Symbols";
            #endregion

            #region Symbol Power 1
            // Symbol power X reference: -100000..100000 symbols, starting at 0.
            m_xScaleRefSymbolPower1.DefaultValue = 0.0;
            m_xScaleRefSymbolPower1.DisabledErrorMessage = "";
            m_xScaleRefSymbolPower1.EntryQuantizer = null;
            m_xScaleRefSymbolPower1.FormatString = "{0:F2}";
            m_xScaleRefSymbolPower1.FormattedValue = "1.00";
            m_xScaleRefSymbolPower1.MaxValue = 100000;
            m_xScaleRefSymbolPower1.MinValue = -100000;
            m_xScaleRefSymbolPower1.Key = RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower1;
            m_xScaleRefSymbolPower1.RpgTicksPerRevolution = 1;
            m_xScaleRefSymbolPower1.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefSymbolPower1.Value = 0.0;
            m_xScaleRefSymbolPower1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_xScaleRefSymbolPower1.DisplayName = "X Ref";
            m_xScaleRefSymbolPower1.FormattedValueSuffix = "symbols";
            #endregion

            #region Symbol Power 2
            m_xScaleRefSymbolPower2.DefaultValue = 0.0;
            m_xScaleRefSymbolPower2.DisabledErrorMessage = "";
            m_xScaleRefSymbolPower2.EntryQuantizer = null;
            m_xScaleRefSymbolPower2.FormatString = "{0:F2}";
            m_xScaleRefSymbolPower2.FormattedValue = "1.00";
            m_xScaleRefSymbolPower2.MaxValue = 100000;
            m_xScaleRefSymbolPower2.MinValue = -100000;
            m_xScaleRefSymbolPower2.Key = RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower2;
            m_xScaleRefSymbolPower2.RpgTicksPerRevolution = 1;
            m_xScaleRefSymbolPower2.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefSymbolPower2.Value = 0.0;
            m_xScaleRefSymbolPower2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_xScaleRefSymbolPower2.DisplayName = "X Ref";
            m_xScaleRefSymbolPower2.FormattedValueSuffix = "symbols";
            #endregion

            #region MagError
            // Error trace X reference: MinValue 0 and MaxValue 5000000, starting at 0.
            m_xScaleRefMagError.DefaultValue = 0.0;
            m_xScaleRefMagError.DisabledErrorMessage = "";
            m_xScaleRefMagError.EntryQuantizer = null;
            m_xScaleRefMagError.FormatString = "{0:F2}";
            m_xScaleRefMagError.FormattedValue = "0.000";
            m_xScaleRefMagError.MaxValue = 5000000;
            m_xScaleRefMagError.MinValue = 0;
            m_xScaleRefMagError.Key = RLNameStringDisplay.XScaleRef + RLNameStringDisplay.MagErrorInSymbol;
            m_xScaleRefMagError.RpgTicksPerRevolution = 1;
            m_xScaleRefMagError.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefMagError.Value = 0.0;
            m_xScaleRefMagError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleRefMagError.DisplayName = "X Ref";
            m_xScaleRefMagError.FormattedValueSuffix = "Symbols";
            #endregion

            #region Phase Error
            m_xScaleRefPhaseError.DefaultValue = 0.0;
            m_xScaleRefPhaseError.DisabledErrorMessage = "";
            m_xScaleRefPhaseError.EntryQuantizer = null;
            m_xScaleRefPhaseError.FormatString = "{0:F2}";
            m_xScaleRefPhaseError.FormattedValue = "1.000";
            m_xScaleRefPhaseError.MaxValue = 5000000;
            m_xScaleRefPhaseError.MinValue = 0;
            m_xScaleRefPhaseError.Key = RLNameStringDisplay.XScaleRef + RLNameStringDisplay.PhaseErrorInSymbol;
            m_xScaleRefPhaseError.RpgTicksPerRevolution = 1;
            m_xScaleRefPhaseError.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefPhaseError.Value = 0.0;
            m_xScaleRefPhaseError.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleRefPhaseError.DisplayName = "X Ref";
            m_xScaleRefPhaseError.FormattedValueSuffix = "Symbols";
            #endregion

            #region Symbol EVM
            m_xScaleRefSymbolEvm.DefaultValue = 0.0;
            m_xScaleRefSymbolEvm.DisabledErrorMessage = "";
            m_xScaleRefSymbolEvm.EntryQuantizer = null;
            m_xScaleRefSymbolEvm.FormatString = "{0:F2}";
            m_xScaleRefSymbolEvm.FormattedValue = "1.000";
            m_xScaleRefSymbolEvm.MaxValue = 5000000;
            m_xScaleRefSymbolEvm.MinValue = 0;
            m_xScaleRefSymbolEvm.Key = RLNameStringDisplay.XScaleRef + RLNameStringDisplay.EvmInSymbol;
            m_xScaleRefSymbolEvm.RpgTicksPerRevolution = 1;
            m_xScaleRefSymbolEvm.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefSymbolEvm.Value = 0.0;
            m_xScaleRefSymbolEvm.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(4);
            m_xScaleRefSymbolEvm.DisplayName = "X Ref";
            m_xScaleRefSymbolEvm.FormattedValueSuffix = "Symbols";
            #endregion

            #region ChipPower
            m_xScaleRefPosChipPower.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosChipPower.DisabledErrorMessage = "";
            m_xScaleRefPosChipPower.FormatProvider = null;
            m_xScaleRefPosChipPower.Key = RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.ChipPower;
            m_xScaleRefPosChipPower.Value = XRefPosition.Left;
            m_xScaleRefPosChipPower.WrapAround = true;
            #endregion

            #region Symbol Power 1
            // Every X reference position, including chip power above, starts at XRefPosition.Left.
            m_xScaleRefPosSymbolPower1.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosSymbolPower1.DisabledErrorMessage = "";
            m_xScaleRefPosSymbolPower1.FormatProvider = null;
            m_xScaleRefPosSymbolPower1.Key = RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower1;
            m_xScaleRefPosSymbolPower1.Value = XRefPosition.Left;
            m_xScaleRefPosSymbolPower1.WrapAround = true;
            #endregion

            #region Symbol Power 2
            m_xScaleRefPosSymbolPower2.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosSymbolPower2.DisabledErrorMessage = "";
            m_xScaleRefPosSymbolPower2.FormatProvider = null;
            m_xScaleRefPosSymbolPower2.Key = RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower2;
            m_xScaleRefPosSymbolPower2.Value = XRefPosition.Left;
            m_xScaleRefPosSymbolPower2.WrapAround = true;
            #endregion
            #region MagError
            m_xScaleRefPosMagError.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosMagError.DisabledErrorMessage = "";
            m_xScaleRefPosMagError.FormatProvider = null;
            m_xScaleRefPosMagError.Key = RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.MagErrorInSymbol;
            m_xScaleRefPosMagError.Value = XRefPosition.Left;
            m_xScaleRefPosMagError.WrapAround = true;
            #endregion
            #region Phase Error
            m_xScaleRefPosPhaseError.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosPhaseError.DisabledErrorMessage = "";
            m_xScaleRefPosPhaseError.FormatProvider = null;
            m_xScaleRefPosPhaseError.Key = RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol;
            m_xScaleRefPosPhaseError.Value = XRefPosition.Left;
            m_xScaleRefPosPhaseError.WrapAround = true;
            #endregion
            #region Symbol EVM
            m_xScaleRefPosSymbolEvm.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosSymbolEvm.DisabledErrorMessage = "";
            m_xScaleRefPosSymbolEvm.FormatProvider = null;
            m_xScaleRefPosSymbolEvm.Key = RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.EvmInSymbol;
            m_xScaleRefPosSymbolEvm.Value = XRefPosition.Left;
            m_xScaleRefPosSymbolEvm.WrapAround = true;
            #endregion


            #region Symbol Power 1
            // X changeable flags start true and are keyed XScaleAutoChangeable plus the trace
            // name.
            m_XScaleAutoSymbolPower1Changeable.DefaultValue = true;
            m_XScaleAutoSymbolPower1Changeable.DisabledErrorMessage = "";
            m_XScaleAutoSymbolPower1Changeable.Key = RLNameStringDisplay.XScaleAutoChangeable + RLNameStringDisplay.SymbolPower1;
            m_XScaleAutoSymbolPower1Changeable.Value = true;
            #endregion

            #region Symbol Power 2
            m_XScaleAutoSymbolPower2Changeable.DefaultValue = true;
            m_XScaleAutoSymbolPower2Changeable.DisabledErrorMessage = "";
            m_XScaleAutoSymbolPower2Changeable.Key = RLNameStringDisplay.XScaleAutoChangeable + RLNameStringDisplay.SymbolPower2;
            m_XScaleAutoSymbolPower2Changeable.Value = true;
            #endregion

            #region MagError Changeable
            m_XScaleAutoMagErrorChangeable.DefaultValue = true;
            m_XScaleAutoMagErrorChangeable.DisabledErrorMessage = "";
            m_XScaleAutoMagErrorChangeable.Key = RLNameStringDisplay.XScaleAutoChangeable + RLNameStringDisplay.MagErrorInSymbol;
            m_XScaleAutoMagErrorChangeable.Value = true;
            #endregion

            #region Phase Error Changeable
            m_XScaleAutoPhaseErrorChangeable.DefaultValue = true;
            m_XScaleAutoPhaseErrorChangeable.DisabledErrorMessage = "";
            m_XScaleAutoPhaseErrorChangeable.Key = RLNameStringDisplay.XScaleAutoChangeable + RLNameStringDisplay.PhaseErrorInSymbol;
            m_XScaleAutoPhaseErrorChangeable.Value = true;
            #endregion

            #region Symbol EVM Changeable
            m_XScaleAutoSymbolEvmChangeable.DefaultValue = true;
            m_XScaleAutoSymbolEvmChangeable.DisabledErrorMessage = "";
            m_XScaleAutoSymbolEvmChangeable.Key = RLNameStringDisplay.XScaleAutoChangeable + RLNameStringDisplay.EvmInSymbol;
            m_XScaleAutoSymbolEvmChangeable.Value = true;
            #endregion            

            #region ChipPower
            m_xScaleAutoChipPower.DefaultValue = true;
            m_xScaleAutoChipPower.DisabledErrorMessage = "";
            m_xScaleAutoChipPower.FormatProvider = null;
            m_xScaleAutoChipPower.FormattedValue = "Off";
            m_xScaleAutoChipPower.Key = RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.ChipPower;
            m_xScaleAutoChipPower.Value = true;
            m_xScaleAutoChipPower.WrapAround = true;
            #endregion

            #region Symbol Power 1
            // X auto-couple flags of the symbol traces start true; ConnectScpi binds them to
            // :TRACe:X[:SCALe]:COUPle.
            m_xScaleAutoSymbolPower1.DefaultValue = true;
            m_xScaleAutoSymbolPower1.DisabledErrorMessage = "";
            m_xScaleAutoSymbolPower1.FormatProvider = null;
            m_xScaleAutoSymbolPower1.FormattedValue = "Off";
            m_xScaleAutoSymbolPower1.Key = RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower1;
            m_xScaleAutoSymbolPower1.Value = true;
            m_xScaleAutoSymbolPower1.WrapAround = true;
            #endregion

            #region Symbol Power 2
            m_xScaleAutoSymbolPower2.DefaultValue = true;
            m_xScaleAutoSymbolPower2.DisabledErrorMessage = "";
            m_xScaleAutoSymbolPower2.FormatProvider = null;
            m_xScaleAutoSymbolPower2.FormattedValue = "Off";
            m_xScaleAutoSymbolPower2.Key = RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower2;
            m_xScaleAutoSymbolPower2.Value = true;
            m_xScaleAutoSymbolPower2.WrapAround = true;
            #endregion

            #region MagError
            m_xScaleAutoMagError.DefaultValue = true;
            m_xScaleAutoMagError.DisabledErrorMessage = "";
            m_xScaleAutoMagError.FormatProvider = null;
            m_xScaleAutoMagError.FormattedValue = "Off";
            m_xScaleAutoMagError.Key = RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.MagErrorInSymbol;
            m_xScaleAutoMagError.Value = true;
            m_xScaleAutoMagError.WrapAround = true;
            #endregion

            #region Phase Error
            m_xScaleAutoPhaseError.DefaultValue = true;
            m_xScaleAutoPhaseError.DisabledErrorMessage = "";
            m_xScaleAutoPhaseError.FormatProvider = null;
            m_xScaleAutoPhaseError.FormattedValue = "Off";
            m_xScaleAutoPhaseError.Key = RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol;
            m_xScaleAutoPhaseError.Value = true;
            m_xScaleAutoPhaseError.WrapAround = true;
            #endregion

            #region Symbol EVM
            m_xScaleAutoSymbolEvm.DefaultValue = true;
            m_xScaleAutoSymbolEvm.DisabledErrorMessage = "";
            m_xScaleAutoSymbolEvm.FormatProvider = null;
            m_xScaleAutoSymbolEvm.FormattedValue = "Off";
            m_xScaleAutoSymbolEvm.Key = RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.EvmInSymbol;
            m_xScaleAutoSymbolEvm.Value = true;
            m_xScaleAutoSymbolEvm.WrapAround = true;
            #endregion
            #endregion x-axis controls

            #region Code Offset parameters    
            // Code span start: 0..448, starting at 0, formatted {0:D}. Its range is fixed and
            // independent of the stop number.
            m_codeSpanStartCodeNumber.Key = RLNameStringDisplay.CodeSpan + RLNameStringDisplay.StartCodeNumber;
            m_codeSpanStartCodeNumber.DisplayName = "Start";
            m_codeSpanStartCodeNumber.FormatString = "{0:D}";
            m_codeSpanStartCodeNumber.MaxValue = 448;
            m_codeSpanStartCodeNumber.MinValue = 0;
            m_codeSpanStartCodeNumber.DefaultValue = 0;
            m_codeSpanStartCodeNumber.Value = 0;

            // Expand flag starts false, with FormattedValue Off.
            m_codeSpanExpand.DisabledErrorMessage = "";
            m_codeSpanExpand.FormatProvider = null;
            m_codeSpanExpand.FormattedValue = "Off";
            m_codeSpanExpand.Key = RLNameStringDisplay.CodeSpan + RLNameStringDisplay.Expand;
            m_codeSpanExpand.Value = false;
            m_codeSpanExpand.WrapAround = true;
            m_codeSpanExpand.DefaultValue = false;

            // Code span stop: 0..511, starting at 511, so the starting span runs from 0 to 511.
            m_codeSpanStopCodeNumber.Key = RLNameStringDisplay.CodeSpan + RLNameStringDisplay.StopCodeNumber;
            m_codeSpanStopCodeNumber.DisplayName = "Stop";
            m_codeSpanStopCodeNumber.FormatString = "{0:D}";
            m_codeSpanStopCodeNumber.MaxValue = 511;
            m_codeSpanStopCodeNumber.MinValue = 0;
            m_codeSpanStopCodeNumber.DefaultValue = 511;
            m_codeSpanStopCodeNumber.Value = 511;
            #endregion Code Offset parameters

            #region Composite parameters

            // Code domain composite starts on, with FormattedValue On.
            m_codeDomainComposite.DefaultValue = true;
            m_codeDomainComposite.DisabledErrorMessage = "";
            m_codeDomainComposite.FormatProvider = null;
            m_codeDomainComposite.FormattedValue = "On";
            m_codeDomainComposite.Key = RLNameStringDisplay.CodeDomainComposite;
            m_codeDomainComposite.Value = true;
            m_codeDomainComposite.WrapAround = true;

            // Only key, format {0:A4} and suffix sps are set for the symbol rate; no range,
            // default or value is assigned here.
            m_codeDomainCompositeSymbolRate.Key = RLNameStringDisplay.CodeDomainCompositeSymbolRate;
            m_codeDomainCompositeSymbolRate.FormatString = "{0:A4}";
            m_codeDomainCompositeSymbolRate.FormattedValueSuffix = "sps";

            // Chip power composite starts on.
            m_chipPowerComposite.DefaultValue = true;
            m_chipPowerComposite.DisabledErrorMessage = "";
            m_chipPowerComposite.FormatProvider = null;
            m_chipPowerComposite.FormattedValue = "On";
            m_chipPowerComposite.Key = RLNameStringDisplay.ChipPowerComposite;
            m_chipPowerComposite.Value = true;
            m_chipPowerComposite.WrapAround = true;
            // Fixed path rather than one built in the layout loop, with an alias under
            // DISPlay:TCDPower.
            SetScpiCommand(m_chipPowerComposite, "DISPlay:CDPower:MS:CHIP:COMPosite[:STATe]");
            SetScpiCommandAlias(m_chipPowerComposite, "DISPlay:TCDPower:CHIP:COMPosite[:STATe]");

            #endregion Composite parameters

            // Code order starts at CodeOrder.Hadmard and is bound to
            // :CALCulate:CDPower:MS:WCODe:ORDer and :CALCulate:TCDPower:WCODe:ORDer.
            m_CodeOrder.DefaultValue = CodeOrder.Hadmard;
            m_CodeOrder.Key = "CodeOrder";
            m_CodeOrder.Value = CodeOrder.Hadmard;
            SetScpiCommand(m_CodeOrder, CalcScpiText + ":WCODe:ORDer");
            SetScpiCommandAlias(m_CodeOrder, CalcAliasScpiText + ":WCODe:ORDer");

            // Bits format gets only a key and a starting value of BINARY_FORMAT.
            m_DemodBitFormat.Key = "DemodBitsFormat";
            m_DemodBitFormat.Value = DemodBitsFormatType.BINARY_FORMAT;

            // Paging gets only a key and a starting value of PrevPage.
            m_PageAction.Key = "PageAction";
            m_PageAction.Value = PagingType.PrevPage;

            // IQ combined starts off, both as Value and DefaultValue.
            m_IQCombined.Key = "IQCombined";
            m_IQCombined.Value = false;
            m_IQCombined.DefaultValue = false;
            // Fixed IQ combined paths under CALCulate:CDPower:MS, with a CALCulate:TCDPower alias.
            SetScpiCommand(m_IQCombined, "CALCulate:CDPower:MS:IQ:COMBined[:STATe]");
            SetScpiCommandAlias(m_IQCombined, "CALCulate:TCDPower:IQ:COMBined[:STATe]");

            // Consolidate marker -----------------------
            m_ConsolidatedMarker.Key = RLNameStringDisplay.ConsolidatedMarker;
            // Consolidated marker starts on.
            m_ConsolidatedMarker.Value = true;
            m_ConsolidatedMarker.DefaultValue = true;
            // Fixed marker paths, with the alias under DISPlay:TCDPower.
            SetScpiCommand(m_ConsolidatedMarker, "DISPlay:CDPower:MS:MARKer:CONSolidated");
            SetScpiCommandAlias(m_ConsolidatedMarker, "DISPlay:TCDPower:MARKer:CONSolidated");
        }
        
        /// <summary>
        /// Fills the Hashtable with the parameters that the layout loops look up, keyed by prefix
        /// plus trace name. Symbol traces get Y and X per-division, reference, reference position
        /// and auto entries; code domain traces get Y per-division, reference and auto entries.
        /// Code span and composite parameters are also entered. Assigning through the Hashtable
        /// indexer replaces an existing entry instead of throwing, so a duplicate key keeps only
        /// the last object assigned.
        /// </summary>
        private void InitParameterTable()
        {
            #region IEnumParameter Setting Table
            #region YScaleDiv Table
            // These keys repeat the strings given to each parameter's Key in
            // InitializeDataObjects, but the two are set separately, so renaming one does not
            // update the other.
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.MagErrorInSymbol] = m_yScaleDivMagError;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol] = m_yScaleDivPhaseError;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.EvmInSymbol] = m_yScaleDivSymbolEvm;

            // Symbol power per-division entries, looked up for VIEW4 and VIEW5 WINDow2.
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower1] = m_yScaleDivSymbolPower1;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower2] = m_yScaleDivSymbolPower2;
            #endregion

            #region YScaleRef Table
            // Y reference entries of the symbol traces, read by both ConnectScpi and
            // ConnectRecall.
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.MagErrorInSymbol] = m_yScaleRefMagError;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.PhaseErrorInSymbol] = m_yScaleRefPhaseError;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.EvmInSymbol] = m_yScaleRefSymbolEvm;

            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower1] = m_yScaleRefSymbolPower1;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower2] = m_yScaleRefSymbolPower2;
            #endregion

            #region YScaleRefPos Table
            // Y reference-position entries; only symbol traces have them, matching the RPOSition
            // command that only symbol windows receive.
            m_parameterTable[RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.MagErrorInSymbol] = m_yScaleRefPosMagError;

            m_parameterTable[RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol] = m_yScaleRefPosPhaseError;
            m_parameterTable[RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.EvmInSymbol] = m_yScaleRefPosSymbolEvm;

            m_parameterTable[RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.SymbolPower1] = m_yScaleRefPosSymbolPower1;
            m_parameterTable[RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.SymbolPower2] = m_yScaleRefPosSymbolPower2;
            #endregion

            #region YScaleAuto Table
            // Y auto entries of the symbol traces.
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.MagErrorInSymbol] = m_yScaleAutoMagError;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol] = m_yScaleAutoPhaseError;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.EvmInSymbol] = m_yScaleAutoSymbolEvm;

            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower1] = m_yScaleAutoSymbolPower1;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower2] = m_yScaleAutoSymbolPower2;
            #endregion

            #region YScaleDiv Table
            // Code domain Y per-division entries; both ConnectScpi and ConnectRecall read these.
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower1] = m_yScaleDivCodeDomainPower1;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower2] = m_yScaleDivCodeDomainPower2;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower3] = m_yScaleDivCodeDomainPower3;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower4] = m_yScaleDivCodeDomainPower4;
            m_parameterTable[RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainError] = m_yScaleDivCodeDomainError;
            #endregion

            #region YScaleRef Table
            // Code domain Y reference entries; both ConnectScpi and ConnectRecall read these.
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower1] = m_yScaleRefCodeDomainPower1;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower2] = m_yScaleRefCodeDomainPower2;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower3] = m_yScaleRefCodeDomainPower3;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower4] = m_yScaleRefCodeDomainPower4;
            m_parameterTable[RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainError] = m_yScaleRefCodeDomainError;
            #endregion

            #region YScaleAuto Table
            // Code domain auto entries; ConnectScpi reads these, ConnectRecall does not.
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower1] = m_yScaleAutoCodeDomainPower1;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower2] = m_yScaleAutoCodeDomainPower2;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower3] = m_yScaleAutoCodeDomainPower3;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainPower4] = m_yScaleAutoCodeDomainPower4;
            m_parameterTable[RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.CodeDomainError] = m_yScaleAutoCodeDomainError;
            #endregion
            #endregion
            #region IBoolean / IInt / IList Parameters Setting Table 
            //XScaleDiv Table
            m_parameterTable[RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.MagErrorInSymbol] = m_xScaleDivMagError;
            // X per-division entries of the symbol traces.
            m_parameterTable[RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol] = m_xScaleDivPhaseError;
            m_parameterTable[RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.EvmInSymbol] = m_xScaleDivSymbolEvm;
            m_parameterTable[RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower1] = m_xScaleDivSymbolPower1;
            m_parameterTable[RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower2] = m_xScaleDivSymbolPower2;

            //XScaleRef Table
            m_parameterTable[RLNameStringDisplay.XScaleRef + RLNameStringDisplay.MagErrorInSymbol] = m_xScaleRefMagError;
            // X reference entries of the symbol traces.
            m_parameterTable[RLNameStringDisplay.XScaleRef + RLNameStringDisplay.PhaseErrorInSymbol] = m_xScaleRefPhaseError;
            m_parameterTable[RLNameStringDisplay.XScaleRef + RLNameStringDisplay.EvmInSymbol] = m_xScaleRefSymbolEvm;
            m_parameterTable[RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower1] = m_xScaleRefSymbolPower1;
            m_parameterTable[RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower2] = m_xScaleRefSymbolPower2;

            //XScaleRefPos Table
            m_parameterTable[RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.MagErrorInSymbol] = m_xScaleRefPosMagError;
            // X reference-position entries of the symbol traces.
            m_parameterTable[RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol] = m_xScaleRefPosPhaseError;
            m_parameterTable[RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.EvmInSymbol] = m_xScaleRefPosSymbolEvm;
            m_parameterTable[RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower1] = m_xScaleRefPosSymbolPower1;
            m_parameterTable[RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower2] = m_xScaleRefPosSymbolPower2;

            //XScaleAuto Table
            m_parameterTable[RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.MagErrorInSymbol] = m_xScaleAutoMagError;
            // X auto entries of the symbol traces.
            m_parameterTable[RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol] = m_xScaleAutoPhaseError;
            m_parameterTable[RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.EvmInSymbol] = m_xScaleAutoSymbolEvm;
            m_parameterTable[RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower1] = m_xScaleAutoSymbolPower1;
            m_parameterTable[RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower2] = m_xScaleAutoSymbolPower2;

            #region Code Span
            // Code span entries are not read by the layout loops; ConnectRecall reaches start and
            // stop through their fields instead.
            m_parameterTable[RLNameStringDisplay.CodeSpan + RLNameStringDisplay.StartCodeNumber] = m_codeSpanStartCodeNumber;
            m_parameterTable[RLNameStringDisplay.CodeSpan + RLNameStringDisplay.StopCodeNumber] = m_codeSpanStopCodeNumber;
            m_parameterTable[RLNameStringDisplay.CodeSpan + RLNameStringDisplay.Expand] = m_codeSpanExpand;
            #endregion

            #region Composite Setting Table
            // Composite entries, also reached by ConnectRecall through their fields rather than by
            // key.
            m_parameterTable[RLNameStringDisplay.CodeDomainComposite] = m_codeDomainComposite;
            m_parameterTable[RLNameStringDisplay.CodeDomainCompositeSymbolRate] = m_codeDomainCompositeSymbolRate;

            m_parameterTable[RLNameStringDisplay.ChipPowerComposite] = m_chipPowerComposite;
            #endregion

            #endregion
        }
        /// <summary>
        /// Attaches SCPI paths and aliases to the scale parameters of every window that shows a
        /// trace. It walks 5 views × 4 windows, builds the prefix
        /// :DISPlay:CDPower:MS:VIEW&lt;i+1&gt;:WINDow&lt;j+1&gt; and its TCDPower twin, and looks
        /// up parameters by prefix plus the cell's trace name. Symbol windows get eight X and Y
        /// commands, code domain windows get three Y commands, and cells that are NONE in both
        /// tables get nothing. InitParameterTable must have run first.
        /// </summary>
        private void ConnectScpi()
        {
            { 
                // X and Y Axis Controls
                string viewName;
                // Going by the code, windowNumber and windowName hold the view part (:VIEW), while
                // viewNumber and viewName hold the window part (:WINDow).
                string viewNumber;
                string windowName;
                string windowNumber;
                string xRefControlKey;
                string xPerDivControlKey;
                string xPositionOffsetControlKey;
                string xAutoControlKey;
                string yRefControlKey;
                string yPerDivControlKey;
                string yPositionOffsetControlKey;
                string yAutoControlKey;
                string scpiPrefix;
                string scpiPrefixAlias;
                string xRefScpi;
                string xPerDivScpi;
                string xPositionOffsetScpi;
                string xAutoScpi;
                string yRefScpi;
                string yPerDivScpi;
                string yPositionOffsetScpi;
                string yAutoScpi;
                string xRefScpiAlias;
                string xPerDivScpiAlias;
                string xPositionOffsetScpiAlias;
                string xAutoScpiAlias;
                string yRefScpiAlias;
                string yPerDivScpiAlias;
                string yPositionOffsetScpiAlias;
                string yAutoScpiAlias;
                // i is the view row, 0..4, which becomes VIEW1..VIEW5.
                for (int i = 0; i < MAX_NUM_OF_VIEWS; i++)
                {
                    // windowNumber holds the 1-based view number here. It is overwritten with a
                    // trace name inside the inner loop, but windowName has already been built from
                    // it, so later windows of the same view still get the right :VIEW part.
                    windowNumber = (i + 1).ToString();
                    windowName = ViewScpiText + windowNumber;
                    // j is the window column, 0..3, which becomes WINDow1..WINDow4.
                    for (int j = 0; j < MAX_NUM_OF_WINDOWS; j++)
                    {
                        // viewNumber and viewName are rebuilt for every column, so they always
                        // match j.
                        viewNumber = (j + 1).ToString();
                        viewName = WindowScpiText + viewNumber;
                        // For i=3 and j=1 this gives :DISPlay:CDPower:MS:VIEW4:WINDow2, the symbol
                        // power 1 window.
                        scpiPrefix = DispScpiText + windowName + viewName;
                        scpiPrefixAlias = DispAliasScpiText + windowName + viewName;
                        // Symbol cells take precedence, so a cell named in both tables would get
                        // only the symbol commands.
                        if (WinTableSymbol[i, j] != RLNameStringDisplay.NONE) // wintablesymbols refers to which type of trace are in the window if it's uses the symbol y axis
                        {
                            // Each suffix is appended to the window prefix; for example, VIEW3
                            // WINDow1 gets
                            // :DISPlay:CDPower:MS:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel.
                            xRefScpi = scpiPrefix + XRefScpiText;
                            xPerDivScpi = scpiPrefix + XPDivScpiText;
                            xPositionOffsetScpi = scpiPrefix + XRPosScpiText;
                            xAutoScpi = scpiPrefix + XAutoScpiText;
                            yRefScpi = scpiPrefix + YRefScpiText;
                            yPerDivScpi = scpiPrefix + YPDivScpiText;
                            yPositionOffsetScpi = scpiPrefix + YRPosScpiText;
                            yAutoScpi = scpiPrefix + YAutoScpiText;

                            // The same eight suffixes appended to the TCDPower prefix.
                            xRefScpiAlias = scpiPrefixAlias + XRefScpiText;
                            xPerDivScpiAlias = scpiPrefixAlias + XPDivScpiText;
                            xPositionOffsetScpiAlias = scpiPrefixAlias + XRPosScpiText;
                            xAutoScpiAlias = scpiPrefixAlias + XAutoScpiText;
                            yRefScpiAlias = scpiPrefixAlias + YRefScpiText;
                            yPerDivScpiAlias = scpiPrefixAlias + YPDivScpiText;
                            yPositionOffsetScpiAlias = scpiPrefixAlias + YRPosScpiText;
                            yAutoScpiAlias = scpiPrefixAlias + YAutoScpiText;

                            // windowNumber is reused for the trace name, for example
                            // MagErrorInSymbol for VIEW3 WINDow1, which selects the parameter keys
                            // below.
                            windowNumber = WinTableSymbol[i, j];                             

                            // Keys repeat the concatenations in InitParameterTable. A key with no
                            // entry makes the Hashtable indexer return null, and the cast to
                            // IParameter passes that null on unchanged.
                            xRefControlKey = RLNameStringDisplay.XScaleRef + windowNumber;
                            xPerDivControlKey = RLNameStringDisplay.XScaleDiv + windowNumber;
                            xPositionOffsetControlKey = RLNameStringDisplay.XScaleRefPos + windowNumber;
                            xAutoControlKey = RLNameStringDisplay.XScaleAuto + windowNumber;
                            yRefControlKey = RLNameStringDisplay.YScaleRef + windowNumber;
                            yPerDivControlKey = RLNameStringDisplay.YScaleDiv + windowNumber;
                            yPositionOffsetControlKey = RLNameStringDisplay.YScaleRefPos + windowNumber;                            
                            yAutoControlKey = RLNameStringDisplay.YScaleAuto + windowNumber;

                            // Primary paths go to SetScpiCommand and aliases to
                            // SetScpiCommandAlias, using the same parameter objects.
                            SetScpiCommand((IParameter)m_parameterTable[xRefControlKey], xRefScpi);
                            SetScpiCommand((IParameter)m_parameterTable[xPerDivControlKey], xPerDivScpi);
                            SetScpiCommand((IParameter)m_parameterTable[xPositionOffsetControlKey], xPositionOffsetScpi);
                            SetScpiCommand((IParameter)m_parameterTable[xAutoControlKey], xAutoScpi);
                            SetScpiCommand((IParameter)m_parameterTable[yRefControlKey], yRefScpi);
                            SetScpiCommand((IParameter)m_parameterTable[yPerDivControlKey], yPerDivScpi);
                            SetScpiCommand((IParameter)m_parameterTable[yPositionOffsetControlKey], yPositionOffsetScpi);
                            SetScpiCommand((IParameter)m_parameterTable[yAutoControlKey], yAutoScpi);

                            // TCDPower aliases for the same eight parameters.
                            SetScpiCommandAlias((IParameter)m_parameterTable[xRefControlKey], xRefScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[xPerDivControlKey], xPerDivScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[xPositionOffsetControlKey], xPositionOffsetScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[xAutoControlKey], xAutoScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[yRefControlKey], yRefScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[yPerDivControlKey], yPerDivScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[yPositionOffsetControlKey], yPositionOffsetScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[yAutoControlKey], yAutoScpiAlias);                            
                        }
                        else if (WinTableCodeDomain[i, j] != RLNameStringDisplay.NONE) // code domain windows use only the y axis controls
                        {
                            // Code domain windows get only RLEVel, PDIVision and COUPle: no X
                            // paths and no Y RPOSition.
                            yRefScpi = scpiPrefix + YRefScpiText;
                            yPerDivScpi = scpiPrefix + YPDivScpiText;
                            yAutoScpi = scpiPrefix + YAutoScpiText;

                            // Alias versions of the three code domain Y paths.
                            yRefScpiAlias = scpiPrefixAlias + YRefScpiText;
                            yPerDivScpiAlias = scpiPrefixAlias + YPDivScpiText;
                            yAutoScpiAlias = scpiPrefixAlias + YAutoScpiText;

                            // Trace name from the code domain table, for example CodeDomainError
                            // for VIEW2 WINDow2.
                            windowNumber = WinTableCodeDomain[i, j];                            

                            // These three key forms are the only code domain ones in
                            // ParameterTable, so adding a fourth control here also needs a
                            // matching table entry.
                            yRefControlKey = RLNameStringDisplay.YScaleRef + windowNumber;
                            yPerDivControlKey = RLNameStringDisplay.YScaleDiv + windowNumber;                            
                            yAutoControlKey = RLNameStringDisplay.YScaleAuto + windowNumber;

                            // Primary paths for the three code domain Y controls; the aliases
                            // follow.
                            SetScpiCommand((IParameter)m_parameterTable[yRefControlKey], yRefScpi);
                            SetScpiCommand((IParameter)m_parameterTable[yPerDivControlKey], yPerDivScpi);                            
                            SetScpiCommand((IParameter)m_parameterTable[yAutoControlKey], yAutoScpi);

                            SetScpiCommandAlias((IParameter)m_parameterTable[yRefControlKey], yRefScpiAlias);
                            SetScpiCommandAlias((IParameter)m_parameterTable[yPerDivControlKey], yPerDivScpiAlias);                         
                            SetScpiCommandAlias((IParameter)m_parameterTable[yAutoControlKey], yAutoScpiAlias);
                        }                        
                    }
                }
            }
        }
        /// <summary>
        /// Sets SaveRecallType to 2 on the scale parameters of every laid-out window, then on code
        /// span start and stop and the two code domain composite parameters and chip power
        /// composite. It walks the same tables with the same precedence as ConnectScpi: symbol
        /// windows mark all eight X/Y controls, while code domain windows mark only Y reference and
        /// per-division. Each direct cast to ISetting throws InvalidCastException if the object
        /// does not implement it, and a null entry from an absent key throws when the property is
        /// set.
        /// </summary>
        private void ConnectRecall()
        {
            #region Connect Recall
            // Here windowName holds a trace name, not an SCPI fragment.
            string windowName;
            string xRefControlKey;
            string xPerDivControlKey;
            string xPositionOffsetControlKey;
            string xAutoControlKey;
            string yRefControlKey;
            string yPerDivControlKey;
            string yPositionOffsetControlKey;
            string yAutoControlKey;

            // Same traversal as ConnectScpi: i is the view row and j the window column.
            for (int i = 0; i < MAX_NUM_OF_VIEWS; i++)
            {
                for (int j = 0; j < MAX_NUM_OF_WINDOWS; j++)
                {
                    // Symbol cells are checked first; code domain cells count only where the
                    // symbol cell is NONE.
                    if (WinTableSymbol[i, j] != RLNameStringDisplay.NONE)
                    {
                        // Each of the eight keys built from this trace name is set to
                        // SaveRecallType 2 just below.
                        windowName = WinTableSymbol[i, j];
                        xRefControlKey = RLNameStringDisplay.XScaleRef + windowName;
                        xPerDivControlKey = RLNameStringDisplay.XScaleDiv + windowName;
                        xPositionOffsetControlKey = RLNameStringDisplay.XScaleRefPos + windowName;
                        xAutoControlKey = RLNameStringDisplay.XScaleAuto + windowName;
                        yRefControlKey = RLNameStringDisplay.YScaleRef + windowName;
                        yPerDivControlKey = RLNameStringDisplay.YScaleDiv + windowName;
                        yPositionOffsetControlKey = RLNameStringDisplay.YScaleRefPos + windowName;
                        yAutoControlKey = RLNameStringDisplay.YScaleAuto + windowName;

                        ((ISetting)m_parameterTable[xRefControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[xPerDivControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[xPositionOffsetControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[xAutoControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[yRefControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[yPerDivControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[yPositionOffsetControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[yAutoControlKey]).SaveRecallType = 2;
                    }
                    else if (WinTableCodeDomain[i, j] != RLNameStringDisplay.NONE)
                    {
                        // Code domain windows mark only the reference and per-division parameters;
                        // their auto flags are not changed here.
                        windowName = WinTableCodeDomain[i, j];
                        yRefControlKey = RLNameStringDisplay.YScaleRef + windowName;
                        yPerDivControlKey = RLNameStringDisplay.YScaleDiv + windowName;
                        ((ISetting)m_parameterTable[yRefControlKey]).SaveRecallType = 2;
                        ((ISetting)m_parameterTable[yPerDivControlKey]).SaveRecallType = 2;
                    }
                }
            }

            ((ISetting)m_codeSpanStartCodeNumber).SaveRecallType = 2;
            ((ISetting)m_codeSpanStopCodeNumber).SaveRecallType = 2;

            ((ISetting)m_codeDomainComposite).SaveRecallType = 2;
            ((ISetting)m_codeDomainCompositeSymbolRate).SaveRecallType = 2;
            ((ISetting)m_chipPowerComposite).SaveRecallType = 2;
            #endregion
        }
        #endregion
    }
    #endregion
}
