/*
 * Copies named measurement results and settings from the shared parameter dictionary m_data into
 * typed fields, then reserves the working trace buffers used when results are computed.
 * BindResultData looks up each parameter by its exact string key, and PrepareResources reserves
 * float segments of m_MaxTracePoints from m_ArrayManagerFloat, then resets the per-burst and
 * per-region arrays to empty before calling ClearResults. Both methods branch on m_MeasMode. GSM
 * and ED share one set of extra fields and buffers, and WiMAXOFDMA has another. Fields belonging
 * to a mode that is not active are left untouched, so m_MeasMode must already hold the intended
 * mode when either method runs.
 */
using System;
using System.Linq;

using BriroDor.Utils;
using BriroDor.Dsp;
using Keysight.SA.Data;
using BriroDor.Types;

using Agilent.TMFrameworkInternal;
using Keysight.Dca.Hooks;
using Keysight.Ccl.Api.UI.Scpi;


namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// describes a class that can calculate the results
    /// </summary>
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Fills the result and setting fields in three ways: DicUtil.SafeBind with an expected
        /// type followed by an as-cast, the generic m_data.SafeGet&lt;T&gt;, and in the WiMAX
        /// branch the plain indexer with an as-cast. With an as-cast, a stored object of a
        /// different type gives null rather than an exception, so the type named here must match
        /// what the dictionary holds under that key.
        /// </summary>
        private void BindResultData()
        {
            // PVT results
            m_NumOfRegionsInTrace = DicUtil.SafeBind(m_data, "PVT_NumOfRegionsInTrace", typeof(IIntParameter)) as IIntParameter;
            // First-burst start and stop points and the first error point are bound as int
            // parameters, while burst width and error time are time parameters; keep each key
            // paired with its own parameter type.
            m_1stBurstStartPoint = DicUtil.SafeBind(m_data, "PVT_FirstBurstStartPoint", typeof(IIntParameter)) as IIntParameter;
            m_1stBurstStopPoint = DicUtil.SafeBind(m_data, "PVT_FirstBurstStopPoint", typeof(IIntParameter)) as IIntParameter;
            m_1stBurstWidthTime = DicUtil.SafeBind(m_data, "PVT_FirstBurstWidthTime", typeof(ITimeParameter)) as ITimeParameter;
            m_1stBurstThresholdLvl = DicUtil.SafeBind(m_data, "PVT_FirstBurstThresholdLvl", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_1stErrorPoint = DicUtil.SafeBind(m_data, "PVT_FirstErrorPoint", typeof(IIntParameter)) as IIntParameter;
            m_1stErrorTime = DicUtil.SafeBind(m_data, "PVT_FirstErrorTime", typeof(ITimeParameter)) as ITimeParameter;

            // Trace data is read as float lists, unlike the WiMAX summary traces below, which are
            // double lists; changing the element type here must match what is stored under the
            // key.
            m_RawIQDataTrace = m_data.SafeGet<SAListParameter<float>>("PVT_RawIQDataTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            m_MaxHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            m_MinHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            m_MaxHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            m_MinHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            m_UpperLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            m_LowerLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            m_RfEnvTraceLength = m_data.SafeGet<IIntParameter>("PVT_RfEnvTraceLength");
            m_BurstIndexTrace = m_data.SafeGet<IIntParameterArray>("PVT_BurstIndexTrace");
            m_RegionIndexTrace = m_data.SafeGet<IIntParameterArray>("PVT_RegionIndexTrace");

            // Only GSM and ED bind the "Selected" trace variants, and only WiMAXOFDMA binds the
            // per-region summary traces. For any other mode neither block runs, and those fields
            // keep whatever value they already had.
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.ED)
            {
                m_SelectedRfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("PVT_SelectedRfEnvelopeTrace");
                m_SelectedMaxHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_SelectedMaxHoldTrace");
                m_SelectedMinHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_SelectedMinHoldTrace");
                m_SelectedUpperLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_SelectedUpperLimitMaskTrace");
                m_SelectedLowerLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_SelectedLowerLimitMaskTrace");
            }
            else if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // The enable state is a boolean array, while the average, peak and
                // relative-to-limit traces are double lists, one entry per item in each trace.
                m_EnableStateTrace = m_data.SafeGet<IBooleanParameterArray>("PVT_EnableStateTrace");
                m_AvgPwrAbsTrace = m_data.SafeGet<SAListParameter<double>>("PVT_AvgPwrAbsTrace");
                m_AvgPwrRelTrace = m_data.SafeGet<SAListParameter<double>>("PVT_AvgPwrRelTrace");
                m_MaxPkPwrAbsTrace = m_data.SafeGet<SAListParameter<double>>("PVT_MaxPkPwrAbsTrace");
                m_MaxPkPwrRelTrace = m_data.SafeGet<SAListParameter<double>>("PVT_MaxPkPwrRelTrace");
                m_MinPkPwrAbsTrace = m_data.SafeGet<SAListParameter<double>>("PVT_MinPkPwrAbsTrace");
                m_MinPkPwrRelTrace = m_data.SafeGet<SAListParameter<double>>("PVT_MinPkPwrRelTrace");
                m_RelToUpperLimitTrace = m_data.SafeGet<SAListParameter<double>>("PVT_RelToUpperLimitTrace");
                m_RelToLowerLimitTrace = m_data.SafeGet<SAListParameter<double>>("PVT_RelToLowerLimitTrace");
                // The Y auto-scale flag for the RF envelope is bound only in WiMAXOFDMA mode, so
                // anything reading m_DoYAutoScale_RfEnv in other modes sees its prior value.
                m_DoYAutoScale_RfEnv = m_data.SafeGet<IBooleanParameter>("PVT_DoYAutoScale_RfEnv");

            }

            // From here on the bindings run for every mode: overall maximum power,
            // last-acquisition maximum and minimum, current reference power, and the capture
            // setup.
            m_MaxPwrInAvgTrace = DicUtil.SafeBind(m_data, "PVT_MaxPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_MaxPwrInLastAcq = DicUtil.SafeBind(m_data, "PVT_CurrentMaxPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_MinPwrInLastAcq = DicUtil.SafeBind(m_data, "PVT_CurrentMinPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_CurrentRefPwr = DicUtil.SafeBind(m_data, "PVT_CurrentRefPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            // Some keys, such as "Center Frequency" and the averaging and attenuation names below,
            // have no PVT_ prefix and contain spaces; the lookup uses the exact string, so keep
            // these keys verbatim.
            m_CenterFrequency = DicUtil.SafeBind(m_data, "Center Frequency", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_AcqPoints = DicUtil.SafeBind(m_data, "PVT_ActualAcqPoints", typeof(IIntParameter)) as IIntParameter;
            m_ResultCaptureTime = DicUtil.SafeBind(m_data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter;
            m_IFBW = DicUtil.SafeBind(m_data, "PVT_IFBW", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_IFFilterShape = DicUtil.SafeBind(m_data, "PVT_IFFilterShape", typeof(IEnumParameter)) as IEnumParameter;
            m_DisplayStartPoint = DicUtil.SafeBind(m_data, "PVT_DisplayStartPoint", typeof(IIntParameter)) as IIntParameter;

            // Sample interval together with start and stop time describe the time axis of the
            // traces; the power reference is bound as an int parameter, not an amplitude.
            m_SampleInterval = DicUtil.SafeBind(m_data, "PVT_SampleInterval", typeof(ITimeParameter)) as ITimeParameter;
            m_PowerRef = DicUtil.SafeBind(m_data, "PVT_PowerRef", typeof(IIntParameter)) as IIntParameter;
            m_StartTime = DicUtil.SafeBind(m_data, "PVT_StartTime", typeof(ITimeParameter)) as ITimeParameter;
            m_StopTime = DicUtil.SafeBind(m_data, "PVT_StopTime", typeof(ITimeParameter)) as ITimeParameter;

            // Averaging settings: on/off state, target count, running counter, repeat mode and the
            // PvT-specific average type.
            m_averageState = DicUtil.SafeBind(m_data, "Average State", typeof(IBooleanParameter)) as IBooleanParameter;
            m_averageNumber = DicUtil.SafeBind(m_data, "Average Number", typeof(IIntParameter)) as IIntParameter;
            m_averageCounter = DicUtil.SafeBind(m_data, "Average Counter", typeof(IIntParameter)) as IIntParameter;
            m_averageMode = DicUtil.SafeBind(m_data, "Average Mode", typeof(IExpRepeatParameter)) as IExpRepeatParameter;
            m_AverageType = DicUtil.SafeBind(m_data, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;

            // Each attenuator has both a user-facing relative-amplitude value and a separately
            // stored auto-calculated double value.
            m_MechAtten = DicUtil.SafeBind(m_data, "Mechanical Atten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            m_AutoCalcMechAtten = DicUtil.SafeBind(m_data, "AutoCalcMechAttenValue", typeof(IDoubleParameter)) as IDoubleParameter;

            m_ElecAtten = DicUtil.SafeBind(m_data, "Electrical Atten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            m_AutoCalcElecAtten = DicUtil.SafeBind(m_data, "AutoCalcElecAttenValue", typeof(IDoubleParameter)) as IDoubleParameter;
            // Electrical attenuation has an availability flag as well as its on/off state, both
            // bound as booleans.
            m_ElecAttenAvailable = DicUtil.SafeBind(m_data, "ElecAttenuationAvailable", typeof(IBooleanParameter)) as IBooleanParameter;
            m_ElecAttenOnOff = DicUtil.SafeBind(m_data, "Electrical Atten State", typeof(IBooleanParameter)) as IBooleanParameter;

            // The bypass flag is bound in every mode, unlike the GSM/ED-only UI settings that
            // follow.
            m_ElecAttenBypass = DicUtil.SafeBind(m_data, "Electrical Atten Bypass", typeof(IBooleanParameter)) as IBooleanParameter;
            //UI parameters
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.ED)
            {
                // The midamble window start and stop times and the two mask reference powers,
                // midamble and tail bits, exist only for GSM and ED.
                m_MidambleStartTime = DicUtil.SafeBind(m_data, "PVT_MidambleStartTime", typeof(ITimeParameter)) as ITimeParameter;
                m_MidambleStopTime = DicUtil.SafeBind(m_data, "PVT_MidambleStopTime", typeof(ITimeParameter)) as ITimeParameter;

                m_MaskRefPwrMidamble = DicUtil.SafeBind(m_data, "PVT_MaskRefPwrMidamble", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
                m_MaskRefPwrTailbits = DicUtil.SafeBind(m_data, "PVT_MaskRefPwrTailbits", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
                m_EstimatedCarrierPwr = DicUtil.SafeBind(m_data, "PVT_EstimatedCarrierPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
                // This key is spelled with "PvT_" rather than "PVT_", as is the limit mask type
                // key below; copy such keys exactly when adding lookups.
                m_LimitTestOnOff = DicUtil.SafeBind(m_data, "PvT_LimitTest", typeof(IBooleanParameter)) as IBooleanParameter;
                m_TscStateAutoDet = DicUtil.SafeBind(m_data, "TSCStateAutoDet", typeof(IBooleanParameter)) as IBooleanParameter;
                m_TimeSlotStateOn = DicUtil.SafeBind(m_data, "TimeSlotStateOn", typeof(IBooleanParameter)) as IBooleanParameter;
                m_TimeSlot = DicUtil.SafeBind(m_data, "TimeSlot", typeof(IIntParameter)) as IIntParameter;
                m_PowerCtrlLvl = DicUtil.SafeBind(m_data, "PwrCtrlLvl", typeof(IIntParameter)) as IIntParameter;
                m_PowerCtrlLvlState = DicUtil.SafeBind(m_data, "PwrCtrlLvlStateAutorange", typeof(IBooleanParameter)) as IBooleanParameter;
                // Radio Device is bound through the generic IEnumParameter<RadioDevice>, so the
                // cast yields null unless the stored parameter is of that exact generic type.
                m_RadioDevice = DicUtil.SafeBind(m_data, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
                m_RadioBand = DicUtil.SafeBind(m_data, "RadioBand", typeof(IEnumParameter)) as IEnumParameter;
                m_BurstType = DicUtil.SafeBind(m_data, "BurstType", typeof(IEnumParameter)) as IEnumParameter;
                // Modulation scheme appears twice, as the plain and Hsr variants, each with its
                // own Auto flag bound as a boolean.
                m_ModScheme = DicUtil.SafeBind(m_data, "ModScheme", typeof(IEnumParameter)) as IEnumParameter;
                m_ModSchemeHsr = DicUtil.SafeBind(m_data, "ModSchemeHsr", typeof(IEnumParameter)) as IEnumParameter;
                m_ModSchemeAuto = DicUtil.SafeBind(m_data, "ModSchemeAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                m_ModSchemeHsrAuto = DicUtil.SafeBind(m_data, "ModSchemeHsrAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                m_ManualMethod = DicUtil.SafeBind(m_data, "ManualMethod", typeof(IEnumParameter)) as IEnumParameter;
                m_LimitMaskType = DicUtil.SafeBind(m_data, "PvT_LimitMaskType", typeof(IEnumParameter)) as IEnumParameter;
                m_BurstSyncType = DicUtil.SafeBind(m_data, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                // The selected burst and slot indices are int parameters and are bound only for
                // GSM and ED, alongside the selected traces bound above.
                m_SelectedBurstIndex = DicUtil.SafeBind(m_data, "PVT_SelectedBurstIndex", typeof(IIntParameter)) as IIntParameter;
                m_SelectedSlotIndex = DicUtil.SafeBind(m_data, "PVT_SelectedSlotIndex", typeof(IIntParameter)) as IIntParameter;

                m_AutoPowerCtrlLvl = DicUtil.SafeBind(m_data, "PVT_AutoPowerCtrlLvl", typeof(IIntParameter)) as IIntParameter;
                m_AveragedPwr = DicUtil.SafeBind(m_data, "PVT_AveragedPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
                m_GsmAbsRefPwr = DicUtil.SafeBind(m_data, "PVT_GsmAbsRefPwr", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
                m_DetectedTsc = DicUtil.SafeBind(m_data, "PVT_DetectedTsc", typeof(IIntParameter)) as IIntParameter;
                // Valid-burst and last-slot-valid flags plus the burst mode, both as a single enum
                // and as an enum array, are bound here for GSM and ED.
                m_GsmValidBurstFound = DicUtil.SafeBind(m_data, "PVT_GsmValidBurstFound", typeof(IBooleanParameter)) as IBooleanParameter;
                m_GsmIsLastSlotValid = DicUtil.SafeBind(m_data, "PVT_GsmIsLastSlotValid", typeof(IBooleanParameter)) as IBooleanParameter;
                m_GsmBurstMode = DicUtil.SafeBind(m_data, "PVT_GsmBurstMode", typeof(IEnumParameter)) as IEnumParameter;
                m_GsmBurstModeArray = DicUtil.SafeBind(m_data, "PVT_GsmBurstModeArray", typeof(IEnumParameterArray)) as IEnumParameterArray;

                // The three GSM PvT mode enums cover reference power averaging, trace averaging
                // and limit mask behaviour.
                m_gsmAvgRefPwrCalcMode = DicUtil.SafeBind(m_data, "GsmPvtAvgRefPowerCalcMode", typeof(IEnumParameter)) as IEnumParameter;
                m_gsmTraceAverageMode = DicUtil.SafeBind(m_data, "GsmPvtTraceAverageMode", typeof(IEnumParameter)) as IEnumParameter;
                m_gsmPvtLimitMaskMode = DicUtil.SafeBind(m_data, "GsmPvtLimitMaskMode", typeof(IEnumParameter)) as IEnumParameter;
                //avg
                m_EstimatedCarrierPwrAvgArray = DicUtil.SafeBind(m_data, "PVT_EstimatedCarrierPwrAvgArray", typeof(IDoubleParameterArray)) as IDoubleParameterArray;
                // The custom-mask parameter is optional. It is bound only when m_data contains the
                // key; otherwise m_AppalyCustomMask keeps its previous value, which may be null.
                if (m_data.Contains("PvT_ApplyCustomMask"))
                {
                    m_AppalyCustomMask = DicUtil.SafeBind(m_data, "PvT_ApplyCustomMask", typeof(IEnumParameter)) as IEnumParameter;
                }

            }
            else if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // The WiMAX external gain settings use the dictionary indexer directly instead of
                // SafeBind. A stored value of another type becomes null through the as-cast.
                m_ExtGainPreamp = m_data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
                m_ExtGainMS = m_data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
                m_ExtGainBTS = m_data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
                m_ExtGainValueSelection = m_data["ExternalGainValueSelection"] as IEnumParameter;
            }
        }

        /// <summary>
        /// Sets up reusable working storage. Each float segment is allocated from
        /// m_ArrayManagerFloat with room for m_MaxTracePoints values, or twice that for interleaved
        /// IQ, and most are then resized to length zero. Managed result arrays are replaced with
        /// zero-length arrays rather than null. ClearResults is called last, once everything
        /// exists.
        /// </summary>
        public void PrepareResources()
        {
            //preparing memory segments for IQ gated traces, min and max  traces
            //Note, the IQ gated traces are complex re-interleaved and hence need double the space
            m_ArrayManagerFloat.AllocSegment(m_IQRawData_Copy, 2 * m_MaxTracePoints); m_IQRawData_Copy.Resize(0);
            // Magnitude and dBm traces hold one real value per point; for example, with
            // m_MaxTracePoints = 1000 these get 1000 floats, while the IQ copy above gets 2000 for
            // 1000 I/Q pairs.
            m_ArrayManagerFloat.AllocSegment(m_IQ_Volts, m_MaxTracePoints); m_IQ_Volts.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_Volts_Avg, m_MaxTracePoints); m_IQ_Volts_Avg.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr_Avg, m_MaxTracePoints); m_IQ_MagSqr_Avg.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_dBm, m_MaxTracePoints); m_IQ_dBm.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_dBm_Avg, m_MaxTracePoints); m_IQ_dBm_Avg.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_dBm_Avg_Copy, m_MaxTracePoints); m_IQ_dBm_Avg_Copy.Resize(0);
            // Max-hold and min-hold traces each have a "_Copy" partner of the same capacity, as do
            // the average and limit mask buffers.
            m_ArrayManagerFloat.AllocSegment(m_MaxHold_IQ_dBm, m_MaxTracePoints); m_MaxHold_IQ_dBm.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_MinHold_IQ_dBm, m_MaxTracePoints); m_MinHold_IQ_dBm.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_MaxHold_IQ_dBm_Copy, m_MaxTracePoints); m_MaxHold_IQ_dBm_Copy.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_MinHold_IQ_dBm_Copy, m_MaxTracePoints); m_MinHold_IQ_dBm_Copy.Resize(0);

            //preparing memory segments for abs limit mask (upper and lower) 
            m_ArrayManagerFloat.AllocSegment(m_UpperLimitMaskArray, m_MaxTracePoints); m_UpperLimitMaskArray.Resize(0);
            // Absolute upper and lower limit masks and their copies use the same point capacity as
            // the traces, so a mask value can exist for every trace point.
            m_ArrayManagerFloat.AllocSegment(m_LowerLimitMaskArray, m_MaxTracePoints); m_LowerLimitMaskArray.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_UpperLimitMaskArray_Copy, m_MaxTracePoints); m_UpperLimitMaskArray_Copy.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_LowerLimitMaskArray_Copy, m_MaxTracePoints); m_LowerLimitMaskArray_Copy.Resize(0);

            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.ED)
            {           
                // GSM and ED add selective-averaging and selected-burst buffers. Unlike the
                // segments above, these are not followed by Resize(0).
                m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr_Selective_Avg, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_IQ_dBm_Selective_Avg, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_IQ_dBm_Avg_Selective_Copy, m_MaxTracePoints);
                // The selective-average active count and the max/min hold active flags are also
                // held in float segments sized per trace point.
                m_ArrayManagerFloat.AllocSegment(m_Selective_Avg_ActiveCount, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_MaxHold_ActiveFlags, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_MinHold_ActiveFlags, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedIQ_dBm_Avg, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedIQ_dBm_Avg_Copy, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedMaxHold_IQ_dBm, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedMinHold_IQ_dBm, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedMaxHold_IQ_dBm_Copy, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedMinHold_IQ_dBm_Copy, m_MaxTracePoints);

                // Limit masks for the selected burst get their own segments and copies, parallel
                // to the full-trace masks.
                m_ArrayManagerFloat.AllocSegment(m_SelectedUpperLimitMaskArray, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedLowerLimitMaskArray, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedUpperLimitMaskArray_Copy, m_MaxTracePoints);
                m_ArrayManagerFloat.AllocSegment(m_SelectedLowerLimitMaskArray_Copy, m_MaxTracePoints);
            }


            // Per-burst and per-region arrays start as zero-length arrays rather than null, so
            // code reading their Length gets 0 before any burst is found.
            m_BurstStartTimeArray = new double[0];
            m_BurstWidthTimeArray = new double[0];
            m_BurstTimeRefTimeArray = new double[0];
            m_BurstIndexOfEachPointArray = new int[0];
            m_RegionOfEachPointArray = new int[0];
            m_UpperAbsLimitMaskArrayInDbm = new float[0];
            m_UpperRelLimitMaskArrayInDb = new float[0];
            m_LowerAbsLimitMaskArrayInDbm = new float[0];
            m_LowerRelLimitMaskArrayInDb = new float[0];
            m_AbsPwrInReferenceRegionValidArray = new bool[0];
            m_AbsPwrInReferenceRegionArray = new double[0];
            m_AbsMidamblePwrInReferenceRegionArray = new double[0];
            m_EstiCarrierPwrInReferenceRegionArray = new double[0];
            m_AbsTailBitsPwrInReferenceRegionArray = new double[0];
            m_NumOfPointsInReferenceRegionArray = new int[0];
            m_AbsRefPwrArray = new double[0];
            m_BurstIndexArray = new int[0];
            m_RegionIndexArray = new int[0];
            // Per-region power summaries and the sum/max/min accumulators are reset only in
            // WiMAXOFDMA mode; in other modes they keep their earlier contents.
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_EnableStateArray = new bool[0];
                m_AvgPwrAbsArray = new double[0];
                m_AvgPwrRelArray = new double[0];
                m_MaxPkPwrAbsArray = new double[0];
                m_MaxPkPwrRelArray = new double[0];
                m_MinPkPwrAbsArray = new double[0];
                m_MinPkPwrRelArray = new double[0];
                m_RelToUpperLimitArray = new double[0];
                m_RelToLowerLimitArray = new double[0];
                m_calc_sumMagSqr = new double[0];
                m_calc_maxMagSqrLog = new double[0];
                m_calc_minMagSqrLog = new double[0];
            }
            // The region point count and relative-to-limit work arrays are reset in every mode,
            // unlike the WiMAX-only arrays above.
            m_calc_numOfPointsInRegions = new int[0];
            m_calc_relToUpperLimit = new double[0];
            m_calc_relToLowerLimit = new double[0];

            // ClearResults runs after every segment and array above has been set up, so it sees
            // the freshly allocated buffers.
            ClearResults();
        }
    }
}
