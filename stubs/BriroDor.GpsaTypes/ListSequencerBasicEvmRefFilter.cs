// Stand-in for the host platform's services: ListSequencerBasicEvmRefFilter (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public class ListSequencerBasicEvmRefFilter
    {
    }
}
