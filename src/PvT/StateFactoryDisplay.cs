/*
 * Builds the display settings of one measurement: axis reference level, scale per division,
 * reference position and auto-scale coupling for up to four trace areas, plus hold, limit-mask,
 * view-selection and current-data states, and binds each of them to SCPI commands. The constructor
 * calls Initialize, which creates the parameters, applies mode-specific defaults and attaches step
 * providers. It then calls ConnectScpi once for the primary node and once more for an optional
 * alias node, and that call reaches the mode-specific connectors and, on a touch UI, a set of flat
 * window aliases. The nested providers compute step and Rpg increments, and the reference-level
 * providers read the current value of a scale-per-division parameter on each call. The parameters
 * must exist before any SCPI registration, and the Rise, Fall and Multi groups exist only in the
 * GSM/EDGE modes.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;
using System.ComponentModel;

namespace BriroDor.Measurements.PvT
{
	#region StateFactoryDisplay
	/// <summary>
	/// Owns every display parameter object for one measurement and exposes it through the base
	/// class's SetScpiCommand and SetScpiCommandAlias. The RfEnv group, the common impedance and
	/// the hold, limit-mask and helper flags are created in every mode. The Rise, Fall and Multi
	/// groups, the view selectors and the current-data flag are created only for MeasMode.GSMEDGE
	/// and GSMEDGEHOPPING and stay null otherwise.
	/// </summary>
	[DesignerCategory("")]
	public class StateFactoryDisplay : StateFactoryBase
	{
		#region Data Objects

		/// <summary>
		/// Shared impedance object set to 50 Ω; in this code only m_YRefLevel_RfEnv is linked to
		/// it.
		/// </summary>
		private IImpedanceParameter m_CommonImpedance;
		/// <summary>
		/// Axis fields follow one pattern: X or Y, then RefLevel, ScalePerDiv, RefPosition or
		/// AutoScale, then the trace-area suffix. The RfEnv set is bound under VIEW1, Rise under
		/// VIEW2 WINDow, Fall under VIEW2 WINDow2 and Multi under VIEW3.
		/// </summary>
		private ITimeParameter m_XRefLevel_RfEnv;
		private ITimeParameter m_XScalePerDiv_RfEnv;
		private IEnumParameter m_XRefPosition_RfEnv;
		private IBooleanParameter m_XAutoScale_RfEnv;
		/// <summary>
		/// This field and every other _Rise, _Fall and _Multi field is assigned only in
		/// ConfigureDataObjectsGSMEDGE, so code that touches them in another mode meets null.
		/// </summary>
		private ITimeParameter m_XRefLevel_Rise;
		private ITimeParameter m_XScalePerDiv_Rise;
		private IEnumParameter m_XRefPosition_Rise;
		private IBooleanParameter m_XAutoScale_Rise;
		private ITimeParameter m_XRefLevel_Fall;
		private ITimeParameter m_XScalePerDiv_Fall;
		private IEnumParameter m_XRefPosition_Fall;
		private IBooleanParameter m_XAutoScale_Fall;
		private ITimeParameter m_XRefLevel_Multi;
		private ITimeParameter m_XScalePerDiv_Multi;
		private IEnumParameter m_XRefPosition_Multi;
		private IBooleanParameter m_XAutoScale_Multi;
		private IAmplitudeParameter m_YRefLevel_RfEnv;
		private IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
		private IEnumParameter m_YRefPosition_RfEnv;
		private IBooleanParameter m_YAutoScale_RfEnv;
		private IAmplitudeParameter m_YRefLevel_Rise;
		private IRelativeAmplitudeParameter m_YScalePerDiv_Rise;
		private IEnumParameter m_YRefPosition_Rise;
		private IBooleanParameter m_YAutoScale_Rise;
		private IAmplitudeParameter m_YRefLevel_Fall;
		private IRelativeAmplitudeParameter m_YScalePerDiv_Fall;
		private IEnumParameter m_YRefPosition_Fall;
		private IBooleanParameter m_YAutoScale_Fall;
		private IAmplitudeParameter m_YRefLevel_Multi;
		private IRelativeAmplitudeParameter m_YScalePerDiv_Multi;
		private IEnumParameter m_YRefPosition_Multi;
		private IBooleanParameter m_YAutoScale_Multi;
		/// <summary>
		/// Registered with StateChange.None rather than AllLocalModes, like m_AllowToShowLimitMask.
		/// </summary>
		private IBooleanParameter m_DoYAutoScale_RfEnv;
		private IBooleanParameter m_MaxHoldState;
		private IBooleanParameter m_MinHoldState;
		/// <summary>
		/// Bound to a different SCPI path per mode: VIEW1:WINDow:LMASk for WiMAXOFDMA and
		/// :LIMit:MASk for the GSM/EDGE modes. In other modes this class gives it no command.
		/// </summary>
		private IBooleanParameter m_LimitMaskState;
		private IBooleanParameter m_AllowToShowLimitMask;
		/// <summary>
		/// Protected so derived classes can read the chosen view, but it is created only in
		/// ConfigureDataObjectsGSMEDGE and is null in every other mode.
		/// </summary>
		protected IEnumParameter m_ViewSwitch;
		/// <summary>
		/// Numeric companion to m_ViewSwitch, limited to 1 through 3 with a default of 1; the shown
		/// command paths use VIEW1 through VIEW3.
		/// </summary>
		protected IIntParameter m_ViewSwitchNum;
		/// <summary>
		/// Unlike the other fields, this one is bound under the [:SENSe] subsystem and not under
		/// the display header.
		/// </summary>
		private IBooleanParameter m_CurrentData;

		#endregion

		#region StateFactoryDisplay Constructor

		/// <summary>
		/// Creates all parameters before wiring SCPI; swapping the two calls would hand null
		/// parameter objects to SetScpiCommand. measNode names the primary branch. A non-null
		/// measAliasNode gets a second full set of registrations for the same parameter objects, so
		/// both command trees read and write the same state.
		/// </summary>
		public StateFactoryDisplay(string measNode, string measAliasNode, MeasMode measMode) : base("StateFactoryDisplay")
		{
			// Every display command starts with this header; ConnectScpi appends ":" and the node
			// name to it.
			string baseHeader = ":DISPlay";

			Initialize(measMode);
			ConnectScpi(measMode, baseHeader, measNode);

			// In case the SCPI was changed for backward compatibility,
			// we need to connect the remaining SCPI branches.
			if (measAliasNode != null)
			{
				// Repeats the whole ConnectScpi path under the alias node, including the
				// mode-specific commands and, on a touch UI, the flat window aliases.
				ConnectScpi(measMode, baseHeader, measAliasNode);
			}
		}

		#endregion

		#region Initialize

		/// <summary>
		/// Order matters here. The common impedance must exist before m_YRefLevel_RfEnv links to
		/// it, and m_YScalePerDiv_RfEnv must exist before the reference-level providers at the end
		/// capture it. The mode switch runs after the generic RfEnv setup so it can overwrite those
		/// defaults and ranges.
		/// </summary>
		private void Initialize(MeasMode measMode)
		{
			this.m_CommonImpedance = new ImpedanceParameter();
			this.m_CommonImpedance.Key = "PVT_CommonImpedance" ;
			this.m_CommonImpedance.FormatString = "{0:A5}Ω";
			// Default and current value are set to the same number, a pattern repeated for the
			// parameters below, so the starting state equals the preset value.
			this.m_CommonImpedance.DefaultValue = 50.0  ;
			this.m_CommonImpedance.Value = 50.0  ;

			this.m_XRefLevel_RfEnv = new TimeParameter();
			this.m_XRefLevel_RfEnv.DisplayName = "X Ref";
			this.m_XRefLevel_RfEnv.FormatString = "{0:A5}s";
			this.m_XRefLevel_RfEnv.FormattedValue = "1.000 s";
			this.m_XRefLevel_RfEnv.Key = "PVT_XRefLevel_RfEnv" ;
			// The Rpg provider moves the X reference in fixed linear increments of 0.0002 s, and
			// arrow steps move it by 0.000064 s. RpgTicksPerRevolution reads the static
			// m_refLevelRpgRate, which is already 24 here because static field initializers run
			// before any instance constructor.
			this.m_XRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(0.0002);
			this.m_XRefLevel_RfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
			this.m_XRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(0.000064);
			this.m_XRefLevel_RfEnv.SaveRecallType = StateChange.AllLocalModes;

			this.m_XScalePerDiv_RfEnv = new TimeParameter();
			this.m_XScalePerDiv_RfEnv.Key = "PVT_XScalePerDiv_RfEnv" ;
			this.m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
			this.m_XScalePerDiv_RfEnv.FormatString = "{0:A5}s";
			this.m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
			// Limits of 1 ns to 1 s per division; the mode methods later change only its default
			// and value, never these limits.
			this.m_XScalePerDiv_RfEnv.MaxValue = 1.0 ;
			this.m_XScalePerDiv_RfEnv.MinValue = 0.000000001 ;
			this.m_XScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
			// ScalePdivRpgProvider changes the value by a tenth of the current value per tick, so
			// the increment grows and shrinks with the scale (see that class).
			this.m_XScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider();
			this.m_XScalePerDiv_RfEnv.SaveRecallType = StateChange.AllLocalModes;

			// Unlike the other position enums, this one is built with false and lists its members
			// explicitly. Each member pairs an XRefPosition value with a label, a SCPI-style token
			// and an index from 0 to 2.
			this.m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(false);
			this.m_XRefPosition_RfEnv.Key = "PVT_XRefPosition_RfEnv" ;
			this.m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            this.m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            this.m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
			this.m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left ;
			// Taking Value from DefaultValue keeps the starting position equal to the default even
			// if the default line is edited.
			this.m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
			this.m_XRefPosition_RfEnv.SaveRecallType = StateChange.AllLocalModes;

			this.m_XAutoScale_RfEnv = new BooleanParameter();
			this.m_XAutoScale_RfEnv.Key = "PVT_XAutoScale_RfEnv" ;
			this.m_XAutoScale_RfEnv.DisplayName = "Auto Scaling";
			this.m_XAutoScale_RfEnv.DefaultValue = true;
			this.m_XAutoScale_RfEnv.Value = true;
			this.m_XAutoScale_RfEnv.SaveRecallType = StateChange.AllLocalModes;

			// The RfEnv Y reference spans −250 to 250 and is tied to the common impedance. Its
			// step and Rpg providers are assigned at the end of Initialize so that they follow
			// m_YScalePerDiv_RfEnv.
			this.m_YRefLevel_RfEnv = new AmplitudeParameter();
			this.m_YRefLevel_RfEnv.DefaultValue = 10.0;
			this.m_YRefLevel_RfEnv.DisplayName = "Y Ref";
			this.m_YRefLevel_RfEnv.FormatString = "{0:A4}dBm";
			this.m_YRefLevel_RfEnv.FormattedValue = "-10.000 dBm";
			this.m_YRefLevel_RfEnv.Impedance = this.m_CommonImpedance;
			this.m_YRefLevel_RfEnv.Key = "PVT_YRefLevel_RfEnv" ;
			this.m_YRefLevel_RfEnv.MaxValue = 250.0 ;
			this.m_YRefLevel_RfEnv.MinValue = -250.0 ;
			this.m_YRefLevel_RfEnv.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefLevel_RfEnv.Value = 10.0;

			// The Y scale spans 0.1 to 20 dB with a default of 10. Both RfEnv reference-level
			// providers read this object's Value on every call, so changing it changes their step
			// size.
			this.m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
			this.m_YScalePerDiv_RfEnv.DefaultValue = 10.0;
			this.m_YScalePerDiv_RfEnv.DisplayName = "Y Scale/Div";
			this.m_YScalePerDiv_RfEnv.FormatString = "{0:A4}dB";
			this.m_YScalePerDiv_RfEnv.Key = "YScalePerDiv";
			this.m_YScalePerDiv_RfEnv.MaxValue = 20.0 ;
			this.m_YScalePerDiv_RfEnv.MinValue = 0.1 ;
			this.m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
			// Rpg movement of the scale is a fixed 0.1 dB per tick, while arrow steps come from
			// ThreePPDStepProvider.
			this.m_YScalePerDiv_RfEnv.RpgProvider = new LinearSequenceProvider(0.1);
			this.m_YScalePerDiv_RfEnv.SaveRecallType = StateChange.AllLocalModes;
			this.m_YScalePerDiv_RfEnv.Value = 10.0;

			// Built with true and no explicit member list, as are the Rise, Fall and Multi
			// position enums.
			this.m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(true);
			this.m_YRefPosition_RfEnv.DefaultValue = YRefPosition.Top ;
			this.m_YRefPosition_RfEnv.Key = "PVT_YRefPosition_RfEnv" ;
			this.m_YRefPosition_RfEnv.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefPosition_RfEnv.Value = YRefPosition.Top;

			this.m_YAutoScale_RfEnv = new BooleanParameter();
			this.m_YAutoScale_RfEnv.DefaultValue = true;
			this.m_YAutoScale_RfEnv.DisplayName = "Auto Scaling";
			this.m_YAutoScale_RfEnv.Key = "PVT_YAutoScale_RfEnv" ;
			this.m_YAutoScale_RfEnv.SaveRecallType = StateChange.AllLocalModes;
			this.m_YAutoScale_RfEnv.Value = true;

			// Hold flags default to off, are saved in all local modes, and are connected under
			// VIEW1 in every mode.
			this.m_MaxHoldState = new BooleanParameter();
			this.m_MaxHoldState.DefaultValue = false;
			this.m_MaxHoldState.DisplayName = "MaxHoldState";
			this.m_MaxHoldState.Key = "PVT_MaxHoldState" ;
			this.m_MaxHoldState.SaveRecallType = StateChange.AllLocalModes;
			this.m_MaxHoldState.Value = m_MaxHoldState.DefaultValue;

			this.m_MinHoldState = new BooleanParameter();
			this.m_MinHoldState.DefaultValue = false;
			this.m_MinHoldState.DisplayName = "MinHoldState";
			this.m_MinHoldState.Key = "PVT_MinHoldState" ;
			this.m_MinHoldState.SaveRecallType = StateChange.AllLocalModes;
			this.m_MinHoldState.Value = m_MinHoldState.DefaultValue;

			// Defaults to false and uses StateChange.None, unlike the hold flags next to it.
			this.m_DoYAutoScale_RfEnv = new BooleanParameter();
			this.m_DoYAutoScale_RfEnv.Key = "PVT_DoYAutoScale_RfEnv" ;
			this.m_DoYAutoScale_RfEnv.DefaultValue = false;
			this.m_DoYAutoScale_RfEnv.Value = m_DoYAutoScale_RfEnv.DefaultValue;
			this.m_DoYAutoScale_RfEnv.SaveRecallType = StateChange.None;

			// The limit mask defaults to on. Its SCPI binding depends on the mode and is made in
			// the mode-specific connectors.
			this.m_LimitMaskState = new BooleanParameter();
			this.m_LimitMaskState.DefaultValue = true;
			this.m_LimitMaskState.DisplayName = "LimitMaskState";
			this.m_LimitMaskState.Key = "PVT_LimitMaskState" ;
			this.m_LimitMaskState.SaveRecallType = StateChange.AllLocalModes;
			this.m_LimitMaskState.Value = m_LimitMaskState.DefaultValue;

			// Defaults to false and, like m_DoYAutoScale_RfEnv, uses StateChange.None.
			this.m_AllowToShowLimitMask = new BooleanParameter();
			this.m_AllowToShowLimitMask.DefaultValue = false;
			this.m_AllowToShowLimitMask.DisplayName = "AllowToShowLimitMask";
			this.m_AllowToShowLimitMask.Key = "PVT_AllowToShowLimitMask";
			this.m_AllowToShowLimitMask.SaveRecallType = StateChange.None;
			this.m_AllowToShowLimitMask.Value = m_AllowToShowLimitMask.DefaultValue;

			// Only three modes get extra configuration. Any other MeasMode falls through, keeps
			// just the generic settings above and has no Rise, Fall or Multi parameters.
			switch (measMode)
			{
                case MeasMode.WiMAXOFDMA:
					this.ConfigureDataObjectsWiMAXOFDMA();
					break;
                case MeasMode.GSMEDGE:
                case MeasMode.GSMEDGEHOPPING:
					this.ConfigureDataObjectsGSMEDGE();
					break;
			}


			// Runs after the switch so the providers capture the final m_YScalePerDiv_RfEnv
			// object, replacing any provider already set. With 10 dB per division, one arrow step
			// moves the reference by 10 dB and one Rpg tick by 1 dB.
			m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_RfEnv);
			m_YRefLevel_RfEnv.RpgProvider  = new RefLevelRpgProvider(this.m_YScalePerDiv_RfEnv);
		}

		/// <summary>
		/// WiMAXOFDMA changes only the RfEnv X axis. The reference starts at 0 within ±10 s and the
		/// scale at 1 ms per division, so the first positive ScalePdivRpgProvider tick gives
		/// 0.0011.
		/// </summary>
		private void ConfigureDataObjectsWiMAXOFDMA()
		{
			this.m_XRefLevel_RfEnv.DefaultValue = 0.0;
			this.m_XRefLevel_RfEnv.MaxValue = 10.0;
			this.m_XRefLevel_RfEnv.MinValue = -10.0;
			this.m_XRefLevel_RfEnv.Value = 0.0;
			this.m_XScalePerDiv_RfEnv.DefaultValue = 0.001;
			this.m_XScalePerDiv_RfEnv.Value = 0.001;
		}

		/// <summary>
		/// Used for both GSMEDGE and GSMEDGEHOPPING. It narrows the RfEnv X reference to ±1 s with
		/// a start of −65 µs and 70 µs per division. It then creates three more complete axis
		/// groups, the view selectors and the current-data flag, and finally links each new
		/// reference level to the scale of the same axis and area.
		/// </summary>
		private void ConfigureDataObjectsGSMEDGE()
		{
			this.m_XRefLevel_RfEnv.DefaultValue = -0.000065 ;
			this.m_XRefLevel_RfEnv.MaxValue = 1.0 ;
			this.m_XRefLevel_RfEnv.MinValue = -1.0 ;
			this.m_XRefLevel_RfEnv.Value = -0.000065 ;
			this.m_XScalePerDiv_RfEnv.DefaultValue = 0.000070 ;
			this.m_XScalePerDiv_RfEnv.Value = 0.000070 ;

			// Each GSM/EDGE parameter block sets CustomerVisible, clears DynamicMax, DynamicMin
			// and EntryQuantizer and disallows NaN explicitly, and the blocks below repeat this.
			this.m_XRefLevel_Rise = new TimeParameter();
			this.m_XRefLevel_Rise.CustomerVisible = true;
			this.m_XRefLevel_Rise.DefaultValue = 0.0;
			this.m_XRefLevel_Rise.DisabledErrorMessage = "";
			this.m_XRefLevel_Rise.DisplayName = "X Ref";
			this.m_XRefLevel_Rise.DynamicMax = null;
			this.m_XRefLevel_Rise.DynamicMin = null;
			this.m_XRefLevel_Rise.EntryQuantizer = null;
			this.m_XRefLevel_Rise.FormatString = "{0:A3}s";
			this.m_XRefLevel_Rise.FormattedValue = "0.00 s";
			this.m_XRefLevel_Rise.Key = "PVT_XRefLevel_Rise";
			this.m_XRefLevel_Rise.MaxValue = 1.0;
			this.m_XRefLevel_Rise.MinValue = -1.0;
			this.m_XRefLevel_Rise.NanAllowed = false;
			this.m_XRefLevel_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_XRefLevel_Rise.Value = 0.0;

			this.m_XScalePerDiv_Rise = new TimeParameter();
			this.m_XScalePerDiv_Rise.CustomerVisible = true;
			// The Rise scale starts at 10 µs per division, and its steps come from the SixPPD
			// providers rather than the ThreePPD provider used for RfEnv.
			this.m_XScalePerDiv_Rise.DefaultValue = 0.00001;
			this.m_XScalePerDiv_Rise.DisabledErrorMessage = "";
			this.m_XScalePerDiv_Rise.DisplayName = "X Scale/Div";
			this.m_XScalePerDiv_Rise.DynamicMax = null;
			this.m_XScalePerDiv_Rise.DynamicMin = null;
			this.m_XScalePerDiv_Rise.EntryQuantizer = null;
			this.m_XScalePerDiv_Rise.FormatString = "{0:A3}s";
			this.m_XScalePerDiv_Rise.FormattedValue = "10.0 µs";
			this.m_XScalePerDiv_Rise.Key = "PVT_XScalePerDiv_Rise";
			this.m_XScalePerDiv_Rise.MaxValue = 1.0;
			this.m_XScalePerDiv_Rise.MinValue = 0.000000001;
			this.m_XScalePerDiv_Rise.NanAllowed = false;
			this.m_XScalePerDiv_Rise.RpgProvider = new SixPPDRpgProvider();
			this.m_XScalePerDiv_Rise.StepProvider = new SixPPDStepProvider();
			this.m_XScalePerDiv_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_XScalePerDiv_Rise.Value = 0.00001;

			// Rise and Fall put the X reference at Center, while Multi and RfEnv use Left.
			this.m_XRefPosition_Rise = new EnumParameter<XRefPosition>(true);
			this.m_XRefPosition_Rise.DefaultValue = XRefPosition.Center;
			this.m_XRefPosition_Rise.Key = "PVT_XRefPosition_Rise";
			this.m_XRefPosition_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_XRefPosition_Rise.Value = XRefPosition.Center;

			this.m_XAutoScale_Rise = new BooleanParameter();
			this.m_XAutoScale_Rise.CustomerVisible = true;
			this.m_XAutoScale_Rise.DefaultValue = true;
			this.m_XAutoScale_Rise.DisabledErrorMessage = "";
			this.m_XAutoScale_Rise.DisplayName = "";
			this.m_XAutoScale_Rise.FormatProvider = null;
			this.m_XAutoScale_Rise.FormattedValue = "On";
			this.m_XAutoScale_Rise.Key = "PVT_XAutoScale_Rise";
			this.m_XAutoScale_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_XAutoScale_Rise.Value = true;
			this.m_XAutoScale_Rise.WrapAround = true;

			this.m_XRefLevel_Fall = new TimeParameter();
			this.m_XRefLevel_Fall.CustomerVisible = true;
			// The Fall X reference starts at 0.0005428 s, displayed as "543 µs" by the three-digit
			// format.
			this.m_XRefLevel_Fall.DefaultValue = 0.0005428 ;
			this.m_XRefLevel_Fall.DisabledErrorMessage = "";
			this.m_XRefLevel_Fall.DisplayName = "X Ref";
			this.m_XRefLevel_Fall.DynamicMax = null;
			this.m_XRefLevel_Fall.DynamicMin = null;
			this.m_XRefLevel_Fall.EntryQuantizer = null;
			this.m_XRefLevel_Fall.FormatString = "{0:A3}s";
			this.m_XRefLevel_Fall.FormattedValue = "543 µs";
			this.m_XRefLevel_Fall.Key = "PVT_XRefLevel_Fall";
			this.m_XRefLevel_Fall.MaxValue = 1.0;
			this.m_XRefLevel_Fall.MinValue = -1.0;
			this.m_XRefLevel_Fall.NanAllowed = false;
			this.m_XRefLevel_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_XRefLevel_Fall.Value = 0.0005428 ;

			this.m_XScalePerDiv_Fall = new TimeParameter();
			this.m_XScalePerDiv_Fall.CustomerVisible = true;
			this.m_XScalePerDiv_Fall.DefaultValue = 0.00001;
			this.m_XScalePerDiv_Fall.DisabledErrorMessage = "";
			this.m_XScalePerDiv_Fall.DisplayName = "X Scale/Div";
			this.m_XScalePerDiv_Fall.DynamicMax = null;
			this.m_XScalePerDiv_Fall.DynamicMin = null;
			this.m_XScalePerDiv_Fall.EntryQuantizer = null;
			this.m_XScalePerDiv_Fall.FormatString = "{0:A3}s";
			this.m_XScalePerDiv_Fall.FormattedValue = "10.0 µs";
			this.m_XScalePerDiv_Fall.Key = "PVT_XScalePerDiv_Fall";
			this.m_XScalePerDiv_Fall.MaxValue = 1.0;
			this.m_XScalePerDiv_Fall.MinValue = 0.000000001;
			this.m_XScalePerDiv_Fall.NanAllowed = false;
			this.m_XScalePerDiv_Fall.RpgProvider = new SixPPDRpgProvider();
			this.m_XScalePerDiv_Fall.StepProvider = new SixPPDStepProvider();
			this.m_XScalePerDiv_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_XScalePerDiv_Fall.Value = 0.00001;

			this.m_XRefPosition_Fall = new EnumParameter<XRefPosition>(true);
			this.m_XRefPosition_Fall.DefaultValue = XRefPosition.Center;
			this.m_XRefPosition_Fall.Key = "PVT_XRefPosition_Fall";
			this.m_XRefPosition_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_XRefPosition_Fall.Value = XRefPosition.Center;

			this.m_XAutoScale_Fall = new BooleanParameter();
			this.m_XAutoScale_Fall.CustomerVisible = true;
			this.m_XAutoScale_Fall.DefaultValue = true;
			this.m_XAutoScale_Fall.DisabledErrorMessage = "";
			this.m_XAutoScale_Fall.DisplayName = "";
			this.m_XAutoScale_Fall.FormatProvider = null;
			this.m_XAutoScale_Fall.FormattedValue = "On";
			this.m_XAutoScale_Fall.Key = "PVT_XAutoScale_Fall";
			this.m_XAutoScale_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_XAutoScale_Fall.Value = true;
			this.m_XAutoScale_Fall.WrapAround = true;

			this.m_XRefLevel_Multi = new TimeParameter();
			this.m_XRefLevel_Multi.CustomerVisible = true;
			// The Multi area starts at −67 µs with 84 µs per division.
			this.m_XRefLevel_Multi.DefaultValue = -0.000067;
			this.m_XRefLevel_Multi.DisabledErrorMessage = "";
			this.m_XRefLevel_Multi.DisplayName = "X Ref";
			this.m_XRefLevel_Multi.DynamicMax = null;
			this.m_XRefLevel_Multi.DynamicMin = null;
			this.m_XRefLevel_Multi.EntryQuantizer = null;
			this.m_XRefLevel_Multi.FormatString = "{0:A3}s";
			this.m_XRefLevel_Multi.FormattedValue = "-67.0 µs";
			this.m_XRefLevel_Multi.Key = "PVT_XRefLevel_Multi";
			this.m_XRefLevel_Multi.MaxValue = 1.0;
			this.m_XRefLevel_Multi.MinValue = -1.0;
			this.m_XRefLevel_Multi.NanAllowed = false;
			this.m_XRefLevel_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_XRefLevel_Multi.Value = -0.000067;

			this.m_XScalePerDiv_Multi = new TimeParameter();
			this.m_XScalePerDiv_Multi.CustomerVisible = true;
			this.m_XScalePerDiv_Multi.DefaultValue = 0.000084;
			this.m_XScalePerDiv_Multi.DisabledErrorMessage = "";
			this.m_XScalePerDiv_Multi.DisplayName = "X Scale/Div";
			this.m_XScalePerDiv_Multi.DynamicMax = null;
			this.m_XScalePerDiv_Multi.DynamicMin = null;
			this.m_XScalePerDiv_Multi.EntryQuantizer = null;
			this.m_XScalePerDiv_Multi.FormatString = "{0:A3}s";
			this.m_XScalePerDiv_Multi.FormattedValue = "84.0 µs";
			this.m_XScalePerDiv_Multi.Key = "PVT_XScalePerDiv_Multi";
			this.m_XScalePerDiv_Multi.MaxValue = 1.0;
			this.m_XScalePerDiv_Multi.MinValue = 0.000000001;
			this.m_XScalePerDiv_Multi.NanAllowed = false;
			this.m_XScalePerDiv_Multi.RpgProvider = new SixPPDRpgProvider();
			this.m_XScalePerDiv_Multi.StepProvider = new SixPPDStepProvider();
			this.m_XScalePerDiv_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_XScalePerDiv_Multi.Value = 0.000084;

			this.m_XRefPosition_Multi = new EnumParameter<XRefPosition>(true);
			this.m_XRefPosition_Multi.DefaultValue = XRefPosition.Left;
			this.m_XRefPosition_Multi.Key = "PVT_XRefPosition_Multi";
			this.m_XRefPosition_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_XRefPosition_Multi.Value = XRefPosition.Left;

			this.m_XAutoScale_Multi = new BooleanParameter();
			this.m_XAutoScale_Multi.CustomerVisible = true;
			this.m_XAutoScale_Multi.DefaultValue = true;
			this.m_XAutoScale_Multi.DisabledErrorMessage = "";
			this.m_XAutoScale_Multi.DisplayName = "";
			this.m_XAutoScale_Multi.FormatProvider = null;
			this.m_XAutoScale_Multi.FormattedValue = "On";
			this.m_XAutoScale_Multi.Key = "PVT_XAutoScale_Multi";
			this.m_XAutoScale_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_XAutoScale_Multi.Value = true;
			this.m_XAutoScale_Multi.WrapAround = true;

			this.m_YRefLevel_Rise = new AmplitudeParameter();
			this.m_YRefLevel_Rise.CustomerVisible = true;
			this.m_YRefLevel_Rise.DefaultValue = 0.0;
			this.m_YRefLevel_Rise.DisabledErrorMessage = "";
			this.m_YRefLevel_Rise.DisplayName = "Y Ref";
			this.m_YRefLevel_Rise.DynamicMax = null;
			this.m_YRefLevel_Rise.DynamicMin = null;
			this.m_YRefLevel_Rise.EntryQuantizer = null;
			this.m_YRefLevel_Rise.FormatString = "{0:A5}dBm";
			// InternalUnit 0 is set on the three GSM/EDGE Y reference levels only; the RfEnv Y
			// reference leaves it at whatever AmplitudeParameter starts with.
			this.m_YRefLevel_Rise.InternalUnit = 0;
			this.m_YRefLevel_Rise.Key = "PVT_YRefLevel_Rise";
			this.m_YRefLevel_Rise.MaxValue = 250.0 ;
			this.m_YRefLevel_Rise.MinValue = -250.0 ;
			this.m_YRefLevel_Rise.NanAllowed = false;
			this.m_YRefLevel_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefLevel_Rise.Value = 0.0;

			this.m_YScalePerDiv_Rise = new RelativeAmplitudeParameter();
			this.m_YScalePerDiv_Rise.CustomerVisible = true;
			this.m_YScalePerDiv_Rise.DefaultValue = 10.0;
			this.m_YScalePerDiv_Rise.DisabledErrorMessage = "";
			this.m_YScalePerDiv_Rise.DisplayName = "Y Scale/Div";
			this.m_YScalePerDiv_Rise.DynamicMax = null;
			this.m_YScalePerDiv_Rise.DynamicMin = null;
			this.m_YScalePerDiv_Rise.EntryQuantizer = null;
			this.m_YScalePerDiv_Rise.FormatString = "{0:A5}dB";
			this.m_YScalePerDiv_Rise.FormattedValue = "10.000 dB";
			this.m_YScalePerDiv_Rise.Key = "PVT_YScalePerDiv_Rise";
			this.m_YScalePerDiv_Rise.MaxValue = 20.0 ;
			this.m_YScalePerDiv_Rise.MinValue = 0.1 ;
			this.m_YScalePerDiv_Rise.NanAllowed = false;
			this.m_YScalePerDiv_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_YScalePerDiv_Rise.Value = 10.0;

			this.m_YRefPosition_Rise = new EnumParameter<YRefPosition>(true);
			this.m_YRefPosition_Rise.DefaultValue = YRefPosition.Top ;
			this.m_YRefPosition_Rise.Key = "PVT_YRefPosition_Rise";
			this.m_YRefPosition_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefPosition_Rise.Value = YRefPosition.Top;

			this.m_YAutoScale_Rise = new BooleanParameter();
			this.m_YAutoScale_Rise.CustomerVisible = true;
			this.m_YAutoScale_Rise.DefaultValue = true;
			this.m_YAutoScale_Rise.DisabledErrorMessage = "";
			this.m_YAutoScale_Rise.DisplayName = "";
			this.m_YAutoScale_Rise.FormatProvider = null;
			this.m_YAutoScale_Rise.FormattedValue = "On";
			this.m_YAutoScale_Rise.Key = "PVT_YAutoScale_Rise";
			this.m_YAutoScale_Rise.SaveRecallType = StateChange.AllLocalModes;
			this.m_YAutoScale_Rise.Value = true;
			this.m_YAutoScale_Rise.WrapAround = true;

			this.m_YRefLevel_Fall = new AmplitudeParameter();
			this.m_YRefLevel_Fall.CustomerVisible = true;
			this.m_YRefLevel_Fall.DefaultValue = 0.0;
			this.m_YRefLevel_Fall.DisabledErrorMessage = "";
			this.m_YRefLevel_Fall.DisplayName = "Y Ref";
			this.m_YRefLevel_Fall.DynamicMax = null;
			this.m_YRefLevel_Fall.DynamicMin = null;
			this.m_YRefLevel_Fall.EntryQuantizer = null;
			this.m_YRefLevel_Fall.FormatString = "{0:A5}dBm";
			this.m_YRefLevel_Fall.InternalUnit =  0;
			this.m_YRefLevel_Fall.Key = "PVT_YRefLevel_Fall";
			this.m_YRefLevel_Fall.MaxValue = 250.0 ;
			this.m_YRefLevel_Fall.MinValue = -250.0 ;
			this.m_YRefLevel_Fall.NanAllowed = false;
			this.m_YRefLevel_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefLevel_Fall.Value = 0.0;

			this.m_YScalePerDiv_Fall = new RelativeAmplitudeParameter();
			this.m_YScalePerDiv_Fall.CustomerVisible = true;
			this.m_YScalePerDiv_Fall.DefaultValue = 10.0;
			this.m_YScalePerDiv_Fall.DisabledErrorMessage = "";
			this.m_YScalePerDiv_Fall.DisplayName = "Y Scale/Div";
			this.m_YScalePerDiv_Fall.DynamicMax = null;
			this.m_YScalePerDiv_Fall.DynamicMin = null;
			this.m_YScalePerDiv_Fall.EntryQuantizer = null;
			this.m_YScalePerDiv_Fall.FormatString = "{0:A5}dB";
			this.m_YScalePerDiv_Fall.FormattedValue = "10.000 dB";
			this.m_YScalePerDiv_Fall.Key = "PVT_YScalePerDiv_Fall";
			this.m_YScalePerDiv_Fall.MaxValue = 20.0 ;
			this.m_YScalePerDiv_Fall.MinValue = 0.1 ;
			this.m_YScalePerDiv_Fall.NanAllowed = false;
			this.m_YScalePerDiv_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_YScalePerDiv_Fall.Value = 10.0;

			this.m_YRefPosition_Fall = new EnumParameter<YRefPosition>(true);
			this.m_YRefPosition_Fall.DefaultValue = YRefPosition.Top ;
			this.m_YRefPosition_Fall.Key = "PVT_YRefPosition_Fall";
			this.m_YRefPosition_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefPosition_Fall.Value = YRefPosition.Top;

			this.m_YAutoScale_Fall = new BooleanParameter();
			this.m_YAutoScale_Fall.CustomerVisible = true;
			this.m_YAutoScale_Fall.DefaultValue = true;
			this.m_YAutoScale_Fall.DisabledErrorMessage = "";
			this.m_YAutoScale_Fall.DisplayName = "";
			this.m_YAutoScale_Fall.FormatProvider = null;
			this.m_YAutoScale_Fall.FormattedValue = "On";
			this.m_YAutoScale_Fall.Key = "PVT_YAutoScale_Fall";
			this.m_YAutoScale_Fall.SaveRecallType = StateChange.AllLocalModes;
			this.m_YAutoScale_Fall.Value = true;
			this.m_YAutoScale_Fall.WrapAround = true;

			this.m_YRefLevel_Multi = new AmplitudeParameter();
			this.m_YRefLevel_Multi.CustomerVisible = true;
			this.m_YRefLevel_Multi.DefaultValue = 0.0;
			this.m_YRefLevel_Multi.DisabledErrorMessage = "";
			this.m_YRefLevel_Multi.DisplayName = "Y Ref";
			this.m_YRefLevel_Multi.DynamicMax = null;
			this.m_YRefLevel_Multi.DynamicMin = null;
			this.m_YRefLevel_Multi.EntryQuantizer = null;
			this.m_YRefLevel_Multi.FormatString = "{0:A5}dBm";
			this.m_YRefLevel_Multi.InternalUnit =  0;
			this.m_YRefLevel_Multi.Key = "PVT_YRefLevel_Multi";
			this.m_YRefLevel_Multi.MaxValue = 250.0 ;
			this.m_YRefLevel_Multi.MinValue = -250.0 ;
			this.m_YRefLevel_Multi.NanAllowed = false;
			this.m_YRefLevel_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefLevel_Multi.Value = 0.0;

			this.m_YScalePerDiv_Multi = new RelativeAmplitudeParameter();
			this.m_YScalePerDiv_Multi.CustomerVisible = true;
			this.m_YScalePerDiv_Multi.DefaultValue = 10.0;
			this.m_YScalePerDiv_Multi.DisabledErrorMessage = "";
			this.m_YScalePerDiv_Multi.DisplayName = "Y Scale/Div";
			this.m_YScalePerDiv_Multi.DynamicMax = null;
			this.m_YScalePerDiv_Multi.DynamicMin = null;
			this.m_YScalePerDiv_Multi.EntryQuantizer = null;
			this.m_YScalePerDiv_Multi.FormatString = "{0:A5}dB";
			this.m_YScalePerDiv_Multi.FormattedValue = "10.000 dB";
			this.m_YScalePerDiv_Multi.Key = "PVT_YScalePerDiv_Multi";
			this.m_YScalePerDiv_Multi.MaxValue = 20.0 ;
			this.m_YScalePerDiv_Multi.MinValue = 0.1 ;
			this.m_YScalePerDiv_Multi.NanAllowed = false;
			this.m_YScalePerDiv_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_YScalePerDiv_Multi.Value = 10.0;

			this.m_YRefPosition_Multi = new EnumParameter<YRefPosition>(true);
			this.m_YRefPosition_Multi.DefaultValue = YRefPosition.Top ;
			this.m_YRefPosition_Multi.Key = "PVT_YRefPosition_Multi";
			this.m_YRefPosition_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_YRefPosition_Multi.Value = YRefPosition.Top;

			this.m_YAutoScale_Multi = new BooleanParameter();
			this.m_YAutoScale_Multi.CustomerVisible = true;
			this.m_YAutoScale_Multi.DefaultValue = true;
			this.m_YAutoScale_Multi.DisabledErrorMessage = "";
			this.m_YAutoScale_Multi.DisplayName = "";
			this.m_YAutoScale_Multi.FormatProvider = null;
			this.m_YAutoScale_Multi.FormattedValue = "On";
			this.m_YAutoScale_Multi.Key = "PVT_YAutoScale_Multi";
			this.m_YAutoScale_Multi.SaveRecallType = StateChange.AllLocalModes;
			this.m_YAutoScale_Multi.Value = true;
			this.m_YAutoScale_Multi.WrapAround = true;

			// The view selector starts at ViewSelect.Burst and exists only in these modes.
			this.m_ViewSwitch = new EnumParameter<ViewSelect>(true);
			this.m_ViewSwitch.DefaultValue = ViewSelect.Burst;
			this.m_ViewSwitch.Key = "ViewSwitch";
			this.m_ViewSwitch.Value = ViewSelect.Burst;
			// Limited to the range 1 to 3 and starts at 1.
			this.m_ViewSwitchNum = new IntParameter();
			this.m_ViewSwitchNum.DefaultValue = 1 ;
			this.m_ViewSwitchNum.Key = "ViewSwitchNum";
			this.m_ViewSwitchNum.MaxValue =  3;
			this.m_ViewSwitchNum.MinValue =  1;
			this.m_ViewSwitchNum.Value = 1 ;

			// Defaults to on and is saved in all local modes.
			this.m_CurrentData = new BooleanParameter();
			this.m_CurrentData.CustomerVisible = true;
			this.m_CurrentData.DisplayName = "";
			this.m_CurrentData.FormatProvider = null;
			this.m_CurrentData.FormattedValue = "On";
			this.m_CurrentData.Key = "CurrentData";
			this.m_CurrentData.WrapAround = true;
			this.m_CurrentData.DefaultValue = true;
			this.m_CurrentData.Value = m_CurrentData.DefaultValue;
			this.m_CurrentData.SaveRecallType = StateChange.AllLocalModes;

			
			// Each of the six reference levels is paired with the scale of the same axis and area,
			// because the providers step by that scale's current value. With the Rise X scale at
			// 10 µs, one step from 0 gives 10 µs and one Rpg tick gives 1 µs.
			m_XRefLevel_Rise.StepProvider = new RefLevelStepProvider(this.m_XScalePerDiv_Rise);
			m_XRefLevel_Rise.RpgProvider  = new RefLevelRpgProvider(this.m_XScalePerDiv_Rise);

			m_XRefLevel_Fall.StepProvider = new RefLevelStepProvider(this.m_XScalePerDiv_Fall);
			m_XRefLevel_Fall.RpgProvider  = new RefLevelRpgProvider(this.m_XScalePerDiv_Fall);

			m_XRefLevel_Multi.StepProvider = new RefLevelStepProvider(this.m_XScalePerDiv_Multi);
			m_XRefLevel_Multi.RpgProvider  = new RefLevelRpgProvider(this.m_XScalePerDiv_Multi);

			m_YRefLevel_Rise.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_Rise);
			m_YRefLevel_Rise.RpgProvider  = new RefLevelRpgProvider(this.m_YScalePerDiv_Rise);

			m_YRefLevel_Fall.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_Fall);
			m_YRefLevel_Fall.RpgProvider  = new RefLevelRpgProvider(this.m_YScalePerDiv_Fall);

			m_YRefLevel_Multi.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_Multi);
			m_YRefLevel_Multi.RpgProvider  = new RefLevelRpgProvider(this.m_YScalePerDiv_Multi);
		}

		#endregion

		#region ConnectScpi

		/// <summary>
		/// Builds the node header, for example ":DISPlay:M" for node "M", which gives
		/// ":DISPlay:M:VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel" for the RfEnv X reference; in SCPI the
		/// bracketed SCALe keyword is optional. The RfEnv parameters and hold flags always go under
		/// VIEW1, and a switch matching the one in Initialize then adds the mode-specific branches.
		/// </summary>
		private void ConnectScpi(MeasMode measMode, string baseHeader, string measNode)
		{
			string header = baseHeader + ":" + measNode;

			// NOTE: View1 is always based on the measurment node.
			this.SetScpiCommand(m_XRefLevel_RfEnv, header + ":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommand(m_XScalePerDiv_RfEnv, header + ":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommand(m_XRefPosition_RfEnv, header + ":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommand(m_XAutoScale_RfEnv, header + ":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommand(m_YRefLevel_RfEnv, header + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommand(m_YScalePerDiv_RfEnv, header + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommand(m_YRefPosition_RfEnv, header + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
			this.SetScpiCommand(m_YAutoScale_RfEnv, header + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
			// The hold flags are connected in every mode, unlike the limit mask.
			this.SetScpiCommand(m_MaxHoldState, header + ":VIEW1:WINDow:TRACe:MAXHold[:STATe]");
			this.SetScpiCommand(m_MinHoldState, header + ":VIEW1:WINDow:TRACe:MINHold[:STATe]");

			// Must stay in step with the switch in Initialize, because connecting a GSM/EDGE
			// parameter in a mode that did not create it would pass null to SetScpiCommand.
			switch (measMode)
			{
                case MeasMode.WiMAXOFDMA:
					this.ConnectScpiForsWiMAXOFDMA(baseHeader, measNode);
					break;
                case MeasMode.GSMEDGE:
                case MeasMode.GSMEDGEHOPPING:
					this.ConnectScpiForGsmEdge(baseHeader, measNode);
					break;
			}
		}

		/// <summary>
		/// WiMAXOFDMA adds only the limit-mask command under VIEW1:WINDow.
		/// </summary>
		private void ConnectScpiForsWiMAXOFDMA(string baseHeader, string measNode)
		{
			string header = baseHeader + ":" + measNode;
			this.SetScpiCommand(m_LimitMaskState, header + ":VIEW1:WINDow:LMASk");
		}

		/// <summary>
		/// Rise binds to VIEW2 WINDow, Fall to VIEW2 WINDow2 and Multi to VIEW3 WINDow, so Rise and
		/// Fall share one view and differ only by window.
		/// </summary>
		private void ConnectScpiForGsmEdge(string baseHeader, string measNode)
		{
			string header = baseHeader + ":" + measNode;

			// NOTE: View2-3 is always based on the measurment node.
			this.SetScpiCommand(m_XRefLevel_Rise, header + ":VIEW2:WINDow:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommand(m_XScalePerDiv_Rise, header + ":VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommand(m_XRefPosition_Rise, header + ":VIEW2:WINDow:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommand(m_XAutoScale_Rise, header + ":VIEW2:WINDow:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommand(m_XRefLevel_Fall, header + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommand(m_XScalePerDiv_Fall, header + ":VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommand(m_XRefPosition_Fall, header + ":VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommand(m_XAutoScale_Fall, header + ":VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommand(m_XRefLevel_Multi, header + ":VIEW3:WINDow:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommand(m_XScalePerDiv_Multi, header + ":VIEW3:WINDow:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommand(m_XRefPosition_Multi, header + ":VIEW3:WINDow:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommand(m_XAutoScale_Multi, header + ":VIEW3:WINDow:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommand(m_YRefLevel_Rise, header + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommand(m_YScalePerDiv_Rise, header + ":VIEW2:WINDow:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommand(m_YRefPosition_Rise, header + ":VIEW2:WINDow:TRACe:Y[:SCALe]:RPOSition");
			this.SetScpiCommand(m_YAutoScale_Rise, header + ":VIEW2:WINDow:TRACe:Y[:SCALe]:COUPle");
			this.SetScpiCommand(m_YRefLevel_Fall, header + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommand(m_YScalePerDiv_Fall, header + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommand(m_YRefPosition_Fall, header + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");
			this.SetScpiCommand(m_YAutoScale_Fall, header + ":VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");
			this.SetScpiCommand(m_YRefLevel_Multi, header + ":VIEW3:WINDow:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommand(m_YScalePerDiv_Multi, header + ":VIEW3:WINDow:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommand(m_YRefPosition_Multi, header + ":VIEW3:WINDow:TRACe:Y[:SCALe]:RPOSition");
			this.SetScpiCommand(m_YAutoScale_Multi, header + ":VIEW3:WINDow:TRACe:Y[:SCALe]:COUPle");
			// Both view-selection commands sit under VIEW1 even though they choose among the
			// views.
			this.SetScpiCommand(m_ViewSwitch, header + ":VIEW1[:SELect]");
			this.SetScpiCommand(m_ViewSwitchNum, header+ ":VIEW1:NSELect");
			this.SetScpiCommand(m_LimitMaskState, header + ":LIMit:MASk");
			// This path starts from "[:SENSe]:" and not from baseHeader, so it has no ":DISPlay"
			// prefix. When an alias node is given, it is also registered under that node.
			this.SetScpiCommand(m_CurrentData, "[:SENSe]:" + measNode + ":CDATa");

			// On a touch UI each GSM/EDGE display parameter also gets a name without the VIEW
			// level.
			if (EnumUtils.IsTouchUI)
			{
				this.ConnectDisplayScpiAliasForGsmEdge(header);
			}
		}

		/// <summary>
		/// Every parameter keeps its VIEWn command and gains an alias with flat window numbering:
		/// RfEnv uses WINDow, Rise WINDow3, Fall WINDow4 and Multi WINDow5. For example
		/// ":DISPlay:M:VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel" is also reachable as
		/// ":DISPlay:M:WINDow4:TRACe:Y[:SCALe]:RLEVel". No parameter is aliased to WINDow2 here.
		/// </summary>
		private void ConnectDisplayScpiAliasForGsmEdge(string header)
		{
			// MaxHold State
			this.SetScpiCommandAlias(m_MaxHoldState, header + ":WINDow:TRACe:MAXHold[:STATe]");
			// The hold flags get view-less aliases in the same way.
			this.SetScpiCommandAlias(m_MinHoldState, header + ":WINDow:TRACe:MINHold[:STATe]");

			// Burst Zone Parameters

			// Window 1
			this.SetScpiCommandAlias(m_XAutoScale_RfEnv, header + ":WINDow:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_XScalePerDiv_RfEnv, header + ":WINDow:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_XRefLevel_RfEnv, header + ":WINDow:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_XRefPosition_RfEnv, header + ":WINDow:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommandAlias(m_YAutoScale_RfEnv, header + ":WINDow:TRACe:Y[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_YScalePerDiv_RfEnv, header + ":WINDow:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_YRefLevel_RfEnv, header + ":WINDow:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_YRefPosition_RfEnv, header + ":WINDow:TRACe:Y[:SCALe]:RPOSition");

			// Window 2
			// Rising Edge unsing Window3.
			this.SetScpiCommandAlias(m_XAutoScale_Rise, header + ":WINDow3:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_XScalePerDiv_Rise, header + ":WINDow3:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_XRefLevel_Rise, header + ":WINDow3:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_XRefPosition_Rise, header + ":WINDow3:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommandAlias(m_YAutoScale_Rise, header + ":WINDow3:TRACe:Y[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_YScalePerDiv_Rise, header + ":WINDow3:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_YRefLevel_Rise, header + ":WINDow3:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_YRefPosition_Rise, header + ":WINDow3:TRACe:Y[:SCALe]:RPOSition");

			// Window 3
			// Falling edge using Window4
			this.SetScpiCommandAlias(m_XAutoScale_Fall, header + ":WINDow4:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_XScalePerDiv_Fall, header + ":WINDow4:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_XRefLevel_Fall, header + ":WINDow4:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_XRefPosition_Fall, header + ":WINDow4:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommandAlias(m_YAutoScale_Fall, header + ":WINDow4:TRACe:Y[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_YScalePerDiv_Fall, header + ":WINDow4:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_YRefLevel_Fall, header + ":WINDow4:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_YRefPosition_Fall, header + ":WINDow4:TRACe:Y[:SCALe]:RPOSition");

			// Window  4 
			// Multislot spectrum using Window5
			this.SetScpiCommandAlias(m_XAutoScale_Multi, header + ":WINDow5:TRACe:X[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_XScalePerDiv_Multi, header + ":WINDow5:TRACe:X[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_XRefLevel_Multi, header + ":WINDow5:TRACe:X[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_XRefPosition_Multi, header + ":WINDow5:TRACe:X[:SCALe]:RPOSition");
			this.SetScpiCommandAlias(m_YAutoScale_Multi, header + ":WINDow5:TRACe:Y[:SCALe]:COUPle");
			this.SetScpiCommandAlias(m_YScalePerDiv_Multi, header + ":WINDow5:TRACe:Y[:SCALe]:PDIVision");
			this.SetScpiCommandAlias(m_YRefLevel_Multi, header + ":WINDow5:TRACe:Y[:SCALe]:RLEVel");
			this.SetScpiCommandAlias(m_YRefPosition_Multi, header + ":WINDow5:TRACe:Y[:SCALe]:RPOSition");
		}

		#endregion

		#region StateFactory Members

		/// <summary>
		/// Static and shared by all instances; Initialize reads it for the RfEnv X reference's
		/// ticks per revolution.
		/// </summary>
		private static int m_refLevelRpgRate = 24;

		/// <summary>
		/// Rpg provider whose increment is proportional to the current value, which suits a scale
		/// that spans from 1 ns to 1 s per division.
		/// </summary>
		[DesignerCategory("")]
		public class ScalePdivRpgProvider : INumericStepProvider<double>
		{
			public ScalePdivRpgProvider()
			{
			}

			#region INumericStepProvider<double> Members

			/// <summary>
			/// Each tick adds a tenth of the current value, computed from the value before the
			/// move. With curVal 0.001 and 2 ticks the multiplier is 0.0001, the step 0.0002 and
			/// the result 0.0012; with −5 ticks the result is 0.0005. A current value of 0 stays 0
			/// for any tick count, and this method applies no limit, so −10 ticks give 0 and −11
			/// ticks give a negative value.
			/// </summary>
			public double GetNextValue(double curVal, int numTicks)
			{
				double pdivMultiplier = curVal / 10; 
				double stepSize = numTicks * pdivMultiplier;
                return curVal + stepSize;
			}

			#endregion
		}

		/// <summary>
		/// Arrow-step provider for reference levels that moves by one whole division of the linked
		/// scale.
		/// </summary>
		[DesignerCategory("")]
		public class RefLevelStepProvider : INumericStepProvider<double>
		{
			/// <summary>
			/// Holds the scale parameter object rather than a copy of its value, so every call sees
			/// the scale in effect at that moment.
			/// </summary>
			private IDoubleParameter m_ScaleDiv;
			public RefLevelStepProvider(IDoubleParameter scaleDiv)
			{
				this.m_ScaleDiv = scaleDiv;
			}

			#region INumericStepProvider<double> Members

			/// <summary>
			/// Only the sign of stepCount matters: any negative count moves down by exactly one
			/// division, and zero or a positive count moves up by one. With a 10 dB scale and
			/// curVal 0, stepCount −3 gives −10 and stepCount 2 gives 10. No range limit is applied
			/// here.
			/// </summary>
			public double GetNextValue(double curVal, int stepCount)
			{				
				double stepSize = m_ScaleDiv.Value;	
				double nextValue = 0.0;
				if(stepCount < 0)
				{
					nextValue =  curVal - stepSize;
				}
				else
				{
					nextValue =  curVal + stepSize;
				}
				return  nextValue;
			}
			#endregion
		}

		/// <summary>
		/// Rpg provider for reference levels that moves a tenth of the linked scale per tick.
		/// </summary>
		[DesignerCategory("")]
		public class RefLevelRpgProvider : INumericStepProvider<double>
		{
			private IDoubleParameter m_ScaleDiv;
			public RefLevelRpgProvider(IDoubleParameter scaleDiv)
			{
				this.m_ScaleDiv = scaleDiv;
			}

			#region INumericStepProvider<double> Members

			/// <summary>
			/// The step is the linked scale's current Value divided by 10, multiplied by the tick
			/// count and added to curVal. With a 10 dB scale, 3 ticks from −20 give −17, and −5
			/// ticks from 0 give −5. A 70 µs X scale gives 7 µs per tick. No range limit is applied
			/// here.
			/// </summary>
			public double GetNextValue(double curVal, int numTicks)
			{
				double stepSize = this.m_ScaleDiv.Value/10;
				double addedValue = numTicks * stepSize;
				double nextValue = curVal + addedValue;
				return  nextValue;
			}


			#endregion
		}
		#endregion
	}
	#endregion
}
