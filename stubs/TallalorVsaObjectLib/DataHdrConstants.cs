// Stand-in for the host platform's VSA engine: DataHdrConstants (TallalorVsaObjectLib).
namespace TallalorVsaObjectLib
{
    public enum DataHdrConstants
    {
        Data,
    }
}
