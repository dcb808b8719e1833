// Stand-in for the host platform's services: IFontDisp (stdole).
namespace stdole
{
    public interface IFontDisp
    {
        bool Bold { get; set; }
        bool Italic { get; set; }
        object Name { get; set; }
        double Size { get; set; }
        bool Strikethrough { get; set; }
        bool Underline { get; set; }
        int Weight { get; set; }
    }
}
