/*
 * Registers with m_SAMManager.AddMeasInfo every result row that one switched-MIMO EVM analysis
 * step exposes. One method does all the work. It builds one category string from the 1-based
 * acquisition and step numbers. Then, for each row, it joins two resource strings into a label,
 * passes label, flags, getter delegates and a payload array to GetMeasurementInfo, and hands the
 * result to the SAM manager. Traced through the code, one call adds 52 rows: 1 overall verdict, 5
 * for each of 3 streams and 12 for each of 3 channels. Every row uses GetMeasurementResult as its
 * value getter, so apart from the label only the payload array tells one row from another.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.MAC;
	using BriroDor.GpsaTypes;
	using BriroDor.Hooks;
	using BriroDor.MacUtilities;
	using Keysight.SA.InstConfInterfaces;
	using BriroDor.InstInterfaces;
	using BriroDor.Application;
	using BriroDor.Types;
	using BriroDor.Vsa;

	public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
	{
		/// <summary>
		/// Registers every result row of one switched-MIMO EVM analysis step: 1 overall verdict, 5
		/// rows for each of 3 streams and 11 rows for each of 3 channels, so 49 rows per call. Rows
		/// are added in the order written, overall verdict first. Calling it twice for the same
		/// indices adds every row again.
		/// </summary>
		private void AddWlanSwitchMimoEvmMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
		{
			// This id is passed only to GetCategoryString, so every row of this step shares one
			// category.
			const string mID = "Wlan_Switch_Mimo_Evm";
			// The category is built from 1-based numbers, while the payload arrays below keep the
			// 0-based indices. For example, AcquisitionIndex 0 and AnalysisStepIndex 2 build the
			// category from 1 and 3, and every payload carries 0 and 2.
			string categoryString = this.GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, mID);
			// label is rewritten before every AddMeasInfo call that reads it. The overall verdict
			// row passes its resource string directly, so this first value is never handed on.
			string label = "";
			{
				// Every row in this method uses the same WlanSwitchMimoEvm bitmap, so all 49 rows
				// are tied to this measurement type. Each brace block scopes its own mBits and
				// saItem, which lets the next row declare them again.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// The overall verdict row uses eMeasComp as both the value item (slot 1) and the
				// pass/fail item (slot 2), because no separate numeric result backs it.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eMeasComp;
				// Every payload keeps one slot order: bitmap, value item, pass/fail item or null,
				// acquisition index, step index. New rows must follow the same order. This row is
				// the only one whose label is a single resource string with no stream or channel
				// prefix.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, this.m_ResourceManager.GetString("Overall_Pass_Fail"),
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter,
					null, this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eMeasComp, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			//Stream1
			{
				// Stream rows pair a value item (eStreamNModAccRmsEvm) with a separate verdict
				// item (eStreamNRmsEvmPassFail). For each stream, RMS EVM is the only row that
				// carries a verdict.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Only rows that carry a verdict declare saItem. It fills slot 2 of the payload
				// while the value item is written inline in slot 1, so the two enum members must
				// not be swapped.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eStream1RmsEvmPassFail;
				// The label joins two resource strings with " - ": the stream name first, then the
				// result name. The same pattern is used for every row below except the overall
				// one.
				label = this.m_ResourceManager.GetString("MIMO_Stream1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_RMS_EVM");
				// The third flag is true exactly on the rows that also pass GetPassFailResult and
				// a non-null verdict item in slot 2. Keep all three in step when adding or
				// changing a row.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter,
					null, this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream1ModAccRmsEvm, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// This block declares no saItem because slot 2 of its payload is the literal null.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Peak EVM has no verdict, so the third flag is false, the pass/fail getter is
				// null and slot 2 of the payload is null.
				label = this.m_ResourceManager.GetString("MIMO_Stream1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Peak_EVM");
				// The first two flags are m_TrueParameter on every row of this method, and only
				// the third varies. Compared with the RMS EVM call, only that flag and the getter
				// after GetMeasurementResult change. The null before GetMeasurementResult and the
				// null just before the payload appear on every row.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream1ModAccPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// Counting the overall verdict as row 1, stream 1 RMS EVM is row 2 and peak EVM
				// row 3, so this pilot EVM row is row 4 of the call.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Pilot EVM is registered without a verdict, like peak EVM.
				label = this.m_ResourceManager.GetString("MIMO_Stream1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Pilot_EVM");
				// The four EVM value items use the ModAcc prefix without Wlan, as in
				// eStream1ModAccPilotEvm. Copy enum member names from the enum rather than by
				// pattern.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream1ModAccPilotEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// Data EVM is row 5, the last of the four EVM rows that streams and channels share
				// in the same RMS, peak, pilot, data order.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Data EVM is registered without a verdict, like peak and pilot EVM.
				label = this.m_ResourceManager.GetString("MIMO_Stream1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Data_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream1ModAccDataEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// The CPE value item, eStream1WlanModAccCpe, is the only stream item with the
				// WlanModAcc prefix, and its resource key Wlan_Mod_Acc_CPE also carries the Wlan
				// prefix.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// CPE is the last of the 5 stream rows and carries no verdict. Streams have no
				// frequency, clock or IQ rows; those appear only under the channels.
				label = this.m_ResourceManager.GetString("MIMO_Stream1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_CPE");
				// Stream 1 CPE is row 6. Each stream covers 5 consecutive rows: stream 1 rows 2 to
				// 6, stream 2 rows 7 to 11, stream 3 rows 12 to 16.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream1WlanModAccCpe, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			//Stream2
			{
				// Stream 2 repeats the stream 1 layout row for row, changing only the resource
				// prefix and the Stream2 enum members.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// The verdict item switches to eStream2RmsEvmPassFail. Pairing a Stream2 value
				// item with a Stream1 verdict item would still compile, since both are members of
				// the same enum, so check that the stream numbers match.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eStream2RmsEvmPassFail;
				// Stream rows differ in label only through the MIMO_StreamN key. Every row except
				// the overall one makes two GetString calls, so one call performs 103 resource
				// lookups.
				label = this.m_ResourceManager.GetString("MIMO_Stream2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_RMS_EVM");
				// Stream 2 RMS EVM is row 7 and the second stream row that passes
				// GetPassFailResult.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter,
					null, this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream2ModAccRmsEvm, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Stream 2 peak EVM is row 8 and carries no verdict.
				label = this.m_ResourceManager.GetString("MIMO_Stream2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Peak_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream2ModAccPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Stream 2 pilot EVM is row 9. Like every non-RMS stream row, it passes
				// m_FalseParameter third and null in place of the pass/fail getter.
				label = this.m_ResourceManager.GetString("MIMO_Stream2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Pilot_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream2ModAccPilotEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Stream 2 data EVM is row 10.
				label = this.m_ResourceManager.GetString("MIMO_Stream2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Data_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream2ModAccDataEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Stream2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_CPE");
				// Stream 2 CPE is row 11 and ends the second stream block.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream2WlanModAccCpe, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			//Stream3
			{
				// Stream 3 repeats the stream 1 layout with the Stream3 enum members.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// eStream3RmsEvmPassFail is the last stream verdict item. Counting the overall
				// row, the verdict rows so far are rows 1, 2, 7 and 12.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eStream3RmsEvmPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Stream3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_RMS_EVM");
				// Stream 3 RMS EVM is row 12.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter,
					null, this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream3ModAccRmsEvm, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Rows 13 to 16 for stream 3 are value only, in the same peak, pilot, data, CPE
				// order as the other streams.
				label = this.m_ResourceManager.GetString("MIMO_Stream3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Peak_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream3ModAccPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Stream3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Pilot_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream3ModAccPilotEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Stream3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Data_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream3ModAccDataEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Stream3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_CPE");
				// Stream 3 CPE is row 16, the last stream row, so channel rows start at row 17.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eStream3WlanModAccCpe, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			//Ch1
			{
				// Channel rows begin with the same 4 EVM rows as a stream, with RMS EVM the only
				// one carrying a verdict. Seven impairment rows follow, for 11 rows per channel.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 1 covers 12 rows, 17 to 28. The four EVM rows come first, then eight
				// impairment rows: frequency error, symbol clock error, IQ gain imbalance, IQ
				// offset, IQ quadrature error, IQ timing skew, cross power and sync correlation.
				// Channels have no CPE row.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan1RmsEvmPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_RMS_EVM");
				// Channel 1 RMS EVM is row 17, the first of the four channel 1 rows that pass
				// GetPassFailResult.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1ModAccRmsEvm, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 1 peak, pilot and data EVM are rows 18 to 20, all value only. They use
				// the same ModAcc enum stems as the stream rows, with the eChan1 prefix.
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Peak_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1ModAccPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Pilot_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1ModAccPilotEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Data_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1ModAccDataEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// Frequency error carries a verdict. Its value item ends in Hz while its verdict
				// item eChan1FreqErrorPassFail does not, so the two are distinct enum members.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Frequency error is row 21, the first channel row outside the EVM group. From
				// here on, every channel value item uses the WlanModAcc prefix and every resource
				// key the Wlan_Mod_Acc prefix.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan1FreqErrorPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Freq_Err_Hz");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccFreqErrorHz, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// Symbol clock error carries a verdict, with the separate eChan1SymbClkErrPassFail
				// item.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Symbol clock error is row 22 and the third channel 1 row that carries a verdict.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan1SymbClkErrPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Symb_Clk_Err");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccSymbClkErr, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// IQ gain imbalance is reported as a value only, with no verdict.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// IQ gain imbalance is row 23. It sits between two verdict rows but has no verdict
				// itself, so its block declares no saItem.
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Gain_Imb");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccIqGainImbalance, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// IQ offset is the last channel row that carries a verdict. Per channel, the
				// verdict rows are RMS EVM, frequency error, symbol clock error and IQ offset, 4
				// of the 11.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// IQ offset is row 24, the fourth and last verdict row of channel 1, which leaves
				// 8 of its 12 rows as value only.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan1IqOffsetPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Offset");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccIqOffset, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// The remaining channel rows (quadrature error, timing skew, cross power, sync
				// correlation) are all registered without a verdict.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Quadrature error opens the last four rows of channel 1, rows 25 to 28.
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Quad_Err");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccIqQuadratureError, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// IQ timing skew is row 26.
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Timing_Skew");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccIqTimingSkew, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Cross power is row 27.
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Cross_Pwr");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccCrossPwr, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Sync correlation is row 28 and closes channel 1. eChan1WlanModAccSyncCorr is the
				// last Chan1 member used in this method.
				label = this.m_ResourceManager.GetString("MIMO_Channel1") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Sync_Corr");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan1WlanModAccSyncCorr, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			//Ch2
			{
				// Channel 2 repeats channel 1 row for row, using the MIMO_Channel2 key and eChan2
				// members, and fills rows 29 to 40. Its verdict rows are 29, 33, 34 and 36.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan2RmsEvmPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_RMS_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2ModAccRmsEvm, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// Channel 2 peak, pilot and data EVM are rows 30 to 32, all value only.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Peak_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2ModAccPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Pilot_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2ModAccPilotEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Data_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2ModAccDataEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// eChan2FreqErrorPassFail gives the verdict for row 33, the channel 2 frequency
				// error.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan2FreqErrorPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Freq_Err_Hz");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccFreqErrorHz, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// The channel 2 symbol clock error verdict is on row 34.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan2SymbClkErrPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Symb_Clk_Err");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccSymbClkErr, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				// IQ gain imbalance is row 35 and stays value only, as in channel 1.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Gain_Imb");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccIqGainImbalance, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// The channel 2 IQ offset verdict is on row 36. Rows 37 to 40 after it carry no
				// verdict.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan2IqOffsetPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Offset");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccIqOffset, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Quadrature error, timing skew, cross power and sync correlation for channel 2
				// are rows 37 to 40.
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Quad_Err");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccIqQuadratureError, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Timing_Skew");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccIqTimingSkew, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Cross_Pwr");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccCrossPwr, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel2") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Sync_Corr");
				// Row 40 ends channel 2.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan2WlanModAccSyncCorr, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			//Ch3
			{
				// Channel 3 fills rows 41 to 52 with the same layout and the eChan3 members. Its
				// verdict rows are 41, 45, 46 and 48.
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan3RmsEvmPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_RMS_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3ModAccRmsEvm, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 3 peak, pilot and data EVM are rows 42 to 44.
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Peak_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3ModAccPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Pilot_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3ModAccPilotEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Mod_Acc_Data_EVM");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3ModAccDataEvm, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 3 frequency error is row 45 and has its own eChan3 verdict item.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan3FreqErrorPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Freq_Err_Hz");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccFreqErrorHz, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 3 symbol clock error is row 46.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan3SymbClkErrPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Symb_Clk_Err");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccSymbClkErr, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 3 IQ gain imbalance is row 47, value only.
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Gain_Imb");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccIqGainImbalance, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Channel 3 IQ offset is row 48, the last verdict row added. Over the whole call,
				// 16 of the 52 rows pass GetPassFailResult: 1 overall, 3 stream and 12 channel
				// rows.
				ListSequencerWlanSwitchMimoEvmResults saItem = ListSequencerWlanSwitchMimoEvmResults.eChan3IqOffsetPassFail;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Offset");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_TrueParameter, null,
					this.GetMeasurementResult, this.GetPassFailResult, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccIqOffset, saItem, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				// Rows 49 to 52 for channel 3 are value only, in the same quadrature error, timing
				// skew, cross power, sync correlation order as the other channels.
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Quad_Err");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccIqQuadratureError, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_IQ_Timing_Skew");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccIqTimingSkew, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Cross_Pwr");
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccCrossPwr, null, AcquisitionIndex, AnalysisStepIndex }));
			}
			{
				ListSequencerMeasBitMap mBits = ListSequencerMeasBitMap.WlanSwitchMimoEvm;
				label = this.m_ResourceManager.GetString("MIMO_Channel3") + " - " + this.m_ResourceManager.GetString("Wlan_Mod_Acc_Sync_Corr");
				// Channel 3 sync correlation is row 52, the last row AddMeasInfo receives for this
				// step. A row appended after it leaves every earlier row position unchanged.
				this.m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
					categoryString, label,
					this.m_TrueParameter, this.m_TrueParameter, this.m_FalseParameter, null,
					this.GetMeasurementResult, null, null,
					new object[] { mBits, ListSequencerWlanSwitchMimoEvmResults.eChan3WlanModAccSyncCorr, null, AcquisitionIndex, AnalysisStepIndex }));
			}
		}
	}

}
