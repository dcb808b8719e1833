// Stand-in for the host platform's services: IFontDisp (stdole).
namespace stdole
{
    public interface IFontDisp
    {
        bool Bold { get; set; }
        bool Italic { get; set; }
        string Name { get; set; }
        decimal Size { get; set; }
        bool Strikethrough { get; set; }
        bool Underline { get; set; }
        short Weight { get; set; }
    }
}
