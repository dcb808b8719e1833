// Stand-in for the host platform's measurement engines and signal processing: TxPower (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TxPower : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public void Initialize() { }
        public double Actual_SampleInterval { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public int MaxAcqPoints { get; set; }
        public bool MeasModeIsTDSCDMA { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; }
    }
}
