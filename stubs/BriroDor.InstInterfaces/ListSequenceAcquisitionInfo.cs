// Stand-in for the host platform's data model: ListSequenceAcquisitionInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ListSequenceAcquisitionInfo
    {
        public double ElecAttenuation { get; set; }
        public object PreAmpMode { get; set; }
    }
}
