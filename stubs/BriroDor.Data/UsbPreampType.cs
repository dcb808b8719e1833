// Stand-in for the host platform's data model: UsbPreampType (BriroDor.Data).
namespace BriroDor.Data
{
    public class UsbPreampType
    {
    }
}
