/*
 * Builds the display-scale settings of the RhoCdma1xev measurement and gives each one a default, a
 * range, an entry format and a SCPI path. Each axis has four settings: per-division, reference
 * level, reference position and a coupling flag. They cover six trace views: Mag, Phase, Evm, CDP,
 * ChipPower and IQWF. The constructor runs in three steps. InitializeArray first creates nine
 * six-element parameter arrays. Each named field then takes its array element, or gets a new
 * standalone parameter. Initialize, called last, writes every setting through those fields, so the
 * fields must be bound before it runs.
 */
using System;
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{

    /// <summary>
    /// An empty designer category stops Visual Studio from opening this component-derived class in
    /// the designer, so it opens as plain code.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Upper bound given at array level to the four double arrays in InitializeArray. Every
        /// per-element MaxValue set in Initialize is far smaller, for example 50.0 for YScaleDivMag
        /// or 5,000,000 for the X reference levels.
        /// </summary>
        static private double DoubleParameterMax = (9.9e37);
        /// <summary>
        /// Lower bound paired with DoubleParameterMax on the same four double arrays. The
        /// per-element MinValue settings in Initialize all lie well inside it.
        /// </summary>
        static private double DoubleParameterMin = (-9.9e37);

        /// <summary>
        /// Six, the same count that InitializeArray writes as Size into each of the nine parameter
        /// arrays.
        /// </summary>
        private const Int32 WINDOW_NUMBER = 6;

        #region member data



        /// <summary>
        /// Standalone relative-amplitude value created in the constructor rather than taken from an
        /// array. Initialize gives it default and value 5.0 and the key YScalePerDivisionMag, but
        /// no SCPI path.
        /// </summary>
        private IRelativeAmplitudeParameter m_yScalePerDivisionMag;

        /// <summary>
        /// Standalone amplitude value whose internal unit is set to volts in Initialize, with
        /// default and value 0.1. Initialize replaces the object the constructor created, so later
        /// code sees only the second instance.
        /// </summary>
        private IAmplitudeParameter m_yScalePerDivisionIQ;

        /// <summary>
        /// Y per-division values for the six views, in index order 0 Mag, 1 Phase, 2 Evm, 3 CDP, 4
        /// ChipPower, 5 IQWF. The constructor binds the m_yScaleDiv* fields to these indexes, so a
        /// change to the order must change both places.
        /// </summary>
        private IDoubleParameterArray m_yScaleDiv;

        /// <summary>
        /// Y reference levels, using the same index order as m_yScaleDiv: 0 Mag, 1 Phase, 2 Evm, 3
        /// CDP, 4 ChipPower, 5 IQWF.
        /// </summary>
        private IDoubleParameterArray m_yScaleRef;

        /// <summary>
        /// Y reference positions of type YRefPosition, with the same six-slot view order as the
        /// other Y arrays. InitializeArray builds this array through the generic enum helper and
        /// fixes the order of its members.
        /// </summary>
        private IEnumParameterArray m_yScaleRefPos;

        /// <summary>
        /// Y coupling flags per view, in the same order as the other Y arrays. The array default is
        /// true, while Initialize sets the CDP element to a default of false.
        /// </summary>
        private IBooleanParameterArray m_yScaleAuto;

        /// <summary>
        /// Per-view flags in the Y view order. Each of the six starts true in Initialize, and each
        /// has its own key but no SCPI path in this class.
        /// </summary>
        private IBooleanParameterArray m_yScaleAutoChangeable;

        /// <summary>
        /// The fields from here through m_yScaleAutoChangeableIQWF name single elements of the Y
        /// arrays above. Each is taken from its array index in the constructor, and Initialize then
        /// configures the element through the field.
        /// </summary>
        private IDoubleParameter m_yScaleDivMag;

        private IDoubleParameter m_yScaleDivPhase;

        private IDoubleParameter m_yScaleDivEvm;

        private IDoubleParameter m_yScaleDivCDP;

        private IDoubleParameter m_yScaleDivChipPower;

        private IDoubleParameter m_yScaleDivIQWF;

        private IDoubleParameter m_yScaleRefMag;

        private IDoubleParameter m_yScaleRefPhase;

        private IDoubleParameter m_yScaleRefEvm;

        private IDoubleParameter m_yScaleRefCDP;

        private IDoubleParameter m_yScaleRefChipPower;

        private IDoubleParameter m_yScaleRefIQWF;

        private IEnumParameter m_yScaleRefPosMag;

        private IEnumParameter m_yScaleRefPosPhase;

        private IEnumParameter m_yScaleRefPosEvm;

        private IEnumParameter m_yScaleRefPosCDP;

        private IEnumParameter m_yScaleRefPosChipPower;

        private IEnumParameter m_yScaleRefPosIQWF;

        private IBooleanParameter m_yScaleAutoMag;

        private IBooleanParameter m_yScaleAutoPhase;

        private IBooleanParameter m_yScaleAutoEvm;

        private IBooleanParameter m_yScaleAutoCDP;

        private IBooleanParameter m_yScaleAutoChipPower;

        private IBooleanParameter m_yScaleAutoIQWF;

        private IBooleanParameter m_yScaleAutoChangeableMag;

        private IBooleanParameter m_yScaleAutoChangeablePhase;

        private IBooleanParameter m_yScaleAutoChangeableEvm;

        private IBooleanParameter m_yScaleAutoChangeableCDP;

        private IBooleanParameter m_yScaleAutoChangeableChipPower;

        private IBooleanParameter m_yScaleAutoChangeableIQWF;

        /// <summary>
        /// X per-division values, but only slots 0 to 4 are bound, in the order 0 Mag, 1 Phase, 2
        /// Evm, 3 ChipPower, 4 IQWF. ChipPower and IQWF sit one index lower than in the Y arrays,
        /// because CDP has no slot here.
        /// </summary>
        private IDoubleParameterArray m_xScaleDiv;

        /// <summary>
        /// X reference levels with the same five-slot order as m_xScaleDiv. The CDP X reference is
        /// the separate integer field m_xScaleRefCDP.
        /// </summary>
        private IDoubleParameterArray m_xScaleRef;

        /// <summary>
        /// X reference positions of type XRefPosition. Unlike the other X arrays, all six slots are
        /// bound: 0 Mag, 1 Phase, 2 Evm, 3 ChipPower, 4 IQWF, 5 CDP.
        /// </summary>
        private IEnumParameterArray m_xScaleRefPos;

        /// <summary>
        /// X coupling flags bound for slots 0 to 4 in the m_xScaleDiv order. No CDP coupling flag
        /// is taken from this array.
        /// </summary>
        private IBooleanParameterArray m_xScaleAuto;

        private IDoubleParameter m_xScaleDivMag;

        private IDoubleParameter m_xScaleDivPhase;

        private IDoubleParameter m_xScaleDivEvm;

        private IDoubleParameter m_xScaleDivChipPower;

        private IDoubleParameter m_xScaleDivIQWF;

        /// <summary>
        /// Integer per-division value for the CDP view's X axis. It is created standalone instead
        /// of coming from m_xScaleDiv, and its range is 16 to 128 with default 32.
        /// </summary>
        private IIntParameter m_xScaleDivCDP;

        private IDoubleParameter m_xScaleRefMag;

        private IDoubleParameter m_xScaleRefPhase;

        private IDoubleParameter m_xScaleRefEvm;

        private IDoubleParameter m_xScaleRefChipPower;

        private IDoubleParameter m_xScaleRefIQWF;

        /// <summary>
        /// Integer X reference for the CDP view, created standalone, with range 0 to 112 and
        /// default 0.
        /// </summary>
        private IIntParameter m_xScaleRefCDP;

        private IEnumParameter m_xScaleRefPosMag;

        private IEnumParameter m_xScaleRefPosPhase;

        private IEnumParameter m_xScaleRefPosEvm;

        private IEnumParameter m_xScaleRefPosChipPower;

        private IEnumParameter m_xScaleRefPosIQWF;

        /// <summary>
        /// Taken from slot 5 of m_xScaleRefPos, so unlike the CDP per-division and reference values
        /// this one is an array element.
        /// </summary>
        private IEnumParameter m_xScaleRefPosCDP;

        private IBooleanParameter m_xScaleAutoMag;

        private IBooleanParameter m_xScaleAutoPhase;

        private IBooleanParameter m_xScaleAutoEvm;

        private IBooleanParameter m_xScaleAutoChipPower;

        private IBooleanParameter m_xScaleAutoIQWF;

        /// <summary>
        /// First code number of the displayed code span, an integer from 0 to 448 that defaults to
        /// 0.
        /// </summary>
        private IIntParameter m_codeSpanStartCodeNumber;

        /// <summary>
        /// Last code number of the displayed code span, an integer from 15 to 511 that defaults to
        /// 511.
        /// </summary>
        private IIntParameter m_codeSpanStopCodeNumber;

        /// <summary>
        /// Boolean expand setting for the code span, created standalone, with value and default
        /// false.
        /// </summary>
        private IBooleanParameter m_codeSpanExpand;

        /// <summary>
        /// Standalone double with the key "X Delta" and value and default 1.0. No range, format or
        /// SCPI path is set for it here.
        /// </summary>
        private IDoubleParameter m_XDelta;

        /// <summary>
        /// Boolean whose key is DirtyFlag and whose Value starts false. Initialize sets no
        /// DefaultValue for it.
        /// </summary>
        private IBooleanParameter m_DirtyFlag;
        #endregion


        /// <summary>
        /// The base constructor receives the literal class name as a string. The order of the body
        /// matters: arrays first, then field binding, then Initialize. A change to one stage has to
        /// keep this sequence.
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName) : base("DisplayStateFactory")
        {
            // This must come first, because the assignments below read elements 0 to 5 of arrays
            // that InitializeArray creates and sizes to six. Moving it later would leave those
            // fields null and throw on indexing.
            InitializeArray();

            // These three standalone parameters are created directly, not taken from arrays. The
            // IQ object made here is later replaced inside Initialize.
            m_yScalePerDivisionMag = new RelativeAmplitudeParameter();
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_XDelta = new DoubleParameter();
            // The Y fields bind in the index order 0 Mag, 1 Phase, 2 Evm, 3 CDP, 4 ChipPower, 5
            // IQWF. That order is identical across the five Y arrays.
            m_yScaleDivMag = m_yScaleDiv[0];
            m_yScaleDivPhase = m_yScaleDiv[1];
            m_yScaleDivEvm = m_yScaleDiv[2];
            m_yScaleDivCDP = m_yScaleDiv[3];
            m_yScaleDivChipPower = m_yScaleDiv[4];
            m_yScaleDivIQWF = m_yScaleDiv[5];
            m_yScaleRefMag = m_yScaleRef[0];
            m_yScaleRefPhase = m_yScaleRef[1];
            m_yScaleRefEvm = m_yScaleRef[2];
            m_yScaleRefCDP = m_yScaleRef[3];
            m_yScaleRefChipPower = m_yScaleRef[4];
            m_yScaleRefIQWF = m_yScaleRef[5];
            m_yScaleRefPosMag = m_yScaleRefPos[0];
            m_yScaleRefPosPhase = m_yScaleRefPos[1];
            m_yScaleRefPosEvm = m_yScaleRefPos[2];
            m_yScaleRefPosCDP = m_yScaleRefPos[3];
            m_yScaleRefPosChipPower = m_yScaleRefPos[4];
            m_yScaleRefPosIQWF = m_yScaleRefPos[5];
            m_yScaleAutoChangeableMag = m_yScaleAutoChangeable[0];
            m_yScaleAutoChangeablePhase = m_yScaleAutoChangeable[1];
            m_yScaleAutoChangeableEvm = m_yScaleAutoChangeable[2];
            m_yScaleAutoChangeableCDP = m_yScaleAutoChangeable[3];
            m_yScaleAutoChangeableChipPower = m_yScaleAutoChangeable[4];
            m_yScaleAutoChangeableIQWF = m_yScaleAutoChangeable[5];
            m_yScaleAutoMag = m_yScaleAuto[0];
            m_yScaleAutoPhase = m_yScaleAuto[1];
            m_yScaleAutoEvm = m_yScaleAuto[2];
            m_yScaleAutoCDP = m_yScaleAuto[3];
            m_yScaleAutoChipPower = m_yScaleAuto[4];
            m_yScaleAutoIQWF = m_yScaleAuto[5];
            // The X arrays use a different order: ChipPower at index 3 and IQWF at index 4, with
            // no CDP element for per-division, reference level or coupling.
            m_xScaleDivMag = m_xScaleDiv[0];
            m_xScaleDivPhase = m_xScaleDiv[1];
            m_xScaleDivEvm = m_xScaleDiv[2];
            m_xScaleDivChipPower = m_xScaleDiv[3];
            m_xScaleDivIQWF = m_xScaleDiv[4];
            // The CDP X per-division is an integer parameter, so it is constructed here rather
            // than read from the double array m_xScaleDiv. The cast to the interface only changes
            // the static type.
            m_xScaleDivCDP = (IIntParameter)new IntParameter();
            m_xScaleRefMag = m_xScaleRef[0];
            m_xScaleRefPhase = m_xScaleRef[1];
            m_xScaleRefEvm = m_xScaleRef[2];
            m_xScaleRefChipPower = m_xScaleRef[3];
            m_xScaleRefIQWF = m_xScaleRef[4];
            // The CDP X reference is likewise a new integer parameter, independent of m_xScaleRef.
            m_xScaleRefCDP = (IIntParameter)new IntParameter();
            m_xScaleRefPosMag = m_xScaleRefPos[0];
            m_xScaleRefPosPhase = m_xScaleRefPos[1];
            m_xScaleRefPosEvm = m_xScaleRefPos[2];
            m_xScaleRefPosChipPower = m_xScaleRefPos[3];
            m_xScaleRefPosIQWF = m_xScaleRefPos[4];
            // The X reference-position array is the only X array whose slot 5 is bound; it holds
            // the CDP view.
            m_xScaleRefPosCDP = m_xScaleRefPos[5];
            m_xScaleAutoMag = m_xScaleAuto[0];
            m_xScaleAutoPhase = m_xScaleAuto[1];
            m_xScaleAutoEvm = m_xScaleAuto[2];
            m_xScaleAutoChipPower = m_xScaleAuto[3];
            m_xScaleAutoIQWF = m_xScaleAuto[4];
            // The code-span start and stop, the expand flag and the dirty flag are standalone
            // objects and belong to none of the nine arrays.
            m_codeSpanStartCodeNumber = (IIntParameter)new IntParameter();
            m_codeSpanStopCodeNumber = (IIntParameter)new IntParameter();
            m_codeSpanExpand = (IBooleanParameter)new BooleanParameter();
            m_DirtyFlag = (IBooleanParameter)new BooleanParameter();
            // Initialize goes last because it sets properties through every field bound above.
            // Calling it before the bindings would dereference null fields.
            Initialize();
        }

        /// <summary>
        /// Configures every parameter field in turn. The double blocks set default, range, format,
        /// key, step and RPG providers, accuracy, display name and unit suffix, then a SCPI command
        /// and alias. The enum and boolean blocks set default, value, key and WrapAround, and the
        /// per-view ones also set the two SCPI paths. Views map to SCPI windows as follows: VIEW5
        /// WINDow1/2/3 for Mag/Phase/Evm, VIEW6 WINDow1/2 for IQWF/ChipPower, and VIEW7 WINDow1 for
        /// CDP.
        /// </summary>
        void Initialize()
        {
            // DefaultValue is assigned before Value so that Value can copy it. Here that gives 5.0
            // for both.
            m_yScalePerDivisionMag.DefaultValue = (5.0);
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";
            // A new AmplitudeParameter replaces the one the constructor made. The settings that
            // follow apply to this new object only.
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            // The internal unit is set to volts before the default 0.1 and the value are assigned.
            m_yScalePerDivisionIQ.InternalUnit = AntennaAmplitudeUnit.Volts;
            m_yScalePerDivisionIQ.DefaultValue = (0.1);
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;
            // Mag Y per-division runs from 0.1 to 50.0 with the suffix %. The default 1.5 passes
            // through the .NET format {0:F2}, which renders it with two decimals as 1.50.
            m_yScaleDivMag.DefaultValue = (1.5);
            m_yScaleDivMag.DisabledErrorMessage = "";
            m_yScaleDivMag.EntryQuantizer = null;
            m_yScaleDivMag.FormatString = ("{0:F2}");
            m_yScaleDivMag.FormattedValue = ("1.50 ");
            m_yScaleDivMag.MaxValue = (50.0);
            m_yScaleDivMag.MinValue = (0.1);
            m_yScaleDivMag.Key = ("YScaleDivMag");
            m_yScaleDivMag.RpgTicksPerRevolution = 1;
            m_yScaleDivMag.Value = m_yScaleDivMag.DefaultValue;
            // The two-digit accuracy matches the two decimals of the F2 format string above.
            m_yScaleDivMag.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleDivMag.DisplayName = ("Y Scale/Div");
            // Two separate step sources: ThreePPDStepProvider for step-key entry, and
            // ConstantStepProvider(0.01) for the RPG, which moves the value by 0.01 per step (for
            // example 1.50 to 1.51).
            m_yScaleDivMag.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivMag.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivMag.FormattedValueSuffix = "%";
            // The primary path includes the BTS node, and the alias is the same path without it.
            // In SCPI notation the bracketed [:SCALe] is an optional node.
            this.SetScpiCommand(m_yScaleDivMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_yScaleDivMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision")); 
            // Phase Y per-division accepts 0.01 to 3600.0 with the suffix °, on VIEW5 WINDow2. Its
            // default is 1.0, while Value is assigned 0.0 directly rather than copied from the
            // default.
            m_yScaleDivPhase.DefaultValue = (1.0);
            m_yScaleDivPhase.DisabledErrorMessage = "";
            m_yScaleDivPhase.EntryQuantizer = null;
            m_yScaleDivPhase.FormatString = ("{0:F2}");
            m_yScaleDivPhase.FormattedValue = ("1.000 ");
            m_yScaleDivPhase.MaxValue = (3600.0);
            m_yScaleDivPhase.MinValue = (0.01);
            m_yScaleDivPhase.Key = ("YScaleDivPhase");
            m_yScaleDivPhase.RpgTicksPerRevolution = 1;
            m_yScaleDivPhase.Value = 0.0;
            m_yScaleDivPhase.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleDivPhase.DisplayName = ("Y Scale/Div");
            m_yScaleDivPhase.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivPhase.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivPhase.FormattedValueSuffix = "°";
            this.SetScpiCommand(m_yScaleDivPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:Y[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_yScaleDivPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:Y[:SCALe]:PDIVision")); 
            // Evm Y per-division accepts 0.1 to 50.0 with the suffix % and default 1.0, on VIEW5
            // WINDow3.
            m_yScaleDivEvm.DefaultValue = (1.0);
            m_yScaleDivEvm.DisabledErrorMessage = "";
            m_yScaleDivEvm.EntryQuantizer = null;
            m_yScaleDivEvm.FormatString = ("{0:F2}");
            m_yScaleDivEvm.FormattedValue = ("1.000 ");
            m_yScaleDivEvm.MaxValue = (50.0);
            m_yScaleDivEvm.MinValue = (0.1);
            m_yScaleDivEvm.Key = ("YScaleDivEvm");
            m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            m_yScaleDivEvm.Value = 0.0;
            m_yScaleDivEvm.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleDivEvm.DisplayName = ("Y Scale/Div");
            m_yScaleDivEvm.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivEvm.FormattedValueSuffix = "%";
            this.SetScpiCommand(m_yScaleDivEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:Y[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_yScaleDivEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:Y[:SCALe]:PDIVision")); 
            // ChipPower Y per-division accepts 0.1 to 20.0 with the suffix dB, and Value copies
            // the default 1.0. Its SCPI path is VIEW6 WINDow2.
            m_yScaleDivChipPower.DefaultValue = (1.0);
            m_yScaleDivChipPower.DisabledErrorMessage = "";
            m_yScaleDivChipPower.EntryQuantizer = null;
            m_yScaleDivChipPower.FormatString = ("{0:F2}");
            m_yScaleDivChipPower.FormattedValue = ("1.50 ");
            m_yScaleDivChipPower.MaxValue = (20.0);
            m_yScaleDivChipPower.MinValue = (0.1);
            m_yScaleDivChipPower.Key = ("YScaleDivChipPower");
            m_yScaleDivChipPower.RpgTicksPerRevolution = 1;
            m_yScaleDivChipPower.Value = m_yScaleDivChipPower.DefaultValue;
            m_yScaleDivChipPower.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleDivChipPower.DisplayName = ("Y Scale/Div");
            m_yScaleDivChipPower.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivChipPower.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivChipPower.FormattedValueSuffix = "dB";
            this.SetScpiCommand(m_yScaleDivChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:Y[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_yScaleDivChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:Y[:SCALe]:PDIVision"));
            // IQWF Y per-division allows values down to 1.0e-9 and up to 20.0 with the suffix V,
            // on VIEW6 WINDow1.
            m_yScaleDivIQWF.DefaultValue = (1.0);
            m_yScaleDivIQWF.DisabledErrorMessage = "";
            m_yScaleDivIQWF.EntryQuantizer = null;
            m_yScaleDivIQWF.FormatString = ("{0:A4}");
            m_yScaleDivIQWF.FormattedValue = ("1.50 ");
            m_yScaleDivIQWF.MaxValue = (20.0);
            m_yScaleDivIQWF.MinValue = (1.0e-9);
            m_yScaleDivIQWF.Key = ("YScaleDivIQWF");
            m_yScaleDivIQWF.RpgTicksPerRevolution = 1;
            m_yScaleDivIQWF.Value = m_yScaleDivIQWF.DefaultValue;
            // This is the only Y per-division that uses RelativeAccuracy, with 9, instead of
            // FixedAccuracy, in line with its very small minimum.
            m_yScaleDivIQWF.Accuracy = new Keysight.Ccl.Api.UI.RelativeAccuracy(9);
            m_yScaleDivIQWF.DisplayName = ("Y Scale/Div");
            m_yScaleDivIQWF.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivIQWF.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivIQWF.FormattedValueSuffix = "V";
            this.SetScpiCommand(m_yScaleDivIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:Y[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_yScaleDivIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:Y[:SCALe]:PDIVision"));
		
            // CDP Y per-division spans 0.0000001 to 2000.0 dB, on VIEW7 WINDow1. The F7 format
            // shows seven decimals, so the assigned Value 0.0001 renders as 0.0001000 and the
            // default 10.0 as 10.0000000.
            m_yScaleDivCDP.DefaultValue = (10.0);
            m_yScaleDivCDP.DisabledErrorMessage = "";
            m_yScaleDivCDP.EntryQuantizer = null;
            m_yScaleDivCDP.FormatString = ("{0:F7}");
            m_yScaleDivCDP.FormattedValue = ("1.0000000 ");
            m_yScaleDivCDP.MaxValue = (2000.0);
            m_yScaleDivCDP.MinValue = (0.0000001);
            m_yScaleDivCDP.Key = ("YScaleDivCDP");
            m_yScaleDivCDP.RpgTicksPerRevolution = 1;
            m_yScaleDivCDP.Value = (0.0001);
            // Seven fixed digits here match the F7 format string set above.
            m_yScaleDivCDP.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(7);
            m_yScaleDivCDP.DisplayName = ("Y Scale/Div");
            m_yScaleDivCDP.StepProvider = new ThreePPDStepProvider();
            m_yScaleDivCDP.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleDivCDP.FormattedValueSuffix = "dB";
            this.SetScpiCommand(m_yScaleDivCDP, (":DISPlay:RHO:BTS:VIEW7:WINDow1:TRACe:Y[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_yScaleDivCDP, (":DISPlay:RHO:VIEW7:WINDow1:TRACe:Y[:SCALe]:PDIVision"));

            // Mag Y reference level is symmetric, from -500.0 to 500.0 %, with default and value
            // 0.0.
            m_yScaleRefMag.DefaultValue = (0.0);
            m_yScaleRefMag.DisabledErrorMessage = "";
            m_yScaleRefMag.EntryQuantizer = null;
            m_yScaleRefMag.FormatString = ("{0:F2}");
            m_yScaleRefMag.FormattedValue = ("0.00");
            m_yScaleRefMag.MaxValue = (500.0);
            m_yScaleRefMag.MinValue = (-500.0);
            m_yScaleRefMag.Key = ("YScaleRefMag");
            m_yScaleRefMag.RpgTicksPerRevolution = 1;
            m_yScaleRefMag.Value = (0.0);
            m_yScaleRefMag.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleRefMag.DisplayName = ("Y Ref");
            m_yScaleRefMag.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefMag.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefMag.FormattedValueSuffix = "%";
            this.SetScpiCommand(m_yScaleRefMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_yScaleRefMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel"));
            // Phase Y reference spans ±36000.0°, which is ten times the 3600.0 upper limit of the
            // Phase per-division.
            m_yScaleRefPhase.DefaultValue = (0.0);
            m_yScaleRefPhase.DisabledErrorMessage = "";
            m_yScaleRefPhase.EntryQuantizer = null;
            m_yScaleRefPhase.FormatString = ("{0:F2}");
            m_yScaleRefPhase.FormattedValue = ("1.000 ");
            m_yScaleRefPhase.MaxValue = (36000.0);
            m_yScaleRefPhase.MinValue = (-36000.0);
            m_yScaleRefPhase.Key = ("YScaleRefPhase");
            m_yScaleRefPhase.RpgTicksPerRevolution = 1;
            m_yScaleRefPhase.Value = 0.0;
            m_yScaleRefPhase.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleRefPhase.DisplayName = ("Y Ref");
            m_yScaleRefPhase.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefPhase.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefPhase.FormattedValueSuffix = "°";
            this.SetScpiCommand(m_yScaleRefPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:Y[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_yScaleRefPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:Y[:SCALe]:RLEVel")); 
            // Evm Y reference uses the same ±500.0 % range as Mag, on VIEW5 WINDow3.
            m_yScaleRefEvm.DefaultValue = (0.0);
            m_yScaleRefEvm.DisabledErrorMessage = "";
            m_yScaleRefEvm.EntryQuantizer = null;
            m_yScaleRefEvm.FormatString = ("{0:F2}");
            m_yScaleRefEvm.FormattedValue = ("1.000 ");
            m_yScaleRefEvm.MaxValue = (500.0);
            m_yScaleRefEvm.MinValue = (-500.0);
            m_yScaleRefEvm.Key = ("YScaleRefEvm");
            m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            m_yScaleRefEvm.Value = 0.0;
            m_yScaleRefEvm.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleRefEvm.DisplayName = ("Y Ref");
            m_yScaleRefEvm.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefEvm.FormattedValueSuffix = "%";
            this.SetScpiCommand(m_yScaleRefEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:Y[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_yScaleRefEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:Y[:SCALe]:RLEVel")); 
            // ChipPower Y reference spans ±250.0 with the suffix dBm, while its per-division above
            // uses dB.
            m_yScaleRefChipPower.DefaultValue = (0.0);
            m_yScaleRefChipPower.DisabledErrorMessage = "";
            m_yScaleRefChipPower.EntryQuantizer = null;
            m_yScaleRefChipPower.FormatString = ("{0:F2}");
            m_yScaleRefChipPower.FormattedValue = ("0.00");
            m_yScaleRefChipPower.MaxValue = (250.0);
            m_yScaleRefChipPower.MinValue = (-250.0);
            m_yScaleRefChipPower.Key = ("YScaleRefChipPower");
            m_yScaleRefChipPower.RpgTicksPerRevolution = 1;
            m_yScaleRefChipPower.Value = m_yScaleRefChipPower.DefaultValue;
            m_yScaleRefChipPower.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleRefChipPower.DisplayName = ("Y Ref");
            m_yScaleRefChipPower.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefChipPower.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefChipPower.FormattedValueSuffix = "dBm";
            this.SetScpiCommand(m_yScaleRefChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:Y[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_yScaleRefChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:Y[:SCALe]:RLEVel"));
            // IQWF Y reference spans ±250.0 V, with Value copied from the default 0.0.
            m_yScaleRefIQWF.DefaultValue = (0.0);
            m_yScaleRefIQWF.DisabledErrorMessage = "";
            m_yScaleRefIQWF.EntryQuantizer = null;
            m_yScaleRefIQWF.FormatString = ("{0:A4}");
            m_yScaleRefIQWF.FormattedValue = ("0.00");
            m_yScaleRefIQWF.MaxValue = (250.0);
            m_yScaleRefIQWF.MinValue = (-250.0);
            m_yScaleRefIQWF.Key = ("YScaleRefIQWF");
            m_yScaleRefIQWF.RpgTicksPerRevolution = 1;
            m_yScaleRefIQWF.Value = m_yScaleRefIQWF.DefaultValue;
            m_yScaleRefIQWF.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleRefIQWF.DisplayName = ("Y Ref");
            m_yScaleRefIQWF.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefIQWF.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefIQWF.FormattedValueSuffix = "V";
            this.SetScpiCommand(m_yScaleRefIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:Y[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_yScaleRefIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:Y[:SCALe]:RLEVel"));
		
            // CDP Y reference has an asymmetric range, -250.0 to 2000.0 dB, whose top matches the
            // CDP per-division maximum. Its default is 0.0, while Value is assigned 0.001.
            m_yScaleRefCDP.DefaultValue = (0.0);
            m_yScaleRefCDP.DisabledErrorMessage = "";
            m_yScaleRefCDP.EntryQuantizer = null;
            m_yScaleRefCDP.FormatString = ("{0:F2}");
            m_yScaleRefCDP.FormattedValue = ("1.000 ");
            m_yScaleRefCDP.MaxValue = (2000.0);
            m_yScaleRefCDP.MinValue = (-250.0);
            m_yScaleRefCDP.Key = ("YScaleRefCDP");
            m_yScaleRefCDP.RpgTicksPerRevolution = 1;
            m_yScaleRefCDP.Value = 0.001;
            m_yScaleRefCDP.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            m_yScaleRefCDP.DisplayName = ("Y Ref");
            m_yScaleRefCDP.StepProvider = new ThreePPDStepProvider();
            m_yScaleRefCDP.RpgProvider = new ConstantStepProvider(0.01);
            m_yScaleRefCDP.FormattedValueSuffix = "dB";
            this.SetScpiCommand(m_yScaleRefCDP, (":DISPlay:RHO:BTS:VIEW7:WINDow1:TRACe:Y[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_yScaleRefCDP, (":DISPlay:RHO:VIEW7:WINDow1:TRACe:Y[:SCALe]:RLEVel"));

            // Y reference positions default to Center for Mag, Phase, ChipPower and IQWF. Evm
            // defaults to Bottom and CDP to Top, and each view sets both DefaultValue and Value to
            // the same member.
            m_yScaleRefPosMag.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosMag.DisabledErrorMessage = "";
            m_yScaleRefPosMag.FormatProvider = null;
            m_yScaleRefPosMag.Key = ("YScaleRefPosMag");
            m_yScaleRefPosMag.Value = YRefPosition.Center;
            m_yScaleRefPosMag.WrapAround = true;
            this.SetScpiCommand(m_yScaleRefPosMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_yScaleRefPosMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition"));
            m_yScaleRefPosPhase.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosPhase.DisabledErrorMessage = "";
            m_yScaleRefPosPhase.FormatProvider = null;
            m_yScaleRefPosPhase.Key = ("YScaleRefPosPhase");
            m_yScaleRefPosPhase.Value = YRefPosition.Center;
            m_yScaleRefPosPhase.WrapAround = true;
            this.SetScpiCommand(m_yScaleRefPosPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:Y[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_yScaleRefPosPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:Y[:SCALe]:RPOSition"));
            // Evm is the one view whose Y reference position defaults to Bottom.
            m_yScaleRefPosEvm.DefaultValue = YRefPosition.Bottom;
            m_yScaleRefPosEvm.DisabledErrorMessage = "";
            m_yScaleRefPosEvm.FormatProvider = null;
            m_yScaleRefPosEvm.Key = ("YScaleRefPosEvm");
            m_yScaleRefPosEvm.Value = YRefPosition.Bottom;
            m_yScaleRefPosEvm.WrapAround = true;
            this.SetScpiCommand(m_yScaleRefPosEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:Y[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_yScaleRefPosEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:Y[:SCALe]:RPOSition"));
            m_yScaleRefPosChipPower.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosChipPower.DisabledErrorMessage = "";
            m_yScaleRefPosChipPower.FormatProvider = null;
            m_yScaleRefPosChipPower.Key = ("YScaleRefPosChipPower");
            m_yScaleRefPosChipPower.Value = YRefPosition.Center;
            m_yScaleRefPosChipPower.WrapAround = true;
            this.SetScpiCommand(m_yScaleRefPosChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:Y[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_yScaleRefPosChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:Y[:SCALe]:RPOSition"));
            m_yScaleRefPosIQWF.DefaultValue = YRefPosition.Center;
            m_yScaleRefPosIQWF.DisabledErrorMessage = "";
            m_yScaleRefPosIQWF.FormatProvider = null;
            m_yScaleRefPosIQWF.Key = ("YScaleRefPosIQWF");
            m_yScaleRefPosIQWF.Value = YRefPosition.Center;
            m_yScaleRefPosIQWF.WrapAround = true;
            this.SetScpiCommand(m_yScaleRefPosIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:Y[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_yScaleRefPosIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:Y[:SCALe]:RPOSition"));
            // CDP's Y reference position defaults to Top, the member given Order 0 in
            // InitializeArray.
            m_yScaleRefPosCDP.DefaultValue = YRefPosition.Top;
            m_yScaleRefPosCDP.DisabledErrorMessage = "";
            m_yScaleRefPosCDP.FormatProvider = null;
            m_yScaleRefPosCDP.Key = ("YScaleRefPosCDP");
            m_yScaleRefPosCDP.Value = YRefPosition.Top;
            m_yScaleRefPosCDP.WrapAround = true;

            // Y coupling defaults to true for Mag, Phase, Evm, ChipPower and IQWF. Each flag gets
            // a COUPle path for its view window.
            m_yScaleAutoMag.DefaultValue = true;
            m_yScaleAutoMag.DisabledErrorMessage = "";
            m_yScaleAutoMag.FormatProvider = null;
            m_yScaleAutoMag.FormattedValue = ("Off");
            m_yScaleAutoMag.Key = ("YScaleAutoMag");
            m_yScaleAutoMag.Value = true;
            m_yScaleAutoMag.WrapAround = true;
            this.SetScpiCommand(m_yScaleAutoMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_yScaleAutoMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle"));
            m_yScaleAutoPhase.DefaultValue = true;
            m_yScaleAutoPhase.DisabledErrorMessage = "";
            m_yScaleAutoPhase.FormatProvider = null;
            m_yScaleAutoPhase.FormattedValue = ("Off");
            m_yScaleAutoPhase.Key = ("YScaleAutoPhase");
            m_yScaleAutoPhase.Value = true;
            m_yScaleAutoPhase.WrapAround = true;
            this.SetScpiCommand(m_yScaleAutoPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:Y[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_yScaleAutoPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:Y[:SCALe]:COUPle"));
            m_yScaleAutoEvm.DefaultValue = true;
            m_yScaleAutoEvm.DisabledErrorMessage = "";
            m_yScaleAutoEvm.FormatProvider = null;
            m_yScaleAutoEvm.FormattedValue = ("Off");
            m_yScaleAutoEvm.Key = ("YScaleAutoEvm");
            m_yScaleAutoEvm.Value = true;
            m_yScaleAutoEvm.WrapAround = true;
            this.SetScpiCommand(m_yScaleAutoEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:Y[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_yScaleAutoEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:Y[:SCALe]:COUPle"));
            m_yScaleAutoChipPower.DefaultValue = true;
            m_yScaleAutoChipPower.DisabledErrorMessage = "";
            m_yScaleAutoChipPower.FormatProvider = null;
            m_yScaleAutoChipPower.FormattedValue = ("Off");
            m_yScaleAutoChipPower.Key = ("YScaleAutoChipPower");
            // For ChipPower and IQWF, Value copies DefaultValue instead of taking a literal. Since
            // the default was just set to true, the result is the same.
            m_yScaleAutoChipPower.Value = m_yScaleAutoChipPower.DefaultValue;
            m_yScaleAutoChipPower.WrapAround = true;
            this.SetScpiCommand(m_yScaleAutoChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:Y[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_yScaleAutoChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:Y[:SCALe]:COUPle"));
            m_yScaleAutoIQWF.DefaultValue = true;
            m_yScaleAutoIQWF.DisabledErrorMessage = "";
            m_yScaleAutoIQWF.FormatProvider = null;
            m_yScaleAutoIQWF.FormattedValue = ("Off");
            m_yScaleAutoIQWF.Key = ("YScaleAutoIQWF");
            m_yScaleAutoIQWF.Value = m_yScaleAutoIQWF.DefaultValue;
            m_yScaleAutoIQWF.WrapAround = true;
            this.SetScpiCommand(m_yScaleAutoIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:Y[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_yScaleAutoIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:Y[:SCALe]:COUPle"));
		
            // CDP is the one Y coupling flag that defaults to false. DefaultValue is set before
            // Value, so the copied Value is also false, which overrides the true default of the
            // m_yScaleAuto array for this element.
            m_yScaleAutoCDP.DisabledErrorMessage = "";
            m_yScaleAutoCDP.FormatProvider = null;
            m_yScaleAutoCDP.FormattedValue = ("Off");
            m_yScaleAutoCDP.Key = ("YScaleAutoCDP");
            m_yScaleAutoCDP.DefaultValue = false;
            m_yScaleAutoCDP.Value = m_yScaleAutoCDP.DefaultValue;
            m_yScaleAutoCDP.WrapAround = true;
            this.SetScpiCommand(m_yScaleAutoCDP, (":DISPlay:RHO:BTS:VIEW7:WINDow1:TRACe:Y[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_yScaleAutoCDP, (":DISPlay:RHO:VIEW7:WINDow1:TRACe:Y[:SCALe]:COUPle"));


            // Each of the six changeable flags gets default true, a Value copied from that
            // default, and WrapAround. Its key is YScaleAutoChangeable followed by the view name.
            m_yScaleAutoChangeableMag.DisabledErrorMessage = "";
            m_yScaleAutoChangeableMag.FormatProvider = null;
            m_yScaleAutoChangeableMag.FormattedValue = ("Off");
            m_yScaleAutoChangeableMag.DefaultValue = true;
            m_yScaleAutoChangeableMag.Value = m_yScaleAutoChangeableMag.DefaultValue;
            m_yScaleAutoChangeableMag.WrapAround = true;
            m_yScaleAutoChangeableMag.Key = ("YScaleAutoChangeableMag");
            m_yScaleAutoChangeablePhase.DisabledErrorMessage = "";
            m_yScaleAutoChangeablePhase.FormatProvider = null;
            m_yScaleAutoChangeablePhase.FormattedValue = ("Off");
            m_yScaleAutoChangeablePhase.DefaultValue = true;
            m_yScaleAutoChangeablePhase.Value = m_yScaleAutoChangeablePhase.DefaultValue;
            m_yScaleAutoChangeablePhase.WrapAround = true;
            m_yScaleAutoChangeablePhase.Key = ("YScaleAutoChangeablePhase");
            m_yScaleAutoChangeableChipPower.DisabledErrorMessage = "";
            m_yScaleAutoChangeableChipPower.FormatProvider = null;
            m_yScaleAutoChangeableChipPower.FormattedValue = ("Off");
            m_yScaleAutoChangeableChipPower.DefaultValue = true;
            m_yScaleAutoChangeableChipPower.Value = m_yScaleAutoChangeableChipPower.DefaultValue;
            m_yScaleAutoChangeableChipPower.WrapAround = true;
            m_yScaleAutoChangeableChipPower.Key = ("YScaleAutoChangeableChipPower");
            m_yScaleAutoChangeableCDP.DisabledErrorMessage = "";
            m_yScaleAutoChangeableCDP.FormatProvider = null;
            m_yScaleAutoChangeableCDP.FormattedValue = ("Off");
            m_yScaleAutoChangeableCDP.DefaultValue = true;
            m_yScaleAutoChangeableCDP.Value = m_yScaleAutoChangeableCDP.DefaultValue;
            m_yScaleAutoChangeableCDP.WrapAround = true;
            m_yScaleAutoChangeableCDP.Key = ("YScaleAutoChangeableCDP");
            m_yScaleAutoChangeableEvm.DisabledErrorMessage = "";
            m_yScaleAutoChangeableEvm.FormatProvider = null;
            m_yScaleAutoChangeableEvm.FormattedValue = ("Off");
            m_yScaleAutoChangeableEvm.DefaultValue = true;
            m_yScaleAutoChangeableEvm.Value = m_yScaleAutoChangeableEvm.DefaultValue;
            m_yScaleAutoChangeableEvm.WrapAround = true;
            m_yScaleAutoChangeableEvm.Key = ("YScaleAutoChangeableEvm");
            m_yScaleAutoChangeableIQWF.DisabledErrorMessage = "";
            m_yScaleAutoChangeableIQWF.FormatProvider = null;
            m_yScaleAutoChangeableIQWF.FormattedValue = ("Off");
            m_yScaleAutoChangeableIQWF.DefaultValue = true;
            m_yScaleAutoChangeableIQWF.Value = m_yScaleAutoChangeableIQWF.DefaultValue;
            m_yScaleAutoChangeableIQWF.WrapAround = true;
            m_yScaleAutoChangeableIQWF.Key = ("YScaleAutoChangeableIQWF");

            // Mag X per-division defaults to 204.7 chips, within 1.0 to 5,000,000.0. F4 renders
            // the default as 204.7000. The RPG steps by 10 chips, so one step moves 204.7 to
            // 214.7.
            m_xScaleDivMag.DefaultValue = (204.7);
            m_xScaleDivMag.DisabledErrorMessage = "";
            m_xScaleDivMag.EntryQuantizer = null;
            m_xScaleDivMag.FormatString = ("{0:F4}");
            m_xScaleDivMag.FormattedValue = ("1.000");
            m_xScaleDivMag.MaxValue = (5000000.0);
            m_xScaleDivMag.MinValue = (1.0);
            m_xScaleDivMag.Key = ("XScaleDivMag");
            m_xScaleDivMag.RpgTicksPerRevolution = 1;
            m_xScaleDivMag.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivMag.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivMag.Value = m_xScaleDivMag.DefaultValue;
            m_xScaleDivMag.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleDivMag.DisplayName = ("X Scale/Div");
            m_xScaleDivMag.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleDivMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_xScaleDivMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision")); 
            // Phase, Evm, ChipPower and IQWF repeat the Mag X per-division settings: default
            // 204.7, the same range, format, providers and accuracy. Only the key and the SCPI
            // view window differ.
            m_xScaleDivPhase.DefaultValue = (204.7);
            m_xScaleDivPhase.DisabledErrorMessage = "";
            m_xScaleDivPhase.EntryQuantizer = null;
            m_xScaleDivPhase.FormatString = ("{0:F4}");
            m_xScaleDivPhase.FormattedValue = ("1.000");
            m_xScaleDivPhase.MaxValue = (5000000.0);
            m_xScaleDivPhase.MinValue = (1.0);
            m_xScaleDivPhase.Key = ("XScaleDivPhase");
            m_xScaleDivPhase.RpgTicksPerRevolution = 1;
            m_xScaleDivPhase.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivPhase.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivPhase.Value = m_xScaleDivPhase.DefaultValue;
            m_xScaleDivPhase.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleDivPhase.DisplayName = ("X Scale/Div");
            m_xScaleDivPhase.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleDivPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:X[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_xScaleDivPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:X[:SCALe]:PDIVision")); 
            m_xScaleDivEvm.DefaultValue = (204.7);
            m_xScaleDivEvm.DisabledErrorMessage = "";
            m_xScaleDivEvm.EntryQuantizer = null;
            m_xScaleDivEvm.FormatString = ("{0:F4}");
            m_xScaleDivEvm.FormattedValue = ("1.000");
            m_xScaleDivEvm.MaxValue = (5000000.0);
            m_xScaleDivEvm.MinValue = (1.0);
            m_xScaleDivEvm.Key = ("XScaleDivEvm");
            m_xScaleDivEvm.RpgTicksPerRevolution = 1;
            m_xScaleDivEvm.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivEvm.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivEvm.Value = m_xScaleDivEvm.DefaultValue;
            m_xScaleDivEvm.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleDivEvm.DisplayName = ("X Scale/Div");
            m_xScaleDivEvm.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleDivEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:X[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_xScaleDivEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:X[:SCALe]:PDIVision")); 
            m_xScaleDivChipPower.DefaultValue = (204.7);
            m_xScaleDivChipPower.DisabledErrorMessage = "";
            m_xScaleDivChipPower.EntryQuantizer = null;
            m_xScaleDivChipPower.FormatString = ("{0:F4}");
            m_xScaleDivChipPower.FormattedValue = ("1.000");
            m_xScaleDivChipPower.MaxValue = (5000000.0);
            m_xScaleDivChipPower.MinValue = (1.0);
            m_xScaleDivChipPower.Key = ("XScaleDivChipPower");
            m_xScaleDivChipPower.RpgTicksPerRevolution = 1;
            m_xScaleDivChipPower.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivChipPower.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivChipPower.Value = m_xScaleDivChipPower.DefaultValue;
            m_xScaleDivChipPower.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleDivChipPower.DisplayName = ("X Scale/Div");
            m_xScaleDivChipPower.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleDivChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:X[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_xScaleDivChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:X[:SCALe]:PDIVision"));
            m_xScaleDivIQWF.DefaultValue = (204.7);
            m_xScaleDivIQWF.DisabledErrorMessage = "";
            m_xScaleDivIQWF.EntryQuantizer = null;
            m_xScaleDivIQWF.FormatString = ("{0:F4}");
            m_xScaleDivIQWF.FormattedValue = ("1.000");
            m_xScaleDivIQWF.MaxValue = (5000000.0);
            m_xScaleDivIQWF.MinValue = (1.0);
            m_xScaleDivIQWF.Key = ("XScaleDivIQWF");
            m_xScaleDivIQWF.RpgTicksPerRevolution = 1;
            m_xScaleDivIQWF.StepProvider = new ThreePPDStepProvider();
            m_xScaleDivIQWF.RpgProvider = new ConstantStepProvider(10);
            m_xScaleDivIQWF.Value = m_xScaleDivIQWF.DefaultValue;
            m_xScaleDivIQWF.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleDivIQWF.DisplayName = ("X Scale/Div");
            m_xScaleDivIQWF.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleDivIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:X[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_xScaleDivIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:X[:SCALe]:PDIVision"));

            // CDP X per-division is an integer from 16 to 128 with default 32, shown by {0:D} as
            // 32. The step provider moves by 5 (32 to 37), the RPG by 1, and no Accuracy is set
            // for it.
            m_xScaleDivCDP.DefaultValue = (32);
            m_xScaleDivCDP.DisabledErrorMessage = "";
            m_xScaleDivCDP.EntryQuantizer = null;
            m_xScaleDivCDP.FormatString = ("{0:D}");
            m_xScaleDivCDP.FormattedValue = ("1");
            m_xScaleDivCDP.MaxValue = (128);
            m_xScaleDivCDP.MinValue = (16);
            m_xScaleDivCDP.Key = ("XScaleDivCDP");
            m_xScaleDivCDP.RpgTicksPerRevolution = 1;
            m_xScaleDivCDP.StepProvider = new ConstantStepProvider(5);
            m_xScaleDivCDP.RpgProvider = new ConstantStepProvider(1);
            m_xScaleDivCDP.Value = m_xScaleDivCDP.DefaultValue;
            m_xScaleDivCDP.DisplayName = ("X Scale/Div");
            m_xScaleDivCDP.FormattedValueSuffix = "";
            this.SetScpiCommand(m_xScaleDivCDP, (":DISPlay:RHO:BTS:VIEW7:WINDow1:TRACe:X[:SCALe]:PDIVision"));
            this.SetScpiCommandAlias(m_xScaleDivCDP, (":DISPlay:RHO:VIEW7:WINDow1:TRACe:X[:SCALe]:PDIVision"));

            // Mag X reference spans ±5,000,000.0 chips, with default and value 0.0 and an RPG step
            // of 10 chips.
            m_xScaleRefMag.DefaultValue = (0.0);
            m_xScaleRefMag.DisabledErrorMessage = "";
            m_xScaleRefMag.EntryQuantizer = null;
            m_xScaleRefMag.FormatString = ("{0:F4}");
            m_xScaleRefMag.FormattedValue = ("0.000");
            m_xScaleRefMag.MaxValue = (5000000.0);
            m_xScaleRefMag.MinValue = (-5000000.0);
            m_xScaleRefMag.Key = ("XScaleRefMag");
            m_xScaleRefMag.RpgTicksPerRevolution = 1;
            m_xScaleRefMag.Value = (0.0);
            m_xScaleRefMag.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleRefMag.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefMag.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefMag.DisplayName = ("X Ref");
            m_xScaleRefMag.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleRefMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_xScaleRefMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel"));
            // Phase, Evm, ChipPower and IQWF take the same X reference range, format, accuracy and
            // providers as Mag, each on its own view window.
            m_xScaleRefPhase.DefaultValue = (0.0);
            m_xScaleRefPhase.DisabledErrorMessage = "";
            m_xScaleRefPhase.EntryQuantizer = null;
            m_xScaleRefPhase.FormatString = ("{0:F4}");
            m_xScaleRefPhase.FormattedValue = ("1.000");
            m_xScaleRefPhase.MaxValue = (5000000.0);
            m_xScaleRefPhase.MinValue = (-5000000.0);
            m_xScaleRefPhase.Key = ("XScaleRefPhase");
            m_xScaleRefPhase.RpgTicksPerRevolution = 1;
            m_xScaleRefPhase.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefPhase.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefPhase.Value = 0.0;
            m_xScaleRefPhase.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleRefPhase.DisplayName = ("X Ref");
            m_xScaleRefPhase.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleRefPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:X[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_xScaleRefPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:X[:SCALe]:RLEVel")); 
            m_xScaleRefEvm.DefaultValue = (0.0);
            m_xScaleRefEvm.DisabledErrorMessage = "";
            m_xScaleRefEvm.EntryQuantizer = null;
            m_xScaleRefEvm.FormatString = ("{0:F4}");
            m_xScaleRefEvm.FormattedValue = ("1.000");
            m_xScaleRefEvm.MaxValue = (5000000.0);
            m_xScaleRefEvm.MinValue = (-5000000.0);
            m_xScaleRefEvm.Key = ("XScaleRefEvm");
            m_xScaleRefEvm.RpgTicksPerRevolution = 1;
            m_xScaleRefEvm.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefEvm.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefEvm.Value = 0.0;
            m_xScaleRefEvm.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleRefEvm.DisplayName = ("X Ref");
            m_xScaleRefEvm.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleRefEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:X[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_xScaleRefEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:X[:SCALe]:RLEVel")); 
            m_xScaleRefChipPower.DefaultValue = (0.0);
            m_xScaleRefChipPower.DisabledErrorMessage = "";
            m_xScaleRefChipPower.EntryQuantizer = null;
            m_xScaleRefChipPower.FormatString = ("{0:F4}");
            m_xScaleRefChipPower.FormattedValue = ("0.000");
            m_xScaleRefChipPower.MaxValue = (5000000.0);
            m_xScaleRefChipPower.MinValue = (-5000000.0);
            m_xScaleRefChipPower.Key = ("XScaleRefChipPower");
            m_xScaleRefChipPower.RpgTicksPerRevolution = 1;
            m_xScaleRefChipPower.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefChipPower.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefChipPower.Value = 0.0;
            m_xScaleRefChipPower.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleRefChipPower.DisplayName = ("X Ref");
            m_xScaleRefChipPower.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleRefChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:X[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_xScaleRefChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:X[:SCALe]:RLEVel"));
            m_xScaleRefIQWF.DefaultValue = (0.0);
            m_xScaleRefIQWF.DisabledErrorMessage = "";
            m_xScaleRefIQWF.EntryQuantizer = null;
            m_xScaleRefIQWF.FormatString = ("{0:F4}");
            m_xScaleRefIQWF.FormattedValue = ("0.000");
            m_xScaleRefIQWF.MaxValue = (5000000.0);
            m_xScaleRefIQWF.MinValue = (-5000000.0);
            m_xScaleRefIQWF.Key = ("XScaleRefIQWF");
            m_xScaleRefIQWF.RpgTicksPerRevolution = 1;
            m_xScaleRefIQWF.Value = 0.0;
            m_xScaleRefIQWF.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(4);
            m_xScaleRefIQWF.StepProvider = new ThreePPDStepProvider();
            m_xScaleRefIQWF.RpgProvider = new ConstantStepProvider(10);
            m_xScaleRefIQWF.DisplayName = ("X Ref");
            m_xScaleRefIQWF.FormattedValueSuffix = "chips";
            this.SetScpiCommand(m_xScaleRefIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:X[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_xScaleRefIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:X[:SCALe]:RLEVel"));

            // CDP X reference is an integer from 0 to 112 with default 0. It steps by 5 with the
            // step provider and by 1 with the RPG, like the CDP per-division.
            m_xScaleRefCDP.DefaultValue = (0);
            m_xScaleRefCDP.DisabledErrorMessage = "";
            m_xScaleRefCDP.EntryQuantizer = null;
            m_xScaleRefCDP.FormatString = ("{0:D}");
            m_xScaleRefCDP.FormattedValue = ("1");
            m_xScaleRefCDP.MaxValue = (112);
            m_xScaleRefCDP.MinValue = (0);
            m_xScaleRefCDP.Key = ("XScaleRefCDP");
            m_xScaleRefCDP.RpgTicksPerRevolution = 1;
            m_xScaleRefCDP.StepProvider = new ConstantStepProvider(5);
            m_xScaleRefCDP.RpgProvider = new ConstantStepProvider(1);
            m_xScaleRefCDP.Value = 0;
            m_xScaleRefCDP.DisplayName = ("X Ref");
            m_xScaleRefCDP.FormattedValueSuffix = "";
            this.SetScpiCommand(m_xScaleRefCDP, (":DISPlay:RHO:BTS:VIEW7:WINDow1:TRACe:X[:SCALe]:RLEVel"));
            this.SetScpiCommandAlias(m_xScaleRefCDP, (":DISPlay:RHO:VIEW7:WINDow1:TRACe:X[:SCALe]:RLEVel"));

            // X reference positions default to Left for all six views, including CDP. Left is
            // Order 0 in InitializeArray.
            m_xScaleRefPosMag.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosMag.DisabledErrorMessage = "";
            m_xScaleRefPosMag.FormatProvider = null;
            m_xScaleRefPosMag.Key = ("XScaleRefPosMag");
            m_xScaleRefPosMag.Value = XRefPosition.Left;
            m_xScaleRefPosMag.WrapAround = true;
            this.SetScpiCommand(m_xScaleRefPosMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_xScaleRefPosMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition"));
            m_xScaleRefPosPhase.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosPhase.DisabledErrorMessage = "";
            m_xScaleRefPosPhase.FormatProvider = null;
            m_xScaleRefPosPhase.Key = ("XScaleRefPosPhase");
            m_xScaleRefPosPhase.Value = XRefPosition.Left;
            m_xScaleRefPosPhase.WrapAround = true;
            this.SetScpiCommand(m_xScaleRefPosPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:X[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_xScaleRefPosPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:X[:SCALe]:RPOSition"));
            m_xScaleRefPosEvm.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosEvm.DisabledErrorMessage = "";
            m_xScaleRefPosEvm.FormatProvider = null;
            m_xScaleRefPosEvm.Key = ("XScaleRefPosEvm");
            m_xScaleRefPosEvm.Value = XRefPosition.Left;
            m_xScaleRefPosEvm.WrapAround = true;
            this.SetScpiCommand(m_xScaleRefPosEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:X[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_xScaleRefPosEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:X[:SCALe]:RPOSition"));
            m_xScaleRefPosChipPower.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosChipPower.DisabledErrorMessage = "";
            m_xScaleRefPosChipPower.FormatProvider = null;
            m_xScaleRefPosChipPower.Key = ("XScaleRefPosChipPower");
            m_xScaleRefPosChipPower.Value = XRefPosition.Left;
            m_xScaleRefPosChipPower.WrapAround = true;
            this.SetScpiCommand(m_xScaleRefPosChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:X[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_xScaleRefPosChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:X[:SCALe]:RPOSition"));
            m_xScaleRefPosIQWF.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosIQWF.DisabledErrorMessage = "";
            m_xScaleRefPosIQWF.FormatProvider = null;
            m_xScaleRefPosIQWF.Key = ("XScaleRefPosIQWF");
            m_xScaleRefPosIQWF.Value = XRefPosition.Left;
            m_xScaleRefPosIQWF.WrapAround = true;
            this.SetScpiCommand(m_xScaleRefPosIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:X[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_xScaleRefPosIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:X[:SCALe]:RPOSition"));
            m_xScaleRefPosCDP.DefaultValue = XRefPosition.Left;
            m_xScaleRefPosCDP.DisabledErrorMessage = "";
            m_xScaleRefPosCDP.FormatProvider = null;
            m_xScaleRefPosCDP.Key = ("XScaleRefPosCDP");
            m_xScaleRefPosCDP.Value = XRefPosition.Left;
            m_xScaleRefPosCDP.WrapAround = true;
            // Unlike the CDP Y reference position, the CDP X reference position is given a VIEW7
            // WINDow1 SCPI path and alias here.
            this.SetScpiCommand(m_xScaleRefPosCDP, (":DISPlay:RHO:BTS:VIEW7:WINDow1:TRACe:X[:SCALe]:RPOSition"));
            this.SetScpiCommandAlias(m_xScaleRefPosCDP, (":DISPlay:RHO:VIEW7:WINDow1:TRACe:X[:SCALe]:RPOSition"));
            // X coupling flags set Value before DefaultValue. Both are true, so the order does not
            // change the result, and all five bound X views start coupled.
            m_xScaleAutoMag.DisabledErrorMessage = "";
            m_xScaleAutoMag.FormatProvider = null;
            m_xScaleAutoMag.FormattedValue = ("Off");
            m_xScaleAutoMag.Key = ("XScaleAutoMag");
            m_xScaleAutoMag.Value = true;
            m_xScaleAutoMag.WrapAround = true;
            m_xScaleAutoMag.DefaultValue = true;
            this.SetScpiCommand(m_xScaleAutoMag, (":DISPlay:RHO:BTS:VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_xScaleAutoMag, (":DISPlay:RHO:VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle"));
            m_xScaleAutoPhase.DisabledErrorMessage = "";
            m_xScaleAutoPhase.FormatProvider = null;
            m_xScaleAutoPhase.FormattedValue = ("Off");
            m_xScaleAutoPhase.Key = ("XScaleAutoPhase");
            m_xScaleAutoPhase.Value = true;
            m_xScaleAutoPhase.WrapAround = true;
            m_xScaleAutoPhase.DefaultValue = true;
            this.SetScpiCommand(m_xScaleAutoPhase, (":DISPlay:RHO:BTS:VIEW5:WINDow2:TRACe:X[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_xScaleAutoPhase, (":DISPlay:RHO:VIEW5:WINDow2:TRACe:X[:SCALe]:COUPle"));
            m_xScaleAutoEvm.DisabledErrorMessage = "";
            m_xScaleAutoEvm.FormatProvider = null;
            m_xScaleAutoEvm.FormattedValue = ("Off");
            m_xScaleAutoEvm.Key = ("XScaleAutoEvm");
            m_xScaleAutoEvm.Value = true;
            m_xScaleAutoEvm.WrapAround = true;
            m_xScaleAutoEvm.DefaultValue = true;
            this.SetScpiCommand(m_xScaleAutoEvm, (":DISPlay:RHO:BTS:VIEW5:WINDow3:TRACe:X[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_xScaleAutoEvm, (":DISPlay:RHO:VIEW5:WINDow3:TRACe:X[:SCALe]:COUPle"));
            m_xScaleAutoChipPower.DisabledErrorMessage = "";
            m_xScaleAutoChipPower.FormatProvider = null;
            m_xScaleAutoChipPower.FormattedValue = ("Off");
            m_xScaleAutoChipPower.Key = ("XScaleAutoChipPower");
            m_xScaleAutoChipPower.Value = true;
            m_xScaleAutoChipPower.WrapAround = true;
            m_xScaleAutoChipPower.DefaultValue = true;
            this.SetScpiCommand(m_xScaleAutoChipPower, (":DISPlay:RHO:BTS:VIEW6:WINDow2:TRACe:X[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_xScaleAutoChipPower, (":DISPlay:RHO:VIEW6:WINDow2:TRACe:X[:SCALe]:COUPle"));
            m_xScaleAutoIQWF.DisabledErrorMessage = "";
            m_xScaleAutoIQWF.FormatProvider = null;
            m_xScaleAutoIQWF.FormattedValue = ("Off");
            m_xScaleAutoIQWF.Key = ("XScaleAutoIQWF");
            m_xScaleAutoIQWF.Value = true;
            m_xScaleAutoIQWF.WrapAround = true;
            m_xScaleAutoIQWF.DefaultValue = true;
            this.SetScpiCommand(m_xScaleAutoIQWF, (":DISPlay:RHO:BTS:VIEW6:WINDow1:TRACe:X[:SCALe]:COUPle"));
            this.SetScpiCommandAlias(m_xScaleAutoIQWF, (":DISPlay:RHO:VIEW6:WINDow1:TRACe:X[:SCALe]:COUPle"));

            // The key contains a space, "X Delta". Value is copied after DefaultValue is set, so
            // both are 1.0.
            m_XDelta.Key = ("X Delta");
            m_XDelta.DefaultValue = (1.0);
            m_XDelta.Value = m_XDelta.DefaultValue;

            // The key joins the NameStringDisplay code-span prefix with the start-code name. The
            // stop and expand keys below are built the same way.
            m_codeSpanStartCodeNumber.Key = (NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber);
            m_codeSpanStartCodeNumber.DisplayName = ("Start");
            m_codeSpanStartCodeNumber.FormatString = ("{0:D}");
            // The start and stop ranges are set independently. With the defaults 0 and 511, the
            // span covers all 512 codes from 0 through 511.
            m_codeSpanStartCodeNumber.MaxValue = (448);
            m_codeSpanStartCodeNumber.MinValue = (0);
            m_codeSpanStartCodeNumber.DefaultValue = (0);
            m_codeSpanStartCodeNumber.Value = (0);
            m_codeSpanStopCodeNumber.Key = (NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber);
            m_codeSpanStopCodeNumber.DisplayName = ("Stop");
            m_codeSpanStopCodeNumber.FormatString = ("{0:D}");
            m_codeSpanStopCodeNumber.MaxValue = (511);
            m_codeSpanStopCodeNumber.MinValue = (15);
            m_codeSpanStopCodeNumber.DefaultValue = (511);
            m_codeSpanStopCodeNumber.Value = (511);
            // The expand flag starts false, with WrapAround set like the other boolean parameters.
            m_codeSpanExpand.DisabledErrorMessage = "";
            m_codeSpanExpand.FormatProvider = null;
            m_codeSpanExpand.FormattedValue = ("Off");
            m_codeSpanExpand.Key = (NameStringDisplay.CodeSpan + NameStringDisplay.Expand);
            m_codeSpanExpand.Value = false;
            m_codeSpanExpand.WrapAround = true;
            m_codeSpanExpand.DefaultValue = false;
            // Only a key and an initial false value are given to the dirty flag.
            m_DirtyFlag.Key = ("DirtyFlag");
            m_DirtyFlag.Value = false;
        }

        /// <summary>
        /// Creates the nine parameter arrays and sets the bounds, keys, size six and StateData
        /// save-recall type on each. It also fixes the member order of the two enum arrays. The
        /// constructor depends on it running before any element is read.
        /// </summary>
        void InitializeArray()
        {
            // Nine arrays in total: five for the Y axis, including the changeable flags, and four
            // for the X axis.
            m_yScaleDiv = new DoubleParameterArray();
            m_yScaleRef = new DoubleParameterArray();
            m_yScaleRefPos = new EnumParameterArray();
            m_yScaleAuto = new BooleanParameterArray();
            m_yScaleAutoChangeable = new BooleanParameterArray();
            m_xScaleDiv = new DoubleParameterArray();
            m_xScaleRef = new DoubleParameterArray();
            m_xScaleRefPos = new EnumParameterArray();
            m_xScaleAuto = new BooleanParameterArray();

            // Each double array gets the ±9.9e37 class bounds. Narrower ranges are applied per
            // element later in Initialize.
            m_yScaleDiv.MaximumValue = (DoubleParameterMax);
            m_yScaleDiv.MinimumValue = (DoubleParameterMin);
            m_yScaleDiv.Key = ("YScaleDiv");
            // Size 6 makes indexes 0 to 5 available for the constructor's element bindings.
            m_yScaleDiv.Size = 6;
            // StateData is assigned to every array here. The standalone parameters created in the
            // constructor are not given a save-recall type in this class.
            m_yScaleDiv.SaveRecallType = SaveRecallType.StateData;
            m_yScaleRef.MaximumValue = (DoubleParameterMax);
            m_yScaleRef.MinimumValue = (DoubleParameterMin);
            m_yScaleRef.Key = ("YScaleRef");
            m_yScaleRef.Size = 6;
            m_yScaleRef.SaveRecallType = SaveRecallType.StateData;
            // This replaces the EnumParameterArray created a few lines above with one built by the
            // generic YRefPosition helper, passing Center and true. Size and key are then set on
            // the new array.
            m_yScaleRefPos = EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Center,true);
            m_yScaleRefPos.Key = ("YScaleRefPos");
            m_yScaleRefPos.Size = 6;
            m_yScaleRefPos.SaveRecallType = SaveRecallType.StateData;
            // The loop runs after Size is set, so it visits all six elements. On each it orders
            // the members Top 0, Center 1, Bottom 2.
            for (int i = 0; i < m_yScaleRefPos.Size; i++)
            {
                m_yScaleRefPos[i].Members[YRefPosition.Top].Order = 0;
                m_yScaleRefPos[i].Members[YRefPosition.Center].Order = 1;
                m_yScaleRefPos[i].Members[YRefPosition.Bottom].Order = 2;
            }
            // The array-level default for Y coupling is true. Initialize later sets the CDP
            // element's own default to false.
            m_yScaleAuto.DefaultValue = (true);
            m_yScaleAuto.Key = ("YScaleAuto");
            m_yScaleAuto.Size = 6;
            m_yScaleAuto.SaveRecallType = SaveRecallType.StateData;
            // The changeable-flag array is sized and typed like the others, with an array-level
            // default of true.
            m_yScaleAutoChangeable.DefaultValue = (true);
            m_yScaleAutoChangeable.Size = 6;
            m_yScaleAutoChangeable.SaveRecallType = SaveRecallType.StateData;
            // The X double arrays get the same bounds, size and save-recall type as the Y ones.
            // Only slots 0 to 4 of each are bound in the constructor.
            m_xScaleDiv.MaximumValue = (DoubleParameterMax);
            m_xScaleDiv.MinimumValue = (DoubleParameterMin);
            m_xScaleDiv.Key = ("XScaleDiv");
            m_xScaleDiv.Size = 6;
            m_xScaleDiv.SaveRecallType = SaveRecallType.StateData;
            m_xScaleRef.MaximumValue = (DoubleParameterMax);
            m_xScaleRef.MinimumValue = (DoubleParameterMin);
            m_xScaleRef.Key = ("XScaleRef");
            m_xScaleRef.Size = 6;
            m_xScaleRef.SaveRecallType = SaveRecallType.StateData;
            // This also replaces the instance created above, this time with the generic
            // XRefPosition helper, passing Left and true.
            m_xScaleRefPos = EnumParameterArray<XRefPosition>.EasyCreateEnumParameterArray(XRefPosition.Left, true);
            m_xScaleRefPos.Key = ("XScaleRefPos");
            m_xScaleRefPos.Size = 6;
            m_xScaleRefPos.SaveRecallType = SaveRecallType.StateData;
            // For each of the six elements, the X reference positions are ordered Left 0, Center
            // 1, Right 2.
            for (int i = 0; i < m_xScaleRefPos.Size; i++)
            {
                m_xScaleRefPos[i].Members[XRefPosition.Left].Order = 0;
                m_xScaleRefPos[i].Members[XRefPosition.Center].Order = 1;
                m_xScaleRefPos[i].Members[XRefPosition.Right].Order = 2;
            }
            // The array-level default for X coupling is true, matching the value Initialize gives
            // each bound element.
            m_xScaleAuto.DefaultValue = (true);
            m_xScaleAuto.Key = ("XScaleAuto");
            m_xScaleAuto.Size = 6;
            m_xScaleAuto.SaveRecallType = SaveRecallType.StateData;
        }
        
        void SetScpiCommands(string scpiName)
        {
		
		}
    }

}
