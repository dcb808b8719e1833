using BriroDor.Measurements;

namespace BriroDor.LteAdv
{
    /// <summary>
    /// Data dictionary keys of the LTE-Advanced measurements as the shared result helpers name
    /// them; the keys stand in LteAdvCevmNameStrings.
    /// </summary>
    public class LteAdvParamNames : LteAdvCevmNameStrings
    {
    }
}
