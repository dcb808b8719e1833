/*
 * Holds the shared string keys under which CCDF measurement settings, marker state, results and
 * slot-view values are stored and looked up, plus integer codes for marker types. The keys are
 * plain values with no behaviour of their own. Any code that reads or writes a parameter must use
 * exactly the same string, so renaming a field is harmless but changing a string breaks every
 * lookup that spells it out literally. Several keys are taken from other modes' name classes, so
 * the CCDF measurement addresses the very settings those modes store.
 */
namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// Marker type codes; the three values 1, 2 and 4 each occupy a different single bit.
    /// </summary>
    public class MarkerTypeNum
    {
        public static readonly int Normal = 1;
        public static readonly int Delta = 2;
        public static readonly int Off = 4;
    }

    internal class MarkerEnums
    {
    }

    /// <summary>
    /// Most keys carry a "Ccdf" prefix, but some do not, such as ChannelFilterShape, StoreRefTrace,
    /// EnforceAutoAtten, Radio Device and Center Frequency. Those name the same entry as any other
    /// code using the bare string. Members declared const can appear in switch cases and attribute
    /// arguments; the static readonly ones cannot.
    /// </summary>
    public class NameStrings
    {
        public static readonly string TriggerSource = "CcdfTriggerSource";
        public static readonly string AcquisitionPoints = "CcdfAcquisitionPoints";
        public const string ChannelFilterShape = "ChannelFilterShape";
        public const string ChannelFilterAlpha = "ChannelFilterAlpha";
        public static readonly string InformationBw = "CcdfInformationBw";
        public static readonly string CurrentCounts = "CcdfCurrentCounts";
        public static readonly string TargetCounts = "CcdfTargetCounts";
        public static readonly string MeasInterval = "CcdfMeasInterval";
        public static readonly string MeasCycles = "CcdfMeasCycles";
        public static readonly string XScalePerDiv = "CcdfXScalePerDiv";
        public const string StoreRefTrace = "StoreRefTrace";
        public static readonly string RefTraceVisible = "CcdfRefTraceVisible";
        public static readonly string GaussTraceVisible = "CcdfGaussTraceVisible";
        
        // Marker commom
        public static readonly string MarkerXPosition = "CcdfMarkerXPosition";
        public static readonly string MarkerAbsXPosition = "CcdfMarkerAbsXPosition";
        public static readonly string MarkerXIndex = "CcdfMarkerXIndex";
        public static readonly string MarkerYPosition = "CcdfMarkerYPosition";
        public static readonly string MarkerState = "CcdfMarkerState";
        public static readonly string SelectedMarker = "CcdfSelectedMarker";
        public static readonly string MarkerType = "CcdfMarkerType";
        public static readonly string MarkerTrace = "CcdfMarkerTrace";
        public static readonly string MarkerRefTrace = "CcdfMarkerRefTrace";
        public static readonly string MarkerCoupling = "CcdfMarkerCoupling";
        public static readonly string IsAnyMarkerOn = "CcdfIsAnyMarkerOn";
        public static readonly string IsMarkerFctnOn = "CcdfIsMarkerFctnOn";
        
        // Amplitude
        public static readonly string EnforceAutoAtten = "EnforceAutoAtten";

        // Results
        public static readonly string AveragePowDbm = "CcdfAveragePowDbm";
        public static readonly string AveragePowPercent = "CcdfAveragePowPercent";
        public static readonly string OneHundredthPerValue = "CcdfOneHundredthPerValue";
        public static readonly string OnePerValue = "CcdfOnePerValue";
        public static readonly string OneTenthPerValue = "CcdfOneTenthPerValue";
        /// <summary>
        /// The stored string is CcdfOneTenThousandthPerValue rather than the prefix plus the field
        /// name, so a key built from the field name would not match.
        /// </summary>
        public static readonly string TenThousandthPerValue = "CcdfOneTenThousandthPerValue";
        public static readonly string OneThousandthPerValue = "CcdfOneThousandthPerValue";
        public static readonly string PeakAbsValue = "CcdfPeakAbsValue";
        public static readonly string PeakRelValue = "CcdfPeakRelValue";
        public static readonly string TenPerValue = "CcdfTenPerValue";
        
        public static readonly string FakeCenterFreq = "CcdfFakeCenterFreq";
        public static readonly string FakeSpan = "CcdfFakeSpan";
        public static readonly string FakeMarkerTrace = "CcdfFakeMarkerTrace";

        //For Slot View display
        public static readonly string SlotNum = "CcdfSlotNum";
        public static readonly string RfEnvelopeTrace = "CcdfRfEnvelopeTrace";
        public static readonly string SlotState = "CcdfSlotState";
        public static readonly string SlotStartTime = "CcdfSlotStartTime";
        public static readonly string SlotWidthTime = "CcdfSlotWidthTime";
        public static readonly string SlotViewState = "CcdfSlotViewState";
        public static readonly string TriggerDiffTime = "CcdfTriggerDifftime";
        public static readonly string SlotViewDspMargin = "CcdfSlotViewDisplayMargin";
        public static readonly string SlotViewSampleTime = "CcdfSlotViewSampleTime";
        /// <summary>
        /// The key contains a space and must be matched exactly, while its _Display companion holds
        /// only the shorter "Meas Offset" text. The LTE TDD key below is the same string that
        /// TddLteCcdfParamsDepInfoHelper.AdjustMeasOffset reads as a literal.
        /// </summary>
        public const string CDMA1XEVDO_CCDF_Meas_MeasOffset = "CDMA1XEVDO_CCDF_Meas_Meas Offset";
        public const string CDMA1XEVDO_CCDF_Meas_MeasOffset_Display = "Meas Offset";

        public const string LTETDD_CCDF_Meas_MeasOffset = "LTETDD_CCDF_Meas_Meas Offset";
        public const string LTETDD_CCDF_Meas_MeasOffset_Display = "Meas Offset";
        public static readonly string Dummy = "CcdfDummyParam";

        // Keys of the settings that the hosting modes store
        public static readonly string RadioDevice = "Radio Device";
        /// <summary>
        /// These keys are read from the owning name classes' own constants, so each always equals
        /// the string those classes use. Radio Device and Center Frequency are spelled out here and
        /// include spaces.
        /// </summary>
        public static readonly string RadioStandard = global::BriroDor.Names.RadioStandard;
        public static readonly string WimaxOfdmaRadioStd = "WimaxOfdmaRadioStd";
        public static readonly string WimaxOfdmaPredefY05 = "WimaxOfdmaPredefY05";
        public static readonly string WimaxOfdmaPredefWiBro = "WimaxOfdmaPredefWiBro";
        public static readonly string ModeLTEPresetToStandardState = "ModeLTEPresetToStandardState";
        public static readonly string WLANRadioStd = global::BriroDor.Measurements.WlanNameStringModeSetup.RadioStd;
        public static readonly string ChannelModeVersion = global::BriroDor.Measurements.DigitalVideoNameStringModeSetup.RadioStd;
        public static readonly string ChannelModeBandwidth = global::BriroDor.Measurements.DigitalVideoNameStringModeSetup.RadioBW;
        public static readonly string RadioStd = global::BriroDor.Measurements.ISDBTNameStrings.RadioStd;
        public static readonly string RadioBw = global::BriroDor.Measurements.ISDBTNameStrings.RadioBW;
        public static readonly string SegNumEnum = global::BriroDor.Measurements.ISDBTNameStrings.SegNumEnum;
        public static readonly string CenterFrequency = "Center Frequency";
    }
}
