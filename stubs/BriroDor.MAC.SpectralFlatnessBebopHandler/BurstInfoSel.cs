// Stand-in for the host platform's measurement engines and signal processing: BurstInfoSel (BriroDor.MAC.SpectralFlatnessBebopHandler).
namespace BriroDor.MAC.SpectralFlatnessBebopHandler
{
    public class BurstInfoSel
    {
        public static BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel AUTO { get; set; }
        public static object None { get; set; }
        public static object PointsPerBin { get; set; }
        public static int ResultsLength { get; set; }
    }
}
