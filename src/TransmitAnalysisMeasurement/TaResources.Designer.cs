using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Strongly-typed resource class for looking up localized strings.
    /// </summary>
    [GeneratedCode("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [DebuggerNonUserCode]
    internal class TaResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TaResources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager temp = new ResourceManager("BriroDor.MeasCore.TransmitAnalysis.TaResources", typeof(TaResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AcqPointsMeasBar { get { return ResourceManager.GetString("AcqPointsMeasBar", resourceCulture); } }
        internal static string AcquisitionTime { get { return ResourceManager.GetString("AcquisitionTime", resourceCulture); } }
        internal static string AutoDetect { get { return ResourceManager.GetString("AutoDetect", resourceCulture); } }
        internal static string AUX1 { get { return ResourceManager.GetString("AUX1", resourceCulture); } }
        internal static string AvgHoldNumBinaryLeftText { get { return ResourceManager.GetString("AvgHoldNumBinaryLeftText", resourceCulture); } }
        internal static string AvgHoldNumBinaryRightText { get { return ResourceManager.GetString("AvgHoldNumBinaryRightText", resourceCulture); } }
        internal static string AvgHoldNumLabelText1 { get { return ResourceManager.GetString("AvgHoldNumLabelText1", resourceCulture); } }
        internal static string AvgModeLabelText1 { get { return ResourceManager.GetString("AvgModeLabelText1", resourceCulture); } }
        internal static string AvgPowerUpper { get { return ResourceManager.GetString("AvgPowerUpper", resourceCulture); } }
        internal static string CatagoryTitle_CarrierDrift { get { return ResourceManager.GetString("CatagoryTitle_CarrierDrift", resourceCulture); } }
        internal static string CatagoryTitle_CarrierFreqStabilityAndModAccuracy { get { return ResourceManager.GetString("CatagoryTitle_CarrierFreqStabilityAndModAccuracy", resourceCulture); } }
        internal static string CatagoryTitle_DiffPhaseEncoding { get { return ResourceManager.GetString("CatagoryTitle_DiffPhaseEncoding", resourceCulture); } }
        internal static string CatagoryTitle_GuardInterval { get { return ResourceManager.GetString("CatagoryTitle_GuardInterval", resourceCulture); } }
        internal static string CatagoryTitle_ICFT { get { return ResourceManager.GetString("CatagoryTitle_ICFT", resourceCulture); } }
        internal static string CatagoryTitle_ModChar { get { return ResourceManager.GetString("CatagoryTitle_ModChar", resourceCulture); } }
        internal static string CatagoryTitle_OutputPower { get { return ResourceManager.GetString("CatagoryTitle_OutputPower", resourceCulture); } }
        internal static string CatagoryTitle_PacketInfo { get { return ResourceManager.GetString("CatagoryTitle_PacketInfo", resourceCulture); } }
        internal static string CatagoryTitle_RelativeTransmitPower { get { return ResourceManager.GetString("CatagoryTitle_RelativeTransmitPower", resourceCulture); } }
        internal static string CatagoryTitle_ULP { get { return ResourceManager.GetString("CatagoryTitle_ULP", resourceCulture); } }
        internal static string CenterFreqAF { get { return ResourceManager.GetString("CenterFreqAF", resourceCulture); } }
        internal static string CenterFreqSoftkey { get { return ResourceManager.GetString("CenterFreqSoftkey", resourceCulture); } }
        internal static string CFSModChar { get { return ResourceManager.GetString("CFSModChar", resourceCulture); } }
        internal static string ChannelNum { get { return ResourceManager.GetString("ChannelNum", resourceCulture); } }
        internal static string DecimationRateAF { get { return ResourceManager.GetString("DecimationRateAF", resourceCulture); } }
        internal static string DecimationRateSoftKey { get { return ResourceManager.GetString("DecimationRateSoftKey", resourceCulture); } }
        internal static string Demod { get { return ResourceManager.GetString("Demod", resourceCulture); } }
        internal static string DH1 { get { return ResourceManager.GetString("DH1", resourceCulture); } }
        internal static string DH3 { get { return ResourceManager.GetString("DH3", resourceCulture); } }
        internal static string DH5 { get { return ResourceManager.GetString("DH5", resourceCulture); } }
        internal static string DM1 { get { return ResourceManager.GetString("DM1", resourceCulture); } }
        internal static string DM3 { get { return ResourceManager.GetString("DM3", resourceCulture); } }
        internal static string DM5 { get { return ResourceManager.GetString("DM5", resourceCulture); } }
        internal static string EDR2DH1 { get { return ResourceManager.GetString("EDR2DH1", resourceCulture); } }
        internal static string EDR2DH3 { get { return ResourceManager.GetString("EDR2DH3", resourceCulture); } }
        internal static string EDR2DH5 { get { return ResourceManager.GetString("EDR2DH5", resourceCulture); } }
        internal static string EDR2EV3 { get { return ResourceManager.GetString("EDR2EV3", resourceCulture); } }
        internal static string EDR2EV5 { get { return ResourceManager.GetString("EDR2EV5", resourceCulture); } }
        internal static string EDR3DH1 { get { return ResourceManager.GetString("EDR3DH1", resourceCulture); } }
        internal static string EDR3DH3 { get { return ResourceManager.GetString("EDR3DH3", resourceCulture); } }
        internal static string EDR3DH5 { get { return ResourceManager.GetString("EDR3DH5", resourceCulture); } }
        internal static string EDR3EV3 { get { return ResourceManager.GetString("EDR3EV3", resourceCulture); } }
        internal static string EDR3EV5 { get { return ResourceManager.GetString("EDR3EV5", resourceCulture); } }
        internal static string FFT { get { return ResourceManager.GetString("FFT", resourceCulture); } }
        internal static string FftPointsMeasBar { get { return ResourceManager.GetString("FftPointsMeasBar", resourceCulture); } }
        internal static string Frequency { get { return ResourceManager.GetString("Frequency", resourceCulture); } }
        internal static string HV3 { get { return ResourceManager.GetString("HV3", resourceCulture); } }
        internal static string Invalid { get { return ResourceManager.GetString("Invalid", resourceCulture); } }
        internal static string IQErrorView { get { return ResourceManager.GetString("IQErrorView", resourceCulture); } }
        internal static string LayoutAF { get { return ResourceManager.GetString("LayoutAF", resourceCulture); } }
        internal static string LayoutSoftkey { get { return ResourceManager.GetString("LayoutSoftkey", resourceCulture); } }
        internal static string LEReference { get { return ResourceManager.GetString("LEReference", resourceCulture); } }
        internal static string MeasTimeAF { get { return ResourceManager.GetString("MeasTimeAF", resourceCulture); } }
        internal static string MeasTimeSoftkey { get { return ResourceManager.GetString("MeasTimeSoftkey", resourceCulture); } }
        internal static string MeasTitle_99pctEvm { get { return ResourceManager.GetString("MeasTitle_99pctEvm", resourceCulture); } }
        internal static string MeasTitle_Average { get { return ResourceManager.GetString("MeasTitle_Average", resourceCulture); } }
        internal static string MeasTitle_AvgPower { get { return ResourceManager.GetString("MeasTitle_AvgPower", resourceCulture); } }
        internal static string MeasTitle_BER { get { return ResourceManager.GetString("MeasTitle_BER", resourceCulture); } }
        internal static string MeasTitle_BitErrors { get { return ResourceManager.GetString("MeasTitle_BitErrors", resourceCulture); } }
        internal static string MeasTitle_DeltaF1Avg { get { return ResourceManager.GetString("MeasTitle_DeltaF1Avg", resourceCulture); } }
        internal static string MeasTitle_DeltaF2Avg { get { return ResourceManager.GetString("MeasTitle_DeltaF2Avg", resourceCulture); } }
        internal static string MeasTitle_ErroredPackets { get { return ResourceManager.GetString("MeasTitle_ErroredPackets", resourceCulture); } }
        internal static string MeasTitle_EvmPeak { get { return ResourceManager.GetString("MeasTitle_EvmPeak", resourceCulture); } }
        internal static string MeasTitle_EvmRms { get { return ResourceManager.GetString("MeasTitle_EvmRms", resourceCulture); } }
        internal static string MeasTitle_FreqOffset { get { return ResourceManager.GetString("MeasTitle_FreqOffset", resourceCulture); } }
        internal static string MeasTitle_FreqOffsetOmegaI { get { return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaI", resourceCulture); } }
        internal static string MeasTitle_FreqOffsetOmegaIPlusO { get { return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaIPlusO", resourceCulture); } }
        internal static string MeasTitle_FreqOffsetOmegaO { get { return ResourceManager.GetString("MeasTitle_FreqOffsetOmegaO", resourceCulture); } }
        internal static string MeasTitle_MaxDrift { get { return ResourceManager.GetString("MeasTitle_MaxDrift", resourceCulture); } }
        internal static string MeasTitle_MaxDriftRate { get { return ResourceManager.GetString("MeasTitle_MaxDriftRate", resourceCulture); } }
        internal static string MeasTitle_MaxFreq { get { return ResourceManager.GetString("MeasTitle_MaxFreq", resourceCulture); } }
        internal static string MeasTitle_Maximum { get { return ResourceManager.GetString("MeasTitle_Maximum", resourceCulture); } }
        internal static string MeasTitle_Minimum { get { return ResourceManager.GetString("MeasTitle_Minimum", resourceCulture); } }
        internal static string MeasTitle_PacketLength { get { return ResourceManager.GetString("MeasTitle_PacketLength", resourceCulture); } }
        internal static string MeasTitle_PacketType { get { return ResourceManager.GetString("MeasTitle_PacketType", resourceCulture); } }
        internal static string MeasTitle_PDPSK { get { return ResourceManager.GetString("MeasTitle_PDPSK", resourceCulture); } }
        internal static string MeasTitle_PeakPower { get { return ResourceManager.GetString("MeasTitle_PeakPower", resourceCulture); } }
        internal static string MeasTitle_PER { get { return ResourceManager.GetString("MeasTitle_PER", resourceCulture); } }
        internal static string MeasTitle_PGFSK { get { return ResourceManager.GetString("MeasTitle_PGFSK", resourceCulture); } }
        internal static string MeasTitle_PGFSKOverPDPSK { get { return ResourceManager.GetString("MeasTitle_PGFSKOverPDPSK", resourceCulture); } }
        internal static string MeasurementName { get { return ResourceManager.GetString("MeasurementName", resourceCulture); } }
        internal static string Numeric { get { return ResourceManager.GetString("Numeric", resourceCulture); } }
        internal static string PacketType { get { return ResourceManager.GetString("PacketType", resourceCulture); } }
        internal static string PacketTypeButton { get { return ResourceManager.GetString("PacketTypeButton", resourceCulture); } }
        internal static string QuadView { get { return ResourceManager.GetString("QuadView", resourceCulture); } }
        internal static string Results { get { return ResourceManager.GetString("Results", resourceCulture); } }
        internal static string RFEnvelope { get { return ResourceManager.GetString("RFEnvelope", resourceCulture); } }
        internal static string RfSpectrum { get { return ResourceManager.GetString("RfSpectrum", resourceCulture); } }
        internal static string SampleIntervalAF { get { return ResourceManager.GetString("SampleIntervalAF", resourceCulture); } }
        internal static string SampleIntervalSoftKey { get { return ResourceManager.GetString("SampleIntervalSoftKey", resourceCulture); } }
        internal static string SampleRateMeasBar { get { return ResourceManager.GetString("SampleRateMeasBar", resourceCulture); } }
        internal static string Stability_Mod { get { return ResourceManager.GetString("Stability_Mod", resourceCulture); } }
        internal static string Waveform { get { return ResourceManager.GetString("Waveform", resourceCulture); } }
        internal static string XRefValueAF { get { return ResourceManager.GetString("XRefValueAF", resourceCulture); } }
        internal static string XRefValueSoftkey { get { return ResourceManager.GetString("XRefValueSoftkey", resourceCulture); } }
        internal static string XScalePerDivAF { get { return ResourceManager.GetString("XScalePerDivAF", resourceCulture); } }
        internal static string XScalePerDivSoftkey { get { return ResourceManager.GetString("XScalePerDivSoftkey", resourceCulture); } }
    }
}
