// Stand-in for the host platform's measurement engines and signal processing: TestModelIdOf3gpp (BriroDor.MAC.WcdmaTestModelEntry).
namespace BriroDor.MAC.WcdmaTestModelEntry
{
    public class TestModelIdOf3gpp
    {
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp APPLICATIONTM11 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1_R99_BTS_SCCPH_16DPCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1_R99_BTS_SCCPH_32DPCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1_R99_BTS_SCCPH_64DPCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1w16Dpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1w32Dpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1w4DpchwSccpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1w64Dpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM1w8DpchwSccpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM2 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM2_HS_DSCH_SCCPCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM3_HS_DSCH_SCCPCH_16DPCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM3_HS_DSCH_SCCPCH_32DPCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM3w16Dpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM3w32Dpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM3w4DpchwSccpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM3w8DpchwSccpch { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM4 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM4_HS_DSCH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM4_HS_DSCH_CPICH { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM4wCpich { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5Dpch4 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5Hspdsch2 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5Hspdsch4 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5Hspdsch8 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5_1_HS_SCCH_2CODE { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5_1_HS_SCCH_4CODE { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM5_1_HS_SCCH_8CODE { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM6Dpch4 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM6Hspdsch8 { get; set; }
        public static BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TM_NOT_SPECIFIED { get; set; }
    }
}
