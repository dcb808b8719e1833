// Stand-in for the host platform's data model: SourceCapabilityRequest (Keysight.SA.Data), the query
// of what a compatible source can do. No source answers here: processing completes at once with
// no capability data.
namespace Keysight.SA.Data
{
    public class SourceCapabilityRequest
    {
        public void Process(bool wait) { Complete?.Invoke(this, System.EventArgs.Empty); }
        public event global::Agilent.SAPhysics.CompatibleSources.CompleteEventHandler Complete;
        public global::Agilent.SAPhysics.CompatibleSource SelectedSource { get; set; }
    }
}
