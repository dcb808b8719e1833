// Stand-in for the host platform's services: OrfsResultSections (Keysight.SA.FWCfw).
namespace Keysight.SA.FWCfw
{
    public class OrfsResultSections
    {
        public static int TotalSection { get; set; }
    }
}
