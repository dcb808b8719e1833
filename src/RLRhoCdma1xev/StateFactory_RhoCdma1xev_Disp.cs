/*
 * Builds the display settings for this measurement as parameter objects. The constructor runs
 * doInitialization once, and it fills every field below in a fixed pattern. Each parameter gets
 * its default, its range or enum members and its display text, then a key, and its starting value
 * is copied from the default. Most are then bound to a SCPI command path, and some also get an
 * alias under the TRHO prefix. Nothing in this class reads the fields back after setup.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
	/// <summary>
	/// The empty designer category stops the Visual Studio designer from opening this class as a
	/// design surface.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class StateFactory_RhoCdma1xev_Disp : BriroDor.Application.StateFactoryBase
	{
		/// <summary>
		/// Passes a fixed name to the base class and builds every parameter during construction, so
		/// all fields are non-null once the constructor returns.
		/// </summary>
		public StateFactory_RhoCdma1xev_Disp(IDataDictionary data) : base("StateFactory_RhoCdma1xev_Disp")
		{
			doInitialization();
		}
	
		private void doInitialization()
		{
			// The view selector's four members are numbered 1 to 4. That matches the 1–4 range of
			// m_ViewSwitchNum below, and the default IQMeasuredPolarGraph carries number 1, the
			// same as that parameter's default.
			m_ViewDisplay = new EnumParameter<Enum_RhoCdma1xev_Disp_ViewDisplay>(false, null);
			m_ViewDisplay.AllowReentrantCalls = false;
			m_ViewDisplay.CustomerVisible = true;
			m_ViewDisplay.DefaultValue = Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredPolarGraph;
			m_ViewDisplay.DisabledErrorMessage = "";
			m_ViewDisplay.DisplayName = "View Display";
			m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredPolarGraph, "IQMeasuredPolarGraph", "POLar", 1, true, true));
			m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelPeakAvgMetrics, "ChannelPeakAvgMetrics", "TABLe", 2, true, true));
			m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.IQErrorQuadView, "IQErrorQuadView", "ERRor", 3, true, true));
			m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.CodeDomainPower, "CodeDomainPower", "CDPower", 4, true, true));
			m_ViewDisplay.Key = "RhoCdma1xev_Disp_View Display";
			m_ViewDisplay.SaveRecallType = SaveRecallType.Local;
			// Copying DefaultValue into Value makes the starting state equal the default, so
			// editing DefaultValue above also changes the initial view.
			m_ViewDisplay.Value = m_ViewDisplay.DefaultValue;
			m_ViewDisplay.WrapAround = true;
			// In SCPI syntax the bracketed node is optional, so ":DISP:RHO:MS:VIEW1" reaches the
			// same parameter. The alias registers the same parameter under the TRHO path.
			SetScpiCommand(m_ViewDisplay, ":DISPlay:RHO:MS:VIEW1[:SELect]");
			SetScpiCommandAlias(m_ViewDisplay, ":DISPlay:TRHO:VIEW1[:SELect]");
			// This is the numeric form of the view choice, limited to 1–4, one number per view
			// member above. It gets no display name or visibility settings.
			m_ViewSwitchNum = new Keysight.SA.Data.IntParameter();
			m_ViewSwitchNum.DefaultValue = 1;
			m_ViewSwitchNum.Key = "RhoCdma1xev_Disp_View Display Number";
			m_ViewSwitchNum.MaxValue = 4;
			m_ViewSwitchNum.MinValue = 1;
			// Value is set from a literal rather than from DefaultValue, so a change to the
			// default here needs the same change on this line.
			m_ViewSwitchNum.Value = 1;
			SetScpiCommand(m_ViewSwitchNum, ":DISPlay:RHO:MS:VIEW1:NSELect");
			SetScpiCommandAlias(m_ViewSwitchNum, ":DISPlay:TRHO:VIEW1:NSELect");
			// The members here are numbered from 0, unlike the view selector's numbering from 1.
			m_IQPolarVecConstln = new EnumParameter<Enum_RhoCdma1xev_Disp_IQPolarVecConstln>(false, null);
			m_IQPolarVecConstln.AllowReentrantCalls = false;
			m_IQPolarVecConstln.CustomerVisible = true;
			m_IQPolarVecConstln.DefaultValue = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln;
			m_IQPolarVecConstln.DisabledErrorMessage = "";
			m_IQPolarVecConstln.DisplayName = "IQ Polar Vec Constln";
			m_IQPolarVecConstln.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln, "VecConstln", "VCONstln", 0, true, true));
			m_IQPolarVecConstln.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector, "Vector", "VECTor", 1, true, true));
			m_IQPolarVecConstln.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Constellation, "Constellation", "CONStln", 2, true, true));
			m_IQPolarVecConstln.Key = "RhoCdma1xev_Disp_IQ Polar Vec Constln";
			m_IQPolarVecConstln.SaveRecallType = SaveRecallType.Local;
			m_IQPolarVecConstln.Value = m_IQPolarVecConstln.DefaultValue;
			m_IQPolarVecConstln.WrapAround = true;
			SetScpiCommand(m_IQPolarVecConstln, ":DISPlay:RHO:MS:IQPType");
			// The offset is limited to 0–1023, starting at 0.
			m_ChipOffset = new Keysight.SA.Data.IntParameter();
			m_ChipOffset.AllowReentrantCalls = true;
			m_ChipOffset.CustomerVisible = true;
			m_ChipOffset.DefaultValue = 0;
			m_ChipOffset.DisabledErrorMessage = "";
			m_ChipOffset.DisplayName = "Chip Offset";
			m_ChipOffset.DynamicMax = null;
			m_ChipOffset.DynamicMin = null;
			m_ChipOffset.Enabled = true;
			m_ChipOffset.EntryQuantizer = null;
			m_ChipOffset.FormatString = "{0:F1}";
			m_ChipOffset.FormattedValue = "0";
			m_ChipOffset.FormattedValueSuffix = "Chips";
			m_ChipOffset.Key = "RhoCdma1xev_Disp_Chip Offset";
			m_ChipOffset.MaxValue = 1023;
			m_ChipOffset.MinValue = 0;
			// The Rpg provider moves by 1 per tick, while the step provider moves by 10. Stepping
			// once from 0 therefore gives 10 rather than 1.
			m_ChipOffset.RpgProvider = new ConstantStepProvider(1.0);
			m_ChipOffset.RpgTicksPerRevolution = 1;
			m_ChipOffset.StepProvider = new ConstantStepProvider(10.0);
			m_ChipOffset.StepProvider = new ConstantStepProvider(10.0);
			m_ChipOffset.SaveRecallType = SaveRecallType.Local;
			m_ChipOffset.Value = m_ChipOffset.DefaultValue;
			SetScpiCommand(m_ChipOffset, ":DISPlay:RHO:MS:OFFSet");
			// The range is 1–1024, and the default sits at the maximum of 1024. Ranges are checked
			// for each parameter on its own, and nothing here ties this count to m_ChipOffset.
			m_IQChips = new Keysight.SA.Data.IntParameter();
			m_IQChips.AllowReentrantCalls = false;
			m_IQChips.CustomerVisible = true;
			m_IQChips.DefaultValue = 1024;
			m_IQChips.DisabledErrorMessage = "";
			m_IQChips.DisplayName = "IQ Chips";
			m_IQChips.DynamicMax = null;
			m_IQChips.DynamicMin = null;
			m_IQChips.Enabled = true;
			m_IQChips.EntryQuantizer = null;
			m_IQChips.FormatString = "{0:F1}";
			m_IQChips.FormattedValue = "1024";
			m_IQChips.FormattedValueSuffix = "Chips";
			m_IQChips.Key = "RhoCdma1xev_Disp_IQ Chips";
			m_IQChips.MaxValue = 1024;
			m_IQChips.MinValue = 1;
			m_IQChips.RpgProvider = new ConstantStepProvider(1.0);
			m_IQChips.RpgTicksPerRevolution = 1;
			m_IQChips.StepProvider = new ConstantStepProvider(1.0);
			m_IQChips.StepProvider = new ConstantStepProvider(1.0);
			m_IQChips.SaveRecallType = SaveRecallType.Local;
			m_IQChips.Value = m_IQChips.DefaultValue;
			SetScpiCommand(m_IQChips, ":DISPlay:RHO:MS:IQCHips");
			// Rot 45 degree, Full Vector and Interpolation are on/off switches that all default to
			// On. Each is bound to its own DISPlay:RHO:MS command and has no alias.
			m_Rot45degree = new OnOffParameter();
			m_Rot45degree.AllowReentrantCalls = false;
			m_Rot45degree.CustomerVisible = true;
			m_Rot45degree.DefaultValue = OnOffValue.On;
			m_Rot45degree.DisabledErrorMessage = "";
			m_Rot45degree.DisplayName = "Rot 45 degree";
			m_Rot45degree.FormattedValue = "Off";
			m_Rot45degree.Key = "RhoCdma1xev_Disp_Rot 45 degree";
			m_Rot45degree.SaveRecallType = SaveRecallType.Local;
			m_Rot45degree.Value = m_Rot45degree.DefaultValue;
			m_Rot45degree.WrapAround = true;
			SetScpiCommand(m_Rot45degree, ":DISPlay:RHO:MS:ROTQpi[:STATe]");
			m_FullVector = new OnOffParameter();
			m_FullVector.AllowReentrantCalls = false;
			m_FullVector.CustomerVisible = true;
			m_FullVector.DefaultValue = OnOffValue.On;
			m_FullVector.DisabledErrorMessage = "";
			m_FullVector.DisplayName = "Full Vector";
			m_FullVector.FormattedValue = "Off";
			m_FullVector.Key = "RhoCdma1xev_Disp_Full Vector";
			m_FullVector.SaveRecallType = SaveRecallType.Local;
			m_FullVector.Value = m_FullVector.DefaultValue;
			m_FullVector.WrapAround = true;
			SetScpiCommand(m_FullVector, ":DISPlay:RHO:MS:FVECtor[:STATe]");
			m_Interpolation = new OnOffParameter();
			m_Interpolation.AllowReentrantCalls = false;
			m_Interpolation.CustomerVisible = true;
			m_Interpolation.DefaultValue = OnOffValue.On;
			m_Interpolation.DisabledErrorMessage = "";
			m_Interpolation.DisplayName = "Interpolation";
			m_Interpolation.FormattedValue = "Off";
			m_Interpolation.Key = "RhoCdma1xev_Disp_Interpolation";
			m_Interpolation.SaveRecallType = SaveRecallType.Local;
			m_Interpolation.Value = m_Interpolation.DefaultValue;
			m_Interpolation.WrapAround = true;
			SetScpiCommand(m_Interpolation, ":DISPlay:RHO:MS:INTerpolate");
			// Only a key, a 1–20 range and a default of 4 are set. The literal 4 on Value must be
			// kept in step with DefaultValue by hand.
			m_PointsPerChip = new Keysight.SA.Data.IntParameter();
			m_PointsPerChip.Key = "Points per Chip";
			m_PointsPerChip.MinValue = 1;
			m_PointsPerChip.MaxValue = 20;
			m_PointsPerChip.DefaultValue = 4;
			m_PointsPerChip.Value = 4;
			SetScpiCommand(m_PointsPerChip, ":DISPlay:RHO:MS:PointPerChip");
			// Code order is bound under the CALCulate subsystem instead of DISPlay, with a TRHO
			// alias like the view selector.
			m_CodeOrder = new EnumParameter<Enum_RhoCdma1xev_Disp_CodeOrder>(false, null);
			m_CodeOrder.AllowReentrantCalls = false;
			m_CodeOrder.CustomerVisible = true;
			m_CodeOrder.DefaultValue = Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard;
			m_CodeOrder.DisabledErrorMessage = "";
			m_CodeOrder.DisplayName = "Code Order";
			m_CodeOrder.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard, "Hadamard", "HADamard", 0, true, true));
			m_CodeOrder.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_CodeOrder.BitReverse, "BitReverse", "BREVerse", 1, true, true));
			m_CodeOrder.Key = "RhoCdma1xev_Disp_Code Order";
			m_CodeOrder.SaveRecallType = SaveRecallType.Local;
			m_CodeOrder.Value = m_CodeOrder.DefaultValue;
			m_CodeOrder.WrapAround = true;
			SetScpiCommand(m_CodeOrder, ":CALCulate:RHO:MS:WCODe:ORDer");
			SetScpiCommandAlias(m_CodeOrder, ":CALCulate:TRHO:WCODe:ORDer");
			// This has the same enum members and default as m_CodeOrder but no display name and no
			// SCPI command. It is reachable here only through its key.
			m_CodeOrderLastLook = new EnumParameter<Enum_RhoCdma1xev_Disp_CodeOrder>(false, null);
			m_CodeOrderLastLook.AllowReentrantCalls = false;
			m_CodeOrderLastLook.CustomerVisible = true;
			m_CodeOrderLastLook.DefaultValue = Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard;
			m_CodeOrderLastLook.DisabledErrorMessage = "";
			m_CodeOrderLastLook.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard, "Hadamard", "HADamard", 0, true, true));
			m_CodeOrderLastLook.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_CodeOrder.BitReverse, "BitReverse", "BREVerse", 1, true, true));
			m_CodeOrderLastLook.Key = "RhoCdma1xev_Disp_Code Order LastLook";
			m_CodeOrderLastLook.SaveRecallType = SaveRecallType.Local;
			m_CodeOrderLastLook.Value = m_CodeOrderLastLook.DefaultValue;
			m_CodeOrderLastLook.WrapAround = true;
			// The combined power bar is bound under CALCulate with a TRHO alias. Its LastLook
			// partner below repeats its default without a command.
			m_IQCombinedPowerBar = new OnOffParameter();
			m_IQCombinedPowerBar.AllowReentrantCalls = false;
			m_IQCombinedPowerBar.CustomerVisible = true;
			m_IQCombinedPowerBar.DefaultValue = OnOffValue.On;
			m_IQCombinedPowerBar.DisabledErrorMessage = "";
			m_IQCombinedPowerBar.DisplayName = "I/Q Combined Power Bar";
			m_IQCombinedPowerBar.FormattedValue = "Off";
			m_IQCombinedPowerBar.Key = "RhoCdma1xev_Disp_I/Q Combined Power Bar";
			m_IQCombinedPowerBar.SaveRecallType = SaveRecallType.Local;
			m_IQCombinedPowerBar.Value = m_IQCombinedPowerBar.DefaultValue;
			m_IQCombinedPowerBar.WrapAround = true;
			SetScpiCommand(m_IQCombinedPowerBar, ":CALCulate:RHO:MS:IQ:COMBined[:STATe]");
			SetScpiCommandAlias(m_IQCombinedPowerBar, ":CALCulate:TRHO:IQ:COMBined[:STATe]");
			// This mirrors m_IQCombinedPowerBar's default and members but is given no display name
			// or SCPI binding in this method.
			m_IQCombinedPowerBarLastLook = new OnOffParameter();
			m_IQCombinedPowerBarLastLook.AllowReentrantCalls = false;
			m_IQCombinedPowerBarLastLook.CustomerVisible = true;
			m_IQCombinedPowerBarLastLook.DefaultValue = OnOffValue.On;
			m_IQCombinedPowerBarLastLook.DisabledErrorMessage = "";
			m_IQCombinedPowerBarLastLook.FormattedValue = "Off";
			m_IQCombinedPowerBarLastLook.Key = "RhoCdma1xev_Disp_I/Q Combined Power Bar LastLook";
			m_IQCombinedPowerBarLastLook.SaveRecallType = SaveRecallType.Local;
			m_IQCombinedPowerBarLastLook.Value = m_IQCombinedPowerBarLastLook.DefaultValue;
			m_IQCombinedPowerBarLastLook.WrapAround = true;
			// This is the only on/off parameter here that defaults to Off.
			m_ConsolidatedMarker = new OnOffParameter();
			m_ConsolidatedMarker.AllowReentrantCalls = false;
			m_ConsolidatedMarker.CustomerVisible = true;
			m_ConsolidatedMarker.DefaultValue = OnOffValue.Off;
			m_ConsolidatedMarker.DisabledErrorMessage = "";
			m_ConsolidatedMarker.DisplayName = "Consolidated Marker";
			m_ConsolidatedMarker.FormattedValue = "Off";
			m_ConsolidatedMarker.Key = "RhoCdma1xev_Disp Consolidated Marker";
			m_ConsolidatedMarker.SaveRecallType = SaveRecallType.Local;
			m_ConsolidatedMarker.Value = m_ConsolidatedMarker.DefaultValue;
			m_ConsolidatedMarker.WrapAround = true;
			SetScpiCommand(m_ConsolidatedMarker, "DISPlay:RHO:MS:MARKer:CONSolidated");
			SetScpiCommandAlias(m_ConsolidatedMarker,"DISPlay:TRHO:MARKer:CONSolidated" );
			// These two string parameters get only a key, a value and a default, with no SCPI
			// command and no save/recall type set in this method.
			m_sresIHexString = new Keysight.SA.Data.StringParameter();
			m_sresIHexString.Key = "IHexString";
			m_sresIHexString.Value = "00000000000";
			m_sresIHexString.DefaultValue = "00000000000";
			m_sresQHexString = new Keysight.SA.Data.StringParameter();
			m_sresQHexString.Key = "QHexString";
			m_sresQHexString.Value = "00000000000";
			m_sresQHexString.DefaultValue = "00000000000";
	
		}

		/// <summary>
		/// The fields are typed by their interfaces, so later code sees only the interface members,
		/// even though doInitialization set concrete properties on each object.
		/// </summary>
		private IEnumParameter m_ViewDisplay;
		/// <summary>
		/// This is the one protected field, so classes that derive from this one can reach the
		/// numeric view selector directly. The others stay private.
		/// </summary>
		protected IIntParameter m_ViewSwitchNum;
		private IEnumParameter m_IQPolarVecConstln;
		private IIntParameter m_ChipOffset;
		private IIntParameter m_IQChips;
		private IOnOffParameter m_Rot45degree;
		private IOnOffParameter m_Interpolation;
		private IOnOffParameter m_FullVector;
		private IEnumParameter m_CodeOrder;
		private IOnOffParameter m_IQCombinedPowerBar;
		private IOnOffParameter m_ConsolidatedMarker;
		/// <summary>
		/// The LastLook pair hold copies of the code order and power bar settings that are
		/// registered with no command of their own.
		/// </summary>
		private IEnumParameter m_CodeOrderLastLook;
		private IOnOffParameter m_IQCombinedPowerBarLastLook;
		private Keysight.SA.Data.IStringParameter m_sresIHexString;
		private Keysight.SA.Data.IStringParameter m_sresQHexString;
		/// <summary>
		/// This is declared last, but doInitialization creates it between the Interpolation and
		/// code order parameters. Declaration order has no effect on setup order.
		/// </summary>
		private Keysight.SA.Data.IIntParameter m_PointsPerChip;
	}
}
