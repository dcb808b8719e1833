// Stand-in for the host platform's measurement engines and signal processing: RFEnvelopeResultPage (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class RFEnvelopeResultPage
    {
        public static int X_AXIS_VALUE { get; set; }
        public static int Y_AXIS_VALUE { get; set; }
    }
}
