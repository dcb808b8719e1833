// Stand-in for the host platform's services: GpsaError (BriroDor.Application.ResourceCatalog.files.GpsaError).
namespace BriroDor.Application.ResourceCatalog.files.GpsaError
{
    public class GpsaError
    {
        public static object NoPeaksFound { get; set; }
        public static object SigTrackFail { get; set; }
    }
}
