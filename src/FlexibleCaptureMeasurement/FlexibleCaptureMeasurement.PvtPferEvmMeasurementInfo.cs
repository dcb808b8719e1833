/*
 * Registers result rows with m_SAMManager for five kinds of analysis: LTE TDD power versus time,
 * GSM phase and frequency error, EDGE modulation accuracy, W-CDMA code domain power and phase
 * discontinuity. Each method handles one acquisition and analysis step pair. It builds one
 * category key with GetCategoryString, then calls AddMeasInfo once per row with the result of
 * GetMeasurementInfo. Each call passes a label looked up in m_ResourceManager and a five-slot
 * argument array that names the bitmap group, the value enum, an optional limit enum and the two
 * zero-based indices. The methods share m_SAMManager, m_ResourceManager, m_TrueParameter and
 * m_FalseParameter, and rows are registered in the order of the calls.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	#region Using Directives

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Resources;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using BriroDor.Vsa.Assets;
	using Agilent.TMFramework.InstrumentIO;
	using BriroDor.Application;
	using BriroDor.BackusDsp;
	using BriroDor.Dsp;
	using BriroDor.Graph;
	using BriroDor.GpsaEngine;
	using BriroDor.Instrument.Shared;
	using BriroDor.InstInterfaces;
	using Agilent.TMFrameworkInternal;
	using Agilent.TMFrameworkInternal.DataAnalysis;
	using Agilent.TMFrameworkInternal.DataVisualization;
	using Agilent.TMFrameworkInternal.InstrumentIO;
	using Keysight.SA.Data;
	using Keysight.Ccl.Api.UI.Scpi;
	using BaseParameter = Keysight.SA.Data.BaseParameter;
	using SAInstConfInterfaces = Keysight.SA.InstConfInterfaces;
	using Keysight.SA.InstConfInterfaces;
    using BriroDor.MAC;
    using BriroDor.Types;
    using BriroDor.MeasCore.Common;


	#endregion


	public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
	{
		/// <summary>
		/// Registers the LTE TDD power-versus-time rows for one acquisition and analysis step. Both
		/// indices are zero-based. Every row carries them in its argument array, so each row reads
		/// its result from that step.
		/// </summary>
		private void AddLteTddPvtMeasurementInfo(Int32 AcquisitionIndex, Int32 AnalysisStepIndex)
		{
			// The category key takes one-based numbers (index + 1), but the argument arrays below
			// keep the zero-based indices. Keep the two conventions apart: adding 1 in the arrays
			// would make a row read the step after the one its category names. For example,
			// acquisition 0 and step 2 give a key built from 1, 3 and "LTE_TDD_PVT".
			String categoryKey = GetCategoryString(AcquisitionIndex + 1,
												   AnalysisStepIndex + 1,
												   "LTE_TDD_PVT");

			// Every argument array has the same five slots: the measurement bitmap group, the enum
			// of the value to show, the enum of the limit verdict (null when the row has none),
			// and then the acquisition and step indices. For this overall row, the value and the
			// verdict are the same PassFail enum, so the cell shows the verdict itself.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Overall_Pass_Fail"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.PassFail,
															  ListSequencerLteTddPvtResults.PassFail, AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// Rows that only show a value pass m_FalseParameter as the fifth argument, null in
			// place of GetPassFailResult, and null for the limit slot. Keep these three in
			// agreement. A row with GetPassFailResult but no limit enum would have no verdict to
			// look up.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("On_Power"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.OnPowerAverage, null,
															  AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// Max_Power has the same shape as On_Power; only the resource key and the value enum
			// in the second slot change. Both rows pass m_FalseParameter fifth and null eighth, so
			// neither has a verdict. If a limit is ever added here, three things must change
			// together: the fifth argument, the eighth argument and the third array slot.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_Power"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.OnPowerMaximum, null,
															  AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// On_Power, Max_Power and Min_Power all use the LteTddPvtAll group and differ only in
			// the second slot. For example, acquisition 1 and step 0 give the array {LteTddPvtAll,
			// OnPowerMinimum, null, 1, 0}, while the category key for the same row is built from 2
			// and 1.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Min_Power"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.OnPowerMinimum, null,
															  AcquisitionIndex,
															  AnalysisStepIndex
														  }));


			// Off-power-before is a limited row. The fifth argument is m_TrueParameter,
			// GetPassFailResult is passed, and OffPowerBeforeLimitResult supplies the verdict that
			// goes with the OffPowerBeforeAverage value.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Off_Power_Before"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.OffPowerBeforeAverage,
															  ListSequencerLteTddPvtResults.OffPowerBeforeLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));


			// Like off-power-before, this row pairs the average value with its own limit-result
			// enum, so it shows both a value and a verdict.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Off_Power_After"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.OffPowerAfterAverage,
															  ListSequencerLteTddPvtResults.OffPowerAfterLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The label comes from ResourceManager.GetString, which returns null rather than
			// throwing when no resource has that name. A misspelled key such as "Burst_Width"
			// therefore does not fail here; the row is still registered, and GetMeasurementInfo
			// receives a null label. The value comes from BurstWidthAverage, and no limit enum
			// goes with it.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Burst_Width"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.BurstWidthAverage, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The resource key "Trig_Diff" and the enum TrigDifference are spelled differently.
			// Nothing links the two except their place in this one call, so when you copy or
			// reorder rows, keep each label with its own enum. This row shows a value only; its
			// third slot is null.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Trig_Diff"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.TrigDifference, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The ramp-up and ramp-down rows carry limit verdicts. Burst width and trigger
			// difference, just above, show values only.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("RampUp_Time"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.RampUpTimeAverage,
															  ListSequencerLteTddPvtResults.RampUpTimeLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// RampDown_Time follows the RampUp_Time pattern: an average value enum in the second
			// slot and a matching limit-result enum in the third. In this method, every enum in
			// the second and third slots is a ListSequencerLteTddPvtResults member, which matches
			// the LteTddPvtAll group in the first slot.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("RampDown_Time"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.RampDownTimeAverage,
															  ListSequencerLteTddPvtResults.RampDownTimeLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The four sample rows that follow report the actual and trace sample interval and
			// sample count. None has a limit.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Actual_SampleInterval"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.ActualSampleInterval,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));

			// Actual_NumOfSamples pairs with ActualNumSamples. This is another case where the
			// resource key and the enum name differ, so the pairing rests only on this call. The
			// row passes m_FalseParameter and null for GetPassFailResult, and its third slot is
			// null.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Actual_NumOfSamples"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.ActualNumSamples,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));

			// The trace sample rows use the TraceSampleInterval and TraceNumberOfSamples enums.
			// They sit next to the Actual rows and follow the same value-only layout, so the four
			// sample rows differ only in their resource key and second-slot enum.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Trace_SampleInterval"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.TraceSampleInterval,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));

			// This is the last of the fourteen LTE TDD rows. Counting the calls, five of them
			// carry a verdict (Overall_Pass_Fail, Off_Power_Before, Off_Power_After, RampUp_Time
			// and RampDown_Time) and nine show values only. Every row uses the same categoryKey,
			// built once at the top of the method.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Trace_NumOfSamples"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.LteTddPvtAll,
															  ListSequencerLteTddPvtResults.TraceNumberOfSamples,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));
		}


		/// <summary>
		/// Registers the GSM phase and frequency error rows for one acquisition and analysis step.
		/// It follows the same slot layout and index conventions as the LTE TDD rows: one-based
		/// numbers in the category key, zero-based indices in the arrays.
		/// </summary>
		private void AddGmskPferMeasurementInfo(Int32 AcquisitionIndex, Int32 AnalysisStepIndex)
		{
			// The third argument to GetCategoryString is a literal string, not a resource lookup.
			// Row labels below go through m_ResourceManager, but the category name does not. For
			// example, acquisition 2 and step 0 give a key built from 3, 1 and
			// "Phase_and_Frequency_Error", while every array below carries 2 and 0.
			String categoryKey = GetCategoryString(AcquisitionIndex + 1,
												   AnalysisStepIndex + 1,
												   "Phase_and_Frequency_Error");

			// The overall GSM verdict row uses the PassFail enum for both the value slot and the
			// limit slot.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Overall_Pass_Fail"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.PassFail,
															  ListSequencerGmskPferResults.PassFail, AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// The average RMS phase error value is paired with RmsPeakPhaseErrLimitResult. The
			// verdict shown on this row therefore comes from that enum, not from one named after
			// the average.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Average_RMS_Phase_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasAvgRmsPhaseErrVal,
															  ListSequencerGmskPferResults.RmsPeakPhaseErrLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The maximum rows here show values only. Among the phase and frequency values, only
			// the averages carry verdicts in this group.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_RMS_Phase_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasMaxRmsPhaseErrVal,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));

			// The average peak phase error is paired with PeakPeakPhaseErrLimitResult for its
			// verdict.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Average_Peak_Phase_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasAvgPeakPhaseErrVal,
															  ListSequencerGmskPferResults.PeakPeakPhaseErrLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// Max_Peak_Phase_Error reads MeasMaxPeakPhaseErrVal with no limit enum. In this group
			// each average row comes just before its maximum row, and of those pairs only the
			// average side passes GetPassFailResult and a third-slot enum.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_Peak_Phase_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasMaxPeakPhaseErrVal,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));

			// The symbol-position rows report where the peak occurred. They take no limit.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Peak_Phase_Error_Symbol_Pos"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults
																  .MeasPeakPhaseErrSymbolPos, null, AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// Both symbol-position rows have the same layout. The enum member is written on its
			// own line after the ListSequencerGmskPferResults type name, but it is still the
			// second slot, and null, AcquisitionIndex and AnalysisStepIndex follow as usual.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_Peak_Phase_Error_Symbol_Pos"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults
																  .MeasMaxPeakPhaseErrSymbolPos, null, AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// The average frequency error row carries FreqErrLimitResult. Max_Freq_Err, just
			// below, shows a value only.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Average_Freq_Err"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasAvgFreqErr,
															  ListSequencerGmskPferResults.FreqErrLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The GSM enum member here is MeasMaxFreqErr, with no "Val" suffix. The EDGE group
			// uses MeasMaxFreqErrVal from a different enum type, ListSequencerEdgeEvmResults. Rows
			// copied between groups must switch both the bitmap group and the enum type.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_Freq_Err"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasMaxFreqErr, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The IQ origin offset and T0 offset rows come in average and maximum pairs, and all
			// four show values only. Each pair reads two different GmskPferAll enums under two
			// different resource keys, but they share the category key and the indices.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Average_IQ_Origin_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasAvgIQOriginOffset, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// Max_IQ_Origin_Offset reads MeasMaxIQOriginOffset and gets no limit enum. Like the
			// other value-only rows, it passes m_FalseParameter as the fifth argument and null in
			// the eighth and ninth argument positions.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_IQ_Origin_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasMaxIQOriginOffset, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// Average_T0_Offset reads MeasAvgT0OffsetVal. No T0 offset limit is wired in this
			// group: the third slot is null and GetPassFailResult is not passed.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Average_T0_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasAvgT0OffsetVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// Max_T0_Offset completes the T0 pair. With Detected_TSC after it, the GSM method
			// registers fourteen rows. Four of them have verdicts: Overall_Pass_Fail,
			// Average_RMS_Phase_Error, Average_Peak_Phase_Error and Average_Freq_Err.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Max_T0_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasMaxT0OffsetVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The detected training sequence code is reported as a plain value with no verdict.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Detected_TSC"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.GmskPferAll,
															  ListSequencerGmskPferResults.MeasDetectedTSC, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));
		}


		/// <summary>
		/// Registers the EDGE modulation accuracy rows for one acquisition and analysis step. It
		/// uses the same five-slot argument layout, with one-based numbers in the key and
		/// zero-based indices in the arrays.
		/// </summary>
		private void AddEdgeEvmMeasurementInfo(Int32 AcquisitionIndex, Int32 AnalysisStepIndex)
		{
			// The EDGE key follows the same rule: the category key gets AcquisitionIndex + 1 and
			// AnalysisStepIndex + 1, and the arrays get the raw values. With acquisition 0 and
			// step 0, the key is built from 1, 1 and "EDGE_EVM", and each array ends with 0, 0.
			String categoryKey = GetCategoryString(AcquisitionIndex + 1,
												   AnalysisStepIndex + 1,
												   "EDGE_EVM");

			// The overall EDGE verdict row is registered first, in the same position as in the LTE
			// and GSM groups.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Overall_Pass_Fail"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.PassFail,
															  ListSequencerEdgeEvmResults.PassFail, AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// The 95th-percentile EVM value takes its verdict from EvmLimitResult. The RMS and
			// peak averages below use their own limit enums.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_95_EVM"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.Measured95PercentileEvmVal,
															  ListSequencerEdgeEvmResults.EvmLimitResult, AcquisitionIndex,
															  AnalysisStepIndex
														  }));

			// EDGE_EVM_Average_RMS_EVM pairs MeasAvgRmsEvmVal with RmsEvmLimitResult. Among the
			// EVM values, its verdict comes from its own limit enum and not from EvmLimitResult,
			// which belongs to the 95th-percentile row above.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Average_RMS_EVM"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasAvgRmsEvmVal,
															  ListSequencerEdgeEvmResults.RmsEvmLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The maximum RMS EVM row shows a value only. Each EDGE EVM average row that carries a
			// verdict is followed by a maximum row without one.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Max_RMS_EVM"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasMaxRmsEvmVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_Average_Peak_EVM reads MeasAvgPkEvmVal and takes its verdict from
			// PkEvmLimitResult. In the EDGE enum the peak members are abbreviated "Pk", while the
			// resource keys spell out "Peak".
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Average_Peak_EVM"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasAvgPkEvmVal,
															  ListSequencerEdgeEvmResults.PkEvmLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_Max_Peak_EVM reads MeasMaxPkEvmVal with a null third slot. It passes
			// m_FalseParameter and no GetPassFailResult, matching the other value-only rows.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Max_Peak_EVM"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasMaxPkEvmVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The peak EVM symbol position is a location, not a level, and has no limit. The GSM
			// group has two symbol-position rows, but the EDGE group has only this one.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Peak_EVM_Symbol_Pos"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasPeakEvmSymbolPos, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The magnitude error rows, average and maximum, show values only. Unlike the RMS and
			// peak EVM averages, the average magnitude error has no limit enum in the third slot.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Average_Mag_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasAvgMagErrVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_Max_Mag_Error reads MeasMaxMagErrVal. It shares the EdgeEvmAll group and
			// the same category key as every other row in this method.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Max_Mag_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasMaxMagErrVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The average phase error row here is value-only. In the GSM group, the phase error
			// averages carry verdicts. A row's verdict depends only on what its own call passes,
			// not on the kind of quantity.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Avg_Phase_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasAvgPhaseErrVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_Max_Phase_Error reads MeasMaxPhaseErrVal with no verdict. It is the last
			// row before the frequency error pair.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Max_Phase_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasMaxPhaseErrVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// Only the average frequency error has a limit here. The maximum, below, shows a value
			// only.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Avg_Freq_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasAvgFreqErrVal,
															  ListSequencerEdgeEvmResults.FreqErrLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_Max_Freq_Error reads MeasMaxFreqErrVal. Its third slot is null, while the
			// average row just above passes FreqErrLimitResult from the EDGE enum, a different
			// type from the GSM FreqErrLimitResult.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Max_Freq_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasMaxFreqErrVal, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The IQ offset row carries a verdict from IQOriginOffsetLimitResult. In the GSM group
			// above, the IQ origin offset rows show values only.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_IQ_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_TrueParameter,
													   null,
													   GetMeasurementResult,
													   GetPassFailResult,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasIQOriginOffsetVal,
															  ListSequencerEdgeEvmResults.IQOriginOffsetLimitResult,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The amplitude droop error row shows a value only. From here to the end of the
			// method, each row passes m_FalseParameter, null for GetPassFailResult and a null
			// third slot.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Amplitude_Droop_Error"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasAmplitudeDroopError,
															  null, AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_T0_Offset reads MeasT0Offset. The EDGE group has a single T0 offset row,
			// while the GSM group has an average and a maximum row.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_T0_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasT0Offset, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The timing offset row reads MeasTimingOffset and is separate from the T0 offset row
			// above. The two use different resource keys and different enum members.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Timing_Offset"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasTimingOffset, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// EDGE_EVM_Detected_TSC reads MeasDetectedTSC from the EDGE enum. The GSM Detected_TSC
			// row reads a member with the same name from ListSequencerGmskPferResults, under the
			// resource key "Detected_TSC" without the EDGE prefix. Counting the calls, the EDGE
			// method registers nineteen rows, six of them with verdicts.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Detected_TSC"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasDetectedTSC, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));

			// The detected modulation scheme is shown as a value with no verdict.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("EDGE_EVM_Detected_Mod_Scheme"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.EdgeEvmAll,
															  ListSequencerEdgeEvmResults.MeasDetectedModScheme, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));
		}

        /// <summary>
        /// Registers a single W-CDMA code domain power row for one acquisition and analysis step.
        /// The category key and the resource name use the same text, "Wcdma_Cdp", and the row shows
        /// OutputSlope with no limit.
        /// </summary>
        private void AddWcdmaCdpMeasurementInfo(Int32 AcquisitionIndex, Int32 AnalysisStepIndex)
		{
			// The W-CDMA key is built in the same way, with one-based numbers and the literal
			// "Wcdma_Cdp". Since this method adds only one row, the category for this step holds
			// just that row.
			String categoryKey = GetCategoryString(AcquisitionIndex + 1,
												   AnalysisStepIndex + 1,
												   "Wcdma_Cdp");

			// No verdict is attached, so this category has no overall pass/fail row, unlike the
			// LTE, GSM and EDGE groups.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Wcdma_Cdp"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.WcdmaCdpAll,
															  ListSequencerWcdmaCdpResults.OutputSlope, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));
		}

        /// <summary>
        /// Registers a single phase discontinuity row for one acquisition and analysis step. It
        /// shows MaxPhaseDiscon from the WcdmaPhaseDisconAll group, with no verdict.
        /// </summary>
        private void AddPhaseDisconMeasurementInfo(Int32 AcquisitionIndex, Int32 AnalysisStepIndex)
		{
			// The category label is "Wcdma_Phase_Discon" and the bitmap group is
			// WcdmaPhaseDisconAll. The results enum, however, is ListSequencerPhaseDisconResults,
			// without the Wcdma prefix, so a search for the prefix will not find it. The row
			// passes m_FalseParameter and no GetPassFailResult, so it has no verdict.
			String categoryKey = GetCategoryString(AcquisitionIndex + 1,
												   AnalysisStepIndex + 1,
												   "Wcdma_Phase_Discon");

			// As in the code domain power row, the category key and the resource name share one
			// string.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryKey,
													   m_ResourceManager.GetString("Wcdma_Phase_Discon"),
													   m_TrueParameter,
													   m_TrueParameter,
													   m_FalseParameter,
													   null,
													   GetMeasurementResult,
													   null,
													   null,
													   new Object[]
														  {
															  ListSequencerMeasBitMap.WcdmaPhaseDisconAll,
															  ListSequencerPhaseDisconResults.MaxPhaseDiscon, null,
															  AcquisitionIndex, AnalysisStepIndex
														  }));
		}
	}
}
