// Stand-in for the host platform's data model: MetricsDisplayBase (BriroDor.Types).
namespace BriroDor.Types
{
    public class MetricsDisplayBase
    {
        public delegate void ThemeChangedHandler();
    }
}
