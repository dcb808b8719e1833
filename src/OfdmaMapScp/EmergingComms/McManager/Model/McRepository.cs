using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.Model
{
    #region Class
    /// <summary>
    /// The whole multi-carrier setup read by McManager.API.Import; every public field is part of
    /// the XML. The default split is consistent: 0.0025 + 0.0025 = 0.005 for the frame, and 0.0025
    /// / 0.005 gives the DURatio of 50. Nothing in this class keeps these three fields in step when
    /// one changes.
    /// </summary>
    public class McRepository
    {
        #region Public members

        /// <summary>
        /// Output mode setting
        /// </summary>
        public OutputModeType OutputMode;

        /// <summary>
        /// Marker 2 source setting
        /// </summary>
        public MarkerSourceType Marker2Source;

        /// <summary>
        /// Generator ID
        /// </summary>
        public int SigGenNumber = 1;

        /// <summary>
        /// Waveform file name
        /// </summary>
        public String WaveformName = "Untitled";

        /// <summary>
        /// Waveform file comment
        /// </summary>
        public String Comment = "";
        #region PHY
        /// <summary>
        /// Number of frames
        /// </summary>
        public int BuildFrames = 1;

        /// <summary>
        /// Guard period
        /// </summary>
        public GuardPeriodType GuardPeriod = GuardPeriodType.GuardPeriod_1_8;

        /// <summary>
        /// Frame duration
        /// </summary>
        public FrameDurationType FrameDuration = FrameDurationType.FT_050;

        /// <summary>
        /// Downlink portion of the frame
        /// </summary>
        public decimal DownlinkDuration = 0.0025m;

        /// <summary>
        /// Uplink portion of the frame
        /// </summary>
        public decimal UplinkDuration = 0.0025m;

        /// <summary>
        /// Define DL:UL Ratio
        /// </summary>
        public decimal DURatio = 50.0m;

        /// <summary>
        /// Marker 1 source setting
        /// </summary>
        public MarkerSourceType Marker1Source = MarkerSourceType.FRAME_START;

        /// <summary>
        /// Marker3 Source
        /// </summary>
        public MarkerSourceType Marker3Source = MarkerSourceType.BURST_ENVELOPE;

        /// <summary>
        /// Marker4 Source
        /// </summary>
        public MarkerSourceType Marker4Source = MarkerSourceType.ALC_HOLD;

        /// <summary>
        /// ALC Reference Offset
        /// </summary>
        public decimal AlcReferenceOffset = 0.0m;

        /// <summary>
        /// ALC Reference Offset
        /// </summary>
        public decimal AlcReferenceOffsetSlaveAntenna = 0.0m;

        public decimal SymbolRolloff = 5m;

        public decimal QuadPhaseAngle = 0.0m;

        public decimal QuadGain = 0.0m;
        #endregion
        #endregion

        /// <summary>
        /// Configurtion set contail all the carrier RadioStandard 
        /// </summary>
        public CarrierConfigrationSet ConfigurationSet;

        /// <summary>
        /// Whether the configuration set is modified
        /// </summary>
        public bool IsConfigurationSetModified;

         /// <summary>
        /// Whether the IQ Map is swapped
        /// </summary>
        public bool IqMapSwapped;

        /// <summary>
        /// Carriers
        /// </summary>
        public CarrierParam[] Carriers;

        #region Constructor
        public McRepository()
        {
            // An empty array rather than null, so a new repository shows zero carriers to code and
            // to XML output.
            Carriers = new CarrierParam[0];
            CreateSigGen();
        }

        #endregion
        #region Internal Methods
        internal void CreateSigGen()
        {
        }
        #endregion
    }
    #endregion
}
