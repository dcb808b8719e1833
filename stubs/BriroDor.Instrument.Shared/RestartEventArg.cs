// Stand-in for the host platform's physics and hardware layer: RestartEventArg (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class RestartEventArg : global::System.EventArgs
    {
        public bool ForceRestart { get; set; }
        public RestartEventArg(bool forceRestart) { }
        public RestartEventArg() { }
    }
}
