/*
 * Holds string tokens and header labels for the display and measurement settings and results of
 * the RhoCdma1xev measurement, plus an averaging factory that sets its own averaging defaults. The
 * two constant classes pair prefixed lookup tokens with plain labels of the same name ending in
 * _Display, and add unit suffixes such as slots, chips, ppm, us and rad. They keep no state, and
 * callers read the constants directly. AverageStateFactoryQpsk lets its base build the averaging
 * parameters, then sets Repeat mode, averaging on and a count of 10 slots within 1 to 10000.
 */
using Agilent.Physics;
using BriroDor.MacUtilities;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.RhoCdma1xev
{
    #region namespace RhoCdma1xev_Disp
    /// <summary>
    /// Tokens for non-standard DISPLAY objects. This is so much better than magic strings
    /// </summary>
    ///
    public class NameStrings_RhoCdma1xev_Disp
    {
        //// Display Block
        public const string RhoCdma1xev_Disp_ViewDisplay = "RhoCdma1xev_Disp_View Display"; // Enum
        /// <summary>
        /// Values in this block are lookup tokens, each made of the RhoCdma1xev_Disp_ prefix
        /// followed by its words. The trailing comment names the kind of setting the token stands
        /// for (Enum, Boolean, Visibility, RhoTableToken). Because these are const fields, their
        /// text is copied into every compiled caller, so a changed value reaches other assemblies
        /// only after they are rebuilt.
        /// </summary>
        public const string RhoCdma1xev_Disp_ViewDisplay_Number = "RhoCdma1xev_Disp_View Display Number"; // Enum
        /// <summary>
        /// The value text is the token itself, spelled exactly as it stands here, so a lookup by
        /// string must match this spelling rather than the Display Channel Type header text further
        /// down.
        /// </summary>
        public const string RhoCdma1xev_Disp_DiaplayChannelType = "RhoCdma1xev_Disp_Diaplay Channel Type"; // Enum
        public const string RhoCdma1xev_Disp_IQPolarVecConstln = "RhoCdma1xev_Disp_IQ Polar Vec Constln"; // RhoTableToken
        public const string RhoCdma1xev_Disp_ChipOffset = "RhoCdma1xev_Disp_Chip Offset"; // Visibility
        public const string RhoCdma1xev_Disp_IQChips = "RhoCdma1xev_Disp_IQ Chips"; // Visibility
        public const string RhoCdma1xev_Disp_Interpolation = "RhoCdma1xev_Disp_Interpolation"; // Boolean
        public const string RhoCdma1xev_Disp_Rot45degree = "RhoCdma1xev_Disp_Rot 45 degree"; // Boolean
        public const string RhoCdma1xev_Disp_FullVector = "RhoCdma1xev_Disp_Full Vector"; // Boolean
        public const string RhoCdma1xev_Disp_ChipDescrambling = "RhoCdma1xev_Disp_Chip Descrambling"; // Boolean
        public const string RhoCdma1xev_Disp_CodeOrder = "RhoCdma1xev_Disp_Code Order"; // Enum
        public const string RhoCdma1xev_Disp_IQCombinedPowerBar = "RhoCdma1xev_Disp_I/Q Combined Power Bar"; // Boolean

        //// Header
        public const string RhoCdma1xev_Disp_ViewDisplay_Display = "View Display";
        /// <summary>
        /// Header labels drop the prefix and keep only the words. Each one pairs with the token
        /// whose constant name is the same minus _Display, so a new display setting follows the
        /// pattern by adding an entry in both blocks.
        /// </summary>
        public const string RhoCdma1xev_Disp_DiaplayChannelType_Display = "Display Channel Type";
        public const string RhoCdma1xev_Disp_IQPolarVecConstln_Display = "IQ Polar Vec Constln";
        public const string RhoCdma1xev_Disp_ChipOffset_Display = "Chip Offset";
        public const string RhoCdma1xev_Disp_IQChips_Display = "IQ Chips";
        public const string RhoCdma1xev_Disp_Rot45degree_Display = "Rot 45 degree";
        public const string RhoCdma1xev_Disp_Interpolation_Display = "Interpolation";
        public const string RhoCdma1xev_Disp_FullVector_Display = "Full Vector";
        public const string RhoCdma1xev_Disp_ChipDescrambling_Display = "Chip Descrambling";
        /// <summary>
        /// Points per Chip has no _Display suffix and no matching token in the block above, so it
        /// exists only as header text.
        /// </summary>
        public const string RhoCdma1xev_Disp_PointsPerChip = "Points per Chip";
        public const string RhoCdma1xev_Disp_CodeOrder_Display = "Code Order";
        public const string RhoCdma1xev_Disp_IQCombinedPowerBar_Display = "I/Q Combined Power Bar";

        //// Unit
        public const string RhoCdma1xev_Disp_IQChips_Chips = "Chips";
    }


    #endregion namespace RhoCdma1xev_Disp

    #region namespace RhoCdma1xev_Meas
    /// <summary>
    /// Holds the measurement-side strings in four groups: acquisition tokens, measured or computed
    /// result tokens, their header labels, and unit suffixes. Token values carry the
    /// RhoCdma1xev_Meas_ prefix, while labels and units are plain text.
    /// </summary>
    public class NameStrings_RhoCdma1xev_Meas
    {
        //// Acquisition block

        public const string RhoCdma1xev_Meas_MeasSlotType = "RhoCdma1xev_Meas_Meas Slot Type"; // Enum
        /// <summary>
        /// Capture Interval and Meas Offset are marked Integer, and the unit block below gives both
        /// of them the slots suffix.
        /// </summary>
        public const string RhoCdma1xev_Meas_CaptureInterval = "RhoCdma1xev_Meas_Capture Interval"; // Integer
        public const string RhoCdma1xev_Meas_MeasOffset = "RhoCdma1xev_Meas_Meas Offset"; // Integer
        public const string RhoCdma1xev_Meas_PNOffset = "RhoCdma1xev_Meas_PN Offset"; // Integer
        /// <summary>
        /// Sync Start Slot is a Real value with a separate Boolean State token, the same
        /// value-plus-State pairing used for Preamble Length, Rho Overall, IF Gain and Active Set
        /// Ch.
        /// </summary>
        public const string RhoCdma1xev_Meas_SyncStartSlot = "RhoCdma1xev_Meas_Sync Start Slot"; // Real
        public const string RhoCdma1xev_Meas_SyncStartSlotState = "RhoCdma1xev_Meas_Sync Start Slot State"; // Boolean
        public const string RhoCdma1xev_Meas_MeasType = "RhoCdma1xev_Meas_Meas Type"; // Enum
        public const string RhoCdma1xev_Meas_DataModScheme = "RhoCdma1xev_Meas_Data Mod Scheme"; // Enum
        public const string RhoCdma1xev_Meas_PreambleLength = "RhoCdma1xev_Meas_Preamble Length"; // Integer
        public const string RhoCdma1xev_Meas_PreambleLengthState = "RhoCdma1xev_Meas_Preamble Length State"; // Boolean
        public const string RhoCdma1xev_Meas_ActiveDataChan = "RhoCdma1xev_Meas_Active Data Chan"; // Enum
        /// <summary>
        /// The value of this token has no space between Mac and Position, unlike the other tokens,
        /// while its header label is written Mac Position.
        /// </summary>
        public const string RhoCdma1xev_Meas_MacPosition = "RhoCdma1xev_Meas_MacPosition"; // Enum
        public const string RhoCdma1xev_Meas_LimitsPreset = "RhoCdma1xev_Meas_Limits Preset"; // Enum
        public const string RhoCdma1xev_Meas_LimitsPresetDummy = "RhoCdma1xev_Meas_Limits Preset Dummy";

        //// Measured / Computed Parameter
        public const string RhoCdma1xev_Meas_RhoPilot = "RhoCdma1xev_Meas_Rho Pilot"; // Double
        public const string RhoCdma1xev_Meas_RhoMAC = "RhoCdma1xev_Meas_Rho MAC"; // Double
        public const string RhoCdma1xev_Meas_RhoData = "RhoCdma1xev_Meas_Rho Data"; // Double
        public const string RhoCdma1xev_Meas_FreqError = "RhoCdma1xev_Meas_Freq Error"; // Double
        public const string RhoCdma1xev_Meas_PilotOffset = "RhoCdma1xev_Meas_Pilot Offset"; // Double
        public const string RhoCdma1xev_Meas_MaxMACInactivePwr = "RhoCdma1xev_Meas_Max MAC Inactive Pwr"; // Double
        public const string RhoCdma1xev_Meas_MaxDataInactivePwr = "RhoCdma1xev_Meas_Max Data Inactive Pwr"; // Double
        /// <summary>
        /// The value holds two spaces between Data and Active, and the header label below keeps
        /// both, so text lookups must keep them too.
        /// </summary>
        public const string RhoCdma1xev_Meas_MinDataActivePwr = "RhoCdma1xev_Meas_Min Data  Active Pwr"; // Double
        public const string RhoCdma1xev_Meas_RhoOverall = "RhoCdma1xev_Meas_Rho Overall"; // Double
        public const string RhoCdma1xev_Meas_RhoPreamble = "RhoCdma1xev_Meas_Rho Preamble"; // Double
        /// <summary>
        /// Entries marked ListValue stand for lists of values rather than one number, and the I/Q
        /// Offset entry further down is marked ListValue_BTS instead.
        /// </summary>
        public const string RhoCdma1xev_Meas_RMSEVM = "RhoCdma1xev_Meas_RMS EVM"; // ListValue
        public const string RhoCdma1xev_Meas_PeakEVM = "RhoCdma1xev_Meas_Peak EVM"; // ListValue
        public const string RhoCdma1xev_Meas_Timing = "RhoCdma1xev_Meas_Timing"; // ListValue
        public const string RhoCdma1xev_Meas_Phase = "RhoCdma1xev_Meas_Phase"; // ListValue
        public const string RhoCdma1xev_Meas_Spectrum = "RhoCdma1xev_Meas_Spectrum"; // ListValue
        public const string RhoCdma1xev_Meas_EVMResultIQOffset = "RhoCdma1xev_Meas_EVM Result I/Q Offset"; // ListValue_BTS
        public const string RhoCdma1xev_Meas_ResultPreamble = "RhoCdma1xev_Meas_Result Preamble"; // ListValue
        /// <summary>
        /// From here the block holds settings rather than results: values marked Real, Enum choices
        /// such as IF GainAutoMan and the estimators, and Boolean State flags.
        /// </summary>
        public const string RhoCdma1xev_Meas_FilterAlpha = "RhoCdma1xev_Meas_Filter Alpha"; // Real
        public const string RhoCdma1xev_Meas_ChipRate = "RhoCdma1xev_Meas_Chip Rate"; // Real
        public const string RhoCdma1xev_Meas_RhoOverallState = "RhoCdma1xev_Meas_Rho Overall State"; // Boolean
        public const string RhoCdma1xev_Meas_IFGainAutoMan = "RhoCdma1xev_Meas_IF GainAutoMan"; // Enum
        public const string RhoCdma1xev_Meas_IFGainState = "RhoCdma1xev_Meas_IF GainState"; // Boolean
        public const string RhoCdma1xev_Meas_MultiChannelEstimator = "RhoCdma1xev_Meas_Multi Channel Estimator"; // Enum
        public const string RhoCdma1xev_Meas_TimingEstination = "RhoCdma1xev_Meas_Timing Estination"; // Enum
        public const string RhoCdma1xev_Meas_ActiveSetCh = "RhoCdma1xev_Meas_Active Set Ch"; // Real
        public const string RhoCdma1xev_Meas_ActiveSetChState = "RhoCdma1xev_Meas_Active Set Ch State"; // Boolean
        public const string RhoCdma1xev_Meas_IdlSlotTh = "RhoCdma1xev_Meas_Idl Slot Th"; // Real

        //// Measured UI Display Name
        // Main Block
        public const string RhoCdma1xev_Meas_AvgHoldNum_Display = "Avg Hold Num";
        /// <summary>
        /// The averaging labels have no token of their own in this class. The slots suffix that
        /// AverageStateFactoryQpsk gives the average count matches the AvgHoldNum unit string
        /// below.
        /// </summary>
        public const string RhoCdma1xev_Meas_AvgHoldNumState_Display = "Avg Hold Num State";
        public const string RhoCdma1xev_Meas_AvgMode_Display = "Avg Mode";
        // Acquisition block
        public const string RhoCdma1xev_Meas_MeasSlotType_Display = "Meas Slot Type";
        public const string RhoCdma1xev_Meas_CaptureInterval_Display = "Capture Interval";
        public const string RhoCdma1xev_Meas_MeasOffset_Display = "Meas Offset";
        public const string RhoCdma1xev_Meas_PNOffset_Display = "PN Offset";
        public const string RhoCdma1xev_Meas_SyncStartSlot_Display = "Sync Start Slot";
        public const string RhoCdma1xev_Meas_SyncStartSlotState_Display = "Sync Start Slot State";
        public const string RhoCdma1xev_Meas_MeasType_Display = "Meas Type";
        public const string RhoCdma1xev_Meas_DataModScheme_Display = "Data Mod Scheme";
        public const string RhoCdma1xev_Meas_PreambleLength_Display = "Preamble Length";
        public const string RhoCdma1xev_Meas_PreambleLengthState_Display = "Preamble Length State";
        public const string RhoCdma1xev_Meas_ActiveDataChan_Display = "Active Data Chan";
        public const string RhoCdma1xev_Meas_MacPosition_Display = "Mac Position";
        public const string RhoCdma1xev_Meas_LimitsPreset_Display = "Limits Preset";
        /// <summary>
        /// This label's constant name puts _Dummy_ before _Display, while the token's constant name
        /// is RhoCdma1xev_Meas_LimitsPresetDummy.
        /// </summary>
        public const string RhoCdma1xev_Meas_LimitsPreset_Dummy_Display = "Limits Preset Dummy";

        //// Measured / Computed Parameter
        public const string RhoCdma1xev_Meas_RhoPilot_Display = "Rho Pilot";
        public const string RhoCdma1xev_Meas_RhoMAC_Display = "Rho MAC";
        public const string RhoCdma1xev_Meas_RhoData_Display = "Rho Data";
        public const string RhoCdma1xev_Meas_FreqError_Display = "Freq Error";
        public const string RhoCdma1xev_Meas_PilotOffset_Display = "Pilot Offset";
        public const string RhoCdma1xev_Meas_MaxMACInactivePwr_Display = "Max MAC Inactive Pwr";
        public const string RhoCdma1xev_Meas_MaxDataInactivePwr_Display = "Max Data Inactive Pwr";
        public const string RhoCdma1xev_Meas_MinDataActivePwr_Display = "Min Data  Active Pwr";
        public const string RhoCdma1xev_Meas_RhoOverall_Display = "Rho Overall";
        public const string RhoCdma1xev_Meas_RhoPreamble_Display = "Rho Preamble";
        public const string RhoCdma1xev_Meas_RMSEVM_Display = "RMS EVM";
        public const string RhoCdma1xev_Meas_PeakEVM_Display = "Peak EVM";
        public const string RhoCdma1xev_Meas_Timing_Display = "Timing";
        public const string RhoCdma1xev_Meas_Phase_Display = "Phase";
        public const string RhoCdma1xev_Meas_Spectrum_Display = "Spectrum";
        public const string RhoCdma1xev_Meas_EVMResultIQOffset_Display = "EVM Result I/Q Offset";
        public const string RhoCdma1xev_Meas_ResultPreamble_Display = "Result Preamble";
        public const string RhoCdma1xev_Meas_FilterAlpha_Display = "Filter Alpha";
        public const string RhoCdma1xev_Meas_ChipRate_Display = "Chip Rate";
        public const string RhoCdma1xev_Meas_RhoOverallState_Display = "Rho Overall State";
        public const string RhoCdma1xev_Meas_IFGainAutoMan_Display = "IF GainAutoMan";
        public const string RhoCdma1xev_Meas_IFGainState_Display = "IF GainState";
        public const string RhoCdma1xev_Meas_MultiChannelEstimator_Display = "Multi Channel Estimator";
        public const string RhoCdma1xev_Meas_TimingEstination_Display = "Timing Estination";
        public const string RhoCdma1xev_Meas_ActiveSetCh_Display = "Active Set Ch";
        public const string RhoCdma1xev_Meas_ActiveSetChState_Display = "Active Set Ch State";
        public const string RhoCdma1xev_Meas_IdlSlotTh_Display = "Idl Slot Th";

        //// Unit
        // Acquisition block
        public const string RhoCdma1xev_Meas_AvgHoldNum_slots = "slots";
        /// <summary>
        /// The three settings counted in slots each have their own constant, so one suffix can
        /// change without touching the others.
        /// </summary>
        public const string RhoCdma1xev_Meas_CaptureInterval_slots = "slots";
        public const string RhoCdma1xev_Meas_MeasOffset_slots = "slots";
        /// <summary>
        /// Unlike the plain chips suffix used for the preamble, this one puts *64 in front of the
        /// unit.
        /// </summary>
        public const string RhoCdma1xev_Meas_PnOffset_chips = "*64[chips]";
        public const string RhoCdma1xev_Meas_Preamble_chips = "chips";
        // Measured / Computed Parameter
        public const string RhoCdma1xev_Meas_FreqError_ppm = "ppm";
        public const string RhoCdma1xev_Meas_PilotOffset_us = "us";
        public const string RhoCdma1xev_Meas_Phase_rad = "rad";

        //// Axis / Trace Unit
        public const string RhoCdma1xev_Meas_IQChips_Chips = "Chips";
    }

    #endregion namespace RhoCdma1xev_Meas
}

