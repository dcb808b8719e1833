// Stand-in for the host platform's services: Perimeter (BriroDor.Utils), the edges of a drawn area and their unit.
namespace BriroDor.Utils
{
    public class Perimeter
    {
        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public PerimeterUnit Unit { get; set; }
        public Perimeter(double left, double top, double right, double bottom, PerimeterUnit unit) { Left = left; Top = top; Right = right; Bottom = bottom; Unit = unit; }
        public Perimeter() { }
    }
}
