// Stand-in for the host platform's data model: WcdmaTestModelEntry (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WcdmaTestModelEntry
    {
        public enum TestModelIdOf3gpp
        {
            None,
            TestModelNone,
            Tm1_16Dpch_wSccpch,
            Tm1_32Dpch_wSccpch,
            Tm1_64Dpch_wSccpch,
            Tm2_wSccpch,
            Tm3_16Dpch_wSccpch,
            Tm3_32Dpch_wSccpch,
            Tm4,
            Tm4_wCpich,
            Tm5_Hspdsch2,
            Tm5_Hspdsch4,
            Tm5_Hspdsch8,
            Tm6_Hspdsch8,
        }
    }
}
