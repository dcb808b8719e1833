// Stand-in for the host platform's data model: ListSequenceAcquisitionInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ListSequenceAcquisitionInfo
    {
    }
}
