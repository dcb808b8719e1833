// Stand-in for the host platform's services: XUnitBase (BriroDor.UIControlFramework.Presentation), the x-axis unit names a view state takes.
namespace BriroDor.UIControlFramework.Presentation
{
    public static class XUnitBase
    {
        public const string TIME_UNITS = "TIME_UNITS";
        public const string FREQUENCY_UNITS = "FREQUENCY_UNITS";
    }
}
