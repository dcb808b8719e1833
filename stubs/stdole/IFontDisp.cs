// Stand-in for the host platform's services: IFontDisp (stdole).
namespace stdole
{
    public interface IFontDisp
    {
    }
}
