// Stand-in for the host platform's data model: MsrBopConfiguration (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MsrBopConfiguration
    {
        NBIoTCevmBebop,
        LTECevmBebop,
        LTEFddHBopSummary,
        BebopNrMsr,
        HardBop,
        LteAdv_Evm_2019,
        LteNBIoTFOfdm,
        NBIoT,
        EVDO_Fwd,
        BopTDSCDMA,
        EvdoRevAnalysis,
        BebopLteTddDetectPDSCHAccum,
        BebopLteTddDetectPDSCH,
        LTE_ADV,
        LTE,
        Cdma2kDownlink,
        Cdma2kUplinkIS95,
        Cdma2kUplinkC2k,
        WCDMABsTx,
        WCDMAMsSyncEvm,
        WCDMAMsTx,
        WCDMA_RX,
        WCDMA_TX,
        WCDMA_TX_SYNC_EVM,
        GSM,
    }
}
