/*
 * Builds the display settings for a measurement's views: X and Y scale settings for nine windows
 * (per-division, reference value, reference position, auto coupling), plus I/Q point, view
 * selection, vector, demod-bit, spread-code and annotation settings. The constructor first creates
 * eight per-window parameter arrays and then fills the per-window fields from their slots by
 * WINDOW_NAME index; some fields get their own standalone objects instead. Initialize then sets
 * ranges, defaults, formats, step providers and keys on every field, and SetScpiCommands gives
 * each one a command path under ":DISPlay:" plus the scpiName argument. The order matters: arrays
 * before slot reads, and slot reads before Initialize, which writes to all fields.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using BriroDor.Vsa.UI;
using Agilent.Vsa.Measurement.Interop;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.TdCdp
{
    [DesignerCategory("")]

    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Upper bound given to the four double parameter arrays in InitializeArray. Initialize
        /// then sets much narrower MinValue and MaxValue on each slot it configures, such as 0.1 to
        /// 50 for the magnitude error Y per-division.
        /// </summary>
        protected const double DoubleParameterMax = 99E36;
        /// <summary>
        /// Lower bound for the same four double arrays. It is the negative of DoubleParameterMax,
        /// so a slot that Initialize limits to -250..250, such as the CDP Y reference, lies well
        /// inside it.
        /// </summary>
        protected const double DoubleParameterMin = -99E36;

        #region Fields

        /// <summary>
        /// Enum parameter over ViewSelect, starting at CDPView and bound to VIEW1[:SELect]. It and
        /// _viewSwitchNum are readonly because the constructor assigns them directly. The other
        /// fields are assigned inside InitializeArray or Initialize, and C# allows readonly fields
        /// to be assigned only in a constructor or initializer.
        /// </summary>
        private readonly IEnumParameter _viewSwitch;
        /// <summary>
        /// Integer partner of _viewSwitch, bound to VIEW1:NSELect and limited to 1..6 with default
        /// and starting value 1. Nothing in this class ties its value to _viewSwitch, so any link
        /// between the two must be kept elsewhere.
        /// </summary>
        private readonly IIntParameter _viewSwitchNum;
        /// <summary>
        /// Relative-amplitude per-division value with default and starting value 5 and key
        /// YScalePerDivisionMag. Unlike the per-window Y fields below, it is created on its own
        /// rather than read from an array slot.
        /// </summary>
        private IRelativeAmplitudeParameter _yScalePerDivisionMag;
        /// <summary>
        /// Amplitude per-division value whose internal unit is Ratio, with default 0.1. Initialize
        /// assigns a new AmplitudeParameter to this field before configuring it, so the object the
        /// constructor creates is replaced and only the second one gets the key, unit and values.
        /// </summary>
        private IAmplitudeParameter _yScalePerDivisionIq;

        /// <summary>
        /// The four Y-axis arrays hold per-division, reference, reference position and
        /// auto-coupling settings, with one slot per window. InitializeArray sizes each one to
        /// (int)WINDOW_NAME.WINDOW_NUMBER, which is 9, so slots 0 (MAG_ERROR_WINDOW) to 8
        /// (CDSP2_WINDOW) are valid.
        /// </summary>
        private IDoubleParameterArray _yScaleDiv;
        private IDoubleParameterArray _yScaleRef;
        private IEnumParameterArray _yScaleRefPos;
        private IBooleanParameterArray _yScaleAuto;

        /// <summary>
        /// Y settings for the magnitude error window. Each is read from slot 0 of the matching Y
        /// array. The phase and EVM groups below use slots 1 and 2 in the same way.
        /// </summary>
        private IDoubleParameter _yScaleDivMag;
        private IDoubleParameter _yScaleRefMag;
        private IEnumParameter _yScaleRefPosMag;
        private IBooleanParameter _yScaleAutoMag;

        private IDoubleParameter _yScaleDivPhase;
        private IDoubleParameter _yScaleRefPhase;
        private IEnumParameter _yScaleRefPosPhase;
        private IBooleanParameter _yScaleAutoPhase;

        private IDoubleParameter _yScaleDivEvm;
        private IDoubleParameter _yScaleRefEvm;
        private IEnumParameter _yScaleRefPosEvm;
        private IBooleanParameter _yScaleAutoEvm;

        /// <summary>
        /// The CDP window's per-division is a standalone RelativeAmplitudeParameter, not a slot of
        /// the double array _yScaleDiv. Its reference, position and auto come from slot 3. The
        /// Cdp2, Cdp3 and Cde groups follow the same split with slots 4, 5 and 6.
        /// </summary>
        private IRelativeAmplitudeParameter _yScaleDivCdp;
        private IDoubleParameter _yScaleRefCdp;
        private IEnumParameter _yScaleRefPosCdp;
        private IBooleanParameter _yScaleAutoCdp;

        private IRelativeAmplitudeParameter _yScaleDivCdp2;
        private IDoubleParameter _yScaleRefCdp2;
        private IEnumParameter _yScaleRefPosCdp2;
        private IBooleanParameter _yScaleAutoCdp2;

        private IRelativeAmplitudeParameter _yScaleDivCdp3;
        private IDoubleParameter _yScaleRefCdp3;
        private IEnumParameter _yScaleRefPosCdp3;
        private IBooleanParameter _yScaleAutoCdp3;

        private IRelativeAmplitudeParameter _yScaleDivCde;
        private IDoubleParameter _yScaleRefCde;
        private IEnumParameter _yScaleRefPosCde;
        private IBooleanParameter _yScaleAutoCde;

        /// <summary>
        /// In the Cdsp group, per-division and reference are both standalone objects, and only
        /// position and auto come from array slot 7. The Cdsp2 group below does the same with slot
        /// 8.
        /// </summary>
        private IRelativeAmplitudeParameter _yScaleDivCdsp;
        private IDoubleParameter _yScaleRefCdsp;
        private IEnumParameter _yScaleRefPosCdsp;
        private IBooleanParameter _yScaleAutoCdsp;

        private IRelativeAmplitudeParameter _yScaleDivCdsp2;
        private IDoubleParameter _yScaleRefCdsp2;
        private IEnumParameter _yScaleRefPosCdsp2;
        private IBooleanParameter _yScaleAutoCdsp2;

        /// <summary>
        /// The four X-axis arrays mirror the Y arrays: nine slots each, indexed by WINDOW_NAME.
        /// They are sized and bounded in InitializeArray.
        /// </summary>
        private IDoubleParameterArray _xScaleDiv;
        private IDoubleParameterArray _xScaleRef;
        private IEnumParameterArray _xScaleRefPos;
        private IBooleanParameterArray _xScaleAuto;

        /// <summary>
        /// X settings for the magnitude, phase and EVM error windows. All four kinds come from
        /// slots 0, 1 and 2 of the X arrays, and Initialize configures their double values in
        /// symbols.
        /// </summary>
        private IDoubleParameter _xScaleDivMag;
        private IDoubleParameter _xScaleRefMag;
        private IEnumParameter _xScaleRefPosMag;
        private IBooleanParameter _xScaleAutoMag;

        private IDoubleParameter _xScaleDivPhase;
        private IDoubleParameter _xScaleRefPhase;
        private IEnumParameter _xScaleRefPosPhase;
        private IBooleanParameter _xScaleAutoPhase;

        private IDoubleParameter _xScaleDivEvm;
        private IDoubleParameter _xScaleRefEvm;
        private IEnumParameter _xScaleRefPosEvm;
        private IBooleanParameter _xScaleAutoEvm;

        /// <summary>
        /// For the CDP, Cdp2, Cdp3 and Cde windows, the X per-division and reference are
        /// IntParameter objects created on their own, because the X arrays hold doubles. Their
        /// reference position and auto coupling still come from array slots 3 to 6.
        /// </summary>
        private IIntParameter _xScaleDivCdp;
        private IIntParameter _xScaleRefCdp;
        private IEnumParameter _xScaleRefPosCdp;
        private IBooleanParameter _xScaleAutoCdp;

        private IIntParameter _xScaleDivCdp2;
        private IIntParameter _xScaleRefCdp2;
        private IEnumParameter _xScaleRefPosCdp2;
        private IBooleanParameter _xScaleAutoCdp2;

        private IIntParameter _xScaleDivCdp3;
        private IIntParameter _xScaleRefCdp3;
        private IEnumParameter _xScaleRefPosCdp3;
        private IBooleanParameter _xScaleAutoCdp3;

        private IIntParameter _xScaleDivCde;
        private IIntParameter _xScaleRefCde;
        private IEnumParameter _xScaleRefPosCde;
        private IBooleanParameter _xScaleAutoCde;

        /// <summary>
        /// For the Cdsp and Cdsp2 windows, all four X settings are doubles read from slots 7 and 8
        /// of the X arrays. This matches the error windows rather than the integer CDP-family X
        /// settings.
        /// </summary>
        private IDoubleParameter _xScaleDivCdsp;
        private IDoubleParameter _xScaleRefCdsp;
        private IEnumParameter _xScaleRefPosCdsp;
        private IBooleanParameter _xScaleAutoCdsp;

        private IDoubleParameter _xScaleDivCdsp2;
        private IDoubleParameter _xScaleRefCdsp2;
        private IEnumParameter _xScaleRefPosCdsp2;
        private IBooleanParameter _xScaleAutoCdsp2;

        /// <summary>
        /// Offset and count of I/Q points in symbols, bound to :IQPoints:OFFSet and :IQPoints.
        /// Initialize limits the offset to 0..1000 and the count to 1..1000.
        /// </summary>
        private IIntParameter _chipOffset;
        private IIntParameter _iqChips;
        /// <summary>
        /// Boolean display switches. Each one gets SaveRecallType AllMeasurementState in Initialize
        /// and is bound to its own :STATe or :COMPosite command. Only _composite starts true.
        /// </summary>
        private IBooleanParameter _interpolation;
        private IBooleanParameter _fortyfiveDegRot;
        private IBooleanParameter _fullVector;
        /// <summary>
        /// Enum over VecConstlnEnum, bound to :IQPType. It starts at VecAndConstln.
        /// </summary>
        private IEnumParameter _vecConstln;
        private IBooleanParameter _composite;
        /// <summary>
        /// Demod-bit display format and spread-code length. The length is limited to 1..16, the
        /// same upper limit that Initialize gives the integer CDP X scales.
        /// </summary>
        private IEnumParameter _demodBitsFormat;
        private IIntParameter _spreadCodeLength;
        /// <summary>
        /// Double with key "X Delta" and default and starting value 1. Initialize gives it no range
        /// or format.
        /// </summary>
        private IDoubleParameter _xDelta;
        /// <summary>
        /// Annotation and graticule switches. The screen annotation and graticule start on and the
        /// trace annotation starts off. Each is saved with the measurement state.
        /// </summary>
        private IBooleanParameter _screenAnnoOn;
        private IBooleanParameter _traceAnnoOn;
        private IBooleanParameter _graticuleOn;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The steps run in a fixed order: the two view parameters, then the arrays, then the
        /// standalone parameters, then fields read from array slots, then Initialize, then
        /// SetScpiCommands. Only scpiName shapes the command paths; the base class receives the
        /// fixed name "DisplayStateFactory".
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName)
            : base("DisplayStateFactory")
        {
            /// <summary>
            /// Measurement Parameters
            /// </summary>
            ///
            _viewSwitch = new EnumParameter<ViewSelect>(true);
            _viewSwitchNum = new IntParameter();

            // This call must come before any slot read below. Until InitializeArray runs, the
            // array fields are null, and indexing them would throw a NullReferenceException.
            InitializeArray();

            _iqChips = new IntParameter();
            _chipOffset = new IntParameter();
            _interpolation = new BooleanParameter();
            _fortyfiveDegRot = new BooleanParameter();
            _fullVector = new BooleanParameter();
            _vecConstln = new EnumParameter<VecConstlnEnum>(true);
            _composite = new BooleanParameter();
            _demodBitsFormat = new EnumParameter<DemodBitsFormatType>(true);
            _spreadCodeLength = new IntParameter();
            _screenAnnoOn = new BooleanParameter();
            _traceAnnoOn = new BooleanParameter();
            _graticuleOn = new BooleanParameter();
            _xDelta = new DoubleParameter();

            // These two standalone per-division parameters are created here. Initialize later
            // replaces _yScalePerDivisionIq with a new instance before setting it up.
            _yScalePerDivisionMag = new RelativeAmplitudeParameter();
            _yScalePerDivisionIq = new AmplitudeParameter();

            // The slot index comes from casting WINDOW_NAME to int, so MAG_ERROR_WINDOW reads slot
            // 0, PHASE_ERROR_WINDOW slot 1 and EVM_ERROR_WINDOW slot 2. Reordering or inserting
            // enum members would change which slot every one of these fields reads.
            _yScaleDivMag = _yScaleDiv[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _yScaleDivPhase = _yScaleDiv[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _yScaleDivEvm = _yScaleDiv[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            // The per-division fields for the CDP-family and Cdsp windows are new
            // RelativeAmplitudeParameter objects, not slots of _yScaleDiv. Of that array, only
            // slots 0 to 2 are read into fields.
            _yScaleDivCdp = new RelativeAmplitudeParameter();
            _yScaleDivCdp2 = new RelativeAmplitudeParameter();
            _yScaleDivCdp3 = new RelativeAmplitudeParameter();
            _yScaleDivCde = new RelativeAmplitudeParameter();
            _yScaleDivCdsp = new RelativeAmplitudeParameter();
            _yScaleDivCdsp2 = new RelativeAmplitudeParameter();

            // The reference fields for magnitude, phase, EVM, CDP, Cdp2, Cdp3 and Cde come from
            // _yScaleRef slots 0 to 6.
            _yScaleRefMag = _yScaleRef[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _yScaleRefPhase = _yScaleRef[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _yScaleRefEvm = _yScaleRef[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            _yScaleRefCdp = _yScaleRef[(int)WINDOW_NAME.CDP_WINDOW];
            _yScaleRefCdp2 = _yScaleRef[(int)WINDOW_NAME.CDP2_WINDOW];
            _yScaleRefCdp3 = _yScaleRef[(int)WINDOW_NAME.CDP3_WINDOW];
            _yScaleRefCde = _yScaleRef[(int)WINDOW_NAME.CDE_WINDOW];
            // The Cdsp and Cdsp2 reference fields are standalone DoubleParameter objects, so
            // _yScaleRef slots 7 and 8 are not read into fields. Initialize gives these two a dBm
            // suffix and two-decimal format, unlike the dB references from slots 3 to 6.
            _yScaleRefCdsp = new DoubleParameter();
            _yScaleRefCdsp2 = new DoubleParameter();

            // Reference positions for all nine windows come from _yScaleRefPos. At this point it
            // is the typed YRefPosition array made by EasyCreateEnumParameterArray, so each field
            // holds a Top, Center or Bottom value.
            _yScaleRefPosMag = _yScaleRefPos[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _yScaleRefPosPhase = _yScaleRefPos[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _yScaleRefPosEvm = _yScaleRefPos[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            _yScaleRefPosCdp = _yScaleRefPos[(int)WINDOW_NAME.CDP_WINDOW];
            _yScaleRefPosCdp2 = _yScaleRefPos[(int)WINDOW_NAME.CDP2_WINDOW];
            _yScaleRefPosCdp3 = _yScaleRefPos[(int)WINDOW_NAME.CDP3_WINDOW];
            _yScaleRefPosCde = _yScaleRefPos[(int)WINDOW_NAME.CDE_WINDOW];
            _yScaleRefPosCdsp = _yScaleRefPos[(int)WINDOW_NAME.CDSP_WINDOW];
            _yScaleRefPosCdsp2 = _yScaleRefPos[(int)WINDOW_NAME.CDSP2_WINDOW];

            // Auto-coupling fields for all nine windows come from _yScaleAuto slots 0 to 8. That
            // array's DefaultValue is set to true in InitializeArray.
            _yScaleAutoMag = _yScaleAuto[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _yScaleAutoPhase = _yScaleAuto[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _yScaleAutoEvm = _yScaleAuto[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            _yScaleAutoCdp = _yScaleAuto[(int)WINDOW_NAME.CDP_WINDOW];
            _yScaleAutoCdp2 = _yScaleAuto[(int)WINDOW_NAME.CDP2_WINDOW];
            _yScaleAutoCdp3 = _yScaleAuto[(int)WINDOW_NAME.CDP3_WINDOW];
            _yScaleAutoCde = _yScaleAuto[(int)WINDOW_NAME.CDE_WINDOW];
            _yScaleAutoCdsp = _yScaleAuto[(int)WINDOW_NAME.CDSP_WINDOW];
            _yScaleAutoCdsp2 = _yScaleAuto[(int)WINDOW_NAME.CDSP2_WINDOW];

            // X per-division for the three error windows comes from _xScaleDiv slots 0 to 2. Cdsp
            // and Cdsp2 use slots 7 and 8 a few statements later.
            _xScaleDivMag = _xScaleDiv[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _xScaleDivPhase = _xScaleDiv[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _xScaleDivEvm = _xScaleDiv[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            // These four are IntParameter objects, not array slots. Initialize restricts them to
            // whole numbers from 1 to 16 with a "{0:D}" format.
            _xScaleDivCdp = new IntParameter();
            _xScaleDivCdp2 = new IntParameter();
            _xScaleDivCdp3 = new IntParameter();
            _xScaleDivCde = new IntParameter();
            // The Cdsp and Cdsp2 X per-division settings return to array slots 7 and 8, so they
            // share the double type and symbol suffix of the error windows.
            _xScaleDivCdsp = _xScaleDiv[(int)WINDOW_NAME.CDSP_WINDOW];
            _xScaleDivCdsp2 = _xScaleDiv[(int)WINDOW_NAME.CDSP2_WINDOW];

            // X reference for the error windows comes from _xScaleRef slots 0 to 2. The CDP family
            // again uses standalone integers, and Cdsp and Cdsp2 use slots 7 and 8.
            _xScaleRefMag = _xScaleRef[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _xScaleRefPhase = _xScaleRef[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _xScaleRefEvm = _xScaleRef[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            // These are standalone integer references for the CDP-family windows. Initialize
            // limits them to 0..16, one wider at the bottom than the 1..16 per-division range.
            _xScaleRefCdp = new IntParameter();
            _xScaleRefCdp2 = new IntParameter();
            _xScaleRefCdp3 = new IntParameter();
            _xScaleRefCde = new IntParameter();
            _xScaleRefCdsp = _xScaleRef[(int)WINDOW_NAME.CDSP_WINDOW];
            _xScaleRefCdsp2 = _xScaleRef[(int)WINDOW_NAME.CDSP2_WINDOW];

            // X reference positions for all nine windows come from the typed XRefPositionIQ array,
            // slots 0 to 8.
            _xScaleRefPosMag = _xScaleRefPos[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _xScaleRefPosPhase = _xScaleRefPos[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _xScaleRefPosEvm = _xScaleRefPos[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            _xScaleRefPosCdp = _xScaleRefPos[(int)WINDOW_NAME.CDP_WINDOW];
            _xScaleRefPosCdp2 = _xScaleRefPos[(int)WINDOW_NAME.CDP2_WINDOW];
            _xScaleRefPosCdp3 = _xScaleRefPos[(int)WINDOW_NAME.CDP3_WINDOW];
            _xScaleRefPosCde = _xScaleRefPos[(int)WINDOW_NAME.CDE_WINDOW];
            _xScaleRefPosCdsp = _xScaleRefPos[(int)WINDOW_NAME.CDSP_WINDOW];
            _xScaleRefPosCdsp2 = _xScaleRefPos[(int)WINDOW_NAME.CDSP2_WINDOW];

            // X auto-coupling for all nine windows comes from _xScaleAuto slots 0 to 8. Initialize
            // later also sets DefaultValue true on each of them individually.
            _xScaleAutoMag = _xScaleAuto[(int)WINDOW_NAME.MAG_ERROR_WINDOW];
            _xScaleAutoPhase = _xScaleAuto[(int)WINDOW_NAME.PHASE_ERROR_WINDOW];
            _xScaleAutoEvm = _xScaleAuto[(int)WINDOW_NAME.EVM_ERROR_WINDOW];
            _xScaleAutoCdp = _xScaleAuto[(int)WINDOW_NAME.CDP_WINDOW];
            _xScaleAutoCdp2 = _xScaleAuto[(int)WINDOW_NAME.CDP2_WINDOW];
            _xScaleAutoCdp3 = _xScaleAuto[(int)WINDOW_NAME.CDP3_WINDOW];
            _xScaleAutoCde = _xScaleAuto[(int)WINDOW_NAME.CDE_WINDOW];
            _xScaleAutoCdsp = _xScaleAuto[(int)WINDOW_NAME.CDSP_WINDOW];
            _xScaleAutoCdsp2 = _xScaleAuto[(int)WINDOW_NAME.CDSP2_WINDOW];

            // Initialize writes to every field assigned above, including those read from array
            // slots, so it runs only after all of them are set. SetScpiCommands runs last and
            // passes each configured field, with its command path, to SetScpiCommand.
            Initialize();
            SetScpiCommands(scpiName);
        }


        #endregion Constructors

        #region Methods

        /// <summary>
        /// Each block sets range, DefaultValue, starting Value, format, display name, suffix, step
        /// and RPG providers, and for double values an accuracy and entry quantizer. In the
        /// "{0:F1}" blocks, Accuracy, the TdscdmaDigitStepProvider argument and the
        /// FixedAccuracyQuantizer argument are all 1. In the "{0:F0}" X reference blocks they are
        /// all 0. A change to a window's resolution should move all four together.
        /// </summary>
        private void Initialize()
        {
            /// <summary>
            /// Measurement Parameters
            /// </summary>
            /// 
            _viewSwitch.DefaultValue = ViewSelect.CDPView;
            _viewSwitch.DisabledErrorMessage = "";
            _viewSwitch.Key = "ViewSwitch";
            _viewSwitch.Value = ViewSelect.CDPView;

            // The view number runs from 1 to 6 and starts at 1. Values outside this range are left
            // to IntParameter to handle.
            _viewSwitchNum.DefaultValue = 1;
            _viewSwitchNum.Key = "ViewSwitchNum";
            _viewSwitchNum.MaxValue = 6;
            _viewSwitchNum.MinValue = 1;
            _viewSwitchNum.Value = 1;

            // The vector/constellation choice starts and defaults to VecAndConstln. It is bound to
            // :IQPType, not to a command named after its key.
            _vecConstln.DefaultValue = VecConstlnEnum.VecAndConstln;
            _vecConstln.Key = "VecAndConstln";
            _vecConstln.Value = VecConstlnEnum.VecAndConstln;

            // DefaultValue is set first and Value is then read from it, so both start at 5 and
            // stay equal if the default literal is edited. _yScalePerDivisionIq, _spreadCodeLength
            // and _xDelta use the same pattern.
            _yScalePerDivisionMag.DefaultValue = 5;
            _yScalePerDivisionMag.Value = _yScalePerDivisionMag.DefaultValue;
            _yScalePerDivisionMag.Key = "YScalePerDivisionMag";

            // A new AmplitudeParameter is assigned here, replacing the one created in the
            // constructor. The key, Ratio unit and 0.1 default below therefore apply to this new
            // object.
            _yScalePerDivisionIq = new AmplitudeParameter();
            _yScalePerDivisionIq.Key = "YScalePerDivisionIQ";
            _yScalePerDivisionIq.InternalUnit = AntennaAmplitudeUnit.Ratio;

            _yScalePerDivisionIq.DefaultValue = 0.1;
            _yScalePerDivisionIq.Value = _yScalePerDivisionIq.DefaultValue;

            // Magnitude error per-division: 0.1 to 50 with one decimal and a % suffix, starting at
            // 0.1. EntryQuantizer is set to null first and to FixedAccuracyQuantizer(1) at the
            // end, so the one-decimal quantizer is the one that stays. The same null-then-set pair
            // appears in every double-valued block, but not in the integer X blocks for the
            // CDP-family windows.
            _yScaleDivMag.DefaultValue = 0.1;
            _yScaleDivMag.DisabledErrorMessage = "";
            _yScaleDivMag.EntryQuantizer = null;
            _yScaleDivMag.FormatString = "{0:F1}";
            _yScaleDivMag.FormattedValue = "1.5 ";
            _yScaleDivMag.MaxValue = 50;
            _yScaleDivMag.MinValue = 0.1;
            _yScaleDivMag.Key = "YScaleDivMag";
            _yScaleDivMag.RpgTicksPerRevolution = 1;
            _yScaleDivMag.Value = 0.1;
            _yScaleDivMag.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivMag.DisplayName = "Y Scale/Div";
            // ThreePPDStepProvider drives step changes and TdscdmaDigitStepProvider(1) drives RPG
            // changes. The digit argument matches the one-decimal accuracy and quantizer of this
            // block.
            _yScaleDivMag.StepProvider = new ThreePPDStepProvider();
            _yScaleDivMag.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivMag.FormattedValueSuffix = "%";
            _yScaleDivMag.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Phase error per-division uses the same pattern as magnitude, but with a 0.1 to 1000
            // range and a degree suffix.
            _yScaleDivPhase.DefaultValue = 0.1;
            _yScaleDivPhase.DisabledErrorMessage = "";
            _yScaleDivPhase.EntryQuantizer = null;
            _yScaleDivPhase.FormatString = "{0:F1}";
            _yScaleDivPhase.FormattedValue = "1.000 ";
            _yScaleDivPhase.MaxValue = 1000;
            _yScaleDivPhase.MinValue = 0.1;
            _yScaleDivPhase.Key = "YScaleDivPhase";
            _yScaleDivPhase.RpgTicksPerRevolution = 1;
            _yScaleDivPhase.Value = 0.1;
            _yScaleDivPhase.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivPhase.DisplayName = "Y Scale/Div";
            _yScaleDivPhase.StepProvider = new ThreePPDStepProvider();
            _yScaleDivPhase.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivPhase.FormattedValueSuffix = "°";
            _yScaleDivPhase.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // EVM error per-division matches magnitude exactly, with 0.1 to 50 and a % suffix;
            // only the key differs.
            _yScaleDivEvm.DefaultValue = 0.1;
            _yScaleDivEvm.DisabledErrorMessage = "";
            _yScaleDivEvm.EntryQuantizer = null;
            _yScaleDivEvm.FormatString = "{0:F1}";
            _yScaleDivEvm.FormattedValue = "1.000 ";
            _yScaleDivEvm.MaxValue = 50;
            _yScaleDivEvm.MinValue = 0.1;
            _yScaleDivEvm.Key = "YScaleDivEvm";
            _yScaleDivEvm.RpgTicksPerRevolution = 1;
            _yScaleDivEvm.Value = 0.1;
            _yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivEvm.DisplayName = "Y Scale/Div";
            _yScaleDivEvm.StepProvider = new ThreePPDStepProvider();
            _yScaleDivEvm.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivEvm.FormattedValueSuffix = "%";
            _yScaleDivEvm.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // CDP per-division: 0.1 to 20 with DefaultValue 10 but a starting Value of 0.1. The
            // FormatString carries an A4 specifier with a literal dB, and no FormattedValueSuffix
            // is set. The Cdp2, Cdp3, Cde, Cdsp and Cdsp2 blocks below repeat every setting and
            // change only the Key.
            _yScaleDivCdp.DefaultValue = 10;
            _yScaleDivCdp.DisabledErrorMessage = "";
            _yScaleDivCdp.EntryQuantizer = null;
            _yScaleDivCdp.FormatString = "{0:A4}dB";
            _yScaleDivCdp.FormattedValue = "1.000 ";
            _yScaleDivCdp.MaxValue = 20;
            _yScaleDivCdp.MinValue = 0.1;
            _yScaleDivCdp.Key = "YScaleDivCdp";
            _yScaleDivCdp.RpgTicksPerRevolution = 1;
            _yScaleDivCdp.Value = 0.1;
            _yScaleDivCdp.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivCdp.DisplayName = "Y Scale/Div";
            _yScaleDivCdp.StepProvider = new ThreePPDStepProvider();
            _yScaleDivCdp.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivCdp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Identical to the CDP block except for the key. SetScpiCommands binds it to
            // VIEW4:WINDow1.
            _yScaleDivCdp2.DefaultValue = 10;
            _yScaleDivCdp2.DisabledErrorMessage = "";
            _yScaleDivCdp2.EntryQuantizer = null;
            _yScaleDivCdp2.FormatString = "{0:A4}dB";
            _yScaleDivCdp2.FormattedValue = "1.000 ";
            _yScaleDivCdp2.MaxValue = 20;
            _yScaleDivCdp2.MinValue = 0.1;
            _yScaleDivCdp2.Key = "YScaleDivCdp2";
            _yScaleDivCdp2.RpgTicksPerRevolution = 1;
            _yScaleDivCdp2.Value = 0.1;
            _yScaleDivCdp2.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivCdp2.DisplayName = "Y Scale/Div";
            _yScaleDivCdp2.StepProvider = new ThreePPDStepProvider();
            _yScaleDivCdp2.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivCdp2.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Identical to the CDP block except for the key. SetScpiCommands binds it to
            // VIEW5:WINDow1.
            _yScaleDivCdp3.DefaultValue = 10;
            _yScaleDivCdp3.DisabledErrorMessage = "";
            _yScaleDivCdp3.EntryQuantizer = null;
            _yScaleDivCdp3.FormatString = "{0:A4}dB";
            _yScaleDivCdp3.FormattedValue = "1.000 ";
            _yScaleDivCdp3.MaxValue = 20;
            _yScaleDivCdp3.MinValue = 0.1;
            _yScaleDivCdp3.Key = "YScaleDivCdp3";
            _yScaleDivCdp3.RpgTicksPerRevolution = 1;
            _yScaleDivCdp3.Value = 0.1;
            _yScaleDivCdp3.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivCdp3.DisplayName = "Y Scale/Div";
            _yScaleDivCdp3.StepProvider = new ThreePPDStepProvider();
            _yScaleDivCdp3.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivCdp3.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Identical to the CDP block except for the key. SetScpiCommands binds it to
            // VIEW2:WINDow1.
            _yScaleDivCde.DefaultValue = 10;
            _yScaleDivCde.DisabledErrorMessage = "";
            _yScaleDivCde.EntryQuantizer = null;
            _yScaleDivCde.FormatString = "{0:A4}dB";
            _yScaleDivCde.FormattedValue = "1.000 ";
            _yScaleDivCde.MaxValue = 20;
            _yScaleDivCde.MinValue = 0.1;
            _yScaleDivCde.Key = "YScaleDivCde";
            _yScaleDivCde.RpgTicksPerRevolution = 1;
            _yScaleDivCde.Value = 0.1;
            _yScaleDivCde.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivCde.DisplayName = "Y Scale/Div";
            _yScaleDivCde.StepProvider = new ThreePPDStepProvider();
            _yScaleDivCde.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivCde.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Same settings as the CDP per-division, including the dB format and 0.1..20 range,
            // even though the matching Cdsp reference uses a dBm suffix. It is bound to
            // VIEW4:WINDow2.
            _yScaleDivCdsp.DefaultValue = 10;
            _yScaleDivCdsp.DisabledErrorMessage = "";
            _yScaleDivCdsp.EntryQuantizer = null;
            _yScaleDivCdsp.FormatString = "{0:A4}dB";
            _yScaleDivCdsp.FormattedValue = "1.000 ";
            _yScaleDivCdsp.MaxValue = 20;
            _yScaleDivCdsp.MinValue = 0.1;
            _yScaleDivCdsp.Key = "YScaleDivCdsp";
            _yScaleDivCdsp.RpgTicksPerRevolution = 1;
            _yScaleDivCdsp.Value = 0.1;
            _yScaleDivCdsp.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivCdsp.DisplayName = "Y Scale/Div";
            _yScaleDivCdsp.StepProvider = new ThreePPDStepProvider();
            _yScaleDivCdsp.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivCdsp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _yScaleDivCdsp2.DefaultValue = 10;
            _yScaleDivCdsp2.DisabledErrorMessage = "";
            _yScaleDivCdsp2.EntryQuantizer = null;
            _yScaleDivCdsp2.FormatString = "{0:A4}dB";
            _yScaleDivCdsp2.FormattedValue = "1.000 ";
            _yScaleDivCdsp2.MaxValue = 20;
            _yScaleDivCdsp2.MinValue = 0.1;
            _yScaleDivCdsp2.Key = "YScaleDivCdsp2";
            _yScaleDivCdsp2.RpgTicksPerRevolution = 1;
            _yScaleDivCdsp2.Value = 0.1;
            _yScaleDivCdsp2.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleDivCdsp2.DisplayName = "Y Scale/Div";
            _yScaleDivCdsp2.StepProvider = new ThreePPDStepProvider();
            _yScaleDivCdsp2.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleDivCdsp2.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Magnitude error reference: 0 to 500 with one decimal and a % suffix, starting at 0.
            // Its minimum of 0 means the error-window references cannot go negative, unlike the
            // CDP-family references further down.
            _yScaleRefMag.DefaultValue = 0;
            _yScaleRefMag.DisabledErrorMessage = "";
            _yScaleRefMag.EntryQuantizer = null;
            _yScaleRefMag.FormatString = "{0:F1}";
            _yScaleRefMag.FormattedValue = "0.0";
            _yScaleRefMag.MaxValue = 500.0;
            _yScaleRefMag.MinValue = 0;
            _yScaleRefMag.Key = "YScaleRefMag";
            _yScaleRefMag.RpgTicksPerRevolution = 1;
            _yScaleRefMag.Value = 0;
            _yScaleRefMag.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefMag.DisplayName = "Y Ref";
            _yScaleRefMag.StepProvider = new ThreePPDStepProvider();
            _yScaleRefMag.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefMag.FormattedValueSuffix = "%";
            _yScaleRefMag.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Phase error reference: 0 to 10000 with a degree suffix. It keeps the one-decimal
            // accuracy, quantizer and digit provider used by the other F1 blocks.
            _yScaleRefPhase.DefaultValue = 0;
            _yScaleRefPhase.DisabledErrorMessage = "";
            _yScaleRefPhase.EntryQuantizer = null;
            _yScaleRefPhase.FormatString = "{0:F1}";
            _yScaleRefPhase.FormattedValue = "1.0 ";
            _yScaleRefPhase.MaxValue = 10000;
            _yScaleRefPhase.MinValue = 0;
            _yScaleRefPhase.Key = "YScaleRefPhase";
            _yScaleRefPhase.RpgTicksPerRevolution = 1;
            _yScaleRefPhase.Value = 0;
            _yScaleRefPhase.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefPhase.DisplayName = "Y Ref";
            _yScaleRefPhase.StepProvider = new ThreePPDStepProvider();
            _yScaleRefPhase.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefPhase.FormattedValueSuffix = "°";
            _yScaleRefPhase.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // EVM error reference uses the magnitude block's settings: 0 to 500 with a % suffix.
            _yScaleRefEvm.DefaultValue = 0;
            _yScaleRefEvm.DisabledErrorMessage = "";
            _yScaleRefEvm.EntryQuantizer = null;
            _yScaleRefEvm.FormatString = "{0:F1}";
            _yScaleRefEvm.FormattedValue = "1.0 ";
            _yScaleRefEvm.MaxValue = 500.0;
            _yScaleRefEvm.MinValue = 0;
            _yScaleRefEvm.Key = "YScaleRefEvm";
            _yScaleRefEvm.RpgTicksPerRevolution = 1;
            _yScaleRefEvm.Value = 0;
            _yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefEvm.DisplayName = "Y Ref";
            _yScaleRefEvm.StepProvider = new ThreePPDStepProvider();
            _yScaleRefEvm.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefEvm.FormattedValueSuffix = "%";
            _yScaleRefEvm.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // CDP reference: -250 to 250 with one decimal and a dB suffix, starting at 0. The
            // Cdp2, Cdp3 and Cde blocks below differ only in key.
            _yScaleRefCdp.DefaultValue = 0;
            _yScaleRefCdp.DisabledErrorMessage = "";
            _yScaleRefCdp.EntryQuantizer = null;
            _yScaleRefCdp.FormatString = "{0:F1}";
            _yScaleRefCdp.FormattedValue = "1.0 ";
            _yScaleRefCdp.MaxValue = 250;
            _yScaleRefCdp.MinValue = -250;
            _yScaleRefCdp.Key = "YScaleRefCdp";
            _yScaleRefCdp.RpgTicksPerRevolution = 1;
            _yScaleRefCdp.Value = 0;
            _yScaleRefCdp.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefCdp.DisplayName = "Y Ref";
            _yScaleRefCdp.StepProvider = new ThreePPDStepProvider();
            _yScaleRefCdp.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefCdp.FormattedValueSuffix = "dB";
            _yScaleRefCdp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _yScaleRefCdp2.DefaultValue = 0;
            _yScaleRefCdp2.DisabledErrorMessage = "";
            _yScaleRefCdp2.EntryQuantizer = null;
            _yScaleRefCdp2.FormatString = "{0:F1}";
            _yScaleRefCdp2.FormattedValue = "1.0 ";
            _yScaleRefCdp2.MaxValue = 250;
            _yScaleRefCdp2.MinValue = -250;
            _yScaleRefCdp2.Key = "YScaleRefCdp2";
            _yScaleRefCdp2.RpgTicksPerRevolution = 1;
            _yScaleRefCdp2.Value = 0;
            _yScaleRefCdp2.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefCdp2.DisplayName = "Y Ref";
            _yScaleRefCdp2.StepProvider = new ThreePPDStepProvider();
            _yScaleRefCdp2.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefCdp2.FormattedValueSuffix = "dB";
            _yScaleRefCdp2.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _yScaleRefCdp3.DefaultValue = 0;
            _yScaleRefCdp3.DisabledErrorMessage = "";
            _yScaleRefCdp3.EntryQuantizer = null;
            _yScaleRefCdp3.FormatString = "{0:F1}";
            _yScaleRefCdp3.FormattedValue = "1.0 ";
            _yScaleRefCdp3.MaxValue = 250;
            _yScaleRefCdp3.MinValue = -250;
            _yScaleRefCdp3.Key = "YScaleRefCdp3";
            _yScaleRefCdp3.RpgTicksPerRevolution = 1;
            _yScaleRefCdp3.Value = 0;
            _yScaleRefCdp3.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefCdp3.DisplayName = "Y Ref";
            _yScaleRefCdp3.StepProvider = new ThreePPDStepProvider();
            _yScaleRefCdp3.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefCdp3.FormattedValueSuffix = "dB";
            _yScaleRefCdp3.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _yScaleRefCde.DefaultValue = 0;
            _yScaleRefCde.DisabledErrorMessage = "";
            _yScaleRefCde.EntryQuantizer = null;
            _yScaleRefCde.FormatString = "{0:F1}";
            _yScaleRefCde.FormattedValue = "1.0 ";
            _yScaleRefCde.MaxValue = 250;
            _yScaleRefCde.MinValue = -250;
            _yScaleRefCde.Key = "YScaleRefCde";
            _yScaleRefCde.RpgTicksPerRevolution = 1;
            _yScaleRefCde.Value = 0;
            _yScaleRefCde.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefCde.DisplayName = "Y Ref";
            _yScaleRefCde.StepProvider = new ThreePPDStepProvider();
            _yScaleRefCde.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefCde.FormattedValueSuffix = "dB";
            _yScaleRefCde.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Cdsp reference: -250 to 250 with a dBm suffix. It uses the "{0:F2}" format, so 12.3
            // is shown as "12.30", while Accuracy and the entry quantizer stay at one decimal.
            // Cdsp2 below is identical apart from its key.
            _yScaleRefCdsp.DefaultValue = 0;
            _yScaleRefCdsp.DisabledErrorMessage = "";
            _yScaleRefCdsp.EntryQuantizer = null;
            _yScaleRefCdsp.FormatString = "{0:F2}";
            _yScaleRefCdsp.FormattedValue = "1.0 ";
            _yScaleRefCdsp.MaxValue = 250;
            _yScaleRefCdsp.MinValue = -250;
            _yScaleRefCdsp.Key = "YScaleRefCdsp";
            _yScaleRefCdsp.RpgTicksPerRevolution = 1;
            _yScaleRefCdsp.Value = 0;
            _yScaleRefCdsp.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefCdsp.DisplayName = "Y Ref";
            _yScaleRefCdsp.FormattedValueSuffix = "dBm";
            _yScaleRefCdsp.StepProvider = new ThreePPDStepProvider();
            _yScaleRefCdsp.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefCdsp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _yScaleRefCdsp2.DefaultValue = 0;
            _yScaleRefCdsp2.DisabledErrorMessage = "";
            _yScaleRefCdsp2.EntryQuantizer = null;
            _yScaleRefCdsp2.FormatString = "{0:F2}";
            _yScaleRefCdsp2.FormattedValue = "1.0 ";
            _yScaleRefCdsp2.MaxValue = 250;
            _yScaleRefCdsp2.MinValue = -250;
            _yScaleRefCdsp2.Key = "YScaleRefCdsp2";
            _yScaleRefCdsp2.RpgTicksPerRevolution = 1;
            _yScaleRefCdsp2.Value = 0;
            _yScaleRefCdsp2.Accuracy = AccuracyFactory.Fixed(1);
            _yScaleRefCdsp2.DisplayName = "Y Ref";
            _yScaleRefCdsp2.FormattedValueSuffix = "dBm";
            _yScaleRefCdsp2.StepProvider = new ThreePPDStepProvider();
            _yScaleRefCdsp2.RpgProvider = new TdscdmaDigitStepProvider(1);
            _yScaleRefCdsp2.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Magnitude and phase reference positions start and default to Center. WrapAround is
            // set to true on every enum and boolean parameter in this method.
            _yScaleRefPosMag.DefaultValue = YRefPosition.Center;
            _yScaleRefPosMag.DisabledErrorMessage = "";
            _yScaleRefPosMag.FormatProvider = null;
            _yScaleRefPosMag.Key = "YScaleRefPosMag";
            _yScaleRefPosMag.Value = YRefPosition.Center;
            _yScaleRefPosMag.WrapAround = true;

            _yScaleRefPosPhase.DefaultValue = YRefPosition.Center;
            _yScaleRefPosPhase.DisabledErrorMessage = "";
            _yScaleRefPosPhase.FormatProvider = null;
            _yScaleRefPosPhase.Key = "YScaleRefPosPhase";
            _yScaleRefPosPhase.Value = YRefPosition.Center;
            _yScaleRefPosPhase.WrapAround = true;

            // The EVM reference position starts and defaults to Bottom, which suits a reference
            // range that starts at 0.
            _yScaleRefPosEvm.DefaultValue = YRefPosition.Bottom;
            _yScaleRefPosEvm.DisabledErrorMessage = "";
            _yScaleRefPosEvm.FormatProvider = null;
            _yScaleRefPosEvm.Key = "YScaleRefPosEvm";
            _yScaleRefPosEvm.Value = YRefPosition.Bottom;
            _yScaleRefPosEvm.WrapAround = true;

            // The CDP, Cdp2, Cdp3 and Cde reference positions start and default to Top.
            _yScaleRefPosCdp.DefaultValue = YRefPosition.Top;
            _yScaleRefPosCdp.DisabledErrorMessage = "";
            _yScaleRefPosCdp.FormatProvider = null;
            _yScaleRefPosCdp.Key = "YScaleRefPosCdp";
            _yScaleRefPosCdp.Value = YRefPosition.Top;
            _yScaleRefPosCdp.WrapAround = true;

            _yScaleRefPosCdp2.DefaultValue = YRefPosition.Top;
            _yScaleRefPosCdp2.DisabledErrorMessage = "";
            _yScaleRefPosCdp2.FormatProvider = null;
            _yScaleRefPosCdp2.Key = "YScaleRefPosCdp2";
            _yScaleRefPosCdp2.Value = YRefPosition.Top;
            _yScaleRefPosCdp2.WrapAround = true;

            _yScaleRefPosCdp3.DefaultValue = YRefPosition.Top;
            _yScaleRefPosCdp3.DisabledErrorMessage = "";
            _yScaleRefPosCdp3.FormatProvider = null;
            _yScaleRefPosCdp3.Key = "YScaleRefPosCdp3";
            _yScaleRefPosCdp3.Value = YRefPosition.Top;
            _yScaleRefPosCdp3.WrapAround = true;

            _yScaleRefPosCde.DefaultValue = YRefPosition.Top;
            _yScaleRefPosCde.DisabledErrorMessage = "";
            _yScaleRefPosCde.FormatProvider = null;
            _yScaleRefPosCde.Key = "YScaleRefPosCde";
            _yScaleRefPosCde.Value = YRefPosition.Top;
            _yScaleRefPosCde.WrapAround = true;

            // The Cdsp reference position has DefaultValue Center but a starting Value of Top. The
            // Cdsp2 block below does the same, so these two start away from their defaults.
            _yScaleRefPosCdsp.DefaultValue = YRefPosition.Center;
            _yScaleRefPosCdsp.DisabledErrorMessage = "";
            _yScaleRefPosCdsp.FormatProvider = null;
            _yScaleRefPosCdsp.Key = "YScaleRefPosCdsp";
            _yScaleRefPosCdsp.Value = YRefPosition.Top;
            _yScaleRefPosCdsp.WrapAround = true;

            _yScaleRefPosCdsp2.DefaultValue = YRefPosition.Center;
            _yScaleRefPosCdsp2.DisabledErrorMessage = "";
            _yScaleRefPosCdsp2.FormatProvider = null;
            _yScaleRefPosCdsp2.Key = "YScaleRefPosCdsp2";
            _yScaleRefPosCdsp2.Value = YRefPosition.Top;
            _yScaleRefPosCdsp2.WrapAround = true;

            // The Y auto-coupling fields start true. No per-field DefaultValue is set; the only
            // default here is the array-level DefaultValue true from InitializeArray. The X auto
            // blocks further down set DefaultValue true on each field.
            _yScaleAutoMag.DisabledErrorMessage = "";
            _yScaleAutoMag.FormatProvider = null;
            _yScaleAutoMag.FormattedValue = "Off";
            _yScaleAutoMag.Key = "YScaleAutoMag";
            _yScaleAutoMag.Value = true;
            _yScaleAutoMag.WrapAround = true;

            _yScaleAutoPhase.DisabledErrorMessage = "";
            _yScaleAutoPhase.FormatProvider = null;
            _yScaleAutoPhase.FormattedValue = "Off";
            _yScaleAutoPhase.Key = "YScaleAutoPhase";
            _yScaleAutoPhase.Value = true;
            _yScaleAutoPhase.WrapAround = true;

            _yScaleAutoEvm.DisabledErrorMessage = "";
            _yScaleAutoEvm.FormatProvider = null;
            _yScaleAutoEvm.FormattedValue = "Off";
            _yScaleAutoEvm.Key = "YScaleAutoEvm";
            _yScaleAutoEvm.Value = true;
            _yScaleAutoEvm.WrapAround = true;

            _yScaleAutoCdp.DisabledErrorMessage = "";
            _yScaleAutoCdp.FormatProvider = null;
            _yScaleAutoCdp.FormattedValue = "Off";
            _yScaleAutoCdp.Key = "YScaleAutoCdp";
            _yScaleAutoCdp.Value = true;
            _yScaleAutoCdp.WrapAround = true;

            _yScaleAutoCdp2.DisabledErrorMessage = "";
            _yScaleAutoCdp2.FormatProvider = null;
            _yScaleAutoCdp2.FormattedValue = "Off";
            _yScaleAutoCdp2.Key = "YScaleAutoCdp2";
            _yScaleAutoCdp2.Value = true;
            _yScaleAutoCdp2.WrapAround = true;

            _yScaleAutoCdp3.DisabledErrorMessage = "";
            _yScaleAutoCdp3.FormatProvider = null;
            _yScaleAutoCdp3.FormattedValue = "Off";
            _yScaleAutoCdp3.Key = "YScaleAutoCdp3";
            _yScaleAutoCdp3.Value = true;
            _yScaleAutoCdp3.WrapAround = true;

            _yScaleAutoCde.DisabledErrorMessage = "";
            _yScaleAutoCde.FormatProvider = null;
            _yScaleAutoCde.FormattedValue = "Off";
            _yScaleAutoCde.Key = "YScaleAutoCde";
            _yScaleAutoCde.Value = true;
            _yScaleAutoCde.WrapAround = true;

            _yScaleAutoCdsp.DisabledErrorMessage = "";
            _yScaleAutoCdsp.FormatProvider = null;
            _yScaleAutoCdsp.FormattedValue = "Off";
            _yScaleAutoCdsp.Key = "YScaleAutoCdsp";
            _yScaleAutoCdsp.Value = true;
            _yScaleAutoCdsp.WrapAround = true;

            _yScaleAutoCdsp2.DisabledErrorMessage = "";
            _yScaleAutoCdsp2.FormatProvider = null;
            _yScaleAutoCdsp2.FormattedValue = "Off";
            _yScaleAutoCdsp2.Key = "YScaleAutoCdsp2";
            _yScaleAutoCdsp2.Value = true;
            _yScaleAutoCdsp2.WrapAround = true;

            // Magnitude error X per-division: 0.2 to 1000 symbols with one decimal, default and
            // start 4.4. The phase, EVM, Cdsp and Cdsp2 X per-division blocks use exactly these
            // values.
            _xScaleDivMag.DefaultValue = 4.4;
            _xScaleDivMag.DisabledErrorMessage = "";
            _xScaleDivMag.EntryQuantizer = null;
            _xScaleDivMag.FormatString = "{0:F1}";
            _xScaleDivMag.FormattedValue = "1.0";
            _xScaleDivMag.MaxValue = 1000;
            _xScaleDivMag.MinValue = 0.2;
            _xScaleDivMag.Key = "XScaleDivMag";
            _xScaleDivMag.RpgTicksPerRevolution = 1;
            _xScaleDivMag.StepProvider = new ThreePPDStepProvider();
            _xScaleDivMag.RpgProvider = new TdscdmaDigitStepProvider(1);
            _xScaleDivMag.Value = 4.4;
            _xScaleDivMag.Accuracy = AccuracyFactory.Fixed(1);
            _xScaleDivMag.DisplayName = "X Scale/Div";
            _xScaleDivMag.FormattedValueSuffix = "symbols";
            _xScaleDivMag.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _xScaleDivPhase.DefaultValue = 4.4;
            _xScaleDivPhase.DisabledErrorMessage = "";
            _xScaleDivPhase.EntryQuantizer = null;
            _xScaleDivPhase.FormatString = "{0:F1}";
            _xScaleDivPhase.FormattedValue = "1.0";
            _xScaleDivPhase.MaxValue = 1000;
            _xScaleDivPhase.MinValue = 0.2;
            _xScaleDivPhase.Key = "XScaleDivPhase";
            _xScaleDivPhase.RpgTicksPerRevolution = 1;
            _xScaleDivPhase.StepProvider = new ThreePPDStepProvider();
            _xScaleDivPhase.RpgProvider = new TdscdmaDigitStepProvider(1);
            _xScaleDivPhase.Value = 4.4;
            _xScaleDivPhase.Accuracy = AccuracyFactory.Fixed(1);
            _xScaleDivPhase.DisplayName = "X Scale/Div";
            _xScaleDivPhase.FormattedValueSuffix = "symbols";
            _xScaleDivPhase.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _xScaleDivEvm.DefaultValue = 4.4;
            _xScaleDivEvm.DisabledErrorMessage = "";
            _xScaleDivEvm.EntryQuantizer = null;
            _xScaleDivEvm.FormatString = "{0:F1}";
            _xScaleDivEvm.FormattedValue = "1.0";
            _xScaleDivEvm.MaxValue = 1000;
            _xScaleDivEvm.MinValue = 0.2;
            _xScaleDivEvm.Key = "XScaleDivEvm";
            _xScaleDivEvm.RpgTicksPerRevolution = 1;
            _xScaleDivEvm.StepProvider = new ThreePPDStepProvider();
            _xScaleDivEvm.RpgProvider = new TdscdmaDigitStepProvider(1);
            _xScaleDivEvm.Value = 4.4;
            _xScaleDivEvm.Accuracy = AccuracyFactory.Fixed(1);
            _xScaleDivEvm.DisplayName = "X Scale/Div";
            _xScaleDivEvm.FormattedValueSuffix = "symbols";
            _xScaleDivEvm.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // CDP X per-division is an integer from 1 to 16, starting and defaulting to 16, with a
            // "{0:D}" format and an empty suffix. StepProvider is a constant 5 and RpgProvider a
            // constant 1. No Accuracy is set, and the quantizer stays null. The Cdp2, Cdp3 and Cde
            // blocks repeat this.
            _xScaleDivCdp.DefaultValue = 16;
            _xScaleDivCdp.DisabledErrorMessage = "";
            _xScaleDivCdp.EntryQuantizer = null;
            _xScaleDivCdp.FormatString = "{0:D}";
            _xScaleDivCdp.FormattedValue = "1";
            _xScaleDivCdp.MaxValue = 16;
            _xScaleDivCdp.MinValue = 1;
            _xScaleDivCdp.Key = "XScaleDivCdp";
            _xScaleDivCdp.RpgTicksPerRevolution = 1;
            _xScaleDivCdp.StepProvider = new ConstantStepProvider(5);
            _xScaleDivCdp.RpgProvider = new ConstantStepProvider(1);
            _xScaleDivCdp.Value = 16;
            _xScaleDivCdp.DisplayName = "X Scale/Div";
            _xScaleDivCdp.FormattedValueSuffix = "";

            _xScaleDivCdp2.DefaultValue = 16;
            _xScaleDivCdp2.DisabledErrorMessage = "";
            _xScaleDivCdp2.EntryQuantizer = null;
            _xScaleDivCdp2.FormatString = "{0:D}";
            _xScaleDivCdp2.FormattedValue = "1";
            _xScaleDivCdp2.MaxValue = 16;
            _xScaleDivCdp2.MinValue = 1;
            _xScaleDivCdp2.Key = "XScaleDivCdp2";
            _xScaleDivCdp2.RpgTicksPerRevolution = 1;
            _xScaleDivCdp2.StepProvider = new ConstantStepProvider(5);
            _xScaleDivCdp2.RpgProvider = new ConstantStepProvider(1);
            _xScaleDivCdp2.Value = 16;
            _xScaleDivCdp2.DisplayName = "X Scale/Div";
            _xScaleDivCdp2.FormattedValueSuffix = "";

            _xScaleDivCdp3.DefaultValue = 16;
            _xScaleDivCdp3.DisabledErrorMessage = "";
            _xScaleDivCdp3.EntryQuantizer = null;
            _xScaleDivCdp3.FormatString = "{0:D}";
            _xScaleDivCdp3.FormattedValue = "1";
            _xScaleDivCdp3.MaxValue = 16;
            _xScaleDivCdp3.MinValue = 1;
            _xScaleDivCdp3.Key = "XScaleDivCdp3";
            _xScaleDivCdp3.RpgTicksPerRevolution = 1;
            _xScaleDivCdp3.StepProvider = new ConstantStepProvider(5);
            _xScaleDivCdp3.RpgProvider = new ConstantStepProvider(1);
            _xScaleDivCdp3.Value = 16;
            _xScaleDivCdp3.DisplayName = "X Scale/Div";
            _xScaleDivCdp3.FormattedValueSuffix = "";

            _xScaleDivCde.DefaultValue = 16;
            _xScaleDivCde.DisabledErrorMessage = "";
            _xScaleDivCde.EntryQuantizer = null;
            _xScaleDivCde.FormatString = "{0:D}";
            _xScaleDivCde.FormattedValue = "1";
            _xScaleDivCde.MaxValue = 16;
            _xScaleDivCde.MinValue = 1;
            _xScaleDivCde.Key = "XScaleDivCde";
            _xScaleDivCde.RpgTicksPerRevolution = 1;
            _xScaleDivCde.StepProvider = new ConstantStepProvider(5);
            _xScaleDivCde.RpgProvider = new ConstantStepProvider(1);
            _xScaleDivCde.Value = 16;
            _xScaleDivCde.DisplayName = "X Scale/Div";
            _xScaleDivCde.FormattedValueSuffix = "";

            // Cdsp X per-division follows the double pattern of the error windows, not the integer
            // CDP pattern, because its field comes from the _xScaleDiv slot.
            _xScaleDivCdsp.DefaultValue = 4.4;
            _xScaleDivCdsp.DisabledErrorMessage = "";
            _xScaleDivCdsp.EntryQuantizer = null;
            _xScaleDivCdsp.FormatString = "{0:F1}";
            _xScaleDivCdsp.FormattedValue = "1.0";
            _xScaleDivCdsp.MaxValue = 1000;
            _xScaleDivCdsp.MinValue = 0.2;
            _xScaleDivCdsp.Key = "XScaleDivCdsp";
            _xScaleDivCdsp.RpgTicksPerRevolution = 1;
            _xScaleDivCdsp.StepProvider = new ThreePPDStepProvider();
            _xScaleDivCdsp.RpgProvider = new TdscdmaDigitStepProvider(1);
            _xScaleDivCdsp.Value = 4.4;
            _xScaleDivCdsp.Accuracy = AccuracyFactory.Fixed(1);
            _xScaleDivCdsp.DisplayName = "X Scale/Div";
            _xScaleDivCdsp.FormattedValueSuffix = "symbols";
            _xScaleDivCdsp.EntryQuantizer = new FixedAccuracyQuantizer(1);

            _xScaleDivCdsp2.DefaultValue = 4.4;
            _xScaleDivCdsp2.DisabledErrorMessage = "";
            _xScaleDivCdsp2.EntryQuantizer = null;
            _xScaleDivCdsp2.FormatString = "{0:F1}";
            _xScaleDivCdsp2.FormattedValue = "1.0";
            _xScaleDivCdsp2.MaxValue = 1000;
            _xScaleDivCdsp2.MinValue = 0.2;
            _xScaleDivCdsp2.Key = "XScaleDivCdsp2";
            _xScaleDivCdsp2.RpgTicksPerRevolution = 1;
            _xScaleDivCdsp2.StepProvider = new ThreePPDStepProvider();
            _xScaleDivCdsp2.RpgProvider = new TdscdmaDigitStepProvider(1);
            _xScaleDivCdsp2.Value = 4.4;
            _xScaleDivCdsp2.Accuracy = AccuracyFactory.Fixed(1);
            _xScaleDivCdsp2.DisplayName = "X Scale/Div";
            _xScaleDivCdsp2.FormattedValueSuffix = "symbols";
            _xScaleDivCdsp2.EntryQuantizer = new FixedAccuracyQuantizer(1);

            // Magnitude error X reference: 0 to 1000 symbols in whole numbers. FormatString F0,
            // Accuracy 0, the TdscdmaThreePPDStepProvider and digit provider arguments, and the
            // quantizer argument are all 0. With F0 a value of 12.6 is shown as "13". The phase,
            // EVM, Cdsp and Cdsp2 X references match.
            _xScaleRefMag.DefaultValue = 0;
            _xScaleRefMag.DisabledErrorMessage = "";
            _xScaleRefMag.EntryQuantizer = null;
            _xScaleRefMag.FormatString = "{0:F0}";
            _xScaleRefMag.FormattedValue = "0";
            _xScaleRefMag.MaxValue = 1000;
            _xScaleRefMag.MinValue = 0;
            _xScaleRefMag.Key = "XScaleRefMag";
            _xScaleRefMag.RpgTicksPerRevolution = 1;
            _xScaleRefMag.Value = 0;
            _xScaleRefMag.Accuracy = AccuracyFactory.Fixed(0);
            _xScaleRefMag.StepProvider = new TdscdmaThreePPDStepProvider(0);
            _xScaleRefMag.RpgProvider = new TdscdmaDigitStepProvider(0);
            _xScaleRefMag.DisplayName = "X Ref";
            _xScaleRefMag.FormattedValueSuffix = "symbols";
            _xScaleRefMag.EntryQuantizer = new FixedAccuracyQuantizer(0);

            _xScaleRefPhase.DefaultValue = 0;
            _xScaleRefPhase.DisabledErrorMessage = "";
            _xScaleRefPhase.EntryQuantizer = null;
            _xScaleRefPhase.FormatString = "{0:F0}";
            _xScaleRefPhase.FormattedValue = "0";
            _xScaleRefPhase.MaxValue = 1000;
            _xScaleRefPhase.MinValue = 0;
            _xScaleRefPhase.Key = "XScaleRefPhase";
            _xScaleRefPhase.RpgTicksPerRevolution = 1;
            _xScaleRefPhase.StepProvider = new TdscdmaThreePPDStepProvider(0);
            _xScaleRefPhase.RpgProvider = new TdscdmaDigitStepProvider(0);
            _xScaleRefPhase.Value = 0;
            _xScaleRefPhase.Accuracy = AccuracyFactory.Fixed(0);
            _xScaleRefPhase.DisplayName = "X Ref";
            _xScaleRefPhase.FormattedValueSuffix = "symbols";
            _xScaleRefPhase.EntryQuantizer = new FixedAccuracyQuantizer(0);

            _xScaleRefEvm.DefaultValue = 0;
            _xScaleRefEvm.DisabledErrorMessage = "";
            _xScaleRefEvm.EntryQuantizer = null;
            _xScaleRefEvm.FormatString = "{0:F0}";
            _xScaleRefEvm.FormattedValue = "0";
            _xScaleRefEvm.MaxValue = 1000;
            _xScaleRefEvm.MinValue = 0;
            _xScaleRefEvm.Key = "XScaleRefEvm";
            _xScaleRefEvm.RpgTicksPerRevolution = 1;
            _xScaleRefEvm.StepProvider = new TdscdmaThreePPDStepProvider(0);
            _xScaleRefEvm.RpgProvider = new TdscdmaDigitStepProvider(0);
            _xScaleRefEvm.Value = 0;
            _xScaleRefEvm.Accuracy = AccuracyFactory.Fixed(0);
            _xScaleRefEvm.DisplayName = "X Ref";
            _xScaleRefEvm.FormattedValueSuffix = "symbols";
            _xScaleRefEvm.EntryQuantizer = new FixedAccuracyQuantizer(0);

            // CDP X reference is an integer from 0 to 16, starting at 0, with constant step
            // providers of 5 and 1 like the CDP X per-division. Cdp2, Cdp3 and Cde are the same
            // apart from key.
            _xScaleRefCdp.DefaultValue = 0;
            _xScaleRefCdp.DisabledErrorMessage = "";
            _xScaleRefCdp.EntryQuantizer = null;
            _xScaleRefCdp.FormatString = "{0:D}";
            _xScaleRefCdp.FormattedValue = "1";
            _xScaleRefCdp.MaxValue = 16;
            _xScaleRefCdp.MinValue = 0;
            _xScaleRefCdp.Key = "XScaleRefCdp";
            _xScaleRefCdp.RpgTicksPerRevolution = 1;
            _xScaleRefCdp.StepProvider = new ConstantStepProvider(5);
            _xScaleRefCdp.RpgProvider = new ConstantStepProvider(1);
            _xScaleRefCdp.Value = 0;
            _xScaleRefCdp.DisplayName = "X Ref";
            _xScaleRefCdp.FormattedValueSuffix = "";

            _xScaleRefCdp2.DefaultValue = 0;
            _xScaleRefCdp2.DisabledErrorMessage = "";
            _xScaleRefCdp2.EntryQuantizer = null;
            _xScaleRefCdp2.FormatString = "{0:D}";
            _xScaleRefCdp2.FormattedValue = "1";
            _xScaleRefCdp2.MaxValue = 16;
            _xScaleRefCdp2.MinValue = 0;
            _xScaleRefCdp2.Key = "XScaleRefCdp2";
            _xScaleRefCdp2.RpgTicksPerRevolution = 1;
            _xScaleRefCdp2.StepProvider = new ConstantStepProvider(5);
            _xScaleRefCdp2.RpgProvider = new ConstantStepProvider(1);
            _xScaleRefCdp2.Value = 0;
            _xScaleRefCdp2.DisplayName = "X Ref";
            _xScaleRefCdp2.FormattedValueSuffix = "";

            _xScaleRefCdp3.DefaultValue = 0;
            _xScaleRefCdp3.DisabledErrorMessage = "";
            _xScaleRefCdp3.EntryQuantizer = null;
            _xScaleRefCdp3.FormatString = "{0:D}";
            _xScaleRefCdp3.FormattedValue = "1";
            _xScaleRefCdp3.MaxValue = 16;
            _xScaleRefCdp3.MinValue = 0;
            _xScaleRefCdp3.Key = "XScaleRefCdp3";
            _xScaleRefCdp3.RpgTicksPerRevolution = 1;
            _xScaleRefCdp3.StepProvider = new ConstantStepProvider(5);
            _xScaleRefCdp3.RpgProvider = new ConstantStepProvider(1);
            _xScaleRefCdp3.Value = 0;
            _xScaleRefCdp3.DisplayName = "X Ref";
            _xScaleRefCdp3.FormattedValueSuffix = "";

            _xScaleRefCde.DefaultValue = 0;
            _xScaleRefCde.DisabledErrorMessage = "";
            _xScaleRefCde.EntryQuantizer = null;
            _xScaleRefCde.FormatString = "{0:D}";
            _xScaleRefCde.FormattedValue = "1";
            _xScaleRefCde.MaxValue = 16;
            _xScaleRefCde.MinValue = 0;
            _xScaleRefCde.Key = "XScaleRefCde";
            _xScaleRefCde.RpgTicksPerRevolution = 1;
            _xScaleRefCde.StepProvider = new ConstantStepProvider(5);
            _xScaleRefCde.RpgProvider = new ConstantStepProvider(1);
            _xScaleRefCde.Value = 0;
            _xScaleRefCde.DisplayName = "X Ref";
            _xScaleRefCde.FormattedValueSuffix = "";

            // Cdsp X reference follows the whole-number double pattern of the error windows, with
            // a symbols suffix and a 0..1000 range.
            _xScaleRefCdsp.DefaultValue = 0;
            _xScaleRefCdsp.DisabledErrorMessage = "";
            _xScaleRefCdsp.EntryQuantizer = null;
            _xScaleRefCdsp.FormatString = "{0:F0}";
            _xScaleRefCdsp.FormattedValue = "0";
            _xScaleRefCdsp.MaxValue = 1000;
            _xScaleRefCdsp.MinValue = 0;
            _xScaleRefCdsp.Key = "XScaleRefCdsp";
            _xScaleRefCdsp.RpgTicksPerRevolution = 1;
            _xScaleRefCdsp.StepProvider = new TdscdmaThreePPDStepProvider(0);
            _xScaleRefCdsp.RpgProvider = new TdscdmaDigitStepProvider(0);
            _xScaleRefCdsp.Value = 0;
            _xScaleRefCdsp.Accuracy = AccuracyFactory.Fixed(0);
            _xScaleRefCdsp.DisplayName = "X Ref";
            _xScaleRefCdsp.FormattedValueSuffix = "symbols";
            _xScaleRefCdsp.EntryQuantizer = new FixedAccuracyQuantizer(0);

            _xScaleRefCdsp2.DefaultValue = 0;
            _xScaleRefCdsp2.DisabledErrorMessage = "";
            _xScaleRefCdsp2.EntryQuantizer = null;
            _xScaleRefCdsp2.FormatString = "{0:F0}";
            _xScaleRefCdsp2.FormattedValue = "0";
            _xScaleRefCdsp2.MaxValue = 1000;
            _xScaleRefCdsp2.MinValue = 0;
            _xScaleRefCdsp2.Key = "XScaleRefCdsp2";
            _xScaleRefCdsp2.RpgTicksPerRevolution = 1;
            _xScaleRefCdsp2.StepProvider = new TdscdmaThreePPDStepProvider(0);
            _xScaleRefCdsp2.RpgProvider = new TdscdmaDigitStepProvider(0);
            _xScaleRefCdsp2.Value = 0;
            _xScaleRefCdsp2.Accuracy = AccuracyFactory.Fixed(0);
            _xScaleRefCdsp2.DisplayName = "X Ref";
            _xScaleRefCdsp2.FormattedValueSuffix = "symbols";
            _xScaleRefCdsp2.EntryQuantizer = new FixedAccuracyQuantizer(0);

            // X reference positions for all nine windows start and default to Left, the first
            // member in the Order set in InitializeArray.
            _xScaleRefPosMag.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosMag.DisabledErrorMessage = "";
            _xScaleRefPosMag.FormatProvider = null;
            _xScaleRefPosMag.Key = "XScaleRefPosMag";
            _xScaleRefPosMag.Value = XRefPositionIQ.Left;
            _xScaleRefPosMag.WrapAround = true;

            _xScaleRefPosPhase.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosPhase.DisabledErrorMessage = "";
            _xScaleRefPosPhase.FormatProvider = null;
            _xScaleRefPosPhase.Key = "XScaleRefPosPhase";
            _xScaleRefPosPhase.Value = XRefPositionIQ.Left;
            _xScaleRefPosPhase.WrapAround = true;

            _xScaleRefPosEvm.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosEvm.DisabledErrorMessage = "";
            _xScaleRefPosEvm.FormatProvider = null;
            _xScaleRefPosEvm.Key = "XScaleRefPosEvm";
            _xScaleRefPosEvm.Value = XRefPositionIQ.Left;
            _xScaleRefPosEvm.WrapAround = true;

            _xScaleRefPosCdp.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosCdp.DisabledErrorMessage = "";
            _xScaleRefPosCdp.FormatProvider = null;
            _xScaleRefPosCdp.Key = "XScaleRefPosCdp";
            _xScaleRefPosCdp.Value = XRefPositionIQ.Left;
            _xScaleRefPosCdp.WrapAround = true;

            _xScaleRefPosCdp2.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosCdp2.DisabledErrorMessage = "";
            _xScaleRefPosCdp2.FormatProvider = null;
            _xScaleRefPosCdp2.Key = "XScaleRefPosCdp2";
            _xScaleRefPosCdp2.Value = XRefPositionIQ.Left;
            _xScaleRefPosCdp2.WrapAround = true;

            _xScaleRefPosCdp3.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosCdp3.DisabledErrorMessage = "";
            _xScaleRefPosCdp3.FormatProvider = null;
            _xScaleRefPosCdp3.Key = "XScaleRefPosCdp3";
            _xScaleRefPosCdp3.Value = XRefPositionIQ.Left;
            _xScaleRefPosCdp3.WrapAround = true;

            _xScaleRefPosCde.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosCde.DisabledErrorMessage = "";
            _xScaleRefPosCde.FormatProvider = null;
            _xScaleRefPosCde.Key = "XScaleRefPosCde";
            _xScaleRefPosCde.Value = XRefPositionIQ.Left;
            _xScaleRefPosCde.WrapAround = true;

            _xScaleRefPosCdsp.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosCdsp.DisabledErrorMessage = "";
            _xScaleRefPosCdsp.FormatProvider = null;
            _xScaleRefPosCdsp.Key = "XScaleRefPosCdsp";
            _xScaleRefPosCdsp.Value = XRefPositionIQ.Left;
            _xScaleRefPosCdsp.WrapAround = true;

            _xScaleRefPosCdsp2.DefaultValue = XRefPositionIQ.Left;
            _xScaleRefPosCdsp2.DisabledErrorMessage = "";
            _xScaleRefPosCdsp2.FormatProvider = null;
            _xScaleRefPosCdsp2.Key = "XScaleRefPosCdsp2";
            _xScaleRefPosCdsp2.Value = XRefPositionIQ.Left;
            _xScaleRefPosCdsp2.WrapAround = true;

            // X auto-coupling starts true, with DefaultValue set explicitly to true in each of the
            // nine blocks.
            _xScaleAutoMag.DisabledErrorMessage = "";
            _xScaleAutoMag.FormatProvider = null;
            _xScaleAutoMag.FormattedValue = "Off";
            _xScaleAutoMag.Key = "XScaleAutoMag";
            _xScaleAutoMag.Value = true;
            _xScaleAutoMag.WrapAround = true;
            _xScaleAutoMag.DefaultValue = true;

            _xScaleAutoPhase.DisabledErrorMessage = "";
            _xScaleAutoPhase.FormatProvider = null;
            _xScaleAutoPhase.FormattedValue = "Off";
            _xScaleAutoPhase.Key = "XScaleAutoPhase";
            _xScaleAutoPhase.Value = true;
            _xScaleAutoPhase.WrapAround = true;
            _xScaleAutoPhase.DefaultValue = true;

            _xScaleAutoEvm.DisabledErrorMessage = "";
            _xScaleAutoEvm.FormatProvider = null;
            _xScaleAutoEvm.FormattedValue = "Off";
            _xScaleAutoEvm.Key = "XScaleAutoEvm";
            _xScaleAutoEvm.Value = true;
            _xScaleAutoEvm.WrapAround = true;
            _xScaleAutoEvm.DefaultValue = true;

            _xScaleAutoCdp.DisabledErrorMessage = "";
            _xScaleAutoCdp.FormatProvider = null;
            _xScaleAutoCdp.FormattedValue = "Off";
            _xScaleAutoCdp.Key = "XScaleAutoCdp";
            _xScaleAutoCdp.Value = true;
            _xScaleAutoCdp.WrapAround = true;
            _xScaleAutoCdp.DefaultValue = true;

            _xScaleAutoCdp2.DisabledErrorMessage = "";
            _xScaleAutoCdp2.FormatProvider = null;
            _xScaleAutoCdp2.FormattedValue = "Off";
            _xScaleAutoCdp2.Key = "XScaleAutoCdp2";
            _xScaleAutoCdp2.Value = true;
            _xScaleAutoCdp2.WrapAround = true;
            _xScaleAutoCdp2.DefaultValue = true;

            _xScaleAutoCdp3.DisabledErrorMessage = "";
            _xScaleAutoCdp3.FormatProvider = null;
            _xScaleAutoCdp3.FormattedValue = "Off";
            _xScaleAutoCdp3.Key = "XScaleAutoCdp3";
            _xScaleAutoCdp3.Value = true;
            _xScaleAutoCdp3.WrapAround = true;
            _xScaleAutoCdp3.DefaultValue = true;

            _xScaleAutoCde.DisabledErrorMessage = "";
            _xScaleAutoCde.FormatProvider = null;
            _xScaleAutoCde.FormattedValue = "Off";
            _xScaleAutoCde.Key = "XScaleAutoCde";
            _xScaleAutoCde.Value = true;
            _xScaleAutoCde.WrapAround = true;
            _xScaleAutoCde.DefaultValue = true;

            _xScaleAutoCdsp.DisabledErrorMessage = "";
            _xScaleAutoCdsp.FormatProvider = null;
            _xScaleAutoCdsp.FormattedValue = "Off";
            _xScaleAutoCdsp.Key = "XScaleAutoCdsp";
            _xScaleAutoCdsp.Value = true;
            _xScaleAutoCdsp.WrapAround = true;
            _xScaleAutoCdsp.DefaultValue = true;

            _xScaleAutoCdsp2.DisabledErrorMessage = "";
            _xScaleAutoCdsp2.FormatProvider = null;
            _xScaleAutoCdsp2.FormattedValue = "Off";
            _xScaleAutoCdsp2.Key = "XScaleAutoCdsp2";
            _xScaleAutoCdsp2.Value = true;
            _xScaleAutoCdsp2.WrapAround = true;
            _xScaleAutoCdsp2.DefaultValue = true;

            // The I/Q points offset runs from 0 to 1000 symbols, starting at 0. StepProvider is a
            // constant 10 and RpgProvider a constant 1.
            _chipOffset.DefaultValue = 0;
            _chipOffset.Value = 0;
            _chipOffset.MaxValue = 1000;
            _chipOffset.MinValue = 0;
            _chipOffset.Key = "ChipOffset";
            _chipOffset.FormatString = "{0:D}";
            _chipOffset.DisplayName = "I/Q Points Offset";
            _chipOffset.FormattedValueSuffix = "symbols";
            _chipOffset.StepProvider = new ConstantStepProvider(10);
            _chipOffset.RpgProvider = new ConstantStepProvider(1);

            // The I/Q point count runs from 1 to 1000 symbols, starting and defaulting to 44, with
            // the same 10 and 1 step providers as the offset.
            _iqChips.DefaultValue = 44;
            _iqChips.Value = 44;
            _iqChips.MaxValue = 1000;
            _iqChips.MinValue = 1;
            _iqChips.FormatString = "{0:D}";
            _iqChips.Key = "IqChips";
            _iqChips.DisplayName = "I/Q Points";
            _iqChips.FormattedValueSuffix = "symbols";
            _iqChips.StepProvider = new ConstantStepProvider(10);
            _iqChips.RpgProvider = new ConstantStepProvider(1);

            // The interpolation, 45-degree rotation and full-vector switches all start and default
            // to false and are saved with the full measurement state.
            _interpolation.DisabledErrorMessage = "";
            _interpolation.FormatProvider = null;
            _interpolation.FormattedValue = "Off";
            _interpolation.Key = "Interpolation";
            _interpolation.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _interpolation.DefaultValue = false;
            _interpolation.Value = false;
            _interpolation.WrapAround = true;

            _fortyfiveDegRot.DisabledErrorMessage = "";
            _fortyfiveDegRot.FormatProvider = null;
            _fortyfiveDegRot.FormattedValue = "Off";
            _fortyfiveDegRot.Key = "45DegRot";
            _fortyfiveDegRot.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _fortyfiveDegRot.DefaultValue = false;
            _fortyfiveDegRot.Value = false;
            _fortyfiveDegRot.WrapAround = true;

            _fullVector.DisabledErrorMessage = "";
            _fullVector.FormatProvider = null;
            _fullVector.FormattedValue = "Off";
            _fullVector.Key = "FullVector";
            _fullVector.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _fullVector.DefaultValue = false;
            _fullVector.Value = false;
            _fullVector.WrapAround = true;

            // The composite switch differs from the three switches above only in starting and
            // defaulting to true.
            _composite.DisabledErrorMessage = "";
            _composite.FormatProvider = null;
            _composite.FormattedValue = "Off";
            _composite.Key = "Composite";
            _composite.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _composite.DefaultValue = true;
            _composite.Value = true;
            _composite.WrapAround = true;

            // The demod-bits format starts and defaults to BINARY_FORMAT. Its key contains spaces,
            // unlike the camel-case keys above.
            _demodBitsFormat.Key = "Demod Bits Format";
            _demodBitsFormat.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _demodBitsFormat.DefaultValue = DemodBitsFormatType.BINARY_FORMAT;
            _demodBitsFormat.Value = DemodBitsFormatType.BINARY_FORMAT;

            // The spread code length runs from 1 to 16 and starts at its default of 16.
            // SpreadCodeLengthRpgProvider and SpreadCodeLengthStepProvider supply its stepping in
            // place of constant step providers.
            _spreadCodeLength.Key = "Display Spread Code Length";
            _spreadCodeLength.MaxValue = 16;
            _spreadCodeLength.MinValue = 1;
            _spreadCodeLength.DefaultValue = 16;
            _spreadCodeLength.Value = _spreadCodeLength.DefaultValue;
            _spreadCodeLength.RpgProvider = new SpreadCodeLengthRpgProvider();
            _spreadCodeLength.StepProvider = new SpreadCodeLengthStepProvider();
            _spreadCodeLength.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _spreadCodeLength.DisplayName = "Spread Code Length";

            // X delta only gets a key and a default of 1 copied into Value. No limits or format
            // are applied here.
            _xDelta.Key = "X Delta";
            _xDelta.DefaultValue = 1;
            _xDelta.Value = _xDelta.DefaultValue;

            // The screen annotation and graticule start and default to true, while the trace
            // annotation below starts and defaults to false. All three are saved with the full
            // measurement state.
            _screenAnnoOn.DisabledErrorMessage = "";
            _screenAnnoOn.FormatProvider = null;
            _screenAnnoOn.FormattedValue = "On";
            _screenAnnoOn.Key = "Cdp Screen Annotation On";
            _screenAnnoOn.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _screenAnnoOn.DefaultValue = true;
            _screenAnnoOn.Value = true;
            _screenAnnoOn.WrapAround = true;

            _traceAnnoOn.DisabledErrorMessage = "";
            _traceAnnoOn.FormatProvider = null;
            _traceAnnoOn.FormattedValue = "On";
            _traceAnnoOn.Key = "Cdp Trace Annotation On";
            _traceAnnoOn.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _traceAnnoOn.DefaultValue = false;
            _traceAnnoOn.Value = false;
            _traceAnnoOn.WrapAround = true;

            _graticuleOn.DisabledErrorMessage = "";
            _graticuleOn.FormatProvider = null;
            _graticuleOn.FormattedValue = "On";
            _graticuleOn.Key = "Cdp Graticule On";
            _graticuleOn.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
            _graticuleOn.DefaultValue = true;
            _graticuleOn.Value = true;
            _graticuleOn.WrapAround = true;
        }

        /// <summary>
        /// Creates the eight per-window arrays, bounds the double ones, sizes each to
        /// WINDOW_NUMBER, gives each a key and SaveRecallType, and orders the members of the two
        /// enum arrays. The constructor calls this before it reads any slot.
        /// </summary>
        private void InitializeArray()
        {
            // These plain constructors give every array field an object. The two
            // reference-position arrays are replaced further down by typed arrays from
            // EasyCreateEnumParameterArray.
            _yScaleDiv = new DoubleParameterArray();
            _yScaleRef = new DoubleParameterArray();
            _yScaleRefPos = new EnumParameterArray();
            _yScaleAuto = new BooleanParameterArray();
            _xScaleDiv = new DoubleParameterArray();
            _xScaleRef = new DoubleParameterArray();
            _xScaleRefPos = new EnumParameterArray();
            _xScaleAuto = new BooleanParameterArray();
            // The ±99E36 bounds apply to the whole _yScaleDiv array. The slot fields later get
            // their own narrower MinValue and MaxValue in Initialize.
            _yScaleDiv.MaximumValue = DoubleParameterMax;
            _yScaleDiv.MinimumValue = DoubleParameterMin;
            _yScaleDiv.Key = "YScaleDiv";
            // (int)WINDOW_NAME.WINDOW_NUMBER is 9, because the nine window members before it take
            // the values 0 to 8. That gives exactly one slot for each index the constructor reads.
            _yScaleDiv.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _yScaleDiv.SaveRecallType = (int)SaveRecallType.AllMeasurementState;

            _yScaleRef.MaximumValue = DoubleParameterMax;
            _yScaleRef.MinimumValue = DoubleParameterMin;
            _yScaleRef.Key = "YScaleRef";
            _yScaleRef.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _yScaleRef.SaveRecallType = (int)SaveRecallType.AllMeasurementState;

            // The typed factory result replaces the plain EnumParameterArray created above, so the
            // key, size and ordering set afterwards apply to this YRefPosition array with Center
            // as its value.
            _yScaleRefPos = EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Center, true);
            _yScaleRefPos.Key = "YScaleRefPos";
            _yScaleRefPos.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _yScaleRefPos.SaveRecallType = (int)SaveRecallType.AllMeasurementState;

            // This runs after Size is set, so it covers all nine slots. It gives every slot the
            // same member order: Top 0, Center 1, Bottom 2.
            for (int i = 0; i < _yScaleRefPos.Size; ++i)
            {
                _yScaleRefPos[i].Members[YRefPosition.Top].Order = 0;
                _yScaleRefPos[i].Members[YRefPosition.Center].Order = 1;
                _yScaleRefPos[i].Members[YRefPosition.Bottom].Order = 2;
            }

            // The array-level default for Y auto coupling is true, matching the true starting
            // value that Initialize gives each Y auto field.
            _yScaleAuto.DefaultValue = true;
            _yScaleAuto.Key = "YScaleAuto";
            _yScaleAuto.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _yScaleAuto.SaveRecallType = (int)SaveRecallType.AllMeasurementState;


            // The X double arrays get the same ±99E36 bounds, key pattern, size of 9 and
            // save/recall type as the Y arrays.
            _xScaleDiv.MaximumValue = DoubleParameterMax;
            _xScaleDiv.MinimumValue = DoubleParameterMin;
            _xScaleDiv.Key = "XScaleDiv";
            _xScaleDiv.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _xScaleDiv.SaveRecallType = (int)SaveRecallType.AllMeasurementState;

            _xScaleRef.MaximumValue = DoubleParameterMax;
            _xScaleRef.MinimumValue = DoubleParameterMin;
            _xScaleRef.Key = "XScaleRef";
            _xScaleRef.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _xScaleRef.SaveRecallType = (int)SaveRecallType.AllMeasurementState;

            // This typed XRefPositionIQ array with Left as its value replaces the plain array
            // created above, just as the Y reference-position array is replaced.
            _xScaleRefPos = EnumParameterArray<XRefPositionIQ>.EasyCreateEnumParameterArray(XRefPositionIQ.Left, true);
            _xScaleRefPos.Key = "XScaleRefPos";
            _xScaleRefPos.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _xScaleRefPos.SaveRecallType = (int)SaveRecallType.AllMeasurementState;

            // Every X reference-position slot gets the order Left 0, Center 1, Right 2. This loop
            // also runs after Size is set, so all nine slots are covered.
            for (int i = 0; i < _xScaleRefPos.Size; ++i)
            {
                _xScaleRefPos[i].Members[XRefPositionIQ.Left].Order = 0;
                _xScaleRefPos[i].Members[XRefPositionIQ.Center].Order = 1;
                _xScaleRefPos[i].Members[XRefPositionIQ.Right].Order = 2;
            }

            // X auto coupling defaults to true at the array level. Initialize also sets the same
            // default on each X auto field.
            _xScaleAuto.DefaultValue = true;
            _xScaleAuto.Key = "XScaleAuto";
            _xScaleAuto.Size = (int)WINDOW_NAME.WINDOW_NUMBER;
            _xScaleAuto.SaveRecallType = (int)SaveRecallType.AllMeasurementState;
        }

        /// <summary>
        /// Gives each parameter a SCPI path starting with ":DISPlay:" plus scpiName. The general
        /// settings sit directly under that prefix and the per-window scales sit under
        /// VIEWn:WINDowm:TRACe.
        /// </summary>
        private void SetScpiCommands(string scpiName)
        {
            // For a scpiName of "ABC" the prefix is ":DISPlay:ABC", so the I/Q point count below
            // is bound to ":DISPlay:ABC:IQPoints". The scale commands further down build the same
            // prefix inline.
            string scpiPath = ":DISPlay:" + scpiName;
            SetScpiCommand(_iqChips, scpiPath + ":IQPoints");
            SetScpiCommand(_chipOffset, scpiPath + ":IQPoints:OFFSet");

            // Following SCPI syntax, bracketed nodes such as [:STATe] and [:SCALe] are optional
            // keywords. Both the short and long forms of these paths name the same setting.
            SetScpiCommand(_fortyfiveDegRot, scpiPath + ":ROTation[:STATe]");
            SetScpiCommand(_interpolation, scpiPath + ":INTerpolate[:STATe]");
            SetScpiCommand(_fullVector, scpiPath + ":FVECtor[:STATe]");
            SetScpiCommand(_vecConstln, scpiPath + ":IQPType");
            SetScpiCommand(_composite, scpiPath + ":COMPosite");
            SetScpiCommand(_demodBitsFormat, scpiPath + ":DBITs:FORMat");
            SetScpiCommand(_spreadCodeLength, scpiPath + ":SCLength");
            /// <summary>
            /// Measurement Parameters
            /// </summary>
            SetScpiCommand(_viewSwitch, scpiPath + ":VIEW1[:SELect]");
            // The numeric view selector shares VIEW1 with the enum selector and uses NSELect where
            // the enum uses [:SELect].
            SetScpiCommand(_viewSwitchNum, scpiPath + ":VIEW1:NSELect");

            // The per-division paths fix each window's place in the view tree: magnitude, phase
            // and EVM error in VIEW3 windows 1 to 3; CDP in VIEW1:WINDow1; Cde in VIEW2:WINDow1;
            // Cdp2 and Cdsp in VIEW4 windows 1 and 2; Cdp3 and Cdsp2 in VIEW5 windows 1 and 2.
            SetScpiCommand(_yScaleDivMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(_yScaleDivCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:Y[:SCALe]:PDIVision");

            // Y reference values use RLEVel with the same view and window mapping as the
            // per-division commands.
            SetScpiCommand(_yScaleRefMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(_yScaleRefCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:Y[:SCALe]:RLEVel");

            // Y reference positions use RPOSition for the same nine view and window pairs.
            SetScpiCommand(_yScaleRefPosMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(_yScaleRefPosCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:Y[:SCALe]:RPOSition");

            // Y auto coupling uses COUPle for the same nine pairs, bound to the boolean fields
            // that Initialize starts at true.
            SetScpiCommand(_yScaleAutoMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(_yScaleAutoCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:Y[:SCALe]:COUPle");

            // X per-division commands mirror the Y set with TRACe:X in place of TRACe:Y. The
            // CDP-family windows here are bound to integer parameters, and the others to doubles.
            SetScpiCommand(_xScaleDivMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(_xScaleDivCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:X[:SCALe]:PDIVision");

            // X reference values use RLEVel on the X axis, keeping the same view and window
            // mapping.
            SetScpiCommand(_xScaleRefMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(_xScaleRefCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:X[:SCALe]:RLEVel");

            // X reference positions use RPOSition on the X axis for all nine windows.
            SetScpiCommand(_xScaleRefPosMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(_xScaleRefPosCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:X[:SCALe]:RPOSition");

            // X auto coupling uses COUPle on the X axis for all nine windows, completing the 72
            // per-window bindings: eight settings for each of nine windows.
            SetScpiCommand(_xScaleAutoMag, ":DISPlay:" + scpiName + ":VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoPhase, ":DISPlay:" + scpiName + ":VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoEvm, ":DISPlay:" + scpiName + ":VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoCdp, ":DISPlay:" + scpiName + ":VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoCdp2, ":DISPlay:" + scpiName + ":VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoCdp3, ":DISPlay:" + scpiName + ":VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoCde, ":DISPlay:" + scpiName + ":VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoCdsp, ":DISPlay:" + scpiName + ":VIEW4:WINDow2:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(_xScaleAutoCdsp2, ":DISPlay:" + scpiName + ":VIEW5:WINDow2:TRACe:X[:SCALe]:COUPle");

        }
        /// <summary>
        /// Window indices into the per-window arrays. The constructor casts them to int to pick
        /// slots, and WINDOW_NUMBER sets the array size.
        /// </summary>
        protected enum WINDOW_NAME : int
        {
            /// <summary>
            /// Members take values 0 to 8 in the order listed, and WINDOW_NUMBER comes last with
            /// value 9. Adding a window means placing it before WINDOW_NUMBER so that the array
            /// size grows with it.
            /// </summary>
            MAG_ERROR_WINDOW, PHASE_ERROR_WINDOW, EVM_ERROR_WINDOW, CDP_WINDOW, CDP2_WINDOW, CDP3_WINDOW, CDE_WINDOW, CDSP_WINDOW, CDSP2_WINDOW, WINDOW_NUMBER
        }

        #endregion Methods

    }//end class
}//end namespace
