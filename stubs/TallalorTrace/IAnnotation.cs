// Stand-in for the host platform's VSA engine: IAnnotation (TallalorTrace).
namespace TallalorTrace
{
    public interface IAnnotation
    {
        bool XVisible { get; set; }
        string Title { get; set; }
        bool IsLinesTopAuto { get; set; }
        stdole.IFontDisp Font { get; set; }
        uint BackColor { get; set; }
        string YTitle { get; set; }
        string XTitle { get; set; }
        TallalorTrace.TrcAnnotType XNumberType { get; set; }
        uint YColor { get; set; }
        uint Color { get; set; }
        TallalorTrace.TrcAnnotType YNumberType { get; set; }
        uint XColor { get; set; }
        bool YVisible { get; set; }
        bool XYIsForeColor { get; set; }
    }
}
