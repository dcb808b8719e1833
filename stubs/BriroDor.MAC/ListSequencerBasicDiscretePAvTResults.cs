// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicDiscretePAvTResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerBasicDiscretePAvTResults
    {
        public static object BasicPowerVsTimeArray { get; set; }
        public static BriroDor.MAC.ListSequencerBasicDiscretePAvTResults SequencerResult_MaskLowerLimit { get; set; }
        public static BriroDor.MAC.ListSequencerBasicDiscretePAvTResults SequencerResult_MaskUpperLimit { get; set; }
        public static BriroDor.MAC.ListSequencerBasicDiscretePAvTResults SequencerResult_PvsT { get; set; }
        public static BriroDor.MAC.ListSequencerBasicDiscretePAvTResults SequencerResult_Time { get; set; }
    }
}
