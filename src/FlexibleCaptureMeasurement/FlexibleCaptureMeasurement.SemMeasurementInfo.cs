/*
 * Builds the results-table row definitions for one SEM analysis step from the settings of the
 * radio format passed in, and registers each row with m_SAMManager. It first picks that format's
 * data dictionary, then reads the reference type and the offset on/off table from it, and copies
 * the flags into a local array. Only after those reads does it register any rows, so every row
 * decision uses the settings as they stand at call time. Each row gets the m_TrueParameter and
 * m_FalseParameter flags, the GetMeasurementResult value callback, an optional GetPassFailResult
 * callback and its own object array that ties it to one result id, acquisition and analysis step.
 * The row count ranges from three, under Auto with no offsets, up to one hundred forty-eight,
 * since each enabled offset adds twelve rows.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	public partial class FlexibleCaptureMeasurement : BriroDor.Application.MeasurementBase, ISAMMeasurement, BriroDor.InstInterfaces.IFlexCaptureMeasurement, BriroDor.InstInterfaces.IDataContainer
	{
		/// <summary>
		/// Registers the results-table rows for one spectrum emission mask step of one acquisition.
		/// Every row shares one category label and carries an object array laid out as bitmap bit,
		/// result id, limit id or null, acquisition index and analysis step index. The row
		/// callbacks receive that array to find their value. Rows are added in call order, so the
		/// table lists the overall pass/fail and reference rows first, then offsets A to L in
		/// letter order.
		/// </summary>
		private void AddSemMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex, BriroDor.Types.ListSequencerRadioStandard RadioStd)
		{
			// The readable standard name is used only in the category label. The choice of data
			// dictionary below tests RadioStd itself, so two standards that shared a display name
			// would still read separate settings.
			string strRadioStd = GetRadioStandardString(RadioStd);
			// Every path through the switch below, default included, assigns this variable, so the
			// Auto it starts with is always replaced before the reference rows test it.
			BriroDor.MAC.Sem.RefType enumRefType = BriroDor.MAC.Sem.RefType.Auto;
			// Each branch of the radio device test assigns this from an `as` cast, so it holds
			// whichever offset state table that branch names.
			Keysight.SA.Data.IBooleanParameterArray BooleanParameterArray = null;
			// Holds the MeasType entry of the chosen dictionary. Its Value is cast to RefType
			// once, in the switch, and is not read again after that.
			Keysight.SA.Data.IEnumParameter EnumParameter = null;
			// Holds at most twelve offset flags. Entries the copy loop does not reach stay false,
			// so their offsets add no rows. The offset state table read below must not have more
			// than twelve entries, or the copy loop throws IndexOutOfRangeException.
			bool[] bOxffsetState = new bool[12];
			// At most one branch of the standard test below sets this. Every later read of
			// MeasType, Radio Device and the offset tables goes through it, so all settings come
			// from the same format.
			Keysight.SA.Data.DataDictionary DD = null;

			// Each radio format keeps its own SEM measurement. The offset states and reference
			// type are read from the dictionary of the format passed in, so the rows match that
			// format's settings.
			if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.Cdma2KMode)
			{
				// Every branch asks its own mode object for the measurement under the same key,
				// "SEM", and keeps only its DataDictionary. The measurement object itself is not
				// held after this line.
				DD = m_Cdma2KMode.GetMeas("SEM").DataDictionary;
			}
			else if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.WcdmaMode)
			{
				// The conditions compare RadioStd with distinct enum values, so the first match is
				// the only match, and the order of the tests does not change which dictionary is
				// chosen.
				DD = m_WcdmaMode.GetMeas("SEM").DataDictionary;
			}
			else if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.EvdoMode)
			{
				// Entries are looked up later by string key, so each of these dictionaries needs
				// entries named MeasType and at least one offset state table for its settings to
				// shape the rows.
				DD = m_EvdoMode.GetMeas("SEM").DataDictionary;
			}
			else if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.LteFddMode)
			{
				// LTE FDD and LTE TDD read from two separate mode objects, so their offset states
				// and reference types are kept and reported independently.
				DD = m_LteFddMode.GetMeas("SEM").DataDictionary;
			}
			else if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.LteTddMode)
			{
				// This is the same lookup as the FDD branch but on m_LteTddMode, so a TDD step
				// never picks up offset flags set on the FDD measurement.
				DD = m_LteTddMode.GetMeas("SEM").DataDictionary;
			}
			else if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.TdscdmaMode)
			{
				// The field read in each branch must already hold a mode object when this method
				// runs, because GetMeas is called on it directly.
				DD = m_TdscdmaMode.GetMeas("SEM").DataDictionary;
			}
			else if(RadioStd == BriroDor.Types.ListSequencerRadioStandard.WlanMode)
			{
				// m_wlanMode is the last standard tested. Any other RadioStd value leaves DD at
				// its initial null and reaches the assert below.
				DD = m_wlanMode.GetMeas("SEM").DataDictionary;
			}
			else
			{
				// Callers must pass one of the seven standards tested above, because every step
				// after this one reads from DD.
				Utils.AssertUtil.DebugAssert("Unknow radio standard", false);
			}
			// The MeasType value is cast to RefType in the switch below, so its values are taken
			// as RefType values.
			EnumParameter = DD["MeasType"] as Keysight.SA.Data.IEnumParameter;

			// The `as` cast yields null when the dictionary has no "Radio Device" entry or it has
			// another type. That case is handled below by falling back to the MS offset table.
			Keysight.SA.Data.IEnumParameter<BriroDor.Types.RadioDevice> EnumRadioDevice = DD["Radio Device"] as Keysight.SA.Data.IEnumParameter<BriroDor.Types.RadioDevice>;
			// A non-null result means the format exposes a device choice as a RadioDevice enum.
			// The offset table then depends on that choice instead of being fixed.
			if(EnumRadioDevice != null)
			{
				// Only the MS device selects the MS offset table. Every other device value selects
				// the BTS table.
				if(EnumRadioDevice.Value == BriroDor.Types.RadioDevice.Ms)
				{
					// With the MS device set, the BTS table is never read, so its flags have no
					// effect on the rows of this call.
					BooleanParameterArray = DD["OffsetStateMS"] as Keysight.SA.Data.IBooleanParameterArray;
				}
				else
				{
					// Every device value other than Ms lands here, so BTS is the table for every
					// non-MS setting, and the MS table is ignored for this call.
					BooleanParameterArray = DD["OffsetStateBTS"] as Keysight.SA.Data.IBooleanParameterArray;
				}
			}
			else
			{
				// A format without a radio device parameter always uses the MS offset table.
				BooleanParameterArray = DD["OffsetStateMS"] as Keysight.SA.Data.IBooleanParameterArray;
			}

			// This is declared here but assigned only after the flag copy and the switch.
			// GetCategoryString is therefore called once per method call, not once per row.
			string strCategoryLabel;

			// The flags are copied into a plain array so the offset checks below index it
			// directly. For example, a table of Size 6 fills entries 0 to 5 and leaves 6 to 11
			// false. Size 0 leaves every offset off, and only the summary and reference rows are
			// added.
			for(int i = 0; i < BooleanParameterArray.Size; i++)
			{
				// Flag i of the table goes into entry i, and entry i gates the offset at letter
				// position i, from index 0 for A up to index 11 for L. For example, a table whose
				// entries 1 and 3 are true enables offsets B and D only.
				bOxffsetState[i] = BooleanParameterArray[i].Value;
			}

			// Only OffsetAbs and OffsetRel are kept as they are. Auto and any unlisted value map
			// to Auto. Under Auto, neither the PSD reference row nor the spectrum peak reference
			// row is added; the total power and peak frequency reference rows are still added.
			switch((BriroDor.MAC.Sem.RefType)EnumParameter.Value)
			{
				// OffsetAbs is kept and later adds the PSD reference row, which gives four summary
				// rows before any offset rows.
				case BriroDor.MAC.Sem.RefType.OffsetAbs :
					enumRefType = BriroDor.MAC.Sem.RefType.OffsetAbs;
					break;
				// OffsetRel is kept and later adds the spectrum peak reference row, which also
				// gives four summary rows.
				case BriroDor.MAC.Sem.RefType.OffsetRel :
					enumRefType = BriroDor.MAC.Sem.RefType.OffsetRel;
					break;
				// The explicit Auto case shares its body with default. Under Auto only three
				// summary rows are added, so every offset row sits one place earlier than under
				// the other two types.
				case BriroDor.MAC.Sem.RefType.Auto :
				// Any MeasType value that matches none of the three RefType members named above
				// also lands here and is treated as Auto.
				default :
					enumRefType = BriroDor.MAC.Sem.RefType.Auto;
					break;
			}

			// The indices are zero-based here but shown one-based in the label. For example,
			// acquisition 0 and step 2 are labelled as 1 and 3. The row arrays below keep the
			// zero-based values.
			strCategoryLabel = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, strRadioStd, "SEM");

			// Overall Pass/Fail
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(
				strCategoryLabel,
				m_ResourceManager.GetString("Overall_Pass_Fail"),
				m_TrueParameter,
				m_TrueParameter,
				m_TrueParameter,
				null,
				GetMeasurementResult,
				GetPassFailResult,
				null,
				new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
							 BriroDor.MAC.ListSequencerSemResults.SummaryPassFail,
							 BriroDor.MAC.ListSequencerSemResults.SummaryPassFail,
							 AcquisitionIndex,
							 AnalysisStepIndex}));

			// Total Power Ref
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(
				strCategoryLabel,
				m_ResourceManager.GetString("Total_Pwr_Ref"),
				m_TrueParameter,
				m_TrueParameter,
				m_FalseParameter,
				null,
				GetMeasurementResult,
				null,
				null,
				new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
							 BriroDor.MAC.ListSequencerSemResults.TotalPowerRef,
							 null,
							 AcquisitionIndex,
							 AnalysisStepIndex}));

			// PSD or Peak Power Ref
			if(enumRefType == BriroDor.MAC.Sem.RefType.OffsetAbs)
			{
				// PSD Ref
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("PSD_Ref"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.SemPsdRef,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}
			else if(enumRefType == BriroDor.MAC.Sem.RefType.OffsetRel)
			{
				// Spectrum Peak Power Ref
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Spectrum_Peak_Ref"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.SemPeakPwrRef,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}

			// Peak Frequency Ref
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(
				strCategoryLabel,
				m_ResourceManager.GetString("Peak_Freq_Ref"),
				m_TrueParameter,
				m_TrueParameter,
				m_FalseParameter,
				null,
				GetMeasurementResult,
				null,
				null,
				new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
							 BriroDor.MAC.ListSequencerSemResults.SemPeakFreqRef,
							 null,
							 AcquisitionIndex,
							 AnalysisStepIndex}));

			// Lower Offset A
			if(bOxffsetState[0])
			{
				// Offset A (flag index 0) adds twelve rows: six for the lower side, then six for
				// the upper side. Each side lists absolute and relative integrated power, absolute
				// and relative peak power, peak frequency, and limit delta, in that order. These
				// value rows pass no pass/fail callback and leave the limit id null.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetA_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ALowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Under OffsetAbs or OffsetRel with offset A enabled, this is the sixth row of the
				// call: four summary rows, then the absolute integrated power row, then this one.
				// Under Auto it is the fifth.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetA_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ALowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Absolute and relative variants sit in adjacent pairs and differ only in resource
				// key and result id. The bitmap bit, flags and callbacks are the same, so a change
				// to the arguments of one usually needs the same change on its partner.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetA_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ALowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Each call builds a new object array for its row, so no two rows share an array,
				// even when their contents differ only in the result id.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetA_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ALowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The peak frequency row carries the SemPassFail bitmap bit like every row here,
				// so it is tied to the same bit as the overall pass/fail row even though it has no
				// pass/fail callback.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetA_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ALowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The limit delta row is the only per-offset row with the third flag true and the
				// pass/fail callback. It is also the only one that pairs its margin result id with
				// an upper limit id in the array's third slot.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetA_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ALowMargin,
								 BriroDor.MAC.ListSequencerSemResults.ALowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper side of offset A starts here. It mirrors the lower-side order, so the
				// six lower rows of an offset always come before its six upper rows.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetA_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.AUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper-side result ids use Up where the lower side uses Low, with the same letter
				// and quantity, so AUpIntPwrRel is the partner of ALowIntPwrRel. Under Auto with A
				// enabled, this is the eleventh row.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetA_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.AUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The resource key and the result id must name the same offset letter and side. A
				// mismatch would show one offset's value under another offset's label, and nothing
				// in the code would flag it.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetA_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.AUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The single flag at index 0 gates all twelve rows of offset A, so turning it off
				// removes the lower and upper rows together. Neither side can be turned off alone
				// here.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetA_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.AUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With A enabled under OffsetAbs, this is row 15, and the upper limit delta that
				// follows is row 16, the last row before offset B's rows or the end of the call.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetA_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.AUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper limit delta for offset A. It pairs the margin result with the upper-side
				// UCL id, as on the lower side.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetA_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.AUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.AUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}

			// Lower Offset B
			if(bOxffsetState[1])
			{
				// Offset B (flag index 1) uses the same twelve-row layout as offset A, with B
				// result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetB_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With A and B both enabled under OffsetAbs, offset B begins at row 17 (four
				// summary rows plus A's twelve), so this relative integrated power row is row 18.
				// With A off it is row 6.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetB_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Every row carries both indices passed to the method. Calling this method for two
				// analysis steps therefore registers two separate B blocks, whose arrays differ in
				// the step slot.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetB_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Like the other value rows, this one passes m_FalseParameter in the third flag
				// position and null for the pass/fail callback and the limit id. Only the limit
				// delta rows change all three.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetB_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The peak frequency row is the fifth of six on each side. It sits directly before
				// the limit delta row that closes the side.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetB_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Lower limit delta for offset B, pairing its margin and UCL result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetB_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.BLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper side of offset B starts here, in the same order as the lower side.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetB_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// As on offset A, the upper side repeats the six lower quantities in the same
				// order, so positions 7 to 12 of the block mirror positions 1 to 6. This row is
				// position 8.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetB_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The result ids for B are written out per row, not computed from the flag index.
				// These twelve BUp and BLow ids are the only link between flag index 1 and B's
				// results.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetB_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With only offset B enabled under Auto, the block spans rows 4 to 15, and this
				// upper relative peak power row is row 13.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetB_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The sixth and ninth arguments are null on every row of this method, offset rows
				// included.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetB_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper limit delta for offset B, with the pass/fail callback.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetB_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.BUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.BUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}
			
			// Lower Offset C
			if(bOxffsetState[2])
			{
				// Offset C (flag index 2) uses the same twelve-row layout, with C result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetC_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With offsets A, B and C all enabled under OffsetRel, C starts at row 4 + 24 + 1
				// = 29, so this row is row 30.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetC_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The flag at index 2 comes from the local copy, so offset C rows appear only if
				// the offset state table had at least three entries and its third entry was true.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetC_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Relative peak power comes after absolute peak power on both sides, and the two
				// peak rows always follow the two integrated power rows, so each side lists its
				// integrated values first.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetC_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Each enabled offset adds exactly twelve rows, never part of a block. The total
				// is the summary rows plus twelve per enabled offset, so A and C enabled under
				// Auto gives 3 + 24 = 27.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetC_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Lower limit delta for offset C, pairing its margin and UCL result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetC_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.CLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper side of offset C starts here.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetC_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// In the upper half of C, the relative integrated power row is position 8 of the
				// block. With only C enabled under OffsetAbs, that is row 12.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetC_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Labels are fetched from m_ResourceManager when the row is registered and passed
				// as strings, so the stored text is whatever the resource returned during this
				// call.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetC_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Every row added here passes m_TrueParameter in the first two flag positions.
				// Only the third flag and the pass/fail callback tell value rows from limit delta
				// rows.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetC_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// After this peak frequency row, only C's upper limit delta remains. If C is the
				// last enabled offset, that delta row is the final row of the call.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetC_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper limit delta for offset C, with the pass/fail callback.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetC_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.CUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.CUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}
			
			// Lower Offset D
			if(bOxffsetState[3])
			{
				// Offset D (flag index 3) uses the same twelve-row layout, with D result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetD_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With every offset from A to D enabled under OffsetAbs, D starts at row 4 + 36 +
				// 1 = 41, so this row is row 42.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetD_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Offset D's flag is index 3, which any table of four or more entries supplies.
				// Smaller tables leave index 3 false, and no D rows are added.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetD_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The letter in the key, Lower_OffsetD, and in the result id, DLowPeakPwrRel, must
				// match, so that the label describes the value the callback reads through slot two
				// of the array.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetD_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// This is position 5 of D's block. Under Auto with only D enabled, the block
				// covers rows 4 to 15, which puts this row at 8.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetD_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Lower limit delta for offset D, pairing its margin and UCL result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetD_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.DLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper side of offset D starts here.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetD_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The lower limit delta closes the lower side just before these upper rows, so
				// within D the only pass/fail rows are positions 6 and 12.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetD_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Every row's category label is the one computed once before the summary rows.
				// When A to D are all enabled, all forty-eight of their rows share it with the
				// summary rows.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetD_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The object array keeps the bitmap bit first and the result id second in every
				// row. Value rows and pass/fail rows differ only in what sits in the third slot.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetD_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With A to D enabled under OffsetAbs, this upper peak frequency row of D is row
				// 51, and the closing limit delta is row 52.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetD_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper limit delta for offset D, with the pass/fail callback.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetD_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.DUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.DUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}
			
			// Lower Offset E
			if(bOxffsetState[4])
			{
				// Offset E (flag index 4) uses the same twelve-row layout, with E result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetE_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ELowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With A to D enabled under OffsetRel, E's block starts at row 4 + 48 + 1 = 53, so
				// this relative integrated power row is row 54.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetE_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ELowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Flag index 4 is the fifth table entry, so a table of Size 5 is the smallest one
				// that can enable offset E.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetE_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ELowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// If bOxffsetState[4] is false, the twelve E rows are absent and the F rows that
				// follow move up by twelve positions. Nothing else changes.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetE_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ELowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Value rows such as this one pass null as the pass/fail callback.
				// GetPassFailResult appears only on the overall row and the limit delta rows, up
				// to twenty-four of them when all twelve offsets are enabled.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetE_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ELowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Lower limit delta for offset E, pairing its margin and UCL result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetE_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ELowMargin,
								 BriroDor.MAC.ListSequencerSemResults.ELowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper side of offset E starts here.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetE_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.EUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper half mirrors the lower half, so this row is position 8, six places
				// after its lower partner ELowIntPwrRel at position 2.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetE_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.EUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Rows go through m_SAMManager.AddMeasInfo one at a time, so E's upper side is
				// added only after all six lower rows of E.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetE_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.EUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With only E enabled under Auto, this upper relative peak power row is row 13,
				// the same position as for any single enabled offset.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetE_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.EUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The acquisition and step indices are boxed into the fourth and fifth slots as
				// the int values the method received. They are not range-checked before they are
				// stored.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetE_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.EUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper limit delta for offset E, with the pass/fail callback.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetE_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.EUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.EUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}
			
			// Lower Offset F
			if(bOxffsetState[5])
			{
				// Offset F (flag index 5) uses the same twelve-row layout, with F result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetF_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Offset F is the last offset outside the size check, so a table of Size 6 can
				// enable at most A to F. That gives up to 4 + 72 = 76 rows under OffsetAbs.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetF_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Index 5 is the last flag a six-entry table supplies. A table of Size 7 to 11 can
				// set flags 6 and up, yet those offsets still add no rows because of the size
				// check.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetF_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Once the flag passes, the rows are added with no per-row check, so enabling F
				// always yields all six lower and six upper rows.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetF_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// With A to E enabled under Auto, F begins at row 3 + 60 + 1 = 64, so this peak
				// frequency row is row 68.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetF_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Lower limit delta for offset F, pairing its margin and UCL result ids.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Lower_OffsetF_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.FLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// The upper side of offset F starts here.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetF_Abs_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper F values start after the limit delta row that carries FLowUcl. With only F
				// enabled under OffsetRel, this relative integrated power row is row 12.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetF_Rel_Int_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Each row's array is built inline from enum members and the two method arguments.
				// Nothing in it depends on earlier rows, so reordering blocks changes only their
				// positions, not their contents.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetF_Abs_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Within F this is position 10. The two peak power rows on each side always sit at
				// positions 3 and 4 or 9 and 10.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetF_Rel_Peak_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// If F is the last enabled offset and the table has fewer than twelve entries, the
				// upper limit delta after this row ends the call, because the G to L block is
				// skipped.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetF_Peak_Freq"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					GetMeasurementResult,
					null,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

				// Upper limit delta for offset F, with the pass/fail callback.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					strCategoryLabel,
					m_ResourceManager.GetString("Upper_OffsetF_Limit_Delta"),
					m_TrueParameter,
					m_TrueParameter,
					m_TrueParameter,
					null,
					GetMeasurementResult,
					GetPassFailResult,
					null,
					new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.FUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.FUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
			}

				// Offsets G to L exist only in offset state tables of exactly twelve entries. A
				// shorter table skips them all, even though their flags would read false anyway.
				if(BooleanParameterArray.Size == 12)
				{
					// Lower Offset G
					if(bOxffsetState[6])
					{
						// Offset G (flag index 6) uses the same twelve-row layout, with G result
						// ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetG_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Rows inside the size check are reached only for a twelve-entry table.
						// With A to F off and G on under OffsetAbs, G starts at row 5, so this row
						// is row 6.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetG_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Flag index 6 is the first that both the copy loop and the size check
						// must allow. A Size 12 table with entry 6 true is the only way G rows
						// appear.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetG_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The arguments here follow exactly the pattern of offsets A to F. Only
						// the resource keys and the G result ids change.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetG_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With A to F all enabled under OffsetRel, G begins at 4 + 72 + 1 = 77,
						// which puts this peak frequency row at 81.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetG_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Lower limit delta for offset G, pairing its margin and UCL result ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetG_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.GLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of offset G starts here.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetG_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of G starts at block position 7, so this relative
						// integrated power row sits at position 8, six rows after GLowIntPwrRel.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetG_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// A copy of this row made for another offset needs both the key string and
						// the result id changed. The type system checks only that the id is a
						// ListSequencerSemResults member.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetG_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With only G enabled under Auto in a twelve-entry table, this is row 13,
						// the same position it would have for offset A alone.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetG_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Every G row, like the rows of every other offset, passes
						// GetMeasurementResult as its value callback. This method never registers
						// a row without one.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetG_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper limit delta for offset G, with the pass/fail callback.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetG_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.GUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.GUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
					}
					
					// Lower Offset H
					if(bOxffsetState[7])
					{
						// Offset H (flag index 7) uses the same twelve-row layout, with H result
						// ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetH_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With A to G enabled under OffsetAbs, H begins at row 4 + 84 + 1 = 89, so
						// this relative integrated power row is row 90.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetH_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Two conditions gate H: flag index 7, and, through the enclosing check, a
						// table of exactly twelve entries. Both must hold for any H row.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetH_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Absolute peak power comes before relative peak power here, as on every
						// side, keeping the same Abs-then-Rel order as the integrated power pair.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetH_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// This is position 5 of H's block, just ahead of the lower limit delta
						// that pairs HLowMargin with HLowUcl.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetH_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Lower limit delta for offset H, pairing its margin and UCL result ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetH_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.HLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of offset H starts here.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetH_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper H rows begin right after that lower limit delta. With only H
						// enabled under OffsetRel, this row is row 12.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetH_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Each row is registered with its own call, not in a loop over the flags,
						// so the letter-to-index mapping lives only in the bOxffsetState index
						// written on each block.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetH_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With all twelve offsets enabled under Auto, the table holds 3 + 144 =
						// 147 rows, and H's upper relative peak power row is row 3 + 84 + 10 = 97.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetH_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// After this row only HUpMargin's limit delta remains in H. Offset I's
						// flag is checked next whether or not H added rows.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetH_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
								 
						// Upper limit delta for offset H, with the pass/fail callback.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetH_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.HUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.HUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
					}
					
					// Lower Offset I
					if(bOxffsetState[8])
					{
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetI_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ILowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetI_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ILowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The flag at index 8 is the ninth table entry. It is honoured only
						// because the table has twelve entries.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetI_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ILowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Like all value rows, this one leaves the limit slot of its array null.
						// Within I, only ILowUcl and IUpUcl fill that slot.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetI_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ILowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Peak frequency is the last measured quantity of the lower side. The
						// delta row that follows is the lower side's only pass/fail row.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetI_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ILowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Lower limit delta for offset I, pairing its margin and UCL result ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetI_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.ILowMargin,
								 BriroDor.MAC.ListSequencerSemResults.ILowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetI_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.IUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// IUpIntPwrRel sits six positions after ILowIntPwrRel, the same gap as on
						// every offset, because each side holds exactly six rows.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetI_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.IUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetI_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.IUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetI_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.IUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetI_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.IUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper limit delta for offset I, with the pass/fail callback.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetI_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.IUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.IUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
					}
					
					// Lower Offset J
					if(bOxffsetState[9])
					{
						// Offset J (flag index 9) uses the same twelve-row layout, with J result
						// ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetJ_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetJ_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// J needs a table of exactly twelve entries with entry 9 true. Entries 10
						// and 11 decide K and L independently of J.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetJ_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The lower side's relative peak power row reads JLowPeakPwrRel, which is
						// a different id from the relative integrated power id JLowIntPwrRel two
						// rows above.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetJ_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Each side of J adds five value rows before its limit delta, so J
						// contributes ten value rows and two pass/fail rows in all.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetJ_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Lower limit delta for offset J, pairing its margin and UCL result ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetJ_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.JLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of offset J starts here.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetJ_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper J rows follow the lower limit delta. With only J enabled under
						// OffsetAbs, this relative integrated power row is row 12.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetJ_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// J's rows carry the same acquisition and step values as the summary rows
						// added at the start of this call, because both come straight from the
						// method arguments.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetJ_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// All J rows share the single SemPassFail bitmap bit that the overall
						// pass/fail row also carries. No offset has a bit of its own in these
						// arrays.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetJ_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With all twelve offsets enabled under OffsetAbs, this upper peak
						// frequency row of J is row 4 + 108 + 11 = 123.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetJ_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper limit delta for offset J, with the pass/fail callback.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetJ_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.JUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.JUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
					}
					
					// Lower Offset K
					if(bOxffsetState[10])
					{
						// Offset K (flag index 10) uses the same twelve-row layout, with K result
						// ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetK_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With A to J enabled under Auto, K begins at row 3 + 120 + 1 = 124, so
						// this row is row 125.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetK_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// K is gated by flag index 10, the eleventh entry, and a table must supply
						// all twelve entries for K rows to be considered at all.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetK_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// As elsewhere, the absolute and relative peak power rows carry distinct
						// ids, KLowPeakPwrAbs and KLowPeakPwrRel, and resource keys that differ
						// only in Abs or Rel.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetK_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// This is position 5 of K's block. The lower limit delta below pairs
						// KLowMargin with KLowUcl and closes the lower side.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetK_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Lower limit delta for offset K, pairing its margin and UCL result ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetK_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.KLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of offset K starts here.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetK_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With only K enabled under OffsetRel, this upper relative integrated
						// power row is row 12, as for any single enabled offset under that type.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetK_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Each row makes its own GetMeasurementInfo call and passes the result
						// straight to AddMeasInfo. Nothing is kept in a local between rows.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetK_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With all twelve offsets enabled under OffsetRel, this row is row 4 + 120
						// + 10 = 134.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetK_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// After K's upper limit delta, only offset L's block can still add rows in
						// this call.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetK_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper limit delta for offset K, with the pass/fail callback.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetK_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.KUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.KUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
					}
					
					// Lower Offset L
					if(bOxffsetState[11])
					{
						// Offset L (flag index 11) is the last entry the flag array can hold and
						// uses the same twelve-row layout.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetL_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LLowIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With all twelve offsets enabled under OffsetAbs, L begins at row 4 + 132
						// + 1 = 137, so this row is row 138.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetL_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LLowIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Flag index 11 is the last entry the copy loop can fill, and it is read
						// only when the table has exactly twelve entries.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetL_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LLowPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Like every value row, this relative peak power row passes
						// m_FalseParameter third and has no pass/fail callback.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetL_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LLowPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// This is position 5 of L's block. With all offsets on under Auto, it is
						// row 3 + 132 + 5 = 140.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetL_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LLowPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Lower limit delta for offset L, pairing its margin and UCL result ids.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Lower_OffsetL_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LLowMargin,
								 BriroDor.MAC.ListSequencerSemResults.LLowUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of offset L starts here.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetL_Abs_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LUpIntPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// The upper side of L mirrors the lower side. With only L enabled under
						// OffsetAbs, this row is row 12.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetL_Rel_Int_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LUpIntPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// This side uses LUp ids. Swapping Low and Up by mistake would put a
						// lower-side value under an upper-side label, and nothing in the code
						// would flag it.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetL_Abs_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LUpPeakPwrAbs,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// With all offsets on under OffsetAbs, this upper relative peak power row
						// is row 146, two rows before the last row at 148.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetL_Rel_Peak_Pwr"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LUpPeakPwrRel,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// After this row only the upper limit delta remains, so the largest
						// possible call registers 148 rows under OffsetAbs or OffsetRel and 147
						// under Auto.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetL_Peak_Freq"),
							m_TrueParameter,
							m_TrueParameter,
							m_FalseParameter,
							null,
							GetMeasurementResult,
							null,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LUpPeakFreq,
								 null,
								 AcquisitionIndex,
								 AnalysisStepIndex}));

						// Upper limit delta for offset L. It is the last row this method adds.
						m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							strCategoryLabel,
							m_ResourceManager.GetString("Upper_OffsetL_Limit_Delta"),
							m_TrueParameter,
							m_TrueParameter,
							m_TrueParameter,
							null,
							GetMeasurementResult,
							GetPassFailResult,
							null,
							new object[]{BriroDor.Types.ListSequencerMeasBitMap.SemPassFail,
								 BriroDor.MAC.ListSequencerSemResults.LUpMargin,
								 BriroDor.MAC.ListSequencerSemResults.LUpUcl,
								 AcquisitionIndex,
								 AnalysisStepIndex}));
					}
				}
		}
	}
}
