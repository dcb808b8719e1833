/*
 * Defines the display settings for the measurement and binds each one to a SCPI path under the
 * :DISPlay:PFERror root. The settings are the selected view and its number, the X/Y scale
 * parameters for three views (phase error, phase error with frequency, RF envelope), the polar
 * trace style, bit dots and an auto-scale restart flag. The constructor first builds and defaults
 * every parameter in DefineDataObjects, then Initialize registers the SCPI paths. Registration
 * reads the fields, so it depends on that order. Each view's parameter set is registered under two
 * window paths, so both paths drive the same parameter objects.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.MacUtilities;
using BriroDor.Types;
namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// An empty designer category keeps the class from being opened as a designable component in
    /// the designer.
    /// </summary>
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Holds the selected display layout; it starts at ViewSelect.Quad and is exposed through
        /// ":VIEW1[:SELect]".
        /// </summary>
        private IEnumParameter m_viewSwitch;
        /// <summary>
        /// Integer limited to 1..3 with a default of 2, exposed through ":VIEW1:NSELect".
        /// </summary>
        private IIntParameter m_viewSwitchNum;

        // parameters for phase error view
        private IDoubleParameter m_yScaleRefPhaseErr;
        /// <summary>
        /// The phase error views use plain double parameters, whose degree and bit units come only
        /// from FormattedValueSuffix set in the InitializeYScalePhase and InitializeXScalePhase
        /// helpers.
        /// </summary>
        private IDoubleParameter m_yScaleDivPhaseErr;
        private IEnumParameter m_yScaleRefPosPhaseErr;
        private IBooleanParameter m_yScaleAutoPhaseErr;

        private IDoubleParameter m_xScaleRefPhaseErr;
        private IDoubleParameter m_xScaleDivPhaseErr;
        private IEnumParameter m_xScaleRefPosPhaseErr;
        private IBooleanParameter m_xScaleAutoPhaseErr;

        // parameters for phase error with freq view
        private IDoubleParameter m_yScaleRefPhaseErrWithFreq;
        /// <summary>
        /// Mirrors the phase error set with separate objects, so the two phase views keep
        /// independent scale values while sharing the same limits and defaults.
        /// </summary>
        private IDoubleParameter m_yScaleDivPhaseErrWithFreq;
        private IEnumParameter m_yScaleRefPosPhaseErrWithFreq;
        private IBooleanParameter m_yScaleAutoPhaseErrWithFreq;

        private IDoubleParameter m_xScaleRefPhaseErrWithFreq;
        private IDoubleParameter m_xScaleDivPhaseErrWithFreq;
        private IEnumParameter m_xScaleRefPosPhaseErrWithFreq;
        private IBooleanParameter m_xScaleAutoPhaseErrWithFreq;

        // parameters for rf env view
        private IAmplitudeParameter m_yScaleRefRfEnvelope;
        /// <summary>
        /// The RF envelope set uses amplitude, relative amplitude and time parameter types. These
        /// are still passed to the scale helpers that take IDoubleParameter, so those types must
        /// convert to it.
        /// </summary>
        private IRelativeAmplitudeParameter m_yScaleDivRfEnvelope;
        private IEnumParameter m_yScaleRefPosRfEnvelope;
        private IBooleanParameter m_yScaleAutoRfEnvelope;
        private ITimeParameter m_xScaleRefRfEnvelope;
        private ITimeParameter m_xScaleDivRfEnvelope;
        private IEnumParameter m_xScaleRefPosRfEnvelope;
        private IBooleanParameter m_xScaleAutoRfEnvelope;

        /// <summary>
        /// Restart flag with AllowReentrantCalls enabled. No SCPI path is bound to it in this
        /// class.
        /// </summary>
        private IBooleanParameter m_restartAutoScale;

        /// <summary>trace view</summary>
        private IEnumParameter m_polarVectorConstln;
        /// <summary>
        /// Toggles bit dots on the display and is bound once, at ":BDOTs[:STATe]" under the root.
        /// </summary>
        private IBooleanParameter m_showBitDots;

        #region SCPI Node
        // Primary nodes
        private const string View1ScpiNode = ":VIEW1";
        /// <summary>
        /// Window nodes 1 through 5. Windows 1 to 3 are also combined with VIEW1 below, and windows
        /// 2 to 5 are used on their own.
        /// </summary>
        private const string Window1ScpiNode = ":WINDow1";
        private const string Window2ScpiNode = ":WINDow2";
        private const string Window3ScpiNode = ":WINDow3";
        private const string Window4ScpiNode = ":WINDow4";
        private const string Window5ScpiNode = ":WINDow5";
        // Compound nodes
        private const string View1Window1ScpiNode = View1ScpiNode + Window1ScpiNode;
        /// <summary>
        /// Concatenated at compile time, for example View1Window2ScpiNode is ":VIEW1:WINDow2".
        /// </summary>
        private const string View1Window2ScpiNode = View1ScpiNode + Window2ScpiNode;
        private const string View1Window3ScpiNode = View1ScpiNode + Window3ScpiNode;
        // Secondary nodes
        private const string TraceXScaleScpiNode = ":TRACe:X[:SCALe]";
        /// <summary>
        /// Square brackets mark optional SCPI keywords, so ":TRACe:Y" and ":TRACe:Y:SCALe" address
        /// the same node.
        /// </summary>
        private const string TraceYScaleScpiNode = ":TRACe:Y[:SCALe]";
        private const string TracePolarScpiNode = ":TRACe:POLar";
        private const string RefLevelScpiNode = ":RLEVel";
        private const string PerDivScpiNode = ":PDIVision";
        private const string RefPosScpiNode = ":RPOSition";
        private const string CoupleScpiNode = ":COUPle";
        // Compound nodes
        private const string XRefScpiNode = TraceXScaleScpiNode + RefLevelScpiNode;
        /// <summary>
        /// Each compound node is an axis prefix plus a leaf. For example XPDivScpiNode becomes
        /// ":TRACe:X[:SCALe]:PDIVision".
        /// </summary>
        private const string XPDivScpiNode = TraceXScaleScpiNode + PerDivScpiNode;
        private const string XRPosScpiNode = TraceXScaleScpiNode + RefPosScpiNode;
        private const string XAutoScpiNode = TraceXScaleScpiNode + CoupleScpiNode;
        private const string YRefScpiNode = TraceYScaleScpiNode + RefLevelScpiNode;
        private const string YPDivScpiNode = TraceYScaleScpiNode + PerDivScpiNode;
        private const string YRPosScpiNode = TraceYScaleScpiNode + RefPosScpiNode;
        private const string YAutoScpiNode = TraceYScaleScpiNode + CoupleScpiNode;
        #endregion

        /// <summary>
        /// The name passed to the base constructor identifies this factory to StateFactoryBase.
        /// </summary>
        public DisplayStateFactory()
            : base("DisplayStateFactory")
        {
            // Must run before Initialize, because SetupScpiCommand passes these fields to
            // SetScpiCommand and they are only assigned here.
            DefineDataObjects();
            Initialize();
        }

        /// <summary>
        ///  Instantiate data objects and apply settings such as default values here.
        /// </summary>
        private void DefineDataObjects()
        {
            // Each parameter below sets DefaultValue first and then copies it to Value, so a new
            // factory starts with every setting at its default.
            m_viewSwitch = new EnumParameter<ViewSelect>(true, null);
            m_viewSwitch.Key = "Current View";
            m_viewSwitch.DefaultValue = ViewSelect.Quad;
            m_viewSwitch.Value = m_viewSwitch.DefaultValue;
            m_viewSwitch.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            // Bounds are set before the default, so the default of 2 lies inside the 1..3 range
            // when it is applied.
            m_viewSwitchNum = new IntParameter();
            m_viewSwitchNum.Key = "ViewSwitchNum";
            m_viewSwitchNum.MaxValue = 3;
            m_viewSwitchNum.MinValue = 1;
            m_viewSwitchNum.DefaultValue = 2;
            m_viewSwitchNum.Value = m_viewSwitchNum.DefaultValue;

            #region PhaseError View

            // Only the Key is given here. InitializeYScalePhase fills in display name, range,
            // default, step and save/recall behaviour for all four Y parameters at once.
            m_yScaleRefPhaseErr = new DoubleParameter();
            m_yScaleRefPhaseErr.Key = "YScaleRef_Phase Error";

            m_yScaleDivPhaseErr = new DoubleParameter();
            m_yScaleDivPhaseErr.Key = "YScaleDiv_Phase Error";

            m_yScaleRefPosPhaseErr = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosPhaseErr.Key = "YScaleRefPos_Phase Error";

            m_yScaleAutoPhaseErr = new BooleanParameter();
            m_yScaleAutoPhaseErr.Key = "YScaleAuto_Phase Error";

            // Must follow the construction of all four Y parameters, since the helper writes to
            // each of them.
            InitializeYScalePhase(m_yScaleRefPhaseErr, m_yScaleDivPhaseErr, m_yScaleRefPosPhaseErr, m_yScaleAutoPhaseErr);

            m_xScaleRefPhaseErr = new DoubleParameter();
            m_xScaleRefPhaseErr.Key = "XScaleRef_Phase Error";

            m_xScaleDivPhaseErr = new DoubleParameter();
            m_xScaleDivPhaseErr.Key = "XScaleDiv_Phase Error";

            m_xScaleRefPosPhaseErr = new EnumParameter<XRefPositionIQ>(true, null);
            m_xScaleRefPosPhaseErr.Key = "XScaleRefPos_Phase Error";

            m_xScaleAutoPhaseErr = new BooleanParameter();
            m_xScaleAutoPhaseErr.Key = "XScaleAuto_Phase Error";

            // Same pattern for the X axis. The bit-based limits come from InitializeXScalePhase.
            InitializeXScalePhase(m_xScaleRefPhaseErr, m_xScaleDivPhaseErr, m_xScaleRefPosPhaseErr, m_xScaleAutoPhaseErr);

            #endregion

            #region PhaseError View With Frequency

            // Keys differ from the plain phase error set only by the " w/Freq" suffix, which keeps
            // the two sets distinct.
            m_yScaleRefPhaseErrWithFreq = new DoubleParameter();
            m_yScaleRefPhaseErrWithFreq.Key = "YScaleRef_Phase Error w/Freq";

            m_yScaleDivPhaseErrWithFreq = new DoubleParameter();
            m_yScaleDivPhaseErrWithFreq.Key = "YScaleDiv_Phase Error w/Freq";

            m_yScaleRefPosPhaseErrWithFreq = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosPhaseErrWithFreq.Key = "YScaleRefPos_Phase Error w/Freq";

            m_yScaleAutoPhaseErrWithFreq = new BooleanParameter();
            m_yScaleAutoPhaseErrWithFreq.Key = "YScaleAuto_Phase Error w/Freq";

            InitializeYScalePhase(m_yScaleRefPhaseErrWithFreq, m_yScaleDivPhaseErrWithFreq, m_yScaleRefPosPhaseErrWithFreq, m_yScaleAutoPhaseErrWithFreq);

            m_xScaleRefPhaseErrWithFreq = new DoubleParameter();
            m_xScaleRefPhaseErrWithFreq.Key = "XScaleRef_Phase Error w/Freq";

            m_xScaleDivPhaseErrWithFreq = new DoubleParameter();
            m_xScaleDivPhaseErrWithFreq.Key = "XScaleDiv_Phase Error w/Freq";

            m_xScaleRefPosPhaseErrWithFreq = new EnumParameter<XRefPositionIQ>(true, null);
            m_xScaleRefPosPhaseErrWithFreq.Key = "XScaleRefPos_Phase Error w/Freq";

            m_xScaleAutoPhaseErrWithFreq = new BooleanParameter();
            m_xScaleAutoPhaseErrWithFreq.Key = "XScaleAuto_Phase Error w/Freq";

            InitializeXScalePhase(m_xScaleRefPhaseErrWithFreq, m_xScaleDivPhaseErrWithFreq, m_xScaleRefPosPhaseErrWithFreq, m_xScaleAutoPhaseErrWithFreq);

            #endregion

            #region RF Envelope View

            // RF envelope parameters are configured inline rather than through the phase helpers,
            // because their units (dBm, dB and seconds) and limits differ.
            m_yScaleRefRfEnvelope = new AmplitudeParameter();
            m_yScaleRefRfEnvelope.Key = "YScaleRef_RF Envelope";
            m_yScaleRefRfEnvelope.DisplayName = "Y Ref Value";
            m_yScaleRefRfEnvelope.FormatString = "{0:F2}dBm";
            // The reference level is allowed from -250 to 250 dBm with a default of 0. Step keys
            // move it by 10 and the knob by 1, shown to two decimals.
            m_yScaleRefRfEnvelope.MaxValue = 250;
            m_yScaleRefRfEnvelope.MinValue = -250;
            m_yScaleRefRfEnvelope.DefaultValue = 0;
            m_yScaleRefRfEnvelope.Value = 0;
            m_yScaleRefRfEnvelope.Accuracy = new FixedAccuracy(2);
            m_yScaleRefRfEnvelope.StepProvider = new ConstantStepProvider(10);
            m_yScaleRefRfEnvelope.RpgProvider = new ConstantStepProvider(1);
            m_yScaleRefRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            // Scale per division runs 0.1 to 20 dB with a default of 10 dB and is held to one
            // decimal place.
            m_yScaleDivRfEnvelope = new RelativeAmplitudeParameter();
            m_yScaleDivRfEnvelope.Key = "YScaleDiv_RF Envelope";
            m_yScaleDivRfEnvelope.DisplayName = "Y Scale/Div";
            m_yScaleDivRfEnvelope.FormatString = "{0:F2}dB";
            m_yScaleDivRfEnvelope.MaxValue = 20;
            m_yScaleDivRfEnvelope.MinValue = 0.1;
            m_yScaleDivRfEnvelope.DefaultValue = 10;
            m_yScaleDivRfEnvelope.Value = 10;
            m_yScaleDivRfEnvelope.Accuracy = new FixedAccuracy(1);
            m_yScaleDivRfEnvelope.StepProvider = new SixPPDStepProvider();
            m_yScaleDivRfEnvelope.RpgProvider = new DigitStepProvider(2);
            m_yScaleDivRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            m_yScaleRefPosRfEnvelope = new EnumParameter<YRefPosition>(true, null);
            m_yScaleRefPosRfEnvelope.Key = "YScaleRefPos_RF Envelope";
            // Reference position defaults to TwentyPercent here, while both phase views default to
            // Middle in InitializeYScalePhase.
            m_yScaleRefPosRfEnvelope.DefaultValue = YRefPosition.TwentyPercent;
            m_yScaleRefPosRfEnvelope.Value = m_yScaleRefPosRfEnvelope.DefaultValue;
            m_yScaleRefPosRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            m_yScaleAutoRfEnvelope = new BooleanParameter();
            m_yScaleAutoRfEnvelope.Key = "YScaleAuto_RF Envelope";
            // Auto scaling is on by default for both RF envelope axes, matching the phase views.
            m_yScaleAutoRfEnvelope.FormattedValue = "On";
            m_yScaleAutoRfEnvelope.DefaultValue = true;
            m_yScaleAutoRfEnvelope.Value = true;
            m_yScaleAutoRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            // The time reference can be set from -1 s to 10 s and defaults to -6.44e-05 s.
            // FixedAccuracy(9) keeps nine decimals, although the display format shows only four.
            m_xScaleRefRfEnvelope = new TimeParameter();
            m_xScaleRefRfEnvelope.Key = "XScaleRef_RF Envelope";
            m_xScaleRefRfEnvelope.DisplayName = "X Ref Value";
            m_xScaleRefRfEnvelope.FormatString = "{0:F4}s";
            m_xScaleRefRfEnvelope.MaxValue = 10;
            m_xScaleRefRfEnvelope.MinValue = -1;
            m_xScaleRefRfEnvelope.DefaultValue = -6.44e-05;
            m_xScaleRefRfEnvelope.Value = m_xScaleRefRfEnvelope.DefaultValue;
            m_xScaleRefRfEnvelope.Accuracy = new FixedAccuracy(9);
            // One step key press moves the reference by 0.00053208 s, which is close to the
            // 0.000532 s default per-division value.
            m_xScaleRefRfEnvelope.StepProvider = new ConstantStepProvider(0.00053208);
            m_xScaleRefRfEnvelope.RpgProvider = new DigitStepProvider(2);
            m_xScaleRefRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            // Time per division is limited to 1 ns through 1 s.
            m_xScaleDivRfEnvelope = new TimeParameter();
            m_xScaleDivRfEnvelope.Key = "XScaleDiv_RF Envelope";
            m_xScaleDivRfEnvelope.DisplayName = "X Scale/Div";
            m_xScaleDivRfEnvelope.FormatString = "{0:F4}s";
            m_xScaleDivRfEnvelope.MaxValue = 1;
            m_xScaleDivRfEnvelope.MinValue = 1e-09;
            m_xScaleDivRfEnvelope.DefaultValue = 0.000532;
            m_xScaleDivRfEnvelope.Value = m_xScaleDivRfEnvelope.DefaultValue;
            m_xScaleDivRfEnvelope.Accuracy = new FixedAccuracy(9);
            m_xScaleDivRfEnvelope.StepProvider = new SixPPDStepProvider();
            m_xScaleDivRfEnvelope.RpgProvider = new DigitStepProvider(2);
            m_xScaleDivRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            m_xScaleRefPosRfEnvelope = new EnumParameter<XRefPositionIQ>(true, null);
            m_xScaleRefPosRfEnvelope.Key = "XScaleRefPos_RF Envelope";
            // The X reference position defaults to Left, as in InitializeXScalePhase.
            m_xScaleRefPosRfEnvelope.DefaultValue = XRefPositionIQ.Left;
            m_xScaleRefPosRfEnvelope.Value = m_xScaleRefPosRfEnvelope.DefaultValue;
            m_xScaleRefPosRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            m_xScaleAutoRfEnvelope = new BooleanParameter();
            m_xScaleAutoRfEnvelope.Key = "XScaleAuto_RF Envelope";
            m_xScaleAutoRfEnvelope.FormattedValue = "On";
            m_xScaleAutoRfEnvelope.DefaultValue = true;
            m_xScaleAutoRfEnvelope.Value = true;
            m_xScaleAutoRfEnvelope.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;
            #endregion

            // Chooses the polar trace style, defaulting to VecAndConstln. It is bound under both
            // the VIEW1:WINDow2 path and WINDow2.
            m_polarVectorConstln = new EnumParameter<VecConstlnType>(true, null);
            m_polarVectorConstln.Key = "VectConstln";
            m_polarVectorConstln.DefaultValue = VecConstlnType.VecAndConstln;
            m_polarVectorConstln.Value = m_polarVectorConstln.DefaultValue;
            m_polarVectorConstln.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;


            // Bit dots are shown by default.
            m_showBitDots = new BooleanParameter();
            m_showBitDots.Key = "BitDots";
            m_showBitDots.FormattedValue = "On";
            m_showBitDots.DefaultValue = true;
            m_showBitDots.Value = m_showBitDots.DefaultValue;
            m_showBitDots.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            // The restart flag defaults to false. Unlike the scale parameters it has no display
            // name, range or step settings.
            m_restartAutoScale = new BooleanParameter();
            m_restartAutoScale.Key = "RestartAutoScale";
            m_restartAutoScale.DefaultValue = false;
            m_restartAutoScale.Value = false;
            m_restartAutoScale.AllowReentrantCalls = true;
            m_restartAutoScale.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;
        }

        /// <summary>
        /// Applies the shared Y-axis limits in degrees to either phase view. The reference ranges
        /// over ±36000° and steps by 1°. The scale per division ranges from 0.01° to 360° with a
        /// default of 0.5° and steps through SixPPDStepProvider. The reference position starts at
        /// Middle and auto scale starts on.
        /// </summary>
        private void InitializeYScalePhase(IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yScaleAuto)
        {
            yScaleRef.DisplayName = "Y Ref Value";
            yScaleRef.FormatString = "{0:F2}";
            yScaleRef.MaxValue = 36000;
            yScaleRef.MinValue = -36000;
            yScaleRef.DefaultValue = 0;
            yScaleRef.Value = 0;
            yScaleRef.Accuracy = new FixedAccuracy(2);
            // Reference step keys move by 1°, while the knob uses DigitStepProvider(2), the same
            // knob provider used for the other scale values.
            yScaleRef.StepProvider = new ConstantStepProvider(1);
            yScaleRef.RpgProvider = new DigitStepProvider(2);
            yScaleRef.FormattedValueSuffix = "°";
            yScaleRef.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            yScaleDiv.DisplayName = "Y Scale/Div";
            yScaleDiv.FormatString = "{0:F2}";
            yScaleDiv.MaxValue = 360;
            yScaleDiv.MinValue = 0.01;
            yScaleDiv.DefaultValue = 0.5;
            yScaleDiv.Value = 0.5;
            yScaleDiv.Accuracy = new FixedAccuracy(2);
            yScaleDiv.StepProvider = new SixPPDStepProvider();
            yScaleDiv.RpgProvider = new DigitStepProvider(2);
            yScaleDiv.FormattedValueSuffix = "°";
            yScaleDiv.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            yScaleRefPos.DefaultValue = YRefPosition.Middle;
            yScaleRefPos.Value = yScaleRefPos.DefaultValue;
            yScaleRefPos.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            yScaleAuto.FormattedValue = "On";
            yScaleAuto.DefaultValue = true;
            yScaleAuto.Value = true;
            yScaleAuto.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;
        }

        /// <summary>
        /// Applies the shared X-axis limits in bits. The reference ranges from 0 to 5,000,000 with
        /// a default of 0.5. The scale per division ranges from 1 to 500,000 with a default of
        /// 14.7. The reference position starts at Left and auto scale starts on.
        /// </summary>
        private void InitializeXScalePhase(IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto)
        {
            xScaleRef.DisplayName = "X Ref Value";
            xScaleRef.FormatString = "{0:F2}";
            xScaleRef.MaxValue = 5000000;
            xScaleRef.MinValue = 0;
            xScaleRef.DefaultValue = 0.5;
            xScaleRef.Value = 0.5;
            xScaleRef.Accuracy = new FixedAccuracy(2);
            // The reference step of 14.7 bits equals the default scale per division, so one press
            // shifts the view by one default division.
            xScaleRef.StepProvider = new ConstantStepProvider(14.7);
            xScaleRef.RpgProvider = new DigitStepProvider(2);
            xScaleRef.FormattedValueSuffix = "bits";
            xScaleRef.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            xScaleDiv.DisplayName = "X Scale/Div";
            xScaleDiv.FormatString = "{0:F2}";
            xScaleDiv.MaxValue = 500000;
            xScaleDiv.MinValue = 1;
            xScaleDiv.DefaultValue = 14.7;
            xScaleDiv.Value = 14.7;
            xScaleDiv.Accuracy = new FixedAccuracy(2);
            xScaleDiv.StepProvider = new SixPPDStepProvider();
            xScaleDiv.RpgProvider = new DigitStepProvider(2);
            xScaleDiv.FormattedValueSuffix = "bits";
            xScaleDiv.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            xScaleRefPos.DefaultValue = XRefPositionIQ.Left;
            xScaleRefPos.Value = xScaleRefPos.DefaultValue;
            xScaleRefPos.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;

            xScaleAuto.FormattedValue = "On";
            xScaleAuto.DefaultValue = true;
            xScaleAuto.Value = true;
            xScaleAuto.SaveRecallType = SaveRecallInfo.DefaultForMostMeasurementSettings;
        }

        /// <summary>
        /// Every path registered by SetupScpiCommand is prefixed with this root.
        /// </summary>
        private void Initialize()
        {
            string subNode = ":DISPlay:PFERror";
            SetupScpiCommand(subNode);
        }

        /// <summary>
        /// Set Scpi commands
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            // The resulting path is ":DISPlay:PFERror:VIEW1[:SELect]". Unlike the scale bindings,
            // this and the next call pass two extra true flags.
            SetScpiCommand(m_viewSwitch, node + View1ScpiNode + "[:SELect]", true, true); // Can send this command when making a new measurement.
            SetScpiCommand(m_viewSwitchNum, node + View1ScpiNode + ":NSELect", true, true); // Can send this command when making a new measurement.

            // PhaseError View
            SetScpiCommandsForPhaseError(node + View1Window1ScpiNode);
            // Each view is bound twice to the same parameter objects. For example, the phase error
            // X reference answers to both ":DISPlay:PFERror:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel"
            // and ":DISPlay:PFERror:WINDow3:TRACe:X[:SCALe]:RLEVel".
            SetScpiCommandsForPhaseError(node + Window3ScpiNode);

            // PhaseError With Freq View
            SetScpiCommandsForPhaseErrorWithFreq(node + View1Window2ScpiNode);
            // The phase error with frequency set is paired the same way, using VIEW1:WINDow2 and
            // WINDow4.
            SetScpiCommandsForPhaseErrorWithFreq(node + Window4ScpiNode);

            // RF Envelope View
            SetScpiCommandsForRFEnvelop(node + View1Window3ScpiNode);
            // The RF envelope set is paired with VIEW1:WINDow3 and WINDow5.
            SetScpiCommandsForRFEnvelop(node + Window5ScpiNode);

            // This shares the VIEW1:WINDow2 prefix with the phase error with frequency scales. Its
            // leaf ":TRACe:POLar" differs from the X/Y scale leaves, so the paths do not collide.
            SetScpiCommandForTracePolar(node + View1Window2ScpiNode);
            SetScpiCommandForTracePolar(node + Window2ScpiNode);

            // Bound once at the root rather than per window.
            SetScpiCommand(m_showBitDots, node + ":BDOTs[:STATe]", true, true);
        }

        private void SetScpiCommandsForPhaseError(string node)
        {
            // Both axes are registered under the same window node. Only the X or Y prefix in the
            // leaf separates them.
            SetScpiCommandsForXScale(node, m_xScaleRefPhaseErr, m_xScaleDivPhaseErr, m_xScaleRefPosPhaseErr, m_xScaleAutoPhaseErr);
            SetScpiCommandsForYScale(node, m_yScaleRefPhaseErr, m_yScaleDivPhaseErr, m_yScaleRefPosPhaseErr, m_yScaleAutoPhaseErr);
        }

        private void SetScpiCommandsForPhaseErrorWithFreq(string node)
        {
            // Same pairing, using the independent with-frequency parameter objects.
            SetScpiCommandsForXScale(node, m_xScaleRefPhaseErrWithFreq, m_xScaleDivPhaseErrWithFreq, m_xScaleRefPosPhaseErrWithFreq, m_xScaleAutoPhaseErrWithFreq);
            SetScpiCommandsForYScale(node, m_yScaleRefPhaseErrWithFreq, m_yScaleDivPhaseErrWithFreq, m_yScaleRefPosPhaseErrWithFreq, m_yScaleAutoPhaseErrWithFreq);
        }

        private void SetScpiCommandsForRFEnvelop(string node)
        {
            // The time and amplitude parameters are passed as IDoubleParameter arguments here.
            SetScpiCommandsForXScale(node, m_xScaleRefRfEnvelope, m_xScaleDivRfEnvelope, m_xScaleRefPosRfEnvelope, m_xScaleAutoRfEnvelope);
            SetScpiCommandsForYScale(node, m_yScaleRefRfEnvelope, m_yScaleDivRfEnvelope, m_yScaleRefPosRfEnvelope, m_yScaleAutoRfEnvelope);
        }

        /// <summary>
        /// Registers reference level, scale per division, reference position and auto coupling
        /// under ":TRACe:X[:SCALe]". It uses the two-argument SetScpiCommand form, without the
        /// flags passed for the view selection.
        /// </summary>
        private void SetScpiCommandsForXScale(string node, IDoubleParameter refLevel, IDoubleParameter perDiv, IEnumParameter refPos, IBooleanParameter auto)
        {
            SetScpiCommand(refLevel, node + XRefScpiNode);
            SetScpiCommand(perDiv, node + XPDivScpiNode);
            SetScpiCommand(refPos, node + XRPosScpiNode);
            SetScpiCommand(auto, node + XAutoScpiNode);
        }

        private void SetScpiCommandsForYScale(string node, IDoubleParameter refLevel, IDoubleParameter perDiv, IEnumParameter refPos, IBooleanParameter auto)
        {
            // Y-axis counterpart of SetScpiCommandsForXScale, using the same four leaves under
            // ":TRACe:Y[:SCALe]".
            SetScpiCommand(refLevel, node + YRefScpiNode);
            SetScpiCommand(perDiv, node + YPDivScpiNode);
            SetScpiCommand(refPos, node + YRPosScpiNode);
            SetScpiCommand(auto, node + YAutoScpiNode);
        }

        private void SetScpiCommandForTracePolar(string node)
        {
            // Both windows drive the single polar trace parameter through this helper.
            SetScpiCommand(m_polarVectorConstln, node + TracePolarScpiNode);
        }

    }
}
