// Stand-in for the host platform's services: MeasurementViewAdapter (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementViewAdapter
    {
        public void InitializeDisplayTitle(string a0, object a1) { }
        public int SelectedWindow { get; set; }
        public class DisplayTitleScpi
        {
            public static object ANALyzer { get; set; }
            public static object APD { get; set; }
            public static object AppName { get; set; }
            public static object Askip { get; set; }
            public static object CAlc { get; set; }
            public static object Custom { get; set; }
            public static object Default { get; set; }
            public static object Disable { get; set; }
            public static object DisplayScpiOnly { get; set; }
            public static object DisplayTitle { get; set; }
            public static object DisplayTitleScpiCMMBEVM { get; set; }
            public static object False { get; set; }
            public static object IDN { get; set; }
            public static object Ibem { get; set; }
            public static object IncludeDisplayTitleInterface { get; set; }
            public static object LPSTep { get; set; }
            public static object ListSequence { get; set; }
            public static object MeasStatusPerTrace { get; set; }
            public static object Meas_View { get; set; }
            public static object ModAccuracy { get; set; }
            public static object ModAnalysis { get; set; }
            public static object Mode { get; set; }
            public static object NONE { get; set; }
            public static object No { get; set; }
            public static object NoDisplayTitleScpi { get; set; }
            public static object NoForceOff { get; set; }
            public static object NoScpiName { get; set; }
            public static object NoScpiView { get; set; }
            public static object NoTitle { get; set; }
            public static object None { get; set; }
            public static object Normal { get; set; }
            public static object NotSupported { get; set; }
            public static object Off { get; set; }
            public static object On { get; set; }
            public static object RHO { get; set; }
            public static object RfFixed { get; set; }
            public static object Root { get; set; }
            public static object STANDARD { get; set; }
            public static object Scpi { get; set; }
            public static object ScpiSuffix { get; set; }
            public static object Short { get; set; }
            public static object Spectral_Flatness { get; set; }
            public static object Stock { get; set; }
            public static object Supported { get; set; }
            public static object caption { get; set; }
            public static object meas_name { get; set; }
            public static object viewtype { get; set; }
            public static object z_WimaxModAnalysisMeasurement { get; set; }
        }
    }
}
