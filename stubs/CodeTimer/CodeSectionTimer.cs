// Stand-in for the host platform's services: CodeSectionTimer (CodeTimer).
namespace CodeTimer
{
    public class CodeSectionTimer
    {
        public void Reset() { }
        public void Start() { }
        public void Stop() { }
        public long ReportAtCount { get; set; }
        public CodeSectionTimer(string name, object debugSwitch) { }
        public CodeSectionTimer() { }
    }
}
