// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWlanSwitchMimoEvmResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWlanSwitchMimoEvmResults
    {
    }
}
