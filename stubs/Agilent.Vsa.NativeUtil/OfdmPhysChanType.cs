// Stand-in for the host platform's VSA engine: OfdmPhysChanType (Agilent.Vsa.NativeUtil).
namespace Agilent.Vsa.NativeUtil
{
    public enum OfdmPhysChanType
    {
        NR5G_UL_Prach,
        Nr5g_DMRS_UEA_SemiOpenloop,
        LteMixed_UnusedSpecialSubFrame,
        NR5G_UL_VSA_DMRS1_DMA_Blank,
        LteNbIoT_DMRS,
        LteUplink_Dmrs,
        NR5G_UL_PtrsUEB,
        LteNbIoT_SRS,
        LteMixed_Srs,
        LteUplink_Srs,
    }
}
