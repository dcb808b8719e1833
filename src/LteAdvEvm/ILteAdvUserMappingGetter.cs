/*
 * Declares a lookup for a carrier's user mapping, where ccIndex defaults to -1 when omitted.
 */
namespace BriroDor.Measurements.LteAdvEvm
{
    public interface ILteAdvUserMappingGetter
    {
        LteCevmUserMapping GetUserMapping(int ccIndex = -1);
    }
}
