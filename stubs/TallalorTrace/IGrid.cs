// Stand-in for the host platform's VSA engine: IGrid (TallalorTrace).
namespace TallalorTrace
{
    public interface IGrid
    {
        short YTicks { get; set; }
        short XTicks { get; set; }
        uint BackColor { get; set; }
        bool Visible { get; set; }
        uint Color { get; set; }
        TallalorTrace.TrcGridType YLineType { get; set; }
        TallalorTrace.TrcGridType XLineType { get; set; }
        bool IsInGrid(int XPix, int YPix);
        float LineWidth { get; set; }
        string Text { get; set; }
        uint BorderColor { get; set; }
        float BorderLineWidth { get; set; }
    }
}
