// Stand-in for the host platform's data model: OrfsExceptionMethodPoint (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OrfsExceptionMethodPoint
    {
        public static int Method0 { get; set; }
        public static int Method3 { get; set; }
    }
}
