// Stand-in for the host platform's measurement engines: SweptAcqHandler (BriroDor.MAC), the acquisition
// side of a swept engine: its sweep engine (which carries the amplitude corrections) and the number of
// buckets the last sweep filled.
namespace BriroDor.MAC
{
    public class SweptAcqHandler : MacEngineBase
    {
        public class Engine : BriroDor.GPSA.EngineAmpcorHandler
        {
            public Engine() : base(0) { }
            public void Setup() { }
            public void Abort() { }
            public void Execute() { }
        }

        public Engine SweepEngine { get; } = new Engine();
        public int NumValidBuckets { get; set; }
        public override void Abort() { SweepEngine.Abort(); }
    }
}
