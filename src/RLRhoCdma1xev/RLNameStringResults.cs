/*
 * Defines one class of public string constants that other code can use as fixed key text for
 * result values, so every user spells a key the same way. The class has no methods and no state,
 * only constants grouped by prefix: AVG_, PkHold_ and MEASOFFSET_ runs come first, then RLRHO_ and
 * related keys. Because they are const, C# copies each value into every assembly that references
 * it, so changing a string means rebuilding those assemblies as well.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
	using System.ComponentModel;

	#region "Results related strings"
	/// <summary>
	/// Empty designer category is design-time metadata only; it does not change how the constants
	/// behave at run time.
	/// </summary>
	[DesignerCategory("")] 
	public class RLNameStringResults
	{
		public const string MeasReadFetchResults = "MeasReadFetchResults";
		
		/// <summary>
		/// Most constants hold their own field name as text, e.g. AVG_RMS_EVM is "AVG_RMS_EVM".
		/// DATAINFOSTR, RLRHO_MEAS_OFFSET_METRICS, PassFailTrace_Disp and PassFail are the
		/// exceptions.
		/// </summary>
		public const string AVG_RMS_EVM = "AVG_RMS_EVM";
		public const string PkHold_PEAK_EVM = "PkHold_PEAK_EVM";

		public const string AVG_RMS_MAG_ERR = "AVG_RMS_MAG_ERR";
		public const string AVG_RMS_PHASE_ERR = "AVG_RMS_PHASE_ERR";
		public const string AVG_IQ_OFFSET = "AVG_IQ_OFFSET";
		public const string AVG_FREQ_ERR = "AVG_FREQ_ERR";
		public const string AVG_RHO = "AVG_RHO";
		/// <summary>
		/// This run mixes PkHold_ keys with AVG_ ones, so a key's prefix, not its place in the
		/// list, tells which group it belongs to.
		/// </summary>
		public const string PkHold_PEAK_CDE = "PkHold_PEAK_CDE";
		public const string PkHold_PEAK_CDE_CODE_INDEX_IQ = "PkHold_PEAK_CDE_CODE_INDEX_IQ";
		public const string AVG_ACTIVE_CHANNELS = "AVG_ACTIVE_CHANNELS";
		public const string AVG_TIME_OFFSET = "AVG_TIME_OFFSET";
		public const string PkHold_MAX_INACTIVE_CHANNEL_CDP = "PkHold_MAX_INACTIVE_CHANNEL_CDP";
		public const string AVG_RRI_REL_POWER = "AVG_RRI_REL_POWER";
		public const string AVG_DRC_REL_POWER = "AVG_DRC_REL_POWER";
		public const string AVG_ACK_REL_POWER = "AVG_ACK_REL_POWER";
		public const string AVG_DATA_REL_POWER = "AVG_DATA_REL_POWER";
		/// <summary>
		/// The missing space before the equals sign does not affect the value; RESERVED_1 and
		/// RESERVED_2 hold their own names like the rest.
		/// </summary>
		public const string RESERVED_1= "RESERVED_1";
		public const string RESERVED_2 = "RESERVED_2";
		public const string AVG_AUX_PILOT_REL_POWER = "AVG_AUX_PILOT_REL_POWER";
		public const string FIRST_SLOT_INDEX = "FIRST_SLOT_INDEX";
		public const string AVG_TOTAL_POWER = "AVG_TOTAL_POWER";
		public const string AVG_DSC_REL_POWER = "AVG_DSC_REL_POWER";
		public const string NUM_ACTIVES = "NUM_ACTIVES";

		/// <summary>
		/// Many keys here have a PkHold_ twin below with the same suffix, e.g.
		/// AVG_PEAK_CDE_CODE_LEVEL and PkHold_PEAK_CDE_CODE_LEVEL, so adding one usually means
		/// checking for the other.
		/// </summary>
		public const string AVG_PEAK_EVM = "AVG_PEAK_EVM";
		public const string AVG_PEAK_CDE = "AVG_PEAK_CDE";
		public const string AVG_PEAK_CDE_CODE_INDEX_IQ = "AVG_PEAK_CDE_CODE_INDEX_IQ";
		public const string AVG_PEAK_CDE_CODE_LEVEL = "AVG_PEAK_CDE_CODE_LEVEL";
		public const string AVG_PEAK_CDE_CODE_INDEX = "AVG_PEAK_CDE_CODE_INDEX";
		public const string AVG_PEAK_CDE_CODE_IQ = "AVG_PEAK_CDE_CODE_IQ";
		public const string AVG_MAX_INACTIVE_CHANNEL_CDP = "AVG_MAX_INACTIVE_CHANNEL_CDP";
		public const string AVG_PILOT_POWER = "AVG_PILOT_POWER";
		public const string AVG_RRI_POWER = "AVG_RRI_POWER";
		public const string AVG_DRC_POWER = "AVG_DRC_POWER";
		public const string AVG_ACK_POWER = "AVG_ACK_POWER";
		public const string AVG_DATA_POWER = "AVG_DATA_POWER";
		public const string AVG_AUX_PILOT_POWER = "AVG_AUX_PILOT_POWER";
		public const string AVG_RRIPILOT_POWER = "AVG_RRIPILOT_POWER";
		public const string AVG_DSC_POWER = "AVG_DSC_POWER";

		/// <summary>
		/// This PkHold_ run mirrors AVG_ suffixes but not one-to-one, e.g.
		/// PkHold_MAX_INACTIVE_CHANNEL_LEVEL, _INDEX and _IQ have no AVG_ counterparts, while
		/// AVG_MAX_INACTIVE_CHANNEL_CDP and PkHold_MAX_INACTIVE_CHANNEL_CDP both exist.
		/// </summary>
		public const string PkHold_RMS_EVM = "PkHold_RMS_EVM";
		public const string PkHold_RMS_MAG_ERR = "PkHold_RMS_MAG_ERR";
		public const string PkHold_RMS_PHASE_ERR = "PkHold_RMS_PHASE_ERR";
		public const string PkHold_IQ_OFFSET = "PkHold_IQ_OFFSET";
		public const string PkHold_FREQ_ERR = "PkHold_FREQ_ERR";
		public const string PkHold_RHO = "PkHold_RHO";
		public const string PkHold_PEAK_CDE_CODE_LEVEL = "PkHold_PEAK_CDE_CODE_LEVEL";
		public const string PkHold_PEAK_CDE_CODE_INDEX = "PkHold_PEAK_CDE_CODE_INDEX";
		public const string PkHold_PEAK_CDE_CODE_IQ = "PkHold_PEAK_CDE_CODE_IQ";
		public const string PkHold_ACTIVE_CHANNELS = "PkHold_ACTIVE_CHANNELS";
		public const string PkHold_TIME_OFFSET = "PkHold_TIME_OFFSET";
		public const string PkHold_MAX_INACTIVE_CHANNEL_LEVEL = "PkHold_MAX_INACTIVE_CHANNEL_LEVEL";
		public const string PkHold_MAX_INACTIVE_CHANNEL_INDEX = "PkHold_MAX_INACTIVE_CHANNEL_INDEX";
		public const string PkHold_MAX_INACTIVE_CHANNEL_IQ = "PkHold_MAX_INACTIVE_CHANNEL_IQ"; 
		public const string PkHold_PILOT_POWER = "PkHold_PILOT_POWER";
		public const string PkHold_RRI_POWER = "PkHold_RRI_POWER";
		public const string PkHold_RRI_REL_POWER = "PkHold_RRI_REL_POWER";
		public const string PkHold_DRC_POWER = "PkHold_DRC_POWER";
		public const string PkHold_DRC_REL_POWER = "PkHold_DRC_REL_POWER";
		public const string PkHold_ACK_POWER = "PkHold_ACK_POWER";
		public const string PkHold_ACK_REL_POWER = "PkHold_ACK_REL_POWER";
		public const string PkHold_DATA_POWER = "PkHold_DATA_POWER";
		public const string PkHold_DATA_REL_POWER = "PkHold_DATA_REL_POWER";
		public const string PkHold_AUX_PILOT_POWER = "PkHold_AUX_PILOT_POWER";
		public const string PkHold_AUX_PILOT_REL_POWER = "PkHold_AUX_PILOT_REL_POWER";
		public const string PkHold_TOTAL_POWER = "PkHold_TOTAL_POWER"; 
		public const string PkHold_RRIPILOT_POWER = "PkHold_RRIPILOT_POWER";
		public const string PkHold_DSC_POWER = "PkHold_DSC_POWER";
		public const string PkHold_DSC_REL_POWER = "PkHold_DSC_REL_POWER";

		/// <summary>
		/// MEASOFFSET_ suffixes are spelled differently from the AVG_ ones, e.g. MEASOFFSET_RMSEVM
		/// against AVG_RMS_EVM and MEASOFFSET_FREQ_ERROR against AVG_FREQ_ERR, so swapping the
		/// prefix alone does not map one key to the other.
		/// </summary>
		public const string MEASOFFSET_RHO = "MEASOFFSET_RHO";
		public const string MEASOFFSET_RMSEVM = "MEASOFFSET_RMSEVM";
		public const string MEASOFFSET_PEAKEVM = "MEASOFFSET_PEAKEVM";
		public const string MEASOFFSET_FREQ_ERROR = "MEASOFFSET_FREQ_ERROR";
		public const string MEASOFFSET_MAG_ERROR = "MEASOFFSET_MAG_ERROR";
		public const string MEASOFFSET_PHASE_ERROR = "MEASOFFSET_PHASE_ERROR"; 
		public const string MEASOFFSET_IQ_OFFSET = "MEASOFFSET_IQ_OFFSET";
		public const string MEASOFFSET_TIME_OFFSET = "MEASOFFSET_TIME_OFFSET";
		public const string MEASOFFSET_NUM_OF_ACTIVE_CHANNELS = "MEASOFFSET_NUM_OF_ACTIVE_CHANNELS";
		public const string MEASOFFSET_PEAK_CDE = "MEASOFFSET_PEAK_CDE";
		public const string MEASOFFSET_PEAK_CDE_CODE_LEVEL = "MEASOFFSET_PEAK_CDE_CODE_LEVEL";
		public const string MEASOFFSET_PEAK_CDE_CODE_INDEX = "MEASOFFSET_PEAK_CDE_CODE_INDEX"; 
		public const string MEASOFFSET_PEAK_CDE_IQPART = "MEASOFFSET_PEAK_CDE_IQPART";
		public const string MEASOFFSET_PEAK_CDE_INDEX_IQPART = "MEASOFFSET_PEAK_CDE_INDEX_IQPART";
		public const string MEASOFFSET_TOTAL_POWER = "MEASOFFSET_TOTAL_POWER";

		/// <summary>
		/// The text "DATA_INFO_STR" has underscores the field name lacks, so matching on the field
		/// name's spelling would miss it.
		/// </summary>
		public const string DATAINFOSTR = "DATA_INFO_STR";
		public const string RLRHO_IQDATA = "RLRHO_IQDATA";
		public const string RLRHO_SCALAR1 = "RLRHO_SCALAR1";
		public const string RLRHO_EVM = "RLRHO_EVM";
		public const string RLRHO_MAG_ERR = "RLRHO_MAG_ERR";
		public const string RLRHO_PHASE_ERR = "RLRHO_PHASE_ERR";
		public const string RLRHO_CORRECTED_IQ = "RLRHO_CORRECTED_IQ";
		public const string RLRHO_PASS_FAIL = "RLRHO_PASS_FAIL";
        public const string RLRHO_ACTIVE_CHANNEL = "RLRHO_ACTIVE_CHANNEL";
        public const string RLRHO_CODE_POWERS = "RLRHO_CODE_POWERS";
		public const string RLRHO_AVG_METRICS = "RLRHO_AVG_METRICS";
		public const string RLRHO_PEAK_METRICS = "RLRHO_PEAK_METRICS";
		/// <summary>
		/// The value does not follow the RLRHO_ pattern of its neighbours; any code comparing
		/// against this key must use the exact string shown.
		/// </summary>
		public const string RLRHO_MEAS_OFFSET_METRICS = "m_sresMeasOffsetFreqError";
		public const string RLRHO_CODE_SYMBOL_WIDTH = "RLRHO_CODE_SYMBOL_WIDTH";
		public const string RLRHO_CODE_SYMBOL_RATE = "RLRHO_CODE_SYMBOL_RATE";
		public const string RLRHO_CODE_ACTIVE_STATES = "RLRHO_CODE_ACTIVE_STATES";
		/// <summary>
		/// These four keys begin with RHRHO_, not RLRHO_, so a search or filter on the RLRHO_
		/// prefix will not find them.
		/// </summary>
		public const string RHRHO_I_POLAR = "RHRHO_I_POLAR";
		public const string RHRHO_Q_POLAR = "RHRHO_Q_POLAR";
		public const string RHRHO_I_FULL_POLAR = "RHRHO_I_FULL_POLAR";
		public const string RHRHO_Q_FULL_POLAR = "RHRHO_Q_FULL_POLAR";
		public const string RLRHO_PASS_FAIL_MEASOFFSET = "RLRHO_PASS_FAIL_MEASOFFSET";

		/// <summary>
		/// RLRHO_CODE_RATE and RLRHO_CODE_RATE_SCPI are separate keys with distinct text, so each
		/// must be used where it belongs.
		/// </summary>
		public const string RLRHO_CODE_RATE = "RLRHO_CODE_RATE";
		public const string RLRHO_CODE_RATE_SCPI = "RLRHO_CODE_RATE_SCPI";
		public const string RLRHO_CODE_ACTIVE = "RLRHO_CODE_ACTIVE";
		public const string RLRHO_CODE_COLOR = "RLRHO_CODE_COLOR";
		public const string RLRHO_CODE_BAR_WIDTH = "RLRHO_CODE_BAR_WIDTH";
		public const string RLRHO_ACTIVE_CHANNEL_DISP = "RLRHO_ACTIVE_CHANNEL_DISP";
		/// <summary>
		/// The leading and trailing spaces are part of the value; a trimmed
		/// "PassFailTraceForDisplay" does not equal this key.
		/// </summary>
		public const string PassFailTrace_Disp = " PassFailTraceForDisplay ";
		/// <summary>
		/// The value is a readable phrase with spaces and a slash rather than key-style text, and
		/// it differs entirely from the field name.
		/// </summary>
		public const string PassFail = "EVDO RL EVM Pass/Fail Result";
	}

	#endregion
}
