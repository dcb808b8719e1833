// Stand-in for the host platform's services: MacMeas (BriroDor.Application).
namespace BriroDor.Application
{
    public class MacMeas
    {
        public static int IEEE80211XG { get; set; }
        public static int WLANCombinedSEM { get; set; }
        public static int WLANEVM { get; set; }
    }
}
