// Stand-in for the host platform's measurement engines and signal processing: CdmaCdpTraceResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CdmaCdpTraceResults
    {
        public static int Accumulated { get; set; }
        public static int Ber { get; set; }
        public static int CompositeEvm { get; set; }
        public static int CompositeMag { get; set; }
        public static int FrequencyErrorVector { get; set; }
        public static int Iq { get; set; }
        public static int IqRaw { get; set; }
        public static int Max { get; set; }
        public static int PccpchCompRef { get; set; }
        public static int PccpchMeaRef { get; set; }
        public static int PchCompRef { get; set; }
        public static int PdschCompRef { get; set; }
        public static int RawEvm { get; set; }
        public static int Spectrum { get; set; }
        public static int SpectrumUncati { get; set; }
        public static int VresCodeErrors { get; set; }
        public static int VresModScheme { get; set; }
    }
}
