// Stand-in for the host platform's services: IUsbPreampService (BriroDor.Interfaces).
namespace BriroDor.Interfaces
{
    public interface IUsbPreampService
    {
        global::Keysight.SA.Data.IUsbPACalData Data { get; set; }
    }
}
