/*
 * Holds the strings for the list-sequencer flexible capture measurement: setting names, the text
 * values some of those settings take, short GUI labels, spreadsheet header text and a config-key
 * format. Nearly every member is a compile-time constant, so other code can name a value through a
 * field instead of repeating the literal. Two properties choose an LTE mode string at run time
 * from the license state. A final block re-exposes keys owned by the WLAN EVM and W-CDMA code
 * domain name tables as static read-only fields. Apart from those read-only copies, no state is
 * kept, and no member has to be called before another.
 */
using System;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	/// <summary>
	/// Every member is static (const fields, static read-only fields and two static properties), so
	/// callers reach everything through the class name. A const value is copied into each caller
	/// when that caller compiles. Changing one of these strings therefore reaches another assembly
	/// only after that assembly is rebuilt. Reading a const also never runs this class's static
	/// initialization, whereas reading one of the read-only fields at the end does.
	/// </summary>
	public class NameStrings
	{
		#region Measurement-Level names

		/// <summary>
		/// The short identifier and the display title on the next line are two separate values.
		/// Code that compares against one of them will not match the other.
		/// </summary>
		public const string ListSequencerMeasurementName = "LSEQuencer";
		public const string ListSequencerDisplayName = "List Sequencer";

		#endregion

        #region Parameter names

		#region Measurement-level parameters

		/// <summary>
		/// Most values in this group start with "List Seq" while their identifiers start with
		/// "ListSequencer" or nothing at all. When adding or looking up a setting, copy the value
		/// text exactly instead of deriving it from the field name, because the two often differ in
		/// wording and abbreviation.
		/// </summary>
		public const string ListSequencerViewSelect				= "List Seq View Select";
		public const string ListSequencerMechAtten				= "List Seq Mech Atten";
		/// <summary>
		/// There are two settings for automatic RF levels: an on/off-style key here and a separate
		/// rules key on the next line. Their values differ only in the capitalisation of "RF"/"Rf",
		/// so a case-sensitive comparison keeps them apart.
		/// </summary>
		public const string AutoSetRfLevels						= "Auto Set RF Levels";
		public const string AutoSetRfLevelRules					= "Auto Set Rf Level Rules";
		public const string MinSnrMargin						= "Min SNR Margin";
		public const string PeakPowerMargin						= "Peak Power Margin";
		/// <summary>
		/// Several settings come as a value key plus a matching "State" key, as here with
		/// PeakPowerMargin and below with TriggerTimeout. The State entry is its own key with its
		/// own text, and its value is not formed by appending anything to the value key's string.
		/// </summary>
		public const string PeakPowerMarginOffsetState			= "Peak Power Margin Offset State";
		public const string MaxMixerLevel						= "Max Mixer Level";
		public const string TriggerTimeout						= "Trigger Timeout";
		public const string TriggerTimeoutState					= "Trigger Timeout State";
		public const string IncludeSource						= "Include Source";

		/// <summary>
		/// Two abort switches, one keyed to limit failures and one to errors. They are independent
		/// entries, and neither value contains the other's text.
		/// </summary>
		public const string AbortOnLimitFail					= "Abort On Limit Fail";
		public const string AbortOnError						= "Abort On Error";

		/// <summary>
		/// The identifier abbreviates to "MPAdapter" while the stored text spells out "Multiport
		/// Adapter". The same abbreviation pattern repeats for the per-acquisition port and preamp
		/// keys further down.
		/// </summary>
		public const string MPAdapterInputMode					= "Multiport Adapter Input Mode";
		public const string AutoRfRangeMode						= "Auto RF Range Mode";
		public const string SequencerInputMode					= "Sequencer Input Mode";

		public const string ListSequencerIFGain					= "List Seq IF Gain";

		/// <summary>
		/// There are slope keys for the RF burst and video triggers and for four external inputs,
		/// numbered 1 to 4 in both identifier and text. Trigger levels in this group exist only for
		/// the four external inputs. Their GUI labels later in the class all share the same text.
		/// </summary>
		public const string ListSequencerRFBurstTrigSlope		= "List Seq RF Burst Trig Slope";
		public const string ListSequencerVideoTrigSlope			= "List Seq Video Trig Slope";
		public const string ListSequencerExt1TrigSlope			= "List Seq Ext1 Trig Slope";
		public const string ListSequencerExt2TrigSlope			= "List Seq Ext2 Trig Slope";
		public const string ListSequencerExt3TrigSlope			= "List Seq Ext3 Trig Slope";
		public const string ListSequencerExt4TrigSlope			= "List Seq Ext4 Trig Slope";
		public const string ListSequencerExt1TrigLevel			= "List Seq Ext1 Trig Level";
		public const string ListSequencerExt2TrigLevel			= "List Seq Ext2 Trig Level";
		public const string ListSequencerExt3TrigLevel			= "List Seq Ext3 Trig Level";
		public const string ListSequencerExt4TrigLevel			= "List Seq Ext4 Trig Level";
        /// <summary>
        /// The holdoff trio follows the value-plus-State pattern with an added Type key. The three
        /// differ only in their final word, so a prefix search on "List Seq Trig Holdoff" returns
        /// all three.
        /// </summary>
        public const string ListSequencerTrigHoldoffType        = "List Seq Trig Holdoff Type";
        public const string ListSequencerTrigHoldoffTime        = "List Seq Trig Holdoff Time";
        public const string ListSequencerTrigHoldoffState       = "List Seq Trig Holdoff State";

		/// <summary>
		/// The result-type and init-preparing-state keys sit at measurement level, separate from
		/// the per-acquisition and per-step keys in the sub-node region.
		/// </summary>
		public const string ListSequencerResultType				= "List Seq Result Type";
		public const string ListSequencerInitPreparingState		= "List Seq Init Preparing State";


		/// <summary>
		/// These IQ-data keys belong to the list sequencer as a whole. The Basic IQ Data keys
		/// further down are a separate set with different text, so setting one does not set the
		/// other.
		/// </summary>
		public const string ListSequencerIQDataDigitalIFBW		= "List Seq IQ Data Digital IF BW";		
		public const string ListSequencerIQDataFilterType		= "List Seq IQ Data Filter Type";
		public const string ListSequencerIQDataFilterAlpha		= "List Seq IQ Data Filter Alpha";		

		#endregion Measurement-level parameters
	
		#region Basic* measurement parameters

		/// <summary>
		/// From here to the end of the region, keys carry a "Basic" prefix in both identifier and
		/// text. They group into phase/frequency error, discrete power-versus-time, IQ data,
		/// transmit power, EVM and PSD settings.
		/// </summary>
		public const string BasicPhaseFreqErrorDigitalIFBW		= "Basic Phase Frequency Error Digital IF BW";

		/// <summary>
		/// The limit value and its State flag are paired the same way as the peak power margin pair
		/// above.
		/// </summary>
		public const string BasicFreqErrorLimit					= "Basic Freq Error Limit";
		public const string BasicFreqErrorLimitState			= "Basic Freq Error Limit State";
		

		/// <summary>
		/// The five discrete PAvT keys cover measurement type, filter type, step count and the
		/// centre and width of the time interval. Their text spells out "Measurement" where the
		/// identifier uses "Meas".
		/// </summary>
		public const string BasicDiscretePAvTMeasType			= "Basic Discrete PAvT Measurement Type";
		public const string BasicDiscretePAvTFilterType			= "Basic Discrete PAvT Filter Type";
		public const string BasicDiscretePAvTStepCount			= "Basic Discrete PAvT Step Count";
		public const string BasicDiscretePAvTIntervalCenterTime	= "Basic Discrete PAvT Interval Center Time";
		public const string BasicDiscretePAvTIntervalWidth		= "Basic Discrete PAvT Interval Width";
				

		public const string BasicIQDataMeasType					= "Basic IQ Data Measurement Type";
		public const string BasicIQDataDigitalIFBW				= "Basic IQ Data Digital IF BW";
		/// <summary>
		/// Unlike its neighbours, this key's value uses "Rf" in mixed case. A case-sensitive match
		/// has to use it exactly as written.
		/// </summary>
		public const string BasicIQDataRfEnvelopeActualSampleInterval =  "Basic IQ Data Rf Envelope Actual Sample Interval";

		/// <summary>
		/// The upper and lower transmit power limits each have their own State key. Either bound
		/// can therefore be switched without touching the other.
		/// </summary>
		public const string BasicTxPowerUpperLimit				= "Basic TxPower Upper Limit";
		public const string BasicTxPowerLowerLimit				= "Basic TxPower Lower Limit";
		public const string BasicTxPowerUpperLimitState			= "Basic TxPower Upper Limit State";
		public const string BasicTxPowerLowerLimitState			= "Basic TxPower Lower Limit State";

		/// <summary>
		/// Transmit power filtering has one key per radio-standard group: None, GsmEdge, WcdmaHspa,
		/// Cdma2000, OnexEvdo and Tdscdma. Each group gets a digital IF bandwidth, a filter
		/// setting, a filter bandwidth and a filter alpha. The groups are not fully parallel, so
		/// see the filter keys that follow.
		/// </summary>
		public const string BasicTxPowerNoneDigitalIFBW			= "Basic TxPower None Digital IF BW";
		public const string BasicTxPowerGsmEdgeDigitalIFBW		= "Basic TxPower GsmEdge Digital IF BW";
		public const string BasicTxPowerWcdmaHspaDigitalIFBW	= "Basic TxPower WcdmaHspa Digital IF BW";
		public const string BasicTxPowerCdma2000DigitalIFBW		= "Basic TxPower Cdma2000 Digital IF BW";
		public const string BasicTxPowerOnexEvdoDigitalIFBW		= "Basic TxPower OnexEvdo Digital IF BW";
		public const string BasicTxPowerTdscdmaDigitalIFBW		= "Basic TxPower Tdscdma Digital IF BW";

		/// <summary>
		/// For WcdmaHspa and Tdscdma the filter setting is an "RRC Filter State" rather than a
		/// "Filter Type". A loop that builds every group's key from one "Filter Type" pattern would
		/// therefore find only four of the six.
		/// </summary>
		public const string BasicTxPowerNoneFilterType			= "Basic TxPower None Filter Type";
		public const string BasicTxPowerGsmEdgeFilterType		= "Basic TxPower GsmEdge Filter Type";
		public const string BasicTxPowerWcdmaHspaRRCFilterState	= "Basic TxPower WcdmaHspa RRC Filter State";
		public const string BasicTxPowerCdma2000FilterType		= "Basic TxPower Cdma2000 Filter Type";
		public const string BasicTxPowerOnexEvdoFilterType		= "Basic TxPower OnexEvdo Filter Type";
		public const string BasicTxPowerTdscdmaRRCFilterState	= "Basic TxPower Tdscdma RRC Filter State";

		/// <summary>
		/// Filter bandwidth keys for all six standard groups, in the same order as the IF bandwidth
		/// and filter keys above.
		/// </summary>
		public const string BasicTxPowerNoneFilterBW			= "Basic TxPower None Filter BW";
		public const string BasicTxPowerGsmEdgeFilterBW			= "Basic TxPower GsmEdge Filter BW";
		public const string BasicTxPowerWcdmaHspaFilterBW		= "Basic TxPower WcdmaHspa Filter BW";
		public const string BasicTxPowerCdma2000FilterBW		= "Basic TxPower Cdma2000 Filter BW";
		public const string BasicTxPowerOnexEvdoFilterBW		= "Basic TxPower OnexEvdo Filter BW";
		public const string BasicTxPowerTdscdmaFilterBW			= "Basic TxPower Tdscdma Filter BW";

		/// <summary>
		/// Filter alpha keys for the same six groups close out the transmit power set. Each group
		/// thus has four keys.
		/// </summary>
		public const string BasicTxPowerNoneFilterAlpha			= "Basic TxPower None Filter Alpha";
		public const string BasicTxPowerGsmEdgeFilterAlpha		= "Basic TxPower GsmEdge Filter Alpha";
		public const string BasicTxPowerWcdmaHspaFilterAlpha	= "Basic TxPower WcdmaHspa Filter Alpha";
		public const string BasicTxPowerCdma2000FilterAlpha		= "Basic TxPower Cdma2000 Filter Alpha";
		public const string BasicTxPowerOnexEvdoFilterAlpha		= "Basic TxPower OnexEvdo Filter Alpha";
		public const string BasicTxPowerTdscdmaFilterAlpha		= "Basic TxPower Tdscdma Filter Alpha";

		/// <summary>
		/// Basic EVM keys: analysis settings (IF bandwidth, modulation format, symbol rate,
		/// interval, sync, burst search, reference filter and alpha) followed by three limits. The
		/// limits have no State companions, unlike the frequency-error and transmit power limits
		/// above.
		/// </summary>
		public const string BasicEvmDigitalIFBW					= "Basic Evm Digital IFBW";
		public const string BasicEvmModulationFormat			= "Basic Evm Modulation Format";
		public const string BasicEvmSymbolRate					= "Basic Evm Symbol Rate";
		public const string BasicEvmMeasInterval				= "Basic Evm Meas Interval";
		public const string BasicEvmSyncMode					= "Basic Evm Sync Mode";
		public const string BasicEvmBurstSearchMode				= "Basic Evm Burst Search Mode";
		public const string BasicEvmRefFilter					= "Basic Evm Ref Filter";
		public const string BasicEvmFilterAlpha					= "Basic Evm Filter Alpha";
		public const string BasicEvmLimitFreqError				= "Basic Evm Limit Freq Error";
		public const string BasicEvmLimitSymbolError			= "Basic Evm Limit Symbol Error";
		public const string BasicEvmLimitRmsEvm					= "Basic Evm Limit Rms Evm";

		/// <summary>
		/// The Basic PSD set starts with integration bandwidth, span and an offset selection key
		/// that has no List companion.
		/// </summary>
		public const string BasicPSDIntegBW						= "Basic PSD Integration BW";
		public const string BasicPSDSpan						= "Basic PSD Span";
		public const string BasicPSDOffsetSelection				= "Basic PSD Offset Selection";
		/// <summary>
		/// Each of the twelve per-offset identifiers from here to the fail mask has a counterpart
		/// ending in "List" further down. The value text of a pair is not always the scalar text
		/// plus " List", so look up both exactly.
		/// </summary>
		public const string BasicPSDOffsetState					= "Basic PSD Offset Start Frequency State";
		public const string BasicPSDOffsetStartFrequency		= "Basic PSD Offset Start Frequency";
		public const string BasicPSDOffsetStopFrequency			= "Basic PSD Offset Stop Frequency";
		public const string BasicPSDOffsetResolutionBw			= "Basic PSD Offset Resolution BW";
		public const string BasicPSDOffsetMeasBw				= "Basic PSD Offset Meas BW";
		public const string BasicPSDOffsetLimitAbsStart			= "Basic PSD Offset Limit Abs Start";
		public const string BasicPSDOffsetLimitAbsStop			= "Basic PSD Offset Limit Abs Stop";
		public const string BasicPSDOffsetLimitAbsStopAuto		= "Basic PSD Offset Limit Abs Stop Auto";
		public const string BasicPSDOffsetLimitRelStart			= "Basic PSD Offset Limit Rel Start";
		public const string BasicPSDOffsetLimitRelStop			= "Basic PSD Offset Limit Rel Stop";
		public const string BasicPSDOffsetLimitRelStopAuto		= "Basic PSD Offset Limit Rel Stop Auto";
		public const string BasicPSDOffsetLimitFailMask			= "Basic PSD Offset Limit Fail Mask";
		/// <summary>
		/// The List counterparts of the twelve per-offset keys, in the same order as the scalar set
		/// above.
		/// </summary>
		public const string BasicPSDOffsetStateList				= "Basic PSD Offset State List";
		public const string BasicPSDOffsetStartFrequencyList	= "Basic PSD Offset Start Frequency List";
		public const string BasicPSDOffsetStopFrequencyList		= "Basic PSD Offset Stop Frequency List";
		public const string BasicPSDOffsetResolutionBwList		= "Basic PSD Offset Resolution BW List";
		public const string BasicPSDOffsetMeasBwList			= "Basic PSD Offset Meas BW List";
		public const string BasicPSDOffsetLimitAbsStartList		= "Basic PSD Offset Limit Abs Start List";
		public const string BasicPSDOffsetLimitAbsStopList		= "Basic PSD Offset Limit Abs Stop List";
		public const string BasicPSDOffsetLimitAbsStopAutoList	= "Basic PSD Offset Limit Abs Stop Auto List";
		public const string BasicPSDOffsetLimitRelStartList		= "Basic PSD Offset Limit Rel Start List";
		public const string BasicPSDOffsetLimitRelStopList		= "Basic PSD Offset Limit Rel Stop List";
		public const string BasicPSDOffsetLimitRelStopAutoList	= "Basic PSD Offset Limit Rel Stop Auto List";
		public const string BasicPSDOffsetLimitFailMaskList		= "Basic PSD Offset Limit Fail Mask List";
		/// <summary>
		/// The three min-margin keys close the PSD set and have no List forms.
		/// </summary>
		public const string BasicPSDMinMargin					= "Basic PSD Min Margin";
		public const string BasicPSDMinMarginLevel				= "Basic PSD Min Margin Level";
		public const string BasicPSDMinMarginFrequency			= "Basic PSD Min Margin Frequency";


		#endregion Basic* measurement parameters

		#region ListSequencer Sub-Node measurement parameters

		#region Analyzer Sub-Node parameters

		/// <summary>
		/// The acquisition count key. The analysis-step totals and references follow on the next
		/// lines.
		/// </summary>
		public const string NumberOfAcquisitions		= "List Seq Number of Acquisitions";
        /// <summary>
        /// Unlike its neighbours, this value is identical to its identifier and carries no "List
        /// Seq" prefix, so it must be matched as written.
        /// </summary>
        public const string TotalAnalysisSteps          = "TotalAnalysisSteps";
		public const string AnalysisStepsReference		= "List Seq Analysis Steps Reference";

		/// <summary>
		/// Per-acquisition configuration keys. The "Active" block below mirrors nearly every one of
		/// them, so a new per-acquisition setting usually needs both a plain and an Active key.
		/// </summary>
		public const string AcqAvgNumber				= "List Seq Acq Avg Number";
		public const string AcqRadioStandard			= "List Seq Acq Radio Standard";
		public const string AcqBand						= "List Seq Acq Band";
		public const string AcqDevice					= "List Seq Acq Device";
		public const string AcqChannel					= "List Seq Acq Channel";
		public const string AcqFrequency				= "List Seq Acq Frequency";
		public const string AcqPeakPower				= "List Seq Peak Power";
		public const string AcqElectronicAtten			= "List Seq Acq Elec Atten";
		public const string AcqInstrumentGainEnum		= "List Seq Acq Inst Gain Enum";
		public const string AcqTransitionTime			= "List Seq Acq Transition Time";
		public const string AcqDuration					= "List Seq Acq Duration";
		public const string AcqInputTrigger				= "List Seq Acq Input Trigger";
		public const string AcqTriggerLevel				= "List Seq Acq Trigger Level";
		public const string AcqTriggerDelay				= "List Seq Acq Trigger Delay";
		public const string AcqOutputTrigger			= "List Seq Acq Output Trigger";

		/// <summary>
		/// These four keys cover the multiport adapter port and preamp, the cooperation type and
		/// the signal input port. Each has an Active twin at the end of the next block.
		/// </summary>
		public const string AcqMPAdapterInputPort		= "List Seq Acq Multiport Adapter Input Port";
		public const string AcqMPAdapterPreamp			= "List Seq Acq Multiport Adapter Preamp";
		public const string AcqCooperationType			= "List Seq Acq Cooperation Type";
		public const string AcqSignalInputPort			= "List Seq Acq Signal Input Port";

        /// <summary>
        /// The Active block repeats all nineteen per-acquisition keys. It adds four that have no
        /// plain twin: this acquisition selector, a channel key text, and the fast IQ sample rate
        /// and info bandwidth.
        /// </summary>
        public const string AcquisitionActive			= "List Seq Acq Active";
		public const string AcqActiveAvgNumber			= "List Seq Active Avg Number";
		public const string AcqActiveRadioStandard		= "List Seq Active Radio Standard";
		public const string AcqActiveBand				= "List Seq Acq Active Band";
		public const string AcqActiveDevice				= "List Seq Active Device";
		public const string AcqActiveChannel			= "List Seq Active Channel";
		public const string AcqActiveChannelKeyText		= "List Seq Active Channel Key Text";
		public const string AcqActiveFrequency			= "List Seq Active Frequency";
		public const string AcqActivePeakPower			= "List Seq Active Peak Power";
		/// <summary>
		/// The identifier says elec atten while the text names the low instrument gain. The GUI
		/// label for this key further down reads "Inst Gain (Low)", which agrees with the text.
		/// </summary>
		public const string AcqActiveElecAtten			= "List Seq Inst Gain Low";
		public const string AcqActiveInstGainEnum		= "List Seq Active Inst Gain Enum";
		public const string AcqActiveTransitionTime		= "List Seq Active Transition Time";
		public const string AcqActiveDuration			= "List Seq Active Duration";
		public const string AcqActiveInputTrigger		= "List Seq Active Input Trigger";
		public const string AcqActiveTriggerLevel		= "List Seq Active Trigger Level";
		public const string AcqActiveTriggerDelay		= "List Seq Active Trigger Delay";
		public const string AcqActiveOutputTrigger		= "List Seq Active Output Trigger";
		public const string AcqActiveFastIqSampleRate	= "List Seq Active Fast IQ Sample Rate";
		public const string AcqActiveFastIqInfoBw		= "List Seq\tActive Fast IQ Info Bw";

		public const string AcqActiveMPAdapterInputPort	= "List Seq Active Multiport Adapter Input Port";
		public const string AcqActiveMPAdapterPreamp	= "List Seq Active Multiport Adapter Preamp";
		public const string AcqActiveCooperationType	= "List Seq Active Cooperation type";
		public const string AcqActiveSignalInputPort	= "List Seq Active Signal Input Port";

		/// <summary>
		/// The six analysis-step keys (count, step, offset, interval, measurement bitmap and
		/// expected power) map one-for-one onto the six Active keys that follow.
		/// </summary>
		public const string NumberOfAnalysisSteps		= "List Seq Number of Analysis Steps";
		public const string AnalysisSteps				= "List Seq Analysis Step";
		public const string AnalysisStepOffset			= "List Seq Analysis Step Offset";
		public const string AnalysisStepInterval		= "List Seq Analysis Step Interval";
		public const string AnalysisStepMeasBitMap		= "List Seq Analysis Step Meas Bit Map";
		public const string AnalysisStepExpectedPower	= "List Seq Analysis Step Expected Power";

		/// <summary>
		/// The Active analysis-step keys keep the same order as the plain set above, so index N in
		/// one list corresponds to index N in the other.
		/// </summary>
		public const string NumberOfAnalysisStepsActive		= "List Seq Number of Analysis Steps Active";
		public const string AnalysisStepActive				= "List Seq Analysis Step Active";
		public const string AnalysisStepActiveOffset		= "List Seq Analysis Step Active Offset";
		public const string AnalysisStepActiveInterval		= "List Seq Analysis Step Active Interval";
		public const string AnalysisStepActiveMeasBitMap	= "List Seq Analysis Step Active Meas Bit Map";
		public const string AnalysisStepActiveExpectedPower	= "List Seq Analysis Step Active Expected Power";

		#endregion Analyzer Sub-Node parameters

        #region Active Measurement State
        /// <summary>
        /// Twenty-one on/off keys, one per measurement that a step can run, covering the Basic
        /// measurements and the standard-specific ones. Their text mostly ends in "Active State",
        /// but the two Bluetooth keys end in "Activate State".
        /// </summary>
        public const string BasicTransmitPowerActiveState           = "Basic Transmit Power Active State";
        public const string BasicPhaseFreqErrorActiveState          = "Basic Phase Freq Error Active State";
        public const string BasicDiscretePAvTActiveState            = "Basic Discrete PAvT Active State";
        public const string BasicIqDataActiveState                  = "Basic IQ Data Active State";
        public const string PvtActiveState                          = "Pvt Active State";
        public const string OrfsActiveState                         = "Orfs Active State";
        public const string GmskPferActiveState                     = "Gmsk Pfer Active State";
        public const string EdgeEvmActiveState                      = "Edge Evm Active State";
        public const string AcpActiveState                          = "Acp Active State";
        public const string SemActiveState                          = "Sem Active State";
        public const string ObwActiveState                          = "Obw Active State";
        public const string ModAccActiveState                       = "Mod Acc Active State";
        public const string QpskEvmActiveState                      = "Qpsk Evm Active State";
        public const string CdpActiveState                          = "Cdp Active State";
        public const string PhaseDisconActiveState                  = "Phase Discon Active State";
        public const string LoopbackBerActiveState                  = "Loopback Ber Active State";
        public const string BtIbemActiveState                       = "BT Ibem Activate State";
        public const string BtIbspActiveState                       = "BT Ibsp Activate State";
        public const string MimoEvmActiveState                      = "Mimo Evm Active State";
        public const string BasicEvmActiveState                     = "Basic EVM Active State";
        public const string BasicPSDActiveState                     = "Basic PSD Active State";
        #endregion
        #region Active Measurement Elements
		/// <summary>
		/// RadioStandard is a label. The eleven constants after it hold the standard names
		/// themselves, from "None" to "Bluetooth". Comparisons against these values are
		/// case-sensitive under ordinary string equality, which matters for the lower-case
		/// "cdma2000".
		/// </summary>
		public const string RadioStandard			= "Radio Standard"; 
		public const string RadioStandardNone		= "None"; 
		public const string RadioStandardGsm		= "GSM"; 
		public const string RadioStandardEdge		= "EDGE"; 
		/// <summary>
		/// The identifier mentions HSPA but the text is only "WCDMA". Code that maps the text back
		/// to a standard sees no HSPA marker.
		/// </summary>
		public const string RadioStandardWcdmaHspa	= "WCDMA"; 
		public const string RadioStandardCdma2K		= "cdma2000"; 
		public const string RadioStandard1xEvdo		= "1xEVDO"; 
		public const string RadioStandardLteFdd		= "LTE-FDD"; 
		public const string RadioStandardLteTdd		= "LTE-TDD"; 
		public const string RadioStandardTdscdma	= "TD-SCDMA"; 
		public const string RadioStandardWlan		= "WLAN"; 
		public const string RadioStandardBluetooth	= "Bluetooth"; 
		// MeasureArray names to appear on the List Sequencer Step Editor panel 
		public const string Measurement_Acp			= "ACP"; 
		/// <summary>
		/// These values are the abbreviations under which measurements appear. Several repeat
		/// across standards: "ACP" appears here and again for Bluetooth, so the text alone does not
		/// say which measurement was meant.
		/// </summary>
		public const string Measurement_Cdp			= "CDP"; 
		public const string Measurement_EEvm		= "EEVM"; 
		public const string Measurement_EOrf		= "EORF"; 
		public const string Measurement_EPvt		= "EPVT"; 
		public const string Measurement_EvmQ		= "EVMQ"; 
		public const string Measurement_Obw			= "OBW"; 
		public const string Measurement_Pfer		= "PFER"; 
		public const string Measurement_Rho			= "RHO"; 
		public const string Measurement_Sem			= "SEM"; 
		public const string Measurement_TRho		= "TRHO"; 
		public const string Measurement_Txp			= "TXP"; 
		public const string Measurement_CEvm		= "CEVM"; 
		public const string Measurement_PCon		= "PCON"; 
		public const string Measurement_LBer		= "LBER"; 
		public const string Measurement_ELBer		= "ELBER"; 
		public const string Measurement_EVM			= "EVM"; 
		public const string Measurement_TdPvt		= "Power vs time"; 		// Pwr vs Time in TD-SCDMA is different from other TD-SCDMA measurements in that there is a space between the abbreviation (PVT) and the value (Power vs time)
		/// <summary>
		/// The LTE-TDD power-versus-time entry is the bare abbreviation "PVT", while the TD-SCDMA
		/// one is the spelled-out phrase on the line above.
		/// </summary>
		public const string Measurement_LteTddPvt	= "PVT";
		public const string Measurement_TdCdp		= "CDPower"; 
		/// <summary>
		/// The Bluetooth ACP entry holds the same text as Measurement_Acp. Both compare equal, and
		/// a lookup keyed by this text returns whichever was stored first or last, depending on the
		/// container.
		/// </summary>
		public const string Measurement_BtAcp		= "ACP";
		public const string Measurement_BtIbem		= "IBEM";
		public const string Measurement_BtIbsp		= "IBSP";
		public const string Measurement_Tx			= "TX";
		public const string Measurement_EVMM		= "EVMM";
        #endregion
        #region Analyzer Sub-Node elements
        /// <summary>
        /// The four RF I/O input choices are numbered 1 to 4 in both identifier and text.
        /// </summary>
        public const string AcqInputRFIO1				= "RF I/O 1";
		public const string AcqInputRFIO2				= "RF I/O 2";
		public const string AcqInputRFIO3				= "RF I/O 3";
		public const string AcqInputRFIO4				= "RF I/O 4";
		/// <summary>
		/// Input trigger choices. The identifiers use A and B for the external inputs while the
		/// text uses "1" and "2".
		/// </summary>
		public const string AcqTriggerFree				= "Free Run";
		public const string AcqTriggerVideo				= "Video";
		public const string AcqTriggerLine				= "Line";
		public const string AcqTriggerExternalA			= "External 1";
		public const string AcqTriggerExternalB			= "External 2";
		public const string AcqTriggerRfBurst			= "RF Burst";
		public const string AcqTriggerInternal			= "Internal";
		/// <summary>
		/// Output trigger choices reuse the same text as input choices: "Internal", "External 1"
		/// and "External 2" appear in both sets. "None" is also the text of RadioStandardNone, so a
		/// value on its own cannot tell which list it came from.
		/// </summary>
		public const string AcqTriggerOutputNone		= "None";
		public const string AcqTriggerOutputInt			= "Internal";
		public const string AcqTriggerOutputA			= "External 1";
		public const string AcqTriggerOutputB			= "External 2";
		/// <summary>
		/// This is a label string rather than a trigger choice. It is the same text as the
		/// acquisition trigger level GUI label minus the "RF " prefix.
		/// </summary>
		public const string AcqTriggerLevelString		= "Trigger Level";
		#endregion Analyzer Sub-Node elements

		#region Analyzer Sub-Step parameters

		/// <summary>
		/// These two keys are distinct from ListSequencerMechAtten and ListSequencerIFGain at
		/// measurement level. Reading one set does not give the other.
		/// </summary>
		public const string ListSequencerActualMechAtten		= "List Seq Actual Mech Atten";
		public const string ListSequencerActualIFGain			= "List Seq Actual IF Gain";

		#endregion Analyzer Sub-Step parameters

		#endregion ListSequencer Sub-Node measurement parameters

		#region Measurement-specific Supporting parameters

		/// <summary>
		/// There is one FFT-method key for each of the three spectrum measurements: ACP, SEM and
		/// OBW. The measurement name is the last word of the text, so the three share a common
		/// prefix.
		/// </summary>
		public const string SpectrumMeasFftMethodAcp		= "Sepctrum Meas Fft method for ACP";
		public const string SpectrumMeasFftMethodSem		= "Sepctrum Meas Fft method for SEM";
		public const string SpectrumMeasFftMethodObw		= "Sepctrum Meas Fft method for OBW";
		public const string SpectrumTimeStampState			= "Spectrum Time Stamp State";

		/// <summary>
		/// GSM keys for averaging, PVT, ORFS, PFER and loopback BER settings. The loopback BER
		/// group is mirrored for EDGE below.
		/// </summary>
		public const string GsmIgnoreErrorInAverage			= "Gsm Ingore Error in Average";
		public const string GsmPvtTimeOffsets				= "Gsm PVT Time Offsets";
		public const string GsmPvtDecimateState				= "Gsm PVT Decimate State";
		public const string GsmPvtTOffsetsRefilter			= "Gsm PVT Time Offsets Refilter Non Decimated Samples";
		public const string GsmPvtHighSampleRate			= "Gsm PVT High Sample Rate";
		public const string GsmOrfsSwRMSAvg					= "Gsm ORFS Switching RMS Average";
		public const string GsmOrfsModAvgAmgBursts			= "Gsm ORFS Modulation Average Among Bursts";
		public const string GsmOrfsFastAlgorithm			= "Gsm ORFS Fast Algorithm";
		public const string GsmPferDecimateState			= "Gsm PFER Decimate State";
		public const string GsmLoopbackBERMode				= "Gsm Loopback BER mode";
		public const string LberShowMatchedPatternID		= "LBer Show Matched Pattern ID";
		public const string GsmLberShowDiscardBits			= "Gsm LBer Show Discard Bits";
		public const string GsmLberDiscardThreshold			= "Gsm Lber Discard Threshold";
		public const string GsmLberUpdatePatternBitsFlag	= "Gsm LBer Update Pattern Bits Flag";
		/// <summary>
		/// The EDGE loopback BER keys repeat the GSM ones: discard-bit display, discard threshold,
		/// pattern-bits update flag, pattern bits and four numbered update flags. Only the standard
		/// prefix differs between the two sets.
		/// </summary>
		public const string EdgeLberShowDiscardBits			= "Edge LBer Show Discard Bits";
		public const string EdgeLberDiscardThreshold		= "Edge Lber Discard Threshold";
		public const string EdgeLberUpdatePatternBitsFlag	= "Edge LBer Update Pattern Bits Flag";
		public const string GsmLberPatternBits				= "Gsm LBER Pattern Bits";
		public const string GsmLberPatternUpdateFlagI		= "Gsm LBer Update Pattern I  Flag";
		public const string GsmLberPatternUpdateFlagII		= "Gsm LBer Update Pattern II  Flag";
		public const string GsmLberPatternUpdateFlagIII		= "Gsm LBer Update Pattern III  Flag";
		public const string GsmLberPatternUpdateFlagIV		= "Gsm LBer Update Pattern IV  Flag";
		public const string EdgeLberPatternBits				= "Edge LBER Pattern Bits";
		public const string EdgeLberPatternUpdateFlagI		= "Edge LBer Update Pattern I  Flag";
		public const string EdgeLberPatternUpdateFlagII		= "Edge LBer Update Pattern II  Flag";
		public const string EdgeLberPatternUpdateFlagIII	= "Edge LBer Update Pattern III  Flag";
		public const string EdgeLberPatternUpdateFlagIV		= "Edge LBer Update Pattern IV  Flag";

		/// <summary>
		/// W-CDMA loopback BER keys add TFCI display, TFCI auto-detect and a TFCI word input to the
		/// pattern-bits keys used by GSM and EDGE.
		/// </summary>
		public const string WcdmaLberUpdatePatternBitsFlag	= "Wcdma LBer Update Pattern Bits Flag";
		public const string WcdmaLberShowTFCIAndCRCFlag		= "Wcdma LBer Show TFCI and CRC Flag";
		public const string WcdmaLberAutoDetectTFCIFlag		= "Wcdma LBer Auto Detect TFCI Flag";
		public const string WcdmaLberTFCIWordInput			= "Wcdma LBer TFCI Word Input";
		public const string WcdmaLberPatternBits			= "Wcdma LBER Pattern Bits";
		public const string WcdmaLberPatternStringUpdateFlag	= "Wcdma LBer Update Pattern Flag";

        /// <summary>
        /// This pre-frequency-estimation flag is one of four. The other three are for TD-SCDMA EVM,
        /// CDP and EVMQ at the end of this region.
        /// </summary>
        public const string WcdmaQpskEvmPreFrequencyEstimationFlag = "Wcdma Qpsk Evm PreFrequency Estimation Flag";

		/// <summary>
		/// LTE FDD and TDD each get the same three keys. The TDD text inserts "TDD" after "LTE", so
		/// the two triplets stay distinct.
		/// </summary>
		public const string LteChannelCondition				= "LTE Channel Condition";
		public const string LteComputeMagPhaseError			= "LTE Compute Mag and Phase Error";
		public const string LteEnableExtSpecialDMRS			= "LTE Enalbed Ext Special DMRS";
		public const string LteTddChannelCondition			= "LTE TDD Channel Condition";
		public const string LteTddComputeMagPhaseError		= "LTE TDD Compute Mag and Phase Error";
		public const string LteTddEnableExtSpecialDMRS		= "LTE TDD Enalbed Ext Special DMRS";

		/// <summary>
		/// The TD-SCDMA keys cover fast-algorithm switches for EVM, CDP and BER, PVT options,
		/// loopback BER pattern keys and code-level and code-index settings for BER analysis.
		/// </summary>
		public const string TdscdmaEvmFastAlgorithm			= "Tdscdma Evm Fast Algorithm";
		public const string TdscdmaCdpFastAlgorithm			= "Tdscdma Cdp Fast Algorithm";
		public const string TdscdmaPvtBebopDemod			= "TDSCDMA PVT Bebop Demod";
		public const string TdscdmaEvmContinuousBurstMode	= "Tdscdma Evm Continuous Burst Mode";
		public const string TdscdmaLberUpdatePatternBitsFlag = "Tdscdma LBer Update Pattern Bits Flag";
		public const string TdscdmaLberPatternBits			= "Tdscdma LBER Pattern Bits";
		public const string TdscdmaLberPatternStringUpdateFlag = "Tdscdma LBer Update Pattern Flag";
		public const string SingleCodeRMC					= "Tdscdma Single Code RMC";
		public const string BerAnalysisCodeLevel			= "Tdscdma Ber Analysis Code Level";
		/// <summary>
		/// Two code index keys numbered 0 and 1. Their text uses lower-case "code", unlike the code
		/// level key on the line above.
		/// </summary>
		public const string BerAnalysisCodeIndex0			= "Tdscdma Ber Analysis code Index0";
		public const string BerAnalysisCodeIndex1			= "Tdscdma Ber Analysis code Index1";
		public const string TdscdmaAutoDetectionTFCI		= "Tdscdma auto Detection TFCI";
		public const string TFCIWord						= "Tdscdma TFCI Word";	
		public const string TdscdmaLberShowTFCIAndCRCFlag	= "Tdscdma LBer Show TFCI and CRC Flag";
		public const string TdscdmaBerFastAlgorithm			= "Tdscdma BER Fast Algorithm";
		public const string TdscdmaPvtDecimation			= "TDSCDMA PVT Decimation";
		public const string TdscdmaPvt8960Criterion			= "TDSCDMA PVT 8960 Criterion";

		/// <summary>
		/// The pre-frequency-estimation flags for TD-SCDMA EVM, CDP and EVMQ match the W-CDMA QPSK
		/// EVM flag above in purpose and naming.
		/// </summary>
		public const string TdscdmaEvmPreFrequencyEstimationFlag = "Tdscdma Evm PreFrequency Estimation Flag";
		public const string TdscdmaCdpPreFrequencyEstimationFlag = "Tdscdma Cdp PreFrequency Estimation Flag";
		public const string TdscdmaQpskEvmPreFrequencyEstimationFlag = "Tdscdma EVMQ PreFrequency Estimation Flag";
		
		#endregion Measurement-specific Supporting parameters

		#region parameters invisiable from GUI

		/// <summary>
		/// The analyzer and source sequence file version keys are separate, so each sequence can
		/// carry its own version.
		/// </summary>
		public const string AnalyzerSequenceVer					= "Analyzer Sequence File Version";
		public const string SourceSequenceVer					= "Source Sequence File Version";

		/// <summary>
		/// The simulation settings are grouped as a state flag, a file type and a file path.
		/// </summary>
		public const string SimulationState						= "Simulation State";
		public const string SimulationFileType					= "Simulation File Type";
		public const string SimulationFilePath					= "Simulation File Path";

		// Diagnostics
		public const string DiagLogBebopParameters				= "DiagLogBebopParameters";
		/// <summary>
		/// Both diagnostics keys use their identifier as their text. The IFBW re-adjust key below
		/// does not.
		/// </summary>
		public const string DiagSleepTime						= "DiagSleepTime";
		public const string ReAdjustIFBWState					= "Re-Adjust IFBW State";

		/// <summary>
		/// The overlapped acquisition and overlapped spectrum settings are two separate flags.
		/// </summary>
		public const string OverlapAcqState						= "Overlap Acquistion State";
		public const string OverlappedSpectrumState				= "Overlapped Spectrum State";

		public const string AccelerateLevel						= "Accelerate Level";

		// Restart meas prepare
		public const string RestartPendingState					= "Restart Pending State";

		#region For Async/Sync Cooperation
		/// <summary>
		/// Every key in this cooperation group has text identical to its identifier, with no
		/// spaces.
		/// </summary>
		public const string CooperationParamEnable				= "CooperationParamEnable";
		public const string SerialComPortNumber					= "SerialComPortNumber";
		public const string SerialComPortBaudRate				= "SerialComPortBaudRate";
		public const string SerialComPortState					= "SerialComPortState";
		public const string HciBtChan							= "HciBtChan";
		public const string HciBtPayload						= "HciBtPayload";
		public const string HciBtDutTxState						= "HciBtDutTxState";
		public const string HciBtDutRxState						= "HciBtDutRxState";


		#endregion

		#endregion parameters invisiable from GUI

		#endregion Parameter names

        #region List Sequencer GUI strings
        #region Measurement-level parameters

        /// <summary>
        /// GUI labels carry the AF suffix. Unlike the keys above, they are short and often
        /// repeated, so a label cannot be mapped back to a single setting.
        /// </summary>
        public const string ListSequencerMechAttenAF = "Mech Atten";
        public const string MinSnrMarginAF = "SNR Margin";
        /// <summary>
        /// This label has the same text as the PeakPowerMargin key. A string comparison cannot tell
        /// the label from the key.
        /// </summary>
        public const string PeakPowerMarginAF = "Peak Power Margin";
        /// <summary>
        /// No key in this class pairs with this timeout label. The trigger-timeout label on the
        /// next line does pair with TriggerTimeout.
        /// </summary>
        public const string MeasTimeoutAF = "Meas Timeout";
        public const string TriggerTimeoutAF = "Trig Timeout";

        /// <summary>
        /// The four external trigger level labels are identical. The input number is not part of
        /// the label text.
        /// </summary>
        public const string ListSequencerExt1TrigLevelAF = "Trig Level"; 
        public const string ListSequencerExt2TrigLevelAF = "Trig Level";
        public const string ListSequencerExt3TrigLevelAF = "Trig Level";
        public const string ListSequencerExt4TrigLevelAF = "Trig Level";

        public const string ListSequencerIQDataDigitalIFBWAF = "Digital IF BW";
        public const string ListSequencerIQDataFilterTypeAF = "Filter Type";
        public const string ListSequencerIQDataFilterAlphaAF = "Filter Alpha";
        #endregion Measurement-level parameters

        #region Basic* measurement parameters

        public const string BasicPhaseFreqErrorDigitalIFBWAF = "Digital IF BW";

        public const string BasicDiscretePAvTMeasTypeAF = "Measurement Type";
        public const string BasicDiscretePAvTFilterTypeAF = "Filter Type";
        public const string BasicDiscretePAvTStepCountAF = "Step Count";
        /// <summary>
        /// These three common filter labels drop the AF suffix from their identifiers. Their text
        /// matches the other "Filter Type", "Filter BW" and "Filter Alpha" labels.
        /// </summary>
        public const string BasicDiscretePAvTCommonFilterType = "Filter Type";
        public const string BasicDiscretePAvTCommonFilterBW = "Filter BW";
        public const string BasicDiscretePAvTCommonFilterAlpha = "Filter Alpha";


        /// <summary>
        /// This label includes a colon between "Limit" and the quantity, unlike the transmit power
        /// limit labels below.
        /// </summary>
        public const string BasicFreqErrorLimitAF = "Limit:Freq Err";

        public const string BasicIQDataMeasTypeAF = "Measurement Type";
        public const string BasicIQDataDigitalIFBWAF = "Digital IF BW";
        public const string BasicTxPowerUpperLimitAF = "Upper Limit";
        public const string BasicTxPowerLowerLimitAF = "Lower Limit";
        public const string BasicTxPowerDigitalIFBWAF = "Digital IF BW";
        public const string BasicTxPowerFilterTypeAF = "Filter Type";
        public const string BasicTxPowerFilterBWAF = "Filter BW";
        public const string BasicTxPowerFilterAlphaAF = "Filter Alpha";

        public const string BasicEvmModulationFormatAF = "Modulation Format";
        public const string BasicEvmSymbolRateAF = "Symbol Rate";
        public const string BasicEvmMeasIntervalAF = "Meas Interval";


        #endregion Basic* measurement parameters

        #region ListSequencer Sub-Node measurement parameters

        #region Analyzer Sub-Node parameters

        /// <summary>
        /// In this class, labels exist only for the acquisition count and the Active acquisition
        /// and analysis-step keys, not for the plain per-acquisition keys.
        /// </summary>
        public const string NumberOfAcquisitionsAF = "Acquisitions";

        public const string AcquisitionActiveAF = "Current Acq";
        public const string AcqActiveAvgNumberAF = "Avg Number";
        public const string AcqActiveChannelAF = "Channel";
        public const string AcqActiveFrequencyAF = "Frequency";
        public const string AcqActivePeakPowerAF = "Peak Power";
        public const string AcqActiveElecAttenAF = "Inst Gain (Low)";
        public const string AcqActiveTransitionTimeAF = "Transition Time";
        public const string AcqActiveDurationAF = "Acq Duration";
        /// <summary>
        /// The label adds an "RF " prefix that AcqTriggerLevelString does not have, so the two
        /// label texts differ.
        /// </summary>
        public const string AcqActiveTriggerLevelAF = "RF Trig Level";
        public const string AcqActiveTriggerDelayAF = "RF Trig Delay";
        public const string AcqActiveFastIqSampleRateAF = "Sample Rate";
        public const string AcqActiveFastIqInfoBwAF = "Info Bw";


        /// <summary>
        /// The analysis-step labels pair with the Active analysis-step keys. Expected power has a
        /// label, but the measurement bitmap does not.
        /// </summary>
        public const string NumberOfAnalysisStepsActiveAF = "Analysis Steps";
        public const string AnalysisStepActiveAF = "Current Analysis Step";
        public const string AnalysisStepActiveOffsetAF = "Analysis Offset";
        public const string AnalysisStepActiveIntervalAF = "Analysis Interval";
        public const string AnalysisStepActiveExpectedPowerAF = "Expected Power";

        #endregion Analyzer Sub-Node parameters

        #endregion ListSequencer Sub-Node measurement parameters

        #endregion List Sequencer GUI strings

        #region overlapped

        /// <summary>
        /// The update-result key has no spaces, while the display-results key on the next line has
        /// them.
        /// </summary>
        public const string UpdateDisplayResult		= "UpdateDisplayResult";
		public const string DisplayResults			= "Display Results";

		/// <summary>
		/// Both boolean-named keys hold their identifier text rather than the words true or false.
		/// The pass/fail key also keeps its identifier spelling as its text.
		/// </summary>
		public const string TrueParameter			= "TrueParameter";
		public const string FalseParameter			= "FalseParameter";
		public const string PassFailResultParamter	= "PassFailResultParamter";

		// for Sequenced
		public const string SequenceFetchResult     = "SequenceFetchResult";
		/// <summary>
		/// This key and the fetch-result key above are written as single words, matching their
		/// identifiers.
		/// </summary>
		public const string SequencePassFail        = "SequencePassFail";

        #endregion overlapped

        #region LSeq waveform acq status

        /// <summary>
        /// This is the only key in its region.
        /// </summary>
        public const string PreparingStatus = "Preparing Status";

		#endregion LSeq waveform acq status

		#region LSeq operation mode
		/// <summary>
		/// This is the only key here. Its text equals its identifier.
		/// </summary>
		public const string SeqAnalyzerOpMode = "SeqAnalyzerOpMode";
		#endregion

		#region SlowIQ
		/// <summary>
		/// Six slow IQ keys cover status, acquisition number, storing path, IF bandwidth, sample
		/// interval and decimation factor. Each one's text equals its identifier.
		/// </summary>
		public const string SlowIQStatus = "SlowIQStatus";
		public const string SlowIQAcqNumber = "SlowIQAcqNumber";
		public const string SlowIQStoringPath = "SlowIQStoringPath";
		public const string SlowIQAcqIFBW = "SlowIQAcqIFBW";
		public const string SlowIQAcqSampleInterval = "SlowIQAcqSampleInterval";
		public const string SlowIQAcqDecimationFactor = "SlowIQAcqDecimationFactor";
		#endregion

        // Y Auto scaling for RfEnv
        public const string AutoScale_RfEnvRegion = "RF Env YAutoScaling";
        /// <summary>
        /// The max-hold and min-hold keys share the "RF Env" prefix with the auto-scaling key
        /// above.
        /// </summary>
        public const string MaxHoldState = "RF Env MaxHoldState";
        public const string MinHoldState = "RF Env MinHoldState";

        #region SpreadSheet Strings

        /// <summary>
        /// The analyzer header has twenty-four tab-separated column names, with no trailing tab.
        /// Nineteen come before "Analysis Number", and the last five describe an analysis step.
        /// </summary>
        public const string SPREADSHEET_ANALYZER_HEADER_ROW_TAB =
			"#Acq Number\t" + "Radio Standard\t" + "Radio Band\t" + "Device\t" + "Freq(MHz)/Chan\t" + "Average Count\t" +
			"Peak Power (dBm)\t" + "Instrument Gain (Type)\t" + "Transition Time (ms)\t" + "Acq Duration (ms)\t" + "Input Trigger Type\t" +
			"RFB Input Trigger Level (dBm)\t" + "Input Trigger Delay (ms)\t" + "Output Trigger\t" + "Instrument Gain (Low Value)\t" + "MPA Input Port\t" +
			"MPA Preamplifier\t" + "Integration Type\t" + "Acq Signal InputPort\t" + "Analysis Number\t" + "Analysis Offset (ms)\t" +
			"Analysis Interval (ms)\t" + "Measurement Bitmap\t" + "Exp Power at DUT Output (dBm)";

		/// <summary>
		/// This string holds nineteen tabs. A row that starts with it puts its next field under
		/// "Analysis Number", the twentieth header column. Changing the header's column count means
		/// changing this tab count to match.
		/// </summary>
		public const string SPREADSHEET_ANALYZER_ANALYSIS_EMPTY_COLUMNS = "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t";

		/// <summary>
		/// This marker line has no tabs, so it stands apart from the tab-separated header and data
		/// rows.
		/// </summary>
		public const string SPREADSHEET_ANALYZER_BLOCK_HEADER = "### Analyzer ###";

		#endregion SpreadSheet Strings


		#region SourceSequence Strings

		/// <summary>
		/// The key has two placeholders for string.Format. For example, formatting with "A" and "B"
		/// gives "FORMAT:A, CONFIG:B". Supplying fewer than two arguments makes string.Format throw
		/// a FormatException.
		/// </summary>
		public const string ListSequencerConfigSetKeyFormat = "FORMAT:{0}, CONFIG:{1}";

		#endregion SourceSequence Strings

		#region Special License handle

		/// <summary>
		/// The license is checked on every read, because nothing is cached. Two reads can therefore
		/// return different modes if the license state changes between them.
		/// </summary>
		public static string ModeLTE
		{
			get
			{
				// When the feature is licensed, the returned mode string equals the feature name
				// that was checked.
				if (LicenseUtil.IsFeatureLicensed("LTEVSA"))
				{
					return "LTEVSA";
				}
				else
				{
					// Any other outcome of the license check falls back to this mode string.
					return "LTEADVFDD";
				}
			}
		}

		/// <summary>
		/// This works like ModeLTE but checks and returns the TDD feature name, and uses a
		/// different fallback mode.
		/// </summary>
		public static string ModeLTE_TDD
		{
			get
			{
				// The license is checked again on each read, just as for ModeLTE.
				if (LicenseUtil.IsFeatureLicensed("TDDLTEVSA"))
				{
					return "TDDLTEVSA";
				}
				else
				{
					// This is the TDD fallback when the feature check returns false.
					return "LTEADVTDD";
				}
			}
		}

		#endregion Special License handle

		#region Keys of the WLAN EVM and W-CDMA code domain setups that the flexible capture steps read

		/// <summary>
		/// These fields are static read-only, not const, because they copy another class's members.
		/// They take their values when this class's static fields are initialised. They cannot
		/// serve as switch case labels or attribute arguments. The global:: prefix starts name
		/// lookup at the root namespace, so the path cannot bind to a nested namespace or type with
		/// a matching name.
		/// </summary>
		public static readonly string AxTriggerBasedMcs = global::BriroDor.Measurements.WlanEvm.NameStrings.AxTriggerBasedMcs;
		public static readonly string CarrIQEstimation = global::BriroDor.Measurements.WlanEvm.NameStrings.CarrIQEstimation;
		public static readonly string ChipRate = global::BriroDor.Measurements.WlanEvm.NameStrings.ChipRate;
		public static readonly string ClockAdjust = global::BriroDor.Measurements.WlanEvm.NameStrings.ClockAdjust;
		public static readonly string Descramble = global::BriroDor.Measurements.WlanEvm.NameStrings.Descramble;
		public static readonly string EqFiltLen = global::BriroDor.Measurements.WlanEvm.NameStrings.EqFiltLen;
		public static readonly string EqFilterAlpha = global::BriroDor.Measurements.WlanEvm.NameStrings.EqFilterAlpha;
		public static readonly string EqFilterState = global::BriroDor.Measurements.WlanEvm.NameStrings.EqFilterState;
		public static readonly string EqTraining = global::BriroDor.Measurements.WlanEvm.NameStrings.EqTraining;
		public static readonly string FFTLength = global::BriroDor.Measurements.WlanEvm.NameStrings.FFTLength;
		public static readonly string FromHtSig = global::BriroDor.Measurements.WlanEvm.NameStrings.FromHtSig;
		public static readonly string GuardIntervalDouble = global::BriroDor.Measurements.WlanEvm.NameStrings.GuardIntervalDouble;
		public static readonly string GuardIntervalSel = global::BriroDor.Measurements.WlanEvm.NameStrings.GuardIntervalSel;
		public static readonly string HESubCarrierSpacing = global::BriroDor.Measurements.WlanEvm.NameStrings.HESubCarrierSpacing;
		public static readonly string IQCompensation = global::BriroDor.Measurements.WlanEvm.NameStrings.IQCompensation;
		public static readonly string IQNormalize = global::BriroDor.Measurements.WlanEvm.NameStrings.IQNormalize;
		public static readonly string IqGainImbalanceCompensation = global::BriroDor.Measurements.WlanEvm.NameStrings.IqGainImbalanceCompensation;
		public static readonly string IqQuadratureCompensation = global::BriroDor.Measurements.WlanEvm.NameStrings.IqQuadratureCompensation;
		public static readonly string IqTimeSkewCompensation = global::BriroDor.Measurements.WlanEvm.NameStrings.IqTimeSkewCompensation;
		/// <summary>
		/// The RMS EVM limit keys come in two kinds: one per data rate (in Mbps) and one per
		/// modulation-and-coding-rate pair, such as 16QAM at rate 1/2. The three Ax array keys hold
		/// arrays rather than single limits.
		/// </summary>
		public static readonly string Limit12MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit12MRmsEvm;
		public static readonly string Limit16QamR1B2RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit16QamR1B2RmsEvm;
		public static readonly string Limit16QamR3B4RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit16QamR3B4RmsEvm;
		public static readonly string Limit18MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit18MRmsEvm;
		public static readonly string Limit24MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit24MRmsEvm;
		public static readonly string Limit256QamR3B4RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit256QamR3B4RmsEvm;
		public static readonly string Limit256QamR5B6RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit256QamR5B6RmsEvm;
		public static readonly string Limit36MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit36MRmsEvm;
		public static readonly string Limit48MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit48MRmsEvm;
		public static readonly string Limit54MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit54MRmsEvm;
		public static readonly string Limit64QamR2B3RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit64QamR2B3RmsEvm;
		public static readonly string Limit64QamR3B4RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit64QamR3B4RmsEvm;
		public static readonly string Limit64QamR5B6RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit64QamR5B6RmsEvm;
		public static readonly string Limit6MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit6MRmsEvm;
		public static readonly string Limit9MRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.Limit9MRmsEvm;
		public static readonly string LimitAxCommonRmsEvmArray = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitAxCommonRmsEvmArray;
		public static readonly string LimitAxTriggerBasedMcs7RmsEvmArray = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray;
		public static readonly string LimitAxTriggerBasedRmsEvmArray = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitAxTriggerBasedRmsEvmArray;
		public static readonly string LimitBpskR1B2RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitBpskR1B2RmsEvm;
		public static readonly string LimitChipsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitChipsEvm;
		public static readonly string LimitClockError = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitClockError;
		public static readonly string LimitFreqError = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitFreqError;
		public static readonly string LimitIQOffset = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitIQOffset;
		public static readonly string LimitOFDMRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitOFDMRmsEvm;
		public static readonly string LimitQpskR1B2RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitQpskR1B2RmsEvm;
		public static readonly string LimitQpskR3B4RmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitQpskR3B4RmsEvm;
		public static readonly string LimitRfCarrSuppress = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitRfCarrSuppress;
		public static readonly string LimitRmsEvm = global::BriroDor.Measurements.WlanEvm.NameStrings.LimitRmsEvm;
		/// <summary>
		/// Each field keeps its source's member name, so code can move between the two name tables
		/// without renaming.
		/// </summary>
		public static readonly string MaxPowerofMcs7 = global::BriroDor.Measurements.WlanEvm.NameStrings.MaxPowerofMcs7;
		public static readonly string MaxResultLength = global::BriroDor.Measurements.WlanEvm.NameStrings.MaxResultLength;
		public static readonly string MeasFilterType = global::BriroDor.Measurements.WlanEvm.NameStrings.MeasFilterType;
		public static readonly string MeasInterval = global::BriroDor.Measurements.WlanEvm.NameStrings.MeasInterval;
		public static readonly string MeasOffset = global::BriroDor.Measurements.WlanEvm.NameStrings.MeasOffset;
		public static readonly string MirrorFreq = global::BriroDor.Measurements.WlanEvm.NameStrings.MirrorFreq;
		public static readonly string ModFormat = global::BriroDor.Measurements.WlanEvm.NameStrings.ModFormat;
		public static readonly string RefFilterType = global::BriroDor.Measurements.WlanEvm.NameStrings.RefFilterType;
		public static readonly string ResultLengthIn = global::BriroDor.Measurements.WlanEvm.NameStrings.ResultLengthIn;
		public static readonly string ResultLengthInAuto = global::BriroDor.Measurements.WlanEvm.NameStrings.ResultLengthInAuto;
		public static readonly string RuAllocationAuto = global::BriroDor.Measurements.WlanEvm.NameStrings.RuAllocationAuto;
		public static readonly string SmoothEqFiltLen = global::BriroDor.Measurements.WlanEvm.NameStrings.SmoothEqFiltLen;
		public static readonly string SmoothEqFilterState = global::BriroDor.Measurements.WlanEvm.NameStrings.SmoothEqFilterState;
		public static readonly string SubCarrierNum = global::BriroDor.Measurements.WlanEvm.NameStrings.SubCarrierNum;
		public static readonly string SubCarrierSel = global::BriroDor.Measurements.WlanEvm.NameStrings.SubCarrierSel;
		public static readonly string SubCarrierSpacing = global::BriroDor.Measurements.WlanEvm.NameStrings.SubCarrierSpacing;
		public static readonly string SymClkErrCompState = global::BriroDor.Measurements.WlanEvm.NameStrings.SymClkErrCompState;
		public static readonly string SymbolTimeAdjust = global::BriroDor.Measurements.WlanEvm.NameStrings.SymbolTimeAdjust;
		public static readonly string SymbolTimeAdjustAuto = global::BriroDor.Measurements.WlanEvm.NameStrings.SymbolTimeAdjustAuto;
		public static readonly string SyncTrainingSeq = global::BriroDor.Measurements.WlanEvm.NameStrings.SyncTrainingSeq;
		public static readonly string TrackPhase = global::BriroDor.Measurements.WlanEvm.NameStrings.TrackPhase;
		public static readonly string TrkAmplitude = global::BriroDor.Measurements.WlanEvm.NameStrings.TrkAmplitude;
		public static readonly string TrkPhase = global::BriroDor.Measurements.WlanEvm.NameStrings.TrkPhase;
		public static readonly string TrkTiming = global::BriroDor.Measurements.WlanEvm.NameStrings.TrkTiming;
		public static readonly string Upper80MHz = global::BriroDor.Measurements.WlanEvm.NameStrings.Upper80MHz;

		/// <summary>
		/// The W-CDMA code domain keys follow the same pattern as the WLAN block above. Each field
		/// takes the same-named member of the code domain name table when static fields are
		/// initialised.
		/// </summary>
		public static readonly string ActiveSetThreshold = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.ActiveSetThreshold;
		public static readonly string ActiveSetThresholdAuto = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.ActiveSetThresholdAuto;
		public static readonly string CaptureIntervalScpi = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.CaptureIntervalScpi;
		public static readonly string CodeNumber = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.CodeNumber;
		public static readonly string DemodBitsFormat = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.DemodBitsFormat;
		public static readonly string DtxBurstDetect = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.DtxBurstDetect;
		public static readonly string FrequencyCompensation = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.FrequencyCompensation;
		public static readonly string FrequencyErrorToleranceRange = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.FrequencyErrorToleranceRange;
		public static readonly string IqBranch = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.IqBranch;
		/// <summary>
		/// Because this block and the WLAN block share one class, the two source tables cannot
		/// contribute members with the same name here. Two fields with the same identifier in one
		/// class do not compile.
		/// </summary>
		public static readonly string MeasType = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.MeasType;
		public static readonly string MichCodeNumber = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.MichCodeNumber;
		public static readonly string MichCodeNumberEnable = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.MichCodeNumberEnable;
		public static readonly string ModScheme = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.ModScheme;
		public static readonly string MultiChannelEstimator = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.MultiChannelEstimator;
		public static readonly string PackedMode = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PackedMode;
		public static readonly string PhaseCompensation = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PhaseCompensation;
		public static readonly string PichCodeNumber = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PichCodeNumber;
		public static readonly string PrachPreambleSignature = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrachPreambleSignature;
		public static readonly string PrachPreambleSignatureAuto = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrachPreambleSignatureAuto;
		public static readonly string PrimaryScrambleCode = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrimaryScrambleCode;
		public static readonly string PrimaryScrambleCodeAuto = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrimaryScrambleCodeAuto;
		public static readonly string SchSuppression = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SchSuppression;
		public static readonly string ScrambleCodeOffset = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.ScrambleCodeOffset;
		public static readonly string ScrambleCodeType = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.ScrambleCodeType;
		public static readonly string SlotFormat = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SlotFormat;
		/// <summary>
		/// Spectrum is re-exposed under the same name as in the code domain table. It is not
		/// related to the spectrum FFT-method keys declared earlier in this class.
		/// </summary>
		public static readonly string Spectrum = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.Spectrum;
		public static readonly string SymbolRate = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SymbolRate;
		public static readonly string SyncCodeNumber = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncCodeNumber;
		public static readonly string SyncStartSlot = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncStartSlot;
		public static readonly string SyncStartSlotEnable = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncStartSlotEnable;
		public static readonly string SyncSymbolRate = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncSymbolRate;
		public static readonly string SyncTypeBs = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncTypeBs;
		public static readonly string SyncTypeMs = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncTypeMs;
		public static readonly string TDpch = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.TDpch;
		public static readonly string TDpchAuto = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.TDpchAuto;
		public static readonly string THsDpcch = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.THsDpcch;
		public static readonly string TimingEstimation = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.TimingEstimation;
		public static readonly string TxDiversityIqAxisRotationFp = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.TxDiversityIqAxisRotationFp;
		/// <summary>
		/// The two TX diversity rotation keys differ only in their suffixes, Fp and Scpi. Both are
		/// copied from the code domain table like the rest of this block.
		/// </summary>
		public static readonly string TxDiversityIqAxisRotationScpi = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.TxDiversityIqAxisRotationScpi;
		public static readonly string ULDpchConfig = global::BriroDor.Measurements.CodeDomainWcdma.NameStrings.ULDpchConfig;

		#endregion
	}
}
