// Stand-in for the host platform's data model: IAlignmentService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IAlignmentService
    {
        event global::System.EventHandler AlignmentRequestEnqueued;
        bool CheckNoiseFloorAlignExpired();
        void SetAlignNoiseFloorNeededStatusBit(bool needed);
        void WaitForAutoAlignments();
        void WaitForAutoAlignments(bool p0);
    }
}
