/*
 * Builds and wires the display settings of the PowerStep measurement: reference value, scale per
 * division, reference position and auto-scale for the X and Y axes of two trace views (RF envelope
 * and phase error), plus a view selector in enum and integer form. The constructor creates each
 * parameter with its limits, default, format and step providers. ConnectScpi then binds the
 * parameters to remote command and query paths, and ConnectRecall tags the scale-related ones for
 * save and recall. Both Connect methods use whatever object each field holds when they run. A
 * nested provider turns knob ticks into proportional changes of scale per division.
 */
namespace BriroDor.Measurements.PowerStep
{
    using Keysight.SA.AppCommon;
    using BriroDor.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.SmiTools;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    /// <summary>
    /// Groups the display parameters under the name "DisplayGroup" passed to the DataGroup base.
    /// The class creates every parameter object it holds and exposes them through internal
    /// properties.
    /// </summary>
    internal class ParamGroupDisplay : DataGroup {

        /// <summary>
        /// Order inside the constructor matters. Each RF envelope reference value gets a step
        /// provider built from its partner's scale-per-division value, so that scale must have its
        /// default assigned first. The data dictionary is passed only to the knob providers of the
        /// scale parameters.
        /// </summary>
        internal ParamGroupDisplay(IDataDictionary data) : base("DisplayGroup") {
            // default values

            this.m_ppdSequence = new PPDSequence();

            // One unit parameter, created with a null argument, serves the RF envelope Y reference
            // value. It is assigned to that parameter twice below, both times the same object.
            IAmplitudeUnitParameter amplitudeUnit = new AmplitudeUnitParameter(null);

           // The impedance has no property and no SCPI binding. It reaches the rest of the group
           // only through the RF envelope Y reference value it is attached to.
           this.m_commonImpedance = new ImpedanceParameter();
            this.m_commonImpedance.Key = NameStringDisplay.CommonImpedance;

            this.m_commonImpedance.DefaultValue = 50.0;
            this.m_commonImpedance.Value = m_commonImpedance.DefaultValue;

            this.m_commonImpedance.FormatString = "{0:A5}" + "Ω";

            // X reference of the RF envelope view, in seconds, limited to -1 through 10 with a
            // default of 0.
            this.m_xRefValue_RfEnv = new TimeParameter();
            this.m_xRefValue_RfEnv.Key = NameStringDisplay.XRefValue_RFEnv;
            this.m_xRefValue_RfEnv.FormattedValue = "-10.000" + " " + "s";
            this.m_xRefValue_RfEnv.MaxValue = 10.0;
            this.m_xRefValue_RfEnv.MinValue = -1.0;
            this.m_xRefValue_RfEnv.DefaultValue = 0.0;
            this.m_xRefValue_RfEnv.Value = m_xRefValue_RfEnv.DefaultValue;
            this.m_xRefValue_RfEnv.FormatString = "{0:A5}" + "s";
            this.m_xRefValue_RfEnv.DisplayName = "RFEnvelope" + " " + "X" + " " + "Ref";
            // Scale per division spans 1e-9 to 1 s with a default of 4e-3 s. Arrow-key steps come
            // from SixPPDStepProvider, while the knob uses the proportional ScalePdivRpgProvider
            // at 24 ticks per revolution.
            this.m_xScalePerDiv_RfEnv = new TimeParameter();
            // The same accuracy and precision settings are repeated on the phase view's X scale.
            this.m_xScalePerDiv_RfEnv.Accuracy = AccuracyFactory.Relative(10);
            this.m_xScalePerDiv_RfEnv.Precision = new Precision(11, 10);
            this.m_xScalePerDiv_RfEnv.Key = NameStringDisplay.XScalePerDiv_RFEnv;
            this.m_xScalePerDiv_RfEnv.FormattedValue = "1.0" + " " + "s";
            m_xScalePerDiv_RfEnv.MaxValue = 1e0;
            m_xScalePerDiv_RfEnv.MinValue = 1e-9;
            m_xScalePerDiv_RfEnv.FormatString = "{0:A5}" + "s";
            m_xScalePerDiv_RfEnv.DisplayName = "RFEnvelope" + " " + "X" + " " + "Scale/Div";
            m_xScalePerDiv_RfEnv.StepProvider = (INumericStepProvider)new SixPPDStepProvider();
            m_xScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
            // The static rate already holds 24 here, because static field initializers run before
            // any instance constructor.
            m_xScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate;
            this.m_xScalePerDiv_RfEnv.DefaultValue = 4E-3;
            this.m_xScalePerDiv_RfEnv.Value = m_xScalePerDiv_RfEnv.DefaultValue;



            // The scale value is passed as a plain double, so this provider receives the number
            // 4e-3 held at this point. Later changes of the scale per division do not reach it.
            // The knob provider is built from the constant 1.0e-5.
            this.m_xRefValue_RfEnv.StepProvider = new LinearSequenceProvider(this.m_xScalePerDiv_RfEnv.Value);
            this.m_xRefValue_RfEnv.RpgProvider = new LinearSequenceProvider(1.0e-5);

            // Each member carries a display label, a SCPI keyword whose upper-case letters form
            // the accepted short form (LEFT, CENT, RIGH), and an index from 0 to 2. Left is the
            // default.
            this.m_xRefPos_RfEnv = new EnumParameter<EnumXRefPosition>(false);
            this.m_xRefPos_RfEnv.Key = NameStringDisplay.XRefPosition_RFEnv;
            this.m_xRefPos_RfEnv.Members.Add(new EnumMemberInfo(EnumXRefPosition.Left, "Left", "LEFT", 0, true, true));
            this.m_xRefPos_RfEnv.Members.Add(new EnumMemberInfo(EnumXRefPosition.Center, "Center", "CENTer", 1, true, true));
            this.m_xRefPos_RfEnv.Members.Add(new EnumMemberInfo(EnumXRefPosition.Right, "Right", "RIGHt", 2, true, true));
            this.m_xRefPos_RfEnv.DefaultValue = EnumXRefPosition.Left;
            this.m_xRefPos_RfEnv.Value = m_xRefPos_RfEnv.DefaultValue;

            // X auto-scale starts on; the Y axis and the phase view repeat this pattern.
            this.m_xAutoScale_RfEnv = new BooleanParameter();
            this.m_xAutoScale_RfEnv.Key = NameStringDisplay.XAutoScale_RFEnv;
            this.m_xAutoScale_RfEnv.DefaultValue = true;
            this.m_xAutoScale_RfEnv.Value = this.m_xAutoScale_RfEnv.DefaultValue;
            this.m_xAutoScale_RfEnv.DisplayName = SoftpanelResources.AutoScaling;

            // Absolute amplitude tied to the shared unit and to the 50 Ω impedance above, limited
            // to ±250 with a default of 10.
            this.m_yRefValue_RfEnv = new AmplitudeParameter();
            m_yRefValue_RfEnv.Accuracy = AccuracyFactory.Fixed(2);
            m_yRefValue_RfEnv.AmplitudeUnit = amplitudeUnit;
            this.m_yRefValue_RfEnv.Key = NameStringDisplay.YRefValue_RFEnv;
            m_yRefValue_RfEnv.AmplitudeUnit = amplitudeUnit;
            m_yRefValue_RfEnv.Impedance = this.m_commonImpedance;
            m_yRefValue_RfEnv.FormattedValue = "-10.000" + " " + "dBm";
            m_yRefValue_RfEnv.MaxValue = 250.0;
            m_yRefValue_RfEnv.MinValue = -250.0;
            m_yRefValue_RfEnv.DefaultValue = 10.0;
            m_yRefValue_RfEnv.Value = m_yRefValue_RfEnv.DefaultValue;
            m_yRefValue_RfEnv.FormatString = "{0:A5}" + "dBm";
            m_yRefValue_RfEnv.DisplayName = "RFEnvelope" + " " + "Y" + " " + "Ref";
            // Relative amplitude from 0.1 to 20 dB with a default of 10 dB, using the same step
            // and knob scheme as the X scale.
            this.m_yScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            m_yScalePerDiv_RfEnv.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScalePerDiv_RfEnv.Key = NameStringDisplay.YScalePerDiv_RFEnv;
            m_yScalePerDiv_RfEnv.DefaultValue = 10.0;
            m_yScalePerDiv_RfEnv.Value = m_yScalePerDiv_RfEnv.DefaultValue;
            m_yScalePerDiv_RfEnv.MaxValue = 20.0;
            m_yScalePerDiv_RfEnv.MinValue = 0.1;
            m_yScalePerDiv_RfEnv.FormatString = "{0:A2} dB";
            m_yScalePerDiv_RfEnv.DisplayName = "RFEnvelope" + " " + "Y" + " " + "Scale/Div";
            m_yScalePerDiv_RfEnv.StepProvider = new SixPPDStepProvider();
            m_yScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
            m_yScalePerDiv_RfEnv.RpgTicksPerRevolution = m_scalePdivRpgRate;



            // Arrow keys use the 10 dB scale default read here, which stays fixed afterwards. The
            // knob provider is built from the constant 1.0 and uses the reference-level rate; both
            // rates are 24.
            this.m_yRefValue_RfEnv.StepProvider = new ConstantStepProvider(this.m_yScalePerDiv_RfEnv.Value);
            this.m_yRefValue_RfEnv.RpgProvider = new ConstantStepProvider(1.0);
            this.m_yRefValue_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;

            // Defaults to Top in this view, while the phase view's Y position defaults to Center.
            this.m_yRefPos_RfEnv = new EnumParameter<EnumYRefPosition>(false);
            this.m_yRefPos_RfEnv.Key = NameStringDisplay.YRefPosition_RFEnv;
            this.m_yRefPos_RfEnv.Members.Add(new EnumMemberInfo(EnumYRefPosition.Top, "Top", "TOP", 0, true, true));
            this.m_yRefPos_RfEnv.Members.Add(new EnumMemberInfo(EnumYRefPosition.Center, "Center", "CENTer", 1, true, true));
            this.m_yRefPos_RfEnv.Members.Add(new EnumMemberInfo(EnumYRefPosition.Bottom, "Bottom", "BOTTom", 2, true, true));
            this.m_yRefPos_RfEnv.DefaultValue = EnumYRefPosition.Top;
            this.m_yRefPos_RfEnv.Value = m_yRefPos_RfEnv.DefaultValue;

            this.m_yAutoScale_RfEnv = new BooleanParameter();
            this.m_yAutoScale_RfEnv.Key = NameStringDisplay.YAutoScale_RFEnv;
            this.m_yAutoScale_RfEnv.DefaultValue = true;
            this.m_yAutoScale_RfEnv.Value = this.m_yAutoScale_RfEnv.DefaultValue;
            this.m_yAutoScale_RfEnv.DisplayName = SoftpanelResources.AutoScaling;

            // The phase view's X axis matches the RF envelope X axis in range, default, format and
            // providers. It differs only in keys, display names and, in ConnectScpi, the view it
            // binds to.
            this.m_xRefValue_PhaseErr = new TimeParameter();
            this.m_xRefValue_PhaseErr.Key = NameStringDisplay.XRefValue_PhaseErr;
            this.m_xRefValue_PhaseErr.FormattedValue = "-10.000" + " " + "s";
            this.m_xRefValue_PhaseErr.MaxValue = 10.0;
            this.m_xRefValue_PhaseErr.MinValue = -1.0;
            this.m_xRefValue_PhaseErr.DefaultValue = 0.0;
            this.m_xRefValue_PhaseErr.Value = m_xRefValue_PhaseErr.DefaultValue;
            this.m_xRefValue_PhaseErr.FormatString = "{0:A5}" + "s";
            this.m_xRefValue_PhaseErr.DisplayName = "Phase" + " " + "X" + " " + "Ref";
            this.m_xScalePerDiv_PhaseErr = new TimeParameter();
            this.m_xScalePerDiv_PhaseErr.Accuracy = AccuracyFactory.Relative(10);
            this.m_xScalePerDiv_PhaseErr.Precision = new Precision(11, 10);
            this.m_xScalePerDiv_PhaseErr.Key = NameStringDisplay.XScalePerDiv_PhaseErr;
            this.m_xScalePerDiv_PhaseErr.FormattedValue = "1.0" + " " + "s";
            m_xScalePerDiv_PhaseErr.MaxValue = 1e0;
            m_xScalePerDiv_PhaseErr.MinValue = 1e-9;
            this.m_xScalePerDiv_PhaseErr.DefaultValue = 4E-3;
            this.m_xScalePerDiv_PhaseErr.Value = m_xScalePerDiv_PhaseErr.DefaultValue;
            m_xScalePerDiv_PhaseErr.FormatString = "{0:A5}" + "s";
            m_xScalePerDiv_PhaseErr.DisplayName = "Phase" + " " + "X" + " " + "Scale/Div";
            m_xScalePerDiv_PhaseErr.StepProvider = (INumericStepProvider)new SixPPDStepProvider();
            m_xScalePerDiv_PhaseErr.RpgProvider = new ScalePdivRpgProvider(data);
            m_xScalePerDiv_PhaseErr.RpgTicksPerRevolution = m_scalePdivRpgRate;



            // As in the RF envelope view, the step provider receives the 4e-3 default as a number.
            // It does not follow later scale changes.
            this.m_xRefValue_PhaseErr.StepProvider = new LinearSequenceProvider(this.m_xScalePerDiv_PhaseErr.Value);
            this.m_xRefValue_PhaseErr.RpgProvider = new LinearSequenceProvider(1.0e-5);

            this.m_xRefPos_PhaseErr = new EnumParameter<EnumXRefPosition>(false);
            this.m_xRefPos_PhaseErr.Key = NameStringDisplay.XRefPosition_PhaseErr;
            this.m_xRefPos_PhaseErr.Members.Add(new EnumMemberInfo(EnumXRefPosition.Left, "Left", "LEFT", 0, true, true));
            this.m_xRefPos_PhaseErr.Members.Add(new EnumMemberInfo(EnumXRefPosition.Center, "Center", "CENTer", 1, true, true));
            this.m_xRefPos_PhaseErr.Members.Add(new EnumMemberInfo(EnumXRefPosition.Right, "Right", "RIGHt", 2, true, true));
            this.m_xRefPos_PhaseErr.DefaultValue = EnumXRefPosition.Left;
            this.m_xRefPos_PhaseErr.Value = m_xRefPos_PhaseErr.DefaultValue;

            this.m_xAutoScale_PhaseErr = new BooleanParameter();
            this.m_xAutoScale_PhaseErr.Key = NameStringDisplay.XAutoScale_PhaseErr;
            this.m_xAutoScale_PhaseErr.DefaultValue = true;
            this.m_xAutoScale_PhaseErr.Value = this.m_xAutoScale_PhaseErr.DefaultValue;
            this.m_xAutoScale_PhaseErr.DisplayName = SoftpanelResources.AutoScaling;

            // Plain double shown with the F2 format and a degree suffix, limited to ±36000 with a
            // default of 0 and one knob tick per revolution. Its value is assigned further down,
            // after its providers.
            this.m_yRefValue_PhaseErr = new DoubleParameter();
            m_yRefValue_PhaseErr.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yRefValue_PhaseErr.Key = NameStringDisplay.YRefValue_PhaseErr;
            m_yRefValue_PhaseErr.DefaultValue = 0.0;
            m_yRefValue_PhaseErr.FormattedValue = "1.000" + " ";
            m_yRefValue_PhaseErr.FormattedValueSuffix = "°";
            m_yRefValue_PhaseErr.MaxValue = 36000.0;
            m_yRefValue_PhaseErr.MinValue =-36000.0;
            m_yRefValue_PhaseErr.FormatString = "{0:F2}";
            m_yRefValue_PhaseErr.DisplayName = "Phase" + " " + "Y" + " " + "Ref";
            m_yRefValue_PhaseErr.RpgTicksPerRevolution = 1;
            // Ranges from 0.01 to 3600 with a default of 50. The knob moves it by the constant
            // 0.01 rather than proportionally, while arrow keys use SixPPDStepProvider.
            this.m_yScalePerDiv_PhaseErr = new DoubleParameter();
            m_yScalePerDiv_PhaseErr.Accuracy = AccuracyFactory.Fixed(4);
            m_yScalePerDiv_PhaseErr.DefaultValue = 50.0;
            m_yScalePerDiv_PhaseErr.DisplayName = "Phase" + " " + "Y" + " " + "Scale/Div";
            m_yScalePerDiv_PhaseErr.FormatString = "{0:F2}";
            m_yScalePerDiv_PhaseErr.FormattedValue = "1.000" + " ";
            m_yScalePerDiv_PhaseErr.FormattedValueSuffix = "°";
            m_yScalePerDiv_PhaseErr.Key = NameStringDisplay.YScalePerDiv_PhaseErr;
            m_yScalePerDiv_PhaseErr.MaxValue = 3600.0;
            m_yScalePerDiv_PhaseErr.MinValue = 0.01;
            m_yScalePerDiv_PhaseErr.RpgProvider = new ConstantStepProvider(.01);
            m_yScalePerDiv_PhaseErr.RpgTicksPerRevolution = 1;
            m_yScalePerDiv_PhaseErr.StepProvider = new SixPPDStepProvider();
            m_yScalePerDiv_PhaseErr.Value = m_yScalePerDiv_PhaseErr.DefaultValue;
           
            // Unlike the RF envelope view, the phase Y reference takes fixed constants of 10 and
            // 0.5 for its providers instead of reading the scale value.
            this.m_yRefValue_PhaseErr.StepProvider = new ConstantStepProvider(10.0);
            this.m_yRefValue_PhaseErr.RpgProvider = new ConstantStepProvider(0.5);
            this.m_yRefValue_PhaseErr.Value = m_yRefValue_PhaseErr.DefaultValue;


            this.m_yRefPos_PhaseErr = new EnumParameter<EnumYRefPosition>(false);
            this.m_yRefPos_PhaseErr.Key = NameStringDisplay.YRefPosition_PhaseErr;
            this.m_yRefPos_PhaseErr.Members.Add(new EnumMemberInfo(EnumYRefPosition.Top, "Top", "TOP", 0, true, true));
            this.m_yRefPos_PhaseErr.Members.Add(new EnumMemberInfo(EnumYRefPosition.Center, "Center", "CENTer", 1, true, true));
            this.m_yRefPos_PhaseErr.Members.Add(new EnumMemberInfo(EnumYRefPosition.Bottom, "Bottom", "BOTTom", 2, true, true));
            this.m_yRefPos_PhaseErr.DefaultValue = EnumYRefPosition.Center;
            this.m_yRefPos_PhaseErr.Value = m_yRefPos_PhaseErr.DefaultValue;

            this.m_yAutoScale_PhaseErr = new BooleanParameter();
            this.m_yAutoScale_PhaseErr.Key = NameStringDisplay.YAutoScale_PhaseErr;
            this.m_yAutoScale_PhaseErr.DefaultValue = true;
            this.m_yAutoScale_PhaseErr.Value = this.m_yAutoScale_PhaseErr.DefaultValue;
            this.m_yAutoScale_PhaseErr.DisplayName = SoftpanelResources.AutoScaling;

            // Four members indexed 0 to 3, defaulting to SlotPower. The integer view number below
            // covers 1 to 4, and this class sets no link between the two.
            this.m_viewType = new EnumParameter<EnumViewType>(false);
            this.m_viewType.Key = NameStringDisplay.ViewType;
            this.m_viewType.Members.Add(new EnumMemberInfo(EnumViewType.SlotPower, "Power", "POWer", 0, true, true));
            this.m_viewType.Members.Add(new EnumMemberInfo(EnumViewType.SlotPhase, "Phase", "PHASe", 1, true, true));
            this.m_viewType.Members.Add(new EnumMemberInfo(EnumViewType.PRACHPower, "PRACH", "PRACh", 2, true, true));
            this.m_viewType.Members.Add(new EnumMemberInfo(EnumViewType.SlotPhasePower, "PhasePwr", "SPPower", 3, true, true));
            this.m_viewType.DefaultValue = EnumViewType.SlotPower;
            this.m_viewType.Value = m_viewType.DefaultValue;

            // Integer view number limited to 1 through 4, with a default of 1.
            this.m_viewTypeNum = new IntParameter();
            this.m_viewTypeNum.Key = NameStringDisplay.ViewTypeNum;
            this.m_viewTypeNum.MinValue = 1;
            this.m_viewTypeNum.MaxValue = 4;
            this.m_viewTypeNum.DefaultValue = 1;
            this.m_viewTypeNum.Value = m_viewTypeNum.DefaultValue;

        }

