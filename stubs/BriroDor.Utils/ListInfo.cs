// Stand-in for the host platform's services: ListInfo (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ListInfo
    {
        public class ListSweepInfo
        {
            public int NBuckets { get; set; }
            public object EAtten { get; set; }
            public object Frequency { get; set; }
            public object GateRecovery { get; set; }
            public object GateSource { get; set; }
        }
    }
}
