/*
 * Builds the display-related parameters for one measurement state and registers each with the
 * instrument's remote-command layer. The constructor stores the data dictionary and measurement it
 * is given, then makes one pass through doInitialization. That pass creates every parameter, sets
 * its limits or enum members, its default and its user-facing text, and seeds Value from that
 * default. Most parameters are reachable by two SCPI paths: one with a BTS node and a shorter
 * alias without it. Each parameter is set up on its own, and no code here reads one parameter to
 * configure another.
 */
using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.RhoCdma1xev
{
	/// <summary>
	/// The StateFactoryBase creates a state and its parameters. The name of this
	/// class contains the state name so you can easily recognize that this is the
	/// StateFactoryClass for the "STATE_RhoCdma1xev_DISP" state.
	/// </summary>
	[DesignerCategory("")]
	public class StateFactory_RhoCdma1xev_Disp : StateFactoryBase
	{
        /// <summary>
        /// Data dictionary passed to the constructor, stored before initialization runs.
        /// </summary>
        private IDataDictionary m_data;
        private IMeasurement m_meas;

        /// <summary>
        /// Selects which result view is shown. Its seven members carry indexes 1 to 7, unlike the
        /// other enums in this class, which start at 0.
        /// </summary>
        private IEnumParameter m_ViewDisplay;
        /// <summary>
        /// Protected rather than private, so derived classes can reach it. Its range of 1 to 7
        /// covers the same numbers as the seven view member indexes above, but nothing here keeps
        /// the two in step.
        /// </summary>
        protected IIntParameter m_ViewSwitchNum;
        /// <summary>
        /// Chooses which channel's results are shown. The field name is used as it stands in the
        /// Key and type names below, so renaming it does not change those strings.
        /// </summary>
        private IEnumParameter m_DiaplayChannelType;
        private IEnumParameter m_IQPolarVecConstln;
        /// <summary>
        /// Integer offset in chips, limited to 0 through 2047, which gives 2048 possible positions.
        /// </summary>
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IQChips;
        private IOnOffParameter m_Rot45degree;
        private IOnOffParameter m_Interpolation;
        private IOnOffParameter m_FullVector;
        private IOnOffParameter m_ChipDescrambling;
        private IEnumParameter m_CodeOrder;
        private IOnOffParameter m_IQCombinedPowerBar;
        /// <summary>
        /// Created with only a key, limits and a default. It has no display name, save/recall type
        /// or SCPI command, unlike its neighbours.
        /// </summary>
        private IIntParameter m_PointsPerChip;
        /// <summary>
        /// Passes the class name to the base as a fixed string. The fields are assigned before
        /// doInitialization runs, so they are already set when the parameters are built.
        /// </summary>
        public StateFactory_RhoCdma1xev_Disp(IDataDictionary data, IMeasurement theMeas)
            : base("StateFactory_RhoCdma1xev_Disp") {
            m_meas = theMeas;
            m_data = data;
            doInitialization(data);
        }

        /// <summary>
        /// Builds every parameter in turn. It is called once, from the constructor. The order of
        /// the assignments inside each block matters only where Value is read from DefaultValue,
        /// which must already be set.
        /// </summary>
        private void doInitialization(IDataDictionary data) {
            m_ViewDisplay = new EnumParameter<Enum_RhoCdma1xev_Disp_ViewDisplay>(false, null);
            m_ViewDisplay.AllowReentrantCalls = false;
            m_ViewDisplay.CustomerVisible = true;
            m_ViewDisplay.DefaultValue = Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredPolarGraph;
            m_ViewDisplay.DisabledErrorMessage = "";
            m_ViewDisplay.DisplayName = "View Display";
            // Each member pairs an enum value with a name and a SCPI mnemonic. By SCPI convention
            // the uppercase letters form the short form, so "POLar" accepts POL or POLAR.
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredPolarGraph, "IQMeasuredPolarGraph", "POLar", 1, true, true));
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.ResultMetrics, "ResultMetrics", "TABLe", 2, true, true));
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelPeakAvgMetrics, "ChannelPeakAvgMetrics", "CPATable", 3, true, true));
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.SummaryPeakAvgMetrics, "SummaryPeakAvgMetrics", "SPATable", 4, true, true));
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.IQErrorQuadView, "IQErrorQuadView", "ERRor", 5, true, true));
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredQuadVeiw, "IQMeasuredQuadVeiw", "QUAD", 6, true, true));
            m_ViewDisplay.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_ViewDisplay.CodeDomainPower, "CodeDomainPower", "CDPower", 7, true, true));
            m_ViewDisplay.Key = "RhoCdma1xev_Disp_View Display";
            m_ViewDisplay.SaveRecallType = 22;
            // Runs after the default and all members are in place, so the starting value is one of
            // the listed members.
            m_ViewDisplay.Value = m_ViewDisplay.DefaultValue;
            m_ViewDisplay.WrapAround = true;
            // In SCPI, square brackets mark an optional node, so both ...:VIEW and ...:VIEW:SELect
            // reach this parameter. The alias registers a second, shorter path to the same
            // parameter.
            SetScpiCommand(m_ViewDisplay, ":DISPlay:RHO:BTS:VIEW[:SELect]", true, true);
            SetScpiCommandAlias(m_ViewDisplay, ":DISPlay:RHO:VIEW1[:SELect]", true, true);

            m_ViewSwitchNum = new IntParameter();
            m_ViewSwitchNum.DefaultValue = 1;
            m_ViewSwitchNum.Key = "RhoCdma1xev_Disp_View Display Number";
            m_ViewSwitchNum.MaxValue = 7;
            m_ViewSwitchNum.MinValue = 1;
            m_ViewSwitchNum.Value = 1;
            // Numeric counterpart to the view selection, with its own command path. It is
            // registered separately and is not tied to m_ViewDisplay in this code.
            SetScpiCommand(m_ViewSwitchNum, ":DISPlay:RHO:BTS:VIEW:NSELect", true, true);
            SetScpiCommandAlias(m_ViewSwitchNum, ":DISPlay:RHO:VIEW1:NSELect", true, true);

            m_DiaplayChannelType = new EnumParameter<Enum_RhoCdma1xev_Disp_DiaplayChannelType>(false, null);
            m_DiaplayChannelType.AllowReentrantCalls = false;
            m_DiaplayChannelType.CustomerVisible = true;
            m_DiaplayChannelType.DefaultValue = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot;
            m_DiaplayChannelType.DisabledErrorMessage = "";
            m_DiaplayChannelType.DisplayName = "Display Channel Type";
            m_DiaplayChannelType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot, "Pilot", "PILot", 0, true, true));
            m_DiaplayChannelType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC, "MAC", "MAC", 1, true, true));
            m_DiaplayChannelType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data, "Data", "DATA", 2, true, true));
            m_DiaplayChannelType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble, "Preamble", "PREamble", 3, true, true));
            // The two overall choices, ALL1 and ALL2, follow the four individual channel types at
            // indexes 4 and 5.
            m_DiaplayChannelType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1, "Overall1", "ALL1", 4, true, true));
            m_DiaplayChannelType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2, "Overall2", "ALL2", 5, true, true));
            m_DiaplayChannelType.Key = "RhoCdma1xev_Disp_Diaplay Channel Type";
            m_DiaplayChannelType.SaveRecallType = 22;
            m_DiaplayChannelType.Value = m_DiaplayChannelType.DefaultValue;
            m_DiaplayChannelType.WrapAround = true;
            SetScpiCommand(m_DiaplayChannelType, ":DISPlay:RHO:BTS:CHANnel:TYPE", true, true);
            SetScpiCommandAlias(m_DiaplayChannelType, ":DISPlay:RHO:CHANnel:TYPE", true, true);

            // Chooses between a combined vector-and-constellation plot and either one alone. The
            // default is the combined form, at index 0.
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
            m_IQPolarVecConstln.SaveRecallType = 22;
            m_IQPolarVecConstln.Value = m_IQPolarVecConstln.DefaultValue;
            m_IQPolarVecConstln.WrapAround = true;
            SetScpiCommand(m_IQPolarVecConstln, ":DISPlay:RHO:BTS:IQPType", true, true);
            SetScpiCommandAlias(m_IQPolarVecConstln, ":DISPlay:RHO:IQPType", true, true);

            // This is the only parameter here with AllowReentrantCalls set to true. All the others
            // set it to false.
            m_ChipOffset = new IntParameter();
            m_ChipOffset.AllowReentrantCalls = true;
            m_ChipOffset.CustomerVisible = true;
            m_ChipOffset.DefaultValue = 0;
            m_ChipOffset.DisabledErrorMessage = "";
            m_ChipOffset.DisplayName = "Chip Offset";
            m_ChipOffset.DynamicMax = null;
            m_ChipOffset.DynamicMin = null;
            m_ChipOffset.Enabled = true;
            m_ChipOffset.EntryQuantizer = null;
            // The format string "{0:F1}" applied to an integer gives one decimal place under .NET
            // formatting; for example, 10 becomes "10.0". The FormattedValue "0" is only the
            // initial text.
            m_ChipOffset.FormatString = "{0:F1}";
            m_ChipOffset.FormattedValue = "0";
            m_ChipOffset.FormattedValueSuffix = "Chips";
            m_ChipOffset.Key = "RhoCdma1xev_Disp_Chip Offset";
            m_ChipOffset.MaxValue = 2047;
            m_ChipOffset.MinValue = 0;
            // The knob moves the value by 1 per tick, while the step keys move it by 10. For
            // example, stepping up from 2040 would go beyond the maximum of 2047.
            m_ChipOffset.RpgProvider = new ConstantStepProvider(1);
            m_ChipOffset.RpgTicksPerRevolution = 1;
            m_ChipOffset.StepProvider = new ConstantStepProvider(10);
            m_ChipOffset.StepProvider = new ConstantStepProvider(10);
            m_ChipOffset.SaveRecallType = 22;
            m_ChipOffset.Value = m_ChipOffset.DefaultValue;
            SetScpiCommand(m_ChipOffset, ":DISPlay:RHO:BTS:OFFSet", true, true);
            SetScpiCommandAlias(m_ChipOffset, ":DISPlay:RHO:OFFSet", true, true);

            m_IQChips = new IntParameter();
            m_IQChips.AllowReentrantCalls = false;
            m_IQChips.CustomerVisible = true;
            // The default equals the maximum, so the view starts at the widest span of 2048 chips.
            // The minimum of 1 keeps the span from being empty.
            m_IQChips.DefaultValue = 2048;
            m_IQChips.DisabledErrorMessage = "";
            m_IQChips.DisplayName = "IQ Chips";
            m_IQChips.DynamicMax = null;
            m_IQChips.DynamicMin = null;
            m_IQChips.Enabled = true;
            m_IQChips.EntryQuantizer = null;
            m_IQChips.FormatString = "{0:F1}";
            m_IQChips.FormattedValue = "2048";
            m_IQChips.FormattedValueSuffix = "Chips";
            m_IQChips.Key = "RhoCdma1xev_Disp_IQ Chips";
            m_IQChips.MaxValue = 2048;
            m_IQChips.MinValue = 1;
            // The knob and the step keys both move by 1 here, unlike the chip offset, whose step
            // keys move by 10.
            m_IQChips.RpgProvider = new ConstantStepProvider(1);
            m_IQChips.RpgTicksPerRevolution = 1;
            m_IQChips.StepProvider = new ConstantStepProvider(1);
            m_IQChips.StepProvider = new ConstantStepProvider(1);
            m_IQChips.SaveRecallType = 22;
            m_IQChips.Value = m_IQChips.DefaultValue;
            SetScpiCommand(m_IQChips, ":DISPlay:RHO:BTS:IQCHips", true, true);
            SetScpiCommandAlias(m_IQChips, ":DISPlay:RHO:IQCHips", true, true);

            m_Rot45degree = new OnOffParameter();
            m_Rot45degree.AllowReentrantCalls = false;
            m_Rot45degree.CustomerVisible = true;
            m_Rot45degree.DefaultValue = OnOffValue.ON;
            m_Rot45degree.DisabledErrorMessage = "";
            m_Rot45degree.DisplayName = "Rot 45 degree";
            m_Rot45degree.FormattedValue = "Off";
            m_Rot45degree.Key = "RhoCdma1xev_Disp_Rot 45 degree";
            m_Rot45degree.SaveRecallType = 22;
            m_Rot45degree.Value = m_Rot45degree.DefaultValue;
            m_Rot45degree.WrapAround = true;
            // [:STATe] is optional under SCPI rules, so the bare ...:ROTQpi path is also accepted.
            SetScpiCommand(m_Rot45degree, ":DISPlay:RHO:BTS:ROTQpi[:STATe]", true, true);
            SetScpiCommandAlias(m_Rot45degree, ":DISPlay:RHO:ROTQpi[:STATe]", true, true);

            m_FullVector = new OnOffParameter();
            m_FullVector.AllowReentrantCalls = false;
            m_FullVector.CustomerVisible = true;
            m_FullVector.DefaultValue = OnOffValue.ON;
            m_FullVector.DisabledErrorMessage = "";
            m_FullVector.DisplayName = "Full Vector";
            m_FullVector.FormattedValue = "Off";
            m_FullVector.Key = "RhoCdma1xev_Disp_Full Vector";
            m_FullVector.SaveRecallType = 22;
            m_FullVector.Value = m_FullVector.DefaultValue;
            m_FullVector.WrapAround = true;
            // The same pattern as the rotation switch: a BTS path and a shorter alias, each with
            // an optional :STATe node.
            SetScpiCommand(m_FullVector, ":DISPlay:RHO:BTS:FVECtor[:STATe]", true, true);
            SetScpiCommandAlias(m_FullVector, ":DISPlay:RHO:FVECtor[:STATe]", true, true);

            m_Interpolation = new OnOffParameter();
            m_Interpolation.AllowReentrantCalls = false;
            m_Interpolation.CustomerVisible = true;
            m_Interpolation.DefaultValue = OnOffValue.ON;
            m_Interpolation.DisabledErrorMessage = "";
            m_Interpolation.DisplayName = "Interpolation";
            m_Interpolation.FormattedValue = "Off";
            m_Interpolation.Key = "RhoCdma1xev_Disp_Interpolation";
            m_Interpolation.SaveRecallType = 22;
            m_Interpolation.Value = m_Interpolation.DefaultValue;
            m_Interpolation.WrapAround = true;
            // This command has no optional :STATe node, unlike the other on/off switches.
            SetScpiCommand(m_Interpolation, ":DISPlay:RHO:BTS:INTerpolate", true, true);
            SetScpiCommandAlias(m_Interpolation, ":DISPlay:RHO:INTerpolate", true, true);

            m_ChipDescrambling = new OnOffParameter();
            m_ChipDescrambling.AllowReentrantCalls = false;
            m_ChipDescrambling.CustomerVisible = true;
            m_ChipDescrambling.DefaultValue = OnOffValue.ON;
            m_ChipDescrambling.DisabledErrorMessage = "";
            m_ChipDescrambling.DisplayName = "Chip Descrambling";
            m_ChipDescrambling.FormattedValue = "Off";
            m_ChipDescrambling.Key = "RhoCdma1xev_Disp_Chip Descrambling";
            m_ChipDescrambling.SaveRecallType = 22;
            m_ChipDescrambling.Value = m_ChipDescrambling.DefaultValue;
            m_ChipDescrambling.WrapAround = true;
            // Descrambling follows the same on/off pattern and starts ON, like the other switches.
            SetScpiCommand(m_ChipDescrambling, ":DISPlay:RHO:BTS:CDEScramble[:STATe]", true, true);
            SetScpiCommandAlias(m_ChipDescrambling, ":DISPlay:RHO:CDEScramble[:STATe]", true, true);

            m_PointsPerChip = new IntParameter();
            m_PointsPerChip.Key = "Points per Chip";
            // The value is limited to 1 through 20, and both the default and the starting value
            // are 4.
            m_PointsPerChip.MinValue = 1;
            m_PointsPerChip.MaxValue = 20;
            m_PointsPerChip.DefaultValue = 4;
            m_PointsPerChip.Value = 4;

            // Chooses the order of the codes: Hadamard, at index 0, or bit-reverse, at index 1.
            // Hadamard is the default.
            m_CodeOrder = new EnumParameter<Enum_RhoCdma1xev_Disp_CodeOrder>(false, null);
            m_CodeOrder.AllowReentrantCalls = false;
            m_CodeOrder.CustomerVisible = true;
            m_CodeOrder.DefaultValue = Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard;
            m_CodeOrder.DisabledErrorMessage = "";
            m_CodeOrder.DisplayName = "Code Order";
            m_CodeOrder.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard, "Hadamard", "HADamard", 0, true, true));
            m_CodeOrder.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Disp_CodeOrder.BitReverse, "BitReverse", "BREVerse", 1, true, true));
            m_CodeOrder.Key = "RhoCdma1xev_Disp_Code Order";
            m_CodeOrder.SaveRecallType = 22;
            m_CodeOrder.Value = m_CodeOrder.DefaultValue;
            m_CodeOrder.WrapAround = true;
            // This setting is registered under the CALCulate subsystem instead of DISPlay, so
            // remote scripts reach it by a different root than the other settings in this class.
            SetScpiCommand(m_CodeOrder, ":CALCulate:RHO:BTS:WCODe:ORDer", true, true);
            SetScpiCommandAlias(m_CodeOrder, ":CALCulate:RHO:WCODe:ORDer", true, true);

            // An on/off switch that also lives under CALCulate. It follows the same setup order as
            // the other switches and starts ON.
            m_IQCombinedPowerBar = new OnOffParameter();
            m_IQCombinedPowerBar.AllowReentrantCalls = false;
            m_IQCombinedPowerBar.CustomerVisible = true;
            m_IQCombinedPowerBar.DefaultValue = OnOffValue.ON;
            m_IQCombinedPowerBar.DisabledErrorMessage = "";
            m_IQCombinedPowerBar.DisplayName = "I/Q Combined Power Bar";
            m_IQCombinedPowerBar.FormattedValue = "Off";
            m_IQCombinedPowerBar.Key = "RhoCdma1xev_Disp_I/Q Combined Power Bar";
            m_IQCombinedPowerBar.SaveRecallType = 22;
            m_IQCombinedPowerBar.Value = m_IQCombinedPowerBar.DefaultValue;
            m_IQCombinedPowerBar.WrapAround = true;
            // [:STATe] is optional here as well. Both the BTS path and the shorter alias reach
            // this one parameter object.
            SetScpiCommand(m_IQCombinedPowerBar, ":CALCulate:RHO:BTS:IQ:COMBined[:STATe]", true, true);
            SetScpiCommandAlias(m_IQCombinedPowerBar, ":CALCulate:RHO:IQ:COMBined[:STATe]", true, true);
        }
	}
}
