/*
 * Registers, for one acquisition and analysis step, the ACP result rows that m_SAMManager will
 * display, choosing which rows exist from the ACP setup of the mode that matches the radio
 * standard. The setup is read once at the start: its carrier count fills activeCarrier, and its
 * per-offset enable flags fill measActive. The row blocks then test those two arrays instead of
 * the setup. Each row is built by GetMeasurementInfo from a shared category string, a resource
 * label, GetMeasurementResult, and, for limit-tested rows only, GetPassFailResult, plus a
 * five-slot payload naming the result key. Results are never read here, so the labels, value keys
 * and status keys must stay paired exactly as listed.
 */
using System;
using BriroDor;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
	{
		/// <summary>
		/// Registers the ACP result rows for one acquisition and analysis step with m_SAMManager.
		/// Both indices are zero-based. Rows are added in a fixed order: overall pass/fail, total
		/// and reference carrier power, PSD reference for a cumulative measurement type, a relative
		/// and an absolute row per active carrier, then a relative and an absolute row per enabled
		/// lower and upper offset. Every row carries the same five-slot payload: the SixthStep bit,
		/// the result key for the value, the status key or null, then the acquisition and analysis
		/// step indices.
		/// </summary>
		private void AddAcpMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex, ListSequencerRadioStandard RadioStd, AcpInterface acpVariables)
		{
			// This label is used only to build the category name shared by all rows.
			string radioStandardString = GetRadioStandardString(RadioStd);

			string[] ModNames = new string[6]
			{
			"A",
			"B",
			"C",
			"D",
			"E",
			"F"
			};

			// Twelve slots match the Carrier_1 to Carrier_12 rows below. A slot stays false unless
			// the carrier loop sets it.
			bool[] activeCarrier = new bool[12];
			// Twelve slots hold six offsets (A to F) times two sides, interleaved as lower then
			// upper for each offset.
			bool[] measActive = new bool[12];

			// Only a cumulative measurement type turns on the extra PSD reference row.
			bool DisplayPsdRef = false;

			// The ACP setup is read from the mode object that matches RadioStd. The as-cast yields
			// null when that mode's "ACP" entry is not a FlexCapAcpMeasurement, and the first
			// member access below then throws NullReferenceException.
			FlexCapAcpMeasurement acpSetup = null;

			// The chain checks RadioStd against six enum values, and each branch reads a different
			// mode field. All six look up the measurement by the same "ACP" key, so the later code
			// never knows which mode supplied acpSetup.
			if (RadioStd == ListSequencerRadioStandard.Cdma)
			{
				// Cdma maps to the field m_Cdma2KMode. GetRadioStandardString has already run
				// before this point, so the label is computed even when the chain later throws.
				acpSetup = m_Cdma2KMode.GetMeas("ACP") as FlexCapAcpMeasurement;
			}

			else if (RadioStd == ListSequencerRadioStandard.WcdmaDl)
			{
				// Only WcdmaDl is matched on this line. Any standard value not named in this chain
				// reaches the final else and throws.
				acpSetup = m_WcdmaMode.GetMeas("ACP") as FlexCapAcpMeasurement;
			}

			else if (RadioStd == ListSequencerRadioStandard.Ev_Do)
			{
				// Ev_Do reads from m_EvdoMode. Its setup supplies the same MeasType,
				// NumberOfCarriers, GetAcpChannelEnabled and LimitTest members that the rest of
				// the method uses for every standard.
				acpSetup = m_EvdoMode.GetMeas("ACP") as FlexCapAcpMeasurement;
			}

			else if (RadioStd == ListSequencerRadioStandard.LteFdd)
			{
				// LteFdd and LteTdd read from two separate mode fields, m_LteFddMode and
				// m_LteTddMode. A change to one of those fields' ACP setup does not reach the
				// other's rows.
				acpSetup = m_LteFddMode.GetMeas("ACP") as FlexCapAcpMeasurement;
			}

			else if (RadioStd == ListSequencerRadioStandard.LteTdd)
			{
				// LteTdd has its own branch. The two LTE values never share a mode object lookup
				// here.
				acpSetup = m_LteTddMode.GetMeas("ACP") as FlexCapAcpMeasurement;
			}

            else if (RadioStd == ListSequencerRadioStandard.Tdscdma)
            {
                // Tdscdma is the last listed standard. Any new standard needs a branch here, or
                // the call throws before any row is registered.
                acpSetup = m_TdscdmaMode.GetMeas("ACP") as FlexCapAcpMeasurement;
            }

            else
			{
				// An unlisted standard throws before any row is added, so the step is never left
				// with only part of its rows registered.
				throw new ArgumentOutOfRangeException("Unknown radio standard!");
			}

			// The choice is made once, when the rows are registered. A later change of MeasType
			// does not add or remove the PSD row until this method runs again.
			if (acpSetup.MeasType == AclrMeasurementType.Cumulative)
			{
				// Any other MeasType leaves DisplayPsdRef false. The PSD reference row is then
				// skipped, and the first carrier row follows the reference carrier power row
				// directly.
				DisplayPsdRef = true;
			}

			// Marks carriers 0 to NumberOfCarriers-1 as active. For example, 3 carriers set slots
			// 0–2, which gives six carrier rows (Rel and Abs for carriers 1–3). Zero carriers
			// leave every slot false and add no carrier rows. More than 12 carriers throw
			// IndexOutOfRangeException at slot 12.
			for (int i = 0; i < acpSetup.NumberOfCarriers; ++i)
			{
				// Only the count is read, not any per-carrier setting. A zero or negative
				// NumberOfCarriers never enters the loop, and 12 sets every slot. The slots are
				// always filled as a prefix: a true slot is never preceded by a false one.
				activeCarrier[i] = true;
			}

			// Even slot i holds the lower side of offset i/2 (GetAcpChannelEnabled with true), and
			// odd slot i+1 holds the upper side (false). For example, i = 4 reads offset 2 into
			// slot 4 (Lower_Offset_C) and slot 5 (Upper_Offset_C). All six offsets are always
			// queried, whatever the setup holds.
			for (int i = 0; i < measActive.Length; i += 2)
			{
				// The second argument, true, selects the lower side. For example, i = 0 reads
				// offset 0 (A) lower into slot 0, and i = 10 reads offset 5 (F) lower into slot
				// 10.
				measActive[i] = acpSetup.GetAcpChannelEnabled(i / 2, true);
				// Passing false selects the upper side. Since i starts at 0, steps by 2 and stops
				// before 12, i + 1 is at most 11 and this write stays inside the array.
				measActive[i + 1] = acpSetup.GetAcpChannelEnabled(i / 2, false);
			}

			// The category uses one-based numbers. For example, AcquisitionIndex 0 and
			// AnalysisStepIndex 2 give 1 and 3.
			string categoryName = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, radioStandardString, "ACP");

			// This row is registered whether LimitTest is on or off. Both result keys are
			// AcpResultsNone, a pass/fail handler is attached, and the fifth argument is
			// m_TrueParameter, unlike the carrier-level rows.
			m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(categoryName, 
				m_ResourceManager.GetString("Overall_Pass_Fail"), 
				m_TrueParameter, 
				m_TrueParameter, 
				m_TrueParameter,
				null, 
				new UpdateDisplayTextHandler(GetMeasurementResult),
				new UpdateDisplayPassFailHandler(GetPassFailResult),
				null,
                new object[]
                {
                   ListSequencerMeasBitMap.SixthStep,
                   ListSequencerAcpResults.AcpResultsNone,
                   ListSequencerAcpResults.AcpResultsNone,
                   AcquisitionIndex,
                   AnalysisStepIndex
                }));

			// Carrier-level rows pass m_FalseParameter as the fifth argument and have no pass/fail
			// handler, so their status slot is null.
			m_SAMManager.AddMeasInfo(this.GetMeasurementInfo(
				categoryName,
				m_ResourceManager.GetString("Total_Carrier_Power"),
				m_TrueParameter,
				m_TrueParameter,
				m_FalseParameter,
				null, 
				new UpdateDisplayTextHandler(GetMeasurementResult),
				null,
				null,
				new object[]
				{
				ListSequencerMeasBitMap.SixthStep,
				ListSequencerAcpResults.AcpResultsPower,
				null,
				AcquisitionIndex,
				AnalysisStepIndex
				}));

			// The reference carrier power uses its own key, AcpResultsCarrierPower, separate from
			// the per-carrier Rel and Abs keys.
			m_SAMManager.AddMeasInfo(GetMeasurementInfo(
				categoryName,
				m_ResourceManager.GetString("Ref_Carrier_Power"),
				m_TrueParameter,
				m_TrueParameter,
				m_FalseParameter,
				null, 
				new UpdateDisplayTextHandler(GetMeasurementResult),
				null,
				null,
				new object[]
				{
				ListSequencerMeasBitMap.SixthStep,
				ListSequencerAcpResults.AcpResultsCarrierPower,
                null,
                AcquisitionIndex,
                AnalysisStepIndex
                }));

			// This row is added only for AclrMeasurementType.Cumulative. It sits between the
			// reference carrier power and the first carrier row.
			if (DisplayPsdRef)
			{
				// Because this row is conditional, either three or four fixed rows come before the
				// carrier rows, depending on MeasType. Like the other carrier-level rows, it has
				// no pass/fail handler and a null status slot.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("PSD_Ref"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null,
					null,
					new object[]
					{
					ListSequencerMeasBitMap.SixthStep,
					ListSequencerAcpResults.AcpResultsPsdRef,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Carrier N always reads slot N-1 and uses keys AcpResultsRelN and AcpResultsAbsN.
			// Here slot 0 gives Rel1 and Abs1.
			if (activeCarrier[0])
			{
				// Within each carrier, the Rel row is always added before the Abs row. With
				// NumberOfCarriers at least 1, this is the first row after the reference carrier
				// power row or the PSD reference row.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName, 
					m_ResourceManager.GetString("Carrier_1_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null,
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null,
					null,
					new object[]
					{
					ListSequencerMeasBitMap.SixthStep,
					ListSequencerAcpResults.AcpResultsRel1,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// This row shares the slot check with Rel1, so the two rows for carrier 1 are
				// added or skipped together. A carrier never shows only one of its rows.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_1_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null,
					null,
					new object[]
					{
					ListSequencerMeasBitMap.SixthStep,
					ListSequencerAcpResults.AcpResultsAbs1,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 1 gives carrier 2, so this block needs at least two carriers.
			if (activeCarrier[1])
			{
				// With NumberOfCarriers = 1 this block is skipped. Carrier 1's Abs row is then
				// followed directly by the first enabled offset row.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_2_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null,
					null,
					new object[]
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel2,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// The number in the label resource key and the number in the value key are both 2.
				// Every carrier block keeps both numbers equal to the slot index plus one.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_2_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter,
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null,
					null,
					new object[]
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs2,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 2 gives carrier 3, with keys Rel3 and Abs3.
			if (activeCarrier[2])
			{
				// With NumberOfCarriers = 3, this is the fifth carrier row, after Rel1, Abs1, Rel2
				// and Abs2.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_3_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel3,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// With NumberOfCarriers = 3, this Abs3 row is the sixth and last carrier row. The
				// next row added is the first enabled offset row.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_3_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null,
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs3,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 3 gives carrier 4, with keys Rel4 and Abs4.
			if (activeCarrier[3])
			{

				// Every carrier row passes m_TrueParameter, m_TrueParameter and m_FalseParameter
				// after the label, and null as the sixth argument. Only the label and the value
				// key change from block to block.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_4_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel4,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// The blocks are visited in slot order 0 to 11. Since the loop fills a prefix of
				// slots, the carrier rows are always numbered without gaps from 1 upward.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_4_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs4,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 4 gives carrier 5, with keys Rel5 and Abs5.
			if (activeCarrier[4])
			{
				// Reaching this block means carriers 1 to 4 are also active, so eight carrier rows
				// have already been added ahead of this one.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_5_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel5,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// The payload's third slot is null here as on every carrier row. No status key is
				// ever tied to a carrier row, even when LimitTest is on, because LimitTest only
				// affects the offset rows.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_5_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs5,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 5 gives carrier 6, with keys Rel6 and Abs6.
			if (activeCarrier[5])
			{
				// With six active carriers, the carrier section holds twelve rows, two per
				// carrier, and this row is the eleventh.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_6_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel6,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// Like every row in the method, this payload ends with the zero-based
				// AcquisitionIndex and AnalysisStepIndex. These are not the one-based numbers used
				// to build the category name.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_6_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs6,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 6 gives carrier 7, with keys Rel7 and Abs7.
			if (activeCarrier[6])
			{
				// The activeCarrier slot is the only gate. A row is registered for each counted
				// carrier, whether or not a result for it has been produced yet.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_7_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel7,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// Each call builds a new payload array with new object[], so no two rows share an
				// array instance.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_7_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs7,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 7 gives carrier 8, with keys Rel8 and Abs8.
			if (activeCarrier[7])
			{
				// A NumberOfCarriers of 8 yields sixteen carrier rows, ending with the Abs8 row
				// below.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_8_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel8,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// Each call also creates its own UpdateDisplayTextHandler delegate, bound to
				// GetMeasurementResult on this instance.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_8_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs8,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 8 gives carrier 9, with keys Rel9 and Abs9.
			if (activeCarrier[8])
			{
				// All carrier rows of this step use the same categoryName as the overall pass/fail
				// row, so they are grouped under one category.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_9_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel9,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// The label text is looked up from m_ResourceManager once, at registration time,
				// under the key Carrier_9_Abs_Pwr.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_9_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs9,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 9 gives carrier 10, with keys Rel10 and Abs10.
			if (activeCarrier[9])
			{
				// From carrier 10 on, the numbers in the key names have two digits, but the slot
				// index is still the carrier number minus one, here slot 9.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_10_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel10,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// With NumberOfCarriers = 10, this is the twentieth and last carrier row.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_10_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs10,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

			}

			// Slot 10 gives carrier 11, with keys Rel11 and Abs11.
			if (activeCarrier[10])
			{
				// This block needs NumberOfCarriers of 11 or 12. At 11, the carrier section ends
				// with the Abs11 row below.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_11_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel11,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// With eleven carriers active, this is the twenty-second carrier row.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_11_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs11,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));
			}

			// Slot 11 is the last one, so carrier 12 rows exist only when NumberOfCarriers is
			// exactly 12.
			if (activeCarrier[11])
			{
				// With twelve carriers, three or four fixed rows plus the twenty-two rows of
				// carriers 1 to 11 come before this row. That gives position 26 or 27.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_12_Rel_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsRel12,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

				// AcpResultsAbs12 is the last carrier key. No carrier beyond twelve can be
				// registered, because activeCarrier ends at slot 11.
				m_SAMManager.AddMeasInfo(GetMeasurementInfo(
					categoryName,
					m_ResourceManager.GetString("Carrier_12_Abs_Pwr"),
					m_TrueParameter,
					m_TrueParameter, 
					m_FalseParameter,
					null, 
					new UpdateDisplayTextHandler(GetMeasurementResult),
					null, 
					null,
					new object[] 
					{
					ListSequencerMeasBitMap.SixthStep,
                    ListSequencerAcpResults.AcpResultsAbs12,
					null,
                    AcquisitionIndex,
                    AnalysisStepIndex
                    }));

			}

			// With limit testing on, each offset row gets GetPassFailResult and a status key. With
			// it off, the branch below registers the same rows in the same order, with no
			// pass/fail handler and a null status slot. The two branches list the same rows, so a
			// change to one needs the same change in the other.
			if (acpSetup.LimitTest)
			{
				// Value keys are numbered by offset (LowRel1, LowAbs1), while status keys are
				// numbered by row. For zero-based offset k, the Rel row uses status 2k+1 and the
				// Abs row uses 2k+2. Here offset A, with k = 0, gives LowStatus1 and LowStatus2.
				if (measActive[0])
				{
					// Offset rows come after all carrier rows. Within each offset the lower side
					// comes before the upper, and the offsets run from A to F. Offset rows pass
					// m_TrueParameter as all three leading flags and attach GetPassFailResult next
					// to GetMeasurementResult.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_A_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel1,
						ListSequencerAcpResults.AcpResultsLowStatus1,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// This follows the 2k+2 rule with k = 0, giving LowStatus2 next to value key
					// LowAbs1. Both rows of a side share one slot, so they are added or skipped
					// together.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_A_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs1,
						ListSequencerAcpResults.AcpResultsLowStatus2,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// The upper side follows the same numbering on the High keys. For offset A, the
				// Rel row's status key is AcpResultsHighStatus with no number, and the Abs row's
				// key is HighStatus2.
				if (measActive[1])
				{
					// This row is added only when GetAcpChannelEnabled(0, false) returned true. It
					// can appear without the lower offset A rows, because each side has its own
					// slot.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_A_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel1,
						ListSequencerAcpResults.AcpResultsHighStatus,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// The Abs row of upper offset A pairs value key HighAbs1 with status key
					// HighStatus2.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_A_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs1,
						ListSequencerAcpResults.AcpResultsHighStatus2,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset B, k = 1, lower side: value keys LowRel2 and LowAbs2, status keys
				// LowStatus3 and LowStatus4.
				if (measActive[2])
				{
					// Offset index k = 1 here. The status number is 2·1+1 = 3, giving LowStatus3,
					// while the value key uses k+1 = 2, giving LowRel2.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_B_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel2,
						ListSequencerAcpResults.AcpResultsLowStatus3,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// The status number is 2·1+2 = 4, giving LowStatus4, paired with value key
					// LowAbs2.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_B_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs2,
						ListSequencerAcpResults.AcpResultsLowStatus4,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset B, upper side: value keys HighRel2 and HighAbs2, status keys HighStatus3
				// and HighStatus4.
				if (measActive[3])
				{
					// Slot 3 is 2·1+1, filled by GetAcpChannelEnabled(1, false). Its status key
					// HighStatus3 follows the 2k+1 rule.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_B_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel2,
						ListSequencerAcpResults.AcpResultsHighStatus3,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// Like every row in this branch, this one gets a new GetPassFailResult
					// delegate and a non-null status key, HighStatus4 here.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_B_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs2,
						ListSequencerAcpResults.AcpResultsHighStatus4,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset C, k = 2, lower side: status keys LowStatus5 and LowStatus6.
				if (measActive[4])
				{
					// For k = 2, the value key is LowRel3 (k+1) and the status key is LowStatus5
					// (2k+1).
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_C_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel3,
						ListSequencerAcpResults.AcpResultsLowStatus5,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// For k = 2, the status number is 2·2+2 = 6, giving LowStatus6 next to value
					// key LowAbs3.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_C_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs3,
						ListSequencerAcpResults.AcpResultsLowStatus6,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset C, upper side: status keys HighStatus5 and HighStatus6.
				if (measActive[5])
				{
					// This row's slot is 5. The value key HighRel3 is paired with status key
					// HighStatus5.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_C_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel3,
						ListSequencerAcpResults.AcpResultsHighStatus5,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// When every offset is enabled, the four offset C rows are rows 9 to 12 of the
					// offset section, and this one is row 12.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_C_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs3,
						ListSequencerAcpResults.AcpResultsHighStatus6,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset D, k = 3, lower side: status keys LowStatus7 and LowStatus8.
				if (measActive[6])
				{
					// For k = 3, the status number is 2·3+1 = 7, giving LowStatus7 with value key
					// LowRel4.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_D_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel4,
						ListSequencerAcpResults.AcpResultsLowStatus7,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// For k = 3, the status number is 2·3+2 = 8, giving LowStatus8 with value key
					// LowAbs4.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_D_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs4,
						ListSequencerAcpResults.AcpResultsLowStatus8,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset D, upper side: status keys HighStatus7 and HighStatus8.
				if (measActive[7])
				{
					// Slot 7 is the upper side of offset index 3. The value key HighRel4 is paired
					// with HighStatus7.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_D_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel4,
						ListSequencerAcpResults.AcpResultsHighStatus7,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// With every offset enabled, this is row 16 of the offset section. It pairs
					// HighAbs4 with HighStatus8.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_D_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs4,
						ListSequencerAcpResults.AcpResultsHighStatus8,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset E, k = 4, lower side: status keys LowStatus9 and LowStatus10.
				if (measActive[8])
				{
					// For k = 4, the status number is 9, giving LowStatus9, and the value key is
					// LowRel5.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_E_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel5,
						ListSequencerAcpResults.AcpResultsLowStatus9,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// For k = 4, the status number is 2·4+2 = 10, giving LowStatus10 next to value
					// key LowAbs5.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_E_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs5,
						ListSequencerAcpResults.AcpResultsLowStatus10,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset E, upper side: status keys HighStatus9 and HighStatus10.
				if (measActive[9])
				{
					// Slot 9 supplies this row. The value key HighRel5 is paired with HighStatus9.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_E_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel5,
						ListSequencerAcpResults.AcpResultsHighStatus9,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// With every offset enabled, this is row 20 of the 24 rows in the offset
					// section.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_E_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs5,
						ListSequencerAcpResults.AcpResultsHighStatus10,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Offset F, k = 5, lower side: status keys LowStatus11 and LowStatus12, the last
				// lower status keys.
				if (measActive[10])
				{
					// For k = 5, the status number is 2·5+1 = 11. The value key LowRel6 carries
					// the highest value number used for offsets.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_F_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel6,
						ListSequencerAcpResults.AcpResultsLowStatus11,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// The value key LowAbs6 is paired with LowStatus12, the 2k+2 status for k = 5.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_F_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs6,
						ListSequencerAcpResults.AcpResultsLowStatus12,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 11 is the upper side of offset F. Its status keys HighStatus11 and
				// HighStatus12 are the last upper status keys.
				if (measActive[11])
				{
					// The value key HighRel6 is paired with HighStatus11. This row appears only if
					// GetAcpChannelEnabled(5, false) returned true.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_F_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel6,
						ListSequencerAcpResults.AcpResultsHighStatus11,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// This is the last row the limit-test branch can add. With all twelve slots
					// true, this branch registers twenty-four rows, each with a pass/fail handler.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_F_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter,
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						new UpdateDisplayPassFailHandler(GetPassFailResult),
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs6,
						ListSequencerAcpResults.AcpResultsHighStatus12,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}
			}

            else
			{
				// Without limit testing, each offset row keeps its label, value key and
				// m_TrueParameter fifth argument. Only the pass/fail handler and the status key
				// are dropped.
				if (measActive[0])
				{
					// The eighth argument is null, so no pass/fail handler is attached. The
					// payload's third slot is null as well, matching the carrier rows' payload
					// shape.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_A_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel1,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// Labels and row order match the limit-test branch. Switching LimitTest
					// changes only which rows carry pass/fail handling, not where the rows appear.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_A_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs1,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 1 is the upper side of offset A, with keys HighRel1 and HighAbs1, the same
				// as the limit-test branch.
				if (measActive[1])
				{
					// The slot tested here was filled from GetAcpChannelEnabled(0, false) in the
					// enable loop.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_A_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel1,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// The upper offset A pair is complete after this row. With only offset A
					// enabled on both sides, the offset section ends here with four rows.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_A_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs1,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 2 is offset B lower, with keys LowRel2 and LowAbs2.
				if (measActive[2])
				{
					// Only value keys appear in this branch, and they are numbered by offset, so
					// no status numbering has to be kept in step.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_B_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel2,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// Enabling an offset side always yields exactly two rows, whichever branch
					// runs.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_B_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs2,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 3 is offset B upper, with keys HighRel2 and HighAbs2.
				if (measActive[3])
				{
					// The upper offset B relative row is added only when slot 3 is true. That slot
					// is independent of slot 2, so it can appear without the lower B rows.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_B_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null, 
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel2,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// This closes offset B. With offsets A and B enabled on both sides, eight
					// offset rows have now been added.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
							categoryName,
							m_ResourceManager.GetString("Upper_Offset_B_Abs_Pwr"),
							m_TrueParameter,
							m_TrueParameter, 
							m_TrueParameter,
							null,
							new UpdateDisplayTextHandler(GetMeasurementResult),
							null, 
							null,
							new object[] 
							{
							ListSequencerMeasBitMap.SixthStep,
                            ListSequencerAcpResults.AcpResultsHighAbs2,
							null,
                            AcquisitionIndex,
                            AnalysisStepIndex
                            }));
				}

				// Slot 4 is offset C lower, with keys LowRel3 and LowAbs3.
				if (measActive[4])
				{
					// Worked count: with 2 carriers, a Cumulative MeasType and only lower A and
					// lower C enabled, this row follows 4 fixed rows, 4 carrier rows and 2 offset
					// A rows, so it is the eleventh row.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_C_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel3,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// In the same worked case, this absolute row is the twelfth and last row of
					// the step, because no later slot is enabled.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_C_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs3,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 5 is offset C upper, with keys HighRel3 and HighAbs3.
				if (measActive[5])
				{
					// With offsets A, B and lower C enabled, ten offset rows come before this one.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_C_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel3,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// The Abs row of upper offset C shares slot 5 with the Rel row above. Both
					// rows carry a null status slot.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_C_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs3,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 6 is offset D lower, with keys LowRel4 and LowAbs4.
				if (measActive[6])
				{
					// If GetAcpChannelEnabled(3, true) returned false, slot 6 is false and this
					// pair is skipped. Slot 7 may still add the upper D rows.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_D_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel4,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// A disabled offset leaves no placeholder row, so the later rows move up
					// instead of keeping fixed positions.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_D_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs4,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 7 is offset D upper, with keys HighRel4 and HighAbs4.
				if (measActive[7])
				{
					// Slot 7 holds the result of GetAcpChannelEnabled(3, false), the upper side of
					// offset D.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_D_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel4,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// With every offset enabled, this is row 16 of the offset section, the same
					// position as in the limit-test branch.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_D_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs4,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 8 is offset E lower, with keys LowRel5 and LowAbs5.
				if (measActive[8])
				{
					// Slot 8 is 2·4, the lower side of offset index 4, which is offset E.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_E_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel5,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// The lower E pair ends here. Its absolute row uses value key LowAbs5 and no
					// status key.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_E_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs5,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 9 is offset E upper, with keys HighRel5 and HighAbs5.
				if (measActive[9])
				{
					// Slot 9 is 2·4+1, the upper side of offset index 4, filled by the
					// last-but-one pass of the enable loop.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_E_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel5,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// With every offset enabled, this is row 20 of the 24 offset rows.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_E_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs5,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 10 is offset F lower, with keys LowRel6 and LowAbs6.
				if (measActive[10])
				{
					// Slot 10 holds offset index 5 lower, the last pair of slots filled by the
					// enable loop.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_F_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowRel6,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// This is row 22 of 24 when every offset is enabled, and the last lower-side
					// row of the step.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Lower_Offset_F_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsLowAbs6,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}

				// Slot 11 is offset F upper, with keys HighRel6 and HighAbs6, the last offset
				// rows.
				if (measActive[11])
				{
					// Slot 11 is the highest index in measActive and is written by the i + 1 step
					// of the final loop pass, where i = 10.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_F_Rel_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighRel6,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));

					// This is the final possible row of the step. With no carriers and no enabled
					// offsets, only the three or four fixed rows are registered.
					m_SAMManager.AddMeasInfo(GetMeasurementInfo(
						categoryName,
						m_ResourceManager.GetString("Upper_Offset_F_Abs_Pwr"),
						m_TrueParameter,
						m_TrueParameter, 
						m_TrueParameter,
						null,
						new UpdateDisplayTextHandler(GetMeasurementResult),
						null, 
						null,
						new object[] 
						{
						ListSequencerMeasBitMap.SixthStep,
                        ListSequencerAcpResults.AcpResultsHighAbs6,
						null,
                        AcquisitionIndex,
                        AnalysisStepIndex
                        }));
				}
			}
		}
    }
}
