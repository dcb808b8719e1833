// Stand-in for the host platform's command (SCPI) and UI layer: OverlappedOperationEventDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // The setting that hands an overlapped operation's handler the event of the current run.
    public class OverlappedOperationEventDataElement : TypedDataElement<OverlappedOperationEvent>
    {
        public static readonly OverlappedOperationEventDataElement Instance = new OverlappedOperationEventDataElement();
    }
}
