// Stand-in for the host platform's data model: MsrPresetCarrierConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MsrPresetCarrierConstants
    {
        public const string CarrConfPresetLteFddBw = "CarrConfPresetLteFddBw";
        public const string CarrConfPresetLteFddBwNarrow = "CarrConfPresetLteFddBwNarrow";
        public const string ChanSpacingDeltaLteFdd = "ChanSpacingDeltaLteFdd";
        public const string ChanSpacingDeltaWcdma = "ChanSpacingDeltaWcdma";
        public const string ChanSpacingDeltaGsm = "ChanSpacingDeltaGsm";
        public const string ChanSpacingDeltaCdma2k = "ChanSpacingDeltaCdma2k";
        public const string ChanSpacingDeltaEvdo = "ChanSpacingDeltaEvdo";
    }
}
