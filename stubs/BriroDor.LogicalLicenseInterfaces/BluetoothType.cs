// Stand-in for the host platform's services: BluetoothType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum BluetoothType
    {
        Acp,
        BASIC3,
        BluetoothLowEnergyTrans,
        Bt2M,
        Classic,
        LowEnergy,
        ModeBluetoothEdr,
        ModeBluetoothLowEnergy,
    }
}
