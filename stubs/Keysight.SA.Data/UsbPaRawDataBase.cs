// Stand-in for the host platform's data model: UsbPaRawDataBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UsbPaRawDataBase
    {
    }
}
