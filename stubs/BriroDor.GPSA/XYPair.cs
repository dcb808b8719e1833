// Stand-in for the host platform's services: XYPair (BriroDor.GPSA).
namespace BriroDor.GPSA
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
