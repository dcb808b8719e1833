// Stand-in for the host platform's data model: IUsbPACalData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IUsbPACalData
    {
    }
}
