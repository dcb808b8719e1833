// Stand-in for the host platform's graphs and drawing engine: ListSequencerOrfsResults (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class ListSequencerOrfsResults
    {
        public static int OrfsModExt1Neg_Rel { get; set; }
        public static object OrfsModRef { get; set; }
        public static object OrfsPassFail { get; set; }
        public static object OrfsPowerControlLevel { get; set; }
        public static int OrfsSwitchingExt1Neg_Rel { get; set; }
        public static object OrfsSwitchingRef { get; set; }
        public static global::Agilent.TMFrameworkInternal.DataVisualization.ListSequencerOrfsResults SequencerResult_Modulation { get; set; }
        public static global::Agilent.TMFrameworkInternal.DataVisualization.ListSequencerOrfsResults SequencerResult_Switching { get; set; }
        public static global::Agilent.TMFrameworkInternal.DataVisualization.ListSequencerOrfsResults SequencerResult_Switching_TypeM { get; set; }
        public static global::Agilent.TMFrameworkInternal.DataVisualization.ListSequencerOrfsResults SequencerResult_Switching_TypeM100 { get; set; }
    }
}
