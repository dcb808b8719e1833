// Stand-in for the host platform's data model: GsmBtsClass (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmBtsClass
    {
        Standard,
        Advanced,
        MultiCarrier,
        BtsLocal,
        BtsWide,
        LargeBTS,
        Local,
        WIDELOCALAREA,
        AAS_2Carrier,
        GsmBtsFrsEdgeX,
        LTE,
        WCDMA,
        ContMod,
        WideBand,
        Class3,
        PicoBTSStar,
        Wide,
        Macro,
        Multi,
        PrimaryAndSecondary,
        MacFileBts,
        MWA,
        BTS,
    }
}
