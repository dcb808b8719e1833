// Stand-in for the host platform's VSA engine: OfdmPhysChanType (Agilent.Vsa.NativeUtil).
namespace Agilent.Vsa.NativeUtil
{
    public enum OfdmPhysChanType
    {
    }
}
