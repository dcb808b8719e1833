// Stand-in for the host platform's data model: _header (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _header
    {
        public static void LoadData() { }
        public static char DataHeaderLine1 { get; set; }
        public static char DataHeaderLine2 { get; set; }
        public static char DataHeaderLine3 { get; set; }
        public static char DataHeaderLine4 { get; set; }
    }
}