namespace BriroDor.Measurements.RhoCdma1xev
{
	#region class AverageStateFactoryQpsk

	/// <summary>
	/// An empty designer category keeps Visual Studio from opening this class in the component
	/// designer.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class AverageStateFactoryQpsk : AverageStateFactory
	{
		/// <summary>
		/// Passes the parent dictionary and measurement node straight to the base, with null as the
		/// third argument, then overwrites the base's averaging defaults.
		/// </summary>
		public AverageStateFactoryQpsk(InstInterfaces.IDataDictionary parent, string measNode)
			: base(parent, measNode, null)
		{
			// Runs after the base constructor has returned, so the inherited averaging parameters
			// already exist and every value set below replaces what the base assigned.
			Initialize();
		}

		/// <summary>
		/// DefaultValue and Value are both set for each parameter, so the current setting starts
		/// equal to its default.
		/// </summary>
		void Initialize()
		{
			// Mode starts as ExpRepeat.Repeat for both the default and the current value.
			this._averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
			this._averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;

			//// AverageState
			_averageState.DefaultValue = true;
			_averageState.Value =  true;

			// The count starts at 10, inside the 1 to 10000 range set next, and its formatted text
			// ends in slots.
			this._averageNumber.DefaultValue = 10;
			this._averageNumber.Value = 10;
			this._averageNumber.MaxValue = 10000;
			this._averageNumber.MinValue = 1;
			// The step provider and the Rpg provider are both constant providers built with 10.
			this._averageNumber.StepProvider = new ConstantStepProvider(10);
			this._averageNumber.RpgProvider = new ConstantStepProvider(10);
			this._averageNumber.FormattedValueSuffix = "slots";

			// The counter's ceiling is copied from the count's MaxValue after that has been set to
			// 10000, so it reads 10000. Moving this line above the MaxValue assignment would copy
			// the base's earlier limit instead.
			this._averageCounter.MaxValue = this._averageNumber.MaxValue;
		}
	}

	#endregion class
}
