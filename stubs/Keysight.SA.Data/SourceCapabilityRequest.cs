// Stand-in for the host platform's data model: SourceCapabilityRequest (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SourceCapabilityRequest
    {
        public void Process(bool p0) { }
        public object Complete { get; set; }
        public global::Agilent.SAPhysics.CompatibleSource SelectedSource { get; set; }
    }
}
