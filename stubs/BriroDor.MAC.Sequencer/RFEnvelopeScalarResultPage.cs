// Stand-in for the host platform's measurement engines and signal processing: RFEnvelopeScalarResultPage (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class RFEnvelopeScalarResultPage
    {
    }
}
