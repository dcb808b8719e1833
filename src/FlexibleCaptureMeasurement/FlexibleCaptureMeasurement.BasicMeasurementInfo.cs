/*
 * Builds the rows of the measurement summary table for this flexible capture measurement. Each Add
 * method takes a zero-based acquisition index and analysis step index. It turns them into a
 * category heading with GetCategoryString, creates one or more rows with GetMeasurementInfo, and
 * registers each row with m_SAMManager.AddMeasInfo. Every row uses the shared m_TrueParameter and
 * m_FalseParameter instances as its enable flags and m_ResourceManager for localized text. Each
 * row's appendix is an object array in a fixed layout: bit map entry, result id, pass/fail result
 * id or null, acquisition index, analysis step index. m_ExistingFreqPerAcqResult decides whether
 * the heading includes a frequency.
 */
using System.Text;
using System.Resources;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.MAC;
using Agilent.Physics;
using Keysight.SA.Data;
using Keysight.SA.Graph;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Wraps one summary-table row. Every row shares m_PassFailResultParamter as its pass/fail
        /// result data, and the enable flags come from the caller. Null handlers, keys or appendix
        /// leave the MeasurementInfo properties unassigned instead of being written as null.
        /// </summary>
        MeasurementInfo GetMeasurementInfo(string categoryName, string itemName, IBooleanParameter catEnable, IBooleanParameter itemEnable, IBooleanParameter passFailEnable, UpdateDisplayTextHandler measNameDelegate, UpdateDisplayTextHandler resultDelegate, UpdateDisplayPassFailHandler passFailDelegate, string[] refreshKeys, object appendix)
        {
            // The category text becomes the row's heading and itemName its label. Rows that pass
            // the same category string are grouped under one heading.
            MeasurementInfo measurementInfo = new MeasurementInfo(categoryName, itemName);
            measurementInfo.CategoryEnableData = catEnable;
            measurementInfo.MeasEnableData = itemEnable;
            measurementInfo.PassFailEnableData = passFailEnable;
            measurementInfo.PassFailResultData = m_PassFailResultParamter;
            if (measNameDelegate != null)
            {
                measurementInfo.UpdateMeasNameHandler = measNameDelegate;
            }
            if (resultDelegate != null)
            {
                measurementInfo.UpdateResultHandler = resultDelegate;
            }
            if (passFailDelegate != null)
            {
                measurementInfo.UpdatePassFailHandler = passFailDelegate;
            }
            if (appendix != null)
            {
                measurementInfo.Appendix = appendix;
            }
            if (refreshKeys != null)
            {
                measurementInfo.RefreshSummaryDisplayKeys = refreshKeys;
            }
            return measurementInfo;
        }

        /// <summary>
        /// Every Add method in this file calls this overload, so every category built here has an
        /// empty radioStd field and a name that starts with a space.
        /// </summary>
        private string GetCategoryString(int acqNumber, int analysisStepNumber, string resIdString)
        {
            return GetCategoryString(acqNumber, analysisStepNumber, "", resIdString);
        }

        /// <summary>
        /// Builds the summary-table category text. Commas separate the fields, so the text reads
        /// acquisition, step, then the standard prefix and the localized measurement name, for
        /// example "2,1, Transmit Power". With the three-argument overload, radioStd is empty, so
        /// the name keeps a leading space.
        /// </summary>
        private string GetCategoryString(int acqNumber, int analysisStepNumber, string radioStd, string resIdString)
        {
            // Both branches assign category, so the null start value is never returned.
            string category = null;
            // When the per-acquisition frequency result flag is set, the category carries only the
            // acquisition number. Otherwise the acquisition's frequency is added in parentheses
            // after the number.
            if (m_ExistingFreqPerAcqResult)
            {
                // Trace with acqNumber 2, analysisStepNumber 1 and resource text "Transmit Power":
                // "2" + "," + "1" + "," + "" + " " + "Transmit Power" gives "2,1, Transmit Power".
                category = acqNumber.ToString() + "," + analysisStepNumber.ToString() + "," + radioStd + " " + m_ResourceManager.GetString(resIdString);
            }
            else
            {
                // FormatFrequency takes a zero-based index, while acqNumber arrives one-based from
                // the callers (AcquisitionIndex + 1). The subtraction undoes that offset, so
                // acquisition 1 reads entry 0.
                string frequency = FlexCapCommonFunctions.FormatFrequency(acqNumber - 1, 5);
                // Only the first comma-separated field changes here: it becomes the acquisition
                // number followed by the frequency text in parentheses, for example "2
                // (<frequency>),1, Transmit Power". The step and name fields stay the same as in
                // the other branch.
                category = acqNumber.ToString() + " (" + frequency + ")," + analysisStepNumber.ToString() + "," + radioStd + " " + m_ResourceManager.GetString(resIdString);
            }
            return category;
        }

        /// <summary>
        /// Adds one Transmit Power row. AcquisitionIndex and AnalysisStepIndex are zero-based here
        /// and in every other Add method in this file.
        /// </summary>
        private void AddBasicTransmitPowerMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The +1 turns the zero-based indices into the one-based numbers shown in the heading.
            // With AcquisitionIndex 0 and AnalysisStepIndex 2 the heading starts "1,3,". When the
            // frequency is shown, GetCategoryString subtracts one again, so FormatFrequency
            // receives 0.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Basic_Transmit_Power");
            // Pass/fail is shown for transmit power if either the upper or the lower limit is
            // enabled. The shared m_TrueParameter or m_FalseParameter instance is chosen so the
            // reference comparisons below can test which one was picked.
            IBooleanParameter passFailEnable = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Upper Limit State")).Value || ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Lower Limit State")).Value ? m_TrueParameter : m_FalseParameter;
            // Appendix layout, used the same way by every row in this file: bit map entry, result
            // id, pass/fail result id, then the zero-based acquisition and step indices (not the
            // one-based numbers in the heading). The pass/fail slot and the pass/fail handler are
            // tied to the same test. Both are set only when passFailEnable is m_TrueParameter, so
            // a row never has a handler without a pass count id.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Transmit_Power"),
                    m_TrueParameter,
                    m_TrueParameter,
                    passFailEnable,
                    null,
                    GetMeasurementResult,
                    passFailEnable == m_TrueParameter ? new UpdateDisplayPassFailHandler(GetPassFailResult) : null,
                    null,
                    new object[] { ListSequencerMeasBitMap.BasicTxPower, ListSequencerBasicTxPowerResults.BasicAvgPowerResult, passFailEnable == m_TrueParameter ? (object)ListSequencerBasicTxPowerResults.BasicTxPowerTotalPassCount : null, AcquisitionIndex, AnalysisStepIndex }));
            // The row is already registered with m_SAMManager at this point, so the explicit
            // return adds no behaviour.
            return;
        }

        /// <summary>
        /// Adds two rows under one heading: frequency error, whose pass/fail depends on its limit
        /// state, and phase error, which never has pass/fail.
        /// </summary>
        private void AddBasicPhaseFreqErrorMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // Each call builds one heading, and both rows below reuse it. The frequency error row
            // is added first, so it comes first under the heading.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Basic_Phase_and_Frequency_Error");
            // Only the frequency error row can show pass/fail, and only when its limit state is
            // enabled. The phase error row below always has pass/fail off.
            IBooleanParameter passFailEnable = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Basic Freq Error Limit State")).Value ? m_TrueParameter : m_FalseParameter;
            // The frequency error row's result slot holds BasicAvgFrequencyErrorResult. Its
            // pass/fail slot holds BasicFrequencyErrorAvgPassCount only when the limit state chose
            // m_TrueParameter; otherwise the slot is null and no pass/fail handler is attached.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Frequency_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    passFailEnable,
                    null,
                    GetMeasurementResult,
                    passFailEnable == m_TrueParameter ? new UpdateDisplayPassFailHandler(GetPassFailResult) : null,
                    null,
                    new object[] { ListSequencerMeasBitMap.BasicPhaseFreq, ListSequencerBasicPhaseFreqResults.BasicAvgFrequencyErrorResult,
                    passFailEnable == m_TrueParameter ? (object)ListSequencerBasicPhaseFreqResults.BasicFrequencyErrorAvgPassCount : null, 
                    AcquisitionIndex, AnalysisStepIndex }));
            // The phase error row shares the category with frequency error, so both sit under the
            // same heading.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Phase_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.BasicPhaseFreq, ListSequencerBasicPhaseFreqResults.BasicAvgPhaseErrorResult, 
                        null, 
                        AcquisitionIndex, AnalysisStepIndex }));
            // Both rows are registered by now. The return ends the method early but does nothing
            // more.
            return;
        }

        /// <summary>
        /// Adds a single Discrete PAvT row with pass/fail off, so its pass/fail slot and pass/fail
        /// handler are both null.
        /// </summary>
        private void AddBasicDiscretePAvTMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The same resource key "Basic_Discrete_PAvT" supplies both the heading name here and
            // the row label below.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Basic_Discrete_PAvT");
            // The result id in the appendix is BasicPowerVsTimeArray, an array result rather than
            // a single value. The appendix keeps the same five-slot layout as every other row.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Basic_Discrete_PAvT"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.BasicDiscretePAvT, ListSequencerBasicDiscretePAvTResults.BasicPowerVsTimeArray, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Adds a placeholder row for a step that has no measurement. It has no result handler and
        /// no appendix, so nothing is looked up for it.
        /// </summary>
        private void AddNullMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // Uses the same heading format as a real measurement, so the empty step still takes
            // its place in the table.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Null_Measurement");
            // The label "None" is a literal rather than a resource string, so it is not localized.
            // Because the result handler and appendix are null, GetMeasurementInfo leaves those
            // properties unassigned.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    "None",
                    /*catEnable*/ m_TrueParameter,
                    /*itemEnable*/ m_TrueParameter,
                    /*passFailEnable*/ m_FalseParameter,
                    /*measNameDelegate*/ null,
                    null,
                    null,
                    null,
                    null));

        }

        /// <summary>
        /// The leading ", , " fills the acquisition and step fields with blanks. This keeps the
        /// same comma-separated layout as GetCategoryString.
        /// </summary>
        private void AddDisabledResultInfo()
        {
            // The heading text is a fixed English string that does not go through
            // m_ResourceManager, and it takes no acquisition or step arguments.
            string categoryString = ", , Measurement result display is disabled";
            // Adds a single row with an empty label and no handlers, keys or appendix, so nothing
            // on the row updates after it is added.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, "", m_TrueParameter, m_TrueParameter, m_FalseParameter, null, null, null, null, null));

        }

        /// <summary>
        /// Adds a single row for the IQ data step. Pass/fail is off.
        /// </summary>
        private void AddBasicIqDataMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Basic_IQ_Data");
            // The result slot holds RawIqDataArray, and the pass/fail slot is null because no
            // pass/fail handler is attached.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Basic_IQ_Data"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.BasicIQData, ListSequencerBasicIQDataResults.RawIqDataArray, null, AcquisitionIndex, AnalysisStepIndex }));

        }

        /// <summary>
        /// Each AddMeasInfo call adds one row under the same QPSK EVM category. The rows appear in
        /// the order they are added.
        /// </summary>
        private void AddQPSKEVMMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // Unlike the Basic rows, the QPSK rows do not read any limit state from
            // DataDictionary. Each row always gets m_TrueParameter or m_FalseParameter for
            // pass/fail, decided right here in the code.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "QPSK_EVM");
            // The Overall row puts OverallResult in both the result slot and the pass/fail slot,
            // so the value it shows and the value it is judged by come from the same result.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Overall_Pass_Fail"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.OverallResult, ListSequencerQpskEvmResults.OverallResult, AcquisitionIndex, AnalysisStepIndex }));
            // The displayed value comes from RmsEvm, but the pass/fail slot holds the different id
            // AvgRmsEvm. Keep both ids when editing this row.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Avg_RMS_EVM"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.RmsEvm, ListSequencerQpskEvmResults.AvgRmsEvm, AcquisitionIndex, AnalysisStepIndex }));
            // This and the following Max, Peak, magnitude and phase rows are display-only. They
            // pair m_FalseParameter with a null pass/fail handler and a null pass/fail slot.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Max_RMS_EVM"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.MaxRmsEvm, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Avg_Peak_EVM"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.PeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Max_Peak_EVM"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.MaxPeakEvm, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Avg_Mag_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.MagnitudeError, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Max_Mag_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.MaxMagError, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Avg_Phase_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.PhaseError, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Max_Phase_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.MaxPhaseError, null, AcquisitionIndex, AnalysisStepIndex }));
            // Avg Freq Error is the third and last QPSK row with pass/fail. It shows FreqError and
            // is judged by AvgFreqError.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Avg_Freq_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.FreqError, ListSequencerQpskEvmResults.AvgFreqError, AcquisitionIndex, AnalysisStepIndex }));
            // Max Freq Error is display-only: it has no pass/fail handler and a null pass/fail
            // slot.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_Max_Freq_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.MaxFreqError, null, AcquisitionIndex, AnalysisStepIndex }));
            // IQ Offset is the final row under the QPSK heading and is display-only.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("QPSK_EVM_IQ_Offset"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Qpsk, ListSequencerQpskEvmResults.IqOffset, null, AcquisitionIndex, AnalysisStepIndex }));

        }

        /// <summary>
        /// Adds the CDMA2000 modulation accuracy rows under one category. Overall, RMS EVM, peak
        /// EVM, Rho and peak CDE carry pass/fail using their total pass count results. All the
        /// other rows are plain values.
        /// </summary>
        private void AddCdma2kModAccMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // One heading per acquisition and step is shared by all eleven CDMA2000 rows below.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "C2K_Mod_Acc");
            // As in the QPSK Overall row, OverallResult fills both the result slot and the
            // pass/fail slot.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Overall_Pass_Fail"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.OverallResult, ListSequencerC2KModAccResults.OverallResult, AcquisitionIndex, AnalysisStepIndex }));
            // For this row and the other CDMA2000 rows with pass/fail, the pass/fail slot holds a
            // TotalPassCount id that matches the result shown. Here RmsEvm is paired with
            // RmsEvmTotalPassCount.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_RMS_EVM"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.RmsEvm, ListSequencerC2KModAccResults.RmsEvmTotalPassCount, AcquisitionIndex, AnalysisStepIndex }));
            // Peak EVM is paired with PeakEvmTotalPassCount in the same way.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Peak_EVM"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.PeakEvm, ListSequencerC2KModAccResults.PeakEvmTotalPassCount, AcquisitionIndex, AnalysisStepIndex }));
            // The magnitude error, phase error, IQ offset and frequency error rows that follow are
            // display-only, each with m_FalseParameter and a null pass/fail slot.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Mag_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.MagnitudeError, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Phase_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.PhaseError, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_IQ_Offset"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.IqOffset, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Freq_Error"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.FreqError, null, AcquisitionIndex, AnalysisStepIndex }));
            // Rho carries pass/fail using RhoTotalPassCount.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Rho"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.Rho, ListSequencerC2KModAccResults.RhoTotalPassCount, AcquisitionIndex, AnalysisStepIndex }));
            // Peak CDE is the last CDMA2000 row with pass/fail, paired with PkCdeTotalPassCount.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Pk_CDE"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_TrueParameter,
                    null,
                    GetMeasurementResult,
                    GetPassFailResult,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.PkCde, ListSequencerC2KModAccResults.PkCdeTotalPassCount, AcquisitionIndex, AnalysisStepIndex }));
            // The channel number row has no pass/fail of its own, even though the Peak CDE row
            // above it does.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Pk_CDE_Chan_Num"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.PkCdeChanNum, null, AcquisitionIndex, AnalysisStepIndex }));
            // The Active Chan label is backed by the ActiveCde result id. It is display-only.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Active_Chan"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.ActiveCde, null, AcquisitionIndex, AnalysisStepIndex }));
            // The last row reads AvgChanTimeOffset and is display-only. Like every other row, it
            // carries the zero-based indices in the appendix.
            m_SAMManager.AddMeasInfo(
                GetMeasurementInfo(
                    categoryString,
                    m_ResourceManager.GetString("Mod_Acc_Time_Offset"),
                    m_TrueParameter,
                    m_TrueParameter,
                    m_FalseParameter,
                    null,
                    GetMeasurementResult,
                    null,
                    null,
                    new object[] { ListSequencerMeasBitMap.Cdma2kModAcc, ListSequencerC2KModAccResults.AvgChanTimeOffset, null, AcquisitionIndex, AnalysisStepIndex }));
        }
    }
}
