// Stand-in for the host platform's VSA engine: DsTxt_Type (AgtVsaDisplayLib), the older name of TallalorVsaDisplayLib.DsTxt_Type: its members are that type's values.
namespace AgtVsaDisplayLib
{
    public static class DsTxt_Type
    {
        public const TallalorVsaDisplayLib.DsTxt_Type Indicators = TallalorVsaDisplayLib.DsTxt_Type.Indicators;
        public const TallalorVsaDisplayLib.DsTxt_Type Txt_IndicLeft = TallalorVsaDisplayLib.DsTxt_Type.Txt_IndicLeft;
    }
}
