// Stand-in for the host platform's data model: AgtTrace (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AgtTrace
    {
        public class ITraceDraw
        {
        }
        public class ITraceThread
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
