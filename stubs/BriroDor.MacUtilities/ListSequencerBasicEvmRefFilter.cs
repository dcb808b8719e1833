// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicEvmRefFilter (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public enum ListSequencerBasicEvmRefFilter
    {
    }
}
