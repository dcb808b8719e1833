/*
 * Builds the display parameters of a digital CATV EVM measurement: the view selector, the Y and X
 * scale per division, reference level, reference position and auto-couple settings of each result
 * window, and a constellation trace selector. Each constructor runs InitializeArray, then reads
 * the per-trace entries out of the arrays by AmType into named fields, then InitializeDataObjects,
 * then SetScpis. InitializeDataObjects gives each parameter a key, default, limits, format and
 * step providers, and binds it to a :DISPlay:EVM SCPI path. The order is required, because the
 * named fields are null until the arrays exist and have been indexed.
 */
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    #region State factory classes
    /// <summary>
    /// The parameters are held as fields and bound to SCPI paths through SetScpiCommand, which is
    /// not declared in this class and so comes from StateFactoryBase. Both constructors pass the
    /// same name to the base. Fields are grouped by view: VIEW1 for view and trace selection, VIEW2
    /// for the three symbol-based trace windows, VIEW3 for the frequency-response windows and VIEW4
    /// for the CIR window, as the SCPI paths in InitializeDataObjects show.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ViewDisplayStateFactory : StateFactoryBase
    {
        #region Variables
        /// <summary>
        /// Sizes the indexed scale arrays. The X arrays get exactly 3 slots and the Y arrays 3 + 1
        /// = 4. Only the Y div and Y ref arrays are also read at AmType.MER_EVM_QUAD, so a change
        /// to this constant or to the AmType values must keep every index used in the constructors
        /// inside these sizes.
        /// </summary>
        protected const int WINDOW_NUMBER = 3;

        /// <summary>
        /// Array-wide bounds set on m_yScaleDiv and m_yScaleRef in InitializeArray. The individual
        /// entries then get much narrower limits in InitializeDataObjects, for example 0.1 to 50
        /// for the magnitude-error scale per division and -500 to 500 for its reference.
        /// </summary>
        protected const double DoubleParameterMax = 9.9e37;
        protected const double DoubleParameterMin = -9.9e37;

        /// <summary>
        /// These equal int.MaxValue and int.MinValue and serve as the array-wide bounds of
        /// m_xScaleDiv and m_xScaleRef. The entries later get limits such as 1 to 500000 symbols
        /// per division and -5000000 to 5000000 symbols for the reference.
        /// </summary>
        protected const int IntParameterMax = 2147483647;
        protected const int IntParameterMin = -2147483648;

        /// <summary>
        /// Holds the measurement passed to the first constructor. The parameterless constructor
        /// never assigns it, so it stays null on that path.
        /// </summary>
        private DigitalCATVEvmMeasurement m_evmMeas;

        /// <summary>
        /// View-selection state. m_ViewSwitch picks a view by ViewType and m_ViewSwitchNum by
        /// number. The two focus-window enums for the quad view and the frequency-response view are
        /// created with keys and ViewSettings save/recall, but no SCPI path is bound to them in
        /// InitializeDataObjects.
        /// </summary>
        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_ViewSwitchNum;
        private IEnumParameter m_QuadViewFocusWindow;
        private IEnumParameter m_FreqResponseViewFocusWindow;
        private IEnumParameter m_VecConstln;
        /// <summary>
        /// Switches the VIEW2 WINDow1 Y axis between the MER and EVM members added to it by hand in
        /// InitializeDataObjects.
        /// </summary>
        private IEnumParameter m_yScaleType;
        /// <summary>
        /// Y-axis arrays indexed by AmType. InitializeArray creates them with 4 slots each, keys
        /// and ViewSettings save/recall, and the constructors then copy the entries they need into
        /// the per-trace fields below.
        /// </summary>
        protected IDoubleParameterArray m_yScaleDiv;
        protected IDoubleParameterArray m_yScaleRef;
        protected IEnumParameterArray m_yScaleRefPos;
        protected IBooleanParameterArray m_yScaleAuto;
        /// <summary>
        /// Per-trace Y settings of the VIEW2 windows. They are read from the Y arrays in the
        /// constructors and configured in InitializeDataObjects. By their SCPI paths, WINDow1 holds
        /// EVM and MER, WINDow2 magnitude error and WINDow3 phase error. MER has only div and ref
        /// fields, so WINDow1 has a single reference position and auto-couple setting, the Evm
        /// ones.
        /// </summary>
        protected IDoubleParameter m_yScaleDivMag;
        protected IDoubleParameter m_yScaleDivPhase;
        protected IDoubleParameter m_yScaleDivEvm;
        protected IDoubleParameter m_yScaleDivMer;
        protected IDoubleParameter m_yScaleRefMag;
        protected IDoubleParameter m_yScaleRefPhase;
        protected IDoubleParameter m_yScaleRefEvm;
        protected IDoubleParameter m_yScaleRefMer;
        protected IEnumParameter m_yScaleRefPosMag;
        protected IEnumParameter m_yScaleRefPosPhase;
        protected IEnumParameter m_yScaleRefPosEvm;
        protected IBooleanParameter m_yScaleAutoMag;
        protected IBooleanParameter m_yScaleAutoPhase;
        protected IBooleanParameter m_yScaleAutoEvm;

        /// <summary>
        /// Frequency-response scale settings for VIEW3: amplitude in WINDow1, phase in WINDow2 and
        /// group delay in WINDow3. Unlike the VIEW2 fields, these are not taken from an array.
        /// InitializeDataObjects creates each one with new and sets no SaveRecallType on them.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScaleDivAmpVsFreq;
        protected IDoubleParameter m_yScaleDivPhaseVsFreq;
        protected IDoubleParameter m_yScaleDivGroupDelayVsFreq;
        protected IRelativeAmplitudeParameter m_yScaleRefAmpVsFreq;
        protected IDoubleParameter m_yScaleRefPhaseVsFreq;
        protected IDoubleParameter m_yScaleRefGroupDelayVsFreq;
        protected IEnumParameter m_yScaleRefPosAmpVsFreq;
        protected IEnumParameter m_yScaleRefPosPhaseVsFreq;
        protected IEnumParameter m_yScaleRefPosGroupDelayVsFreq;
        protected IBooleanParameter m_yScaleAutoAmpVsFreq;
        protected IBooleanParameter m_yScaleAutoPhaseVsFreq;
        protected IBooleanParameter m_yScaleAutoGroupDelayVsFreq;

        /// <summary>
        /// Y-axis settings of the CIR amplitude-versus-time window, VIEW4 WINDow1. Like the
        /// frequency-response fields, each one is created on its own in InitializeDataObjects.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScaleDivCIRAmpVsTime;
        protected IRelativeAmplitudeParameter m_yScaleRefCIRAmpVsTime;
        protected IEnumParameter m_yScaleRefPosCIRAmpVsTime;
        protected IBooleanParameter m_yScaleAutoCIRAmpVsTime;

        /// <summary>
        /// X-axis arrays with the same layout as the Y arrays, but with int values and only
        /// WINDOW_NUMBER (3) slots. The constructors never index them with AmType.MER_EVM_QUAD.
        /// </summary>
        protected IIntParameterArray m_xScaleDiv;
        protected IIntParameterArray m_xScaleRef;
        protected IEnumParameterArray m_xScaleRefPos;
        protected IBooleanParameterArray m_xScaleAuto;
        /// <summary>
        /// X-axis settings of the three VIEW2 trace windows. They are ints counted in symbols,
        /// going by the suffix set in InitializeDataObjects, and are read from the X arrays by
        /// AmType.
        /// </summary>
        protected IIntParameter m_xScaleDivMag;
        protected IIntParameter m_xScaleDivPhase;
        protected IIntParameter m_xScaleDivEvm;
        protected IIntParameter m_xScaleRefMag;
        protected IIntParameter m_xScaleRefPhase;
        protected IIntParameter m_xScaleRefEvm;
        protected IEnumParameter m_xScaleRefPosMag;
        protected IEnumParameter m_xScaleRefPosPhase;
        protected IEnumParameter m_xScaleRefPosEvm;
        protected IBooleanParameter m_xScaleAutoMag;
        protected IBooleanParameter m_xScaleAutoPhase;
        protected IBooleanParameter m_xScaleAutoEvm;

        /// <summary>
        /// X-axis settings of the frequency-response windows. Every div and ref is created as a
        /// FrequencyParameter. m_xScaleDivGroupDelayVsFreq is declared only as IDoubleParameter, so
        /// code using that field sees only the double-parameter members.
        /// </summary>
        protected IFrequencyParameter m_xScaleDivAmpVsFreq;
        protected IFrequencyParameter m_xScaleDivPhaseVsFreq;
        protected IDoubleParameter m_xScaleDivGroupDelayVsFreq;
        protected IFrequencyParameter m_xScaleRefAmpVsFreq;
        protected IFrequencyParameter m_xScaleRefPhaseVsFreq;
        protected IFrequencyParameter m_xScaleRefGroupDelayVsFreq;
        protected IEnumParameter m_xScaleRefPosAmpVsFreq;
        protected IEnumParameter m_xScaleRefPosPhaseVsFreq;
        protected IEnumParameter m_xScaleRefPosGroupDelayVsFreq;
        protected IBooleanParameter m_xScaleAutoAmpVsFreq;
        protected IBooleanParameter m_xScaleAutoPhaseVsFreq;
        protected IBooleanParameter m_xScaleAutoGroupDelayVsFreq;

        /// <summary>
        /// CIR X axis. It uses a total width instead of a per-division value (SCPI WIDTh), plus a
        /// time reference, its position and an auto-couple flag.
        /// </summary>
        protected ITimeParameter m_xScaleWidthCIRAmpVsTime;
        protected ITimeParameter m_xScaleRefCIRAmpVsTime;
        protected IEnumParameter m_xScaleRefPosCIRAmpVsTime;
        protected IBooleanParameter m_xScaleAutoCIRAmpVsTime;
        #endregion

        /// <summary>
        /// Stores the measurement, then builds every parameter in the same four steps as the
        /// parameterless constructor. Both constructors contain the full AmType mapping, so any
        /// change to it has to be made in both.
        /// </summary>
        public ViewDisplayStateFactory(DigitalCATVEvmMeasurement meas, BriroDor.InstInterfaces.IDataDictionary data)
            : base("ViewDisplayStateFactory")
        {
            m_evmMeas = meas;

            // Must run first. The arrays are null until this call, and indexing a null array below
            // would throw a NullReferenceException.
            InitializeArray();

            // set value of member variables
            m_yScaleDivMer = m_yScaleDiv[AmType.MER_EVM_QUAD];
            // Together with the MER line just above, this copies each trace's entry out of the Y
            // div array into a named field. InitializeDataObjects configures the entries only
            // through these fields.
            m_yScaleDivEvm = m_yScaleDiv[AmType.Evm];
            m_yScaleDivMag = m_yScaleDiv[AmType.MagError];
            m_yScaleDivPhase = m_yScaleDiv[AmType.PhaseError];

            // The reference levels follow the same mapping. As with the Y div array, MER is read
            // here, and from no other array.
            m_yScaleRefMer = m_yScaleRef[AmType.MER_EVM_QUAD];
            m_yScaleRefEvm = m_yScaleRef[AmType.Evm];
            m_yScaleRefMag = m_yScaleRef[AmType.MagError];
            m_yScaleRefPhase = m_yScaleRef[AmType.PhaseError];

            // For the reference-position and auto arrays, only the Evm, MagError and PhaseError
            // entries are copied out; no field takes their MER slot.
            m_yScaleRefPosEvm = m_yScaleRefPos[AmType.Evm];
            m_yScaleRefPosMag = m_yScaleRefPos[AmType.MagError];
            m_yScaleRefPosPhase = m_yScaleRefPos[AmType.PhaseError];

            m_yScaleAutoEvm = m_yScaleAuto[AmType.Evm];
            m_yScaleAutoMag = m_yScaleAuto[AmType.MagError];
            m_yScaleAutoPhase = m_yScaleAuto[AmType.PhaseError];

            // The X arrays give the same three traces their X scale, reference, position and
            // auto-couple fields.
            m_xScaleDivEvm = m_xScaleDiv[AmType.Evm];
            m_xScaleDivMag = m_xScaleDiv[AmType.MagError];
            m_xScaleDivPhase = m_xScaleDiv[AmType.PhaseError];

            m_xScaleRefEvm = m_xScaleRef[AmType.Evm];
            m_xScaleRefMag = m_xScaleRef[AmType.MagError];
            m_xScaleRefPhase = m_xScaleRef[AmType.PhaseError];

            m_xScaleRefPosEvm = m_xScaleRefPos[AmType.Evm];
            m_xScaleRefPosMag = m_xScaleRefPos[AmType.MagError];
            m_xScaleRefPosPhase = m_xScaleRefPos[AmType.PhaseError];

            m_xScaleAutoEvm = m_xScaleAuto[AmType.Evm];
            m_xScaleAutoMag = m_xScaleAuto[AmType.MagError];
            m_xScaleAutoPhase = m_xScaleAuto[AmType.PhaseError];

            // This has to follow the field assignments above, because it sets properties through
            // m_yScaleDivMag and the other entry fields. If it ran earlier, those fields would
            // still be null and the first property set would throw.
            InitializeDataObjects();

            SetScpis();
        }

        /// <summary>
        /// Runs the same steps as the constructor above without a measurement. m_evmMeas is left
        /// null, so anything that later reads it has to cope with null on this path.
        /// </summary>
        public ViewDisplayStateFactory()
            : base("ViewDisplayStateFactory")
        {
            InitializeArray();

            // set value of member variables
            m_yScaleDivMer = m_yScaleDiv[AmType.MER_EVM_QUAD];
            m_yScaleDivEvm = m_yScaleDiv[AmType.Evm];
            m_yScaleDivMag = m_yScaleDiv[AmType.MagError];
            m_yScaleDivPhase = m_yScaleDiv[AmType.PhaseError];

            m_yScaleRefMer = m_yScaleRef[AmType.MER_EVM_QUAD];
            m_yScaleRefEvm = m_yScaleRef[AmType.Evm];
            m_yScaleRefMag = m_yScaleRef[AmType.MagError];
            m_yScaleRefPhase = m_yScaleRef[AmType.PhaseError];

            m_yScaleRefPosEvm = m_yScaleRefPos[AmType.Evm];
            m_yScaleRefPosMag = m_yScaleRefPos[AmType.MagError];
            m_yScaleRefPosPhase = m_yScaleRefPos[AmType.PhaseError];

            m_yScaleAutoEvm = m_yScaleAuto[AmType.Evm];
            m_yScaleAutoMag = m_yScaleAuto[AmType.MagError];
            m_yScaleAutoPhase = m_yScaleAuto[AmType.PhaseError];

            m_xScaleDivEvm = m_xScaleDiv[AmType.Evm];
            m_xScaleDivMag = m_xScaleDiv[AmType.MagError];
            m_xScaleDivPhase = m_xScaleDiv[AmType.PhaseError];

            m_xScaleRefEvm = m_xScaleRef[AmType.Evm];
            m_xScaleRefMag = m_xScaleRef[AmType.MagError];
            m_xScaleRefPhase = m_xScaleRef[AmType.PhaseError];

            m_xScaleRefPosEvm = m_xScaleRefPos[AmType.Evm];
            m_xScaleRefPosMag = m_xScaleRefPos[AmType.MagError];
            m_xScaleRefPosPhase = m_xScaleRefPos[AmType.PhaseError];

            m_xScaleAutoEvm = m_xScaleAuto[AmType.Evm];
            m_xScaleAutoMag = m_xScaleAuto[AmType.MagError];
            m_xScaleAutoPhase = m_xScaleAuto[AmType.PhaseError];

            // The same ordering rule holds here: the entries must already be taken from the arrays
            // before they are configured.
            InitializeDataObjects();

            SetScpis();
        }

        /// <summary>
        /// Creates the eight indexed arrays and sets their keys, sizes, array-wide bounds and
        /// ViewSettings save/recall type. Per-trace defaults and limits come later, in
        /// InitializeDataObjects, through the fields the constructors copy out of these arrays.
        /// </summary>
        private void InitializeArray()
        {
            m_yScaleDiv = new DoubleParameterArray();
            m_yScaleRef = new DoubleParameterArray();
            m_yScaleRefPos = new EnumParameterArray();
            m_yScaleAuto = new BooleanParameterArray();

            m_xScaleDiv = new IntParameterArray();
            m_xScaleRef = new Keysight.SA.Data.IntParameterArray();
            m_xScaleRefPos = new EnumParameterArray();
            m_xScaleAuto = new BooleanParameterArray();

            // Each Y array gets Size WINDOW_NUMBER + 1 = 4. The bounds of ±9.9e37 leave the real
            // limits to the per-entry values set later.
            m_yScaleDiv.MaximumValue = DoubleParameterMax;
            m_yScaleDiv.MinimumValue = DoubleParameterMin;
            m_yScaleDiv.Key = "YScaleDiv";
            m_yScaleDiv.Size = WINDOW_NUMBER + 1;
            m_yScaleDiv.SaveRecallType = Data.SaveRecallTypes.ViewSettings;

            m_yScaleRef.MaximumValue = DoubleParameterMax;
            m_yScaleRef.MinimumValue = DoubleParameterMin;
            m_yScaleRef.Key = "YScaleRef";
            m_yScaleRef.Size = WINDOW_NUMBER + 1;
            m_yScaleRef.SaveRecallType = Data.SaveRecallTypes.ViewSettings;

            // Replaces the instance created a few lines up with one from
            // EasyCreateEnumParameterArray, whose entries carry the YRefPosition members and
            // default to Center. Key, Size, SaveRecallType and the Order loop must come after this
            // call, or they would be set on the array that is discarded.
            m_yScaleRefPos = EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Center, true);
            m_yScaleRefPos.Key = "YScaleRefPos";
            m_yScaleRefPos.Size = WINDOW_NUMBER + 1;
            m_yScaleRefPos.SaveRecallType = Data.SaveRecallTypes.ViewSettings;
            // Runs after Size is set, so it covers all 4 entries. It gives each entry's members
            // the fixed order Top = 0, Center = 1, Bottom = 2.
            for (int i = 0; i < m_yScaleRefPos.Size; i++)
            {
                m_yScaleRefPos[i].Members[YRefPosition.Top].Order = 0;
                m_yScaleRefPos[i].Members[YRefPosition.Center].Order = 1;
                m_yScaleRefPos[i].Members[YRefPosition.Bottom].Order = 2;
            }

            // Auto-couple defaults to true for the Y arrays, the same as the true defaults the
            // auto fields get in InitializeDataObjects.
            m_yScaleAuto.DefaultValue = true;
            m_yScaleAuto.Key = "YScaleAuto";
            m_yScaleAuto.Size = WINDOW_NUMBER + 1;
            m_yScaleAuto.SaveRecallType = Data.SaveRecallTypes.ViewSettings;

            // The X arrays take the int bounds and WINDOW_NUMBER = 3 slots, one fewer than the Y
            // arrays.
            m_xScaleDiv.MaximumValue = IntParameterMax;
            m_xScaleDiv.MinimumValue = IntParameterMin;
            m_xScaleDiv.Key = "XScaleDiv";
            m_xScaleDiv.Size = WINDOW_NUMBER;
            m_xScaleDiv.SaveRecallType = Data.SaveRecallTypes.ViewSettings;

            m_xScaleRef.MaximumValue = IntParameterMax;
            m_xScaleRef.MinimumValue = IntParameterMin;
            m_xScaleRef.Key = "XScaleRef";
            m_xScaleRef.Size = WINDOW_NUMBER;
            m_xScaleRef.SaveRecallType = Data.SaveRecallTypes.ViewSettings;

            // Same replacement pattern as the Y position array, with XRefPosition members
            // defaulting to Left. The loop below orders them Left = 0, Center = 1, Right = 2 in
            // each of the 3 entries.
            m_xScaleRefPos = EnumParameterArray<XRefPosition>.EasyCreateEnumParameterArray(XRefPosition.Left, true);
            m_xScaleRefPos.Key = "XScaleRefPos";
            m_xScaleRefPos.Size = WINDOW_NUMBER;
            m_xScaleRefPos.SaveRecallType = Data.SaveRecallTypes.ViewSettings;
            for (int i = 0; i < m_xScaleRefPos.Size; i++)
            {
                m_xScaleRefPos[i].Members[XRefPosition.Left].Order = 0;
                m_xScaleRefPos[i].Members[XRefPosition.Center].Order = 1;
                m_xScaleRefPos[i].Members[XRefPosition.Right].Order = 2;
            }

            m_xScaleAuto.DefaultValue = true;
            m_xScaleAuto.Key = "XScaleAuto";
            m_xScaleAuto.Size = WINDOW_NUMBER;
            m_xScaleAuto.SaveRecallType = Data.SaveRecallTypes.ViewSettings;
        }

        /// <summary>
        /// Configures every parameter with the same pattern: default, Value set to that default,
        /// limits, format string, accuracy, StepProvider and RpgProvider, display name and unit
        /// suffix, then SetScpiCommand with a :DISPlay:EVM path. Parameters taken from the arrays
        /// are only configured here. The view, focus, Y-type, frequency-response, CIR and
        /// constellation parameters are also created here.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Value is set from DefaultValue, so the view starts at Polar. This parameter and
            // m_ViewSwitchNum both address the VIEW1 node, one by enum and one by number.
            m_ViewSwitch = new EnumParameter<ViewType>();
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.DefaultValue = ViewType.Polar;
            m_ViewSwitch.Value = m_ViewSwitch.DefaultValue;
            m_ViewSwitch.SaveRecallType = SaveRecallTypes.ViewSettings;
            SetScpiCommand(m_ViewSwitch, ":DISPlay:EVM:VIEW1[:SELect]");

            // A numeric selector limited to 0 through 6, which allows seven values, with a default
            // of 0. Unlike m_ViewSwitch, it gets no SaveRecallType.
            m_ViewSwitchNum = new IntParameter();
            m_ViewSwitchNum.DefaultValue = 0;
            m_ViewSwitchNum.Key = "ViewSwitchNum";
            m_ViewSwitchNum.MaxValue = 6;
            m_ViewSwitchNum.MinValue = 0;
            m_ViewSwitchNum.Value = m_ViewSwitchNum.DefaultValue;
            SetScpiCommand(m_ViewSwitchNum, ":DISPlay:EVM:VIEW1:NSELect");

            // The two focus-window parameters get a key, a default and ViewSettings save/recall,
            // but neither is bound to a SCPI command here.
            m_QuadViewFocusWindow = new EnumParameter<IqErrorQuadWindowTypeEnum>();
            m_QuadViewFocusWindow.Key = "QuadViewFocusWindow";
            m_QuadViewFocusWindow.DefaultValue = IqErrorQuadWindowTypeEnum.EvmVsSymbol;
            m_QuadViewFocusWindow.Value = m_QuadViewFocusWindow.DefaultValue;
            m_QuadViewFocusWindow.SaveRecallType = SaveRecallTypes.ViewSettings;

            m_FreqResponseViewFocusWindow = new EnumParameter<ChannelFreqResponseWindowTypeEnum>();
            m_FreqResponseViewFocusWindow.Key = "FreqResponseViewFocusWindow";
            m_FreqResponseViewFocusWindow.DefaultValue = ChannelFreqResponseWindowTypeEnum.AmpVsFreq;
            m_FreqResponseViewFocusWindow.Value = m_FreqResponseViewFocusWindow.DefaultValue;
            m_FreqResponseViewFocusWindow.SaveRecallType = SaveRecallTypes.ViewSettings;

            // Created without automatic members, and then given MER (order 0) and EVM (order 1) by
            // hand, with EVM as the default. Its SCPI path addresses VIEW2 WINDow1, the same
            // window whose EVM and MER scales are configured below under the [:EVM] and :MER
            // nodes.
            m_yScaleType = new EnumParameter<YScaleType>(false, null);
            m_yScaleType.Key = "YScaleType";
            m_yScaleType.Members.Add(new EnumMemberInfo(YScaleType.MER, YScaleType.MER.ToString(), "MER", 0, true, true));
            m_yScaleType.Members.Add(new EnumMemberInfo(YScaleType.EVM, YScaleType.EVM.ToString(), "EVM", 1, true, true));
            m_yScaleType.DefaultValue = YScaleType.EVM;
            m_yScaleType.Value = m_yScaleType.DefaultValue;
            SetScpiCommand(m_yScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE");

            // Magnitude-error Y scale per division for VIEW2 WINDow2, in percent. It defaults to
            // 1.0 within a range of 0.1 to 50 and shows two decimals through {0:F2}. A constant
            // step of 0.5 takes the default of 1.0 to 1.5, and the 0.01 RpgProvider gives finer
            // moves that Fixed(2) accuracy can still show.
            m_yScaleDivMag.DefaultValue = 1.0;
            m_yScaleDivMag.DisabledErrorMessage = "";
            m_yScaleDivMag.EntryQuantizer = null;
            m_yScaleDivMag.FormatString = "{0:F2}";
            m_yScaleDivMag.FormattedValue = "1.50 ";
            m_yScaleDivMag.MaxValue = 50.0;
            m_yScaleDivMag.MinValue = 0.1;
            m_yScaleDivMag.Key = "YScaleDivMag";
            m_yScaleDivMag.RpgTicksPerRevolution = 1;
            m_yScaleDivMag.Value = m_yScaleDivMag.DefaultValue;
            m_yScaleDivMag.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivMag.DisplayName = "Y Scale/Div";
            m_yScaleDivMag.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivMag.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivMag.FormattedValueSuffix = "%";
            SetScpiCommand(m_yScaleDivMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");

            // Phase-error Y scale per division for VIEW2 WINDow3, in degrees. It defaults to 0.5,
            // and its upper limit of 360 is the only limit that differs from the percent scales.
            m_yScaleDivPhase.DefaultValue = 0.5;
            m_yScaleDivPhase.DisabledErrorMessage = "";
            m_yScaleDivPhase.EntryQuantizer = null;
            m_yScaleDivPhase.FormatString = "{0:F2}";
            m_yScaleDivPhase.FormattedValue = "1.000 ";
            m_yScaleDivPhase.MaxValue = 360.0;
            m_yScaleDivPhase.MinValue = 0.1;
            m_yScaleDivPhase.Key = "YScaleDivPhase";
            m_yScaleDivPhase.RpgTicksPerRevolution = 1;
            m_yScaleDivPhase.Value = m_yScaleDivPhase.DefaultValue;
            m_yScaleDivPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivPhase.DisplayName = "Y Scale/Div";
            m_yScaleDivPhase.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivPhase.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivPhase.FormattedValueSuffix = "°";
            SetScpiCommand(m_yScaleDivPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:Y[:SCALe]:PDIVision");

            // EVM Y scale per division in percent for VIEW2 WINDow1, default 0.5. The optional
            // [:EVM] node in its path sets it apart from the MER scale on the same window.
            m_yScaleDivEvm.DefaultValue = 0.5;
            m_yScaleDivEvm.DisabledErrorMessage = "";
            m_yScaleDivEvm.EntryQuantizer = null;
            m_yScaleDivEvm.FormatString = "{0:F2}";
            m_yScaleDivEvm.FormattedValue = "1.000 ";
            m_yScaleDivEvm.MaxValue = 50.0;
            m_yScaleDivEvm.MinValue = 0.1;
            m_yScaleDivEvm.Key = "YScaleDivEvm";
            m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivEvm.Value = m_yScaleDivEvm.DefaultValue;
            m_yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivEvm.DisplayName = "Y Scale/Div";
            m_yScaleDivEvm.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivEvm.FormattedValueSuffix = "%";
            SetScpiCommand(m_yScaleDivEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:EVM]:PDIVision");

            // MER Y scale per division in dB, default 10. It is the only one of the four VIEW2 Y
            // scales that steps with a ThreePPDStepProvider, and its RpgProvider of 0.1 is ten
            // times coarser than the others'.
            m_yScaleDivMer.DefaultValue = 10.0;
            m_yScaleDivMer.DisabledErrorMessage = "";
            m_yScaleDivMer.EntryQuantizer = null;
            m_yScaleDivMer.FormatString = "{0:F2}";
            m_yScaleDivMer.FormattedValue = "1.000 ";
            m_yScaleDivMer.MaxValue = 50.0;
            m_yScaleDivMer.MinValue = 0.1;
            m_yScaleDivMer.Key = "YScaleDivMer";
            m_yScaleDivMer.RpgTicksPerRevolution = 1;
            m_yScaleDivMer.Value = m_yScaleDivMer.DefaultValue;
            m_yScaleDivMer.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleDivMer.DisplayName = "Y Scale/Div";
            m_yScaleDivMer.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivMer.RpgProvider = new ConstantStepProvider(0.1);
            m_yScaleDivMer.FormattedValueSuffix = "dB";
            SetScpiCommand(m_yScaleDivMer, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:MER:PDIVision");

            // Reference levels default to 0. Magnitude, EVM and MER allow -500 to 500, and phase
            // allows -36000 to 36000. All of them use two decimals and a 0.5 step.
            m_yScaleRefMag.DefaultValue = 0.0;
            m_yScaleRefMag.DisabledErrorMessage = "";
            m_yScaleRefMag.EntryQuantizer = null;
            m_yScaleRefMag.FormatString = "{0:F2}";
            m_yScaleRefMag.FormattedValue = "0.00";
            m_yScaleRefMag.MaxValue = 500.0;
            m_yScaleRefMag.MinValue = -500.0;
            m_yScaleRefMag.Key = "YScaleRefMag";
            m_yScaleRefMag.RpgTicksPerRevolution = 1;
            m_yScaleRefMag.Value = m_yScaleRefMag.DefaultValue;
            m_yScaleRefMag.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefMag.DisplayName = "Y Ref";
            m_yScaleRefMag.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefMag.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefMag.FormattedValueSuffix = "%";
            SetScpiCommand(m_yScaleRefMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");

            m_yScaleRefPhase.DefaultValue = 0.0;
            m_yScaleRefPhase.DisabledErrorMessage = "";
            m_yScaleRefPhase.EntryQuantizer = null;
            m_yScaleRefPhase.FormatString = "{0:F2}";
            m_yScaleRefPhase.FormattedValue = "1.000 ";
            m_yScaleRefPhase.MaxValue = 36000.0;
            m_yScaleRefPhase.MinValue = -36000.0;
            m_yScaleRefPhase.Key = "YScaleRefPhase";
            m_yScaleRefPhase.RpgTicksPerRevolution = 1;
            m_yScaleRefPhase.Value = m_yScaleRefPhase.DefaultValue;
            m_yScaleRefPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefPhase.DisplayName = "Y Ref";
            m_yScaleRefPhase.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefPhase.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefPhase.FormattedValueSuffix = "°";
            SetScpiCommand(m_yScaleRefPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:Y[:SCALe]:RLEVel");

            m_yScaleRefEvm.DefaultValue = 0.0;
            m_yScaleRefEvm.DisabledErrorMessage = "";
            m_yScaleRefEvm.EntryQuantizer = null;
            m_yScaleRefEvm.FormatString = "{0:F2}";
            m_yScaleRefEvm.FormattedValue = "1.000 ";
            m_yScaleRefEvm.MaxValue = 500.0;
            m_yScaleRefEvm.MinValue = -500.0;
            m_yScaleRefEvm.Key = "YScaleRefEvm";
            m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefEvm.Value = m_yScaleRefEvm.DefaultValue;
            m_yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefEvm.DisplayName = "Y Ref";
            m_yScaleRefEvm.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefEvm.FormattedValueSuffix = "%";
            SetScpiCommand(m_yScaleRefEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:EVM]:RLEVel");

            m_yScaleRefMer.DefaultValue = 0.0;
            m_yScaleRefMer.DisabledErrorMessage = "";
            m_yScaleRefMer.EntryQuantizer = null;
            m_yScaleRefMer.FormatString = "{0:F2}";
            m_yScaleRefMer.FormattedValue = "1.000 ";
            m_yScaleRefMer.MaxValue = 500.0;
            m_yScaleRefMer.MinValue = -500.0;
            m_yScaleRefMer.Key = "YScaleRefMer";
            m_yScaleRefMer.RpgTicksPerRevolution = 1;
            m_yScaleRefMer.Value = m_yScaleRefMer.DefaultValue;
            m_yScaleRefMer.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefMer.DisplayName = "Y Ref";
            m_yScaleRefMer.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefMer.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefMer.FormattedValueSuffix = "dB";
            SetScpiCommand(m_yScaleRefMer, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:MER:RLEVel");

            // Reference positions default to Center and wrap around. Their members and the order
            // Top, Center, Bottom come from the array built in InitializeArray.
            m_yScaleRefPosMag.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosMag.DisabledErrorMessage = "";
            m_yScaleRefPosMag.FormatProvider = null;
            m_yScaleRefPosMag.Key = "YScaleRefPosMag";
            m_yScaleRefPosMag.Value = m_yScaleRefPosMag.DefaultValue;
            m_yScaleRefPosMag.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");

            m_yScaleRefPosPhase.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosPhase.DisabledErrorMessage = "";
            m_yScaleRefPosPhase.FormatProvider = null;
            m_yScaleRefPosPhase.Key = "YScaleRefPosPhase";
            m_yScaleRefPosPhase.Value = m_yScaleRefPosPhase.DefaultValue;
            m_yScaleRefPosPhase.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:Y[:SCALe]:RPOSition");

            m_yScaleRefPosEvm.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosEvm.DisabledErrorMessage = "";
            m_yScaleRefPosEvm.FormatProvider = null;
            m_yScaleRefPosEvm.Key = "YScaleRefPosEvm";
            m_yScaleRefPosEvm.Value = m_yScaleRefPosEvm.DefaultValue;
            m_yScaleRefPosEvm.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");

            // The auto-couple flags (SCPI COUPle) default to true, and Value follows that default.
            // WINDow1 has only this one flag for its Y axis, shared by the EVM and MER scales.
            m_yScaleAutoMag.DisabledErrorMessage = "";
            m_yScaleAutoMag.FormatProvider = null;
            m_yScaleAutoMag.FormattedValue = "Off";
            m_yScaleAutoMag.Key = "YScaleAutoMag";
            m_yScaleAutoMag.DefaultValue = true;
            m_yScaleAutoMag.Value = m_yScaleAutoMag.DefaultValue;
            m_yScaleAutoMag.WrapAround = true;
            SetScpiCommand(m_yScaleAutoMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");

            m_yScaleAutoPhase.DisabledErrorMessage = "";
            m_yScaleAutoPhase.FormatProvider = null;
            m_yScaleAutoPhase.FormattedValue = "Off";
            m_yScaleAutoPhase.Key = "YScaleAutoPhase";
            m_yScaleAutoPhase.DefaultValue = true;
            m_yScaleAutoPhase.Value = m_yScaleAutoPhase.DefaultValue;
            m_yScaleAutoPhase.WrapAround = true;
            SetScpiCommand(m_yScaleAutoPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:Y[:SCALe]:COUPle");

            m_yScaleAutoEvm.DisabledErrorMessage = "";
            m_yScaleAutoEvm.FormatProvider = null;
            m_yScaleAutoEvm.FormattedValue = "Off";
            m_yScaleAutoEvm.Key = "YScaleAutoEvm";
            m_yScaleAutoEvm.DefaultValue = true;
            m_yScaleAutoEvm.Value = m_yScaleAutoEvm.DefaultValue;
            m_yScaleAutoEvm.WrapAround = true;
            SetScpiCommand(m_yScaleAutoEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

            // X scale per division in symbols, as an int. It defaults to 100 within 1 to 500000
            // and uses {0:F0}, so no decimals are shown. With a constant step of 10, the default
            // 100 goes to 110.
            m_xScaleDivMag.DefaultValue = 100;
            m_xScaleDivMag.Value = m_xScaleDivMag.DefaultValue;
            m_xScaleDivMag.DisabledErrorMessage = "";
            m_xScaleDivMag.EntryQuantizer = null;
            m_xScaleDivMag.FormatString = "{0:F0}";
            m_xScaleDivMag.FormattedValue = "1";
            m_xScaleDivMag.MaxValue = 500000;
            m_xScaleDivMag.MinValue = 1;
            m_xScaleDivMag.Key = "XScaleDivMag";
            m_xScaleDivMag.RpgTicksPerRevolution = 1;
            m_xScaleDivMag.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleDivMag.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivMag.DisplayName = "X Scale/Div";
            m_xScaleDivMag.FormattedValueSuffix = "symbols";
            SetScpiCommand(m_xScaleDivMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision");

            m_xScaleDivPhase.DefaultValue = 100;
            m_xScaleDivPhase.Value = m_xScaleDivPhase.DefaultValue;
            m_xScaleDivPhase.DisabledErrorMessage = "";
            m_xScaleDivPhase.EntryQuantizer = null;
            m_xScaleDivPhase.FormatString = "{0:F0}";
            m_xScaleDivPhase.FormattedValue = "1";
            m_xScaleDivPhase.MaxValue = 500000;
            m_xScaleDivPhase.MinValue = 1;
            m_xScaleDivPhase.Key = "XScaleDivPhase";
            m_xScaleDivPhase.RpgTicksPerRevolution = 1;
            m_xScaleDivPhase.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleDivPhase.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivPhase.DisplayName = "X Scale/Div";
            m_xScaleDivPhase.FormattedValueSuffix = "symbols";
            SetScpiCommand(m_xScaleDivPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:X[:SCALe]:PDIVision");


            m_xScaleDivEvm.DefaultValue = 100;
            m_xScaleDivEvm.Value = m_xScaleDivEvm.DefaultValue;
            m_xScaleDivEvm.DisabledErrorMessage = "";
            m_xScaleDivEvm.EntryQuantizer = null;
            m_xScaleDivEvm.FormatString = "{0:F0}";
            m_xScaleDivEvm.FormattedValue = "1";
            m_xScaleDivEvm.MaxValue = 500000;
            m_xScaleDivEvm.MinValue = 1;
            m_xScaleDivEvm.Key = "XScaleDivEvm";
            m_xScaleDivEvm.RpgTicksPerRevolution = 1;
            m_xScaleDivEvm.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleDivEvm.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivEvm.DisplayName = "X Scale/Div";
            m_xScaleDivEvm.FormattedValueSuffix = "symbols";
            SetScpiCommand(m_xScaleDivEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:PDIVision");


            // X reference in symbols. It defaults to 0 with a range of -5000000 to 5000000, ten
            // times the largest per-division value.
            m_xScaleRefMag.DefaultValue = 0;
            m_xScaleRefMag.Value = m_xScaleRefMag.DefaultValue;
            m_xScaleRefMag.DisabledErrorMessage = "";
            m_xScaleRefMag.EntryQuantizer = null;
            m_xScaleRefMag.FormatString = "{0:F0}";
            m_xScaleRefMag.FormattedValue = "0";
            m_xScaleRefMag.MaxValue = 5000000;
            m_xScaleRefMag.MinValue = -5000000;
            m_xScaleRefMag.Key = "XScaleRefMag";
            m_xScaleRefMag.RpgTicksPerRevolution = 1;
            m_xScaleRefMag.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleRefMag.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefMag.DisplayName = "X Ref";
            m_xScaleRefMag.FormattedValueSuffix = "symbols";
            SetScpiCommand(m_xScaleRefMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel");

            m_xScaleRefPhase.DefaultValue = 0;
            m_xScaleRefPhase.Value = m_xScaleRefPhase.DefaultValue;
            m_xScaleRefPhase.DisabledErrorMessage = "";
            m_xScaleRefPhase.EntryQuantizer = null;
            m_xScaleRefPhase.FormatString = "{0:F0}";
            m_xScaleRefPhase.FormattedValue = "1";
            m_xScaleRefPhase.MaxValue = 5000000;
            m_xScaleRefPhase.MinValue = -5000000;
            m_xScaleRefPhase.Key = "XScaleRefPhase";
            m_xScaleRefPhase.RpgTicksPerRevolution = 1;
            m_xScaleRefPhase.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleRefPhase.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefPhase.DisplayName = "X Ref";
            m_xScaleRefPhase.FormattedValueSuffix = "symbols";
            SetScpiCommand(m_xScaleRefPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:X[:SCALe]:RLEVel");

            m_xScaleRefEvm.DefaultValue = 0;
            m_xScaleRefEvm.Value = m_xScaleRefEvm.DefaultValue;
            m_xScaleRefEvm.DisabledErrorMessage = "";
            m_xScaleRefEvm.EntryQuantizer = null;
            m_xScaleRefEvm.FormatString = "{0:F0}";
            m_xScaleRefEvm.FormattedValue = "1";
            m_xScaleRefEvm.MaxValue = 5000000;
            m_xScaleRefEvm.MinValue = -5000000;
            m_xScaleRefEvm.Key = "XScaleRefEvm";
            m_xScaleRefEvm.RpgTicksPerRevolution = 1;
            m_xScaleRefEvm.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleRefEvm.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefEvm.DisplayName = "X Ref";
            m_xScaleRefEvm.FormattedValueSuffix = "symbols";
            SetScpiCommand(m_xScaleRefEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:RLEVel");

            // The VIEW2 X reference positions default to Left. The frequency-response and CIR X
            // positions further down default to Center instead.
            m_xScaleRefPosMag.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosMag.Value = m_xScaleRefPosMag.DefaultValue;
            m_xScaleRefPosMag.DisabledErrorMessage = "";
            m_xScaleRefPosMag.FormatProvider = null;
            m_xScaleRefPosMag.Key = "XScaleRefPosMag";
            m_xScaleRefPosMag.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition");

            m_xScaleRefPosPhase.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosPhase.Value = m_xScaleRefPosPhase.DefaultValue;
            m_xScaleRefPosPhase.DisabledErrorMessage = "";
            m_xScaleRefPosPhase.FormatProvider = null;
            m_xScaleRefPosPhase.Key = "XScaleRefPosPhase";
            m_xScaleRefPosPhase.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:X[:SCALe]:RPOSition");

            m_xScaleRefPosEvm.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosEvm.Value = m_xScaleRefPosEvm.DefaultValue;
            m_xScaleRefPosEvm.DisabledErrorMessage = "";
            m_xScaleRefPosEvm.FormatProvider = null;
            m_xScaleRefPosEvm.Key = "XScaleRefPosEvm";
            m_xScaleRefPosEvm.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");

            // X auto-couple for the three VIEW2 windows, default true. Here WrapAround is set
            // before the default, a different order from the Y flags, which does not change the
            // resulting values.
            m_xScaleAutoMag.DisabledErrorMessage = "";
            m_xScaleAutoMag.FormatProvider = null;
            m_xScaleAutoMag.FormattedValue = "Off";
            m_xScaleAutoMag.Key = "XScaleAutoMag";
            m_xScaleAutoMag.WrapAround = true;
            m_xScaleAutoMag.DefaultValue = true;
            m_xScaleAutoMag.Value = m_xScaleAutoMag.DefaultValue;
            SetScpiCommand(m_xScaleAutoMag, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle");

            m_xScaleAutoPhase.DisabledErrorMessage = "";
            m_xScaleAutoPhase.FormatProvider = null;
            m_xScaleAutoPhase.FormattedValue = "Off";
            m_xScaleAutoPhase.Key = "XScaleAutoPhase";
            m_xScaleAutoPhase.WrapAround = true;
            m_xScaleAutoPhase.DefaultValue = true;
            m_xScaleAutoPhase.Value = m_xScaleAutoPhase.DefaultValue;
            SetScpiCommand(m_xScaleAutoPhase, ":DISPlay:EVM:VIEW2:WINDow3:TRACe:X[:SCALe]:COUPle");

            m_xScaleAutoEvm.DisabledErrorMessage = "";
            m_xScaleAutoEvm.FormatProvider = null;
            m_xScaleAutoEvm.FormattedValue = "Off";
            m_xScaleAutoEvm.Key = "XScaleAutoEvm";
            m_xScaleAutoEvm.WrapAround = true;
            m_xScaleAutoEvm.DefaultValue = true;
            m_xScaleAutoEvm.Value = m_xScaleAutoEvm.DefaultValue;
            SetScpiCommand(m_xScaleAutoEvm, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");

            // Freq Response ---
            m_yScaleDivAmpVsFreq = new Keysight.SA.Data.RelativeAmplitudeParameter();
            // From here on, every parameter is created with new instead of being taken from an
            // array, and none gets a SaveRecallType in this method. Amplitude per division is a
            // RelativeAmplitudeParameter with the dB unit in its FormatString, {0:A4}dB, instead
            // of a suffix. Its range of 0.001 to 50 and its Fixed(3) accuracy match the 0.001
            // RpgProvider.
            m_yScaleDivAmpVsFreq.DefaultValue = 0.5;
            m_yScaleDivAmpVsFreq.Value = m_yScaleDivAmpVsFreq.DefaultValue;
            m_yScaleDivAmpVsFreq.DisabledErrorMessage = "";
            m_yScaleDivAmpVsFreq.EntryQuantizer = null;
            m_yScaleDivAmpVsFreq.FormatString = "{0:A4}dB";
            m_yScaleDivAmpVsFreq.MaxValue = 50.0;
            m_yScaleDivAmpVsFreq.MinValue = 0.001;
            m_yScaleDivAmpVsFreq.Key = "YScaleDivAmpVsFreq";
            m_yScaleDivAmpVsFreq.RpgTicksPerRevolution = 1;
            m_yScaleDivAmpVsFreq.Accuracy = AccuracyFactory.Fixed(3);
            m_yScaleDivAmpVsFreq.DisplayName = "Y Scale/Div";
            m_yScaleDivAmpVsFreq.StepProvider = new ConstantStepProvider(0.01);
            m_yScaleDivAmpVsFreq.RpgProvider = new ConstantStepProvider(0.001);
            SetScpiCommand(m_yScaleDivAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            // Phase per division for VIEW3 WINDow2 in degrees. It defaults to 360, a tenth of the
            // 3600 maximum, with a minimum of 0.01 and three-decimal accuracy.
            m_yScaleDivPhaseVsFreq = new Keysight.SA.Data.DoubleParameter();
            m_yScaleDivPhaseVsFreq.DefaultValue = 360.0;
            m_yScaleDivPhaseVsFreq.Value = m_yScaleDivPhaseVsFreq.DefaultValue;
            m_yScaleDivPhaseVsFreq.DisabledErrorMessage = "";
            m_yScaleDivPhaseVsFreq.EntryQuantizer = null;
            m_yScaleDivPhaseVsFreq.FormatString = "{0:F2}";
            m_yScaleDivPhaseVsFreq.FormattedValue = "1.000 ";
            m_yScaleDivPhaseVsFreq.MaxValue = 3600;
            m_yScaleDivPhaseVsFreq.MinValue = 0.01;
            m_yScaleDivPhaseVsFreq.Key = "YScaleDivPhaseVsFreq";
            m_yScaleDivPhaseVsFreq.RpgTicksPerRevolution = 1;
            m_yScaleDivPhaseVsFreq.Accuracy = AccuracyFactory.Fixed(3);
            m_yScaleDivPhaseVsFreq.DisplayName = "Y Scale/Div";
            m_yScaleDivPhaseVsFreq.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleDivPhaseVsFreq.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivPhaseVsFreq.FormattedValueSuffix = "°";
            SetScpiCommand(m_yScaleDivPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");

            // Group delay per division in ns for VIEW3 WINDow3. It defaults to 0.05 within 0.01 to
            // 1000000 and steps by a constant 0.1.
            m_yScaleDivGroupDelayVsFreq = new Keysight.SA.Data.DoubleParameter();
            m_yScaleDivGroupDelayVsFreq.DefaultValue = 0.05;
            m_yScaleDivGroupDelayVsFreq.Value = m_yScaleDivGroupDelayVsFreq.DefaultValue;
            m_yScaleDivGroupDelayVsFreq.DisabledErrorMessage = "";
            m_yScaleDivGroupDelayVsFreq.EntryQuantizer = null;
            m_yScaleDivGroupDelayVsFreq.FormatString = "{0:F2}";
            m_yScaleDivGroupDelayVsFreq.FormattedValue = "1.000 ";
            m_yScaleDivGroupDelayVsFreq.MaxValue = 1000000.0;
            m_yScaleDivGroupDelayVsFreq.MinValue = 0.01;
            m_yScaleDivGroupDelayVsFreq.Key = "YScaleDivGroupDelayVsFreq";
            m_yScaleDivGroupDelayVsFreq.RpgTicksPerRevolution = 1;
            m_yScaleDivGroupDelayVsFreq.Accuracy = AccuracyFactory.Fixed(3);
            m_yScaleDivGroupDelayVsFreq.DisplayName = "Y Scale/Div";
            m_yScaleDivGroupDelayVsFreq.StepProvider = new ConstantStepProvider(0.1);
            m_yScaleDivGroupDelayVsFreq.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivGroupDelayVsFreq.FormattedValueSuffix = "ns";
            SetScpiCommand(m_yScaleDivGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");

            // Amplitude reference in dB, with the unit again in FormatString. It allows -500 to
            // 500 and uses two decimals.
            m_yScaleRefAmpVsFreq = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_yScaleRefAmpVsFreq.DefaultValue = 0.0;
            m_yScaleRefAmpVsFreq.Value = m_yScaleRefAmpVsFreq.DefaultValue;
            m_yScaleRefAmpVsFreq.DisabledErrorMessage = "";
            m_yScaleRefAmpVsFreq.EntryQuantizer = null;
            m_yScaleRefAmpVsFreq.FormatString = "{0:F2}dB";
            m_yScaleRefAmpVsFreq.MaxValue = 500.0;
            m_yScaleRefAmpVsFreq.MinValue = -500.0;
            m_yScaleRefAmpVsFreq.Key = "YScaleRefAmpVsFreq";
            m_yScaleRefAmpVsFreq.RpgTicksPerRevolution = 1;
            m_yScaleRefAmpVsFreq.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefAmpVsFreq.DisplayName = "Y Ref";
            m_yScaleRefAmpVsFreq.StepProvider = new ConstantStepProvider(0.1);
            m_yScaleRefAmpVsFreq.RpgProvider = new ConstantStepProvider(0.01);
            SetScpiCommand(m_yScaleRefAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            // Phase reference in degrees with -36000 to 36000, the same limits as the VIEW2 phase
            // reference.
            m_yScaleRefPhaseVsFreq = new Keysight.SA.Data.DoubleParameter();
            m_yScaleRefPhaseVsFreq.DefaultValue = 0.0;
            m_yScaleRefPhaseVsFreq.Value = m_yScaleRefPhaseVsFreq.DefaultValue;
            m_yScaleRefPhaseVsFreq.DisabledErrorMessage = "";
            m_yScaleRefPhaseVsFreq.EntryQuantizer = null;
            m_yScaleRefPhaseVsFreq.FormatString = "{0:F2}";
            m_yScaleRefPhaseVsFreq.FormattedValue = "1.000 ";
            m_yScaleRefPhaseVsFreq.MaxValue = 36000.0;
            m_yScaleRefPhaseVsFreq.MinValue = -36000.0;
            m_yScaleRefPhaseVsFreq.Key = "YScaleRefPhaseVsFreq";
            m_yScaleRefPhaseVsFreq.RpgTicksPerRevolution = 1;
            m_yScaleRefPhaseVsFreq.Accuracy = AccuracyFactory.Fixed(2);
            m_yScaleRefPhaseVsFreq.DisplayName = "Y Ref";
            m_yScaleRefPhaseVsFreq.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefPhaseVsFreq.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefPhaseVsFreq.FormattedValueSuffix = "°";
            SetScpiCommand(m_yScaleRefPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");

            // Group-delay reference in ns with -10000 to 10000. It uses three decimals ({0:F3},
            // Fixed(3)) and a 0.01 step with a 0.001 RpgProvider, finer than the phase reference.
            m_yScaleRefGroupDelayVsFreq = new Keysight.SA.Data.DoubleParameter();
            m_yScaleRefGroupDelayVsFreq.DefaultValue = 0.0;
            m_yScaleRefGroupDelayVsFreq.Value = m_yScaleRefGroupDelayVsFreq.DefaultValue;
            m_yScaleRefGroupDelayVsFreq.DisabledErrorMessage = "";
            m_yScaleRefGroupDelayVsFreq.EntryQuantizer = null;
            m_yScaleRefGroupDelayVsFreq.FormatString = "{0:F3}";
            m_yScaleRefGroupDelayVsFreq.FormattedValue = "1.000 ";
            m_yScaleRefGroupDelayVsFreq.MaxValue = 10000.0;
            m_yScaleRefGroupDelayVsFreq.MinValue = -10000.0;
            m_yScaleRefGroupDelayVsFreq.Key = "YScaleRefGroupDelayVsFreq";
            m_yScaleRefGroupDelayVsFreq.RpgTicksPerRevolution = 1;
            m_yScaleRefGroupDelayVsFreq.Accuracy = AccuracyFactory.Fixed(3);
            m_yScaleRefGroupDelayVsFreq.DisplayName = "Y Ref";
            m_yScaleRefGroupDelayVsFreq.StepProvider = new ConstantStepProvider(0.01);
            m_yScaleRefGroupDelayVsFreq.RpgProvider = new ConstantStepProvider(0.001);
            m_yScaleRefGroupDelayVsFreq.FormattedValueSuffix = "ns";
            SetScpiCommand(m_yScaleRefGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");

            // The three frequency-response Y reference positions default to Center and wrap
            // around. Each is a new EnumParameter<YRefPosition>, not an array entry.
            m_yScaleRefPosAmpVsFreq = new EnumParameter<YRefPosition>();
            m_yScaleRefPosAmpVsFreq.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosAmpVsFreq.Value = m_yScaleRefPosAmpVsFreq.DefaultValue;
            m_yScaleRefPosAmpVsFreq.DisabledErrorMessage = "";
            m_yScaleRefPosAmpVsFreq.FormatProvider = null;
            m_yScaleRefPosAmpVsFreq.Key = "YScaleRefPosAmpVsFreq";
            m_yScaleRefPosAmpVsFreq.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");

            m_yScaleRefPosPhaseVsFreq = new EnumParameter<YRefPosition>();
            m_yScaleRefPosPhaseVsFreq.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosPhaseVsFreq.Value = m_yScaleRefPosPhaseVsFreq.DefaultValue;
            m_yScaleRefPosPhaseVsFreq.DisabledErrorMessage = "";
            m_yScaleRefPosPhaseVsFreq.FormatProvider = null;
            m_yScaleRefPosPhaseVsFreq.Key = "YScaleRefPosPhaseVsFreq";
            m_yScaleRefPosPhaseVsFreq.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");

            m_yScaleRefPosGroupDelayVsFreq = new EnumParameter<YRefPosition>();
            m_yScaleRefPosGroupDelayVsFreq.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosGroupDelayVsFreq.Value = m_yScaleRefPosGroupDelayVsFreq.DefaultValue;
            m_yScaleRefPosGroupDelayVsFreq.DisabledErrorMessage = "";
            m_yScaleRefPosGroupDelayVsFreq.FormatProvider = null;
            m_yScaleRefPosGroupDelayVsFreq.Key = "YScaleRefPosGroupDelayVsFreq";
            m_yScaleRefPosGroupDelayVsFreq.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");

            // The frequency-response Y auto-couple flags each default to true, the same as the
            // VIEW2 flags.
            m_yScaleAutoAmpVsFreq = new Keysight.SA.Data.BooleanParameter();
            m_yScaleAutoAmpVsFreq.DisabledErrorMessage = "";
            m_yScaleAutoAmpVsFreq.FormatProvider = null;
            m_yScaleAutoAmpVsFreq.FormattedValue = "Off";
            m_yScaleAutoAmpVsFreq.Key = "YScaleAutoAmpVsFreq";
            m_yScaleAutoAmpVsFreq.DefaultValue = true;
            m_yScaleAutoAmpVsFreq.Value = m_yScaleAutoAmpVsFreq.DefaultValue;
            m_yScaleAutoAmpVsFreq.WrapAround = true;
            SetScpiCommand(m_yScaleAutoAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");

            m_yScaleAutoPhaseVsFreq = new Keysight.SA.Data.BooleanParameter();
            m_yScaleAutoPhaseVsFreq.DisabledErrorMessage = "";
            m_yScaleAutoPhaseVsFreq.FormatProvider = null;
            m_yScaleAutoPhaseVsFreq.FormattedValue = "Off";
            m_yScaleAutoPhaseVsFreq.Key = "YScaleAutoPhaseVsFreq";
            m_yScaleAutoPhaseVsFreq.DefaultValue = true;
            m_yScaleAutoPhaseVsFreq.Value = m_yScaleAutoPhaseVsFreq.DefaultValue;
            m_yScaleAutoPhaseVsFreq.WrapAround = true;
            SetScpiCommand(m_yScaleAutoPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");

            m_yScaleAutoGroupDelayVsFreq = new Keysight.SA.Data.BooleanParameter();
            m_yScaleAutoGroupDelayVsFreq.DisabledErrorMessage = "";
            m_yScaleAutoGroupDelayVsFreq.FormatProvider = null;
            m_yScaleAutoGroupDelayVsFreq.FormattedValue = "Off";
            m_yScaleAutoGroupDelayVsFreq.Key = "YScaleAutoGroupDelayVsFreq";
            m_yScaleAutoGroupDelayVsFreq.DefaultValue = true;
            m_yScaleAutoGroupDelayVsFreq.Value = m_yScaleAutoGroupDelayVsFreq.DefaultValue;
            m_yScaleAutoGroupDelayVsFreq.WrapAround = true;
            SetScpiCommand(m_yScaleAutoGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");

            // Frequency per division for the amplitude window. It defaults to 6.9E5 Hz (690 kHz)
            // within 1 Hz to 1E9 Hz, with the Hz unit in the A7 FormatString and Fixed(4)
            // accuracy. The phase and group-delay copies below differ only in Key and window
            // number.
            m_xScaleDivAmpVsFreq = new Keysight.SA.Data.FrequencyParameter();
            m_xScaleDivAmpVsFreq.DefaultValue = 6.9E5;
            m_xScaleDivAmpVsFreq.Value = m_xScaleDivAmpVsFreq.DefaultValue;
            m_xScaleDivAmpVsFreq.DisabledErrorMessage = "";
            m_xScaleDivAmpVsFreq.EntryQuantizer = null;
            m_xScaleDivAmpVsFreq.FormatString = "{0:A7}Hz";
            m_xScaleDivAmpVsFreq.MaxValue = 1E9;
            m_xScaleDivAmpVsFreq.MinValue = 1.0;
            m_xScaleDivAmpVsFreq.Key = "XScaleDivAmpVsFreq";
            m_xScaleDivAmpVsFreq.RpgTicksPerRevolution = 1;
            m_xScaleDivAmpVsFreq.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleDivAmpVsFreq.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivAmpVsFreq.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivAmpVsFreq.DisplayName = "X Scale/Div";
            SetScpiCommand(m_xScaleDivAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");

            m_xScaleDivPhaseVsFreq = new Keysight.SA.Data.FrequencyParameter();
            m_xScaleDivPhaseVsFreq.DefaultValue = 6.9E5;
            m_xScaleDivPhaseVsFreq.Value = m_xScaleDivPhaseVsFreq.DefaultValue;
            m_xScaleDivPhaseVsFreq.DisabledErrorMessage = "";
            m_xScaleDivPhaseVsFreq.EntryQuantizer = null;
            m_xScaleDivPhaseVsFreq.FormatString = "{0:A7}Hz";
            m_xScaleDivPhaseVsFreq.MaxValue = 1E9;
            m_xScaleDivPhaseVsFreq.MinValue = 1.0;
            m_xScaleDivPhaseVsFreq.Key = "XScaleDivPhaseVsFreq";
            m_xScaleDivPhaseVsFreq.RpgTicksPerRevolution = 1;
            m_xScaleDivPhaseVsFreq.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleDivPhaseVsFreq.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivPhaseVsFreq.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivPhaseVsFreq.DisplayName = "X Scale/Div";
            SetScpiCommand(m_xScaleDivPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");

            // Created as a FrequencyParameter even though the field is typed IDoubleParameter. It
            // gets the same 690 kHz default and 1 Hz to 1 GHz limits as the other two windows.
            m_xScaleDivGroupDelayVsFreq = new Keysight.SA.Data.FrequencyParameter();
            m_xScaleDivGroupDelayVsFreq.DefaultValue = 6.9E5;
            m_xScaleDivGroupDelayVsFreq.Value = m_xScaleDivGroupDelayVsFreq.DefaultValue;
            m_xScaleDivGroupDelayVsFreq.DisabledErrorMessage = "";
            m_xScaleDivGroupDelayVsFreq.EntryQuantizer = null;
            m_xScaleDivGroupDelayVsFreq.FormatString = "{0:A7}Hz";
            m_xScaleDivGroupDelayVsFreq.MaxValue = 1E9;
            m_xScaleDivGroupDelayVsFreq.MinValue = 1.0;
            m_xScaleDivGroupDelayVsFreq.Key = "XScaleDivGroupDelayVsFreq";
            m_xScaleDivGroupDelayVsFreq.RpgTicksPerRevolution = 1;
            m_xScaleDivGroupDelayVsFreq.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleDivGroupDelayVsFreq.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleDivGroupDelayVsFreq.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleDivGroupDelayVsFreq.DisplayName = "X Scale/Div";
            SetScpiCommand(m_xScaleDivGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");

            // Frequency reference for the amplitude window. It defaults to 4.74E8 Hz (474 MHz)
            // with a range of 0 to 1E9, so unlike the per-division values it may be 0. The phase
            // and group-delay windows repeat these values.
            m_xScaleRefAmpVsFreq = new Keysight.SA.Data.FrequencyParameter();
            m_xScaleRefAmpVsFreq.DefaultValue = 4.74E8;
            m_xScaleRefAmpVsFreq.Value = m_xScaleRefAmpVsFreq.DefaultValue;
            m_xScaleRefAmpVsFreq.DisabledErrorMessage = "";
            m_xScaleRefAmpVsFreq.EntryQuantizer = null;
            m_xScaleRefAmpVsFreq.FormatString = "{0:A7}Hz";
            m_xScaleRefAmpVsFreq.MaxValue = 1E9;
            m_xScaleRefAmpVsFreq.MinValue = 0.0;
            m_xScaleRefAmpVsFreq.Key = "XScaleRefAmpVsFreq";
            m_xScaleRefAmpVsFreq.RpgTicksPerRevolution = 1;
            m_xScaleRefAmpVsFreq.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefAmpVsFreq.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleRefAmpVsFreq.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefAmpVsFreq.DisplayName = "X Ref";
            SetScpiCommand(m_xScaleRefAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");


            m_xScaleRefPhaseVsFreq = new Keysight.SA.Data.FrequencyParameter();
            m_xScaleRefPhaseVsFreq.DefaultValue = 4.74E8;
            m_xScaleRefPhaseVsFreq.Value = m_xScaleRefPhaseVsFreq.DefaultValue;
            m_xScaleRefPhaseVsFreq.DisabledErrorMessage = "";
            m_xScaleRefPhaseVsFreq.EntryQuantizer = null;
            m_xScaleRefPhaseVsFreq.FormatString = "{0:A7}Hz";
            m_xScaleRefPhaseVsFreq.MaxValue = 1E9;
            m_xScaleRefPhaseVsFreq.MinValue = 0.0;
            m_xScaleRefPhaseVsFreq.Key = "XScaleRefPhaseVsFreq";
            m_xScaleRefPhaseVsFreq.RpgTicksPerRevolution = 1;
            m_xScaleRefPhaseVsFreq.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleRefPhaseVsFreq.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefPhaseVsFreq.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefPhaseVsFreq.DisplayName = "X Ref";
            SetScpiCommand(m_xScaleRefPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");


            m_xScaleRefGroupDelayVsFreq = new Keysight.SA.Data.FrequencyParameter();
            m_xScaleRefGroupDelayVsFreq.DefaultValue = 4.74E8;
            m_xScaleRefGroupDelayVsFreq.Value = m_xScaleRefGroupDelayVsFreq.DefaultValue;
            m_xScaleRefGroupDelayVsFreq.DisabledErrorMessage = "";
            m_xScaleRefGroupDelayVsFreq.EntryQuantizer = null;
            m_xScaleRefGroupDelayVsFreq.FormatString = "{0:A7}Hz";
            m_xScaleRefGroupDelayVsFreq.MaxValue = 1E9;
            m_xScaleRefGroupDelayVsFreq.MinValue = 0.0;
            m_xScaleRefGroupDelayVsFreq.Key = "XScaleRefGroupDelayVsFreq";
            m_xScaleRefGroupDelayVsFreq.RpgTicksPerRevolution = 1;
            m_xScaleRefGroupDelayVsFreq.StepProvider = new ConstantStepProvider(10.0);
            m_xScaleRefGroupDelayVsFreq.RpgProvider = new ConstantStepProvider(10.0);
            m_xScaleRefGroupDelayVsFreq.Accuracy = AccuracyFactory.Fixed(4);
            m_xScaleRefGroupDelayVsFreq.DisplayName = "X Ref";
            SetScpiCommand(m_xScaleRefGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");

            // The frequency-response X reference positions default to Center, not the Left used by
            // the VIEW2 symbol axes.
            m_xScaleRefPosAmpVsFreq = new EnumParameter<XRefPosition>();
            m_xScaleRefPosAmpVsFreq.DefaultValue = XRefPosition.Center;
            m_xScaleRefPosAmpVsFreq.Value = m_xScaleRefPosAmpVsFreq.DefaultValue;
            m_xScaleRefPosAmpVsFreq.DisabledErrorMessage = "";
            m_xScaleRefPosAmpVsFreq.FormatProvider = null;
            m_xScaleRefPosAmpVsFreq.Key = "XScaleRefPosAmpVsFreq";
            m_xScaleRefPosAmpVsFreq.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");

            m_xScaleRefPosPhaseVsFreq = new EnumParameter<XRefPosition>();
            m_xScaleRefPosPhaseVsFreq.DefaultValue = XRefPosition.Center;
            m_xScaleRefPosPhaseVsFreq.Value = m_xScaleRefPosPhaseVsFreq.DefaultValue;
            m_xScaleRefPosPhaseVsFreq.DisabledErrorMessage = "";
            m_xScaleRefPosPhaseVsFreq.FormatProvider = null;
            m_xScaleRefPosPhaseVsFreq.Key = "XScaleRefPosPhaseVsFreq";
            m_xScaleRefPosPhaseVsFreq.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");

            m_xScaleRefPosGroupDelayVsFreq = new EnumParameter<XRefPosition>();
            m_xScaleRefPosGroupDelayVsFreq.DefaultValue = XRefPosition.Center;
            m_xScaleRefPosGroupDelayVsFreq.Value = m_xScaleRefPosGroupDelayVsFreq.DefaultValue;
            m_xScaleRefPosGroupDelayVsFreq.DisabledErrorMessage = "";
            m_xScaleRefPosGroupDelayVsFreq.FormatProvider = null;
            m_xScaleRefPosGroupDelayVsFreq.Key = "XScaleRefPosGroupDelayVsFreq";
            m_xScaleRefPosGroupDelayVsFreq.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");

            // Frequency-response X auto-couple flags, default true, one for each VIEW3 window.
            m_xScaleAutoAmpVsFreq = new Keysight.SA.Data.BooleanParameter();
            m_xScaleAutoAmpVsFreq.DisabledErrorMessage = "";
            m_xScaleAutoAmpVsFreq.FormatProvider = null;
            m_xScaleAutoAmpVsFreq.FormattedValue = "Off";
            m_xScaleAutoAmpVsFreq.Key = "XScaleAutoAmpVsFreq";
            m_xScaleAutoAmpVsFreq.WrapAround = true;
            m_xScaleAutoAmpVsFreq.DefaultValue = true;
            m_xScaleAutoAmpVsFreq.Value = m_xScaleAutoAmpVsFreq.DefaultValue;
            SetScpiCommand(m_xScaleAutoAmpVsFreq, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");

            m_xScaleAutoPhaseVsFreq = new Keysight.SA.Data.BooleanParameter();
            m_xScaleAutoPhaseVsFreq.DisabledErrorMessage = "";
            m_xScaleAutoPhaseVsFreq.FormatProvider = null;
            m_xScaleAutoPhaseVsFreq.FormattedValue = "Off";
            m_xScaleAutoPhaseVsFreq.Key = "XScaleAutoPhaseVsFreq";
            m_xScaleAutoPhaseVsFreq.WrapAround = true;
            m_xScaleAutoPhaseVsFreq.DefaultValue = true;
            m_xScaleAutoPhaseVsFreq.Value = m_xScaleAutoPhaseVsFreq.DefaultValue;
            SetScpiCommand(m_xScaleAutoPhaseVsFreq, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");

            m_xScaleAutoGroupDelayVsFreq = new Keysight.SA.Data.BooleanParameter();
            m_xScaleAutoGroupDelayVsFreq.DisabledErrorMessage = "";
            m_xScaleAutoGroupDelayVsFreq.FormatProvider = null;
            m_xScaleAutoGroupDelayVsFreq.FormattedValue = "Off";
            m_xScaleAutoGroupDelayVsFreq.Key = "XScaleAutoGroupDelayVsFreq";
            m_xScaleAutoGroupDelayVsFreq.WrapAround = true;
            m_xScaleAutoGroupDelayVsFreq.DefaultValue = true;
            m_xScaleAutoGroupDelayVsFreq.Value = m_xScaleAutoGroupDelayVsFreq.DefaultValue;
            SetScpiCommand(m_xScaleAutoGroupDelayVsFreq, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");
            // ---

            // CIR ---
            m_yScaleDivCIRAmpVsTime = new Keysight.SA.Data.RelativeAmplitudeParameter();
            // CIR Y scale per division. It defaults to 5 dB within 0.1 to 50, shown with three
            // decimals and the dB unit inside FormatString.
            m_yScaleDivCIRAmpVsTime.DefaultValue = 5.0;
            m_yScaleDivCIRAmpVsTime.Value = m_yScaleDivCIRAmpVsTime.DefaultValue;
            m_yScaleDivCIRAmpVsTime.DisabledErrorMessage = "";
            m_yScaleDivCIRAmpVsTime.EntryQuantizer = null;
            m_yScaleDivCIRAmpVsTime.FormatString = "{0:F3} dB";
            m_yScaleDivCIRAmpVsTime.FormattedValue = "1.50 ";
            m_yScaleDivCIRAmpVsTime.MaxValue = 50.0;
            m_yScaleDivCIRAmpVsTime.MinValue = 0.1;
            m_yScaleDivCIRAmpVsTime.Key = "YScaleDivCIRAmpVsTime";
            m_yScaleDivCIRAmpVsTime.RpgTicksPerRevolution = 1;
            m_yScaleDivCIRAmpVsTime.Accuracy = AccuracyFactory.Fixed(3);
            m_yScaleDivCIRAmpVsTime.DisplayName = "Y Scale/Div";
            m_yScaleDivCIRAmpVsTime.StepProvider = new ConstantStepProvider(0.01);
            m_yScaleDivCIRAmpVsTime.RpgProvider = new ConstantStepProvider(0.001);
            SetScpiCommand(m_yScaleDivCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            // CIR Y reference, default 0 with a range of -500 to 500. It uses four decimals in
            // both its format and its accuracy, one more than its scale per division.
            m_yScaleRefCIRAmpVsTime = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_yScaleRefCIRAmpVsTime.DefaultValue = 0.0;
            m_yScaleRefCIRAmpVsTime.Value = m_yScaleRefCIRAmpVsTime.DefaultValue;
            m_yScaleRefCIRAmpVsTime.DisabledErrorMessage = "";
            m_yScaleRefCIRAmpVsTime.EntryQuantizer = null;
            m_yScaleRefCIRAmpVsTime.FormatString = "{0:F4} dB";
            m_yScaleRefCIRAmpVsTime.FormattedValue = "0.00";
            m_yScaleRefCIRAmpVsTime.MaxValue = 500.0;
            m_yScaleRefCIRAmpVsTime.MinValue = -500.0;
            m_yScaleRefCIRAmpVsTime.Key = "YScaleRefCIRAmpVsTime";
            m_yScaleRefCIRAmpVsTime.RpgTicksPerRevolution = 1;
            m_yScaleRefCIRAmpVsTime.Accuracy = AccuracyFactory.Fixed(4);
            m_yScaleRefCIRAmpVsTime.DisplayName = "Y Ref";
            m_yScaleRefCIRAmpVsTime.StepProvider = new ConstantStepProvider(0.5);
            m_yScaleRefCIRAmpVsTime.RpgProvider = new ConstantStepProvider(0.01);
            SetScpiCommand(m_yScaleRefCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            // This is the only Y reference position in this method that defaults to Top; every
            // other one defaults to Center.
            m_yScaleRefPosCIRAmpVsTime = new EnumParameter<YRefPosition>();
            m_yScaleRefPosCIRAmpVsTime.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCIRAmpVsTime.Value = m_yScaleRefPosCIRAmpVsTime.DefaultValue;
            m_yScaleRefPosCIRAmpVsTime.DisabledErrorMessage = "";
            m_yScaleRefPosCIRAmpVsTime.FormatProvider = null;
            m_yScaleRefPosCIRAmpVsTime.Key = "YScaleRefPosCIRAmpVsTime";
            m_yScaleRefPosCIRAmpVsTime.WrapAround = true;
            SetScpiCommand(m_yScaleRefPosCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");

            // CIR Y auto-couple, default true. Unlike the other auto flags, it has no
            // FormattedValue set.
            m_yScaleAutoCIRAmpVsTime = new Keysight.SA.Data.BooleanParameter();
            m_yScaleAutoCIRAmpVsTime.DisabledErrorMessage = "";
            m_yScaleAutoCIRAmpVsTime.FormatProvider = null;
            m_yScaleAutoCIRAmpVsTime.Key = "YScaleAutoCIRAmpVsTime";
            m_yScaleAutoCIRAmpVsTime.DefaultValue = true;
            m_yScaleAutoCIRAmpVsTime.Value = m_yScaleAutoCIRAmpVsTime.DefaultValue;
            m_yScaleAutoCIRAmpVsTime.WrapAround = true;
            SetScpiCommand(m_yScaleAutoCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");

            // Whole CIR X span in seconds, SCPI WIDTh. It defaults to 1E-07 s (100 ns) within
            // 5E-08 s (50 ns) to 10 s, and uses a ThreePPDStepProvider for both step and
            // RpgProvider. The Fixed(8) accuracy still represents the 50 ns minimum, 0.00000005 s,
            // which has exactly eight decimals.
            m_xScaleWidthCIRAmpVsTime = new Keysight.SA.Data.TimeParameter();
            m_xScaleWidthCIRAmpVsTime.DefaultValue = 1E-07;
            m_xScaleWidthCIRAmpVsTime.Value = m_xScaleWidthCIRAmpVsTime.DefaultValue;
            m_xScaleWidthCIRAmpVsTime.DisabledErrorMessage = "";
            m_xScaleWidthCIRAmpVsTime.EntryQuantizer = null;
            m_xScaleWidthCIRAmpVsTime.FormatString = "{0:A4}s";
            m_xScaleWidthCIRAmpVsTime.FormattedValue = "1.50 ";
            m_xScaleWidthCIRAmpVsTime.MaxValue = 10.0;
            m_xScaleWidthCIRAmpVsTime.MinValue = 5E-08;
            m_xScaleWidthCIRAmpVsTime.Key = "XScaleWidthCIRAmpVsTime";
            m_xScaleWidthCIRAmpVsTime.RpgTicksPerRevolution = 1;
            m_xScaleWidthCIRAmpVsTime.StepProvider = new ThreePPDStepProvider();
            m_xScaleWidthCIRAmpVsTime.RpgProvider = new ThreePPDStepProvider();
            m_xScaleWidthCIRAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_xScaleWidthCIRAmpVsTime.DisplayName = "X Scale Width";
            SetScpiCommand(m_xScaleWidthCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:WIDTh");

            // CIR X reference in seconds, from -20 to 20. It uses a constant step of 1E-05 and an
            // RpgProvider of 5E-05. Unlike the width, it sets no RpgTicksPerRevolution or
            // FormattedValue.
            m_xScaleRefCIRAmpVsTime = new Keysight.SA.Data.TimeParameter();
            m_xScaleRefCIRAmpVsTime.DefaultValue = 0.0;
            m_xScaleRefCIRAmpVsTime.Value = m_xScaleRefCIRAmpVsTime.DefaultValue;
            m_xScaleRefCIRAmpVsTime.DisabledErrorMessage = "";
            m_xScaleRefCIRAmpVsTime.EntryQuantizer = null;
            m_xScaleRefCIRAmpVsTime.FormatString = "{0:A4}s";
            m_xScaleRefCIRAmpVsTime.MaxValue = 20.0;
            m_xScaleRefCIRAmpVsTime.MinValue = -20.0;
            m_xScaleRefCIRAmpVsTime.Key = "XScaleRefCIRAmpVsTime";
            m_xScaleRefCIRAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_xScaleRefCIRAmpVsTime.StepProvider = new ConstantStepProvider(1E-05);
            m_xScaleRefCIRAmpVsTime.RpgProvider = new ConstantStepProvider(5E-05);
            m_xScaleRefCIRAmpVsTime.DisplayName = "X Ref";
            SetScpiCommand(m_xScaleRefCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RLEVel");

            // The CIR X reference position defaults to Center and wraps around, the same as the
            // frequency-response X positions.
            m_xScaleRefPosCIRAmpVsTime = new EnumParameter<XRefPosition>();
            m_xScaleRefPosCIRAmpVsTime.DefaultValue = XRefPosition.Center;
            m_xScaleRefPosCIRAmpVsTime.Value = m_xScaleRefPosCIRAmpVsTime.DefaultValue;
            m_xScaleRefPosCIRAmpVsTime.DisabledErrorMessage = "";
            m_xScaleRefPosCIRAmpVsTime.FormatProvider = null;
            m_xScaleRefPosCIRAmpVsTime.Key = "XScaleRefPosCIRAmpVsTime";
            m_xScaleRefPosCIRAmpVsTime.WrapAround = true;
            SetScpiCommand(m_xScaleRefPosCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");

            // CIR X auto-couple, default true, bound to the same VIEW4 WINDow1 node as the other
            // CIR settings.
            m_xScaleAutoCIRAmpVsTime = new Keysight.SA.Data.BooleanParameter();
            m_xScaleAutoCIRAmpVsTime.DisabledErrorMessage = "";
            m_xScaleAutoCIRAmpVsTime.FormatProvider = null;
            m_xScaleAutoCIRAmpVsTime.FormattedValue = "Off";
            m_xScaleAutoCIRAmpVsTime.Key = "XScaleAutoCIRAmpVsTime";
            m_xScaleAutoCIRAmpVsTime.WrapAround = true;
            m_xScaleAutoCIRAmpVsTime.DefaultValue = true;
            m_xScaleAutoCIRAmpVsTime.Value = m_xScaleAutoCIRAmpVsTime.DefaultValue;
            SetScpiCommand(m_xScaleAutoCIRAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");
            // ---

            // Constal max SLD Feature
            m_VecConstln = new Keysight.SA.Data.EnumParameter<VecConstlnEnum>();
            m_VecConstln.DefaultValue = VecConstlnEnum.Constln;
            m_VecConstln.Value = m_VecConstln.DefaultValue;
            m_VecConstln.Key = "VecConstln";
            SetScpiCommand(m_VecConstln, ":DISPlay:EVM:VIEW1:WINDow2:TRACe");

        }

        private void SetScpis()
        {
        }
    }
    #endregion
}
