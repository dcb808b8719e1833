// Stand-in for the host platform's data model: U7227FRawData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class U7227FRawData : UsbPaRawDataBase
    {
    }
}
