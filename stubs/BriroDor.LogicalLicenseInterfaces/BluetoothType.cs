// Stand-in for the host platform's services: BluetoothType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum BluetoothType
    {
    }
}
