// Stand-in for the host platform's VSA engine: IScaleConvert (TallalorTrace).
namespace TallalorTrace
{
    public interface IScaleConvert
    {
        int PixAtY(double dY, bool bGridLimit);
        double XAtPix(int iPix);
        double YAtPix(int iPix);
        double SegAtPnt(int iPnt);
        double YAtXYPix(int XPix, int YPix);
        int PntAtX(double dX);
        double CoordAtY(double dY);
        int PixAtScan(int iScan);
        double XAtXYPix(int XPix, int YPix);
        int ScanAtPix(int YPix);
        double YAtPnt(int iPnt);
        double TimeAtScan(int iScan);
        double ZAtPnt(int iPnt);
        double XAtPnt(int iPnt);
        int PntAtXYPix(int XPix, int YPix);
        int PixAtX(double dX, bool bGridLimit);
    }
}
