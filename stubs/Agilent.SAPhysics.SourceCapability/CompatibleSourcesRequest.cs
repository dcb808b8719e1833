// Stand-in for the host platform's physics and hardware layer: CompatibleSourcesRequest (Agilent.SAPhysics.SourceCapability).
namespace Agilent.SAPhysics.SourceCapability
{
    public class CompatibleSourcesRequest
    {
        public event Agilent.SAPhysics.CompatibleSources.CompleteEventHandler Complete;
        public void Process(bool p0) { }
        public object RequestType { get; set; }
        public bool RestoreSource { get; set; }
        public string VisaAddress { get; set; }
    }
}
