// Stand-in for the host platform's services: ListSequencerBasicTxPowerResults (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class ListSequencerBasicTxPowerResults
    {
    }
}
