// Stand-in for the host platform's data model: AutoDetectProgress (BriroDor.Types), the progress indicator
// shown while a measurement auto-detects its signal. Invoked actions run on the caller's thread.
namespace BriroDor.Types
{
    public class AutoDetectProgress
    {
        public bool Visible { get; set; }
        public int ProgressMax { get; private set; }
        public int Progress { get; set; }
        public void SafeBeginInvoke(System.Action action) => action?.Invoke();
        public void SetProgressMax(int max) { ProgressMax = max; if (Progress > max) Progress = max; }
        public void ResetProgressBar() => Progress = 0;
    }
}
