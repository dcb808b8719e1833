// Stand-in for the host platform's services: GpsaError (BriroDor.Application.ResourceCatalog.files.GpsaError).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog.files.GpsaError
{
    public class GpsaError
    {
        public static string InconsistentLists => nameof(InconsistentLists);
        public static string NoPeaksFound => nameof(NoPeaksFound);
        public static string SigTrackFail => nameof(SigTrackFail);
        public static string Unable_to_detect_peak_tone_pair => nameof(Unable_to_detect_peak_tone_pair);
    }
}
