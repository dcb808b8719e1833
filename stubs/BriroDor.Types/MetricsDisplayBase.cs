// Stand-in for the host platform's data model: MetricsDisplayBase (BriroDor.Types).
namespace BriroDor.Types
{
    public class MetricsDisplayBase
    {
        public delegate void ThemeChangedHandler(object sender, global::System.EventArgs e);
        public global::System.Drawing.Color MetricsBackColor { get; set; }
        public global::System.Drawing.Color MetricsTextColor { get; set; }
        public global::System.Drawing.Color[] MetricsTraceColors { get; set; }
        public object Theme { get; set; }
        public global::System.Drawing.Color MetricsSelectColor { get; set; }
        public event global::BriroDor.Types.MetricsDisplayBase.ThemeChangedHandler OnThemeChanged;
    }
}
