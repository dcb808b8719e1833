// Stand-in for the host platform's VSA engine: DsChg_Type (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public enum DsChg_Type
    {
    }
}
