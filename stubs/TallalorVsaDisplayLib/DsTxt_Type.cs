// Stand-in for the host platform's VSA engine: DsTxt_Type (TallalorVsaDisplayLib).
namespace TallalorVsaDisplayLib
{
    public enum DsTxt_Type
    {
        Indicators,
        Txt_IndicLeft,
    }
}
