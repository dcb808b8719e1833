// Stand-in for the host platform's data model: XSegDraw (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class XSegDraw
    {
        public static int Outside { get; set; }
    }
}
