// Stand-in for the host platform's data model: MsrBopConfiguration (BriroDor.Types).
namespace BriroDor.Types
{
    public struct MsrBopConfiguration
    {
        public static object NBIoTCevmBebop { get; set; }
        public static object LTECevmBebop { get; set; }
        public static object LTEFddHBopSummary { get; set; }
        public static object BebopNrMsr { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration HardBop { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration LteAdv_Evm_2019 { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration LteNBIoTFOfdm { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration NBIoT { get; set; }
        public static object EVDO_Fwd { get; set; }
        public static System.Nullable<BriroDor.Types.MsrBopConfiguration> BopTDSCDMA { get; set; }
        public static object EvdoRevAnalysis { get; set; }
        public static object BebopLteTddDetectPDSCHAccum { get; set; }
        public static object BebopLteTddDetectPDSCH { get; set; }
        public static object LTE_ADV { get; set; }
        public static object LTE { get; set; }
        public static System.Nullable<BriroDor.Types.MsrBopConfiguration> Cdma2kDownlink { get; set; }
        public static object Cdma2kUplinkIS95 { get; set; }
        public static System.Nullable<BriroDor.Types.MsrBopConfiguration> Cdma2kUplinkC2k { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration WCDMABsTx { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration WCDMAMsSyncEvm { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration WCDMAMsTx { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration WCDMA_RX { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration WCDMA_TX { get; set; }
        public static global::BriroDor.Types.MsrBopConfiguration WCDMA_TX_SYNC_EVM { get; set; }
    }
}
