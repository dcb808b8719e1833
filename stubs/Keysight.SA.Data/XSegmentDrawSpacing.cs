// Stand-in for the host platform's data model: XSegmentDrawSpacing (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class XSegmentDrawSpacing
    {
        public static int XSDrawSpacing { get; set; }
    }
}
