// Stand-in for the host platform's services: EVDOUpSubtype (Agilent.TMFrameworkInternal), the uplink channel subtypes.
namespace Agilent.TMFrameworkInternal
{
    public enum EVDOUpSubtype
    {
        UplinkChannelNormal,
        UplinkChannel4m,
        UplinkChannel8m,
    }
}
