// Stand-in for the host platform's measurement engines and signal processing: TestModelIdOf3gpp (BriroDor.MAC.WcdmaTestModelEntry).
namespace BriroDor.MAC.WcdmaTestModelEntry
{
    public enum TestModelIdOf3gpp
    {
        TM_NOT_SPECIFIED,
        TM1_R99_BTS_SCCPH_16DPCH,
        TM1_R99_BTS_SCCPH_32DPCH,
        TM1_R99_BTS_SCCPH_64DPCH,
        TM2_HS_DSCH_SCCPCH,
        TM3_HS_DSCH_SCCPCH_16DPCH,
        TM3_HS_DSCH_SCCPCH_32DPCH,
        TM4_HS_DSCH,
        TM4_HS_DSCH_CPICH,
        TM5_1_HS_SCCH_2CODE,
        TM5_1_HS_SCCH_4CODE,
        TM5_1_HS_SCCH_8CODE,
        APPLICATIONTM11,
        TM1w16Dpch,
        TM1w32Dpch,
        TM1w64Dpch,
        TM2,
        TM3w16Dpch,
        TM3w32Dpch,
        TM4,
        TM4wCpich,
        TM5Hspdsch2,
        TM5Hspdsch4,
        TM5Hspdsch8,
        TM6Hspdsch8,
        TM1w4DpchwSccpch,
        TM1w8DpchwSccpch,
        TM3w4DpchwSccpch,
        TM3w8DpchwSccpch,
        TM5Dpch4,
        TM6Dpch4,
    }
}
