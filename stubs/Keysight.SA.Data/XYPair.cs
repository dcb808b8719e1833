// Stand-in for the host platform's data model: XYPair (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class XYPair
    {
        public class SortByX
        {
        }
        public class SortByY
        {
        }
    }
}
