// Stand-in for the host platform's data model: U7227ARawData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class U7227ARawData : UsbPaRawDataBase
    {
    }
}
