// Stand-in for the host platform's services: ResultControl (BriroDor.Application.Controls).
namespace BriroDor.Application.Controls
{
    public class ResultControl
    {
        protected virtual void Dispose(bool disposing) { }
        public global::BriroDor.Types.MetricsDisplayBase DefaultMetrics { get; set; }
    }
}
