// Stand-in for the host platform's services: Perimeter (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class Perimeter
    {
        public float Bottom { get; set; }
        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public object Unit { get; set; }
        public Perimeter(double a0, double a1, double a2, double a3, object a4) { }
        public Perimeter() { }
    }
}
