// Stand-in for the host platform's data model: WLAN_DemodIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WLAN_DemodIndex
    {
        public static int DSSS_11BG_INDEX { get; set; }
        public static int OFDM_11AG_INDEX { get; set; }
        public static int OFDM_DSSS_INDEX { get; set; }
        public static int WLAN_11AC_20M_INDEX { get; set; }
        public static int WLAN_11AC_40M_INDEX { get; set; }
        public static int WLAN_11N_20M_INDEX { get; set; }
        public static int WLAN_11N_40M_INDEX { get; set; }
    }
}
