// Stand-in for the host platform's services: TxpStateDataIndexes (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class TxpStateDataIndexes
    {
        public static int Iq { get; set; }
        public static int MaxHold { get; set; }
        public static int MinHold { get; set; }
        public static int Response { get; set; }
        public static int RfEnvelope { get; set; }
    }
}
