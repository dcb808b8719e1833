namespace BriroDor.Measurements.IbemMeasurement {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class IbemResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IbemResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.MeasCore.Ibem.IbemResources", typeof(IbemResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AcqPointsMeasBar {
            get {
                return ResourceManager.GetString("AcqPointsMeasBar", resourceCulture);
            }
        }
        
        internal static string AcquisitionTime {
            get {
                return ResourceManager.GetString("AcquisitionTime", resourceCulture);
            }
        }
        
        internal static string AvgHoldNumBinaryLeftText {
            get {
                return ResourceManager.GetString("AvgHoldNumBinaryLeftText", resourceCulture);
            }
        }
        
        internal static string AvgHoldNumBinaryRightText {
            get {
                return ResourceManager.GetString("AvgHoldNumBinaryRightText", resourceCulture);
            }
        }
        
        internal static string AvgHoldNumLabelText1 {
            get {
                return ResourceManager.GetString("AvgHoldNumLabelText1", resourceCulture);
            }
        }
        
        internal static string AvgModeLabelText1 {
            get {
                return ResourceManager.GetString("AvgModeLabelText1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_CarrierDrift {
            get {
                return ResourceManager.GetString("CatagoryTitle_CarrierDrift", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_CarrierDrift1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_CarrierDrift1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_CarrierFreqStabilityAndModAccuracy {
            get {
                return ResourceManager.GetString("CatagoryTitle_CarrierFreqStabilityAndModAccuracy", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_CarrierFreqStabilityAndModAccuracy1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_CarrierFreqStabilityAndModAccuracy1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_DiffPhaseEncoding {
            get {
                return ResourceManager.GetString("CatagoryTitle_DiffPhaseEncoding", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_DiffPhaseEncoding1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_DiffPhaseEncoding1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_GuardInterval {
            get {
                return ResourceManager.GetString("CatagoryTitle_GuardInterval", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_GuardInterval1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_GuardInterval1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_ICFT {
            get {
                return ResourceManager.GetString("CatagoryTitle_ICFT", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_ICFT1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_ICFT1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_ModChar {
            get {
                return ResourceManager.GetString("CatagoryTitle_ModChar", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_ModChar1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_ModChar1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_OutputPower {
            get {
                return ResourceManager.GetString("CatagoryTitle_OutputPower", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_OutputPower1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_OutputPower1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_PacketInfo {
            get {
                return ResourceManager.GetString("CatagoryTitle_PacketInfo", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_PacketInfo1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_PacketInfo1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_RelativeTransmitPower {
            get {
                return ResourceManager.GetString("CatagoryTitle_RelativeTransmitPower", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_RelativeTransmitPower1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_RelativeTransmitPower1", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_ULP {
            get {
                return ResourceManager.GetString("CatagoryTitle_ULP", resourceCulture);
            }
        }
        
        internal static string CatagoryTitle_ULP1 {
            get {
                return ResourceManager.GetString("CatagoryTitle_ULP1", resourceCulture);
            }
        }
        
        internal static string CenterFreqAF {
            get {
                return ResourceManager.GetString("CenterFreqAF", resourceCulture);
            }
        }
        
        internal static string CenterFreqSoftkey {
            get {
                return ResourceManager.GetString("CenterFreqSoftkey", resourceCulture);
            }
        }
        
        internal static string ChannelNum {
            get {
                return ResourceManager.GetString("ChannelNum", resourceCulture);
            }
        }
        
        internal static string ChannelNum1 {
            get {
                return ResourceManager.GetString("ChannelNum1", resourceCulture);
            }
        }
        
        internal static string DecimationRateAF {
            get {
                return ResourceManager.GetString("DecimationRateAF", resourceCulture);
            }
        }
        
        internal static string DecimationRateSoftKey {
            get {
                return ResourceManager.GetString("DecimationRateSoftKey", resourceCulture);
            }
        }
        
        internal static string Demod {
            get {
                return ResourceManager.GetString("Demod", resourceCulture);
            }
        }
        
        internal static string FFT {
            get {
                return ResourceManager.GetString("FFT", resourceCulture);
            }
        }
        
        internal static string FftPointsMeasBar {
            get {
                return ResourceManager.GetString("FftPointsMeasBar", resourceCulture);
            }
        }
        
        internal static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        internal static string Frequency1 {
            get {
                return ResourceManager.GetString("Frequency1", resourceCulture);
            }
        }
        
        internal static string LayoutAF {
            get {
                return ResourceManager.GetString("LayoutAF", resourceCulture);
            }
        }
        
        internal static string LayoutSoftkey {
            get {
                return ResourceManager.GetString("LayoutSoftkey", resourceCulture);
            }
        }
        
        internal static string MeasMethod {
            get {
                return ResourceManager.GetString("MeasMethod", resourceCulture);
            }
        }
        
        internal static string MeasTimeAF {
            get {
                return ResourceManager.GetString("MeasTimeAF", resourceCulture);
            }
        }
        
        internal static string MeasTimeSoftkey {
            get {
                return ResourceManager.GetString("MeasTimeSoftkey", resourceCulture);
            }
        }
        
        internal static string MeasTitle_99pctEvm {
            get {
                return ResourceManager.GetString("MeasTitle_99pctEvm", resourceCulture);
            }
        }
        
        internal static string MeasTitle_99pctEvm1 {
            get {
                return ResourceManager.GetString("MeasTitle_99pctEvm1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_Average {
            get {
                return ResourceManager.GetString("MeasTitle_Average", resourceCulture);
            }
        }
        
        internal static string MeasTitle_Average1 {
            get {
                return ResourceManager.GetString("MeasTitle_Average1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_AvgPower {
            get {
                return ResourceManager.GetString("MeasTitle_AvgPower", resourceCulture);
            }
        }
        
        internal static string MeasTitle_AvgPower1 {
            get {
                return ResourceManager.GetString("MeasTitle_AvgPower1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_BER {
            get {
                return ResourceManager.GetString("MeasTitle_BER", resourceCulture);
            }
        }
        
        internal static string MeasTitle_BER1 {
            get {
                return ResourceManager.GetString("MeasTitle_BER1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_BitErrors {
            get {
                return ResourceManager.GetString("MeasTitle_BitErrors", resourceCulture);
            }
        }
        
        internal static string MeasTitle_BitErrors1 {
            get {
                return ResourceManager.GetString("MeasTitle_BitErrors1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_DeltaF1Avg {
            get {
                return ResourceManager.GetString("MeasTitle_DeltaF1Avg", resourceCulture);
            }
        }
        
        internal static string MeasTitle_DeltaF1Avg1 {
            get {
                return ResourceManager.GetString("MeasTitle_DeltaF1Avg1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_DeltaF2Avg {
            get {
                return ResourceManager.GetString("MeasTitle_DeltaF2Avg", resourceCulture);
            }
        }
        
        internal static string MeasTitle_DeltaF2Avg1 {
            get {
                return ResourceManager.GetString("MeasTitle_DeltaF2Avg1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_ErroredPackets {
            get {
                return ResourceManager.GetString("MeasTitle_ErroredPackets", resourceCulture);
            }
        }
        
        internal static string MeasTitle_ErroredPackets1 {
            get {
                return ResourceManager.GetString("MeasTitle_ErroredPackets1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_EvmPeak {
            get {
                return ResourceManager.GetString("MeasTitle_EvmPeak", resourceCulture);
            }
        }
        
        internal static string MeasTitle_EvmPeak1 {
            get {
                return ResourceManager.GetString("MeasTitle_EvmPeak1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_EvmRms {
            get {
                return ResourceManager.GetString("MeasTitle_EvmRms", resourceCulture);
            }
        }
        
        internal static string MeasTitle_EvmRms1 {
            get {
                return ResourceManager.GetString("MeasTitle_EvmRms1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffset {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffset", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffset1 {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffset1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffsetOmegaI {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaI", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffsetOmegaI1 {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaI1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffsetOmegaIPlusO {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaIPlusO", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffsetOmegaIPlusO1 {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaIPlusO1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffsetOmegaO {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaO", resourceCulture);
            }
        }
        
        internal static string MeasTitle_FreqOffsetOmegaO1 {
            get {
                return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaO1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_MaxDrift {
            get {
                return ResourceManager.GetString("MeasTitle_MaxDrift", resourceCulture);
            }
        }
        
        internal static string MeasTitle_MaxDrift1 {
            get {
                return ResourceManager.GetString("MeasTitle_MaxDrift1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_MaxDriftRate {
            get {
                return ResourceManager.GetString("MeasTitle_MaxDriftRate", resourceCulture);
            }
        }
        
        internal static string MeasTitle_MaxDriftRate1 {
            get {
                return ResourceManager.GetString("MeasTitle_MaxDriftRate1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_MaxFreq {
            get {
                return ResourceManager.GetString("MeasTitle_MaxFreq", resourceCulture);
            }
        }
        
        internal static string MeasTitle_MaxFreq1 {
            get {
                return ResourceManager.GetString("MeasTitle_MaxFreq1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_Maximum {
            get {
                return ResourceManager.GetString("MeasTitle_Maximum", resourceCulture);
            }
        }
        
        internal static string MeasTitle_Maximum1 {
            get {
                return ResourceManager.GetString("MeasTitle_Maximum1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_Minimum {
            get {
                return ResourceManager.GetString("MeasTitle_Minimum", resourceCulture);
            }
        }
        
        internal static string MeasTitle_Minimum1 {
            get {
                return ResourceManager.GetString("MeasTitle_Minimum1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PacketLength {
            get {
                return ResourceManager.GetString("MeasTitle_PacketLength", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PacketLength1 {
            get {
                return ResourceManager.GetString("MeasTitle_PacketLength1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PacketType {
            get {
                return ResourceManager.GetString("MeasTitle_PacketType", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PacketType1 {
            get {
                return ResourceManager.GetString("MeasTitle_PacketType1", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PDPSK {
            get {
                return ResourceManager.GetString("MeasTitle_PDPSK", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PeakPower {
            get {
                return ResourceManager.GetString("MeasTitle_PeakPower", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PER {
            get {
                return ResourceManager.GetString("MeasTitle_PER", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PGFSK {
            get {
                return ResourceManager.GetString("MeasTitle_PGFSK", resourceCulture);
            }
        }
        
        internal static string MeasTitle_PGFSKOverPDPSK {
            get {
                return ResourceManager.GetString("MeasTitle_PGFSKOverPDPSK", resourceCulture);
            }
        }
        
        internal static string MeasurementName {
            get {
                return ResourceManager.GetString("MeasurementName", resourceCulture);
            }
        }
        
        internal static string QuadView {
            get {
                return ResourceManager.GetString("QuadView", resourceCulture);
            }
        }
        
        internal static string RFEnvelope {
            get {
                return ResourceManager.GetString("RFEnvelope", resourceCulture);
            }
        }
        
        internal static string RfSpectrum {
            get {
                return ResourceManager.GetString("RfSpectrum", resourceCulture);
            }
        }
        
        internal static string SampleIntervalAF {
            get {
                return ResourceManager.GetString("SampleIntervalAF", resourceCulture);
            }
        }
        
        internal static string SampleIntervalSoftKey {
            get {
                return ResourceManager.GetString("SampleIntervalSoftKey", resourceCulture);
            }
        }
        
        internal static string SampleRateMeasBar {
            get {
                return ResourceManager.GetString("SampleRateMeasBar", resourceCulture);
            }
        }
        
        internal static string SpanDisabledMessage {
            get {
                return ResourceManager.GetString("SpanDisabledMessage", resourceCulture);
            }
        }
        
        internal static string Waveform {
            get {
                return ResourceManager.GetString("Waveform", resourceCulture);
            }
        }
        
        internal static string XRefValueAF {
            get {
                return ResourceManager.GetString("XRefValueAF", resourceCulture);
            }
        }
        
        internal static string XRefValueDisabledMessage {
            get {
                return ResourceManager.GetString("XRefValueDisabledMessage", resourceCulture);
            }
        }
        
        internal static string XRefValueSoftkey {
            get {
                return ResourceManager.GetString("XRefValueSoftkey", resourceCulture);
            }
        }
        
        internal static string XScalePerDivAF {
            get {
                return ResourceManager.GetString("XScalePerDivAF", resourceCulture);
            }
        }
        
        internal static string XScalePerDivDisabledMessage {
            get {
                return ResourceManager.GetString("XScalePerDivDisabledMessage", resourceCulture);
            }
        }
        
        internal static string XScalePerDivSoftkey {
            get {
                return ResourceManager.GetString("XScalePerDivSoftkey", resourceCulture);
            }
        }
    }
}
