/*
 * Builds the parameter objects behind the display settings of a code-domain-power measurement and
 * configures them: view selection, per-window X and Y scaling, code span, composite flags, code
 * order and demodulated bit format. The constructor runs five steps in a fixed order. It creates
 * every object, then gives each one its key, limits, defaults and formatting. It then registers
 * the scale and code-span parameters in a hashtable under composite string keys. Finally it walks
 * two view-by-window layout tables to bind those entries to SCPI command and alias paths and to
 * set a save/recall type on them. The hashtable is the state these steps share, and callers can
 * reach it through ParameterTable.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using System.Collections;
using Keysight.SA.Data;
using Keysight.SA.Application;


namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Each window-level setting has its own parameter object. Its key is a setting prefix from
    /// NameStringDisplay joined to a trace name, so NameStringDisplay.YScaleDiv +
    /// NameStringDisplay.SlotPower1 names the Y per-division setting of the SlotPower1 trace. View
    /// selection, code order, bit format and I/Q combination are not tied to a window, so
    /// InitializeDataObjects gives them their SCPI paths directly rather than through the layout
    /// tables.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {

        /// <summary>
        /// Returns the factory's own Hashtable, not a copy, so callers see every entry that
        /// InitParameterTable made, and any change they make affects later lookups in this class.
        /// Values come back typed as object and must be cast. A key that was never added yields
        /// null rather than an exception.
        /// </summary>
        public Hashtable ParameterTable
        {
            get { return m_parameterTable; }
        }

        /// <summary>
        /// Together these two constants size both layout tables and bound the view and window loops
        /// in ConnectScpi and ConnectRecall, so each pass visits 5 × 4 = 20 cells. The
        /// ViewSwitchNum range in InitializeDataObjects uses the literal 5 rather than this
        /// constant, so the two must be changed together.
        /// </summary>
        public const int MAX_NUM_OF_VIEWS   = 5;
        public const int MAX_NUM_OF_WINDOWS = 4;

        /// <summary>
        /// View selector over ViewSelect. It starts at CDPandMetric, has WrapAround set, and is
        /// bound only to the VIEW1 SELect path.
        /// </summary>
        private IEnumParameter m_ViewSwitch;
        /// <summary>
        /// Numeric view selection, limited to 1 through 5 and bound to the NSELect node under
        /// VIEW1.
        /// </summary>
        private IIntParameter m_ViewSwitchNum;
        /// <summary>
        /// Per-division amplitude settings: a relative one for magnitude traces and an absolute one
        /// for I/Q traces. They are protected so derived factories can reach them, and they are not
        /// entered in the parameter table, so the layout passes below never touch them.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScalePerDivisionMag;
        protected IAmplitudeParameter m_yScalePerDivisionIQ;
        /// <summary>
        /// One flag per trace, all created true. Each key is NameStringDisplay.YScaleAutoChangeable
        /// joined to the trace name, covering chip power, both slot powers, the four
        /// code-domain-power traces and the code-domain-error trace.
        /// </summary>
        private IBooleanParameter m_YScaleAutoChangeableChipPower;
        private IBooleanParameter m_YScaleAutoChangeableSlotPower1;
        private IBooleanParameter m_YScaleAutoChangeableSlotPower2;
        private IBooleanParameter m_YScaleAutoChangeableCdp1;
        private IBooleanParameter m_YScaleAutoChangeableCdp2;
        private IBooleanParameter m_YScaleAutoChangeableCdp3;
        private IBooleanParameter m_YScaleAutoChangeableCdp4;
        private IBooleanParameter m_YScaleAutoChangeableCde;
        /// <summary>
        /// Y scale of the chip-power trace and the two slot-power traces: per-division, reference
        /// level, reference position and coupling. All twelve are entered in the parameter table,
        /// and the symbol branch of ConnectScpi binds them to window SCPI paths.
        /// </summary>
        private IDoubleParameter m_yScaleDivChipPower;
        private IDoubleParameter m_yScaleDivSlotPower1;
        private IDoubleParameter m_yScaleDivSlotPower2;
        private IDoubleParameter m_yScaleRefChipPower;
        private IDoubleParameter m_yScaleRefSlotPower1;
        private IDoubleParameter m_yScaleRefSlotPower2;
        private IEnumParameter m_yScaleRefPosChipPower;
        private IEnumParameter m_yScaleRefPosSlotPower1;
        private IEnumParameter m_yScaleRefPosSlotPower2;
        private IBooleanParameter m_yScaleAutoChipPower;
        private IBooleanParameter m_yScaleAutoSlotPower1;
        private IBooleanParameter m_yScaleAutoSlotPower2;
        /// <summary>
        /// Y scale of the four code-domain-power traces and the code-domain-error trace. For these
        /// traces ConnectScpi binds only per-division, reference level and coupling. The
        /// reference-position group below carries keys but has no table entry.
        /// </summary>
        private IDoubleParameter m_yScaleDivCodeDomainPower1;
        private IDoubleParameter m_yScaleDivCodeDomainPower2;
        private IDoubleParameter m_yScaleDivCodeDomainPower3;
        private IDoubleParameter m_yScaleDivCodeDomainPower4;
        private IDoubleParameter m_yScaleDivCodeDomainError;
        private IDoubleParameter m_yScaleRefCodeDomainPower1;
        private IDoubleParameter m_yScaleRefCodeDomainPower2;
        private IDoubleParameter m_yScaleRefCodeDomainPower3;
        private IDoubleParameter m_yScaleRefCodeDomainPower4;
        private IDoubleParameter m_yScaleRefCodeDomainError;
        private IBooleanParameter m_yScaleAutoCodeDomainPower1;
        private IBooleanParameter m_yScaleAutoCodeDomainPower2;
        private IBooleanParameter m_yScaleAutoCodeDomainPower3;
        private IBooleanParameter m_yScaleAutoCodeDomainPower4;
        private IBooleanParameter m_yScaleAutoCodeDomainError;
        private IEnumParameter m_yScaleRefPosCodeDomainPower1;
        private IEnumParameter m_yScaleRefPosCodeDomainPower2;
        private IEnumParameter m_yScaleRefPosCodeDomainPower3;
        private IEnumParameter m_yScaleRefPosCodeDomainPower4;
        private IEnumParameter m_yScaleRefPosCodeDomainError;
        /// <summary>
        /// X scale exists only for the chip-power and slot-power traces. The code-domain traces
        /// have no X-scale parameters, so the code-domain branch of ConnectScpi binds Y paths
        /// alone.
        /// </summary>
        private IBooleanParameter m_XScaleAutoChangeableChipPower;
        private IBooleanParameter m_XScaleAutoChangeableSlotPower1;
        private IBooleanParameter m_XScaleAutoChangeableSlotPower2;
        private IDoubleParameter m_xScaleDivChipPower;
        private IDoubleParameter m_xScaleDivSlotPower1;
        private IDoubleParameter m_xScaleDivSlotPower2;
        private IDoubleParameter m_xScaleRefChipPower;
        private IDoubleParameter m_xScaleRefSlotPower1;
        private IDoubleParameter m_xScaleRefSlotPower2;
        private IEnumParameter m_xScaleRefPosChipPower;
        private IEnumParameter m_xScaleRefPosSlotPower1;
        private IEnumParameter m_xScaleRefPosSlotPower2;
        private IBooleanParameter m_xScaleAutoChipPower;
        private IBooleanParameter m_xScaleAutoSlotPower1;
        private IBooleanParameter m_xScaleAutoSlotPower2;
        /// <summary>
        /// Code span limits, counted in code numbers, plus an expand flag. Start and stop are bound
        /// to CDOMain:SPAN paths at the end of ConnectScpi.
        /// </summary>
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IBooleanParameter m_codeSpanExpand;
        /// <summary>
        /// Composite flags and the composite symbol rate, bound to SBOundary and CPOWer paths after
        /// the window loops in ConnectScpi.
        /// </summary>
        private IBooleanParameter m_codeDomainComposite;
        private IIntParameter m_codeDomainCompositeSymbolRate;
        private IBooleanParameter m_chipPowerComposite;
        /// <summary>
        /// Code ordering, protected for derived factories. It is bound to the WCODe:ORDer path in
        /// InitializeDataObjects.
        /// </summary>
        protected IEnumParameter m_CodeOrder;
        /// <summary>
        /// I/Q combination flag and demodulated-bit format. Each is bound directly with a command
        /// and an alias in InitializeDataObjects.
        /// </summary>
        private IBooleanParameter m_IQCombined;
        private IEnumParameter m_DemodBitFormat;
        /// <summary>
        /// Paging request, protected and starting at PrevPage. This class gives it a key and a
        /// value but no SCPI path.
        /// </summary>
        protected IEnumParameter m_PageAction;

        /// <summary>
        /// Building blocks for SCPI paths. They are read only while the constructor runs, so
        /// assigning new text afterwards does not change commands that are already bound. Each
        /// alias form is the main form without the :BTS node, for example :DISPlay:CDPower versus
        /// :DISPlay:CDPower:BTS.
        /// </summary>
        public String DispScpiText = ":DISPlay:CDPower:BTS";
        public String DispAliasScpiText = ":DISPlay:CDPower";
        public String CalcScpiText = ":CALCulate:CDPower:BTS";
        public String CalcAliasScpiText = ":CALCulate:CDPower";
        /// <summary>
        /// ConnectScpi appends a 1-based number to the view and window nodes, so view index 2 and
        /// window index 3 give :VIEW3 and :WINDow4.
        /// </summary>
        public String ViewScpiText = ":VIEW";
        public String WindowScpiText = ":WINDow";
        /// <summary>
        /// Scale nodes appended to a window path. Square brackets mark an optional SCPI node, so
        /// [:SCALe] may be left out by the sender. The X group is applied only to chip and slot
        /// traces, while the Y group applies to every trace named in a layout table.
        /// </summary>
        public String XRefScpiText = ":TRACe:X[:SCALe]:RLEVel";
        public String XPDivScpiText = ":TRACe:X[:SCALe]:PDIVision";
        public String XRPosScpiText = ":TRACe:X[:SCALe]:RPOSition";
        public String XAutoScpiText = ":TRACe:X[:SCALe]:COUPle";
        public String YRefScpiText = ":TRACe:Y[:SCALe]:RLEVel";
        public String YPDivScpiText = ":TRACe:Y[:SCALe]:PDIVision";
        public String YRPosScpiText = ":TRACe:Y[:SCALe]:RPOSition";
        public String YAutoScpiText = ":TRACe:Y[:SCALe]:COUPle";

        /// <summary>
        /// Code-domain layout. The row is the zero-based view index and the column is the
        /// zero-based window index. Occupied cells are view 1 window 1 for CodeDomainPower1, view 2
        /// windows 1 and 2 for CodeDomainPower2 and CodeDomainError, and window 1 of views 3 and 4
        /// for CodeDomainPower3 and CodeDomainPower4, counting from 1. View 5 is empty. Both
        /// connect passes consult this table only where the symbol table cell is empty.
        /// </summary>
        readonly string[,] WinTableCodeDomain
                               = new string [MAX_NUM_OF_VIEWS,MAX_NUM_OF_WINDOWS] 
                                 {{ NameStringDisplay.CodeDomainPower1, NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE },
                                  { NameStringDisplay.CodeDomainPower2, NameStringDisplay.CodeDomainError, NameStringDisplay.NONE, NameStringDisplay.NONE },
                                  { NameStringDisplay.CodeDomainPower3, NameStringDisplay.NONE, NameStringDisplay.NONE,  NameStringDisplay.NONE },
                                  { NameStringDisplay.CodeDomainPower4, NameStringDisplay.NONE, NameStringDisplay.NONE,  NameStringDisplay.NONE },
                                  { NameStringDisplay.NONE,  NameStringDisplay.NONE, NameStringDisplay.NONE,  NameStringDisplay.NONE },
                        };            
        /// <summary>
        /// Chip-power and slot-power layout on the same view-by-window grid. Counting from 1, view
        /// 3 holds SlotPower1 in window 2 and ChipPower in window 4, and view 4 holds SlotPower2 in
        /// window 2. None of these cells is occupied in the code-domain table as well. Each trace
        /// name therefore appears in exactly one window, and each of its parameters receives one
        /// SCPI binding.
        /// </summary>
        readonly string[,] WinTableSymbol     
                               = new string [MAX_NUM_OF_VIEWS+1,MAX_NUM_OF_WINDOWS] 
                                 {
                                  { NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE },
                                  { NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE },
                                  { NameStringDisplay.NONE, NameStringDisplay.SlotPower1, NameStringDisplay.NONE, NameStringDisplay.ChipPower },
                                  { NameStringDisplay.NONE, NameStringDisplay.SlotPower2, NameStringDisplay.NONE, NameStringDisplay.NONE },
                                  { NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE },
                                  { NameStringDisplay.NONE, NameStringDisplay.NONE, NameStringDisplay.NONE,  NameStringDisplay.NONE },
                        };   


        /// <summary>
        /// Registry that maps a composite key to a parameter object. It is created at field
        /// initialization, so it already exists when the constructor body starts filling it.
        /// </summary>
        Hashtable m_parameterTable = new Hashtable();


        /// <summary>
        /// The five steps must stay in this order. Initialization writes to objects that
        /// CreateDataObjects allocates, and both connect passes find their targets only through the
        /// table that InitParameterTable fills. Running ConnectRecall before the table is filled
        /// would cast a null entry and throw NullReferenceException on its first assignment.
        /// </summary>
        public DisplayStateFactory()
            : base("CdpWcdmaDisplayParameterStateFactory")
        {
            // Every later step dereferences the fields assigned here.
            CreateDataObjects();
            // Sets keys, ranges, defaults and display formats. It also binds the view, code order,
            // bit format and I/Q combination paths, which do not depend on the layout tables.
            InitializeDataObjects();
            // Fills the table under the same composite keys that both connect passes rebuild from
            // the layout tables.
            InitParameterTable();

            // Binds per-window scale parameters by walking the layout tables, then binds the
            // code-span and composite parameters.
            ConnectScpi();
            // Gives the same save/recall type to the parameters reached through the layout tables
            // and to the code-span and composite parameters.
            ConnectRecall();
        }


        #region CreateDataObjects and InitializeDataObjects
        /// <summary>
        /// Only allocates objects; keys, limits and values are set in InitializeDataObjects. Every
        /// enum parameter is built with the same (true, null) arguments, with only the enum type
        /// differing.
        /// </summary>
        private void CreateDataObjects()
        {
            m_ViewSwitch                = new EnumParameter<ViewSelect>(true, null);
            m_ViewSwitchNum             = new IntParameter();

            //Y轴比例
            m_yScalePerDivisionMag       = new RelativeAmplitudeParameter();
            m_yScalePerDivisionIQ        = new AmplitudeParameter();

            m_YScaleAutoChangeableChipPower = new BooleanParameter();
            m_YScaleAutoChangeableSlotPower1 = new BooleanParameter();
            m_YScaleAutoChangeableSlotPower2 = new BooleanParameter();
            // Code-domain flags: one for each of the four power traces and one for the error
            // trace.
            m_YScaleAutoChangeableCdp1 = new BooleanParameter();
            m_YScaleAutoChangeableCdp2 = new BooleanParameter();
            m_YScaleAutoChangeableCdp3 = new BooleanParameter();
            m_YScaleAutoChangeableCdp4 = new BooleanParameter();
            m_YScaleAutoChangeableCde = new BooleanParameter();


            //Each
            m_yScaleDivChipPower        = new DoubleParameter();
            m_yScaleDivSlotPower1       = new DoubleParameter();
            m_yScaleDivSlotPower2       = new DoubleParameter();
            m_yScaleRefChipPower        = new DoubleParameter();
            m_yScaleRefSlotPower1       = new DoubleParameter();
            m_yScaleRefSlotPower2       = new DoubleParameter();
            // Y reference positions use the YRefPosition enum, and the X ones further down use
            // XRefPosition, so the two groups cannot hold each other's values.
            m_yScaleRefPosChipPower     = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosSlotPower1    = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosSlotPower2    = new EnumParameter<YRefPosition>(true, null);
            m_yScaleAutoChipPower       = new BooleanParameter();
            m_yScaleAutoSlotPower1      = new BooleanParameter();
            m_yScaleAutoSlotPower2      = new BooleanParameter();

            // Five groups of code-domain parameters, in the order CodeDomainPower1 to 4 and then
            // CodeDomainError. The same order recurs in the initialization and table code below.
            m_yScaleDivCodeDomainPower1   = new DoubleParameter();
            m_yScaleDivCodeDomainPower2   = new DoubleParameter();
            m_yScaleDivCodeDomainPower3   = new DoubleParameter();
            m_yScaleDivCodeDomainPower4   = new DoubleParameter();
            m_yScaleDivCodeDomainError    = new DoubleParameter();
            
            m_yScaleRefCodeDomainPower1   = new DoubleParameter();
            m_yScaleRefCodeDomainPower2   = new DoubleParameter();
            m_yScaleRefCodeDomainPower3   = new DoubleParameter();
            m_yScaleRefCodeDomainPower4   = new DoubleParameter();
            m_yScaleRefCodeDomainError    = new DoubleParameter();

            m_yScaleAutoCodeDomainPower1  = new BooleanParameter();
            m_yScaleAutoCodeDomainPower2  = new BooleanParameter();
            m_yScaleAutoCodeDomainPower3  = new BooleanParameter();
            m_yScaleAutoCodeDomainPower4  = new BooleanParameter();
            m_yScaleAutoCodeDomainError   = new BooleanParameter();

            m_yScaleRefPosCodeDomainPower1   = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosCodeDomainPower2   = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosCodeDomainPower3   = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosCodeDomainPower4   = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosCodeDomainError    = new EnumParameter<YRefPosition>(true, null);

            //X轴 Each
            m_XScaleAutoChangeableChipPower = new BooleanParameter();
            m_XScaleAutoChangeableSlotPower1 = new BooleanParameter();
            m_XScaleAutoChangeableSlotPower2 = new BooleanParameter();

            // X-axis groups, only for chip power and the two slot powers.
            m_xScaleDivChipPower        = new DoubleParameter();
            m_xScaleDivSlotPower1       = new DoubleParameter();
            m_xScaleDivSlotPower2       = new DoubleParameter();
            m_xScaleRefChipPower        = new DoubleParameter();
            m_xScaleRefSlotPower1       = new DoubleParameter();
            m_xScaleRefSlotPower2       = new DoubleParameter();
            m_xScaleRefPosChipPower     = new EnumParameter<XRefPosition>(true, null);
            m_xScaleRefPosSlotPower1    = new EnumParameter<XRefPosition>(true, null);
            m_xScaleRefPosSlotPower2    = new EnumParameter<XRefPosition>(true, null);
            m_xScaleAutoChipPower       = new BooleanParameter();
            m_xScaleAutoSlotPower1      = new BooleanParameter();
            m_xScaleAutoSlotPower2      = new BooleanParameter();

            //编码域选项
            m_codeSpanStartCodeNumber = new IntParameter();
            m_codeSpanStopCodeNumber  = new IntParameter();
            m_codeSpanExpand          = new BooleanParameter();

            // Composite flags and symbol rate sit outside any per-window group.
            m_codeDomainComposite = new BooleanParameter();
            m_codeDomainCompositeSymbolRate = new IntParameter();
            m_chipPowerComposite = new BooleanParameter();

            // Enum parameters over CodeOrder, DemodBitsFormatType and PagingType.
            m_CodeOrder = new EnumParameter<CodeOrder>(true, null);
            m_IQCombined = new BooleanParameter();
            m_DemodBitFormat = new EnumParameter<DemodBitsFormatType>(true, null);

            m_PageAction = new EnumParameter<PagingType>(true, null);
        }

        /// <summary>
        /// Configures each parameter in turn. The per-trace groups repeat the same property list
        /// and differ in key suffix, range, default, starting value and unit text.
        /// InitParameterTable builds its table keys separately rather than reading the Key
        /// property. A key changed here therefore needs the same change there, or the connect
        /// passes will still find the object under the old string.
        /// </summary>
        private void InitializeDataObjects()
        {
            // View selection starts at CDPandMetric, which is also its default.
            m_ViewSwitch.Key                    = "ViewSwitch";
            m_ViewSwitch.DefaultValue           = ViewSelect.CDPandMetric;
            m_ViewSwitch.Value                  = ViewSelect.CDPandMetric;
            m_ViewSwitch.DisabledErrorMessage   = "";        
            m_ViewSwitch.FormatProvider         = null;
            m_ViewSwitch.WrapAround             = true;

            // Composes to :DISPlay:CDPower:BTS:VIEW1[:SELect], with the alias
            // :DISPlay:CDPower:VIEW1[:SELect]. This binding always names VIEW1 and is not part of
            // the layout-table passes.
            SetScpiCommand(m_ViewSwitch,         DispScpiText + ViewScpiText + "1" + "[:SELect]");
            SetScpiCommandAlias(m_ViewSwitch,    DispAliasScpiText + ViewScpiText + "1" + "[:SELect]");

            // Accepts 1 to 5, the same count as MAX_NUM_OF_VIEWS, and is reached at
            // :DISPlay:CDPower:BTS:VIEW1:NSELect.
            m_ViewSwitchNum.DefaultValue        = 1;
            m_ViewSwitchNum.Key                 = "ViewSwitchNum";
            m_ViewSwitchNum.MaxValue            = 5;
            m_ViewSwitchNum.MinValue            = 1;
            m_ViewSwitchNum.Value               = 1;
            SetScpiCommand(m_ViewSwitchNum,      DispScpiText + ViewScpiText + "1" + ":NSELect");
            SetScpiCommandAlias(m_ViewSwitchNum, DispAliasScpiText + ViewScpiText + "1" + ":NSELect");

            //Y轴比例
            m_yScalePerDivisionMag.DefaultValue         = 5;
            // The magnitude per-division value starts at its default of 5.
            m_yScalePerDivisionMag.Value                = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key                  = "YScalePerDivisionMag";

            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key                   = "YScalePerDivisionIQ";
            // I/Q per-division is held internally in volts and starts at its default of 0.1.
            m_yScalePerDivisionIQ.InternalUnit          = AntennaAmplitudeUnit.V;
            m_yScalePerDivisionIQ.DefaultValue          = 0.1;
            m_yScalePerDivisionIQ.Value                 = m_yScalePerDivisionIQ.DefaultValue;

            ////////////////////////Y轴每Each格比例尺大小
            
            m_yScaleDivChipPower.DefaultValue           = 10;
            // Chip-power Y per-division. Limits are 0.1 to 20 dB, the default is 10, the step key
            // moves 0.5 and the knob moves 0.01. The starting Value is 1 rather than the default.
            // {0:F2} is the standard .NET fixed-point format with two decimals, so 1 displays as
            // 1.00 with the dB suffix.
            m_yScaleDivChipPower.DisabledErrorMessage   = "";
            m_yScaleDivChipPower.EntryQuantizer         = null;
            m_yScaleDivChipPower.FormatString           = "{0:F2}";
            m_yScaleDivChipPower.FormattedValue         = "1.50 ";
            m_yScaleDivChipPower.MaxValue               = 20;
            m_yScaleDivChipPower.MinValue               = 0.1;
            m_yScaleDivChipPower.Key                    = NameStringDisplay.YScaleDiv + NameStringDisplay.ChipPower;
            m_yScaleDivChipPower.RpgTicksPerRevolution  = 1;
            m_yScaleDivChipPower.Value                  = 1;
            m_yScaleDivChipPower.Accuracy               = AccuracyFactory.Fixed(6);
            m_yScaleDivChipPower.DisplayName            = "Y Scale/Div";
            m_yScaleDivChipPower.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivChipPower.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivChipPower.FormattedValueSuffix   = "dB";


            // Slot-power 1 Y per-division has the chip-power limits and step sizes. It starts at
            // 10 and uses the {0:A3} format with two-digit accuracy instead of six.
            m_yScaleDivSlotPower1.DefaultValue          = 10;
            m_yScaleDivSlotPower1.DisabledErrorMessage  = "";
            m_yScaleDivSlotPower1.EntryQuantizer        = null;
            m_yScaleDivSlotPower1.FormatString          = "{0:A3}";
            m_yScaleDivSlotPower1.FormattedValue        = "1.50 ";
            m_yScaleDivSlotPower1.MaxValue              = 20;
            m_yScaleDivSlotPower1.MinValue              = 0.1;
            m_yScaleDivSlotPower1.Key                   = NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower1;
            m_yScaleDivSlotPower1.RpgTicksPerRevolution = 1;
            m_yScaleDivSlotPower1.Value                 = 10;
            m_yScaleDivSlotPower1.Accuracy              = AccuracyFactory.Fixed(2);
            m_yScaleDivSlotPower1.DisplayName           = "Y Scale/Div";
            m_yScaleDivSlotPower1.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivSlotPower1.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivSlotPower1.FormattedValueSuffix   = "dB";


            // Same settings as slot power 1, keyed with the SlotPower2 suffix.
            m_yScaleDivSlotPower2.DefaultValue          = 10;
            m_yScaleDivSlotPower2.DisabledErrorMessage  = "";
            m_yScaleDivSlotPower2.EntryQuantizer        = null;
            m_yScaleDivSlotPower2.FormatString          = "{0:A3}";
            m_yScaleDivSlotPower2.FormattedValue        = "1.50 ";
            m_yScaleDivSlotPower2.MaxValue              = 20;
            m_yScaleDivSlotPower2.MinValue              = 0.1;
            m_yScaleDivSlotPower2.Key                   = NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower2;
            m_yScaleDivSlotPower2.RpgTicksPerRevolution = 1;
            m_yScaleDivSlotPower2.Value                 = 10;
            m_yScaleDivSlotPower2.Accuracy              = AccuracyFactory.Fixed(2);
            m_yScaleDivSlotPower2.DisplayName           = "Y Scale/Div";
            m_yScaleDivSlotPower2.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivSlotPower2.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivSlotPower2.FormattedValueSuffix   = "dB";
            

            ////////////////Y轴Ref
            m_yScaleRefChipPower.DefaultValue           = 0;
            // Chip-power Y reference level ranges from -250 to 250 dBm, with default and starting
            // value 0. The {0:F2} format shows it as 0.00.
            m_yScaleRefChipPower.DisabledErrorMessage   = "";
            m_yScaleRefChipPower.EntryQuantizer         = null;
            m_yScaleRefChipPower.FormatString           = "{0:F2}";
            m_yScaleRefChipPower.FormattedValue         = "0.00";
            m_yScaleRefChipPower.MaxValue               = 250.00;
            m_yScaleRefChipPower.MinValue               = -250.00;
            m_yScaleRefChipPower.Key                    = NameStringDisplay.YScaleRef + NameStringDisplay.ChipPower;
            m_yScaleRefChipPower.RpgTicksPerRevolution  = 1;
            m_yScaleRefChipPower.Value                  = 0;
            m_yScaleRefChipPower.Accuracy               = AccuracyFactory.Fixed(2);
            m_yScaleRefChipPower.DisplayName            = "Y Ref";
            m_yScaleRefChipPower.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefChipPower.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefChipPower.FormattedValueSuffix   = "dBm";


            // Slot-power Y reference levels share the ±250 dBm range and the 0 start, and use
            // three-decimal {0:F3} formatting.
            m_yScaleRefSlotPower1.DefaultValue          = 0;
            m_yScaleRefSlotPower1.DisabledErrorMessage  = "";
            m_yScaleRefSlotPower1.EntryQuantizer        = null;
            m_yScaleRefSlotPower1.FormatString          = "{0:F3}";
            m_yScaleRefSlotPower1.FormattedValue        = "1.000 ";
            m_yScaleRefSlotPower1.MaxValue              = 250.00;
            m_yScaleRefSlotPower1.MinValue              = -250.00;
            m_yScaleRefSlotPower1.Key                   = NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower1;
            m_yScaleRefSlotPower1.RpgTicksPerRevolution = 1;
            m_yScaleRefSlotPower1.Value                 = 0;
            m_yScaleRefSlotPower1.Accuracy              = AccuracyFactory.Fixed(2);
            m_yScaleRefSlotPower1.DisplayName           = "Y Ref";
            m_yScaleRefSlotPower1.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefSlotPower1.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefSlotPower1.FormattedValueSuffix   = "dBm";


            // Same as the slot-power 1 reference, with the SlotPower2 suffix.
            m_yScaleRefSlotPower2.DefaultValue          = 0;
            m_yScaleRefSlotPower2.DisabledErrorMessage  = "";
            m_yScaleRefSlotPower2.EntryQuantizer        = null;
            m_yScaleRefSlotPower2.FormatString          = "{0:F3}";
            m_yScaleRefSlotPower2.FormattedValue        = "1.000 ";
            m_yScaleRefSlotPower2.MaxValue              = 250.00;
            m_yScaleRefSlotPower2.MinValue              = -250.00;
            m_yScaleRefSlotPower2.Key                   = NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower2;
            m_yScaleRefSlotPower2.RpgTicksPerRevolution = 1;
            m_yScaleRefSlotPower2.Value                 = 0;
            m_yScaleRefSlotPower2.Accuracy              = AccuracyFactory.Fixed(2);
            m_yScaleRefSlotPower2.DisplayName           = "Y Ref";
            m_yScaleRefSlotPower2.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefSlotPower2.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefSlotPower2.FormattedValueSuffix   = "dBm";


            //y轴参考点位置
            m_yScaleRefPosChipPower.DefaultValue          = YRefPosition.Top; 
            // Y reference position for the chip and slot traces starts at Top and has WrapAround
            // set.
            m_yScaleRefPosChipPower.DisabledErrorMessage  = "";
            m_yScaleRefPosChipPower.FormatProvider        = null;
            m_yScaleRefPosChipPower.Key                   = NameStringDisplay.YScaleRefPos+ NameStringDisplay.ChipPower;
            m_yScaleRefPosChipPower.Value                 = YRefPosition.Top; 
            m_yScaleRefPosChipPower.WrapAround            = true;


            m_yScaleRefPosSlotPower1.DefaultValue         = YRefPosition.Top; 
            m_yScaleRefPosSlotPower1.DisabledErrorMessage = "";
            m_yScaleRefPosSlotPower1.FormatProvider       = null;
            m_yScaleRefPosSlotPower1.Key                  = NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower1;
            m_yScaleRefPosSlotPower1.Value                = YRefPosition.Top; 
            m_yScaleRefPosSlotPower1.WrapAround           = true;


            m_yScaleRefPosSlotPower2.DefaultValue         = YRefPosition.Top; 
            m_yScaleRefPosSlotPower2.DisabledErrorMessage = "";
            m_yScaleRefPosSlotPower2.FormatProvider       = null;
            m_yScaleRefPosSlotPower2.Key                  = NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower2;
            m_yScaleRefPosSlotPower2.Value                = YRefPosition.Top; 
            m_yScaleRefPosSlotPower2.WrapAround           = true;


            //////////////////////////////////////////////////////////////Scale
            m_YScaleAutoChangeableChipPower.DefaultValue = true;
            // Every auto-changeable flag, for chip, slot and code-domain traces alike, starts true
            // and defaults to true.
            m_YScaleAutoChangeableChipPower.DisabledErrorMessage = "";
            m_YScaleAutoChangeableChipPower.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.ChipPower;
            m_YScaleAutoChangeableChipPower.Value = true; ;
            m_YScaleAutoChangeableSlotPower1.DefaultValue = true;
            m_YScaleAutoChangeableSlotPower1.DisabledErrorMessage = "";
            m_YScaleAutoChangeableSlotPower1.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.SlotPower1;
            m_YScaleAutoChangeableSlotPower1.Value = true;
            m_YScaleAutoChangeableSlotPower2.DefaultValue = true;
            m_YScaleAutoChangeableSlotPower2.DisabledErrorMessage = "";
            m_YScaleAutoChangeableSlotPower2.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.SlotPower2;
            m_YScaleAutoChangeableSlotPower2.Value = true;
            m_YScaleAutoChangeableCdp1.DefaultValue = true;
            m_YScaleAutoChangeableCdp1.DisabledErrorMessage = "";
            m_YScaleAutoChangeableCdp1.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.CodeDomainPower1;
            m_YScaleAutoChangeableCdp1.Value = true;
            m_YScaleAutoChangeableCdp2.DefaultValue = true;
            m_YScaleAutoChangeableCdp2.DisabledErrorMessage = "";
            m_YScaleAutoChangeableCdp2.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.CodeDomainPower2;
            m_YScaleAutoChangeableCdp2.Value = true;
            m_YScaleAutoChangeableCdp3.DefaultValue = true;
            m_YScaleAutoChangeableCdp3.DisabledErrorMessage = "";
            m_YScaleAutoChangeableCdp3.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.CodeDomainPower3;
            m_YScaleAutoChangeableCdp3.Value = true;
            m_YScaleAutoChangeableCdp4.DefaultValue = true;
            m_YScaleAutoChangeableCdp4.DisabledErrorMessage = "";
            m_YScaleAutoChangeableCdp4.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.CodeDomainPower4;
            m_YScaleAutoChangeableCdp4.Value = true;
            m_YScaleAutoChangeableCde.DefaultValue = true;
            m_YScaleAutoChangeableCde.DisabledErrorMessage = "";
            m_YScaleAutoChangeableCde.Key = NameStringDisplay.YScaleAutoChangeable + NameStringDisplay.CodeDomainError;
            m_YScaleAutoChangeableCde.Value = true;

            //y轴模式
            m_yScaleAutoChipPower.DefaultValue            = true;
            // Y coupling for the chip and slot traces starts true. The code-domain coupling flags
            // further down start false instead.
            m_yScaleAutoChipPower.DisabledErrorMessage    = "";
            m_yScaleAutoChipPower.FormatProvider          = null;
            m_yScaleAutoChipPower.FormattedValue          = "Off";
            m_yScaleAutoChipPower.Key                     = NameStringDisplay.YScaleAuto + NameStringDisplay.ChipPower;
            m_yScaleAutoChipPower.Value                   = true;
            m_yScaleAutoChipPower.WrapAround              = true;


            m_yScaleAutoSlotPower1.DefaultValue           = true;
            m_yScaleAutoSlotPower1.DisabledErrorMessage   = "";
            m_yScaleAutoSlotPower1.FormatProvider         = null;
            m_yScaleAutoSlotPower1.FormattedValue         = "Off";
            m_yScaleAutoSlotPower1.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower1;
            m_yScaleAutoSlotPower1.Value                  = true;
            m_yScaleAutoSlotPower1.WrapAround             = true;


            m_yScaleAutoSlotPower2.DefaultValue           = true;
            m_yScaleAutoSlotPower2.DisabledErrorMessage   = "";
            m_yScaleAutoSlotPower2.FormatProvider         = null;
            m_yScaleAutoSlotPower2.FormattedValue         = "Off";
            m_yScaleAutoSlotPower2.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower2;
            m_yScaleAutoSlotPower2.Value                  = true;
            m_yScaleAutoSlotPower2.WrapAround             = true;

            //CodeDomain
            m_yScaleDivCodeDomainPower1.DefaultValue           = 10;
            // Code-domain Y per-division allows 0.000001 to 2000 dB, with six-digit accuracy and
            // seven-decimal display. That is far wider than the 0.1 to 20 dB of the chip and slot
            // traces. All five code-domain groups share the default of 10, and their starting
            // values are 10, 10.2, 10.3, 10.4 and 10.5 in the order set below.
            m_yScaleDivCodeDomainPower1.DisabledErrorMessage   = "";
            m_yScaleDivCodeDomainPower1.EntryQuantizer         = null;
            m_yScaleDivCodeDomainPower1.FormatString           = "{0:F7}";
            m_yScaleDivCodeDomainPower1.FormattedValue         = "1.50 ";
            m_yScaleDivCodeDomainPower1.MaxValue               = 2000;
            m_yScaleDivCodeDomainPower1.MinValue               = 0.000001;
            m_yScaleDivCodeDomainPower1.Key                    = NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower1;
            m_yScaleDivCodeDomainPower1.RpgTicksPerRevolution  = 1;
            m_yScaleDivCodeDomainPower1.Value                  = 10;
            m_yScaleDivCodeDomainPower1.Accuracy               = AccuracyFactory.Fixed(6);
            m_yScaleDivCodeDomainPower1.DisplayName            = "Y Scale/Div";
            m_yScaleDivCodeDomainPower1.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivCodeDomainPower1.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivCodeDomainPower1.FormattedValueSuffix   = "dB";
             
            
            // Same limits and steps as CodeDomainPower1; the starting value is 10.2.
            m_yScaleDivCodeDomainPower2.DefaultValue           = 10;
            m_yScaleDivCodeDomainPower2.DisabledErrorMessage   = "";
            m_yScaleDivCodeDomainPower2.EntryQuantizer         = null;
            m_yScaleDivCodeDomainPower2.FormatString           = "{0:F7}";
            m_yScaleDivCodeDomainPower2.FormattedValue         = "1.50 ";
            m_yScaleDivCodeDomainPower2.MaxValue               = 2000;
            m_yScaleDivCodeDomainPower2.MinValue               = 0.000001;
            m_yScaleDivCodeDomainPower2.Key                    = NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower2;
            m_yScaleDivCodeDomainPower2.RpgTicksPerRevolution  = 1;
            m_yScaleDivCodeDomainPower2.Value                  = 10.2;
            m_yScaleDivCodeDomainPower2.Accuracy               = AccuracyFactory.Fixed(6);
            m_yScaleDivCodeDomainPower2.DisplayName            = "Y Scale/Div";
            m_yScaleDivCodeDomainPower2.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivCodeDomainPower2.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivCodeDomainPower2.FormattedValueSuffix   = "dB";


            // Same limits and steps; the starting value is 10.3.
            m_yScaleDivCodeDomainPower3.DefaultValue           = 10;
            m_yScaleDivCodeDomainPower3.DisabledErrorMessage   = "";
            m_yScaleDivCodeDomainPower3.EntryQuantizer         = null;
            m_yScaleDivCodeDomainPower3.FormatString           = "{0:F7}";
            m_yScaleDivCodeDomainPower3.FormattedValue         = "1.50";
            m_yScaleDivCodeDomainPower3.MaxValue               = 2000;
            m_yScaleDivCodeDomainPower3.MinValue               = 0.000001;
            m_yScaleDivCodeDomainPower3.Key                    = NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower3;
            m_yScaleDivCodeDomainPower3.RpgTicksPerRevolution  = 1;
            m_yScaleDivCodeDomainPower3.Value                  = 10.3;
            m_yScaleDivCodeDomainPower3.Accuracy               = AccuracyFactory.Fixed(6);
            m_yScaleDivCodeDomainPower3.DisplayName            = "Y Scale/Div";
            m_yScaleDivCodeDomainPower3.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivCodeDomainPower3.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivCodeDomainPower3.FormattedValueSuffix   = "dB";


            // Same limits and steps; the starting value is 10.4.
            m_yScaleDivCodeDomainPower4.DefaultValue           = 10;
            m_yScaleDivCodeDomainPower4.DisabledErrorMessage   = "";
            m_yScaleDivCodeDomainPower4.EntryQuantizer         = null;
            m_yScaleDivCodeDomainPower4.FormatString           = "{0:F7}";
            m_yScaleDivCodeDomainPower4.FormattedValue         = "1.50 ";
            m_yScaleDivCodeDomainPower4.MaxValue               = 2000;
            m_yScaleDivCodeDomainPower4.MinValue               = 0.000001;
            m_yScaleDivCodeDomainPower4.Key                    = NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower4;
            m_yScaleDivCodeDomainPower4.RpgTicksPerRevolution  = 1;
            m_yScaleDivCodeDomainPower4.Value                  = 10.4;
            m_yScaleDivCodeDomainPower4.Accuracy               = AccuracyFactory.Fixed(6);
            m_yScaleDivCodeDomainPower4.DisplayName            = "Y Scale/Div";
            m_yScaleDivCodeDomainPower4.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivCodeDomainPower4.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivCodeDomainPower4.FormattedValueSuffix   = "dB";


            // The error trace uses the same limits and the dB suffix as the power traces, and
            // starts at 10.5.
            m_yScaleDivCodeDomainError.DefaultValue           = 10;
            m_yScaleDivCodeDomainError.DisabledErrorMessage   = "";
            m_yScaleDivCodeDomainError.EntryQuantizer         = null;
            m_yScaleDivCodeDomainError.FormatString           = "{0:F7}";
            m_yScaleDivCodeDomainError.FormattedValue         = "1.50 ";
            m_yScaleDivCodeDomainError.MaxValue               = 2000;
            m_yScaleDivCodeDomainError.MinValue               = 0.000001;
            m_yScaleDivCodeDomainError.Key                    = NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainError;
            m_yScaleDivCodeDomainError.RpgTicksPerRevolution  = 1;
            m_yScaleDivCodeDomainError.Value                  = 10.5;
            m_yScaleDivCodeDomainError.Accuracy               = AccuracyFactory.Fixed(6);
            m_yScaleDivCodeDomainError.DisplayName            = "Y Scale/Div";
            m_yScaleDivCodeDomainError.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleDivCodeDomainError.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleDivCodeDomainError.FormattedValueSuffix   = "dB";
            

            // Code-domain Y reference ranges from -250 to 2000 dB, with three-decimal accuracy and
            // default 0. The five traces start at 0.1, 0.2, 0.3, 0.4 and 0.5, in the same order as
            // the per-division groups.
            m_yScaleRefCodeDomainPower1.DefaultValue           = 0;
            m_yScaleRefCodeDomainPower1.DisabledErrorMessage   = "";
            m_yScaleRefCodeDomainPower1.EntryQuantizer         = null;
            m_yScaleRefCodeDomainPower1.FormatString           = "{0:F3}";
            m_yScaleRefCodeDomainPower1.FormattedValue         = "1.000 ";
            m_yScaleRefCodeDomainPower1.MaxValue               = 2000.000;
            m_yScaleRefCodeDomainPower1.MinValue               = -250.00;
            m_yScaleRefCodeDomainPower1.Key                    = NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower1;
            m_yScaleRefCodeDomainPower1.RpgTicksPerRevolution  = 1;
            m_yScaleRefCodeDomainPower1.Value                  = 0.1;
            m_yScaleRefCodeDomainPower1.Accuracy               = AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower1.DisplayName            = "Y Ref";
            m_yScaleRefCodeDomainPower1.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefCodeDomainPower1.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefCodeDomainPower1.FormattedValueSuffix   = "dB";


            m_yScaleRefCodeDomainPower2.DefaultValue           = 0;
            m_yScaleRefCodeDomainPower2.DisabledErrorMessage   = "";
            m_yScaleRefCodeDomainPower2.EntryQuantizer         = null;
            m_yScaleRefCodeDomainPower2.FormatString           = "{0:F3}";
            m_yScaleRefCodeDomainPower2.FormattedValue         = "1.000 ";
            m_yScaleRefCodeDomainPower2.MaxValue               = 2000.000;
            m_yScaleRefCodeDomainPower2.MinValue               = -250.00;
            m_yScaleRefCodeDomainPower2.Key                    = NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower2;
            m_yScaleRefCodeDomainPower2.RpgTicksPerRevolution  = 1;
            m_yScaleRefCodeDomainPower2.Value                  = 0.2;
            m_yScaleRefCodeDomainPower2.Accuracy               = AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower2.DisplayName            = "Y Ref";
            m_yScaleRefCodeDomainPower2.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefCodeDomainPower2.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefCodeDomainPower2.FormattedValueSuffix   = "dB";


            m_yScaleRefCodeDomainPower3.DefaultValue           = 0;
            m_yScaleRefCodeDomainPower3.DisabledErrorMessage   = "";
            m_yScaleRefCodeDomainPower3.EntryQuantizer         = null;
            m_yScaleRefCodeDomainPower3.FormatString           = "{0:F3}";
            m_yScaleRefCodeDomainPower3.FormattedValue         = "1.000 ";
            m_yScaleRefCodeDomainPower3.MaxValue               = 2000.000;
            m_yScaleRefCodeDomainPower3.MinValue               = -250.00;
            m_yScaleRefCodeDomainPower3.Key                    = NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower3;
            m_yScaleRefCodeDomainPower3.RpgTicksPerRevolution  = 1;
            m_yScaleRefCodeDomainPower3.Value                  = 0.3;
            m_yScaleRefCodeDomainPower3.Accuracy               = AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower3.DisplayName            = "Y Ref";
            m_yScaleRefCodeDomainPower3.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefCodeDomainPower3.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefCodeDomainPower3.FormattedValueSuffix   = "dB";


            m_yScaleRefCodeDomainPower4.DefaultValue           = 0;
            m_yScaleRefCodeDomainPower4.DisabledErrorMessage   = "";
            m_yScaleRefCodeDomainPower4.EntryQuantizer         = null;
            m_yScaleRefCodeDomainPower4.FormatString           = "{0:F3}";
            m_yScaleRefCodeDomainPower4.FormattedValue         = "1.000 ";
            m_yScaleRefCodeDomainPower4.MaxValue               = 2000.000;
            m_yScaleRefCodeDomainPower4.MinValue               = -250.00;
            m_yScaleRefCodeDomainPower4.Key                    = NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower4;
            m_yScaleRefCodeDomainPower4.RpgTicksPerRevolution  = 1;
            m_yScaleRefCodeDomainPower4.Value                  = 0.4;
            m_yScaleRefCodeDomainPower4.Accuracy               = AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainPower4.DisplayName            = "Y Ref";
            m_yScaleRefCodeDomainPower4.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefCodeDomainPower4.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefCodeDomainPower4.FormattedValueSuffix   = "dB";


            m_yScaleRefCodeDomainError.DefaultValue           = 0;
            m_yScaleRefCodeDomainError.DisabledErrorMessage   = "";
            m_yScaleRefCodeDomainError.EntryQuantizer         = null;
            m_yScaleRefCodeDomainError.FormatString           = "{0:F3}";
            m_yScaleRefCodeDomainError.FormattedValue         = "1.000 ";
            m_yScaleRefCodeDomainError.MaxValue               = 2000.000;
            m_yScaleRefCodeDomainError.MinValue               = -250.00;
            m_yScaleRefCodeDomainError.Key                    = NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainError;
            m_yScaleRefCodeDomainError.RpgTicksPerRevolution  = 1;
            m_yScaleRefCodeDomainError.Value                  = 0.5;
            m_yScaleRefCodeDomainError.Accuracy               = AccuracyFactory.Fixed(3);
            m_yScaleRefCodeDomainError.DisplayName            = "Y Ref";
            m_yScaleRefCodeDomainError.StepProvider           = new ConstantStepProvider(0.5);      //rpg steps
            m_yScaleRefCodeDomainError.RpgProvider            = new ConstantStepProvider(0.01);
            m_yScaleRefCodeDomainError.FormattedValueSuffix   = "dB";


            // Code-domain Y coupling starts false for each of the five code-domain traces, unlike
            // the chip and slot traces.
            m_yScaleAutoCodeDomainPower1.DefaultValue           = false;
            m_yScaleAutoCodeDomainPower1.DisabledErrorMessage   = "";
            m_yScaleAutoCodeDomainPower1.FormatProvider         = null;
            m_yScaleAutoCodeDomainPower1.FormattedValue         = "Off";
            m_yScaleAutoCodeDomainPower1.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower1;
            m_yScaleAutoCodeDomainPower1.Value                  = false;
            m_yScaleAutoCodeDomainPower1.WrapAround             = true;


            m_yScaleAutoCodeDomainPower2.DefaultValue           = false;
            m_yScaleAutoCodeDomainPower2.DisabledErrorMessage   = "";
            m_yScaleAutoCodeDomainPower2.FormatProvider         = null;
            m_yScaleAutoCodeDomainPower2.FormattedValue         = "Off";
            m_yScaleAutoCodeDomainPower2.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower2;
            m_yScaleAutoCodeDomainPower2.Value                  = false;
            m_yScaleAutoCodeDomainPower2.WrapAround             = true;


            m_yScaleAutoCodeDomainPower3.DefaultValue           = false;
            m_yScaleAutoCodeDomainPower3.DisabledErrorMessage   = "";
            m_yScaleAutoCodeDomainPower3.FormatProvider         = null;
            m_yScaleAutoCodeDomainPower3.FormattedValue         = "Off";
            m_yScaleAutoCodeDomainPower3.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower3;
            m_yScaleAutoCodeDomainPower3.Value                  = false;
            m_yScaleAutoCodeDomainPower3.WrapAround             = true;


            m_yScaleAutoCodeDomainPower4.DefaultValue           = false;
            m_yScaleAutoCodeDomainPower4.DisabledErrorMessage   = "";
            m_yScaleAutoCodeDomainPower4.FormatProvider         = null;
            m_yScaleAutoCodeDomainPower4.FormattedValue         = "Off";
            m_yScaleAutoCodeDomainPower4.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower4;
            m_yScaleAutoCodeDomainPower4.Value                  = false;
            m_yScaleAutoCodeDomainPower4.WrapAround             = true;


            m_yScaleAutoCodeDomainError.DefaultValue           = false;
            m_yScaleAutoCodeDomainError.DisabledErrorMessage   = "";
            m_yScaleAutoCodeDomainError.FormatProvider         = null;
            m_yScaleAutoCodeDomainError.FormattedValue         = "Off";
            m_yScaleAutoCodeDomainError.Key                    = NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainError;
            m_yScaleAutoCodeDomainError.Value                  = false;
            m_yScaleAutoCodeDomainError.WrapAround             = true;
            

            // Code-domain reference positions start at Top. They carry keys but have no table
            // entry, so neither connect pass reaches them.
            m_yScaleRefPosCodeDomainPower1.DefaultValue           = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower1.DisabledErrorMessage   = "";
            m_yScaleRefPosCodeDomainPower1.FormatProvider         = null; 
            m_yScaleRefPosCodeDomainPower1.Key                    = NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower1;
            m_yScaleRefPosCodeDomainPower1.Value                  = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower1.WrapAround             = true;


            m_yScaleRefPosCodeDomainPower2.DefaultValue           = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower2.DisabledErrorMessage   = "";
            m_yScaleRefPosCodeDomainPower2.FormatProvider         = null; 
            m_yScaleRefPosCodeDomainPower2.Key                    = NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower2;
            m_yScaleRefPosCodeDomainPower2.Value                  = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower2.WrapAround             = true;


            m_yScaleRefPosCodeDomainPower3.DefaultValue           = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower3.DisabledErrorMessage   = "";
            m_yScaleRefPosCodeDomainPower3.FormatProvider         = null; 
            m_yScaleRefPosCodeDomainPower3.Key                    = NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower3;
            m_yScaleRefPosCodeDomainPower3.Value                  = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower3.WrapAround             = true;


            m_yScaleRefPosCodeDomainPower4.DefaultValue           = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower4.DisabledErrorMessage   = "";
            m_yScaleRefPosCodeDomainPower4.FormatProvider         = null; 
            m_yScaleRefPosCodeDomainPower4.Key                    = NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower4;
            m_yScaleRefPosCodeDomainPower4.Value                  = YRefPosition.Top;
            m_yScaleRefPosCodeDomainPower4.WrapAround             = true;


            m_yScaleRefPosCodeDomainError.DefaultValue           = YRefPosition.Top;
            m_yScaleRefPosCodeDomainError.DisabledErrorMessage   = "";
            m_yScaleRefPosCodeDomainError.FormatProvider         = null; 
            m_yScaleRefPosCodeDomainError.Key                    = NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainError;
            m_yScaleRefPosCodeDomainError.Value                  = YRefPosition.Top;
            m_yScaleRefPosCodeDomainError.WrapAround             = true;

            ////////////////////////X轴 Each
            m_xScaleDivChipPower.DefaultValue           = 1024;
            // Chip-power X per-division is counted in chips. The range is 1 to 100000, the default
            // and start are 1024, and ThreePPDStepProvider steps it instead of a constant step.
            m_xScaleDivChipPower.DisabledErrorMessage   = "";
            m_xScaleDivChipPower.EntryQuantizer         = null;
            m_xScaleDivChipPower.FormatString           = "{0:A5}";
            m_xScaleDivChipPower.FormattedValue         = "1.000";
            m_xScaleDivChipPower.MaxValue               = 100000;
            m_xScaleDivChipPower.MinValue               = 1;
            m_xScaleDivChipPower.Key                    = NameStringDisplay.XScaleDiv + NameStringDisplay.ChipPower;
            m_xScaleDivChipPower.RpgTicksPerRevolution  = 1;
            m_xScaleDivChipPower.StepProvider           = new ThreePPDStepProvider();      //rpg steps
            m_xScaleDivChipPower.Value                  = m_xScaleDivChipPower.DefaultValue;
            m_xScaleDivChipPower.DisplayName            = "X Scale/Div";
            m_xScaleDivChipPower.FormattedValueSuffix   = "chips";


            // Slot-power X per-division is counted in slots. The range is 0.1 to 100, the default
            // and start are 0.5, and accuracy is four digits.
            m_xScaleDivSlotPower1.DefaultValue           = 0.5;
            m_xScaleDivSlotPower1.DisabledErrorMessage   = "";
            m_xScaleDivSlotPower1.EntryQuantizer         = null;
            m_xScaleDivSlotPower1.FormatString           = "{0:A5}";
            m_xScaleDivSlotPower1.FormattedValue         = "1.000";
            m_xScaleDivSlotPower1.MaxValue               = 100;
            m_xScaleDivSlotPower1.MinValue               = 0.1;
            m_xScaleDivSlotPower1.Key                    = NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower1;
            m_xScaleDivSlotPower1.RpgTicksPerRevolution  = 1;
            m_xScaleDivSlotPower1.StepProvider           = new ThreePPDStepProvider();      //rpg steps
            m_xScaleDivSlotPower1.Value                  = m_xScaleDivSlotPower1.DefaultValue;
            m_xScaleDivSlotPower1.Accuracy               = AccuracyFactory.Fixed(4);       
            m_xScaleDivSlotPower1.DisplayName            = "X Scale/Div";
            m_xScaleDivSlotPower1.FormattedValueSuffix   = "slots";


            m_xScaleDivSlotPower2.DefaultValue           = 0.5;
            m_xScaleDivSlotPower2.DisabledErrorMessage   = "";
            m_xScaleDivSlotPower2.EntryQuantizer         = null;
            m_xScaleDivSlotPower2.FormatString           = "{0:A5}";
            m_xScaleDivSlotPower2.FormattedValue         = "1.000";
            m_xScaleDivSlotPower2.MaxValue               = 100;
            m_xScaleDivSlotPower2.MinValue               = 0.1;
            m_xScaleDivSlotPower2.Key                    = NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower2;
            m_xScaleDivSlotPower2.RpgTicksPerRevolution  = 1;
            m_xScaleDivSlotPower2.StepProvider           = new ThreePPDStepProvider();      //rpg steps
            m_xScaleDivSlotPower2.Value                  = m_xScaleDivSlotPower2.DefaultValue;
            m_xScaleDivSlotPower2.Accuracy               = AccuracyFactory.Fixed(4);
            m_xScaleDivSlotPower2.DisplayName            = "X Scale/Div";
            m_xScaleDivSlotPower2.FormattedValueSuffix   = "slots";


            //////////X轴Ref
            m_xScaleRefChipPower.DefaultValue           = 0;
            // Chip-power X reference spans ±100000 chips and starts at its default of 0.
            m_xScaleRefChipPower.DisabledErrorMessage   = "";
            m_xScaleRefChipPower.EntryQuantizer         = null;
            m_xScaleRefChipPower.FormatString           = "{0:A5}";
            m_xScaleRefChipPower.FormattedValue         = "0.000";
            m_xScaleRefChipPower.MaxValue               = 100000;
            m_xScaleRefChipPower.MinValue               = -100000;
            m_xScaleRefChipPower.Key                    = NameStringDisplay.XScaleRef + NameStringDisplay.ChipPower;
            m_xScaleRefChipPower.RpgTicksPerRevolution  = 1;
            m_xScaleRefChipPower.Value                  = m_xScaleRefChipPower.DefaultValue;
            m_xScaleRefChipPower.DisplayName            = "X Ref";
            m_xScaleRefChipPower.FormattedValueSuffix   = "chips";



            // Slot-power X references span ±100 slots and start at 0.
            m_xScaleRefSlotPower1.DefaultValue           = 0;
            m_xScaleRefSlotPower1.DisabledErrorMessage   = "";
            m_xScaleRefSlotPower1.EntryQuantizer         = null;
            m_xScaleRefSlotPower1.FormatString           = "{0:A5}";
            m_xScaleRefSlotPower1.FormattedValue         = "1.000";
            m_xScaleRefSlotPower1.MaxValue               = 100;
            m_xScaleRefSlotPower1.MinValue               = -100;
            m_xScaleRefSlotPower1.Key                    = NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower1;
            m_xScaleRefSlotPower1.RpgTicksPerRevolution  = 1;
            m_xScaleRefSlotPower1.Value                  = m_xScaleRefSlotPower1.DefaultValue;
            m_xScaleRefSlotPower1.Accuracy               = AccuracyFactory.Fixed(4);
            m_xScaleRefSlotPower1.DisplayName            = "X Ref";
            m_xScaleRefSlotPower1.FormattedValueSuffix   = "slots";



            m_xScaleRefSlotPower2.DefaultValue           = 0;
            m_xScaleRefSlotPower2.DisabledErrorMessage   = "";
            m_xScaleRefSlotPower2.EntryQuantizer         = null;
            m_xScaleRefSlotPower2.FormatString           = "{0:A5}";
            m_xScaleRefSlotPower2.FormattedValue         = "1.000";
            m_xScaleRefSlotPower2.MaxValue               = 100;
            m_xScaleRefSlotPower2.MinValue               = -100;
            m_xScaleRefSlotPower2.Key                    = NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower2;
            m_xScaleRefSlotPower2.RpgTicksPerRevolution  = 1;
            m_xScaleRefSlotPower2.Value                  = m_xScaleRefSlotPower2.DefaultValue;
            m_xScaleRefSlotPower2.Accuracy               = AccuracyFactory.Fixed(4);
            m_xScaleRefSlotPower2.DisplayName            = "X Ref";
            m_xScaleRefSlotPower2.FormattedValueSuffix   = "slots";


            //x轴参考点
            m_xScaleRefPosChipPower.DefaultValue         = XRefPosition.Left;
            // X reference position starts at Left for all three traces and has WrapAround set.
            m_xScaleRefPosChipPower.DisabledErrorMessage = "";
            m_xScaleRefPosChipPower.FormatProvider       = null;
            m_xScaleRefPosChipPower.Key                  = NameStringDisplay.XScaleRefPos + NameStringDisplay.ChipPower;
            m_xScaleRefPosChipPower.Value                = XRefPosition.Left;
            m_xScaleRefPosChipPower.WrapAround           = true;


            m_xScaleRefPosSlotPower1.DefaultValue        = XRefPosition.Left;
            m_xScaleRefPosSlotPower1.DisabledErrorMessage= "";
            m_xScaleRefPosSlotPower1.FormatProvider      = null;
            m_xScaleRefPosSlotPower1.Key                 = NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower1;
            m_xScaleRefPosSlotPower1.Value               = XRefPosition.Left;
            m_xScaleRefPosSlotPower1.WrapAround          = true;


            m_xScaleRefPosSlotPower2.DefaultValue        = XRefPosition.Left;
            m_xScaleRefPosSlotPower2.DisabledErrorMessage= "";
            m_xScaleRefPosSlotPower2.FormatProvider      = null;
            m_xScaleRefPosSlotPower2.Key                 = NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower2;
            m_xScaleRefPosSlotPower2.Value               = XRefPosition.Left;
            m_xScaleRefPosSlotPower2.WrapAround          = true;


            //X轴 Automode

            m_XScaleAutoChangeableChipPower.DefaultValue = true;
            // X auto-changeable flags exist only for the chip and slot traces, and they start
            // true.
            m_XScaleAutoChangeableChipPower.DisabledErrorMessage = "";
            m_XScaleAutoChangeableChipPower.Key = NameStringDisplay.XScaleAutoChangeable + NameStringDisplay.ChipPower;
            m_XScaleAutoChangeableChipPower.Value = true;
            m_XScaleAutoChangeableSlotPower1.DefaultValue = true;
            m_XScaleAutoChangeableSlotPower1.DisabledErrorMessage = "";
            m_XScaleAutoChangeableSlotPower1.Key = NameStringDisplay.XScaleAutoChangeable + NameStringDisplay.SlotPower1;
            m_XScaleAutoChangeableSlotPower1.Value = true;
            m_XScaleAutoChangeableSlotPower2.DefaultValue = true;
            m_XScaleAutoChangeableSlotPower2.DisabledErrorMessage = "";
            m_XScaleAutoChangeableSlotPower2.Key = NameStringDisplay.XScaleAutoChangeable + NameStringDisplay.SlotPower2;
            m_XScaleAutoChangeableSlotPower2.Value = true;

            // X coupling for the chip and slot traces starts true. DefaultValue is assigned last
            // in these groups and has the same value.
            m_xScaleAutoChipPower.DisabledErrorMessage   = "";
            m_xScaleAutoChipPower.FormatProvider         = null;
            m_xScaleAutoChipPower.FormattedValue         = "Off";
            m_xScaleAutoChipPower.Key                    = NameStringDisplay.XScaleAuto + NameStringDisplay.ChipPower;
            m_xScaleAutoChipPower.Value                  = true;
            m_xScaleAutoChipPower.WrapAround             = true;
            m_xScaleAutoChipPower.DefaultValue           = true;


            m_xScaleAutoSlotPower1.DisabledErrorMessage  = "";
            m_xScaleAutoSlotPower1.FormatProvider        = null;
            m_xScaleAutoSlotPower1.FormattedValue        = "Off";
            m_xScaleAutoSlotPower1.Key                   = NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower1;
            m_xScaleAutoSlotPower1.Value                 = true;
            m_xScaleAutoSlotPower1.WrapAround            = true;
            m_xScaleAutoSlotPower1.DefaultValue          = true;


            m_xScaleAutoSlotPower2.DisabledErrorMessage  = "";
            m_xScaleAutoSlotPower2.FormatProvider        = null;
            m_xScaleAutoSlotPower2.FormattedValue        = "Off";
            m_xScaleAutoSlotPower2.Key                   = NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower2;
            m_xScaleAutoSlotPower2.Value                 = true;
            m_xScaleAutoSlotPower2.WrapAround            = true;
            m_xScaleAutoSlotPower2.DefaultValue          = true;


            //编码域选项

            m_codeSpanStartCodeNumber.Key              = NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber;
            // Start code number ranges from 0 to 448 with default 0. It uses the standard {0:D}
            // integer format.
            m_codeSpanStartCodeNumber.DisplayName      = "Start";
            m_codeSpanStartCodeNumber.FormatString     = "{0:D}";
            m_codeSpanStartCodeNumber.MaxValue         = 448;
            m_codeSpanStartCodeNumber.MinValue         = 0;
            m_codeSpanStartCodeNumber.DefaultValue     = 0;
            m_codeSpanStartCodeNumber.Value            = m_codeSpanStartCodeNumber.DefaultValue;

            // Stop code number ranges from 0 to 511 with default 511, so the default span covers
            // codes 0 through 511.
            m_codeSpanStopCodeNumber.Key              = NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber;
            m_codeSpanStopCodeNumber.DisplayName      = "Stop";
            m_codeSpanStopCodeNumber.FormatString     = "{0:D}";
            m_codeSpanStopCodeNumber.MaxValue         = 511;
            m_codeSpanStopCodeNumber.MinValue         = 0;
            m_codeSpanStopCodeNumber.DefaultValue     = 511;
            m_codeSpanStopCodeNumber.Value            = m_codeSpanStopCodeNumber.DefaultValue;

            // Span expand starts off, and off is its default.
            m_codeSpanExpand.DisabledErrorMessage    = "";
            m_codeSpanExpand.FormatProvider          = null;
            m_codeSpanExpand.FormattedValue          = "Off";
            m_codeSpanExpand.Key                     = NameStringDisplay.CodeSpan + NameStringDisplay.Expand;
            m_codeSpanExpand.Value                   = false;
            m_codeSpanExpand.WrapAround              = true;
            m_codeSpanExpand.DefaultValue            = false;

            // Code-domain composite starts on, and on is its default.
            m_codeDomainComposite.DisabledErrorMessage   = "";
            m_codeDomainComposite.FormatProvider         = null;
            m_codeDomainComposite.FormattedValue         = "On";
            m_codeDomainComposite.Key                    = NameStringDisplay.CodeDomainComposite;
            m_codeDomainComposite.Value                  = true;
            m_codeDomainComposite.WrapAround             = true;
            m_codeDomainComposite.DefaultValue           = true;

            // Only the key and the display format are set here. The range and value are whatever
            // IntParameter starts with, and the sps suffix labels the value as a symbol rate.
            m_codeDomainCompositeSymbolRate.Key          = NameStringDisplay.CodeDomainCompositeSymbolRate;
            m_codeDomainCompositeSymbolRate.FormatString = "{0:A4}";
            m_codeDomainCompositeSymbolRate.FormattedValueSuffix = "sps";

            // Chip-power composite starts on, and on is its default.
            m_chipPowerComposite.DisabledErrorMessage   = "";
            m_chipPowerComposite.FormatProvider         = null;
            m_chipPowerComposite.FormattedValue         = "On";
            m_chipPowerComposite.Key                    = NameStringDisplay.ChipPowerComposite;
            m_chipPowerComposite.Value                  = true;
            m_chipPowerComposite.WrapAround             = true;
            m_chipPowerComposite.DefaultValue           = true;

            // Code order starts at Hadmard. It is bound to :CALCulate:CDPower:BTS:WCODe:ORDer,
            // with an alias that lacks :BTS.
            m_CodeOrder.DefaultValue           = CodeOrder.Hadmard;
            m_CodeOrder.Key                    = "CodeOrder";
            m_CodeOrder.Value                  = CodeOrder.Hadmard;
            SetScpiCommand(m_CodeOrder,        CalcScpiText + ":WCODe:ORDer");
            SetScpiCommandAlias(m_CodeOrder,   CalcAliasScpiText + ":WCODe:ORDer");

            // Bit format starts at BINARY_FORMAT and is bound to
            // :CALCulate:CDPower:BTS:DBITs:FORMat.
            m_DemodBitFormat.Key           = "DemodBitsFormat";
            m_DemodBitFormat.Value         = DemodBitsFormatType.BINARY_FORMAT;
            SetScpiCommand(m_DemodBitFormat,       CalcScpiText + ":DBITs:FORMat");
            SetScpiCommandAlias(m_DemodBitFormat,  CalcAliasScpiText + ":DBITs:FORMat");

            // Paging starts at PrevPage.
            m_PageAction.Key = "PageAction";
            m_PageAction.Value = PagingType.PrevPage;

            // I/Q combination starts false. Its paths are written out in full rather than built
            // from CalcScpiText.
            m_IQCombined.Key                = "IQCombined" ;
            m_IQCombined.Value              = false;
            m_IQCombined.DefaultValue       = false;
            SetScpiCommand(m_IQCombined,        "CALCulate:CDPower:BTS" + ":IQ:COMBined[:STATe]");
            SetScpiCommandAlias(m_IQCombined,   "CALCulate:CDPower" + ":IQ:COMBined[:STATe]");
        }
        #endregion CreateDataObjects and InitializeDataObjects


        /// <summary>
        /// Registers the window-scale and code-span parameters under composite keys. The connect
        /// passes rebuild keys from the layout tables, so any trace name placed in a layout table
        /// needs every key they look up. A chip or slot trace needs eight keys, and a code-domain
        /// trace needs YScaleRef, YScaleDiv and YScaleAuto. Assigning through the Hashtable indexer
        /// replaces an existing entry rather than throwing on a duplicate key.
        /// </summary>
        private void InitParameterTable()
        {
            // Chip and slot Y entries: per-division, reference, reference position and coupling
            // for each of the three traces.
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.ChipPower] = m_yScaleDivChipPower;
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower1] = m_yScaleDivSlotPower1;
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower2] = m_yScaleDivSlotPower2;

            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.ChipPower] = m_yScaleRefChipPower;
            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower1] = m_yScaleRefSlotPower1;
            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower2] = m_yScaleRefSlotPower2;

            m_parameterTable[NameStringDisplay.YScaleRefPos + NameStringDisplay.ChipPower] = m_yScaleRefPosChipPower;
            m_parameterTable[NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower1] = m_yScaleRefPosSlotPower1;
            m_parameterTable[NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower2] = m_yScaleRefPosSlotPower2;

            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.ChipPower] = m_yScaleAutoChipPower;
            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower1] = m_yScaleAutoSlotPower1;
            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower2] = m_yScaleAutoSlotPower2;


            // Code-domain Y entries cover per-division, reference and coupling only. Reference
            // position is absent, which matches the three lookups in the code-domain branch of
            // ConnectScpi.
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower1]  = m_yScaleDivCodeDomainPower1;
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower2]  = m_yScaleDivCodeDomainPower2;
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower3]  = m_yScaleDivCodeDomainPower3;
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower4]  = m_yScaleDivCodeDomainPower4;
            m_parameterTable[NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainError]   = m_yScaleDivCodeDomainError;

            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower1]  = m_yScaleRefCodeDomainPower1;
            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower2]  = m_yScaleRefCodeDomainPower2;
            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower3]  = m_yScaleRefCodeDomainPower3;
            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower4]  = m_yScaleRefCodeDomainPower4;
            m_parameterTable[NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainError]   = m_yScaleRefCodeDomainError;

            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower1] = m_yScaleAutoCodeDomainPower1;
            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower2] = m_yScaleAutoCodeDomainPower2;
            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower3] = m_yScaleAutoCodeDomainPower3;
            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower4] = m_yScaleAutoCodeDomainPower4;
            m_parameterTable[NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainError]  = m_yScaleAutoCodeDomainError;


            // X entries exist only for the chip and slot traces.
            m_parameterTable[NameStringDisplay.XScaleDiv + NameStringDisplay.ChipPower] = m_xScaleDivChipPower;
            m_parameterTable[NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower1] = m_xScaleDivSlotPower1;
            m_parameterTable[NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower2] = m_xScaleDivSlotPower2;

            m_parameterTable[NameStringDisplay.XScaleRef + NameStringDisplay.ChipPower] = m_xScaleRefChipPower;
            m_parameterTable[NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower1] = m_xScaleRefSlotPower1;
            m_parameterTable[NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower2] = m_xScaleRefSlotPower2;

            m_parameterTable[NameStringDisplay.XScaleRefPos + NameStringDisplay.ChipPower] = m_xScaleRefPosChipPower;
            m_parameterTable[NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower1] = m_xScaleRefPosSlotPower1;
            m_parameterTable[NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower2] = m_xScaleRefPosSlotPower2;


            m_parameterTable[NameStringDisplay.XScaleAuto + NameStringDisplay.ChipPower] = m_xScaleAutoChipPower;
            m_parameterTable[NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower1] = m_xScaleAutoSlotPower1;
            m_parameterTable[NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower2] = m_xScaleAutoSlotPower2;


            // Code-span entries. Both connect passes reach the start and stop parameters through
            // their fields rather than through these entries.
            m_parameterTable[NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber] = m_codeSpanStartCodeNumber;
            m_parameterTable[NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber]  = m_codeSpanStopCodeNumber;
            m_parameterTable[NameStringDisplay.CodeSpan + NameStringDisplay.Expand]          = m_codeSpanExpand;

            // Composite entries use NameStringDisplay names alone as keys, with no setting prefix.
            m_parameterTable[NameStringDisplay.CodeDomainComposite]          = m_codeDomainComposite;
            m_parameterTable[NameStringDisplay.CodeDomainCompositeSymbolRate]= m_codeDomainCompositeSymbolRate;
            m_parameterTable[NameStringDisplay.ChipPowerComposite]           = m_chipPowerComposite;
        }




        #region ConnectScpi and ConnectRecal
        /// <summary>
        /// Binds scale parameters to per-window SCPI paths by scanning every view and window cell.
        /// A cell named in WinTableSymbol gets eight X and Y bindings plus their aliases.
        /// Otherwise, a cell named in WinTableCodeDomain gets three Y bindings and their aliases,
        /// and an empty cell gets nothing. With the current tables that is 3 × 8 + 5 × 3 = 39
        /// command bindings and as many aliases. The code-span and composite paths are bound after
        /// the loops, without aliases.
        /// </summary>
        private void ConnectScpi()
        {         
            string winScpi;
            string winAliasScpi;
            string numScpi;
            string viewScpi;
            string windowScpi;
            string item;                                                
            string commonItem;


            // Outer loop over view indices 0 to 4, producing :VIEW1 to :VIEW5.
            for (int iViewNum = 0; iViewNum < DisplayStateFactory.MAX_NUM_OF_VIEWS; iViewNum++)
            {
                // Adds one because the SCPI view and window nodes count from 1, while the table
                // indices count from 0.
                numScpi   = (iViewNum + 1).ToString();
                viewScpi  = ViewScpiText + numScpi;

                // Inner loop over window indices 0 to 3, producing :WINDow1 to :WINDow4.
                for (int iWinNum = 0; iWinNum < DisplayStateFactory.MAX_NUM_OF_WINDOWS; iWinNum++)
                {
                    windowScpi        = WindowScpiText + (iWinNum + 1).ToString();
                
                    // For view index 2 and window index 3 this gives
                    // :DISPlay:CDPower:BTS:VIEW3:WINDow4, and the alias gives
                    // :DISPlay:CDPower:VIEW3:WINDow4.
                    winScpi           = DispScpiText + viewScpi + windowScpi;
                    winAliasScpi      = DispAliasScpiText + viewScpi + windowScpi;

					// The symbol table is checked first, so a cell filled in both tables would
					// receive only the symbol bindings. The comparison uses the literal text
					// "NONE" rather than NameStringDisplay.NONE, so empty cells are skipped only
					// while that field holds the same text.
					if (WinTableSymbol[iViewNum, iWinNum] != "NONE")  
                    {                        
                        // Continuing the VIEW3/WINDow4 example, whose cell holds ChipPower,
                        // strXRef becomes
                        // :DISPlay:CDPower:BTS:VIEW3:WINDow4:TRACe:X[:SCALe]:RLEVel.
                        string strXRef = winScpi + XRefScpiText;
                        string strXPDiv = winScpi + XPDivScpiText;
                        string strXRpos = winScpi + XRPosScpiText;
                        string strXAuto = winScpi + XAutoScpiText;
                        string strYRef = winScpi + YRefScpiText;
                        string strYPDiv = winScpi + YPDivScpiText;
                        string strYRpos = winScpi + YRPosScpiText;
                        string strYAuto = winScpi + YAutoScpiText;


                        // The same eight suffixes are placed on the alias window path, which lacks
                        // :BTS.
                        string strXRefAlias = winAliasScpi + XRefScpiText;
                        string strXPDivAlias = winAliasScpi + XPDivScpiText;
                        string strXRposAlias = winAliasScpi + XRPosScpiText;
                        string strXAutoAlias = winAliasScpi + XAutoScpiText;
                        string strYRefAlias = winAliasScpi + YRefScpiText;
                        string strYPDivAlias = winAliasScpi + YPDivScpiText;
                        string strYRposAlias = winAliasScpi + YRPosScpiText;
                        string strYAutoAlias = winAliasScpi + YAutoScpiText;

                        // The trace name in the cell becomes the suffix of all eight table keys.
                        // ChipPower, for example, yields XScaleRef + ChipPower, YScaleAuto +
                        // ChipPower and so on.
                        commonItem   = WinTableSymbol[iViewNum,iWinNum];

                        // item holds the X reference key, and the other seven keys use their own
                        // local names.
                        item         = NameStringDisplay.XScaleRef + commonItem;
						string nameXScaleDiv = NameStringDisplay.XScaleDiv + commonItem;
                        string nameXScaleRefPos = NameStringDisplay.XScaleRefPos + commonItem;
                        string nameXScaleAuto = NameStringDisplay.XScaleAuto + commonItem;
                        string nameYScaleRef = NameStringDisplay.YScaleRef + commonItem;
                        string nameYScaleDiv = NameStringDisplay.YScaleDiv + commonItem;
                        string nameYScaleRefPos = NameStringDisplay.YScaleRefPos + commonItem;
                        string nameYScaleAuto = NameStringDisplay.YScaleAuto + commonItem;

                        // Each lookup is cast to IParameter. A key absent from the table gives
                        // null here, so every key built above must have been registered in
                        // InitParameterTable.
                        SetScpiCommand((IParameter)m_parameterTable[item], strXRef);
                        SetScpiCommand((IParameter)m_parameterTable[nameXScaleDiv], strXPDiv);
                        SetScpiCommand((IParameter)m_parameterTable[nameXScaleRefPos], strXRpos);
                        SetScpiCommand((IParameter)m_parameterTable[nameXScaleAuto], strXAuto);
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleRef], strYRef);
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleDiv], strYPDiv);
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleRefPos], strYRpos);
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleAuto], strYAuto);


                        // Aliases are bound in the same order, to the paths without :BTS.
                        SetScpiCommandAlias((IParameter)m_parameterTable[item], strXRefAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameXScaleDiv], strXPDivAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameXScaleRefPos], strXRposAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameXScaleAuto], strXAutoAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleRef], strYRefAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleDiv], strYPDivAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleRefPos], strYRposAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleAuto], strYAutoAlias);
                    }
                    else if (WinTableCodeDomain[iViewNum, iWinNum] != "NONE")  
                    {                        
                        // Code-domain cells have no X axis and no reference-position entry, so
                        // only reference level, per-division and coupling are bound. View index 1
                        // with window index 1 holds CodeDomainError, so its per-division path is
                        // :DISPlay:CDPower:BTS:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision.
                        string strYRef = winScpi + YRefScpiText;
                        string strYPDiv = winScpi + YPDivScpiText;
                        string strYAuto = winScpi + YAutoScpiText;


                        string strYRefAlias = winAliasScpi + YRefScpiText;
                        string strYPDivAlias = winAliasScpi + YPDivScpiText;
                        string strYAutoAlias = winAliasScpi + YAutoScpiText;

                        // The code-domain trace name supplies the suffix for the three keys.
                        commonItem   = WinTableCodeDomain[iViewNum,iWinNum];

						string nameYScaleRef = NameStringDisplay.YScaleRef + commonItem;
                        string nameYScaleDiv = NameStringDisplay.YScaleDiv + commonItem;
                        string nameYScaleAuto = NameStringDisplay.YScaleAuto + commonItem;


                        // Each code-domain trace name occupies a single cell, so each of these
                        // parameters is bound exactly once.
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleRef], strYRef);
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleDiv], strYPDiv);
                        SetScpiCommand((IParameter)m_parameterTable[nameYScaleAuto], strYAuto);


                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleRef], strYRefAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleDiv], strYPDivAlias);
                        SetScpiCommandAlias((IParameter)m_parameterTable[nameYScaleAuto], strYAutoAlias);
                    }
                }
            }


            // Window-independent parameters get paths that do not depend on the layout tables, for
            // example :DISPlay:CDPower:BTS:CDOMain:SPAN:STARt. The composite flag and symbol rate
            // sit under the CALCulate root, and none of these five receives an alias here.
            SetScpiCommand(m_codeSpanStartCodeNumber,        DispScpiText + ":CDOMain:SPAN:STARt");
            SetScpiCommand(m_codeSpanStopCodeNumber,         DispScpiText + ":CDOMain:SPAN:STOP");
            SetScpiCommand(m_codeDomainComposite,            CalcScpiText + ":SBOundary:COMPosite");
            SetScpiCommand(m_codeDomainCompositeSymbolRate,  CalcScpiText + ":SBOundary:SRATe");
            SetScpiCommand(m_chipPowerComposite,             DispScpiText + ":CPOWer[:STATe]");
        }

        
        /// <summary>
        /// Marks parameters for save and recall by giving each the same SaveRecallType. It walks
        /// the layout tables in the same order, and with the same symbol-first choice, as
        /// ConnectScpi. Table entries are reached through ISetting casts, and the code-span and
        /// composite parameters are then set directly. With the current tables that is 3 × 8 + 5 ×
        /// 2 = 34 table entries plus 5 fields.
        /// </summary>
        private void ConnectRecall()
        {
            // The single recall type given to every parameter this method touches.
            int recallType = 2;

            for (int iViewNum = 0; iViewNum < DisplayStateFactory.MAX_NUM_OF_VIEWS; iViewNum++)
            {
                for (int iWinNum = 0; iWinNum < DisplayStateFactory.MAX_NUM_OF_WINDOWS; iWinNum++)
                {
					// Same symbol-first test against the literal "NONE" as in ConnectScpi, so both
					// passes pick the same branch for each cell.
					if (WinTableSymbol[iViewNum, iWinNum] != "NONE")
                    {

						// These eight keys match the ones ConnectScpi binds for the same cell.
						string commonItem = WinTableSymbol[iViewNum, iWinNum];
						string XRef = NameStringDisplay.XScaleRef + commonItem;
						string XPerDiv = NameStringDisplay.XScaleDiv + commonItem;
						string XRefPos = NameStringDisplay.XScaleRefPos + commonItem;
						string XAuto = NameStringDisplay.XScaleAuto + commonItem;
						string YRef = NameStringDisplay.YScaleRef + commonItem;
						string YPerDiv = NameStringDisplay.YScaleDiv + commonItem;
						string YRefPos = NameStringDisplay.YScaleRefPos + commonItem;
						// Each entry is cast to ISetting before assignment. A key missing from the
						// table gives null, and the assignment then throws NullReferenceException,
						// so registration in InitParameterTable must cover every key built here.
						string YAuto = NameStringDisplay.YScaleAuto + commonItem;

                        ((ISetting)m_parameterTable[XRef]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[XPerDiv]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[XRefPos]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[XAuto]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[YRef]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[YPerDiv]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[YRefPos]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[YAuto]).SaveRecallType = recallType;
                    }
                    else if (WinTableCodeDomain[iViewNum, iWinNum] != "NONE")
                    {

						// Code-domain cells take their trace name from the code-domain table.
						string commonItem = WinTableCodeDomain[iViewNum, iWinNum];
						string YRef = NameStringDisplay.YScaleRef + commonItem;
						// For code-domain traces only reference level and per-division are marked
						// here; their coupling parameters, which ConnectScpi binds, are not
						// touched in this method.
						string YPerDiv = NameStringDisplay.YScaleDiv + commonItem;

                        ((ISetting)m_parameterTable[YRef]).SaveRecallType = recallType;
                        ((ISetting)m_parameterTable[YPerDiv]).SaveRecallType = recallType;

                    }
                }
            }


            // The code-span and composite parameters are reached through their fields rather than
            // the table, and they get the same recall type.
            m_codeSpanStartCodeNumber.SaveRecallType = recallType;
            m_codeSpanStopCodeNumber.SaveRecallType = recallType;
            m_codeDomainComposite.SaveRecallType = recallType;
            m_codeDomainCompositeSymbolRate.SaveRecallType = recallType;
            m_chipPowerComposite.SaveRecallType = recallType;



        }
        #endregion ConnectSCPI and ConnectRecal
    }

}
