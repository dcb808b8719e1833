// Stand-in for the host platform's data model: AclrPowerRefType (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum AclrPowerRefType
    {
        Automatic,
        Carrier,
        Manual,
        MaximumCarrier,
    }
}
