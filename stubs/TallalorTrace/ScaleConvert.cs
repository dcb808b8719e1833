// Stand-in for the host platform's VSA engine: ScaleConvert (TallalorTrace).
namespace TallalorTrace
{
    public interface ScaleConvert : IScaleConvert
    {
        int PntAtXYPix(System.Drawing.Point pix, int trace);
        double YAtPnt(int pnt, int trace);
    }
}
