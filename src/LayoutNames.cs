/*
 * Declares layout names as const strings, one per measurement view, each spelled exactly as its
 * field name. Most views come as a Gate and NoGate pair. The Mc and Msr variants add CarrierInfo
 * and, for Acp, OuterInner forms. The class holds no state, and anything matching a layout sees
 * only the text.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// Layout Names are set in the Xaml file with in each Measurement.
    /// The LogPlotMarkerTableLayout type is set with in each measurement that has a default marker table defined
    /// ie cdma2k ACP.  the rest of the Layouts are applied in the Framework ViewModel.
    /// </summary>
    public class LayoutNames
    {
        // Chp
        public const string ChpGateLayout = "ChpGateLayout";
        /// <summary>
        /// This completes the Chp pair. The broadcast variants below are not all paired: DVBTH and
        /// DTMB have Gate and NoGate RFSpectrum layouts, but ShoulderAtten and SpecWithMask exist
        /// only as NoGate.
        /// </summary>
        public const string ChpNoGateLayout = "ChpNoGateLayout";
        public const string WlanChpGateLayout = "WlanChpGateLayout";
        public const string WlanChpNoGateLayout = "WlanChpNoGateLayout";
        public const string McChpGateLayout = "McChpGateLayout";
        public const string McChpNoGateLayout = "McChpNoGateLayout";
        /// <summary>
        /// The Mc Chp carrier-info names spell the gate state as WithGate and WithoutGate, unlike
        /// the Gate and NoGate spelling every other pair here uses, including the Msr carrier-info
        /// pair.
        /// </summary>
        public const string McChpCarrierInfoWithGateLayout = "McChpCarrierInfoWithGateLayout";
        public const string McChpCarrierInfoWithoutGateLayout = "McChpCarrierInfoWithoutGateLayout";
        public const string DVBTHChpRFSpectrumGateLayout = "DVBTHChpRFSpectrumGateLayout";
        public const string DVBTHChpRFSpectrumNoGateLayout = "DVBTHChpRFSpectrumNoGateLayout";
        public const string DVBTHChpShoulderAttenNoGateLayout = "DVBTHChpShoulderAttenNoGateLayout";
        public const string DVBTHChpSpecWithMaskNoGateLayout = "DVBTHChpSpecWithMaskNoGateLayout";
        public const string DTMBChpRFSpectrumGateLayout = "DTMBChpRFSpectrumGateLayout";
        public const string DTMBChpRFSpectrumNoGateLayout = "DTMBChpRFSpectrumNoGateLayout";
        public const string DTMBChpShoulderAttenNoGateLayout = "DTMBChpShoulderAttenNoGateLayout";
        public const string DTMBChpSpecWithMaskNoGateLayout = "DTMBChpSpecWithMaskNoGateLayout";
        public const string ISDBTChpRFSpectrumGateLayout = "ISDBTChpRFSpectrumGateLayout";
        public const string ISDBTChpRFSpectrumNoGateLayout = "ISDBTChpRFSpectrumNoGateLayout";
        public const string ISDBTChpShoulderAttenNoGateLayout = "ISDBTChpShoulderAttenNoGateLayout";
        /// <summary>
        /// ISDBT and CMMB stop at ShoulderAtten and have no SpecWithMask layout.
        /// </summary>
        public const string CMMBChpRFSpectrumGateLayout = "CMMBChpRFSpectrumGateLayout";
        public const string CMMBChpRFSpectrumNoGateLayout = "CMMBChpRFSpectrumNoGateLayout";
        public const string CMMBChpShoulderAttenNoGateLayout = "CMMBChpShoulderAttenNoGateLayout";
        public const string MsrChpGateLayout = "MsrChpGateLayout";
        public const string MsrChpNoGateLayout = "MsrChpNoGateLayout";
        public const string MsrChpCarrierInfoGateLayout = "MsrChpCarrierInfoGateLayout";
        public const string MsrChpCarrierInfoNoGateLayout = "MsrChpCarrierInfoNoGateLayout";
        // Obw
        public const string ObwGateLayout = "ObwGateLayout";
        /// <summary>
        /// Obw, McObw, MsrObw and ObwBoundaries each come as a Gate and NoGate pair.
        /// </summary>
        public const string ObwNoGateLayout = "ObwNoGateLayout";

        // MC OBW
        public const string McObwGateLayout = "McObwGateLayout";
        public const string McObwNoGateLayout = "McObwNoGateLayout";

        // MSR OBW
        public const string MsrObwGateLayout = "MsrObwGateLayout";
        public const string MsrObwNoGateLayout = "MsrObwNoGateLayout";

        // Obw Boundries
        public const string ObwBoundariesGateLayout = "ObwBoundariesGateLayout";
        public const string ObwBoundariesNoGateLayout = "ObwBoundariesNoGateLayout";
        // TxP
        public const string TxPowerLayout = "TxPowerLayout";
        // Spur
        public const string SpurGateLayout = "SpurGateLayout";
        /// <summary>
        /// This completes the Spur pair, while TxPower above has a single layout with no gate
        /// state.
        /// </summary>
        public const string SpurNoGateLayout = "SpurNoGateLayout";

        // CCDF
        public const string CcdfLayout = "CcdfLayout";
        /// <summary>
        /// CCDF has one general layout plus slot views for TdsCdma and TddLte, with no gate
        /// variants.
        /// </summary>
        public const string TdsCdmaCcdfSlotViewLayout = "TdsCdmaCcdfSlotViewLayout";
        public const string TddLteCcdfSlotViewLayout = "TddLteCcdfSlotViewLayout";

        // Mon
        public const string MonGateLayout = "MonGateLayout";
        public const string MonNoGateLayout = "MonNoGateLayout";
        /// <summary>
        /// Mon carrier-info layouts exist in a plain form and an Msr form, each with Gate and
        /// NoGate.
        /// </summary>
        public const string MonCarrierInfoGateLayout = "MonCarrierInfoGateLayout";
        public const string MonCarrierInfoNoGateLayout = "MonCarrierInfoNoGateLayout";
        public const string MonMsrCarrierInfoGateLayout = "MonMsrCarrierInfoGateLayout";
        public const string MonMsrCarrierInfoNoGateLayout = "MonMsrCarrierInfoNoGateLayout";

        // Log Plot
        public const string LogPlotSingleGraphLayout = "LogPlotSingleGraphLayout";
        /// <summary>
        /// Log-plot layouts carry no gate state. They differ only by the view named: single graph,
        /// decade table, spur table or marker table.
        /// </summary>
        public const string LogPlotDecadeTableLayout = "LogPlotDecadeTableLayout";
        public const string LogPlotSpurTableLayout = "LogPlotSpurTableLayout";
        public const string LogPlotMarkerTableLayout = "LogPlotMarkerTableLayout";

        // Spot Frequency
        public const string SpotFreqGraphicalDeltaFreqLayout = "SpotFreqGraphicalDeltaFreqLayout";
        /// <summary>
        /// Spot-frequency graphical layouts split into DeltaFreq and NoDeltaFreq forms, beside a
        /// separate table view.
        /// </summary>
        public const string SpotFreqGraphicalNoDeltaFreqLayout = "SpotFreqGraphicalNoDeltaFreqLayout";
        public const string SpotFreqTableViewLayout = "SpotFreqTableViewLayout";

        // Acp
        public const string AcpGateLayout = "AcpGateLayout";
        public const string AcpNoGateLayout = "AcpNoGateLayout";
        /// <summary>
        /// Among the broadcast formats named in this class, only DTMB and CMMB have Acp layouts.
        /// </summary>
        public const string DTMBAcpGateLayout = "DTMBAcpGateLayout";
        public const string DTMBAcpNoGateLayout = "DTMBAcpNoGateLayout";
        public const string CMMBAcpGateLayout = "CMMBAcpGateLayout";
        public const string CMMBAcpNoGateLayout = "CMMBAcpNoGateLayout";
        public const string McAcpGateLayout = "McAcpGateLayout";
        public const string McAcpNoGateLayout = "McAcpNoGateLayout";
        /// <summary>
        /// OuterInner and CarrierInfo layouts exist only for the Mc and Msr Acp groups, each as a
        /// Gate and NoGate pair, and the Msr group mirrors the Mc group name for name.
        /// </summary>
        public const string McAcpOuterInnerGateLayout = "McAcpOuterInnerGateLayout";
        public const string McAcpOuterInnerNoGateLayout = "McAcpOuterInnerNoGateLayout";
        public const string McAcpCarrierInfoGateLayout = "McAcpCarrierInfoGateLayout";
        public const string McAcpCarrierInfoNoGateLayout = "McAcpCarrierInfoNoGateLayout";
        public const string MsrAcpGateLayout = "MsrAcpGateLayout";
        public const string MsrAcpNoGateLayout = "MsrAcpNoGateLayout";
        public const string MsrAcpOuterInnerGateLayout = "MsrAcpOuterInnerGateLayout";
        public const string MsrAcpOuterInnerNoGateLayout = "MsrAcpOuterInnerNoGateLayout";
        public const string MsrAcpCarrierInfoGateLayout = "MsrAcpCarrierInfoGateLayout";
        public const string MsrAcpCarrierInfoNoGateLayout = "MsrAcpCarrierInfoNoGateLayout";
    }

}
