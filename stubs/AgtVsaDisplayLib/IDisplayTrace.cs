// Stand-in for the host platform's VSA engine: IDisplayTrace (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface IDisplayTrace
    {
        bool AcpVisible { get; set; }
        object DataState { get; set; }
        bool ObwVisible { get; set; }
        int get_XYPixToPnt(int xPix, int yPix);
    }
}
