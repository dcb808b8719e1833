/*
 * Registers Bluetooth result rows with the SAM manager and produces the display text for those
 * rows. Each Add method builds a category label from one-based acquisition and analysis step
 * numbers, then adds MeasurementInfo entries whose appendix array carries the measurement bitmap,
 * a result enum, an optional pass/fail enum and the zero-based acquisition and step indexes. When
 * a row is displayed, GetMeasurementResult unpacks that appendix, looks up the matching
 * measurement descriptor in m_Sequence and asks it to format the result.
 * GetBtPowerMeasurementResult unpacks a longer appendix and formats one element of a float result
 * array in dBm. GetRadioStandardString turns a radio standard enum into its category label text.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using BriroDor;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using BriroDor.Application;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Defines a FlexibleCapture measurement plug-in for SA.NET.
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Adds two text-only rows, reference index and reference power, under the Bt_Acp category.
        /// Appendix layout is [bitmap, result enum, pass/fail enum, acquisition index, step index],
        /// and GetMeasurementResult reads it by these fixed positions, so the order must not
        /// change. Slot 2 is null and no pass/fail handler is given here; the ModAcc rows pass a
        /// handler, a pass/fail enum and m_TrueParameter in the fifth argument instead of
        /// m_FalseParameter.
        /// </summary>
        private void AddBluetoothAcpMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The label uses one-based numbers while the appendix keeps zero-based ones, e.g.
            // acquisition 0 and step 2 give GetCategoryString(1, 3, "Bt_Acp"), and the lookup
            // later adds one again.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Bt_Acp");
            // Each row gets its own appendix array, so one shared GetMeasurementResult handler can
            // serve every row and still tell them apart.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("TxRefIndex"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothACP, ListSequencerBtPowerResults.TxRefIndex, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("TxRefPower"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothACP, ListSequencerBtPowerResults.TxRefPower, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Same two rows as the ACP method, but keyed on the BluetoothIBEM bitmap bit, so the
        /// lookup returns the IBEM descriptor for this acquisition and step.
        /// </summary>
        private void AddBluetoothIbemMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The "Bt_Ibem" suffix keeps these rows in a separate category from the ACP rows even
            // though the row labels are identical.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Bt_Ibem");
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("TxRefIndex"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothIBEM, ListSequencerBtPowerResults.TxRefIndex, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("TxRefPower"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothIBEM, ListSequencerBtPowerResults.TxRefPower, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Adds four rows under Bt_Ibsp, all keyed on the BluetoothLPSP bitmap bit: the same
        /// reference index and power rows as ACP plus two EDR adjacent channel rows.
        /// </summary>
        private void AddBluetoothIbspMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Bt_Ibsp");
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("TxRefIndex"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothLPSP, ListSequencerBtPowerResults.TxRefIndex, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("TxRefPower"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothLPSP, ListSequencerBtPowerResults.TxRefPower, null, AcquisitionIndex, AnalysisStepIndex }));
            // The lower and upper EDR adjacent channel rows read different result enums from the
            // same descriptor.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRAdjChanLower"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothLPSP, ListSequencerBtPowerResults.EDRLowerAdjChannel, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRAdjChanUpper"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, new object[] { ListSequencerMeasBitMap.BluetoothLPSP, ListSequencerBtPowerResults.EDRUpperAdjChannel, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Adds the transmit analysis rows, all keyed on BluetoothEVM so they read from one
        /// descriptor. Unlike the power rows, each row has both a text handler and a
        /// GetPassFailResult handler, and slot 2 holds the matching pass/fail enum for that result.
        /// </summary>
        private void AddBluetoothModAccMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // bluetooth transmit measurement
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Bluetooth_Transmit_Analysis");
            // For the overall row, the same OverallPassFail enum fills both the result and the
            // pass/fail slot, since the verdict is itself the result.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Overall_Pass_Fail"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.OverallPassFail, ListSequencerBluetoothEVMResults.OverallPassFail, AcquisitionIndex, AnalysisStepIndex }));
            // Each of these rows pairs a value enum in slot 1 with its own _PF enum in slot 2;
            // keeping the pairs matched is what links a displayed value to its own verdict.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("AvgPowerRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.AveragePower, ListSequencerBluetoothEVMResults.AveragePower_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("PeakPowerRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.PeakPower, ListSequencerBluetoothEVMResults.PeakPower_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("DeltaF1AvgRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.DeltaF1Avg, ListSequencerBluetoothEVMResults.DeltaF1avg_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("DeltaF2MinRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.DeltaF2Min, ListSequencerBluetoothEVMResults.DeltaF2Min_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("ICFTCarrierFreqRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.CarrierFreqError, ListSequencerBluetoothEVMResults.CarrierFreqError_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("MaxDriftRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.MaxDrift, ListSequencerBluetoothEVMResults.MaxDrift_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("MaxDriftRateRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.MaxDriftRate, ListSequencerBluetoothEVMResults.MaxDriftRate_PF, AcquisitionIndex, AnalysisStepIndex }));

            // edr transmit analysis
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRRelativePowerRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.EDR_RelativePowerAvgAt99, ListSequencerBluetoothEVMResults.EDR_RelativePowerAvgAt99_PF, AcquisitionIndex, AnalysisStepIndex }));
            // The EDR rows go into the same category and descriptor as the basic rate rows above,
            // only their result enums differ.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRMaxRmsDEVMRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.EDR_MaxRmsDeltaEVM, ListSequencerBluetoothEVMResults.EDR_MaxRmsDeltaEVM_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRMaxPeakDEVMRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.EDR_MaxPeakDeltaEVM, ListSequencerBluetoothEVMResults.EDR_MaxPeakDeltaEVM_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRNinetyNinthPercentileDEVMRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.EDR_NinetyNinethPercentileDeltaEVM, ListSequencerBluetoothEVMResults.EDR_NinetyNinethPercentileDeltaEVM_PF, AcquisitionIndex, AnalysisStepIndex }));
            // The frequency offset is shown twice, once with and once without LO, as two separate
            // result enums.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRFreqOffsetWiRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.EDR_FrequencyOffsetWithLO, ListSequencerBluetoothEVMResults.EDR_FrequencyOffsetWithLO_PF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("EDRFreqOffsetWoRes"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, new object[] { ListSequencerMeasBitMap.BluetoothEVM, ListSequencerBluetoothEVMResults.EDR_FrequencyOffsetWithoutLO, ListSequencerBluetoothEVMResults.EDR_FrequencyOffsetWithoutLO_PF, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Maps each ListSequencerRadioStandard value to the text used in measurement categories,
        /// e.g. LTEFDD becomes "LTE-FDD" and CDMA1xEV becomes "1xEVDO".
        /// </summary>
        string GetRadioStandardString(ListSequencerRadioStandard RadioStd)
        {
            // The empty start value is never returned: every case overwrites it and the default
            // case throws.
            string radioStaString = "";
            // convert radio standard enum to string for the measurement category
            switch (RadioStd)
            {
                case ListSequencerRadioStandard.CDMA1xEV:
                    radioStaString = "1xEVDO";
                    break;
                case ListSequencerRadioStandard.CDMA2k:
                    radioStaString = "cdma2000";
                    break;
                case ListSequencerRadioStandard.EDGE:
                    radioStaString = "EDGE";
                    break;
                case ListSequencerRadioStandard.GSM:
                    radioStaString = "GSM";
                    break;
                case ListSequencerRadioStandard.LTEFDD:
                    radioStaString = "LTE-FDD";
                    break;
                case ListSequencerRadioStandard.LTETDD:
                    radioStaString = "LTE-TDD";
                    break;
                case ListSequencerRadioStandard.TDSCDMA:
                    radioStaString = "TD-SCDMA";
                    break;
                case ListSequencerRadioStandard.None:
                    radioStaString = "None";
                    break;
                case ListSequencerRadioStandard.WCDMA:
                    radioStaString = "WCDMA";
                    break;
                case ListSequencerRadioStandard.WLAN:
                    radioStaString = "WLAN";
                    break;
                case ListSequencerRadioStandard.Bluetooth:
                    radioStaString = "Bluetooth";
                    break;
                default:
                    // Any enum value without a case, including one added to the enum later, throws
                    // instead of yielding an empty label, so a new standard needs a case here.
                    throw new ArgumentOutOfRangeException("Unknown radio standard '" + RadioStd.ToString() + "'!");
            }
            return radioStaString;
        }

        /// <summary>
        /// Display-text handler shared by every row added in this file. Returns null when no
        /// matching descriptor exists for the acquisition and step, otherwise the descriptor's own
        /// formatted text.
        /// </summary>
        string GetMeasurementResult(MeasurementInfo info)
        {
            // Throws InvalidCastException if the row's Appendix is not an object array, and every
            // row added in this file passes one.
            object[] appendix = (object[])info.Appendix;
            int arrayLength   = appendix.Length;
            
            ListSequencerMeasBitMap MeasBitMap       = (ListSequencerMeasBitMap)(appendix[0]);
            // Slot 1 is unboxed as int; slot 2, the pass/fail enum, is not read here.
            int MeasDescriptorEnum                   = (int)(appendix[1]);
            int               AcquisitionIndex  = (int)(appendix[3]);
            int               AnalysisStepIndex = (int)(appendix[4]);

            object optionalParameter = null;
            // Every appendix built in this file has five elements, so for these rows the optional
            // parameter stays null.
            if (arrayLength > 5)
            {
                // optional index is defined (e.g. for obw which requires its occ bw percentage)
                optionalParameter = appendix[5];
            }

            string measurementResult = null;
            // The radio standard comes from m_AcqRadioStandard at the zero-based acquisition
            // index, while the descriptor lookup uses one-based numbers, e.g. acquisition 0 reads
            // m_AcqRadioStandard[0] and asks for acquisition 1.
            MeasurementDescriptorBase measDescriptor = m_Sequence.GetMeasurementAndVerifyRadioStandard(AcquisitionIndex + 1, AnalysisStepIndex + 1,
                                                                                                       MeasBitMap,
                                                                                                       (ListSequencerRadioStandard)((IDataObject)m_AcqRadioStandard[AcquisitionIndex]).Value);
            // A missing or non-matching descriptor leaves the result null rather than throwing.
            if (measDescriptor != null)
            {
                measurementResult = measDescriptor.GetFormattedMeasurementResult(MeasDescriptorEnum, optionalParameter);
            }
            
            return measurementResult;
        }

		/// <summary>
		/// Returns bluetooth measurement result as string.
		/// </summary>
		/// <param name="info">the measurement info</param>
		/// <returns>the results string</returns>
		string GetBtPowerMeasurementResult(MeasurementInfo info)
		{
			// Reads the same slots as GetMeasurementResult, plus an extra slot 6 described below.
			object[] appendix = (object[])info.Appendix;
			int arrayLength = appendix.Length;

			ListSequencerMeasBitMap MeasBitMap = (ListSequencerMeasBitMap)(appendix[0]);
			int MeasDescriptorEnum = (int)(appendix[1]);
			int AcquisitionIndex = (int)(appendix[3]);
			int AnalysisStepIndex = (int)(appendix[4]);

			object optionalParameter = null;
			// Slot 5 is read only when present, but slot 6 is read without a check, so any
			// appendix given to this handler needs at least seven elements.
			if (arrayLength > 5)
			{
				// optional index is defined (e.g. for obw which requires its occ bw percentage)
				optionalParameter = appendix[5];
			}

			// Slot 6 picks one element of the descriptor's float result array; an index past the
			// end of that array throws.
			int ResultArrayIndex	= (int)(appendix[6]);
			string measurementResult = null;
			float[] measResults = null;

			// Looks up the descriptor without verifying the radio standard; the as cast gives null
			// when the bitmap maps to a descriptor of another type, and the result then stays
			// null.
			BtACPMeasurementDescriptor measDescriptor = m_Sequence.GetMeasurement(AcquisitionIndex + 1, AnalysisStepIndex + 1,
																				  MeasBitMap) as BtACPMeasurementDescriptor;
			if (null != measDescriptor)
			{
				measResults = measDescriptor.GetMeasurementResultArray(MeasDescriptorEnum);
			}
			// The engineering formatter is needed for the A4 format item below, which the standard
			// numeric formats do not define.
			IFormatProvider formatProviderMagnitude = Agilent.TMFrameworkInternal.EngineeringFormatter.Default;
			if(null != measResults)
			{
				// A NaN element shows as "---"; any other value is passed to the formatter with a
				// dBm suffix.
				measurementResult = float.IsNaN(measResults[ResultArrayIndex])? "---": String.Format(formatProviderMagnitude, "{0:A4}dBm", measResults[ResultArrayIndex]);
			}

			// Null means either no ACP descriptor was found or it returned no array for this
			// result enum.
			return measurementResult;
		}
	}
}
