// Stand-in for the host platform's services: ListSequencerTdscdmaCdpResults (BriroDor.Application).
namespace BriroDor.Application
{
    public class ListSequencerTdscdmaCdpResults
    {
        public static global::BriroDor.Application.ListSequencerTdscdmaCdpResults DrmsMinusSS { get; set; }
        public static global::BriroDor.Application.ListSequencerTdscdmaCdpResults DrmsSS { get; set; }
        public static global::BriroDor.Application.ListSequencerTdscdmaCdpResults Spectrum { get; set; }
        public static global::BriroDor.Application.ListSequencerTdscdmaCdpResults Status { get; set; }
        public static object Tdscdmacdp { get; set; }
    }
}
