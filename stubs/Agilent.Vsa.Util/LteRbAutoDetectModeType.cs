// Stand-in for the host platform's VSA engine: LteRbAutoDetectModeType (Agilent.Vsa.Util).
namespace Agilent.Vsa.Util
{
    public enum LteRbAutoDetectModeType
    {
    }
}
