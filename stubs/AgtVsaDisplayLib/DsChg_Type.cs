// Stand-in for the host platform's VSA engine: DsChg_Type (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public enum DsChg_Type
    {
        Auto,
        Bottom,
        Top,
        RefValue,
        Chg_Dyn_YAxis,
        Chg_Dyn_Bottom,
        Chg_Dyn_Top,
        Chg_Dyn_Ref,
    }
}
