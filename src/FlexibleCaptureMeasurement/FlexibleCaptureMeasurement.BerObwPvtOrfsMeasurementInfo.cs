/*
 * Registers the result rows that this measurement shows for four kinds of analysis step: loopback
 * bit error rate, occupied bandwidth, power versus time and output RF spectrum (ORFS). Each method
 * builds a category string from the 1-based acquisition and analysis step numbers. It then passes
 * one entry per result through GetMeasurementInfo to m_SAMManager.AddMeasInfo. Every entry carries
 * a tag array, which is passed into GetMeasurementInfo together with GetMeasurementResult and, on
 * pass/fail rows, GetPassFailResult. The tag holds the measurement bitmap, the result id, a
 * pass/fail id or null, and the 0-based acquisition and step indices. Which ORFS offset rows
 * appear depends on the settings of the GSM mode's EORF measurement when the method runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;

using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;

using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;

using MapValue = System.Collections.DictionaryEntry;
using MeasToken = System.UInt64;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : BriroDor.Application.MeasurementBase,
        ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        #region auto-generated methods


        /// <summary>
        /// Adds three loopback BER rows for BER, tested bits and failed bits. It then adds at most
        /// one optional fourth row, chosen by the radio standard and a boolean setting read from
        /// DataDictionary. The category uses a fixed display name for each of the four listed
        /// standards.
        /// </summary>
        private void AddLoopbackBerMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex, ListSequencerRadioStandard RadioStd)
        {
            // Stays empty unless one of the four branches below matches, so any other standard
            // reaches GetCategoryString with an empty name.
            string Name = "";
            if (RadioStd == ListSequencerRadioStandard.WCDMA)
            {
                Name = "WCDMA";
            }
            else if (RadioStd == ListSequencerRadioStandard.GSM)
            {
                Name = "GSM";
            }
            else if (RadioStd == ListSequencerRadioStandard.EDGE)
            {
                Name = "EDGE";
            }
            else if (RadioStd == ListSequencerRadioStandard.TDSCDMA)
            {
                // The display name has a hyphen ("TD-SCDMA"), while the enum member TDSCDMA does
                // not.
                Name = "TD-SCDMA";
            }
            // Both indices are shifted by one for the category text, but the tag arrays below keep
            // the raw values. For example, acquisition 0 and step 2 are labelled 1 and 3 but
            // tagged 0 and 2.
            String Category = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, Name, "Loopback_BER");

            // This is a plain result row. It passes m_FalseParameter in the fifth argument, gives
            // no pass/fail handler and leaves the tag's third slot null. Pass/fail rows in the
            // other methods pass m_TrueParameter there and repeat the result id.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("BER"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.LoopbackBer, ListSequencerLoopbackBerResults.Ber,
                    null, AcquisitionIndex, AnalysisStepIndex }));
            // Same tag layout as the BER row; only the result id changes, to TestedBit.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Tested_Bits"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.LoopbackBer, ListSequencerLoopbackBerResults.TestedBit,
                    null, AcquisitionIndex, AnalysisStepIndex }));
            // Same tag layout again, tagged with FailedBit.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
            m_ResourceManager.GetString("Failed_Bits"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
            new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.LoopbackBer, ListSequencerLoopbackBerResults.FailedBit,
                    null, AcquisitionIndex, AnalysisStepIndex }));

            // The optional row depends on the standard. WCDMA and TD-SCDMA each show the CRC flag
            // and TFCI row under their own setting. Every other standard, including GSM, EDGE and
            // an unmatched one, falls to the matched pattern ID setting.
            if (RadioStd == ListSequencerRadioStandard.WCDMA)
            {
                // The setting is read when the rows are built, so it decides only whether this
                // call adds the row.
                if (DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Show TFCI and CRC Flag").Value)
                {
                    // WCDMA and TD-SCDMA use the same label key and the same TFCI result id; only
                    // the setting that enables them differs.
                    m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                    m_ResourceManager.GetString("CRC_Flag_and_TFCI"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                    new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                    new object[] {ListSequencerMeasBitMap.LoopbackBer, ListSequencerLoopbackBerResults.TFCI,
                    null, AcquisitionIndex, AnalysisStepIndex }));
                }
            }
            else if (RadioStd == ListSequencerRadioStandard.TDSCDMA)
            {
                if (DataDictionary.SafeGet<IBooleanParameter>("Tdscdma LBer Show TFCI and CRC Flag").Value)
                {

                    m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                    m_ResourceManager.GetString("CRC_Flag_and_TFCI"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                    new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                    new object[] {ListSequencerMeasBitMap.LoopbackBer, ListSequencerLoopbackBerResults.TFCI,
                    null, AcquisitionIndex, AnalysisStepIndex }));
                }
            }
            else
            {
                // One shared setting covers every standard that reaches this branch.
                if (DataDictionary.SafeGet<IBooleanParameter>("LBer Show Matched Pattern ID").Value)
                {
                    // Adds the row tagged with MatchingPatternId, with the same null pass/fail
                    // slot as the other BER rows.
                    m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                        m_ResourceManager.GetString("Matching_ParternID"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                        new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                        new object[] {ListSequencerMeasBitMap.LoopbackBer, ListSequencerLoopbackBerResults.MatchingPatternId,
                    null, AcquisitionIndex, AnalysisStepIndex }));
                }
            }
        }

        /// <summary>
        /// Adds four OBW rows, starting with overall pass/fail. Unlike the BER method, the
        /// standard's text comes from GetRadioStandardString, so any standard value gets whatever
        /// name that method returns.
        /// </summary>
        private void AddObwMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex, ListSequencerRadioStandard RadioStd)
        {
            String RadioStdString = GetRadioStandardString(RadioStd);
            // The indices are shifted by one here too; the tags below keep them 0-based.
            String Category = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, RadioStdString, "Occupied_Bw");

            // This is the only row here with a GetPassFailResult handler and m_TrueParameter in
            // the fifth argument. Its tag repeats ObwPassFail in both the result and pass/fail
            // slots.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Overall_Pass_Fail"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null,
                new object[] { ListSequencerMeasBitMap.Obw,
                    ListSequencerObwResults.ObwPassFail, ListSequencerObwResults.ObwPassFail, AcquisitionIndex, AnalysisStepIndex }));
            // Occupied bandwidth row, a plain result row with a null pass/fail slot.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Occupied_Bw"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] { ListSequencerMeasBitMap.Obw,
                    ListSequencerObwResults.ObwOccupiedBw, null, AcquisitionIndex, AnalysisStepIndex }));
            // Transmit frequency error row, with the same layout as the row above.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Transmit_Freq_Error"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] { ListSequencerMeasBitMap.Obw,
                    ListSequencerObwResults.ObwTransmitFreqError, null, AcquisitionIndex, AnalysisStepIndex }));
            // The X dB bandwidth row comes last; its result id is ObwXdBBwith.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("X_dB_Bandwith"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] { ListSequencerMeasBitMap.Obw,
                    ListSequencerObwResults.ObwXdBBwith, null, AcquisitionIndex, AnalysisStepIndex }));

        }

        /// <summary>
        /// Adds fourteen power-versus-time rows: overall pass/fail, then thirteen plain result
        /// rows. The category call passes no radio standard text, so the standard does not affect
        /// these rows.
        /// </summary>
        private void AddPvtMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            int uniqueAcqIndex = AcquisitionIndex + 1;
            int uniqueAnaIndex = AnalysisStepIndex + 1;

            // The shift to 1-based numbers is written inline here, as in the other methods.
            String Category = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1,
                "Power_v_Time");

            // This pass/fail row follows the OBW pattern: GetPassFailResult handler,
            // m_TrueParameter in the fifth argument, and PvtPassFail repeated in the tag.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Overall_Pass_Fail"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null,
                new object[] { ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.PvtPassFail, ListSequencerPvtResults.PvtPassFail, AcquisitionIndex, AnalysisStepIndex }));
            // Every row after the first passes null for both the pass/fail handler and the
            // pass/fail tag slot.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Single_Burst_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] { ListSequencerMeasBitMap.Pvt,
                        ListSequencerPvtResults.BurstPower, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Average_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.AvgPower, null, AcquisitionIndex, AnalysisStepIndex }));
            // Start and stop data points are two separate rows with their own result ids.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Start_Data_Point"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.StartDataPoints, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Stop_Data_Point"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.StopDataPoints, null, AcquisitionIndex, AnalysisStepIndex }));
            // The T0 label is tagged with TZeroIndex.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("T0"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.TZeroIndex, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Burst_Width"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.BurstWidth, null, AcquisitionIndex, AnalysisStepIndex }));
            // The max point, min point, burst search threshold and first error point rows use the
            // result ids ending in Avg.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Max_Point"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.MaxPointAvg, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Min_Point"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.MinPointAvg, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Burst_Search_Thresh"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.BurstSearchThreshAvg, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("First_Error_Point"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.FirstBitErrorPointAvg, null, AcquisitionIndex, AnalysisStepIndex }));
            // Detected TSC and detected modulation scheme go through the same text handler as the
            // numeric rows.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Detected_TSC"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.DetectedTSC, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Detected_Mod_Scheme"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.DetectedModScheme, null, AcquisitionIndex, AnalysisStepIndex }));
            // The last row of the step is tagged CarrierPower.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category,
                m_ResourceManager.GetString("Estimated_Carrier_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                new object[] {ListSequencerMeasBitMap.Pvt,
                    ListSequencerPvtResults.CarrierPower, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Always adds the ORFS overall pass/fail and power control level rows. When m_GsmMode is
        /// available, it also adds a reference row plus six rows per enabled offset, for the
        /// modulation part, the switching part or both, according to the EORF measurement type.
        /// Reference and offset labels are built from formatted frequencies, not resource strings.
        /// </summary>
        private void AddOrfsMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The category has no radio standard part, as in the power-versus-time method.
            String Category = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1,
                "ORFS");

            // Unlike the other methods, every ORFS row fills the tag's third slot, not just the
            // pass/fail row. Only this first row gets a pass/fail handler.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, m_ResourceManager.GetString("Overall_Pass_Fail"),
                m_TrueParameter, m_TrueParameter, m_TrueParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult),
                new UpdateDisplayPassFailHandler(GetPassFailResult), null,
                new object[] { ListSequencerMeasBitMap.Orfs,
                    ListSequencerOrfsResults.OrfsPassFail, ListSequencerOrfsResults.OrfsPassFail,
                    AcquisitionIndex, AnalysisStepIndex }));

            // The power control level row repeats its result id in the third slot but passes no
            // pass/fail handler.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, m_ResourceManager.GetString("Power_Control_Level"),
                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                new UpdateDisplayTextHandler(GetMeasurementResult),
                null, null,
                new object[] { ListSequencerMeasBitMap.Orfs,
                    ListSequencerOrfsResults.OrfsPowerControlLevel, ListSequencerOrfsResults.OrfsPowerControlLevel,
                    AcquisitionIndex, AnalysisStepIndex }));

            // When the GSM mode is not available, only the two rows above are added.
            if (m_GsmMode.Available)
            {
                // All seven settings come from the EORF measurement's own data dictionary, so the
                // rows follow that measurement's setup at the moment this runs.
                DataDictionary localEorfDD = m_GsmMode.GetMeas("EORF").DataDictionary;
                // MeasType decides which of the two blocks below run. The Mod lists feed the first
                // block and the Trans lists the second.
                IEnumParameter MeasType = (IEnumParameter)DDUtil.NullCheck(localEorfDD, "MeasType");
                // The three Mod lists are indexed in parallel: element 0 is the reference and
                // elements 1 and up are offsets. The loop bound comes from CustomModFreqList, so
                // the state and RBW lists must be at least as long.
                IListParameter CustomModFreqList = (IListParameter)DDUtil.NullCheck(localEorfDD, "CustomModFreqList");
                IListParameter CustomModStateList = (IListParameter)DDUtil.NullCheck(localEorfDD, "CustomModStateList");
                IListParameter CustomModResBwList = (IListParameter)DDUtil.NullCheck(localEorfDD, "CustomModResBwList");

                // The Trans lists follow the same layout, with the switching loop bound taken from
                // CustomTransFreqList.
                IListParameter CustomTransFreqList = (IListParameter)DDUtil.NullCheck(localEorfDD, "CustomTransFreqList");
                IListParameter CustomTransStateList = (IListParameter)DDUtil.NullCheck(localEorfDD, "CustomTransStateList");
                IListParameter CustomTransResBwList = (IListParameter)DDUtil.NullCheck(localEorfDD, "CustomTransResBwList");

                // Both matches this check and the switching check below, so with Both the
                // modulation rows are added before the switching rows.
                if (((MAC.Orfs.MeasType)MeasType.Value == MAC.Orfs.MeasType.ModOnly) || ((MAC.Orfs.MeasType)MeasType.Value == MAC.Orfs.MeasType.Both))
                {
                    // Due to some reason, the values from the IListParameter like CustomModFreqList.Value[0] is not giving the
                    // same value for the Reference case. It is just giving 1 and not the actual overall value because we are
                    // not appending the actual value to FlexibleCaptureMeasurement_CustomDataView.xml in "ResultAssignment" 
                    // Therefore, using the FormatFrequency function to make sure we are getting the  correct value of the parameters.
                    string CustomModRefRbw = FlexCapCommonFunctions.FormatFrequency((double)CustomModResBwList.Value[0], 3);
                    // The reference label shows only the RBW from element 0, with no frequency.
                    // Note the space after "RBW:" here, which the offset labels lack.
                    m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, Ref, RBW: " + CustomModRefRbw,
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs,
                                                    ListSequencerOrfsResults.OrfsModRef, ListSequencerOrfsResults.OrfsModRef,
                                                    AcquisitionIndex, AnalysisStepIndex }));

                    // Starts at 1 because index 0 is the reference; each later index is one
                    // offset.
                    for (int j = 1; j < CustomModFreqList.Value.Length; j++)
                    {
                        // The offset value is formatted once and reused with "-" and "+" prefixes
                        // in the six labels below.
                        string CustomModExtFreq = FlexCapCommonFunctions.FormatFrequency((double)CustomModFreqList.Value[j], 3);
                        // Using both the if conditions in the below to match with the Windowshield. When any one or both the offsets are Off, "N/A"(GetResult) values are displayed.
                        // To achieve this, we make the Measurement IDs to be positional. So, we can access the results from Switching, Modulating arrays accordingly.
                        string CustomModResBw = FlexCapCommonFunctions.FormatFrequency((double)CustomModResBwList.Value[j], 3);
                        // An offset gets rows only if its state is true and its frequency is
                        // nonzero. Its id block depends on j alone. For example, with B the value
                        // of OrfsModExt1Neg_Rel, j = 1 uses B to B+5 and j = 3 uses B+12 to B+17,
                        // even when j = 2 is off.
                        if ((bool)CustomModStateList.Value[j] && (double)CustomModFreqList.Value[j] != 0.0)
                        {
                            // Calculation for the negative spot freqeuncies
                            int neg_Meas_Id = (j - 1) * 6 + (int)ListSequencerOrfsResults.OrfsModExt1Neg_Rel;
                            // Rows go in a fixed order: negative Rel, Abs, Delta, then positive
                            // Rel, Abs, Delta, as ids base to base+5. The enum must list each
                            // offset's six results next to each other in that order. Unlike the
                            // fixed rows, these tags hold a plain int rather than a
                            // ListSequencerOrfsResults value.
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, -" + CustomModExtFreq + ", RBW:" + CustomModResBw + ", Rel",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, neg_Meas_Id, neg_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // Moves to the next result of the same offset; the negative side ends
                            // at base+2 with the Delta row.
                            neg_Meas_Id = neg_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, -" + CustomModExtFreq + ", RBW:" + CustomModResBw + ", Abs",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, neg_Meas_Id, neg_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // The third step of the negative side, giving base+2 for Delta.
                            neg_Meas_Id = neg_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, -" + CustomModExtFreq + ", RBW:" + CustomModResBw + ", Delta",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, neg_Meas_Id, neg_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));

                            //  Calculation for the positive spot freqeuncies
                            int pos_Meas_Id = neg_Meas_Id + 1;
                            // The positive side continues from base+3 and reaches base+5 at its
                            // Delta row, so the next offset's block starts at base+6 without
                            // overlap.
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, +" + CustomModExtFreq + ", RBW:" + CustomModResBw + ", Rel",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, pos_Meas_Id, pos_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // base+4, the positive Abs row.
                            pos_Meas_Id = pos_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, +" + CustomModExtFreq + ", RBW:" + CustomModResBw + ", Abs",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, pos_Meas_Id, pos_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // base+5, the last id of this offset's block.
                            pos_Meas_Id = pos_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Mod, +" + CustomModExtFreq + ", RBW:" + CustomModResBw + ", Delta",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, pos_Meas_Id, pos_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                        }
                    }
                }

                // The switching block mirrors the modulation block but uses the Trans lists and
                // the OrfsSwitchingExt1Neg_Rel base. Its ids are numbered apart from the
                // modulation ids.
                if (((MAC.Orfs.MeasType)MeasType.Value == MAC.Orfs.MeasType.SwitchingOnly) || ((MAC.Orfs.MeasType)MeasType.Value == MAC.Orfs.MeasType.Both))
                {
                    // The switching reference RBW comes from element 0 of the transition RBW list.
                    string CustomSwitchRefRbw = FlexCapCommonFunctions.FormatFrequency((double)CustomTransResBwList.Value[0], 3);
                    // The reference row is tagged OrfsSwitchingRef in both the result and
                    // pass/fail slots.
                    m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, Ref, RBW: " + CustomSwitchRefRbw,
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs,
                                                    ListSequencerOrfsResults.OrfsSwitchingRef, ListSequencerOrfsResults.OrfsSwitchingRef,
                                                    AcquisitionIndex, AnalysisStepIndex }));

                    // Starts at 1 for the same reason as the modulation loop: index 0 is the
                    // switching reference.
                    for (int i = 1; i < CustomTransFreqList.Value.Length; i++)
                    {
                        string CustomSwitchExtFreq = FlexCapCommonFunctions.FormatFrequency((double)CustomTransFreqList.Value[i], 3);
                        // Both strings are built before the enabled check, so every index up to
                        // the end of the frequency list is read from both lists, even for disabled
                        // offsets.
                        string CustomSwitchResBw = FlexCapCommonFunctions.FormatFrequency((double)CustomTransResBwList.Value[i], 3);

                        // The same positional rule applies: i = 2 always maps to B+6 to B+11,
                        // where B is the value of OrfsSwitchingExt1Neg_Rel.
                        if ((bool)CustomTransStateList.Value[i] && (double)CustomTransFreqList.Value[i] != 0.0)
                        {
                            // Calculation for the negative spot freqeuncies
                            int neg_Meas_Id = (i - 1) * 6 + (int)ListSequencerOrfsResults.OrfsSwitchingExt1Neg_Rel;
                            // Labels start with "Swt" where the modulation rows use "Mod";
                            // otherwise the format is the same.
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, -" + CustomSwitchExtFreq + ", RBW:" + CustomSwitchResBw + ", Rel",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, neg_Meas_Id, neg_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // The next switching result for the same negative offset.
                            neg_Meas_Id = neg_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, -" + CustomSwitchExtFreq + ", RBW:" + CustomSwitchResBw + ", Abs",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, neg_Meas_Id, neg_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // base+2, the last negative switching row.
                            neg_Meas_Id = neg_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, -" + CustomSwitchExtFreq + ", RBW:" + CustomSwitchResBw + ", Delta",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, neg_Meas_Id, neg_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));

                            //  Calculation for the positive spot freqeuncies
                            int pos_Meas_Id = neg_Meas_Id + 1;
                            // The positive switching rows use base+3 to base+5, in the same Rel,
                            // Abs, Delta order.
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, +" + CustomSwitchExtFreq + ", RBW:" + CustomSwitchResBw + ", Rel",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, pos_Meas_Id, pos_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // base+4, the positive Abs row.
                            pos_Meas_Id = pos_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, +" + CustomSwitchExtFreq + ", RBW:" + CustomSwitchResBw + ", Abs",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, pos_Meas_Id, pos_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                            // base+5, completing the six ids reserved for index i.
                            pos_Meas_Id = pos_Meas_Id + 1;
                            m_SAMManager.AddMeasInfo(GetMeasurementInfo(Category, "Swt, +" + CustomSwitchExtFreq + ", RBW:" + CustomSwitchResBw + ", Delta",
                                                m_TrueParameter, m_TrueParameter, m_FalseParameter, null,
                                                new UpdateDisplayTextHandler(GetMeasurementResult), null, null,
                                                new object[] { ListSequencerMeasBitMap.Orfs, pos_Meas_Id, pos_Meas_Id,
                                                    AcquisitionIndex, AnalysisStepIndex }));
                        }
                    }
                }
            }
        }


        #endregion
    }
}
