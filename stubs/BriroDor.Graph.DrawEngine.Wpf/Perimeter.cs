// Stand-in for the host platform's graphs and drawing engine: Perimeter (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class Perimeter
    {
        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public PerimeterUnit Unit { get; set; }
        public Perimeter() { }
        public Perimeter(double left, double top, double right, double bottom, PerimeterUnit unit) { Left = left; Top = top; Right = right; Bottom = bottom; Unit = unit; }
    }
}
