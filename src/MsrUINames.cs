/*
 * Holds key strings whose values equal their constant names, including the spelling in
 * CarrierConfigConfiugreTable, so code that matches keys must use the values as written.
 */
namespace BriroDor.Measurements
{
    public static class MsrUINames
    {
        public const string CarrierConfigDialogKey = "CarrierConfigDialogKey";

        public const string CarrierConfigConfiugreTable = "CarrierConfigConfiugreTable";

        public const string CarrierConfigPresetTable = "CarrierConfigPresetTable";

        public const string ApplyCarrConfToOffsLimitForSpurOnDialog =
                                "ApplyCarrConfToOffsLimitForSpurOnDialog";

    }
}
