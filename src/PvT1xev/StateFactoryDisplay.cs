/*
 * Builds and configures the display parameters of a power-versus-time measurement: X and Y axis
 * reference level, scale per division, reference position and auto-scaling for four views, plus
 * trace hold, limit mask, threshold line, current data and view selection settings. Each parameter
 * gets a key, display formatting, limits, step and knob (RPG) providers, a save/recall category
 * and, for most, a SCPI path built from ":DISPlay:" and the measurement node. The constructor
 * first builds the RF envelope and region parameters. It then calls ConfigureDataObjects to build
 * the rise, fall and view parameters. Only after that does it attach the nested reference-level
 * providers, which read the scale-per-division parameters each time they are called.
 */
using System.ComponentModel;
using System.Drawing;

using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;

namespace BriroDor.Measurements.PvT1xev
{   
    /// <summary>
    /// Holds every display parameter as a field. The RF envelope and region fields are filled in
    /// the constructor, while the rise, fall, view-switch and current-data fields are filled in
    /// ConfigureDataObjects and stay null until that call returns.
    /// </summary>
    [DesignerCategory("")]
	public class StateFactoryDisplay : StateFactoryBase
	{
		/// <summary>
		/// A single 50 Ω impedance parameter is assigned as Impedance to both the RF envelope and
		/// the region Y reference levels, so they share one instance; the rise and fall Y reference
		/// levels get no Impedance here.
		/// </summary>
		IImpedanceParameter m_CommonImpedance;
		
		/* /// RF Envelope view */
		ITimeParameter m_XRefLevel_RfEnv;
		/// <summary>
		/// RF envelope X axis, addressed through VIEW1: time reference, seconds per division
		/// bounded to 1 ns to 1 s, reference position and auto-scale flag.
		/// </summary>
		ITimeParameter m_XScalePerDiv_RfEnv;
		IEnumParameter m_XRefPosition_RfEnv;
		IBooleanParameter m_XAutoScale_RfEnv;

		/* /// RF Envelope...Region view */
		ITimeParameter m_XRefLevel_RfEnvRegion;
		/// <summary>
		/// Region counterparts of the RF envelope X fields, addressed through VIEW3 with the same
		/// limits and providers.
		/// </summary>
		ITimeParameter m_XScalePerDiv_RfEnvRegion;
		IEnumParameter m_XRefPosition_RfEnvRegion;
		IBooleanParameter m_XAutoScale_RfEnvRegion;

		/* /// Rise view */
		ITimeParameter m_XRefLevel_Rise;
		/// <summary>
		/// Rise view X axis fields, addressed through VIEW2 WINDow1 and created in
		/// ConfigureDataObjects with a centred reference position.
		/// </summary>
		ITimeParameter m_XScalePerDiv_Rise;
		IEnumParameter m_XRefPosition_Rise;
		IBooleanParameter m_XAutoScale_Rise;

		/* /// Fall view */
		ITimeParameter m_XRefLevel_Fall;
		/// <summary>
		/// Fall view X axis fields, addressed through VIEW2 WINDow2; their reference level default
		/// mirrors the rise one with the opposite sign.
		/// </summary>
		ITimeParameter m_XScalePerDiv_Fall;
		IEnumParameter m_XRefPosition_Fall;
		IBooleanParameter m_XAutoScale_Fall;

		/* /// RF Envelope view - Y */
		IAmplitudeParameter m_YRefLevel_RfEnv;
		/// <summary>
		/// Y scale per division in dB. The RF envelope, region, rise and fall instances each size
		/// the step and knob moves of their matching Y reference level, so changing one changes how
		/// far that reference level moves.
		/// </summary>
		IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
		IEnumParameter m_YRefPosition_RfEnv;
		IBooleanParameter m_YAutoScale_RfEnv;
		
		/* /// RF Envelope...Region view - Y */
		IAmplitudeParameter m_YRefLevel_RfEnvRegion;
		IRelativeAmplitudeParameter m_YScalePerDiv_RfEnvRegion;
		IEnumParameter m_YRefPosition_RfEnvRegion;
		IBooleanParameter m_YAutoScale_RfEnvRegion;

		/* /// Rise view - Y */
		IAmplitudeParameter m_YRefLevel_Rise;
		IRelativeAmplitudeParameter m_YScalePerDiv_Rise;
		IEnumParameter m_YRefPosition_Rise;
		IBooleanParameter m_YAutoScale_Rise;
		
		/* /// Fall view - Y */
		IAmplitudeParameter m_YRefLevel_Fall;
		IRelativeAmplitudeParameter m_YScalePerDiv_Fall;
		IEnumParameter m_YRefPosition_Fall;
		IBooleanParameter m_YAutoScale_Fall;
		
		/// <summary>
		/// These flags have no SCPI path and use RecallType.None, so they start false and are left
		/// out of saved display state.
		/// </summary>
		IBooleanParameter m_DoYAutoScale_RfEnv;
		IBooleanParameter m_DoYAutoScale_RfEnvRegion;
		
		/// <summary>
		/// Max and min hold trace states are off by default, saved with display state and addressed
		/// under VIEW1.
		/// </summary>
		IBooleanParameter m_MaxHoldState;
		IBooleanParameter m_MinHoldState;
		/// <summary>
		/// The mask and threshold line states default on and are saved with display state; their
		/// SCPI paths are attached only at the end of ConfigureDataObjects. The AllowToShow flags
		/// default off and are not saved.
		/// </summary>
		IBooleanParameter m_LimitMaskState;
		IBooleanParameter m_AllowToShowLimitMask;
		IBooleanParameter m_BurstSearchThresholdLineState;
		IBooleanParameter m_AllowToShowBurstSearchThresholdLine;
		
		/// <summary>
		/// Knob ticks per revolution given to all four X reference level parameters. Because the
		/// field is static, a change here affects every instance created afterwards.
		/// </summary>
		static int m_refLevelRpgRate = 24;
		
