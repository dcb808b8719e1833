/*
 * Binds the measurement's parameter fields to entries in the shared DataDictionary by string key,
 * in groups for burst search, carriers, measurement setup, limit tables, modulation, results text,
 * view scaling and front-end settings. Three lookup forms are used: DicUtil.SafeBind with a
 * requested interface type followed by an as-cast, the generic SafeGet<T>, and the plain indexer
 * followed by an as-cast. With each as-cast, a stored object of another type gives null rather
 * than an exception. Only a few steps act on what is found: the average number gets a display
 * name, the marker data handler is initialized, and auto-ranging is switched off when the
 * mechanical attenuator range entry is missing. Fields stay null until this method assigns them,
 * so it has to run before other members of the partial class read them.
 */
using System;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Measurement for the EDGE_EVM measurement app.
    /// </summary>
    public partial class EdgeEvmMeasurement : MeasurementBase
    {

        /// <summary>
        /// Fills every parameter field of the measurement from DataDictionary in one pass,
        /// reassigning each field on every call. The key strings are the real link to the
        /// dictionary, and several differ from the field names. A renamed field still binds, but a
        /// changed key string points the field at a different entry or at nothing.
        /// </summary>
        private void InitializeDataObject()
        {
            // Burst Search Group
            m_radioBand = DicUtil.SafeBind(DataDictionary, "RadioBand", typeof(IEnumParameter)) as IEnumParameter;
            // The requested type is the closed generic IEnumParameter<RadioDevice>, not the plain
            // IEnumParameter used by the other enums. The as-cast succeeds only if the stored
            // object implements that exact generic interface. An object that exposes only the
            // non-generic form leaves m_radioDevice null.
            m_radioDevice = DicUtil.SafeBind(DataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
            m_btsType = DicUtil.SafeBind(DataDictionary, "BTSType", typeof(IEnumParameter)) as IEnumParameter;
            m_freqHoppingOn = DicUtil.SafeBind(DataDictionary, "FreqHoppingOn", typeof(IBooleanParameter)) as IBooleanParameter;
            m_carrier = DicUtil.SafeBind(DataDictionary, "Carrier", typeof(IEnumParameter)) as IEnumParameter;
            // Each value here is bound separately from its auto or state boolean on the next line.
            // Nothing in this method ties the pair together, so code that reads one must fetch the
            // other field itself.
            m_pwrCtrlLvl = DicUtil.SafeBind(DataDictionary, "PwrCtrlLvl", typeof(IIntParameter)) as IIntParameter;
            m_pwrCtrlLvlStateAutorange = DicUtil.SafeBind(DataDictionary, "PwrCtrlLvlStateAutorange", typeof(IBooleanParameter)) as IBooleanParameter;
            m_burstAlign = DicUtil.SafeBind(DataDictionary, "BurstAlign", typeof(IEnumParameter)) as IEnumParameter;
            m_carrierBandpassFilter = DicUtil.SafeBind(DataDictionary, "CarrierBandpassFilter", typeof(IEnumParameter)) as IEnumParameter;
            m_carrierBandpassFilterAuto = DicUtil.SafeBind(DataDictionary, "CarrierBandpassFilterAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            // This is a time-typed parameter. A cast to ITimeParameter fails, and leaves the field
            // null, if the stored entry has a different parameter type, even when it holds a
            // number.
            m_rfSyncDelay = DicUtil.SafeBind(DataDictionary, "RFSyncDelay", typeof(ITimeParameter)) as ITimeParameter;

            // PulseShape
            m_hsrPulseShapeFilter = DicUtil.SafeBind(DataDictionary, "HsrPulseShapeFilter", typeof(IEnumParameter)) as IEnumParameter;
            // The HSR and NSR pulse shape filters are two independent enum entries. This method
            // does not choose between them by modulation.
            m_nsrPulseShapeFilter = DicUtil.SafeBind(DataDictionary, "NsrPulseShapeFilter", typeof(IEnumParameter)) as IEnumParameter;
            // The key "UdefFilterCoeffsList" does not match the field name. The list type is
            // IListParameter, so its elements are whatever the dictionary entry holds.
            m_udefCoeffsNsrList = DicUtil.SafeBind(DataDictionary, "UdefFilterCoeffsList", typeof(IListParameter)) as IListParameter;

            // The call spans two lines, but it is the same SafeBind-then-as pattern, asking for a
            // relative amplitude type.
            m_burstSearchThreshold = DicUtil.SafeBind(DataDictionary, "BurstSearchThreshold",
                typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;

            // Carriers
            m_arfcn = DicUtil.SafeBind(DataDictionary, "ARFCN", typeof(IIntParameter)) as IIntParameter;
            // Keys that contain spaces, such as "Center Frequency", are passed exactly as written.
            // A key in this method may use spaces or run together depending on the entry, so each
            // key must be copied exactly when new lookups are added.
            m_centerFrequency = DicUtil.SafeBind(DataDictionary, "Center Frequency", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_timeSlot = DicUtil.SafeBind(DataDictionary, "TimeSlot", typeof(IIntParameter)) as IIntParameter;
            m_timeSlotStateOn = DicUtil.SafeBind(DataDictionary, "TimeSlotStateOn", typeof(IBooleanParameter)) as IBooleanParameter;
            m_burstType = DicUtil.SafeBind(DataDictionary, "BurstType", typeof(IEnumParameter)) as IEnumParameter;
            // The TSC value and its auto-detect flag are separate entries, like the other value
            // and flag pairs above.
            m_tsc = DicUtil.SafeBind(DataDictionary, "TSC", typeof(IIntParameter)) as IIntParameter;
            m_tscStateAutoDet = DicUtil.SafeBind(DataDictionary, "TSCStateAutoDet", typeof(IBooleanParameter)) as IBooleanParameter;

            // The number of carriers and the reference carrier are plain integers. This method
            // does not check them against the lengths of the array parameters bound below.
            m_numOfCarriers = DicUtil.SafeBind(DataDictionary, "NumOfCarriers", typeof(IIntParameter)) as IIntParameter;
            m_refCarrier = DicUtil.SafeBind(DataDictionary, "RefCarrier", typeof(IIntParameter)) as IIntParameter;
            // The carrier interval and power-present settings are array parameters: one frequency
            // array and one enum array. Their element count is set by the dictionary entries, not
            // here.
            m_carrierIntervalArray = DicUtil.SafeBind(DataDictionary, "CarrierIntervalArray", typeof(IFrequencyParameterArray)) as IFrequencyParameterArray;
            m_carrierPwrPresentArray = DicUtil.SafeBind(DataDictionary, "CarrierPwrPresentArray", typeof(IEnumParameterArray)) as IEnumParameterArray;
            // The keys "BmtARFCN" and "BmtFrequency" omit the "Array" suffix that the field names
            // carry. The ARFCN array is integer-typed and the frequency array is double-typed, not
            // frequency-typed.
            m_bmtArfcnArray = DicUtil.SafeBind(DataDictionary, "BmtARFCN", typeof(IIntParameterArray)) as IIntParameterArray;
            m_bmtFrequencyArray = DicUtil.SafeBind(DataDictionary, "BmtFrequency", typeof(IDoubleParameterArray)) as IDoubleParameterArray;
            // Channel spacing, Tx/Rx spacing and the uplink reference frequency are bound as plain
            // doubles rather than frequency parameters, so no unit is attached by type.
            m_channelSpacing = DicUtil.SafeBind(DataDictionary, "ChannelSpacing", typeof(IDoubleParameter)) as IDoubleParameter;
            m_txRxSpacing = DicUtil.SafeBind(DataDictionary, "TxRxSpacing", typeof(IDoubleParameter)) as IDoubleParameter;
            m_uplinkRefFrequency = DicUtil.SafeBind(DataDictionary, "UplinkReferenceFrequency", typeof(IDoubleParameter)) as IDoubleParameter;
            // The "ArfcnOffset" key maps to an integer array field whose name adds "Array".
            m_arfcnOffsetArray = DicUtil.SafeBind(DataDictionary, "ArfcnOffset", typeof(IIntParameterArray)) as IIntParameterArray;

            // Measurement
            _averageMode = DicUtil.SafeBind(DataDictionary, "Average Mode", typeof(IExpRepeatParameter)) as IExpRepeatParameter;
            // The averaging group is stored in underscore-prefixed fields, unlike the m_ fields
            // around it, but it is bound the same way.
            _averageState = DicUtil.SafeBind(DataDictionary, "Average State", typeof(IBooleanParameter)) as IBooleanParameter;
            _averageNumber = DicUtil.SafeBind(DataDictionary, "Average Number", typeof(IIntParameter)) as IIntParameter;
            _averageCounter = DicUtil.SafeBind(DataDictionary, "Average Counter", typeof(IIntParameter)) as IIntParameter;
            // Unlike the binds around it, this result is used at once. If the lookup or the cast
            // gave null, this line throws NullReferenceException and the rest of initialization
            // does not run.
            _averageNumber.DisplayName = "Avg/Hold Number";
            m_burstSync = DicUtil.SafeBind(DataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
            // The temporary burst sync value and its flag use SafeGet<T>, which takes the type as
            // a generic argument instead of a Type object followed by an as-cast.
            m_burstSyncTemp = DataDictionary.SafeGet<IEnumParameter>("BurstSyncTemp");
            // This boolean is fetched by the same generic form. Nothing here links it to the burst
            // sync value above.
            m_burstSyncTempFlag = DataDictionary.SafeGet<IBooleanParameter>("BurstSyncTempFlag");
            m_droopComp = DicUtil.SafeBind(DataDictionary, "DroopComp", typeof(IBooleanParameter)) as IBooleanParameter;
            m_freqErrTolRange = DicUtil.SafeBind(DataDictionary, "FreqErrorTolRange", typeof(IEnumParameter)) as IEnumParameter;
            m_polarModAlign = DicUtil.SafeBind(DataDictionary, "PolarModAlign", typeof(IBooleanParameter)) as IBooleanParameter;
            m_testCondition = DicUtil.SafeBind(DataDictionary, "TestCondition", typeof(IEnumParameter)) as IEnumParameter;
            // The key "LimistTest" is matched exactly as spelled, so it has to stay identical to
            // the dictionary entry even though it differs from the field name.
            m_limitTest = DicUtil.SafeBind(DataDictionary, "LimistTest", typeof(IBooleanParameter)) as IBooleanParameter;

            // Limit values for GMSK, and 8PSK, HSR-GMSK, and NSR-AQPSK
            m_limitEvmRmsBtsNormal = DicUtil.SafeBind(DataDictionary, "LimitEvmRmsBtsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            // Each EVM RMS limit is one of four combinations: BTS or MS, and normal or extreme.
            // The BTS/MS and normal/extreme pattern repeats through the limit groups below.
            m_limitEvmRmsBtsExtreme = DicUtil.SafeBind(DataDictionary, "LimitEvmRmsBtsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvmRmsMsNormal = DicUtil.SafeBind(DataDictionary, "LimitEvmRmsMsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvmRmsMsExtreme = DicUtil.SafeBind(DataDictionary, "LimitEvmRmsMsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for AQPSK(16,32)
            m_limitEvmRmsBtsNormalNsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam16");
            // The NSR limits are fetched with SafeGet<T>. There are ten of them: QAM16 and QAM32
            // for all four BTS/MS and normal/extreme combinations, plus AQPSK for the two BTS
            // combinations only. No MS AQPSK limit is bound here.
            m_limitEvmRmsBtsNormalNsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam32");
            m_limitEvmRmsBtsNormalNsrAqpsk = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrAqpsk");
            m_limitEvmRmsBtsExtremeNsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam16");
            m_limitEvmRmsBtsExtremeNsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam32");
            m_limitEvmRmsBtsExtremeNsrAqpsk = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrAqpsk");
            m_limitEvmRmsMsNormalNsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalNsrQam16");
            m_limitEvmRmsMsNormalNsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalNsrQam32");
            m_limitEvmRmsMsExtremeNsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeNsrQam16");
            m_limitEvmRmsMsExtremeNsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeNsrQam32");

            // Limit values for QPSK and 16,32SQAM
            m_limitEvmRmsBtsNormalHsrQpsk = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQpsk");
            // The HSR limits cover QPSK, QAM16 and QAM32 for each of the four BTS/MS and
            // normal/extreme combinations, giving twelve SafeGet<T> lookups.
            m_limitEvmRmsBtsNormalHsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam16");
            m_limitEvmRmsBtsNormalHsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam32");
            m_limitEvmRmsBtsExtremeHsrQpsk = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQpsk");
            m_limitEvmRmsBtsExtremeHsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam16");
            m_limitEvmRmsBtsExtremeHsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam32");
            m_limitEvmRmsMsNormalHsrQpsk = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQpsk");
            m_limitEvmRmsMsNormalHsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam16");
            m_limitEvmRmsMsNormalHsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam32");
            m_limitEvmRmsMsExtremeHsrQpsk = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQpsk");
            m_limitEvmRmsMsExtremeHsrQam16 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam16");
            m_limitEvmRmsMsExtremeHsrQam32 = DataDictionary.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam32");

            // Limit values for 8PSK
            m_limitEvmPeakBtsNormal = DicUtil.SafeBind(DataDictionary, "LimitEvmPeakBtsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            // The EVM peak limits follow the same four-way BTS/MS and normal/extreme split. They
            // go back to the SafeBind form.
            m_limitEvmPeakBtsExtreme = DicUtil.SafeBind(DataDictionary, "LimitEvmPeakBtsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvmPeakMsNormal = DicUtil.SafeBind(DataDictionary, "LimitEvmPeakMsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvmPeakMsExtreme = DicUtil.SafeBind(DataDictionary, "LimitEvmPeakMsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;
            // The 95th-percentile EVM limits add another four-way set alongside the peak limits.
            m_limitEvm95percentBtsNormal = DicUtil.SafeBind(DataDictionary, "LimitEvm95percentBtsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvm95percentBtsExtreme = DicUtil.SafeBind(DataDictionary, "LimitEvm95percentBtsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvm95percentMsNormal = DicUtil.SafeBind(DataDictionary, "LimitEvm95percentMsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitEvm95percentMsExtreme = DicUtil.SafeBind(DataDictionary, "LimitEvm95percentMsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for QPSK, 16SQAM, and 32SQAM.
            m_limitIqOffsetBtsNormal = DicUtil.SafeBind(DataDictionary, "LimitIqOffsetBtsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            // The IQ offset limits are the last four-way BTS/MS and normal/extreme set before the
            // frequency error limits.
            m_limitIqOffsetBtsExtreme = DicUtil.SafeBind(DataDictionary, "LimitIqOffsetBtsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitIqOffsetMsNormal = DicUtil.SafeBind(DataDictionary, "LimitIqOffsetMsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitIqOffsetMsExtreme = DicUtil.SafeBind(DataDictionary, "LimitIqOffsetMsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for All but BTS-micro
            m_limitFreqErrBtsNormal = DicUtil.SafeBind(DataDictionary, "LimitFreqErrBtsNormal", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for BTS-micro
            m_limitFreqErrBtsMicroNormal = DicUtil.SafeBind(DataDictionary, "LimitFreqErrBtsMicroNormal", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for BTS-pico
            m_limitFreqErrBtsPicoNormal = DicUtil.SafeBind(DataDictionary, "LimitFreqErrBtsPicoNormal", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for All but BTS-micro
            m_limitFreqErrBtsExtreme = DicUtil.SafeBind(DataDictionary, "LimitFreqErrBtsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for BTS-micro
            m_limitFreqErrBtsMicroExtreme = DicUtil.SafeBind(DataDictionary, "LimitFreqErrBtsMicroExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for BTS-pico
            m_limitFreqErrBtsPicoExtreme = DicUtil.SafeBind(DataDictionary, "LimitFreqErrBtsPicoExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // The MS frequency error limits have only one normal and one extreme entry. The BTS
            // limits above are split further into separate micro and pico variants, giving six BTS
            // fields.
            m_limitFreqErrMsNormal = DicUtil.SafeBind(DataDictionary, "LimitFreqErrMsNormal", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitFreqErrMsExtreme = DicUtil.SafeBind(DataDictionary, "LimitFreqErrMsExtreme", typeof(IDoubleParameter)) as IDoubleParameter;

            // Limit values for GMSK
            m_limitPhaseErrPeakBtsNormalGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrPeakBtsNormalGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            // The GMSK phase error limits come in peak and RMS, each for BTS/MS and
            // normal/extreme, giving eight fields.
            m_limitPhaseErrPeakBtsExtremeGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrPeakBtsExtremeGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitPhaseErrPeakMsNormalGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrPeakMsNormalGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitPhaseErrPeakMsExtremeGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrPeakMsExtremeGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitPhaseErrRmsBtsNormalGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrRmsBtsNormalGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitPhaseErrRmsBtsExtremeGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrRmsBtsExtremeGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitPhaseErrRmsMsNormalGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrRmsMsNormalGmsk", typeof(IDoubleParameter)) as IDoubleParameter;
            m_limitPhaseErrRmsMsExtremeGmsk = DicUtil.SafeBind(DataDictionary, "LimitPhaseErrRmsMsExtremeGmsk", typeof(IDoubleParameter)) as IDoubleParameter;

            // Modulation
            m_ifBw = DicUtil.SafeBind(DataDictionary, "IFBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
            // The base and HSR modulation schemes are separate enum entries, and each has its own
            // auto boolean on the following line.
            m_modScheme = DicUtil.SafeBind(DataDictionary, "ModScheme", typeof(IEnumParameter)) as IEnumParameter;
            m_modSchemeAuto = DicUtil.SafeBind(DataDictionary, "ModSchemeAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            m_modSchemeHsr = DicUtil.SafeBind(DataDictionary, "ModSchemeHsr", typeof(IEnumParameter)) as IEnumParameter;
            m_modSchemeHsrAuto = DicUtil.SafeBind(DataDictionary, "ModSchemeHsrAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            // The manual method enum is bound on its own. This method does not relate it to either
            // auto flag.
            m_manualMethod = DicUtil.SafeBind(DataDictionary, "ManualMethod", typeof(IEnumParameter)) as IEnumParameter;

            // Demodulation NSR-AQPSK
            m_alphaOfAlphaQpsk = DicUtil.SafeBind(DataDictionary, "AlphaOfAlphaQpsk", typeof(IDoubleParameter)) as IDoubleParameter;
            // Alpha and its tangent are stored as two independent doubles. This method does not
            // derive one from the other or check that they agree.
            m_tanAqpskAlpha = DicUtil.SafeBind(DataDictionary, "TanAqpskAlpha", typeof(IDoubleParameter)) as IDoubleParameter;
            m_aqpskAutoDet = DicUtil.SafeBind(DataDictionary, "AqpskAutoDet", typeof(IEnumParameter)) as IEnumParameter;

            // The tail bit settings are bound as string parameters in pairs numbered 1 and 2, one
            // pair per scheme. Their contents are not parsed here.
            m_normal16qamTailBits1 = DicUtil.SafeBind(DataDictionary, "Normal16qamTailBits1", typeof(IStringParameter)) as IStringParameter;
            m_normal16qamTailBits2 = DicUtil.SafeBind(DataDictionary, "Normal16qamTailBits2", typeof(IStringParameter)) as IStringParameter;

            m_normal32qamTailBits1 = DicUtil.SafeBind(DataDictionary, "Normal32qamTailBits1", typeof(IStringParameter)) as IStringParameter;
            m_normal32qamTailBits2 = DicUtil.SafeBind(DataDictionary, "Normal32qamTailBits2", typeof(IStringParameter)) as IStringParameter;

            // Some support parameter
            m_hsrQpskTailBits1 = DicUtil.SafeBind(DataDictionary, "HsrQpskTailBits1", typeof(IStringParameter)) as IStringParameter;
            // The HSR QPSK, 16QAM and 32QAM tail bit pairs follow the same two-string pattern as
            // the normal 16QAM and 32QAM pairs.
            m_hsrQpskTailBits2 = DicUtil.SafeBind(DataDictionary, "HsrQpskTailBits2", typeof(IStringParameter)) as IStringParameter;

            m_hsr16qamTailBits1 = DicUtil.SafeBind(DataDictionary, "Hsr16qamTailBits1", typeof(IStringParameter)) as IStringParameter;
            m_hsr16qamTailBits2 = DicUtil.SafeBind(DataDictionary, "Hsr16qamTailBits2", typeof(IStringParameter)) as IStringParameter;
            m_hsr32qamTailBits1 = DicUtil.SafeBind(DataDictionary, "Hsr32qamTailBits1", typeof(IStringParameter)) as IStringParameter;
            m_hsr32qamTailBits2 = DicUtil.SafeBind(DataDictionary, "Hsr32qamTailBits2", typeof(IStringParameter)) as IStringParameter;
            // The internal preamp on/off state and its band are a boolean and an enum bound as
            // separate entries.
            m_internalPreampOnOff = DicUtil.SafeBind(DataDictionary, "Internal Preamp", typeof(IBooleanParameter)) as IBooleanParameter;
            m_internalPreampBand = DicUtil.SafeBind(DataDictionary, "Internal Preamp Band", typeof(IEnumParameter)) as IEnumParameter;

            // The trace array is requested as the concrete generic type
            // SAListParameterArray<double> rather than as an interface. A stored entry of any
            // other type therefore leaves the field null.
            m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("TraceArray");

            // Results Text
            m_sresEvm95th = DicUtil.SafeBind(DataDictionary, "SresEvm95th", typeof(IDoubleParameter)) as IDoubleParameter;
            // The results-text fields are all doubles except SresModScheme, which is a string, and
            // PassFail, which is a boolean.
            m_sresEvmRms = DicUtil.SafeBind(DataDictionary, "SresEvmRms", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresEvmRmsMax = DicUtil.SafeBind(DataDictionary, "SresEvmRmsMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresEvmPeak = DicUtil.SafeBind(DataDictionary, "SresEvmPeak", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresEvmPeakMax = DicUtil.SafeBind(DataDictionary, "SresEvmPeakMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresEvmPeakSym = DicUtil.SafeBind(DataDictionary, "SresEvmPeakSym", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresMagErr = DicUtil.SafeBind(DataDictionary, "SresMagErr", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresMagErrMax = DicUtil.SafeBind(DataDictionary, "SresMagErrMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresPhaseErrRms = DicUtil.SafeBind(DataDictionary, "SresPhaseErrRms", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresPhaseErrRmsMax = DicUtil.SafeBind(DataDictionary, "SresPhaseErrRmsMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresPhaseErrPeak = DicUtil.SafeBind(DataDictionary, "SresPhaseErrPeak", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresPhaseErrPeakMax = DicUtil.SafeBind(DataDictionary, "SresPhaseErrPeakMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresPhaseErrPeakSym = DicUtil.SafeBind(DataDictionary, "SresPhaseErrPeakSym", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresFreqErr = DicUtil.SafeBind(DataDictionary, "SresFreqErr", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresFreqErrMax = DicUtil.SafeBind(DataDictionary, "SresFreqErrMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresIqOffset = DicUtil.SafeBind(DataDictionary, "SresIqOffset", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresIqOffsetMax = DicUtil.SafeBind(DataDictionary, "SresIqOffsetMax", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresAmpDroop = DicUtil.SafeBind(DataDictionary, "SresAmpDroop", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresT0Offset = DicUtil.SafeBind(DataDictionary, "SresT0Offset", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresTsc = DicUtil.SafeBind(DataDictionary, "SresTsc", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresAMPMOffset = DicUtil.SafeBind(DataDictionary, "SresAMPMOffset", typeof(IDoubleParameter)) as IDoubleParameter;
            // The symbol-position companions to the T0 and AM-PM offsets are also doubles, not
            // integers.
            m_sresT0OffsetSym = DicUtil.SafeBind(DataDictionary, "SresT0OffsetSym", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresAMPMOffsetSym = DicUtil.SafeBind(DataDictionary, "SresAMPMOffsetSym", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresMidambleOffset = DicUtil.SafeBind(DataDictionary, "SresMidambleOffset", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresMidambleLength = DicUtil.SafeBind(DataDictionary, "SresMidambleLength", typeof(IDoubleParameter)) as IDoubleParameter;
            // The modulation scheme result is bound both as text here and as a number on the next
            // line. They are two separate dictionary entries.
            m_sresModScheme = DicUtil.SafeBind(DataDictionary, "SresModScheme", typeof(IStringParameter)) as IStringParameter;
            m_sresModSchemeNum = DicUtil.SafeBind(DataDictionary, "SresModSchemeNum", typeof(IDoubleParameter)) as IDoubleParameter;
            // The AQPSK TSC results are two numbered double entries, 0 and 1.
            m_sresAqpskTsc0 = DicUtil.SafeBind(DataDictionary, "SresAqpskTsc0", typeof(IDoubleParameter)) as IDoubleParameter;
            m_sresAqpskTsc1 = DicUtil.SafeBind(DataDictionary, "SresAqpskTsc1", typeof(IDoubleParameter)) as IDoubleParameter;
            // PassFail is bound as a boolean result. Its value is not computed in this method.
            m_passFail = DicUtil.SafeBind(DataDictionary, "PassFail", typeof(IBooleanParameter)) as IBooleanParameter;

            // View
            m_viewSwitch = DicUtil.SafeBind(DataDictionary, "ViewSwitch", typeof(IEnumParameter)) as IEnumParameter;
            // The view selection is held both as an enum and as an integer entry. This method does
            // not keep the two consistent.
            m_viewSwitchNum = DicUtil.SafeBind(DataDictionary, "ViewSwitchNum", typeof(IIntParameter)) as IIntParameter;

            // The Y-axis settings cover three windows: magnitude error, phase error and EVM. Each
            // window has a division and a reference as doubles, a reference position as an enum,
            // and an auto flag as a boolean, giving twelve fields. The keys end in "Window" but
            // the field names do not.
            m_yScaleDivMagError = DicUtil.SafeBind(DataDictionary, "YScaleDivMagErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_yScaleDivPhaseError = DicUtil.SafeBind(DataDictionary, "YScaleDivPhaseErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_yScaleDivEvm = DicUtil.SafeBind(DataDictionary, "YScaleDivEvmWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_yScaleRefMagError = DicUtil.SafeBind(DataDictionary, "YScaleRefMagErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_yScaleRefPhaseError = DicUtil.SafeBind(DataDictionary, "YScaleRefPhaseErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_yScaleRefEvm = DicUtil.SafeBind(DataDictionary, "YScaleRefEvmWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            // The reference position is an enum, unlike the double-valued division and reference
            // entries above it.
            m_yScaleRefPosMagError = DicUtil.SafeBind(DataDictionary, "YScaleRefPosMagErrorWindow", typeof(IEnumParameter)) as IEnumParameter;
            m_yScaleRefPosPhaseError = DicUtil.SafeBind(DataDictionary, "YScaleRefPosPhaseErrorWindow", typeof(IEnumParameter)) as IEnumParameter;
            m_yScaleRefPosEvm = DicUtil.SafeBind(DataDictionary, "YScaleRefPosEvmWindow", typeof(IEnumParameter)) as IEnumParameter;
            m_yScaleAutoMagError = DicUtil.SafeBind(DataDictionary, "YScaleAutoMagErrorWindow", typeof(IBooleanParameter)) as IBooleanParameter;
            m_yScaleAutoPhaseError = DicUtil.SafeBind(DataDictionary, "YScaleAutoPhaseErrorWindow", typeof(IBooleanParameter)) as IBooleanParameter;
            m_yScaleAutoEvm = DicUtil.SafeBind(DataDictionary, "YScaleAutoEvmWindow", typeof(IBooleanParameter)) as IBooleanParameter;

            // The X-axis settings repeat the same twelve-field layout as the Y-axis settings for
            // the same three windows.
            m_xScaleDivMagError = DicUtil.SafeBind(DataDictionary, "XScaleDivMagErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleDivPhaseError = DicUtil.SafeBind(DataDictionary, "XScaleDivPhaseErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleDivEvm = DicUtil.SafeBind(DataDictionary, "XScaleDivEvmWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleRefMagError = DicUtil.SafeBind(DataDictionary, "XScaleRefMagErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleRefPhaseError = DicUtil.SafeBind(DataDictionary, "XScaleRefPhaseErrorWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleRefEvm = DicUtil.SafeBind(DataDictionary, "XScaleRefEvmWindow", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleRefPosMagError = DicUtil.SafeBind(DataDictionary, "XScaleRefPosMagErrorWindow", typeof(IEnumParameter)) as IEnumParameter;
            m_xScaleRefPosPhaseError = DicUtil.SafeBind(DataDictionary, "XScaleRefPosPhaseErrorWindow", typeof(IEnumParameter)) as IEnumParameter;
            m_xScaleRefPosEvm = DicUtil.SafeBind(DataDictionary, "XScaleRefPosEvmWindow", typeof(IEnumParameter)) as IEnumParameter;
            m_xScaleAutoMagError = DicUtil.SafeBind(DataDictionary, "XScaleAutoMagErrorWindow", typeof(IBooleanParameter)) as IBooleanParameter;
            m_xScaleAutoPhaseError = DicUtil.SafeBind(DataDictionary, "XScaleAutoPhaseErrorWindow", typeof(IBooleanParameter)) as IBooleanParameter;
            m_xScaleAutoEvm = DicUtil.SafeBind(DataDictionary, "XScaleAutoEvmWindow", typeof(IBooleanParameter)) as IBooleanParameter;

            // The key "VectConstln" differs from the field name m_vecConstln and must be kept as
            // written.
            m_vecConstln = DicUtil.SafeBind(DataDictionary, "VectConstln", typeof(IEnumParameter)) as IEnumParameter;
            m_iqSymbolDerotation = DicUtil.SafeBind(DataDictionary, "IqSymbolDerotation", typeof(IBooleanParameter)) as IBooleanParameter;
            // Display points per symbol is an integer entry. No range is checked here.
            m_dispPointsPerSymbol = DicUtil.SafeBind(DataDictionary, "DispPointsPerSymbol", typeof(IIntParameter)) as IIntParameter;

            // Marker Bar separated into own class
            m_markerDataHandler.Initialize();

            // Preselector Optimization Parameters
            m_preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            // Auto ranging Parameters
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            // These auto-ranging keys begin with an underscore, and that underscore is part of the
            // key string.
            m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

            // This local is used only to test whether the entry exists. Its value is never read or
            // stored.
            IEnumParameter autoRange = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if (autoRange == null)
            {
                // This forces auto-ranging off whenever the optimize mechanical attenuator entry
                // is missing, and it overwrites the flag's stored value on every such call. When
                // the entry exists, the flag is left as the dictionary holds it. The line
                // dereferences m_isAutoRangingEnabled, so a null from its lookup would throw here.
                m_isAutoRangingEnabled.Value = false;
            }

            // IF Gain
            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            // The front-end gain amplitude, its mode enum and the multiport adapter preamp flag
            // are fetched with SafeGet<T>.
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            // The detected peak power level is held as a plain double entry.
            m_peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // The IF gain auto flag and the IF gain state are separate booleans, bound with
            // SafeBind like the earlier groups.
            m_ifGainAutoMan = DicUtil.SafeBind(DataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            m_ifGainState = DicUtil.SafeBind(DataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;

            // External References
            m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
            // The external reference entries use the dictionary indexer directly with an as-cast,
            // instead of SafeBind or SafeGet<T>. A value of another type still becomes null
            // through the cast.
            m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;

            // RF Gain
            m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;
            // The RF input and coupling entries are the last ones bound, and they use the same
            // indexer-plus-as form as the reference entries above.
            m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;
        }
    }
}
