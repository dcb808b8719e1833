// Stand-in for the host platform's data model: AgtTrace (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AgtTrace
    {
        // The trace engine's own draw and thread interfaces.
        public interface ITraceDraw : global::TallalorTrace.ITraceDraw
        {
        }
        public interface ITraceThread : global::TallalorTrace.ITraceThread
        {
        }
        public enum TrcYCoord : short
        {
            YCoord_XReal,
            YCoord_XQPhase,
            YCoord_LogMagNorm,
            YCoord_LogMagDeNorm,
        }
    }
}
