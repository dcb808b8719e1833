// Stand-in for the host platform's measurement engines and signal processing: RFEnvelopeScalarResultPage (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class RFEnvelopeScalarResultPage
    {
        public static int RF_AVERAGE { get; set; }
        public static int RF_PEAK_TO_AVERAGE { get; set; }
        public static int RF_RMS { get; set; }
    }
}