        /// <summary>
        /// Each axis parameter gets one path for both setting and querying: VIEW1 for RF envelope,
        /// VIEW2 for phase. Bracketed nodes are optional in SCPI, so
        /// ":DISP:PCON:VIEW1:WIND:TRAC:X:RLEV" reaches the same parameter as the full path.
        /// </summary>
        public override void ConnectScpi(ScpiExtender scpi) {

            // Scpi for each data object
            scpi.SetScpiCommand(this.m_xRefValue_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");
            scpi.SetScpiQuery(this.m_xRefValue_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");
            scpi.SetScpiCommand(this.m_xScalePerDiv_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");
            scpi.SetScpiQuery(this.m_xScalePerDiv_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");
            scpi.SetScpiCommand(this.m_xRefPos_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");
            scpi.SetScpiQuery(this.m_xRefPos_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");
            scpi.SetScpiCommand(this.m_xAutoScale_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
            scpi.SetScpiQuery(this.m_xAutoScale_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
            scpi.SetScpiCommand(this.m_yRefValue_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
            scpi.SetScpiQuery(this.m_yRefValue_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
            scpi.SetScpiCommand(this.m_yScalePerDiv_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            scpi.SetScpiQuery(this.m_yScalePerDiv_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            scpi.SetScpiCommand(this.m_yRefPos_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            scpi.SetScpiQuery(this.m_yRefPos_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            scpi.SetScpiCommand(this.m_yAutoScale_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
            scpi.SetScpiQuery(this.m_yAutoScale_RfEnv, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
            scpi.SetScpiCommand(this.m_xRefValue_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:RLEVel");
            scpi.SetScpiQuery(this.m_xRefValue_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:RLEVel");
            scpi.SetScpiCommand(this.m_xScalePerDiv_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision");
            scpi.SetScpiQuery(this.m_xScalePerDiv_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision");
            scpi.SetScpiCommand(this.m_xRefPos_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:RPOSition");
            scpi.SetScpiQuery(this.m_xRefPos_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:RPOSition");
            scpi.SetScpiCommand(this.m_xAutoScale_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:COUPle");
            scpi.SetScpiQuery(this.m_xAutoScale_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:X[:SCALe]:COUPle");
            scpi.SetScpiCommand(this.m_yRefValue_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:RLEVel");
            scpi.SetScpiQuery(this.m_yRefValue_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:RLEVel");
            scpi.SetScpiCommand(this.m_yScalePerDiv_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:PDIVision");
            scpi.SetScpiQuery(this.m_yScalePerDiv_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:PDIVision");
            scpi.SetScpiCommand(this.m_yRefPos_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:RPOSition");
            scpi.SetScpiQuery(this.m_yRefPos_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:RPOSition");
            scpi.SetScpiCommand(this.m_yAutoScale_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:COUPle");
            scpi.SetScpiQuery(this.m_yAutoScale_PhaseErr, ":DISPlay:PCONtrol:VIEW2:WINDow:TRACe:Y[:SCALe]:COUPle");
            // Only under the eVxE10 UI type do the sixteen axis parameters also answer to alias
            // paths, addressing WINDow1 for RF envelope and WINDow4 for phase. Every alias passes
            // the same two true flags, and the view selectors get no aliases.
            if (EnumUtils.CurrentUiType == UiType.eVxE10)
            {
                scpi.SetScpiAlias(this.m_xRefValue_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);
                scpi.SetScpiAlias(this.m_xScalePerDiv_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:X[:SCALe]:PDIVision", true, true);
                scpi.SetScpiAlias(this.m_xRefPos_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:X[:SCALe]:RPOSition", true, true);
                scpi.SetScpiAlias(this.m_xAutoScale_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:X[:SCALe]:COUPle", true, true);
                scpi.SetScpiAlias(this.m_yRefValue_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:Y[:SCALe]:RLEVel", true, true);
                scpi.SetScpiAlias(this.m_yScalePerDiv_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:Y[:SCALe]:PDIVision", true, true);
                scpi.SetScpiAlias(this.m_yRefPos_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:Y[:SCALe]:RPOSition", true, true);
                scpi.SetScpiAlias(this.m_yAutoScale_RfEnv, ":DISPlay:PCONtrol:WINDow1:TRACe:Y[:SCALe]:COUPle", true, true);
                scpi.SetScpiAlias(this.m_xRefValue_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:X[:SCALe]:RLEVel", true, true);
                scpi.SetScpiAlias(this.m_xScalePerDiv_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:X[:SCALe]:PDIVision", true, true);
                scpi.SetScpiAlias(this.m_xRefPos_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:X[:SCALe]:RPOSition", true, true);
                scpi.SetScpiAlias(this.m_xAutoScale_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:X[:SCALe]:COUPle", true, true);
                scpi.SetScpiAlias(this.m_yRefValue_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:Y[:SCALe]:RLEVel", true, true);
                scpi.SetScpiAlias(this.m_yScalePerDiv_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:Y[:SCALe]:PDIVision", true, true);
                scpi.SetScpiAlias(this.m_yRefPos_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:Y[:SCALe]:RPOSition", true, true);
                scpi.SetScpiAlias(this.m_yAutoScale_PhaseErr, ":DISPlay:PCONtrol:WINDow4:TRACe:Y[:SCALe]:COUPle", true, true);
            }

            // Both selectors use VIEW1 paths: the enum on the optional SELect node, the integer on
            // NSELect.
            scpi.SetScpiCommand(this.m_viewType, ":DISPlay:PCONtrol:VIEW1[:SELect]");
            scpi.SetScpiQuery(this.m_viewType, ":DISPlay:PCONtrol:VIEW1[:SELect]");
            scpi.SetScpiCommand(this.m_viewTypeNum, ":DISPlay:PCONtrol:VIEW1:NSELect");
            scpi.SetScpiQuery(this.m_viewTypeNum, ":DISPlay:PCONtrol:VIEW1:NSELect");
        }

        /// <summary>
        /// Tags twelve parameters with the EDGE_DISPLAY save/recall type: the reference value,
        /// scale per division and auto-scale of each axis in both views. The four reference
        /// positions, both view selectors and the impedance are not tagged here.
        /// </summary>
        public override void ConnectRecall() {
              this.m_xRefValue_RfEnv.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_xScalePerDiv_RfEnv.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_xAutoScale_RfEnv.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_yRefValue_RfEnv.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_yScalePerDiv_RfEnv.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_yAutoScale_RfEnv.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_xRefValue_PhaseErr.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_xScalePerDiv_PhaseErr.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_xAutoScale_PhaseErr.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_yRefValue_PhaseErr.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_yScalePerDiv_PhaseErr.SaveRecallType = SerializableTags.EDGE_DISPLAY;
              this.m_yAutoScale_PhaseErr.SaveRecallType = SerializableTags.EDGE_DISPLAY;
        }

       /// <summary>
       /// A setter replaces the parameter object itself. The replacement gets none of the limits,
       /// providers or impedance link set in the constructor. It is bound to SCPI and recall only
       /// if it is set before ConnectScpi and ConnectRecall pass the field's object on.
       /// </summary>
       internal ITimeParameter XRefValue_RfEnv { get { return this.m_xRefValue_RfEnv; } set { this.m_xRefValue_RfEnv = value; } }
       internal ITimeParameter XScalePerDiv_RfEnv { get { return this.m_xScalePerDiv_RfEnv; } set { this.m_xScalePerDiv_RfEnv = value; } }
       internal IEnumParameter XRefPos_RfEnv { get { return m_xRefPos_RfEnv; } set { this.m_xRefPos_RfEnv = value; } }
       internal IBooleanParameter XAutoScale_RfEnv { get { return this.m_xAutoScale_RfEnv; } set { this.m_xAutoScale_RfEnv = value; } }
       internal IAmplitudeParameter YRefValue_RfEnv { get { return this.m_yRefValue_RfEnv; } set { this.m_yRefValue_RfEnv = value; } }
       internal IRelativeAmplitudeParameter YScalePerDiv_RfEnv { get { return this.m_yScalePerDiv_RfEnv; } set { this.m_yScalePerDiv_RfEnv = value; } }
       internal IEnumParameter YRefPos_RfEnv { get { return this.m_yRefPos_RfEnv; } set { this.m_yRefPos_RfEnv = value; } }
       internal IBooleanParameter YAutoScale_RfEnv { get { return this.m_yAutoScale_RfEnv; } set { this.m_yAutoScale_RfEnv = value; } }
       internal ITimeParameter XRefValue_PhaseErr { get { return this.m_xRefValue_PhaseErr; } set { this.m_xRefValue_PhaseErr = value; } }
       internal ITimeParameter XScalePerDiv_PhaseErr { get { return this.m_xScalePerDiv_PhaseErr; } set { this.m_xScalePerDiv_PhaseErr = value; } }
        internal IEnumParameter XRefPosition_PhaseErr { get { return m_xRefPos_PhaseErr; } set { this.m_xRefPos_PhaseErr = value; } }
        internal IBooleanParameter XAutoScale_PhaseErr { get { return this.m_xAutoScale_PhaseErr; } set { this.m_xAutoScale_PhaseErr = value; } }
        internal IDoubleParameter YRefValue_PhaseErr { get { return this.m_yRefValue_PhaseErr; } set { this.m_yRefValue_PhaseErr = value; } }
        internal IDoubleParameter YScalePerDiv_PhaseErr { get { return this.m_yScalePerDiv_PhaseErr; } set { this.m_yScalePerDiv_PhaseErr = value; } }
        internal IEnumParameter YRefPosition_PhaseErr { get { return this.m_yRefPos_PhaseErr; } set { this.m_yRefPos_PhaseErr = value; } }
        internal IBooleanParameter YAutoScale_PhaseErr { get { return this.m_yAutoScale_PhaseErr; } set { this.m_yAutoScale_PhaseErr = value; } }
        internal IEnumParameter ViewType { get { return this.m_viewType; } set { this.m_viewType = value; } }
        internal IIntParameter ViewTypeNum { get { return this.m_viewTypeNum; } set { this.m_viewTypeNum = value; } }

        //variables
        private IImpedanceParameter m_commonImpedance;
        /// <summary>
        /// Each view keeps the same eight fields: reference value, scale per division, reference
        /// position and auto-scale, for X and for Y. Only the phase view's Y value fields are plain
        /// doubles.
        /// </summary>
        private ITimeParameter m_xRefValue_RfEnv; 
        private ITimeParameter m_xScalePerDiv_RfEnv; 
        private IEnumParameter m_xRefPos_RfEnv;
        private IBooleanParameter m_xAutoScale_RfEnv;
        private IAmplitudeParameter m_yRefValue_RfEnv;
        private IRelativeAmplitudeParameter m_yScalePerDiv_RfEnv;
        private IEnumParameter m_yRefPos_RfEnv;
        private IBooleanParameter m_yAutoScale_RfEnv;
        private ITimeParameter m_xRefValue_PhaseErr;
        private ITimeParameter m_xScalePerDiv_PhaseErr;
        private IEnumParameter m_xRefPos_PhaseErr;
        private IBooleanParameter m_xAutoScale_PhaseErr;
        private IDoubleParameter m_yRefValue_PhaseErr;
        private IDoubleParameter m_yScalePerDiv_PhaseErr;
        private IEnumParameter m_yRefPos_PhaseErr;
        private IBooleanParameter m_yAutoScale_PhaseErr;
        private IEnumParameter m_viewType;
        private IIntParameter m_viewTypeNum;

        // statics
        static int m_refLevelRpgRate = 24;
        /// <summary>
        /// Knob ticks per revolution for the scale parameters. Like the reference-level rate above,
        /// it is a static shared by all instances and read only in the constructor. A change
        /// therefore affects only parameters built afterwards.
        /// </summary>
        static int m_scalePdivRpgRate = 24;

        // class for provider
        public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// The state dictionary is accepted but neither stored nor read, so the provider holds
            /// no state.
            /// </summary>
            public ScalePdivRpgProvider(IDataDictionary state)
            {
            }

            #region INumericStepProvider<double> Members
            /// <summary>
            /// Moves the value by one tenth of the current value per tick, computed once and not
            /// compounded. For 4e-3, one tick gives 4.4e-3 and -1 gives 3.6e-3. Three ticks give
            /// 5.2e-3 rather than 4e-3 × 1.1³. Zero ticks return the value unchanged, and a current
            /// value of 0 stays 0 for any tick count.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {

                double temp = curVal / 10;
                double tmp2 = numTicks * temp;
                double retVal = curVal + tmp2;
                return retVal;
            }

            #endregion
        }

        private PPDSequence m_ppdSequence;
    }
}
