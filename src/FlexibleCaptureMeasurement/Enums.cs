/*
 * Declares the flexible capture measurement's marker trace and view choices, each tied to a SCPI
 * token and a display label. It also holds the numeric fetch codes that pick which result set is
 * read, delegates that return list values for those fetches, and an interface through which a
 * measurement fills float arrays for remote result queries. The delegates and the interface share
 * FetchType and ListSequencerMeasBitMap.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Members start at 1, so the default value 0 of this type matches no named member.
    /// </summary>
    public enum FLexCapMarkerTraceType
    {
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        Rfenvelope = 1,
        [ScpiName("MAXRfenvelop")]
        [GuiName("Max Hold")]
        Maxhold = 2,
        [ScpiName("MINRfenvelop")]
        [GuiName("Min Hold")]
        Minhold = 3,
    }

    /// <summary>
    /// Values are explicit. The last three members are aliases that reuse 26, 4 and 25, so turning
    /// such a value back into a name may give either alias.
    /// </summary>
    public enum FetchType
    {
        ALL = 1,
        PASS_FAIL_SEQUENCE = 2,
        FIRST_ERROR_FAIL = 3,
        ACQ_SPECIFIED = 4,
        ACQ_AND_STEP_SPECIFIED = 5,
        BASICIQ_I_PART_BINARY = 6,
        BASICIQ_Q_PART_BINARY = 7,
        ACTUAL_AVERAGE_NUM = 8,	/* Used in Flex Cap App for Specifying the Number of Lost Slots */
        LTE_SPECTRUM_FLATNESS_TRACE = 9,
        LTE_SPECTRUM_FLATNESS_RIPPLE = 10,
        LTE_INBAND_EMISSION = 11,
        LTE_INBAND_EMISSION_MARGIN = 12,
        LTE_DETECTED_SLOT_NUM = 13,
        EPVT_UPPER_MARGIN = 14,
        EPVT_UPPER_MARGIN_TIME = 15,
        EPVT_LOWER_MARGIN = 16,
        EPVT_LOWER_MARGIN_TIME = 17,
        EPVT_USEFUL_UPPER_MARGIN = 18,
        EPVT_USEFUL_UPPER_MARGIN_TIME = 19,
        EPVT_USEFUL_LOWER_MARGIN = 20,
        EPVT_USEFUL_LOWER_MARGIN_TIME = 21,
        TDSCDMA_PVT_TRACE = 22,
        TDSCDMA_PVT_UPPER_LIMIT = 23,
        LTETDD_PVT_TRACE = 24,
        SPECIFIED_RESULT = 25,
        WCDMA_ILPC = 26,
        WLAN_FLATNESS_TRACE = 27,
        WLAN_SEM_TRACE = 28,
        LTE_TIMINGOFFSETPERANT_TRACE = 29,
        FLEXCAP_FETCH_IPLC = WCDMA_ILPC,
        FLEXCAP_FETCH_RESULTS_ALL = ACQ_SPECIFIED,
        FLEXCAP_FETCH_SPECIFIED_RESULT = SPECIFIED_RESULT,
    }

    /// <summary>
    /// RESULT is 0, so it is this type's default value.
    /// </summary>
    public enum FlexCapViewSelect
    {
        [ScpiName("RESult")]
        [GuiName("Result")]
        RESULT = 0,

        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RFENVELOPE = 1,
    }

    /// <summary>
    /// Each delegate takes an index, plus acquisition and step numbers in the longer forms, and
    /// returns one ListValue.
    /// </summary>
    public delegate Keysight.Ccl.Api.UI.ListValue MeasReadFetchSequenceDelegate(int index);
    public delegate Keysight.Ccl.Api.UI.ListValue MeasReadFetchAcqDelegate(int index, int acqNumber);
    public delegate Keysight.Ccl.Api.UI.ListValue MeasReadFetchAcqAndStepDelegate(int index, int acqNumber, int stepNumber, FetchType fetchType);
    public delegate Keysight.Ccl.Api.UI.ListValue MeasReadFetchAcqAndStepSpecifiedResultDelegate(int index, int acqNumber, int stepNumber, ListSequencerMeasBitMap measBitmap, string result);


    public interface IFlexCapRemoteResultDefinition
    {
        /// <summary>
        /// Results are written into the float segment the caller passes in. Only this method
        /// returns a bool, and it selects the result by name.
        /// </summary>
        bool GetSpecifiedRemoteResult(MeasurementDescriptorBase md, string resultName, FlexCapArraySegment<float> resultArray);
        void GetNormalRemoteResult(MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray);
        void GetAllRemoteResult(MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray);
        ListSequencerMeasBitMap MeasBitmap { get; }
        String MeasurementName { get; }
        int ResultLength { get; }
    }
}