		/// <summary>
		/// View selection parameters created in ConfigureDataObjects and open to derived classes;
		/// of these four, only m_ViewSwitch is given a SCPI path.
		/// </summary>
		protected IEnumParameter m_ViewSwitch;
		protected IIntParameter  m_ViewSwitchNum;
		protected IEnumParameter m_RootViewSwitch;
		protected IEnumParameter m_RegionViewSwitch;
		/// <summary>
		/// Current data flag that defaults on and is saved with display state, with no SCPI path in
		/// this class.
		/// </summary>
		IBooleanParameter m_CurrentData;
		
		/// <summary>
		/// Knob provider for X scale per division that moves by an amount proportional to the
		/// current value rather than by a fixed amount.
		/// </summary>
		[DesignerCategory("")]
        public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Adds one tenth of the starting value per tick, all computed from that starting
            /// value: 8.33e-5 s with 3 ticks gives 8.33e-5 + 3 × 8.33e-6 = 1.0829e-4 s. A zero
            /// value stays zero, and negative ticks shrink the value.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                double valTenth = curVal/10;
                double valToAdd = numTicks * valTenth;

                return curVal + valToAdd;
            }
        }
		/// <summary>
		/// Arrow-key step provider for a Y reference level that moves it by one whole scale
		/// division of the linked scale-per-division parameter.
		/// </summary>
		[DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// The linked scale-per-division parameter is read again on every call, so the step
            /// follows later changes to it.
            /// </summary>
            IDoubleParameter m_ScaleDiv;
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }
            /// <summary>
            /// Only the sign of stepCount matters. With a 10 dBm reference and 10 dB per division,
            /// any negative count gives 0 dBm and any positive count gives 20 dBm, so a count of 3
            /// still moves only one division. A count of zero takes the else branch and also steps
            /// up.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                double scaleDiv = m_ScaleDiv.Value;
                double nextVal = 0;
                if (stepCount < 0)
                {
                    nextVal = curVal - scaleDiv;
                }
                else
                {
                    nextVal = curVal + scaleDiv;
                }
                return nextVal;
            }
        }
		/// <summary>
		/// Knob provider for a Y reference level that moves a tenth of a scale division per tick,
		/// so ten ticks equal one RefLevelStepProvider step.
		/// </summary>
		[DesignerCategory("")]
        public class RefLevelRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            IDoubleParameter m_ScaleDiv;
            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }
            public double GetNextValue(double curVal, int numTicks)
            {
                // With 10 dB per division each tick is 1 dB, so 5 ticks from 10 dBm gives 15 dBm
                // and -5 ticks gives 5 dBm.
                double scaleDiv = m_ScaleDiv.Value/10;
                double valToAdd = numTicks * scaleDiv;

                return curVal + valToAdd;
            }
        }
        /// <summary>
        /// Takes the measurement's SCPI node name; the base class receives a fixed name, not
        /// measNode.
        /// </summary>
        public StateFactoryDisplay(string measNode) :
			base("StateFactoryDisplay")
		{
			InitializeComponent();
            // Prefix for every SCPI path in this class. With measNode "PVT", the RF envelope X
            // reference becomes ":DISPlay:PVT:VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel". The same
            // string is passed to ConfigureDataObjects as header.
            string nodeName = ":DISPlay:"+measNode;
			// Created first because the Y reference levels below take it as their Impedance;
			// DefaultValue and Value both start at 50.
			m_CommonImpedance = new ImpedanceParameter();
			m_CommonImpedance.Key = "PVT_CommonImpedance";
			m_CommonImpedance.FormatString = "{0:A5}Ω";
			m_CommonImpedance.DefaultValue = 50;
			m_CommonImpedance.Value = 50;
			m_XRefLevel_RfEnv = new TimeParameter();
            m_XRefLevel_RfEnv.DisplayName = "X Ref";
            m_XRefLevel_RfEnv.FormatString = "{0:A5}s";
            m_XRefLevel_RfEnv.FormattedValue = "1.000 s";
            m_XRefLevel_RfEnv.Key = "PVT_XRefLevel_RfEnv";
            // The knob moves the time reference by 1 µs per tick and each arrow step moves it by
            // 200 µs, regardless of the current scale per division.
            m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(0.000001);
            m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(0.0002);

            m_XRefLevel_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XRefLevel_RfEnv, nodeName+":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");

            m_XScalePerDiv_RfEnv = new TimeParameter();
            m_XScalePerDiv_RfEnv.Key = "PVT_XScalePerDiv_RfEnv";
            m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
            m_XScalePerDiv_RfEnv.FormatString = "{0:A5}s";
            m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
            // Scale per division is bounded between 1 ns and 1 s; its default and value are set
            // later, in ConfigureDataObjects, to 83.3 µs.
            m_XScalePerDiv_RfEnv.MaxValue = 1;
            m_XScalePerDiv_RfEnv.MinValue = 0.000000001;
            // Arrow steps use ThreePPDStepProvider, while the knob uses the proportional
            // ScalePdivRpgProvider defined above.
            m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_XScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider();

            m_XScalePerDiv_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XScalePerDiv_RfEnv, nodeName+":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");

            // Members are added explicitly with display text, SCPI mnemonic and index, so
            // RPOSition maps to LEFT, CENTer and RIGHt. The rise and fall position parameters are
            // instead constructed with true and add no members.
            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(false, null);
            m_XRefPosition_RfEnv.Key = "PVT_XRefPosition_RfEnv";
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            // Value is copied from DefaultValue, so both start at Left.
            m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
            m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;

            m_XRefPosition_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XRefPosition_RfEnv,nodeName+":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");
			
			m_XAutoScale_RfEnv = new BooleanParameter();
			m_XAutoScale_RfEnv.Key = "PVT_XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayName = "Auto Scaling";
            // Auto-scaling starts on; its SCPI path ends in COUPle.
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true;

            m_XAutoScale_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XAutoScale_RfEnv, nodeName+":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
			
			/* /// RF Envelope...Region view */
			m_XRefLevel_RfEnvRegion = new TimeParameter();
            // Region X reference, configured like the RF envelope one apart from its key and VIEW3
            // path. ConfigureDataObjects later sets its default to 0, while the RF envelope
            // default differs.
            m_XRefLevel_RfEnvRegion.DisplayName = "X Ref";
            m_XRefLevel_RfEnvRegion.FormatString = "{0:A5}s";
            m_XRefLevel_RfEnvRegion.FormattedValue = "1.000 s";
            m_XRefLevel_RfEnvRegion.Key = "PVT_XRefLevel_RfEnvRegion";
            m_XRefLevel_RfEnvRegion.RpgProvider = new LinearSequenceProvider(0.000001);
            m_XRefLevel_RfEnvRegion.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_RfEnvRegion.StepProvider = new LinearSequenceProvider(0.0002);

            m_XRefLevel_RfEnvRegion.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XRefLevel_RfEnvRegion,nodeName+":VIEW3:WINDow:TRACe:X[:SCALe]:RLEVel");

            m_XScalePerDiv_RfEnvRegion = new TimeParameter();
            m_XScalePerDiv_RfEnvRegion.Key = "PVT_XScalePerDiv_RfEnvRegion";
            m_XScalePerDiv_RfEnvRegion.DisplayName = "X Scale/Div";
            m_XScalePerDiv_RfEnvRegion.FormatString = "{0:A5}s";
            m_XScalePerDiv_RfEnvRegion.FormattedValue = "1.0 s";
            // Same 1 ns to 1 s range as the RF envelope scale.
            m_XScalePerDiv_RfEnvRegion.MaxValue = 1;
            m_XScalePerDiv_RfEnvRegion.MinValue = 0.000000001;
            m_XScalePerDiv_RfEnvRegion.StepProvider = new ThreePPDStepProvider();
            m_XScalePerDiv_RfEnvRegion.RpgProvider = new ScalePdivRpgProvider();

            m_XScalePerDiv_RfEnvRegion.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XScalePerDiv_RfEnvRegion,nodeName+":VIEW3:WINDow:TRACe:X[:SCALe]:PDIVision");

            // Same explicit Left, Center and Right members as the RF envelope position.
            m_XRefPosition_RfEnvRegion = new EnumParameter<XRefPosition>(false, null);
            m_XRefPosition_RfEnvRegion.Key = "PVT_XRefPosition_RfEnvRegion";
            m_XRefPosition_RfEnvRegion.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnvRegion.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnvRegion.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RfEnvRegion.DefaultValue = XRefPosition.Left;
            m_XRefPosition_RfEnvRegion.Value = m_XRefPosition_RfEnvRegion.DefaultValue;

            m_XRefPosition_RfEnvRegion.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XRefPosition_RfEnvRegion,nodeName+":VIEW3:WINDow:TRACe:X[:SCALe]:RPOSition");
			
			m_XAutoScale_RfEnvRegion = new BooleanParameter();
			m_XAutoScale_RfEnvRegion.Key = "PVT_XAutoScale_RfEnvRegion";
            m_XAutoScale_RfEnvRegion.DisplayName = "Auto Scaling";
            m_XAutoScale_RfEnvRegion.DefaultValue = true;
            m_XAutoScale_RfEnvRegion.Value = true;

            m_XAutoScale_RfEnvRegion.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XAutoScale_RfEnvRegion, nodeName+":VIEW3:WINDow:TRACe:X[:SCALe]:COUPle");
			
            // The region Y axis is created here, before the RF envelope Y axis, but its step and
            // knob providers are attached only at the end of the constructor.
            m_YRefLevel_RfEnvRegion = new AmplitudeParameter();
            m_YRefLevel_RfEnvRegion.DefaultValue = 10;
            m_YRefLevel_RfEnvRegion.DisplayName = "Y Ref";
            m_YRefLevel_RfEnvRegion.FormatString = "{0:A4}dBm";
            m_YRefLevel_RfEnvRegion.FormattedValue = "-10.000 dBm";
            // Uses the shared impedance instance.
            m_YRefLevel_RfEnvRegion.Impedance = m_CommonImpedance;
            m_YRefLevel_RfEnvRegion.Key = "PVT_YRefLevel_RfEnvRegion";
            // The reference level is bounded to ±250 dBm.
            m_YRefLevel_RfEnvRegion.MaxValue = 250;
            m_YRefLevel_RfEnvRegion.MinValue = -250;

            m_YRefLevel_RfEnvRegion.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_YRefLevel_RfEnvRegion, nodeName+":VIEW3:WINDow:TRACe:Y[:SCALe]:RLEVel");
            m_YRefLevel_RfEnvRegion.Value = 10;
			
			// Scale per division defaults to 10 dB within 0.1 to 20 dB; this instance is passed to
			// the region reference level providers at the end of the constructor.
			m_YScalePerDiv_RfEnvRegion = new RelativeAmplitudeParameter();
			m_YScalePerDiv_RfEnvRegion.DefaultValue = 10;
			m_YScalePerDiv_RfEnvRegion.DisplayName = "Y Scale/Div";
			m_YScalePerDiv_RfEnvRegion.FormatString = "{0:A4}dB";
			m_YScalePerDiv_RfEnvRegion.Key = "PVT_YScalePerDiv_RfEnvRegion";
			m_YScalePerDiv_RfEnvRegion.MaxValue = 20;
			m_YScalePerDiv_RfEnvRegion.MinValue = 0.1;
			m_YScalePerDiv_RfEnvRegion.StepProvider = new ThreePPDStepProvider();
			// The knob moves the Y scale by a fixed 1 dB per tick, unlike the proportional X scale
			// knob.
			m_YScalePerDiv_RfEnvRegion.RpgProvider = new LinearSequenceProvider(1);

			m_YScalePerDiv_RfEnvRegion.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YScalePerDiv_RfEnvRegion, nodeName+":VIEW3:WINDow:TRACe:Y[:SCALe]:PDIVision");
			m_YScalePerDiv_RfEnvRegion.Value = 10;
			
			// Built with true and no members; it starts at Top.
			m_YRefPosition_RfEnvRegion = new EnumParameter<YRefPosition>(true, null);
			m_YRefPosition_RfEnvRegion.DefaultValue = YRefPosition.Top;
			m_YRefPosition_RfEnvRegion.Key = "PVT_YRefPosition_RfEnvRegion";

            m_YRefPosition_RfEnvRegion.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YRefPosition_RfEnvRegion, nodeName+":VIEW3:WINDow:TRACe:Y[:SCALe]:RPOSition");
			m_YRefPosition_RfEnvRegion.Value = YRefPosition.Top;

			// Region Y auto-scaling starts on.
			m_YAutoScale_RfEnvRegion = new BooleanParameter();
			m_YAutoScale_RfEnvRegion.DefaultValue = true;
			m_YAutoScale_RfEnvRegion.DisplayName = "Auto Scaling";
			m_YAutoScale_RfEnvRegion.Key = "PVT_YAutoScale_RfEnvRegion";
            m_YAutoScale_RfEnvRegion.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YAutoScale_RfEnvRegion, nodeName+":VIEW3:WINDow:TRACe:Y[:SCALe]:COUPle");
			m_YAutoScale_RfEnvRegion.Value = true;
			
			/* /// RF Envelope view - Y */
			m_YRefLevel_RfEnv = new AmplitudeParameter();
			// RF envelope Y reference, configured like the region one with the same 10 dBm start,
			// ±250 dBm range and shared impedance.
			m_YRefLevel_RfEnv.DefaultValue = 10;
			m_YRefLevel_RfEnv.DisplayName = "Y Ref";
			m_YRefLevel_RfEnv.FormatString = "{0:A4}dBm";
			m_YRefLevel_RfEnv.FormattedValue = "-10.000 dBm";
			m_YRefLevel_RfEnv.Impedance = m_CommonImpedance;
			// This key and the scale and position keys below carry no PVT_ prefix, unlike every
			// other axis key in this class.
			m_YRefLevel_RfEnv.Key = "YRefValue";
			m_YRefLevel_RfEnv.MaxValue = 250;
			m_YRefLevel_RfEnv.MinValue = -250;
            m_YRefLevel_RfEnv.SaveRecallType = RecallType.Display;

            SetScpiCommand(m_YRefLevel_RfEnv, nodeName+":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
            m_YRefLevel_RfEnv.Value = 10;

            // Scale per division for the RF envelope; the constructor's final lines tie its
            // current value to the size of the reference level's steps and knob ticks.
            m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            m_YScalePerDiv_RfEnv.DefaultValue = 10;
            m_YScalePerDiv_RfEnv.DisplayName = "Y Scale/Div";
            m_YScalePerDiv_RfEnv.FormatString = "{0:A4}dB";
            m_YScalePerDiv_RfEnv.Key = "YScalePerDiv";
            m_YScalePerDiv_RfEnv.MaxValue = 20;
            m_YScalePerDiv_RfEnv.MinValue = 0.1;
            m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_YScalePerDiv_RfEnv.RpgProvider = new LinearSequenceProvider(1);

            m_YScalePerDiv_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_YScalePerDiv_RfEnv, nodeName+":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            m_YScalePerDiv_RfEnv.Value = 10;

            m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(true, null);
            m_YRefPosition_RfEnv.DefaultValue = YRefPosition.Top;
            m_YRefPosition_RfEnv.Key = "YRefPosition";

            m_YRefPosition_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_YRefPosition_RfEnv, nodeName+":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            m_YRefPosition_RfEnv.Value = YRefPosition.Top;

            m_YAutoScale_RfEnv = new BooleanParameter();
            m_YAutoScale_RfEnv.DefaultValue = true;
            m_YAutoScale_RfEnv.DisplayName = "Auto Scaling";
            m_YAutoScale_RfEnv.Key = "PVT_YAutoScale_RfEnv";

            m_YAutoScale_RfEnv.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_YAutoScale_RfEnv, nodeName+":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
            m_YAutoScale_RfEnv.Value = true;

            // Max hold trace state under VIEW1, off by default; Value is copied from DefaultValue.
            m_MaxHoldState = new BooleanParameter();
            m_MaxHoldState.DefaultValue = false;
            m_MaxHoldState.DisplayName = "MaxHoldState";
            m_MaxHoldState.Key = "PVT_MaxHoldState";

            m_MaxHoldState.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_MaxHoldState, nodeName+":VIEW1:WINDow:TRACe:MAXHold[:STATe]");
            m_MaxHoldState.Value = m_MaxHoldState.DefaultValue;

            // Min hold works like max hold, with its own MINHold path.
            m_MinHoldState = new BooleanParameter();
            m_MinHoldState.DefaultValue = false;
            m_MinHoldState.DisplayName = "MinHoldState";
            m_MinHoldState.Key = "PVT_MinHoldState";

            m_MinHoldState.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_MinHoldState, nodeName+":VIEW1:WINDow:TRACe:MINHold[:STATe]");
            m_MinHoldState.Value = m_MinHoldState.DefaultValue;
			
			// Not saved and without a SCPI path; starts false.
			m_DoYAutoScale_RfEnv = new BooleanParameter();
            m_DoYAutoScale_RfEnv.DefaultValue = false;
            m_DoYAutoScale_RfEnv.Key = "PVT_DoYAutoScale_RfEnv";
            m_DoYAutoScale_RfEnv.SaveRecallType = RecallType.None;
            m_DoYAutoScale_RfEnv.Value = m_DoYAutoScale_RfEnv.DefaultValue;
			
			m_DoYAutoScale_RfEnvRegion = new BooleanParameter();
            m_DoYAutoScale_RfEnvRegion.DefaultValue = false;
            m_DoYAutoScale_RfEnvRegion.Key = "PVT_DoYAutoScale_RfEnvRegion";
            m_DoYAutoScale_RfEnvRegion.SaveRecallType = RecallType.None;
            m_DoYAutoScale_RfEnvRegion.Value = m_DoYAutoScale_RfEnvRegion.DefaultValue;
			
			// Limit mask visibility starts on and is saved with display state; its SCPI path is
			// attached at the end of ConfigureDataObjects.
			m_LimitMaskState = new BooleanParameter();
            m_LimitMaskState.DefaultValue = true;
            m_LimitMaskState.DisplayName = "LimitMaskState";
            m_LimitMaskState.Key = "PVT_LimitMaskState";

            m_LimitMaskState.SaveRecallType = RecallType.Display;
            m_LimitMaskState.Value = m_LimitMaskState.DefaultValue;
			
			// Starts false and is not saved, so its value does not survive save/recall.
			m_AllowToShowLimitMask = new BooleanParameter();
            m_AllowToShowLimitMask.DefaultValue = false;
            m_AllowToShowLimitMask.DisplayName = "AllowToShowLimitMask";
            m_AllowToShowLimitMask.Key = "PVT_AllowToShowLimitMask";
            m_AllowToShowLimitMask.SaveRecallType = RecallType.None;
            m_AllowToShowLimitMask.Value = m_AllowToShowLimitMask.DefaultValue;
			
			// Threshold line state starts on; its path is attached together with the mask path at
			// the end of ConfigureDataObjects.
			m_BurstSearchThresholdLineState = new BooleanParameter();
            m_BurstSearchThresholdLineState.DefaultValue = true;
            m_BurstSearchThresholdLineState.DisplayName = "BurstSearchThresholdLineState";
            m_BurstSearchThresholdLineState.Key = "PVT_BurstSearchThresholdLineState";

            m_BurstSearchThresholdLineState.SaveRecallType = RecallType.Display;
            m_BurstSearchThresholdLineState.Value = m_BurstSearchThresholdLineState.DefaultValue;
			
			// Like AllowToShowLimitMask: off and not saved.
			m_AllowToShowBurstSearchThresholdLine = new BooleanParameter();
            m_AllowToShowBurstSearchThresholdLine.DefaultValue = false;
            m_AllowToShowBurstSearchThresholdLine.DisplayName = "AllowToShowBurstSearchThresholdLine";
            m_AllowToShowBurstSearchThresholdLine.Key = "PVT_AllowToShowBurstSearchThresholdLine";
            m_AllowToShowBurstSearchThresholdLine.SaveRecallType = RecallType.None;
            m_AllowToShowBurstSearchThresholdLine.Value = m_AllowToShowBurstSearchThresholdLine.DefaultValue;
			
			// Must run before the provider wiring below, because it creates the rise and fall Y
			// fields those lines read. It also overrides defaults of the RF envelope and region X
			// parameters set above.
			ConfigureDataObjects(nodeName);
			
			// Set after the call above, which creates the Rise and Fall parameters
			m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_RfEnv);
            // Both providers hold the scale parameter itself, not its number, so an arrow step
            // moves one current division and a knob tick moves a tenth of one.
            m_YRefLevel_RfEnv.RpgProvider  = new RefLevelRpgProvider(this.m_YScalePerDiv_RfEnv);                        
			// Rise and fall pair their reference levels with their own scale parameters, so each
			// window steps by its own division.
			m_YRefLevel_Rise.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_Rise);
            m_YRefLevel_Rise.RpgProvider = new RefLevelRpgProvider(this.m_YScalePerDiv_Rise);
            m_YRefLevel_Fall.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_Fall);
            m_YRefLevel_Fall.RpgProvider = new RefLevelRpgProvider(this.m_YScalePerDiv_Fall);
            // The region view completes the four pairs; none of the Y reference levels has step or
            // knob providers before these lines.
            m_YRefLevel_RfEnvRegion.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_RfEnvRegion);
            m_YRefLevel_RfEnvRegion.RpgProvider = new RefLevelRpgProvider(this.m_YScalePerDiv_RfEnvRegion);
		}
		
		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// header is the ":DISPlay:" node prefix built by the constructor. The method first adjusts
		/// the RF envelope and region X parameters already created, then builds the rise and fall
		/// axes, the view switches and the current data flag. It finally attaches SCPI paths to the
		/// mask and threshold line states created in the constructor.
		/// </summary>
		private void ConfigureDataObjects(string header) 
		{
			// Set defaults on a few parameters that are affected by factory 'remembers'
			m_XRefLevel_RfEnv.DefaultValue = -0.00041667;     
			// X references for both views are bounded to ±10 s.
			m_XRefLevel_RfEnv.MaxValue = 10;
			m_XRefLevel_RfEnv.MinValue = -10;
			m_XRefLevel_RfEnv.Value = 0;
			m_XRefLevel_RfEnvRegion.DefaultValue = 0;      		
			m_XRefLevel_RfEnvRegion.MaxValue = 10;
			m_XRefLevel_RfEnvRegion.MinValue = -10;
			m_XRefLevel_RfEnvRegion.Value = 0; 
			// Both views default to 83.3 µs per division; the constructor had given them only a
			// range.
			m_XScalePerDiv_RfEnv.DefaultValue = 8.33e-05;
			m_XScalePerDiv_RfEnv.Value = 8.33e-05;
			m_XScalePerDiv_RfEnvRegion.DefaultValue = 8.33e-05;
			m_XScalePerDiv_RfEnvRegion.Value = 8.33e-05;
			
			#region Rise View
            // Rise X reference defaults to -93.83 µs, with the same ±10 s range, 1 µs knob, 200 µs
            // arrow step and shared knob rate as the RF envelope.
            m_XRefLevel_Rise = new TimeParameter();
			m_XRefLevel_Rise.CustomerVisible = true;
            m_XRefLevel_Rise.DefaultValue = -9.383e-05;
            m_XRefLevel_Rise.DisabledErrorMessage = "";
            m_XRefLevel_Rise.DisplayName = "X Ref";
            m_XRefLevel_Rise.DynamicMax = null;
            m_XRefLevel_Rise.DynamicMin = null;
            m_XRefLevel_Rise.EntryQuantizer = null;
            m_XRefLevel_Rise.FormatString = "{0:A5}s";
            m_XRefLevel_Rise.FormattedValue = "1.000 s";
            m_XRefLevel_Rise.Key = "PVT_XRefLevel_Rise";
            m_XRefLevel_Rise.MaxValue = 10;
            m_XRefLevel_Rise.MinValue = -10;
            m_XRefLevel_Rise.NanAllowed = false;
            m_XRefLevel_Rise.RpgProvider = new LinearSequenceProvider(0.000001);
            m_XRefLevel_Rise.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_Rise.StepProvider = new LinearSequenceProvider(0.0002);

            m_XRefLevel_Rise.SaveRecallType = RecallType.Display;
            // Rise and fall parameters pass two extra true arguments to SetScpiCommand, which the
            // RF envelope and region parameters do not.
            SetScpiCommand(m_XRefLevel_Rise, header+":VIEW2:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);
            m_XRefLevel_Rise.Value = -9.383e-05;

            // Rise X scale defaults to 10 µs per division within 1 ns to 1 s.
            m_XScalePerDiv_Rise = new TimeParameter();
			m_XScalePerDiv_Rise.CustomerVisible = true;
            m_XScalePerDiv_Rise.DefaultValue = 0.00001;
            m_XScalePerDiv_Rise.DisabledErrorMessage = "";
            m_XScalePerDiv_Rise.DisplayName = "X Scale/Div";
            m_XScalePerDiv_Rise.DynamicMax = null;
            m_XScalePerDiv_Rise.DynamicMin = null;
            m_XScalePerDiv_Rise.EntryQuantizer = null;
            m_XScalePerDiv_Rise.FormatString = "{0:A5}s";
            m_XScalePerDiv_Rise.FormattedValue = "1.0 s";
            m_XScalePerDiv_Rise.Key = "PVT_XScalePerDiv_Rise";
            m_XScalePerDiv_Rise.MaxValue =1;
            m_XScalePerDiv_Rise.MinValue = 0.000000001;
            m_XScalePerDiv_Rise.NanAllowed = false;
            m_XScalePerDiv_Rise.StepProvider = new ThreePPDStepProvider();
            // Same split as the other X scales: ThreePPDStepProvider for arrow steps and a
            // proportional tenth-per-tick knob.
            m_XScalePerDiv_Rise.RpgProvider = new ScalePdivRpgProvider();

            m_XScalePerDiv_Rise.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XScalePerDiv_Rise, header+":VIEW2:WINDow1:TRACe:X[:SCALe]:PDIVision", true, true);
            m_XScalePerDiv_Rise.Value = 0.00001;

            // Built with true and no explicit members; it starts at Center, whereas the RF
            // envelope and region positions start at Left.
            m_XRefPosition_Rise = new EnumParameter<XRefPosition>(true, null);
            m_XRefPosition_Rise.DefaultValue = XRefPosition.Center;
            m_XRefPosition_Rise.Key = "PVT_XRefPosition_Rise";

            m_XRefPosition_Rise.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XRefPosition_Rise, header+":VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition", true, true);
            m_XRefPosition_Rise.Value = XRefPosition.Center;

            // Rise X auto-scaling starts on and has WrapAround set, which the RF envelope and
            // region auto-scale flags do not set.
            m_XAutoScale_Rise = new BooleanParameter();
            m_XAutoScale_Rise.CustomerVisible = true;
            m_XAutoScale_Rise.DefaultValue = true;
            m_XAutoScale_Rise.DisabledErrorMessage = "";
            m_XAutoScale_Rise.DisplayName = "";
            m_XAutoScale_Rise.FormatProvider = null;
            m_XAutoScale_Rise.FormattedValue = "On";
            m_XAutoScale_Rise.Key = "PVT_XAutoScale_Rise";

            m_XAutoScale_Rise.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XAutoScale_Rise, header+":VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle", true, true);
            m_XAutoScale_Rise.Value = true;
            m_XAutoScale_Rise.WrapAround = true;
			#endregion
			
			#region Fall View
            // Fall X reference defaults to +93.83 µs, the rise default with the opposite sign;
            // apart from the WINDow2 path, everything else matches the rise reference.
            m_XRefLevel_Fall = new TimeParameter();
			m_XRefLevel_Fall.CustomerVisible = true;
            m_XRefLevel_Fall.DefaultValue = 9.383e-05;
            m_XRefLevel_Fall.DisabledErrorMessage = "";
            m_XRefLevel_Fall.DisplayName = "X Ref";
            m_XRefLevel_Fall.DynamicMax = null;
            m_XRefLevel_Fall.DynamicMin = null;
            m_XRefLevel_Fall.EntryQuantizer = null;
            m_XRefLevel_Fall.FormatString = "{0:A5}s";
            m_XRefLevel_Fall.FormattedValue = "1.000 s";
            m_XRefLevel_Fall.Key = "PVT_XRefLevel_Fall";
            m_XRefLevel_Fall.MaxValue = 10;
            m_XRefLevel_Fall.MinValue = -10;
            m_XRefLevel_Fall.NanAllowed = false;
            m_XRefLevel_Fall.RpgProvider = new LinearSequenceProvider(0.000001);
            m_XRefLevel_Fall.RpgTicksPerRevolution = m_refLevelRpgRate;
            m_XRefLevel_Fall.StepProvider = new LinearSequenceProvider(0.0002);

            m_XRefLevel_Fall.SaveRecallType = RecallType.Display;
            // WINDow2 addresses the fall window where rise uses WINDow1, both under VIEW2.
            SetScpiCommand(m_XRefLevel_Fall, header+":VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel", true, true);
            m_XRefLevel_Fall.Value = 9.383e-05;

            // Fall scale defaults to 10 µs per division, like rise.
            m_XScalePerDiv_Fall = new TimeParameter();
			m_XScalePerDiv_Fall.CustomerVisible = true;
            m_XScalePerDiv_Fall.DefaultValue = 0.00001;
            m_XScalePerDiv_Fall.DisabledErrorMessage = "";
            m_XScalePerDiv_Fall.DisplayName = "X Scale/Div";
            m_XScalePerDiv_Fall.DynamicMax = null;
            m_XScalePerDiv_Fall.DynamicMin = null;
            m_XScalePerDiv_Fall.EntryQuantizer = null;
            m_XScalePerDiv_Fall.FormatString = "{0:A5}s";
            m_XScalePerDiv_Fall.FormattedValue = "1.0 s";
            m_XScalePerDiv_Fall.Key = "PVT_XScalePerDiv_Fall";
            m_XScalePerDiv_Fall.MaxValue = 1;
            m_XScalePerDiv_Fall.MinValue = 0.000000001;
            m_XScalePerDiv_Fall.NanAllowed = false;
            m_XScalePerDiv_Fall.StepProvider = new ThreePPDStepProvider();
            m_XScalePerDiv_Fall.RpgProvider = new ScalePdivRpgProvider();

            m_XScalePerDiv_Fall.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XScalePerDiv_Fall, header+":VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision", true, true);
            m_XScalePerDiv_Fall.Value = 0.00001;

            // Fall position starts at Center, like rise.
            m_XRefPosition_Fall = new EnumParameter<XRefPosition>(true, null);
            m_XRefPosition_Fall.DefaultValue = XRefPosition.Center;
            m_XRefPosition_Fall.Key = "PVT_XRefPosition_Fall";

            m_XRefPosition_Fall.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XRefPosition_Fall, header+":VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition", true, true);
            m_XRefPosition_Fall.Value = XRefPosition.Center;

            m_XAutoScale_Fall = new BooleanParameter();
			m_XAutoScale_Fall.CustomerVisible = true;
            m_XAutoScale_Fall.DefaultValue = true;
            m_XAutoScale_Fall.DisabledErrorMessage = "";
            m_XAutoScale_Fall.DisplayName = "";
            m_XAutoScale_Fall.FormatProvider = null;
            m_XAutoScale_Fall.FormattedValue = "On";
            m_XAutoScale_Fall.Key = "PVT_XAutoScale_Fall";

            m_XAutoScale_Fall.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_XAutoScale_Fall, header+":VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle", true, true);
            m_XAutoScale_Fall.Value = true;
            m_XAutoScale_Fall.WrapAround = true;
			#endregion
			
			#region Rise View
            // Rise Y reference starts at 10 dBm within ±250 dBm and has no Impedance assigned. The
            // constructor attaches its step and knob providers after this method returns.
            m_YRefLevel_Rise = new AmplitudeParameter();
			m_YRefLevel_Rise.CustomerVisible = true;
            m_YRefLevel_Rise.DefaultValue = 10;
            m_YRefLevel_Rise.DisabledErrorMessage = "";
            m_YRefLevel_Rise.DisplayName = "Y Ref";
            m_YRefLevel_Rise.DynamicMax = null;
            m_YRefLevel_Rise.DynamicMin = null;
            m_YRefLevel_Rise.EntryQuantizer = null;
            m_YRefLevel_Rise.FormatString = "{0:A4}dBm";
            m_YRefLevel_Rise.FormattedValue = "-10.00 dBm";
            m_YRefLevel_Rise.Key = "PVT_YRefLevel_Rise";
            m_YRefLevel_Rise.MaxValue = 250;
            m_YRefLevel_Rise.MinValue = -250;
            m_YRefLevel_Rise.NanAllowed = false;

            m_YRefLevel_Rise.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_YRefLevel_Rise, header+":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel", true, true);
            m_YRefLevel_Rise.Value = 10;
			
			// Rise Y scale is 10 dB within 0.1 to 20 dB with a 1 dB knob; the constructor later
			// passes it to both reference-level providers of m_YRefLevel_Rise.
			m_YScalePerDiv_Rise = new RelativeAmplitudeParameter();
			m_YScalePerDiv_Rise.CustomerVisible = true;
			m_YScalePerDiv_Rise.DefaultValue = 10;
			m_YScalePerDiv_Rise.DisabledErrorMessage = "";
			m_YScalePerDiv_Rise.DisplayName = "Y Scale/Div";
			m_YScalePerDiv_Rise.DynamicMax = null;
			m_YScalePerDiv_Rise.DynamicMin = null;
			m_YScalePerDiv_Rise.EntryQuantizer = null;
			m_YScalePerDiv_Rise.FormatString = "{0:A4}dB";
			m_YScalePerDiv_Rise.FormattedValue = "10.000 dB";
			m_YScalePerDiv_Rise.Key = "PVT_YScalePerDiv_Rise";
			m_YScalePerDiv_Rise.MaxValue = 20;
			m_YScalePerDiv_Rise.MinValue = 0.1;
			m_YScalePerDiv_Rise.NanAllowed = false;
			m_YScalePerDiv_Rise.StepProvider = new ThreePPDStepProvider();
			m_YScalePerDiv_Rise.RpgProvider = new LinearSequenceProvider(1);

			m_YScalePerDiv_Rise.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YScalePerDiv_Rise, header+":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision", true, true);
			m_YScalePerDiv_Rise.Value = 10;
			
			m_YRefPosition_Rise = new EnumParameter<YRefPosition>(true, null);
			m_YRefPosition_Rise.DefaultValue = YRefPosition.Top;
			m_YRefPosition_Rise.Key = "PVT_YRefPosition_Rise";

            m_YRefPosition_Rise.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YRefPosition_Rise, header+":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition", true, true);
			m_YRefPosition_Rise.Value = YRefPosition.Top;

			// Rise Y auto-scaling starts on and has WrapAround set.
			m_YAutoScale_Rise = new BooleanParameter();
			m_YAutoScale_Rise.CustomerVisible = true;
			m_YAutoScale_Rise.DefaultValue = true;
			m_YAutoScale_Rise.DisabledErrorMessage = "";
			m_YAutoScale_Rise.DisplayName = "";
			m_YAutoScale_Rise.FormatProvider = null;
			m_YAutoScale_Rise.FormattedValue = "On";
			m_YAutoScale_Rise.Key = "PVT_YAutoScale_Rise";

            m_YAutoScale_Rise.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YAutoScale_Rise, header+":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle", true, true);
			m_YAutoScale_Rise.Value = true;
			m_YAutoScale_Rise.WrapAround = true;
			#endregion
			
			#region Fall View
			// Fall Y reference mirrors the rise one, on WINDow2.
			m_YRefLevel_Fall = new AmplitudeParameter();
			m_YRefLevel_Fall.CustomerVisible = true;
			m_YRefLevel_Fall.DefaultValue = 10;
			m_YRefLevel_Fall.DisabledErrorMessage = "";
			m_YRefLevel_Fall.DisplayName = "Y Ref";
			m_YRefLevel_Fall.DynamicMax = null;
			m_YRefLevel_Fall.DynamicMin = null;
			m_YRefLevel_Fall.EntryQuantizer = null;
			m_YRefLevel_Fall.FormatString = "{0:A4}dBm";
			m_YRefLevel_Fall.FormattedValue = "-10.00 dBm";
			m_YRefLevel_Fall.Key = "PVT_YRefLevel_Fall";
			m_YRefLevel_Fall.MaxValue = 250;
			m_YRefLevel_Fall.MinValue = -250;
			m_YRefLevel_Fall.NanAllowed = false;

            m_YRefLevel_Fall.SaveRecallType = RecallType.Display;
            SetScpiCommand(m_YRefLevel_Fall, header+":VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel", true, true);
            m_YRefLevel_Fall.Value = 10;
			
			// The fall Y scale later sizes the fall reference level's steps and knob ticks.
			m_YScalePerDiv_Fall = new RelativeAmplitudeParameter();
			m_YScalePerDiv_Fall.CustomerVisible = true;
			m_YScalePerDiv_Fall.DefaultValue = 10;
			m_YScalePerDiv_Fall.DisabledErrorMessage = "";
			m_YScalePerDiv_Fall.DisplayName = "Y Scale/Div";
			m_YScalePerDiv_Fall.DynamicMax = null;
			m_YScalePerDiv_Fall.DynamicMin = null;
			m_YScalePerDiv_Fall.EntryQuantizer = null;
			m_YScalePerDiv_Fall.FormatString = "{0:A4}dB";
			m_YScalePerDiv_Fall.FormattedValue = "10.000 dB";
			m_YScalePerDiv_Fall.Key = "PVT_YScalePerDiv_Fall";
			m_YScalePerDiv_Fall.MaxValue = 20;
			m_YScalePerDiv_Fall.MinValue = 0.1;
			m_YScalePerDiv_Fall.NanAllowed = false;
			m_YScalePerDiv_Fall.StepProvider = new ThreePPDStepProvider();
			m_YScalePerDiv_Fall.RpgProvider = new LinearSequenceProvider(1);

			m_YScalePerDiv_Fall.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YScalePerDiv_Fall, header+":VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision", true, true);
			m_YScalePerDiv_Fall.Value = 10;
			
			m_YRefPosition_Fall = new EnumParameter<YRefPosition>(true, null);
			m_YRefPosition_Fall.DefaultValue = YRefPosition.Top;
			m_YRefPosition_Fall.Key = "PVT_YRefPosition_Fall";

            m_YRefPosition_Fall.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YRefPosition_Fall, header+":VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition", true, true);
			m_YRefPosition_Fall.Value = YRefPosition.Top;

			m_YAutoScale_Fall = new BooleanParameter();
			m_YAutoScale_Fall.CustomerVisible = true;
			m_YAutoScale_Fall.DefaultValue = true;
			m_YAutoScale_Fall.DisabledErrorMessage = "";
			m_YAutoScale_Fall.DisplayName = "";
			m_YAutoScale_Fall.FormatProvider = null;
			m_YAutoScale_Fall.FormattedValue = "On";
			m_YAutoScale_Fall.Key = "PVT_YAutoScale_Fall";

            m_YAutoScale_Fall.SaveRecallType = RecallType.Display;
			SetScpiCommand(m_YAutoScale_Fall ,header+":VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle", true, true);
			m_YAutoScale_Fall.Value = true;
			m_YAutoScale_Fall.WrapAround = true;
			#endregion
			
			#region ViewSwith
			// The view selector has seven members with SCPI mnemonics ALL, BOTH and A to E at
			// indices 0 to 6, and starts at Burst; no SaveRecallType is set on it here.
			m_ViewSwitch = new EnumParameter<ViewSelect>(false, null);
            m_ViewSwitch.DefaultValue = ViewSelect.Burst;
            m_ViewSwitch.Key = "ViewSwitch";
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.Burst, "Burst", "ALL", 0, true, true));
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.RiseAndFall, "RiseAndFall", "BOTH", 1, true, true));
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.RegionA, "RegionA", "A", 2, true, true));
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.RegionB, "RegionB", "B", 3, true, true));
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.RegionC, "RegionC", "C", 4, true, true));
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.RegionD, "RegionD", "D", 5, true, true));
            m_ViewSwitch.Members.Add(new EnumMemberInfo(ViewSelect.RegionE, "RegionE", "E", 6, true, true));

            // Its path sits directly under VIEW1 rather than under a per-view window.
            SetScpiCommand(m_ViewSwitch, header+":VIEW1[:SELect]");
            m_ViewSwitch.Value = ViewSelect.Burst;
            
            // An integer from 1 to 7, spanning as many values as m_ViewSwitch has members; it gets
            // no SCPI path or SaveRecallType here.
            m_ViewSwitchNum = new IntParameter();
            m_ViewSwitchNum.DefaultValue = 1;            
            m_ViewSwitchNum.Key = "ViewSwitchNum";

            m_ViewSwitchNum.MaxValue = 7;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;
            
            // Root view selector starts at Burst, with no members added, no SCPI path and no
            // SaveRecallType here.
            m_RootViewSwitch = new EnumParameter<RootViewSelect>(true,null);
            m_RootViewSwitch.DefaultValue = RootViewSelect.Burst;
            m_RootViewSwitch.Key = "RootViewSwitch";
            m_RootViewSwitch.Value = RootViewSelect.Burst;
            
            // Region view selector starts at RegionF, a member that m_ViewSwitch does not list.
            m_RegionViewSwitch = new EnumParameter<RegionViewSelect>(true,null);
            m_RegionViewSwitch.DefaultValue = RegionViewSelect.RegionF;
            m_RegionViewSwitch.Key = "RegionViewSwitch";
            m_RegionViewSwitch.Value = RegionViewSelect.RegionF;
			#endregion
			
			
			// Current data flag starts on, has WrapAround set and is saved with display state, but
			// gets no SCPI path.
			m_CurrentData = new BooleanParameter();
            m_CurrentData.CustomerVisible = true;
            m_CurrentData.DisplayName = "";
            m_CurrentData.FormatProvider = null;
            m_CurrentData.FormattedValue = "On";
            m_CurrentData.Key = "CurrentData";
            m_CurrentData.WrapAround = true;
            m_CurrentData.DefaultValue = true;
            m_CurrentData.Value = m_CurrentData.DefaultValue;
            m_CurrentData.SaveRecallType = RecallType.Display;
            
            // This path and the next use the measurement node directly rather than a VIEW path,
            // and attach commands to parameters the constructor created before this call.
            SetScpiCommand(m_LimitMaskState, header+":LIMit:MASk");
			
            SetScpiCommand(m_BurstSearchThresholdLineState, header+":BURSt:STHReshold");
            
		}		   
	}
}
