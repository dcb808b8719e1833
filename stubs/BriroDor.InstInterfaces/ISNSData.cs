// Stand-in for the host platform's data model: ISNSData (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISNSData
    {
        public float[] ENRTable { get; set; }
        public float[] ENRUncTable { get; set; }
        public int Fhpb { get; set; }
        public int FreqPointsNumber { get; set; }
        public int[] FreqTable { get; set; }
        public string ModelNumber { get; set; }
        public float[] OffRefMagTable { get; set; }
        public float[] OnRefMagTable { get; set; }
        public string SerialNumber { get; set; }
    }
}
