// Stand-in for the host platform's graphs and drawing engine: ScaleConvert (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class ScaleConvert
    {
        public double CoordAtX(double p0) { return default; }
        public double CoordAtY(double p0) { return default; }
        public double DensityAtXY(System.Windows.Point p0) { return default; }
        public double DensityAtXYPix(System.Windows.Point p0) { return default; }
        public int PixAtScan(int p0) { return default; }
        public int PixAtX(double p0, bool p1) { return default; }
        public int PixAtY(double p0, bool p1) { return default; }
        public int PntAtX(double p0, int p1) { return default; }
        public int PntAtXYPix(System.Windows.Point p0, int p1) { return default; }
        public int ScanAtPix(int p0) { return default; }
        public double SegAtPnt(int p0) { return default; }
        public double TimeAtScan(int p0) { return default; }
        public double XAtPix(int p0) { return default; }
        public double XAtPnt(int p0, int p1) { return default; }
        public double XAtXYPix(System.Windows.Point p0) { return default; }
        public double YAtPix(int p0) { return default; }
        public double YAtPnt(int p0, int p1) { return default; }
        public double YAtXYPix(System.Windows.Point p0) { return default; }
        public double ZAtPnt(int p0, int p1) { return default; }
    }
}
