// Stand-in for the host platform's VSA engine: DsFixPos_Type (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public enum DsFixPos_Type
    {
        DisplayCenter,
        FixPos_Start,
    }
}
